/*
 * Searches a login's documents by a title fragment, optionally limited to one folder. It returns a
 * DataSet with title, inclusion date, folder name, client, service, document and status columns.
 * The SQL is built as text and run through BDFactory's adapter. Execute stores the result for
 * DataSetObtido, while ObterDados runs the query and returns the result directly.
 */
using System;

namespace Captura.Core.Services
{
    #region Using

    using System.Data;
    using Captura.Core.BD;
    using Captura.Core.Dominio;
    using Captura.Core.Util;

    #endregion

    public class LocalizarDocumentos : Command
    {
        private readonly string _titulo;
        private readonly int _pasta;
        private readonly string _login;
        private DataSet _dataSetObtido;

        public LocalizarDocumentos(string login, string titulo, int pasta)
        {
            this._login = login;
            this._titulo = titulo;
            this._pasta = pasta;
        }

        #region Execute

        internal override void Execute()
        {
            this._dataSetObtido = this.ObterDados();
        }

       /// <summary>
       /// Public and independent of Execute: each call runs a fresh query and does not update
       /// DataSetObtido.
       /// </summary>
       public DataSet ObterDados()
        {
            return this.ObterBDQueryResult().InternalDataSet;
        }

        private QueryResult ObterBDQueryResult()
        {
            string selectSql = MontaSelectLocalizaDoc();
            return BDFactory.GetAdapter().GetData(selectSql);
        }
        #endregion

        #region Métodos Privados

        /// <summary>
        /// Joins PASTAS and DOCS on both folder number and user, so each document is paired only
        /// with the folder of the same user.
        /// </summary>
        private string MontaSelectLocalizaDoc()
        {
            string selectSql = "SELECT DOCS.TITULO as TITULO, DOCS.DATA_INCLUSAO as DATA_INCLUSAO, PASTAS.NOME_PASTA as NOME_PASTA,";
            selectSql = selectSql + " DOCS.CLIENTE as CLIENTE, DOCS.SERVICO as SERVICO, DOCS.DOCUMENTO as DOCUMENTO, DOCS.SITUACAO as SITUACAO";
            selectSql = selectSql + " FROM (PASTAS INNER JOIN DOCS ON ";
            selectSql = selectSql + "(PASTAS.PASTA = DOCS.PASTA) AND (PASTAS.USUARIO = DOCS.USUARIO))";
            selectSql = selectSql + " WHERE DOCS.Usuario = " + StringSuporte.Plic(this._login);
            // A folder of 0 or below adds no folder filter, so every folder of the login is
            // searched.
            if (this._pasta > 0)
            {
                selectSql = selectSql + " AND DOCS.PASTA = " + this._pasta;
            }
            // Single quotes are doubled and a null title becomes empty, so "d'agua" gives LIKE
            // '%d''agua%', and a null title gives '%%', which matches any non-null title.
            selectSql = selectSql + " AND DOCS.TITULO LIKE '%" + (this._titulo ?? string.Empty).Replace("'", "''") + "%'";
            return selectSql;
        }

        #endregion



        /// <summary>
        /// Null until Execute runs.
        /// </summary>
        public DataSet DataSetObtido
        {
            get { return this._dataSetObtido; }
        }
    }
}
