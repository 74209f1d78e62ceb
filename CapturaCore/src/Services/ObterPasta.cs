/*
 * Loads one folder of a login, by number or by name depending on which constructor was used. The
 * result is exposed as pasta, which is null before Execute.
 */
namespace Captura.Core.Services
{
    #region Using

    using Captura.Core.DAO;
    using Captura.Core.Dominio;

    #endregion
    
    public class ObterPasta : Command
    {
        
        private readonly string _login = "";
        private readonly int _numpasta = 0;
        private readonly string _nomepasta = "";
        Pastas _pasta;
        
        public ObterPasta(string login, int numpasta)
        {
            this._login = login;
            this._numpasta = numpasta;
        }

        public ObterPasta(string login, string nomepasta)
        {
            this._login = login;
            this._nomepasta = nomepasta;
        }

        public Pastas pasta
        {
            get { return _pasta; }
        }

        #region Execute

        internal override void Execute()
        {
            PastasDAO _pastaDAO = new PastasDAO();
            // Only a positive number selects the lookup by key. A 0 or negative number passed to
            // the numeric constructor falls through to the name lookup, using the name field's
            // default.
            if (_numpasta>0)
            {
                this._pasta = _pastaDAO.ObterPastaPelaChave(_login, _numpasta);
            }
            else
            {
                this._pasta = _pastaDAO.ObterPastasPeloNome(this._login, _nomepasta);
            }
        }

        #endregion


        
    }
}
