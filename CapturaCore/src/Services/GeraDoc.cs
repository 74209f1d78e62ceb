/*
 * Produces the file shown for a Docs record and leaves its path in NomeArquivo. For service "RP"
 * the file is an existing PDF under AppPath\RP\<client>, optionally copied with header and footer
 * images through Gnostice PDFOne. For other services it loads the user's display preferences and
 * the user-client image settings through CommandHandler commands, fills the image path and
 * position fields, builds HTML (service "RE") or text wrapped in pre, and writes it to a randomly
 * named .htm file. MontaDocumentoHTML and MontaDocumentoTEXTO read those fields and set Titulo and
 * DataInclusao, which InsereQuebra then repeats in each page header, so CriaDocumento must run
 * first.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using Captura.Core.Dominio;
using Microsoft.VisualBasic;
using Gnostice.PDFOne;
using System.Globalization;

namespace Captura.Core.Services {
    public class GeraDoc {
        /// <summary>
        /// Passed to the PDFDocument constructor in IncluiCabRodapePDF.
        /// </summary>
        private string GNosticeLicensekey = "YOUR-GNOSTICE-LICENSE-KEY";
        /// <summary>
        /// Runs the ObterUsuario and ObterUsuCli commands inside CriaDocumento.
        /// </summary>
        private CommandHandler _core = new CommandHandler();

        /// <summary>
        /// Set by the two Monta methods just before they call InsereQuebra, which reads them for
        /// the header repeated after each page break.
        /// </summary>
        public string Titulo;
        public string DataInclusao;

        /// <summary>
        /// The user's own logo position, or "N" when the user has none, in which case the
        /// user-client position applies.
        /// </summary>
        string _posicao_logo_usuario;
        string _posicao_logo;
        /// <summary>
        /// Set only when the user-client record names a footer image; otherwise it keeps what it
        /// held before, and a null or unknown value aligns the footer left.
        /// </summary>
        string _posicao_rodape;
        string _posicao_titulo;
        /// <summary>
        /// "N" hides logo and footer images; "P" makes RE documents use the logo file named after
        /// the user's login.
        /// </summary>
        private string _exibelogotipo;
        /// <summary>
        /// "T" makes MontaDocumentoHTML open the content with a pre tag.
        /// </summary>
        private string _formatacao;
        private string _logopath;
        private string _titulo;
        private string _rodapepath;
        private string _logopathRP;
        private string _rodapepathRP;
        private string _imagempath;
        /// <summary>
        /// Forced to "S" for every non-RP document, so header and footer handling always runs
        /// there.
        /// </summary>
        private string _mostracabrodape;
        private string _fundopath;
        private string _imagemfundo;
        private string _imagemrodape;
        private string _imagemlogo;
        private string _AppPath;
        private string _docfile;

        private Usuario _UsuarioAtivo;
        private DateTime _datadoc;
        /// <summary>
        /// AppPath is concatenated without a separator, so it must end in a backslash: "C:\App\"
        /// gives "C:\App\imagens\logos\". The RP logo and footer folders are the same as the
        /// regular ones.
        /// </summary>
        public GeraDoc(Usuario UsuarioAtivo, string AppPath) {
            _logopath = AppPath + @"imagens\logos\";
            _imagempath = AppPath + @"imagens\";
            _rodapepath = AppPath + @"imagens\rodape\";
            _fundopath = AppPath + @"imagens\fundos\";
            _logopathRP = AppPath + @"imagens\logos\";
            _rodapepathRP = AppPath + @"imagens\rodape\";
            _AppPath = AppPath;
            _UsuarioAtivo = UsuarioAtivo;
        }

        /// <summary>
        /// After CriaDocumento, holds the RP PDF path (or its TMP_ copy) or the generated .htm
        /// path.
        /// </summary>
        public string NomeArquivo {
            get { return _docfile; }
            set { _docfile = value; }
        }

        public void CriaDocumento(Docs _doc) {
            ObterUsuCli obterUsuCli = null;

            UsuCli _usucli = new UsuCli();

            String _conteudo = "";
            String _cliente = "";
            String _documento = "";

            try {
                _cliente = _doc.Cliente;
                _documento = _doc.Documento;

                // RP documents are not generated: the path points at an existing PDF named by
                // client and document code.
                if (_doc.Servico == "RP") {
                    _docfile = _AppPath + "RP\\" + _cliente + "\\" + _documento + ".pdf";

                    if (_doc == null) {
                        return;
                    }
                    else {
                        if (_doc.MostraCabRodape == "S") {
                            // Replaces the path with the stamped copy returned by
                            // IncluiCabRodapePDF, so NomeArquivo then names the TMP_ file.
                            _docfile = IncluiCabRodapePDF(_docfile, _cliente);
                        }
                    }


                }
                else {
                    // Loads the active user's preferences; each empty value gets a default: logo
                    // flag "N", logo position "N" (defer to the user-client setting), title
                    // position "B" (below the header table).
                    var command = new ObterUsuario(_UsuarioAtivo.Login);
                    _core.Run(command);

                    if (!string.IsNullOrEmpty(command.Usuario.Logotipo)) {
                        _exibelogotipo = command.Usuario.Logotipo;
                    }
                    else {
                        _exibelogotipo = "N";
                    }
                    if (!string.IsNullOrEmpty(command.Usuario.Posicao_logo)) {
                        _posicao_logo_usuario = command.Usuario.Posicao_logo;
                    }
                    else {
                        _posicao_logo_usuario = "N";
                    }
                    if (!string.IsNullOrEmpty(command.Usuario.Posicao_titulo)) {
                        _posicao_titulo = command.Usuario.Posicao_titulo;
                    }
                    else {
                        _posicao_titulo = "B";
                    }

                    // Per user-client settings supply optional logo, background and footer file
                    // names plus logo and footer positions.
                    obterUsuCli = new ObterUsuCli(command.Usuario.Login, _cliente);
                    _core.Run(obterUsuCli);
                    _usucli = obterUsuCli.UsuCli;

                    if (_doc == null) {
                        return;
                    }

                    _mostracabrodape = "S";
                    _formatacao = _doc.Formatacao;
                    _titulo = _doc.Titulo;
                    _datadoc = _doc.Data_inclusao;

                    if (string.IsNullOrEmpty(_mostracabrodape)) _mostracabrodape = "S";

                    Random r = new Random();
                    _docfile = String.Concat(_AppPath, _UsuarioAtivo.Login, Convert.ToString(r.Next()), ".htm");

                    // For services other than RE the user-client logo name wins; otherwise the
                    // client's .gif is used if it exists, else the client's .jpg without an
                    // existence check.
                    if (_doc.Servico != "RE") {
                        if (string.IsNullOrEmpty(_usucli.Nome_Logo)) {
                            if (File.Exists(_logopath + _cliente + ".gif")) {
                                _imagemlogo = _logopath + _doc.Cliente + ".gif";
                            }
                            else {
                                _imagemlogo = _logopath + _doc.Cliente + ".jpg";
                            }
                        }
                        else {
                            _imagemlogo = _logopath + _usucli.Nome_Logo;
                        }
                    }
                    _conteudo = "";
                    // Default background and footer names are "<client>-fundo.gif" and
                    // "<client>-rodape.gif"; whether the files exist is checked later while
                    // building the HTML.
                    if (string.IsNullOrEmpty(_usucli.Nome_Fundo)) {
                        _imagemfundo = _fundopath + _doc.Cliente + "-fundo.gif";
                    }
                    else {
                        _imagemfundo = _fundopath + _usucli.Nome_Fundo;
                    }
                    if (string.IsNullOrEmpty(_usucli.Nome_Rodape)) {
                        _imagemrodape = _rodapepath + _doc.Cliente + "-rodape.gif";
                    }
                    else {
                        _imagemrodape = _rodapepath + _usucli.Nome_Rodape;
                        _posicao_rodape = _usucli.Pos_Rodape;
                    }

                    // RE documents choose the logo again: with logo flag "P" the user's login
                    // names the file (.gif, or .jpg when no client .gif exists and no user-client
                    // logo is set); otherwise the client or user-client logo is used as above.
                    if (_doc.Servico == "RE") {
                        if (string.IsNullOrEmpty(_usucli.Nome_Logo)) {
                            if (File.Exists(_logopath + _cliente + ".gif")) {
                                if (_exibelogotipo == "P") {
                                    _imagemlogo = _logopath + _UsuarioAtivo.Login + ".gif";
                                }
                                else {
                                    _imagemlogo = _logopath + _doc.Cliente + ".gif";
                                }
                            }
                            else {
                                if (_exibelogotipo == "P")
                                    _imagemlogo = _logopath + _UsuarioAtivo.Login + ".jpg";
                                else
                                    _imagemlogo = _logopath + _doc.Cliente + ".jpg";
                            }
                        }
                        else {
                            if (_exibelogotipo == "P")
                                _imagemlogo = _logopath + _UsuarioAtivo.Login + ".gif";
                            else
                                _imagemlogo = _logopath + _usucli.Nome_Logo;
                        }

                        // A user logo position of "N" means none was chosen, so the per-client
                        // Pos_Logo is used.
                        if (_posicao_logo_usuario == "N") {
                            _posicao_logo = _usucli.Pos_Logo;
                        }
                        else {
                            _posicao_logo = _posicao_logo_usuario;
                        }

                        // RE produces a laid-out HTML page; every other service produces the text
                        // inside pre.
                        _conteudo = MontaDocumentoHTML(_doc);

                    }
                    else {
                        _conteudo = MontaDocumentoTEXTO(_doc);
                    }
                    if (_docfile == null) {
                        MessageBox.Show("Não foi possivel montar o resultado, caminho invalido.", "Atenção");
                    }
                    // Overwrites any existing file and encodes with code page 28591 (ISO-8859-1).
                    var sw = new StreamWriter(_docfile, false, Encoding.GetEncoding(28591));
                    sw.Write(_conteudo);
                    sw.Close();
                }


            }
            catch (Exception ex) {
                // Any failure in the whole process is only shown to the user and not rethrown, so
                // the caller cannot tell from an exception that no file was written.
                MessageBox.Show(ex.Message, "Erro");
            }
        }

        /// <summary>
        /// Stamps the client's logo as header and "&lt;client&gt;-rodape.gif" as footer on every
        /// page, skipping images that don't exist, and saves beside the source with a TMP_ prefix:
        /// "C:\App\RP\c1\d1.pdf" becomes "C:\App\RP\c1\TMP_d1.pdf". The source file is left as it
        /// is.
        /// </summary>
        private string IncluiCabRodapePDF(string _docfile, string cliente) {
            string lcPages = "";
            string lcFileName;

            var _imagemlogo = _logopathRP + cliente + ".gif";
            var _imagemrodape = _rodapepathRP + cliente + "-rodape.gif";

            FileInfo fileInfo = new FileInfo(_docfile);
            lcFileName = fileInfo.DirectoryName + "\\TMP_" + fileInfo.Name;


            var document = new PDFDocument(GNosticeLicensekey);
            try {
                document.OpenAfterCreate = false;
                document.Load(_docfile);
                // Page range string covering all pages, e.g. "1-3" for a three-page PDF.
                lcPages = "1-" + document.GetPageCount().ToString();

                if (File.Exists(_imagemlogo)) {
                    document.AddHeaderImage(_imagemlogo, PDFHAlignment.HALeft, PDFVAlignment.VATop, lcPages);
                }
                if (File.Exists(_imagemrodape)) {
                    document.AddFooterImage(_imagemrodape, PDFHAlignment.HALeft, PDFVAlignment.VATop, lcPages);
                }
                document.Save(lcFileName);
            }
            finally {
                // Closed in finally so the PDF handle is released even when loading or saving
                // throws.
                document.Close();
            }

            return lcFileName;

        }
        /// <summary>
        /// Wraps the raw content in pre under an optional logo and the title, lets InsereQuebra add
        /// a footer, break and header at each page-break marker, then appends the last footer
        /// centered and the closing HTML tag.
        /// </summary>
        private string MontaDocumentoTEXTO(Docs doc) {
            string sRetorno = "";
            StringBuilder sb = new StringBuilder();
            Titulo = doc.Titulo;
            DataInclusao = doc.Data_inclusao.ToString(new CultureInfo("pt-br"));

            sb.AppendLine("<HTML>");
            sb.AppendLine("<HEAD>");
            sb.AppendLine("<TITLE>" + doc.Titulo + "</TITLE>");
            sb.AppendLine("</HEAD>");
            sb.AppendLine("<body bgcolor='#FFFFFF'>");
            // Non-short-circuit & on bools; both sides are always evaluated but the result equals
            // &&.
            if (_mostracabrodape == "S" & _exibelogotipo != "N") {
                sb.AppendLine("<p><img src='" + _imagemlogo + "'></p>");
            }
            sb.AppendLine("<p><strong><small><font color='#000000' face='Arial'>" + doc.Titulo + "</font></small></strong></p>");
            sb.AppendLine("<pre>");
            sb.AppendLine(doc.Conteudo);
            sb.AppendLine("</pre>");
            sb.AppendLine("</BODY>");
            sRetorno = sb.ToString();
            if (_mostracabrodape == "S") {
                // InsereQuebra gets the body without the final footer, so that footer is appended
                // afterwards at the end of the last page.
                sRetorno = InsereQuebra(_posicao_logo, _posicao_titulo, _exibelogotipo, _formatacao, _imagemlogo, _imagemrodape, sb.ToString());
                if (File.Exists(_imagemrodape) & _exibelogotipo != "N") {
                    sRetorno = sRetorno + "<center><img src='" + _imagemrodape + "'></center>";

                }
            }
            sRetorno = sRetorno + "</HTML>";
            return sRetorno;
        }

        /// <summary>
        /// Builds the RE page: background image only if the file exists, a header table arranged by
        /// logo and title positions, then the content inserted as raw HTML, with per-page headers
        /// and footers added by InsereQuebra.
        /// </summary>
        private string MontaDocumentoHTML(Docs doc) {
            string sRetorno = "";
            StringBuilder sb = new StringBuilder();
            Titulo = doc.Titulo;
            DataInclusao = doc.Data_inclusao.ToString(new CultureInfo("pt-br"));

            sb.AppendLine("<HTML>");
            sb.AppendLine("<HEAD>");
            sb.AppendLine("<TITLE>" + doc.Titulo + "</TITLE>");
            sb.AppendLine("</HEAD>");
            if (File.Exists(_imagemfundo)) {
                sb.AppendLine("<style type='text/css'>BODY { BACKGROUND-POSITION: center 50%; BACKGROUND-ATTACHMENT: fixed; BACKGROUND-REPEAT: no-repeat }</style>");
                sb.AppendLine("<body background='" + _imagemfundo + "'>");
            }
            else {
                sb.AppendLine("<body bgcolor= '#FFFFFF'>");
            }
            if ((_exibelogotipo != "N") & (_mostracabrodape == "S")) {
                sb.AppendLine("<table width='100%'>");
                sb.AppendLine("<tr>");
                // Logo "E": logo left, title and date in a right cell only when title is "D". Logo
                // "D": title left when title is "E", else an empty cell, logo right. Logo "C":
                // centered logo only.
                if (_posicao_logo == "E") {
                    sb.AppendLine("<td><img src='" + _imagemlogo + "'></td>");
                    if (_posicao_titulo == "D") {
                        sb.AppendLine("<td><font color=#008000 size='2' face='arial'><b>" + doc.Titulo + "</b></font><br>");
                        sb.AppendLine("<font face='arial' size='2'><b>Data do Envio: </b>" + doc.Data_inclusao + "</font></td>");
                    }
                }
                else if (_posicao_logo == "D") {
                    if (_posicao_titulo == "E") {
                        sb.AppendLine("<td valign='bottom' align='left'><font color=#008000 size='2' face='arial'><b>" + doc.Titulo + "</b></font><br>");
                        sb.AppendLine("<font face='arial' size='2'><b>Data do Envio: </b>" + doc.Data_inclusao + "</font></td>");
                    }
                    else {
                        sb.AppendLine("<td></td>");
                    }
                    sb.AppendLine("<td align='right'><img src='" + _imagemlogo + "'></td>");
                }
                else if (_posicao_logo == "C") {
                    sb.AppendLine("<td><p align='center'><img src='" + _imagemlogo + "'></td>");
                    sb.AppendLine("</tr>");
                }
                sb.AppendLine("</tr>");
                sb.AppendLine("</table>");
            }
            // Title below the table is shown whenever title position is "B", even when the logo is
            // hidden.
            if ((_posicao_titulo == "B") & (_mostracabrodape == "S")) {
                sb.AppendLine("<font color=#008000 face='arial' size='2'><b>" + doc.Titulo + "</b></font><br>");
                sb.AppendLine("<font face='arial' size='2'><b>Data do Envio: </b>" + doc.Data_inclusao + "</font>");
            }
            if (_formatacao == "T") {
                sb.AppendLine("<pre><SIZE='2'>");
            }
            else {
                sb.AppendLine("<SIZE='2'>");
            }
            // Content is inserted unescaped, so its markup renders and any page-break markers in
            // it drive InsereQuebra.
            sb.AppendLine(doc.Conteudo);
            sb.AppendLine("</BODY>");

            sRetorno = sb.ToString();
            if (_mostracabrodape == "S") {
                sRetorno = InsereQuebra(_posicao_logo, _posicao_titulo, _exibelogotipo, _formatacao, _imagemlogo, _imagemrodape, sb.ToString());
                if (File.Exists(_imagemrodape) & _exibelogotipo != "N") {
                    // Footer alignment: "C" center, "D" right, anything else left.
                    if (_posicao_rodape == "C") {
                        sRetorno = sRetorno + "<div align='center'>";
                    }
                    else if (_posicao_rodape == "D") {
                        sRetorno = sRetorno + "<div align='right'>";
                    }
                    else {
                        sRetorno = sRetorno + "<div align='left'>";
                    }
                    sRetorno = sRetorno + "<img src='" + _imagemrodape + "'>";
                }
            }
            sRetorno = sRetorno + "</HTML>";
            return sRetorno;
        }

        /// <summary>
        /// Splits the HTML at each page-break marker and rebuilds it: before each following page it
        /// appends the footer (if the file exists), a page-break div and a copy of the header from
        /// Titulo and DataInclusao; with MostraLogo "N" only the break div is added. Markers are
        /// dropped; text with no marker is returned unchanged.
        /// </summary>
        public string InsereQuebra(string PosLogo, string sPosicaoTit, string MostraLogo, string Formatacao, string Logo, string Rodape, string StrTexto) {
            int Inicio;
            int Inicio2;
            string STexto;
            // The single-quoted marker is searched first, the double-quoted one only if it is
            // absent; whichever is found is the only form looked for afterwards. Both are 38
            // characters long, which the offsets below rely on.
            Inicio = Strings.InStr(StrTexto, @"<br style='page-break-before:always;'>", CompareMethod.Text);
            string Tag = "<div style='page-break-before:always;'>&nbsp;</div>";
            string sTextoQuebra = "<br style=\'page-break-before:always;\'>";
            if (Inicio == 0) {
                Inicio = Strings.InStr(StrTexto, "<br style=\"page-break-before:always;\">", CompareMethod.Text);
                Tag = "<div style='page-break-before:always;'>&nbsp;</div>";
                sTextoQuebra = "<br style=\"page-break-before:always;\">";
            }

            if (Inicio != 0) {
                //aqui tudo que tiver antes da quebra - qto paginas houver vamos criar cabecalho e rodape
                Label _texto = new Label();
                _texto.Text = StrTexto.Substring(0, Inicio - 1);
                while (Inicio != 0) {
                    Label sCabTabela = new Label();
                    Label Logorodape = new Label();
                    Inicio2 = Inicio;
                    // Next search starts past the current marker. Segment after it starts at
                    // Inicio2 + 38: a marker at 11 spans 11 to 48, so the segment starts at 49; if
                    // the next marker is at 100, Mid takes 100 - 49 = 51 characters, 49 to 99,
                    // otherwise everything to the end.
                    Inicio = Strings.InStr(Inicio2 + 39, StrTexto, sTextoQuebra, CompareMethod.Text);
                    if (Inicio != 0) {
                        STexto = Strings.Mid(StrTexto, Inicio2 + 38, Inicio - (Inicio2 + 38));
                    }
                    else {
                        STexto = Strings.Mid(StrTexto, Inicio2 + 38);
                    }
                    if (MostraLogo != "N") {
                        if (File.Exists(Rodape)) {
                            // Per-page footer alignment reads the _posicao_rodape field, not a
                            // parameter, so it follows the last CriaDocumento run.
                            if (_posicao_rodape == "C") {
                                Logorodape.Text = "<div align='center'>";
                            }
                            else if (_posicao_rodape == "D") {
                                Logorodape.Text = "<div align='right'>";
                            }
                            else {
                                Logorodape.Text = "<div align='left'>";
                            }
                            Logorodape.Text = Logorodape.Text + "<img src='" + Rodape + "'></div>";
                            _texto.Text = _texto.Text + Logorodape.Text;
                        }
                        //quebra de página
                        _texto.Text = _texto.Text + Tag;
                        //'cabecalho
                        sCabTabela.Text = sCabTabela.Text + "<table width='100%'>";
                        sCabTabela.Text = sCabTabela.Text + "<tr>";
                        if (PosLogo == "E") {
                            sCabTabela.Text = sCabTabela.Text + "<td><img src='" + Logo + "'></td>";
                            if (sPosicaoTit == "D") {
                                sCabTabela.Text = sCabTabela.Text + "<td><font color=#008000 size='2' face='arial'><b>" + this.Titulo + "</b></font><br>";
                                sCabTabela.Text = sCabTabela.Text + "<font face='arial' size='2'><b>Data do Envio: </b>" + this.DataInclusao + "</font></td>";
                            }
                        }
                        else if (PosLogo == "D") {
                            if (sPosicaoTit == "E") {
                                sCabTabela.Text = sCabTabela.Text + "<td valign='bottom' align='left'><font color=#008000 size='2' face='arial'><b>" + this.Titulo + "</b></font><br>";
                                sCabTabela.Text = sCabTabela.Text + "<font face='arial' size='2'><b>Data do Envio: </b>" + this.DataInclusao + "</font></td>";
                            }
                            else {
                                sCabTabela.Text = sCabTabela.Text + "<td></td>";
                            }
                            sCabTabela.Text = sCabTabela.Text + "<td align='right'><img src='" + Logo + "'></td>";
                        }
                        else if (PosLogo == "C") {
                            sCabTabela.Text = sCabTabela.Text + "<td><p align='center'><img src='" + Logo + "'></td>";
                            sCabTabela.Text = sCabTabela.Text + "</tr>";
                        }

                        sCabTabela.Text = sCabTabela.Text + "</tr>";
                        sCabTabela.Text = sCabTabela.Text + "</table>";
                        if (sPosicaoTit == "B") {
                            sCabTabela.Text = sCabTabela.Text + "<font color=#008000 face='arial' size='2'><b>" + this.Titulo + "</b></font><br>";
                            sCabTabela.Text = sCabTabela.Text + "<font face='arial' size='2'><b>Data do Envio: </b>" + this.DataInclusao + "</font>";
                        }
                        //' gera cabeçalho
                        _texto.Text = _texto.Text + sCabTabela.Text;
                    }
                    // With logos hidden only the break div precedes the segment; otherwise footer,
                    // break and header were already appended above.
                    if (MostraLogo == "N") {
                        _texto.Text = _texto.Text + Tag + STexto;
                    }
                    else {
                        _texto.Text = _texto.Text + STexto;
                    }
                }
                StrTexto = _texto.Text;
            }
            return StrTexto;
        }
    }
}
