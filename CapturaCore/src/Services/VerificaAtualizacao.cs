/*
 * Checks for a newer version. It loads the stored user for the login, signs in to the web service
 * with that user's login, password, state and city, and then asks for the current version using
 * the token returned by sign-in. If that version differs from the given one, the user is asked
 * whether to open the download page. Other outcomes, including failures, are reported in message
 * boxes. Every exception is caught and shown, so Execute does not throw.
 */
using System;

namespace Captura.Core.Services
{
    #region Using

    using System.Diagnostics;
    using System.Windows.Forms;
    using Captura.Core.frontend;

    #endregion

    public class VerificaAtualizacao : Command
    {
        private string _login;
        private string _versao;
        private string _cdsistema;
        private int _idsistema;
        private CommandHandler _core = new CommandHandler();
        private EnvioFrontEnd fe = new EnvioFrontEnd();

        public VerificaAtualizacao(string login, string versao, string cdsistema, int idsistema)
        {
            this._login = login;
            this._versao = versao;
            this._cdsistema = cdsistema;
            this._idsistema = idsistema;
        }

        #region Execute

        internal override void Execute()
        {
            // The ref locals are filled by the web service. The others are sent as initialised
            // here, so pais and msgintra go out empty.
            string user = "";
            string pass = "";
            string estado = "";
            string cidade = "";
            string strCripto = "";
            int sessao = 0;
            string pais = "";
            string strErro = "";
            int idusua = 0;
            string versao_atualiza = "";
            string msgintra = "";

            try
            {
                // atribui valores
                ObterUsuario _command = new ObterUsuario(this._login);
                this._core.Run(_command);
                // A null user from ObterUsuario throws here and ends in the catch as a message
                // box.
                user = _command.Usuario.Login;
                pass = _command.Usuario.Senha;
                estado = _command.Usuario.Estado;
                cidade = _command.Usuario.Cidade;

                //Verifica e autentica usuario
                if (ServicoWS.GetInstance().Autenticacao(this._idsistema, _cdsistema, user, pass, msgintra, this._versao,
                    ref idusua, ref sessao, pais, estado, cidade, ref strCripto, ref strErro) == "OK")
                {
                    // The strCripto and strErro returned by sign-in are passed to the version check.
                    if (ServicoWS.GetInstance().VerificarVersao(strCripto, this._idsistema, ref versao_atualiza, ref strErro))
                    {
                        // Any difference counts as an update, not only a higher version: a service
                        // version "2.0" against a local "2.1" also prompts.
                        if (versao_atualiza != this._versao)
                        {
                            // Only Yes opens the download page with the system's default handler;
                            // No does nothing.
                            if (MessageBox.Show("Já está disponível uma nova versão do Captura S_Line para download. Deseja atualizá-lo?",
                                "Atualização", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                            {
                                Process.Start("http://www.updates.example/downloads.aspx");
                            }
                        }
                        else
                        {
                            MessageBox.Show("Não há atualizações para o Captura S_line.", "Verificar versão");
                        }
                    }
                    else
                    {
                        // strErro is passed by ref to both calls, so if the version call leaves it
                        // unchanged, the text shows whatever sign-in left there.
                        MessageBox.Show("Não foi possivel verificar atualização : " + strErro, "Verificar versão");
                    }
                }
                else
                {
                    // Sign-in counts as successful only when the returned string equals "OK"
                    // exactly.
                    MessageBox.Show("Não foi possivel efetuar autenticação : " + strErro, "Verificar versão");
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Erro");
            }
        }   

        #endregion 
    }
}
