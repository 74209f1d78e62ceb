/*
 * Removes a user and the data tied to its login, but only when the login is found. It runs four
 * DAO deletions in a fixed order.
 */
namespace Captura.Core.Services
{
    #region Using

    using Captura.Core.DAO;
    using Captura.Core.Dominio;
    using Captura.Core.Util;

    #endregion
    
    public class ExcluirUsuario : Command
    {
        private readonly string _login;
        private Usuario _usuario = new Usuario();
        private UsuarioDAO _userDAO = new UsuarioDAO();
        private PastasDAO _pastaDAO = new PastasDAO();
        private UsuCliDAO _usucliDAO = new UsuCliDAO();
        private DocsDAO _docsDAO = new DocsDAO();
       
        #region Construtor

        public ExcluirUsuario(string login)
        {
            this._login = login;
        }

        #endregion

        #region Execute

        internal override void Execute()
        {
            this._usuario = this._userDAO.ObterUsuarioPeloLogin(this._login);
            // Order is documents, login-client links, folders and then the user record. An
            // exception partway stops the sequence after the earlier deletions have already run.
            if (_usuario != null)
            {
                this._docsDAO.Excluirdocs(this._usuario);
                this._usucliDAO.ExcluirUsuCli(this._usuario);
                // Uses the same login-only overload that ExcluirPasta calls when no folder number
                // is given.
                this._pastaDAO.ExcluirPasta(this._usuario.Login);
                this._userDAO.ExcluirUsuario(this._usuario);
            }
        }

        #endregion

    
    }
}
