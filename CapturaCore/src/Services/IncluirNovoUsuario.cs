/*
 * Creates a user and then two starter folders: number 1, "Documentos Recebidos", and number 2,
 * "Documentos Excluídos". The user is persisted before either folder.
 */
namespace Captura.Core.Services
{
    #region Using

    using Captura.Core.Dominio;
    using Captura.Core.Util;
    using Captura.Core.DAO;
    using Captura.Core.BD;
    using System.Data.OleDb;

    #endregion
    
    public class IncluirNovoUsuario : Command
    {
        private Usuario _usuario;

        #region Construtor

        public IncluirNovoUsuario(Usuario usuario)
        {
            this._usuario = usuario;
        }

        #endregion

        #region Execute

        internal override void Execute()
        {
            UsuarioDAO _usuariodao = new UsuarioDAO();
            _usuariodao.PersistirUsuario(this._usuario);

            Pastas _pasta = new Pastas();
            PastasDAO _pastadao = new PastasDAO();
            _pasta.Login = this._usuario.Login;
            _pasta.Pasta = 1;
            _pasta.Nomepasta = "Documentos Recebidos";
            _pastadao.PersistirPasta(_pasta);

            // The same Pastas object is reused: folder 1 is persisted before its fields are
            // overwritten for folder 2, so these two blocks must stay in this order.
            PastasDAO _pastadao2 = new PastasDAO();
            _pasta.Login = this._usuario.Login;
            _pasta.Pasta = 2;
            _pasta.Nomepasta = "Documentos Excluídos";
            _pastadao2.PersistirPasta(_pasta);
            

        }

        #endregion
    }
}
