/*
 * Downloads a user's reports from the web service and stores them locally, showing progress on a
 * label and a progress bar and writing a run log to logs\Captura.log under the app folder. Execute
 * finds the local user by key, authenticates through ServicoWS, can send the user's profile XML,
 * then fetches the list of reports in the date range. It drops rows that are not newer than the
 * stored copy and downloads each client's default images once. For each remaining row it downloads
 * the images and the gzip-compressed text, and saves the text with SalvarDocumento. Every
 * BrowseFolder result goes into the static ServicoWS.mFileInformation, which the next call
 * overwrites.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Globalization;
using System.IO.Compression;
using System.Security;
using Captura.Core;
using Captura.Core.Dominio;




namespace Captura.Core.Services
{
  public class BuscarLaudos : Command
    {
        
        /// <summary>
        /// Collects the whole run's messages; GravaLog writes this buffer to the log file and never
        /// clears it.
        /// </summary>
        private StringBuilder _logexec = new StringBuilder();
        /// <summary>
        /// Set when the object is built, so the duration reported by MontaMensagem counts from
        /// construction, not from the start of Execute.
        /// </summary>
        private DateTime _timestart = DateTime.Now;
        /// <summary>
        /// When true, the profile XML from CarregaListaInfo is sent to the service after
        /// authentication.
        /// </summary>
        private bool _atualizainfo;        
        private string _dirapp;
        private string _dirimagens;
        private string _chave;
        private string _senha;
        private string _datainicio;
        /// <summary>
        /// Passed to the service as text. It is also converted with Convert.ToDateTime, using the
        /// current culture, when the connection date is stored at the end.
        /// </summary>
        private string _datafim;
        private int _idSistema;
        private string _cdSistema;
        private string _versao;
        private string _logpath;
        private string _logfile;
        /// <summary>
        /// Number of reports saved in this run. It drives the progress bar value, the status text
        /// and the total in the final message.
        /// </summary>
        private int _contador;
        private DateTime _timestop;
        /// <summary>
        /// Execute and ShowStatusEnvio use the label and the bar with no null check, so both must
        /// be set through LabelStatus and ProgressStatus before Execute runs.
        /// </summary>
        private System.Windows.Forms.Label _lblstatus;
        private System.Windows.Forms.ProgressBar _progressStatus;
        /// <summary>
        /// Parses the "dd/MM/yyyy HH:mm" texts of the file date comparisons, whatever the
        /// machine's culture is.
        /// </summary>
        private CultureInfo _ci = new CultureInfo("pt-BR");
        /// <summary>
        /// Folder names passed to BrowseFolder. The logo, background and footer files are written
        /// under the local images folder, and the signature files under _dirapp\ass.
        /// </summary>
        private const string TIPO_DIRETORIO_LOGO = "imagens\\logos";        
        private const string TIPO_DIRETORIO_FUNDO = "imagens\\fundos";
        private const string TIPO_DIRETORIO_RODAPE = "imagens\\rodape";        
        private const string TIPO_DIRETORIO_ASSINATURA = "ass";        
        private const string TIPO_DIRETORIO_LOGO_RP = "imagens_RP\\logos";
        private const string TIPO_DIRETORIO_RODAPE_RP = "imagens_RP\\rodape";

        /// <summary>
        /// Chooses which text MontaMensagem adds before the duration; MSG_ERR_INFORMACOES_USUARIO
        /// adds nothing but the duration.
        /// </summary>
        private enum tipoMensagem
        {
            MSG_ERR_INFORMACOES_USUARIO = 0,
            MSG_ERR_CANCELAMENTO = 1,
            MSG_ERR_AUTENTICACAO = 2,
            MSG_CONCLUIDO = 3,
            MSG_ERR = 4
        }

        /// <summary>
        /// Paths are joined by plain concatenation, so the app path must end with its own
        /// separator: with C:\App\ the images go under C:\App\imagens\ and the log to
        /// C:\App\logs\Captura.log.
        /// </summary>
        public BuscarLaudos(bool atualizaInfo, string chave, string senha,
                            string dataInicio, string dataFim,
                            string cdsistema,  string versao, int idsistema)
        {
            _atualizainfo = atualizaInfo;
            _chave = chave;
            _senha = senha;            
            _datainicio = dataInicio;
            _datafim = dataFim;
            _dirapp = Configuracoes.PegaCaminhoApp();
            _dirimagens = _dirapp + "imagens\\";
            _logpath = Configuracoes.PegaCaminhoApp() + "logs\\";
            _logfile = "Captura.log";            
            _cdSistema = cdsistema;
            _idSistema = idsistema;
            _versao = versao;
        }

        /// <summary>
        /// Write-only; it holds the label that ShowStatusEnvio updates.
        /// </summary>
        public System.Windows.Forms.Label LabelStatus
        {
            set { _lblstatus = value; }
        }

        /// <summary>
        /// Write-only; it holds the bar whose Maximum is the number of rows kept and whose Value is
        /// _contador.
        /// </summary>
        public System.Windows.Forms.ProgressBar ProgressStatus
        {
            set { _progressStatus = value; }
        }

        /// <summary>
        /// Each step that fails writes the log and returns, and the report loop deals with each row
        /// on its own. A ThreadAbortException counts as a cancellation. Any other exception is
        /// logged and shown.
        /// </summary>
        internal override void Execute()
        {
            int idusuar = 0;
            int idconex = 0;
            // Starts true and is cleared only after a successful authentication. The finally block
            // shows "Concluído!" only when it is false, so an early return before authentication
            // shows nothing.
            bool erro = true;
            string login = "";
            string strCripto = "";
            string strErro = "";
            string country = "BR";
            string state = "";
            string city = "";
            string senha = "";
            int pastaEntrada = 0;

            // Runs the ObterUsuario, SalvarDocumento and AtualizaDataConexao commands.
            // VerificaDataDocumento and AtualizaImagem are executed directly instead.
            CommandHandler ch = new CommandHandler();
                                    
            try
            {
                senha = _senha;
                ObterUsuario cmdObterUsuario = new ObterUsuario(_chave);
                ch.Run(cmdObterUsuario);
                // No local user for the key (or an empty login), so nothing is logged or shown.
                if (cmdObterUsuario.Usuario == null || cmdObterUsuario.Usuario.Login == string.Empty)
                    return;
                login = cmdObterUsuario.Usuario.Login;
                state = cmdObterUsuario.Usuario.Estado;
                city = cmdObterUsuario.Usuario.Cidade;
                pastaEntrada = cmdObterUsuario.Usuario.Pasta_entrada;
                // The profile XML is built even when _atualizainfo is false. The same variable
                // later holds each decompressed report text.
                string strPacote = CarregaListaInfo(cmdObterUsuario);

                _logexec.AppendLine("Iniciando autenticação do Usuario...");
                _logexec.AppendLine("Data: " + DateTime.Now.ToString());
                _logexec.AppendLine("Autenticando os dados de acesso do laboratório...");
                ShowStatusEnvio("Autenticando os dados de acesso do usuário..." + login);

                // Fills idusuar, idconex, strCripto and strErro by reference. Any reply other than
                // "OK" logs the error text and overwrites the log file, because append is false.
                string ret = ServicoWS.GetInstance().Autenticacao(_idSistema,_cdSistema , login, senha, "", _versao, ref idusuar, ref idconex, country, state, city, ref strCripto, ref strErro);
                if (ret != "OK")
                {
                    _logexec.AppendLine(MontaMensagem(tipoMensagem.MSG_ERR_AUTENTICACAO, null, strErro));
                    GravaLog(ref _logexec, false);                    
                    return;
                }
                // From here on, a run that ends without a later error shows "Concluído!".
                erro = false;
                ShowStatusEnvio("Autenticação realizada com sucesso...");
                _logexec.AppendLine("Autenticação realizada com sucesso...");
                #region atualiza infos

                if (_atualizainfo)
                {
                    // A failed update is logged with the authentication-error wording and stops
                    // the run before any report is fetched.
                    bool retupd = ServicoWS.GetInstance().AtualizaInfoUsuario(idconex, _idSistema, idusuar, strPacote, ref strErro);
                    ShowStatusEnvio("Atualizando informações do Usuário...");
                    if (!retupd)
                    {
                        _logexec.AppendLine(MontaMensagem(tipoMensagem.MSG_ERR_AUTENTICACAO, null, strErro));
                        erro = true;
                        GravaLog(ref _logexec, false);                        
                        return;
                    }
                }

                #endregion
                ShowStatusEnvio("Recuperando informações dos laudos...");
                _logexec.AppendLine("Recuperando informações dos laudos");
                // Cleared so that an error text from an earlier call does not end up in the log.
                strErro = "";
                DataSet ds_GetInformationDocuments = new DataSet();
                // The first table's rows are read below by the columns DATA_REAL, DATA_INCLUSAO,
                // CLIENTE, DOCUMENTO, SERVICO, MOSTRACABRODAPE, IDDOC, TITULO and FORMATACAO.
                if (!ServicoWS.GetInstance().BuscaInfoDosLaudosTyped(idconex, _idSistema, idusuar,_datainicio, _datafim, _dirapp, ref ds_GetInformationDocuments, ref strErro))
                {
                    _logexec.AppendLine(strErro);
                    erro = true;
                    GravaLog(ref _logexec, false);                                        
                    return;
                }
                ShowStatusEnvio("Informações recuperadas com sucesso...");
                _logexec.AppendLine("Informações recuperadas com sucesso");
                #region Atualiza imagens cliente

                int cntTotal;
                int cont;
                ArrayList _clientearrlist = new ArrayList();
                List<DataRow> drsremove = new List<DataRow>();
                // This pass drops rows that are already up to date and collects the distinct
                // client, service and header/footer-flag triples, whose default images are fetched
                // once each.
                foreach (DataRow row in ds_GetInformationDocuments.Tables[0].Rows)
                {
                    // Both dates are parsed with the current culture. A value that does not parse
                    // throws, and the outer catch ends the whole run.
                    DateTime _dtemissao = DateTime.Parse(row["DATA_REAL"].ToString());
                    DateTime _dtinclusao = DateTime.Parse(row["DATA_INCLUSAO"].ToString());
                    VerificaDataDocumento vdatadoc = new VerificaDataDocumento(row["CLIENTE"].ToString().Trim(), login, row["DOCUMENTO"].ToString().Trim());
                    vdatadoc.Execute();
                    // The row is skipped when its inclusion date is at or before the date stored
                    // for that document: a stored 10:00 skips a server 10:00 but keeps a server
                    // 10:05. Rows are only marked here, because removing them from Rows during
                    // this foreach would break the enumeration.
                    if (_dtinclusao <= vdatadoc.DataDocumento)
                    {
                        drsremove.Add(row);
                        continue;
                    }
                    // A linear search finds duplicates by comparing the three strings. Two rows
                    // for client A, service RE and flag S add one entry; a third row with flag N
                    // adds a second entry.
                    ClienteLaudo _clientelaudoobj = new ClienteLaudo(row["CLIENTE"].ToString().Trim(),
                                                                     row["SERVICO"].ToString().Trim(),
                                                                     row["MOSTRACABRODAPE"].ToString().Trim());
                    bool addclilist = false;
                    foreach (ClienteLaudo _clientelaudo in _clientearrlist)
                    {
                        if (_clientelaudoobj.Cliente == _clientelaudo.Cliente &
                            _clientelaudoobj.Servico == _clientelaudo.Servico &
                            _clientelaudoobj.MostraCabRodape == _clientelaudo.MostraCabRodape)
                            addclilist = true;                    
                    }
                    if (!addclilist)                    
                        _clientearrlist.Add(_clientelaudoobj);
                }

                foreach (DataRow dr in drsremove)                
                    ds_GetInformationDocuments.Tables[0].Rows.Remove(dr);

                // Counted after the removals, so the progress maximum and the "x / y" status text
                // count only the rows kept.
                cntTotal = ds_GetInformationDocuments.Tables[0].Rows.Count;
                _contador = 0;
                _progressStatus.Maximum = cntTotal;
                // With nothing to fetch, the log is overwritten with this message and any error
                // text. erro is still false here, so the status still ends with "Concluído!".
                if (cntTotal == 0)
                {                    
                    _logexec.AppendLine("Nenhum laudo a ser recuperado foi encontrado.");                    
                    _logexec.AppendLine(strErro);
                    GravaLog(ref _logexec, false);
                    return;
                }

                 _logexec.AppendLine("Recuperando informações dos laudos");

                // Each distinct triple gets its default images before any report is saved. The
                // loop goes on whatever SalvaImgPadraoSline returns, so its failures show up only
                // in the log.
                foreach (ClienteLaudo _clientelaudo in _clientearrlist)
                    SalvaImgPadraoSline(idusuar, _clientelaudo.Cliente,_clientelaudo.Servico,_clientelaudo.MostraCabRodape, _dirimagens);
            #endregion

            
                foreach (DataRow row in ds_GetInformationDocuments.Tables[0].Rows)
                {
                    // Rows with an empty document or client are skipped and do not count.
                    if (row["DOCUMENTO"].ToString().Trim() != "" & row["CLIENTE"].ToString().Trim() != "")
                    {
                        // The position shown is one more than the number of reports saved so far:
                        // with 2 saved out of 5 the text reads "( 3 / 5 )". Rows that fail do not
                        // move it forward.
                        cont = _contador + 1;
                        ShowStatusEnvio("Recebendo Laudo ( " + cont.ToString() + " / " + cntTotal.ToString() + " ).");                        
                        // RI and RP rows download their images first. If that fails, the error is
                        // logged and the text is not fetched for that row. Rows of any other
                        // service go straight to the text.
                        if ((row["SERVICO"].ToString().Trim() == "RI") && (!BaixaImagem(idusuar, "RI", row["CLIENTE"].ToString().Trim(), row["DOCUMENTO"].ToString().Trim(), ref strErro)))
                                _logexec.AppendLine(strErro);                        
                        else if (((row["SERVICO"].ToString().Trim() == "RP")) && (!BaixaImagem( idusuar, "RP", row["CLIENTE"].ToString().Trim(), row["DOCUMENTO"].ToString().Trim(), ref strErro)))                            
                            _logexec.AppendLine(strErro);                            
                        else
                        {
                            strErro = "";
                            byte[] bytearray = new byte[0];
                            try
                            {
                                // The text is accepted only when the call returns true and leaves
                                // strErro empty; IDDOC must parse as an int, or the exception goes
                                // to the catch below.
                                if ((ServicoWS.GetInstance().BuscaTextoLaudoCompress( idconex, _idSistema, idusuar, int.Parse(row["IDDOC"].ToString()), ref bytearray, ref strErro)) && (strErro == ""))
                                {
                                    strPacote = Decompress(bytearray);
                                    Docs docobj = new Docs();
                                    docobj.Cliente = row["CLIENTE"].ToString().Trim();
                                    docobj.Usuario = login;
                                    docobj.Documento = row["DOCUMENTO"].ToString().Trim();
                                    docobj.Servico = row["SERVICO"].ToString().Trim();                                    
                                    docobj.Titulo = row["TITULO"].ToString().Trim();
                                    docobj.Data_inclusao = DateTime.Parse(row["DATA_INCLUSAO"].ToString());                                    
                                    // A new report is stored with situacao "N" in the user's input
                                    // folder.
                                    docobj.Situacao = "N";
                                    docobj.Pasta = pastaEntrada;
                                    // An empty or null text is replaced by an empty TEXTO element,
                                    // so Conteudo is never empty.
                                    if (String.IsNullOrEmpty(strPacote))
                                    {
                                        strPacote = "<TEXTO></TEXTO>";
                                    }
                                    docobj.Conteudo = strPacote;
                                    docobj.Formatacao = row["FORMATACAO"].ToString().Trim();
                                    docobj.MostraCabRodape = row["MOSTRACABRODAPE"].ToString().Trim();
                                    SalvarDocumento _salvardocumentocmd = new SalvarDocumento(docobj, "");
                                    ch.Run(_salvardocumentocmd);
                                    // Counted only after SalvarDocumento has run, so _contador
                                    // stays at or below the bar's Maximum.
                                    _contador++;
                                }
                                else
                                { 
                                    // continue skips the progress update below for this row.
                                    _logexec.AppendLine(strErro);
                                    erro = true;
                                    //ocorreu falhar no recebimento do laudo
                                    continue;
                                }
                                _progressStatus.Value = _contador;
                            }
                            catch (Exception ex)
                            {
                                // An error on one report is logged, flagged and shown, and the
                                // loop moves on to the next.
                                _logexec.AppendLine("Erro Documento :" + row["DOCUMENTO"].ToString().Trim() + " : " + ex.Message);
                                erro = true;
                                MessageBox.Show("Erro Documento :" + row["DOCUMENTO"].ToString().Trim() + " Titulo :" + row["TITULO"].ToString().Trim() + " : " + ex.Message);
                            }
                        }
                    }
                }
                #region Termino
                //atualizaDataconexao

                if (_contador > 0)
                {
                    AtualizaDataConexao atldataconex = new AtualizaDataConexao(login, Convert.ToDateTime(_datafim));
                    ch.Run(atldataconex);
                }

                // Adds the saved total and the duration, then overwrites the log file with the
                // whole buffer.
                _logexec.AppendLine(MontaMensagem(tipoMensagem.MSG_CONCLUIDO, null, ""));
                GravaLog(ref _logexec, false);                
                return;
                #endregion

            }
            catch (System.Threading.ThreadAbortException ex)
            {
                _logexec.AppendLine(MontaMensagem(tipoMensagem.MSG_ERR_CANCELAMENTO, ex, ""));
                GravaLog(ref _logexec, true);
                erro = true;
                return;
            }
            catch (Exception ex)
            {
                // The error and the duration close the log of the steps up to the failure.
                _logexec.AppendLine(MontaMensagem(tipoMensagem.MSG_ERR, ex, ""));
                MessageBox.Show(ex.Message);
                GravaLog(ref _logexec, false);                
                erro = true;
                return;
            }
            finally
            {                
                if (erro == false)
                {
                    ShowStatusEnvio("Concluído!");
                }
            }

        }

        #region descompactar

        /// <summary>
        /// Inflates the gzip data in 4096-byte blocks into memory and decodes the bytes as UTF-16
        /// little-endian. For 10000 inflated bytes the reads return 4096, 4096, 1808, then 0, which
        /// ends the loop. The string "AB" takes 4 bytes.
        /// </summary>
        private string Decompress(byte[] bytearray)
        {
            UnicodeEncoding encoding = new UnicodeEncoding();

            MemoryStream descompactado = new MemoryStream();
            MemoryStream compactado = new MemoryStream(bytearray);
            GZipStream _gzipstrem = new GZipStream(compactado, CompressionMode.Decompress, true);

            int tamanhoBloco = 4096;
            byte[] bloco = new byte[tamanhoBloco];

            int lidos = _gzipstrem.Read(bloco, 0, tamanhoBloco);
            while (lidos > 0)
            {
                descompactado.Write(bloco, 0, lidos);
                lidos = _gzipstrem.Read(bloco, 0, tamanhoBloco);
            }

            // The buffer is sized from the stream length and the position is reset to 0, so the
            // single Read copies everything written.
            byte[] byteFinal = new byte[descompactado.Length];

            descompactado.Position = 0;
            descompactado.Read(byteFinal, 0, (int)descompactado.Length);

            return encoding.GetString(byteFinal);
        }

        #endregion


        #region Baixa Imagem

        /// <summary>
        /// Lists the server folder for this service, client and document, and writes each file to
        /// _dirapp\servico\cliente when it is missing locally or the server copy is newer. It
        /// returns false for a null or empty listing and at the first write that fails, which
        /// leaves the rest of the files unwritten.
        /// </summary>
        private bool BaixaImagem(int idusua, string servico, string cliente, string documento, ref string strErro)
        {
            string posicao = "";
            ServicoWS.mFileInformation = ServicoWS.GetInstance().BrowseFolder( idusua, servico, cliente, documento, ref posicao, ref strErro);
            // An empty listing counts as a failure, so the caller logs strErro and does not fetch
            // that report's text.
            if (ServicoWS.mFileInformation == null)
                return false;
            if (ServicoWS.mFileInformation.Length == 0)
                return false;
            //--------------------Pasta rodapé
            for (int intC = 0; intC < ServicoWS.mFileInformation.Length; intC++)
            {
                if (System.IO.File.Exists(_dirapp + servico + "\\"
                    + cliente + "\\"
                    + ServicoWS.mFileInformation[intC].Name))
                { 
                    #region atualiza imagem
                    FileInfo txt_docclient = new FileInfo(_dirapp + servico + "\\"
                    + cliente + "\\"
                    + ServicoWS.mFileInformation[intC].Name);
                    // Both times are cut to whole minutes by formatting and parsing with pt-BR, so
                    // seconds are ignored. A server time of 10:05:40 against a local 10:05:10
                    // keeps the local file; 10:06:00 against 10:05:59 writes it again.
                    if ((DateTime.Parse(txt_docclient.LastWriteTime.ToString("dd/MM/yyyy HH:mm"), _ci) < DateTime.Parse(ServicoWS.mFileInformation[intC].LastModified.ToString("dd/MM/yyyy HH:mm"), _ci )))
                        if (!SaveFile(ServicoWS.mFileInformation[intC].Name,
                                                     ServicoWS.mFileInformation[intC].FileContent,
                                                     _dirapp + servico + "\\"
                                                     + cliente))
                        {
                            _logexec.AppendLine("Nao foi possivel gravar a imagem no diretório " + _dirapp + servico + "\\" + cliente);
                            return false;
                        }
                    #endregion
                    
                }
                else
                    if (!SaveFile(ServicoWS.mFileInformation[intC].Name,
                                   ServicoWS.mFileInformation[intC].FileContent,
                                   _dirapp + servico + "\\"
                                   + cliente))
                    {   _logexec.AppendLine("Nao foi possivel gravar a imagem no diretório " + _dirapp + servico + "\\" + cliente);
                        return false;
                    }
            }
            return true;
        }
         #endregion

        #region ShowProgress
        /// <summary>
        /// Setting Value outside the bar's Minimum to Maximum range throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void ShowProgress(int ContRecTotal, int ContRec)
        {
            _progressStatus.Value = ContRec;
        }
        #endregion

        /// <summary>
        /// The key used to fetch default images once per distinct triple. Execute compares the
        /// three properties itself, since the class defines no equality of its own.
        /// </summary>
        public class ClienteLaudo
        {
            private string _cliente = "";
            private string _servico = "";
            private string _mostracabrodape = "";

            public ClienteLaudo(string cliente, string servico, string mostracabrodape)
            {
                _cliente = cliente;
                _servico = servico;
                _mostracabrodape = mostracabrodape;
            }

            public string Cliente
            {
                set { _cliente = value; }
                get { return _cliente; }
            }

            public string Servico
            {
                set { _servico = value; }
                get { return _servico; }
            }

            public string MostraCabRodape
            {
                set { _mostracabrodape = value; }
                get { return _mostracabrodape; }
            }
        }



        /// <summary>
        /// Creates the log folder if needed and writes the whole buffer to Captura.log, replacing
        /// the file, or adding to it when append is true. A failure only shows a message box, and
        /// the run goes on.
        /// </summary>
        private void GravaLog(ref StringBuilder logexec, bool append)
        {
            try
            {

                DirectoryInfo logdir = new DirectoryInfo(_logpath);
                if (!logdir.Exists) logdir.Create();
                FileInfo logfileinfo = new FileInfo(_logpath + _logfile);

                StreamWriter sw = null;

                if (append)
                {
                    sw = logfileinfo.AppendText();
                }
                else
                {
                    sw = logfileinfo.CreateText();
                }
                sw.WriteLine(logexec.ToString());
                sw.Flush();
                sw.Close();
                logfileinfo = null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        #region Status
        /// <summary>
        /// Shows the text on the label set through LabelStatus.
        /// </summary>
        private void ShowStatusEnvio(string texto)
        {
            _lblstatus.Text = texto;
        }
        #endregion
        #region AtualizaInfo Usuario

        /// <summary>
        /// Adds the text for the message type, then the time since construction, and records the
        /// end time in _timestop. Only MSG_ERR reads ex, so callers pass null for the other types.
        /// For MSG_CONCLUIDO with 7 saved after 75 seconds, the result is the total line followed
        /// by "Duração: 1 minuto(s) e 15 segundo(s).".
        /// </summary>
        private string MontaMensagem(tipoMensagem tpMsg, Exception ex, string msgadic)
        {
            TimeSpan tempo;
            StringBuilder _mensemail = new StringBuilder();
            _timestop = DateTime.Now;
            tempo = _timestop.Subtract(_timestart);

            if (tpMsg == tipoMensagem.MSG_CONCLUIDO)
            {
                _mensemail.AppendLine("Total de laudos recebidos: " + _contador);
            }

            if (tpMsg == tipoMensagem.MSG_ERR_AUTENTICACAO)
            {
                _mensemail.AppendLine("Ocorreu um erro durante a autenticação dos dados: " + msgadic);
                _mensemail.AppendLine("");
            }

            if (tpMsg == tipoMensagem.MSG_ERR_CANCELAMENTO)
            {
                _mensemail.AppendLine("Recebimento de resultados cancelado pelo usuário." + msgadic);
            }
            if (tpMsg == tipoMensagem.MSG_ERR)
            {
                // TargetSite names the method that threw the exception.
                _mensemail.AppendLine("Erro: " + ex.TargetSite + " - " + ex.Message);
            }

            _mensemail.AppendLine("Duração: " + totalDuracaoExec(tempo.TotalSeconds));

            return _mensemail.ToString();
        }

        /// <summary>
        /// Builds the profile XML sent by AtualizaInfoUsuario. Values are escaped, so characters
        /// like &lt; or &amp; stay text.
        /// </summary>
        private string CarregaListaInfo(ObterUsuario _cmdobterusuario)
        {
            StringBuilder _strb = new StringBuilder();
            // Dados do Usuario            
            _strb.AppendLine("<listainfo>");
            _strb.AppendLine("<usuario>");
            _strb.AppendLine("<nome>" + SecurityElement.Escape(_cmdobterusuario.Usuario.Nome) + "</nome>");
            _strb.AppendLine("<email>" + SecurityElement.Escape(_cmdobterusuario.Usuario.Email) + "</email>");
            _strb.AppendLine("<sexo>" + SecurityElement.Escape(_cmdobterusuario.Usuario.Sexo) + "</sexo>");
            _strb.AppendLine("<cidade>" + SecurityElement.Escape(_cmdobterusuario.Usuario.Cidade) + "</cidade>");
            _strb.AppendLine("<estado>" + SecurityElement.Escape(_cmdobterusuario.Usuario.Estado) + "</estado>");
            _strb.AppendLine("<tipo_pessoa>" + SecurityElement.Escape(_cmdobterusuario.Usuario.Tipo_pessoa) + "</tipo_pessoa>");
            _strb.AppendLine("<nome_simpl>" + SecurityElement.Escape(_cmdobterusuario.Usuario.Nome_simpl) + "</nome_simpl>");
            _strb.AppendLine("<telefone>" + SecurityElement.Escape(_cmdobterusuario.Usuario.Telefone) + "</telefone>");
            _strb.AppendLine("<tipo_usuario>" + SecurityElement.Escape(_cmdobterusuario.Usuario.Tipo_usuario) + "</tipo_usuario>");
            _strb.AppendLine("</usuario>");
            _strb.AppendLine("</listainfo>");
            return _strb.ToString();
        }

        #endregion

        #region Imagens

        /// <summary>
        /// For service RP with flag "S", fetches the first logo and the first footer from the RP
        /// folders into diretorio\logos and diretorio\rodape. For RE, it fetches the first logo,
        /// the first background, every signature file and the first footer, and then stores the
        /// names and positions through AtualizaImagem. Other services do nothing. A listing error
        /// or a failed write returns false, while an exception only shows a message and still
        /// returns true.
        /// </summary>
        private bool SalvaImgPadraoSline(int idusua, string cliente, string servico, string mostracabrodape, string diretorio)
        {
            string fundo = "";
            string logo = "";
            string rodape = "";
            string off_logo = "";
            string off_rodape = "";
            string off_fundo = "";
            string strErro = "";

            try
            {
                #region RP
                // Both comparisons are always evaluated with &, but for bool operands the result
                // is the same as with &&.
                if ((servico == "RP") & (mostracabrodape == "S"))
                {
                    strErro = "";

                    // The empty document argument lists the client-level folder, and the logo
                    // position comes back in off_logo.
                    ServicoWS.mFileInformation = ServicoWS.GetInstance().BrowseFolder( idusua, TIPO_DIRETORIO_LOGO_RP, cliente, "", ref off_logo, ref strErro);

                    if (!String.IsNullOrEmpty(strErro))
                    {
                        _logexec.AppendLine("Erro : SalvaImagemPadrao TIPO_DIRETORIO_LOGO_RP - " + strErro);
                        return false;
                    }

                    // Only the first file of the listing is used as the logo.
                    if (ServicoWS.mFileInformation.Length != 0)
                    {
                        logo = ServicoWS.mFileInformation[0].Name;
                        if (System.IO.File.Exists(diretorio + "logos\\" + ServicoWS.mFileInformation[0].Name))
                        {
                            #region atualiza imagem
                            FileInfo txt_doclogo = new FileInfo(diretorio + "logos\\" + ServicoWS.mFileInformation[0].Name);
                            // The same minute-level comparison as in BaixaImagem: a local file
                            // that is equal or newer is kept.
                            if ((DateTime.Parse(txt_doclogo.LastWriteTime.ToString("dd/MM/yyyy HH:mm"), _ci) < DateTime.Parse(ServicoWS.mFileInformation[0].LastModified.ToString("dd/MM/yyyy HH:mm"), _ci)))
                                if (!SaveFile(ServicoWS.mFileInformation[0].Name,
                                                             ServicoWS.mFileInformation[0].FileContent,
                                                             diretorio + "logos"))
                                {
                                    _logexec.AppendLine("Erro:SalvaImagemPadrao - erro tentando salvar imagem " + ServicoWS.mFileInformation[0].Name);
                                    return false;
                                }
                            #endregion
                        }
                        else if (!SaveFile(ServicoWS.mFileInformation[0].Name,
                                                                ServicoWS.mFileInformation[0].FileContent,
                                                                diretorio + "logos"))
                            return false;

                    }

                    strErro = "";
                    ServicoWS.mFileInformation = ServicoWS.GetInstance().BrowseFolder( idusua, TIPO_DIRETORIO_RODAPE_RP, cliente, "", ref off_rodape, ref strErro);
                    if (!String.IsNullOrEmpty(strErro))
                    {
                        _logexec.AppendLine("Erro : SalvaImagemPadrao TIPO_DIRETORIO_RODAPE_RP - " + strErro);
                        return false;
                    }

                    if (ServicoWS.mFileInformation.Length != 0)
                    {
                        rodape = ServicoWS.mFileInformation[0].Name;
                        if (System.IO.File.Exists(diretorio + "rodape\\" + ServicoWS.mFileInformation[0].Name))
                        {
                            #region atualiza imagem
                            FileInfo txt_docrodape = new FileInfo(diretorio + "rodape\\" + ServicoWS.mFileInformation[0].Name);
                            if ((DateTime.Parse(txt_docrodape.LastWriteTime.ToString("dd/MM/yyyy HH:mm"), _ci) < DateTime.Parse(ServicoWS.mFileInformation[0].LastModified.ToString("dd/MM/yyyy HH:mm"), _ci)))
                                if (!SaveFile(ServicoWS.mFileInformation[0].Name,
                                                            ServicoWS.mFileInformation[0].FileContent,
                                                             diretorio + "rodape"))
                                {
                                    _logexec.AppendLine("Erro:SalvaImagemPadrao - erro tentando salvar imagem " + ServicoWS.mFileInformation[0].Name);
                                    return false;
                                }
                            #endregion                            
                        }
                        else if (!SaveFile(ServicoWS.mFileInformation[0].Name,
                                           ServicoWS.mFileInformation[0].FileContent,
                                           diretorio + "rodape"))
                        {
                            _logexec.AppendLine("Erro:SalvaImagemPadrao - erro tentando salvar imagem " + ServicoWS.mFileInformation[0].Name);
                            return false;
                        }
                    }
                }
                #endregion
                #region RE
                // Only this branch records the chosen image names through AtualizaImagem.
                if (servico == "RE")
                {
                    strErro = "";

                    ServicoWS.mFileInformation = ServicoWS.GetInstance().BrowseFolder( idusua, TIPO_DIRETORIO_LOGO, cliente, "", ref off_logo, ref strErro);

                    if (!String.IsNullOrEmpty(strErro))
                    {
                        _logexec.AppendLine("Erro : SalvaImagemPadrao TIPO_DIRETORIO_LOGO - " + strErro);
                        return false;
                    }

                    if (ServicoWS.mFileInformation.Length != 0)
                    {
                        logo = ServicoWS.mFileInformation[0].Name;
                        if (System.IO.File.Exists(diretorio + "logos\\" + ServicoWS.mFileInformation[0].Name))
                        {
                            #region atualiza imagem
                            FileInfo txt_doclogo = new FileInfo(diretorio + "logos\\" + ServicoWS.mFileInformation[0].Name);
                            if ((DateTime.Parse(txt_doclogo.LastWriteTime.ToString("dd/MM/yyyy HH:mm"), _ci) < DateTime.Parse(ServicoWS.mFileInformation[0].LastModified.ToString("dd/MM/yyyy HH:mm"), _ci)))
                                if (!SaveFile(ServicoWS.mFileInformation[0].Name,
                                                             ServicoWS.mFileInformation[0].FileContent,
                                                             diretorio + "logos"))
                                {                                    
                                     _logexec.AppendLine("Erro:SalvaImagemPadrao - erro tentando salvar imagem " + ServicoWS.mFileInformation[0].Name);
                                    return false;  
                                }
                            #endregion
                        }
                        else if (!SaveFile(ServicoWS.mFileInformation[0].Name,
                                                                ServicoWS.mFileInformation[0].FileContent,
                                                                diretorio + "logos"))
                            return false;

                    }
                    strErro = "";
                    // The background position comes back in off_fundo, which AtualizaImagem does
                    // not receive.
                    ServicoWS.mFileInformation = ServicoWS.GetInstance().BrowseFolder( idusua, TIPO_DIRETORIO_FUNDO, cliente, "", ref off_fundo, ref strErro);

                    if (!String.IsNullOrEmpty(strErro))
                    {
                        _logexec.AppendLine("Erro : SalvaImagemPadrao TIPO_DIRETORIO_FUNDO - " + strErro);
                        return false;
                    }

                    if (ServicoWS.mFileInformation.Length != 0)
                    {
                        fundo = ServicoWS.mFileInformation[0].Name;
                        if (System.IO.File.Exists(diretorio + "fundos\\" + ServicoWS.mFileInformation[0].Name))
                        {
                            #region atualiza imagem
                            FileInfo txt_docfundo = new FileInfo(diretorio + "fundos\\" + ServicoWS.mFileInformation[0].Name);
                            if ((DateTime.Parse(txt_docfundo.LastWriteTime.ToString("dd/MM/yyyy HH:mm"), _ci) < DateTime.Parse(ServicoWS.mFileInformation[0].LastModified.ToString("dd/MM/yyyy HH:mm"), _ci)))
                                if (!SaveFile(ServicoWS.mFileInformation[0].Name,
                                                             ServicoWS.mFileInformation[0].FileContent,
                                                             diretorio + "fundos"))
                                {
                                    _logexec.AppendLine("Erro:SalvaImagemPadrao - erro tentando salvar imagem " + ServicoWS.mFileInformation[0].Name);
                                    return false;
                                }
                            #endregion
                        }
                        else if (!SaveFile(ServicoWS.mFileInformation[0].Name,
                                            ServicoWS.mFileInformation[0].FileContent,
                                            diretorio + "fundos"))
                        {
                            _logexec.AppendLine("Erro:SalvaImagemPadrao - erro tentando salvar imagem " + ServicoWS.mFileInformation[0].Name);
                            return false;
                        }
                    }
                    strErro = "";                    
                    #region Assinatura
                    // Signatures are stored under _dirapp\ass, not under diretorio.
                    ServicoWS.mFileInformation = ServicoWS.GetInstance().BrowseFolder( idusua, TIPO_DIRETORIO_ASSINATURA, cliente, "", ref off_fundo, ref strErro);

                    if (!string.IsNullOrEmpty(strErro))
                    {
                        _logexec.AppendLine("Erro : SalvaImagemPadrao TIPO_DIRETORIO_ASSINATURA - " + strErro);
                        return false;
                    }

                        // Every signature file is processed. An empty listing writes nothing and
                        // the method goes on to the footer.
                        for (int recnt2 = 0; recnt2 <= ServicoWS.mFileInformation.Length - 1; recnt2++)
                        {
                            if (System.IO.File.Exists(_dirapp + TIPO_DIRETORIO_ASSINATURA + "\\" + ServicoWS.mFileInformation[recnt2].Name))
                            {
                                #region atualiza imagem
                                FileInfo txt_docass = new FileInfo(_dirapp + TIPO_DIRETORIO_ASSINATURA + "\\" + ServicoWS.mFileInformation[recnt2].Name);
                                if ((DateTime.Parse(txt_docass.LastWriteTime.ToString("dd/MM/yyyy HH:mm"), _ci) < DateTime.Parse(ServicoWS.mFileInformation[recnt2].LastModified.ToString("dd/MM/yyyy HH:mm"), _ci)))
                                    if (!SaveFile(ServicoWS.mFileInformation[recnt2].Name,
                                            ServicoWS.mFileInformation[recnt2].FileContent,
                                            _dirapp + TIPO_DIRETORIO_ASSINATURA  ))
                                    {
                                        _logexec.AppendLine("Erro:SalvaImagemPadrao - erro tentando salvar imagem " + ServicoWS.mFileInformation[recnt2].Name);
                                        return false;
                                    }
                                #endregion
                            }
                            else if (!SaveFile(ServicoWS.mFileInformation[recnt2].Name,
                                                ServicoWS.mFileInformation[recnt2].FileContent,
                                                _dirapp + TIPO_DIRETORIO_ASSINATURA ))
                            {
                                _logexec.AppendLine("Erro:SalvaImagemPadrao - erro tentando salvar imagem " + ServicoWS.mFileInformation[recnt2].Name);
                                return false;
                            }
                        }
                    #endregion
                    #region Rodapé

                    strErro = "";
                    ServicoWS.mFileInformation = ServicoWS.GetInstance().BrowseFolder( idusua, TIPO_DIRETORIO_RODAPE, cliente, "", ref off_rodape, ref strErro);
                    if (!String.IsNullOrEmpty(strErro))
                    {
                        _logexec.AppendLine("Erro : SalvaImagemPadrao TIPO_DIRETORIO_RODAPE - " + strErro);
                        return false;                        
                    }
                    if (ServicoWS.mFileInformation.Length != 0)
                    {
                        rodape = ServicoWS.mFileInformation[0].Name;
                        if (System.IO.File.Exists(diretorio + "rodape\\" + ServicoWS.mFileInformation[0].Name))
                        {
                            #region atualiza imagem
                            FileInfo txt_docrodape = new FileInfo(diretorio + "rodape\\" + ServicoWS.mFileInformation[0].Name);
                            if ((DateTime.Parse(txt_docrodape.LastWriteTime.ToString("dd/MM/yyyy HH:mm"), _ci) < DateTime.Parse(ServicoWS.mFileInformation[0].LastModified.ToString("dd/MM/yyyy HH:mm"), _ci)))
                                if (!SaveFile(ServicoWS.mFileInformation[0].Name,
                                                            ServicoWS.mFileInformation[0].FileContent,
                                                             diretorio + "rodape"))
                                {
                                    _logexec.AppendLine("Erro:SalvaImagemPadrao - erro tentando salvar imagem " + ServicoWS.mFileInformation[0].Name);
                                    return false;
                                }
                            #endregion                            
                        }
                        else if (!SaveFile(ServicoWS.mFileInformation[0].Name,
                                           ServicoWS.mFileInformation[0].FileContent,
                                           diretorio + "rodape"))
                        {
                            _logexec.AppendLine("Erro:SalvaImagemPadrao - erro tentando salvar imagem " + ServicoWS.mFileInformation[0].Name);
                            return false;
                        }
                    }
                    #endregion

                    // A name stays empty when its folder listed no file. AtualizaImagem runs
                    // directly, and it gets _chave in its login position.
                    AtualizaImagem atlq = new AtualizaImagem(_chave, cliente, logo, fundo, rodape, off_logo, off_rodape);
                    atlq.Execute();
                }
                #endregion
            }
            catch (Exception ex)
            {
                // The exception is only shown, and the method still returns true below.
                MessageBox.Show(ex.Message);
            }
            return true;
        }
        #endregion

        #region SaveFile
        /// <summary>
        /// Writes the bytes to SaveFilePath\Name. It returns false if the target leaves the app
        /// folder, if the file is locked, or on error; the folder is created when needed.
        /// </summary>
        private bool SaveFile(string Name, byte[] Content, string SaveFilePath)
        {
            FileStream fs = null;
            try
            {
                // Ensures a trailing backslash, so the folder and the file name join into a valid
                // path.
                if (!SaveFilePath.EndsWith(@"\"))
                {
                    SaveFilePath += @"\";
                }

                string caminho = SaveFilePath + Name;

                // Both the folder and the final path must resolve inside their base. With the
                // folder C:\App\ass\ and the name ..\..\x.png, the full path is C:\x.png, which is
                // not under the folder, so nothing is written.
                if (!CaminhoDentroDe(SaveFilePath, _dirapp) || !CaminhoDentroDe(caminho, SaveFilePath))
                    return false;

                //Create the result folder if not exists
                System.IO.Directory.CreateDirectory(SaveFilePath);

                // For a file that does not exist, IsFileOpen creates it empty. File.Open with
                // FileMode.Create then truncates and rewrites it.
                if (IsFileOpen(caminho))
                    return false;

                // Create the Result file in Binary format and dump the bytes into that
                fs = File.Open(SaveFilePath + Name, FileMode.Create, FileAccess.Write);
                fs.Write(Content, 0, Content.Length);
                fs.Flush();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erro");
                return false;
            }
            finally
            {
                //Close the stream to release the handle on the file
                if (fs != null)
                    fs.Close();
            }
        }

        /// <summary>
        /// Resolves both paths to full form and adds a separator to the base, so C:\App2\x is not
        /// taken as inside C:\App. The prefix test ignores case, and an empty base means the
        /// current directory.
        /// </summary>
        private bool CaminhoDentroDe(string caminho, string baseDir)
        {
            string basefull = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
            if (!basefull.EndsWith(Path.DirectorySeparatorChar.ToString()))
                basefull += Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(caminho);
            return full.StartsWith(basefull, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returns true when opening the file for writing throws for any reason, such as a lock,
        /// denied access or a bad path, and not only when another process holds it.
        /// </summary>
        public bool IsFileOpen(string filePath)
        {
            bool result = false;

            try
            {
                File.OpenWrite(filePath).Close();
            }
            catch
            {
                result = true;
            }

            return result;
        }
        #endregion

        #region Duração

        /// <summary>
        /// Under 60 seconds the "0" format rounds, so 59.6 gives "60 segundo(s).". From 60 on,
        /// minutes and seconds are truncated: 125.7 gives 2 minutes and 5 seconds.
        /// </summary>
        private string totalDuracaoExec(double tempo)
        {

            if (tempo < 60)
            {
                return tempo.ToString("0") + " segundo(s).";
            }
            else
            {
                int minuto = (int)(tempo / 60);
                int segundo = (int)(tempo % 60);

                return minuto.ToString("0") + " minuto(s) e " + segundo.ToString("0") + " segundo(s).";
            }

        }
        #endregion
    }
}
