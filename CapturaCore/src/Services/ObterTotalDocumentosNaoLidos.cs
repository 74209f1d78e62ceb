/*
 * Gets a count from DocsDAO.ObterTotalDocsNaoLidosPelaChave for a login and folder and exposes it
 * as Quantidade, which reads 0 until Execute runs.
 */
namespace Captura.Core.Services
{
    #region Using

    using Captura.Core.DAO;

    #endregion
    
    public class ObterTotalDocumentosNaoLidos : Command
    {
        private readonly string _login= "";
        private readonly int _pasta;
        private int _qtd;
        public ObterTotalDocumentosNaoLidos(string login, int pasta)
        {
            this._login = login;
            this._pasta = pasta;
        }

        public int Quantidade
        {
            get { return _qtd; }
        }

        #region Execute

        internal override void Execute()
        {
            DocsDAO _docsDAO = new DocsDAO();
            this._qtd = _docsDAO.ObterTotalDocsNaoLidosPelaChave(this._login, this._pasta);
        }

        #endregion   
    }
}
