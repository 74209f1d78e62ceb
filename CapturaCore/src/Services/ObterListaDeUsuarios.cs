/*
 * Fetches users for a login from UsuarioDAO, either as a DataSet or as an IList depending on the
 * flag. The one-argument constructor selects the list. Execute fills only the property that
 * matches the mode.
 */
using System.Collections.Generic;

namespace Captura.Core.Services
{
    #region Using

    using Captura.Core.DAO;
    using System.Collections;
    using System.Data;
    

    #endregion

    public class ObterListaDeUsuarios : Command
    {
        private IList _listaObtida;
        private readonly string _login;
        private readonly bool _dataSetFormat = false;
        private DataSet _dataSetObtido;
        private UsuarioDAO usuarioDAO = new UsuarioDAO();

        public ObterListaDeUsuarios(string login) { this._login = login; }

        public ObterListaDeUsuarios(string login, bool dataSetFormat)
        {
            this._login = login;
            this._dataSetFormat = dataSetFormat;
        }

        #region Execute

        internal override void Execute()
        {
            // Exactly one of _dataSetObtido and _listaObtida is assigned per run, so check the
            // flag before reading the result.
            if (this._dataSetFormat)
            {
                this._dataSetObtido = this.usuarioDAO.ObterDadosDeUsuarios(this._login);
            }
            else
            {
                this._listaObtida = this.usuarioDAO.ObterListaDeUsuarios(this._login);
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

        public DataSet DataSetObtido
        {
            get { return this._dataSetObtido; }
        }
       
    }
}
