/*
 * Checks that the folder has a non-blank login and then persists it through PastasDAO. The pastas
 * property returns the same object that was passed in.
 */
using System;

namespace Captura.Core.Services
{
    #region Using

    using Captura.Core.DAO;
    using Captura.Core.Dominio;
    using Captura.Core.Util;

    #endregion
    
    public class SalvarPasta : Command
    {
        private Pastas _pasta;
        private PastasDAO _pastaDAO = new PastasDAO();

        #region Construtor

        public SalvarPasta(Pastas pasta)
        {
            this._pasta = pasta;
        }    

        #endregion

        public Pastas pastas
        {
            get { return _pasta; }
        }

        #region Execute

        internal override void Execute()
        {
            // A login of only whitespace counts as empty. A null Login throws
            // NullReferenceException from Trim instead of CampoObrigatorioException.
            if (this._pasta.Login.Trim() == string.Empty)
            {
                throw new CampoObrigatorioException(string.Format(MensagensExcecao.MSG_CAMPO_OBRIGATORIO, "Login"));
            }        
            _pastaDAO.PersistirPasta(_pasta);
        }

        #endregion
    }
}
