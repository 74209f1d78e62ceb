/*
 * Checks that the user has a non-blank login and then persists it through UsuarioDAO. The Usuario
 * property returns the same object that was passed in.
 */
using System;

namespace Captura.Core.Services
{
    #region Using

    using Captura.Core.DAO;
    using Captura.Core.Dominio;
    using Captura.Core.Util;

    #endregion
    
    public class SalvarUsuario : Command
    {
        private Usuario _usuario;
        private UsuarioDAO _userDAO = new UsuarioDAO();

        #region Construtor

        public SalvarUsuario(Usuario contextUser)
        {
            this._usuario = contextUser;
        }    

        #endregion

        public Usuario Usuario
        {
            get { return _usuario; }
        }

        #region Execute

        internal override void Execute()
        {
            // A login of only whitespace counts as empty. A null Login throws
            // NullReferenceException from Trim before this check completes.
            if (this._usuario.Login.Trim() == string.Empty)
            {
                throw new CampoObrigatorioException(string.Format(MensagensExcecao.MSG_CAMPO_OBRIGATORIO, "Login"));
            }        
            _userDAO.PersistirUsuario(_usuario);
        }

        #endregion
    }
}
