/*
 * Command that moves documents to another folder through DocsDAO: either a whole old folder of the
 * user, or the one document named by client and document code. Execute picks the DAO overload by
 * whether client and document were supplied.
 */
using Captura.Core.BD;
using Captura.Core.DAO;
using Captura.Core.Dominio;
using Captura.Core.Services;
using System.Data.SqlClient;

namespace Captura.Core.Services {
    public class AlterarPastaDocumento : Command {
        private readonly string _login;
        private readonly string _cliente;
        private readonly string _documento;
        private readonly int _novapasta;
        private readonly int _pastaantiga;

        DocsDAO _docsDAO = new DocsDAO();

        /// <summary>
        /// Leaves the old folder at its default 0, so Execute takes the folder-to-folder branch
        /// with old folder 0.
        /// </summary>
        public AlterarPastaDocumento(string login, int novapasta) {
            _login = login;
            _novapasta = novapasta;         
        }

        public AlterarPastaDocumento(string login, int pastaantiga, int novapasta) {
            _login = login;
            _pastaantiga = pastaantiga;
            _novapasta = novapasta;
        }

        public AlterarPastaDocumento(string login, string cliente, string documento, int novapasta) {
            _login = login;
            _cliente = cliente;
            _documento = documento;
            _novapasta = novapasta;
        }

        internal override void Execute() {
            // Only the four-argument constructor sets client and document; the other two
            // constructors leave both null.
            if (_documento == null && _cliente == null) {
                _docsDAO.AlterarPastaDocumento(_login, _pastaantiga, _novapasta);
            }
            else {
                _docsDAO.AlterarPastaDocumento(_login, _cliente, _documento, _novapasta);

            }
        }
    }
}
