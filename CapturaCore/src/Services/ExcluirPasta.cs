/*
 * Deletes folders of a login through PastasDAO. With a folder number it calls the two-argument
 * overload; without one it calls the login-only overload.
 */
namespace Captura.Core.Services
{
    #region Using

    using Captura.Core.DAO;
    using Captura.Core.Dominio;
    using Captura.Core.Util;

    #endregion
    
    public class ExcluirPasta : Command
    {
        private readonly string _login;
        private readonly int _pasta;
        private PastasDAO _pastaDAO = new PastasDAO();
        
        #region Construtor

        public ExcluirPasta(string login)
        {
            this._login = login;
        }
        public ExcluirPasta(string login, int pasta)
        {
            this._login = login;
            this._pasta = pasta;
        }

        #endregion

        #region Execute

        internal override void Execute()
        {
            // _pasta stays 0 with the one-argument constructor. Passing 0 to the two-argument
            // constructor also selects the login-only overload.
            if (_pasta == 0)
            {
                this._pastaDAO.ExcluirPasta(this._login);
            }
            else
            {
                this._pastaDAO.ExcluirPasta(this._login, this._pasta);
            }
            
        }

        #endregion
    
    }
}
