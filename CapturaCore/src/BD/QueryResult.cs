using System;
using System.Data;

namespace Captura.Core.BD
{
    /// <summary>
    /// Classe para leitura de dataset linha a linha
    /// </summary>
    public class QueryResult
    {
        private int _currentPosition;
        private DataRow _currentRow;
        private DataSet _internalDataSet = new DataSet();

        public QueryResult(DataSet ds)
        {
            _internalDataSet = ds;
        }

        public QueryResult(DataSet ds, bool forceReadFirstLine)
        {
            _internalDataSet = ds;
            // Positions on row 0 so the indexer works immediately, unless the table is empty.
            if (forceReadFirstLine)
                this.ReadLine();
        }

        public DataSet InternalDataSet
        {
            get
            {
                return _internalDataSet;
            }
        }

        /// <summary>
        /// Acessa os valores das colunas do dataset para determinada linha 
        /// (Linha corrente depende de o método ReadLine) ter sido chamado
        /// </summary>
        /// <param name="columnName">Nome da coluna a ser acessa.</param>
        /// <returns>String com valor da coluna desejada como string.</returns>
        public string this[string columnName]
        {
            get
            {
                // Reads the row set by the last successful ReadLine. Before any such call there is
                // no current row.
                object obj = _currentRow[columnName];
                // DBNull and an empty string both come back as an empty string.
                if (obj != DBNull.Value)
                    return obj.ToString();
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Define qual é a próxima linha a ser lida do dataset.
        /// </summary>
        /// <returns>True indica que existe uma próxima linha e a leitura foi possível.</returns>
        public bool ReadLine()
        {
            bool returnValue = false;

            // The test is position < row count, so each call exposes one row and advances. With 3
            // rows, three calls return true and the fourth returns false. A false result leaves
            // the last row current, and an empty table always returns false.
            if ((_internalDataSet.Tables[0].Rows.Count - 1) >= _currentPosition)
            {
                _currentRow = this._internalDataSet.Tables[0].Rows[_currentPosition];
                returnValue = true;
                _currentPosition = _currentPosition + 1;
            }

            return returnValue;
        }

        /// <summary>
        /// Retorna a quantidade de itens que estão no dataset.
        /// </summary>
        public int Count
        {
            get
            {
                if (this.HasData())
                    return _internalDataSet.Tables[0].Rows.Count;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Verifica se o dataset interno possui algum conteúdo.
        /// </summary>
        /// <returns>True indica que existe algum conteúdo no dataset.</returns>
        private bool HasData()
        {
            if (this._internalDataSet.Tables[0] == null)
                return false;
            else
                return (_internalDataSet.Tables[0].Rows.Count > 0);
        }
    }

}
