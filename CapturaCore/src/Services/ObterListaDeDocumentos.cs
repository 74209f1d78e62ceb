/*
 * Fetches a login's documents either as a DataSet or as a List<Docs>, chosen by the constructor
 * flags. Execute fills only the property that matches the chosen mode, and the other stays null.
 */
using System.Collections.Generic;

namespace Captura.Core.Services
{
    #region Using

    using Captura.Core.DAO;
    using System.Data;
    using Captura.Core.Dominio;

    #endregion

    public class ObterListaDeDocumentos : Command
    {
        private List<Docs> _listaObtida;
        private readonly string _login;
        private readonly int _pasta = 0;
        private readonly bool _dataSetFormat = false;
        private readonly bool _fillList = false;
        private DataSet _dataSetObtido;
        private DocsDAO docsDAO = new DocsDAO();

        /// <summary>
        /// Folder stays 0 and both flags stay false, so Execute uses the plain list call.
        /// </summary>
        public ObterListaDeDocumentos(string login) { _login = login; }

        public ObterListaDeDocumentos(string login, bool dataSetFormat)
        {
            this._login = login;
            this._dataSetFormat = dataSetFormat;
        }

        public ObterListaDeDocumentos(string login, int pasta, bool dataSetFormat) 
        {
            this._login = login;
            this._pasta = pasta;
            this._dataSetFormat = dataSetFormat;
        }

        public ObterListaDeDocumentos(string login, int pasta, bool dataSetFormat, bool fillList)
        {
            this._login = login;
            this._pasta = pasta;
            this._dataSetFormat = dataSetFormat;
            this._fillList = fillList;
        }

        #region Execute

        /// <summary>
        /// dataSetFormat takes precedence over fillList. For example, (login, 3, true, true) yields
        /// a DataSet and leaves ListaObtida null; with both flags false, ObterListaDeDocs is used.
        /// </summary>
        internal override void Execute()
        {
            if (this._dataSetFormat)
            {
                this._dataSetObtido = this.docsDAO.ObterDadosDoDoc(this._login, this._pasta);
            }
            else if (this._fillList)
            {
                this._listaObtida = this.docsDAO.ObterListaDeDocsFillList(this._login, this._pasta);
            }
            else
            {
                this._listaObtida = this.docsDAO.ObterListaDeDocs(this._login, this._pasta);
            }
        }

        #endregion

        /// <summary>
        /// Null before Execute and in DataSet mode.
        /// </summary>
        public List<Docs> ListaObtida
        {
            get { return this._listaObtida; }
        }

        public DataSet DataSetObtido
        {
            get { return this._dataSetObtido; }
        }

       
    }
}
