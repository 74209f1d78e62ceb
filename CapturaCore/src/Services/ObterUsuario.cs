/*
 * Loads a user by login through UsuarioDAO; Usuario is null before Execute. VerificaAtualizacao
 * reads its fields right after running it, so a null result there throws and ends in that class's
 * catch.
 */
namespace Captura.Core.Services
{
    #region Using

    using Captura.Core.DAO;
    using Captura.Core.Dominio;

    #endregion
    
    public class ObterUsuario : Command
    {
        private readonly string _login;
        private Captura.Core.Dominio.Usuario _usuario;

        public ObterUsuario(string login)
        {
            this._login = login;
        }

        public Captura.Core.Dominio.Usuario Usuario
        {
            get { return this._usuario; }
        }

        #region Execute

        internal override void Execute()
        {
            UsuarioDAO _usuarioDAO = new UsuarioDAO();
            this._usuario = _usuarioDAO.ObterUsuarioPeloLogin(this._login);
        }

        #endregion


        
    }
}
