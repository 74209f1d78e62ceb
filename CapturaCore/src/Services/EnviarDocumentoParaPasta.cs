/*
 * Passes a login with source and destination folder numbers to DocsDAO.AlterarPastaDocumento when
 * Execute runs. The command keeps no result, and its DAO is created together with the command.
 */
namespace Captura.Core.Services
{
    #region Using

    using Captura.Core.DAO;
    using Captura.Core.Dominio;
    using Captura.Core.Util;

    #endregion

    public class EnviarDocumentoParaPasta : Command
    {
        private readonly string _login;
        private readonly int _pastaorigem;
        private readonly int _pastadestino;
        private DocsDAO _docsDAO = new DocsDAO();
        
        #region Construtor

        public EnviarDocumentoParaPasta(string login, int pastaorigem, int pastadestino)
        {
            this._login = login;
            this._pastaorigem = pastaorigem;
            this._pastadestino = pastadestino;
        }

        #endregion

        #region Execute

        internal override void Execute()
        {
            // Arguments go in the order login, source folder, destination folder, the same order
            // as the constructor.
            this._docsDAO.AlterarPastaDocumento(this._login, this._pastaorigem, this._pastadestino);
        }

        #endregion

    }
}
