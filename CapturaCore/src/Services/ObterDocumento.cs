/*
 * Loads one document by login, client and document number through DocsDAO. The result is exposed
 * as doc, which stays null until Execute runs; ConverteLaudos reads it right after running the
 * command.
 */
namespace Captura.Core.Services
{
    #region Using

    using Captura.Core.DAO;
    using Captura.Core.Dominio;

    #endregion
    
    public class ObterDocumento : Command
    {
        private Docs _doc;
        private readonly string _login = "";
        private readonly string _cliente = "";
        private readonly string _documento = "";

        public ObterDocumento(string login, string cliente, string documento)
        {
            this._login = login;
            this._cliente = cliente;
            this._documento = documento;
        }

        public Docs doc
        {
            get { return this._doc; }
        }

        #region Execute

        internal override void Execute()
        {
            DocsDAO _docsDAO = new DocsDAO();
            // The DAO takes client, login, document, which is a different order from this
            // constructor's login, client, document.
            this._doc = _docsDAO.ObterDocsPelaChave(_cliente, _login, _documento);
        }

        #endregion

        
       
    }
}
