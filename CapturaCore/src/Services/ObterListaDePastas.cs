/*
 * Fetches a login's folders as a DataSet or as an IList, chosen by a flag. A folder name, when
 * given, selects the name-taking DAO overload in either mode. Only the property matching the mode
 * is filled.
 */
using System.Collections.Generic;

namespace Captura.Core.Services
{
    #region Using

    using Captura.Core.DAO;
    using System.Collections;
    using System.Data;
    

    #endregion

    public class ObterListaDePastas : Command
    {
        private IList _listaObtida;
        private readonly string _login;
        private readonly string _nomepasta;
        private readonly bool _dataSetFormat = false;
        private DataSet _dataSetObtido;
        private PastasDAO pastasDAO = new PastasDAO();

        public ObterListaDePastas(string login) { this._login = login; }

        public ObterListaDePastas(string login, bool dataSetFormat)
        {
            this._login = login;
            this._dataSetFormat = dataSetFormat;
        }

        /// <summary>
        /// The flag comes before the name here, unlike the other constructors, which have no name.
        /// </summary>
        public ObterListaDePastas(string login, bool dataSetFormat, string nomepasta)
        {
            this._login = login;
            this._nomepasta = nomepasta;
            this._dataSetFormat = dataSetFormat;
        }

        #region Execute

        internal override void Execute()
        {
            if (this._dataSetFormat)
            {
                // Only null selects the login-only overload; an empty string still goes to the
                // name overload.
                if (this._nomepasta!=null)                
                    this._dataSetObtido = this.pastasDAO.ObterDadosDaPasta(this._login, this._nomepasta);                
                else                
                    this._dataSetObtido = this.pastasDAO.ObterDadosDaPasta(this._login);
                
            }
            else
            {
                if (this._nomepasta != null)
                    this._listaObtida = this.pastasDAO.ObterListaDePastas(this._login, this._nomepasta);
                else                
                    this._listaObtida = this.pastasDAO.ObterListaDePastas(this._login); 
            }
        }

        #endregion

        /// <summary>
        /// Null before Execute and in DataSet mode.
        /// </summary>
        public IList ListaObtida
        {
            get { return this._listaObtida; }
        } 

        /// <summary>
        /// Null before Execute and in list mode.
        /// </summary>
        public DataSet DataSetObtido
        {
            get { return this._dataSetObtido; }
        }
       
    }
}
