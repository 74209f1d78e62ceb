/*
 * Saves a document together with its client and login-client link. The constructor prepares the
 * Clientes and UsuCli objects; Execute persists the client, then the link, then the document.
 */
namespace Captura.Core.Services
{
    #region using
    using Captura.Core.DAO;
    using Captura.Core.Dominio;
    using Captura.Core.Util;

    #endregion

    public class SalvarDocumento : Command
    {
        private Docs _documento;
        private Clientes _cliente;
        private UsuCli _usucli;
        private DocsDAO _docsDAO = new DocsDAO();
        private ClientesDAO _clienteDAO = new ClientesDAO();
        private UsuCliDAO _usucliDAO = new UsuCliDAO();
        private CommandHandler _cmd = new CommandHandler();

        #region Construtor

        /// <summary>
        /// The constructor already queries the database through ObterUsuCli, so creating this
        /// command costs a read even if Execute never runs. The client code fills both Cliente and
        /// Nome. When no link is found, a new UsuCli with empty logo, footer and background fields
        /// is used.
        /// </summary>
        public SalvarDocumento(Docs contextDoc, string contextSisLab)
        {
            this._documento = contextDoc;
            this._cliente = new Clientes(this._documento.Cliente, this._documento.Cliente, contextSisLab);
            ObterUsuCli _usucliService = new ObterUsuCli(this._documento.Usuario, this._documento.Cliente);
            _cmd.Run(_usucliService);
            this._usucli = _usucliService.UsuCli;
            if (_usucliService.UsuCli == null)
            {
                this._usucli = new UsuCli(this._documento.Usuario, this._documento.Cliente, string.Empty, string.Empty,
                    string.Empty, string.Empty, string.Empty);
            }
        }

        #endregion

        public Docs Docs
        {
            get { return this._documento; }
        }

        #region Execute

        internal override void Execute()
        {
            this._clienteDAO.PersistirClientes(this._cliente);
            // These three saves run in this order, and an exception in one stops the saves after
            // it.
            this._usucliDAO.IncluirUsuCli(this._usucli);
            this._docsDAO.Persistirdoc(this._documento);
        }

        #endregion
    }
}
