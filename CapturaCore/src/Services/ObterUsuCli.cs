/*
 * Loads the link between a login and a client. UsuCli is null before Execute and also whenever the
 * DAO returns null, which SalvarDocumento checks to decide whether to build a new link.
 */
namespace Captura.Core.Services
{
    #region Using

    using Captura.Core.DAO;
    using Captura.Core.Dominio;

    #endregion

    public class ObterUsuCli : Command
    {
        private readonly string _login;
        private readonly string _cliente;
        private UsuCli _usucli;

        public ObterUsuCli(string login, string cliente)
        {
            this._login = login;
            this._cliente = cliente;
        }

        public UsuCli UsuCli
        {
            get { return this._usucli; }
        }

        #region Execute

        internal override void Execute()
        {
            UsuCliDAO _usucliDAO = new UsuCliDAO();
            // The DAO takes client before login, which is a different order from this
            // constructor's.
            this._usucli = _usucliDAO.ObterUsuCliPelaChave(this._cliente, this._login);
        }

        #endregion     
    }
}
