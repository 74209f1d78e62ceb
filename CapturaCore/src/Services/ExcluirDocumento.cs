/*
 * Deletes one document by looking it up by client, login and document number, then passing the
 * loaded object to Excluirdocs, using the same DAO instance for both calls.
 */
namespace Captura.Core.Services
{
    #region Using

    using Captura.Core.DAO;
    using Captura.Core.Dominio;
    using Captura.Core.Util;

    #endregion
    
    public class ExcluirDocumento : Command
    {
        private readonly string _login;
        private readonly string _cliente;
        private readonly string _documento;
        private DocsDAO _docsDAO = new DocsDAO();
        
        #region Construtor

        public ExcluirDocumento(string login, string cliente, string documento)
        {
            this._login = login;
            this._cliente = cliente;
            this._documento = documento;
        }

        #endregion

        #region Execute

        internal override void Execute()
        {
            // The lookup takes client before login, which is a different order from this
            // constructor's (login, client, document).
            this._docsDAO.Excluirdocs(this._docsDAO.ObterDocsPelaChave(this._cliente, this._login, this._documento));
        }

        #endregion
    
    }
}
