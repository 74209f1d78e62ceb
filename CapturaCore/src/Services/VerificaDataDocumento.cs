/*
 * Reads a document's date from DocsDAO by client, user and document and exposes it as
 * DataDocumento. Before Execute runs, DataDocumento holds DateTime.MinValue, the field's default.
 */
using System;

namespace Captura.Core.Services
{
    #region Using

    using Captura.Core.DAO;

    #endregion

    public class VerificaDataDocumento : Command
    {
        private DateTime _data_documento;
        private string _cliente;
        private string _usuario;
        private string _documento;

        public VerificaDataDocumento(string cliente, string usuario, string documento)
        {
            this._cliente = cliente;
            this._usuario = usuario;
            this._documento = documento;
        }

        public DateTime DataDocumento
        {
            get { return this._data_documento; }
        }

        #region Execute

        internal override void Execute()
        {
            DocsDAO _docsDAO = new DocsDAO();
            this._data_documento = _docsDAO.ObterDataDocumento(_cliente, _usuario, _documento);
        }

        #endregion
        
    }
}
