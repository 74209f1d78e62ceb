/*
 * Asks PastasDAO.ObterMaiorPasta for the login's folder and exposes it as pasta, which is null
 * until Execute runs.
 */
namespace Captura.Core.Services
{
    #region Using

    using Captura.Core.DAO;
    using Captura.Core.Dominio;

    #endregion
    
    public class ObterMaiorPasta : Command
    {
        Pastas _pasta;
        private readonly string _login = "";
        
        public ObterMaiorPasta(string login)
        {
            this._login = login;
        }

        public Pastas pasta
        {
            get { return _pasta; }
        }

        #region Execute

        internal override void Execute()
        {
            PastasDAO _pastaDAO = new PastasDAO();
            this._pasta = _pastaDAO.ObterMaiorPasta(_login);
        }

        #endregion
    }
}
