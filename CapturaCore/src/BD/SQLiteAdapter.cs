/*
 * Runs SQL against SQLite for the persistence layer through the BDAdapter overrides. Each method
 * except GetDataAdapter opens a new connection from Configuracoes.StringDeConexao via
 * GetConnection, runs one fill or command on it, and disposes it with using before returning. The
 * scalar readers convert the first cell of the result to the wanted type. ExecuteNonQuery turns a
 * list of ItemPersistencia into typed SQLiteParameters, choosing each DbType from the runtime type
 * of the value.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SQLite;
using System.Web;

namespace Captura.Core.BD
{
    internal class SQLiteAdapter : BDAdapter
    {
        /// <summary>
        /// The whole result is loaded into a DataSet before the connection is disposed, so the
        /// returned QueryResult reads its rows with no open connection.
        /// </summary>
        public override QueryResult GetData(string sql)
        {
            var conn = GetConnection();
            DataSet dst;
            using (conn)
            {

                var adp = new SQLiteDataAdapter(sql, conn);
                dst = new DataSet();
                adp.Fill(dst);
            }

            return new QueryResult(dst);
        }

        public override DataSet GetDataSet(string sql)
        {
            var conn = GetConnection();
            DataSet dst;
            using (conn)
            {
                var adp = new SQLiteDataAdapter(sql, conn);
                dst = new DataSet();
                adp.Fill(dst);
            }

            return dst;
        }

        public override object GetDataAdapter(string sql)
        {
            // The connection is left closed: the adapter opens and closes it on each Fill or
            // Update, so it must not be disposed here.
            var conn = new SQLiteConnection(Configuracoes.StringDeConexao);

            return new SQLiteDataAdapter(sql, conn);
        }

        /// <summary>
        /// The connection comes back already open, and the caller owns it and must dispose it, as
        /// the using blocks here do.
        /// </summary>
        public SQLiteConnection GetConnection()
        {
            var connection = new SQLiteConnection(Configuracoes.StringDeConexao);
            connection.Open();
            return connection;
        }

        public override string GetStringValue(string sql)
        {
            var conn = this.GetConnection();
            using (conn)
            {
                // ExecuteScalar yields only the first column of the first row; Convert.ToString
                // turns a null or database-null result into an empty string.
                var ret = Convert.ToString(new SQLiteCommand(sql, conn).ExecuteScalar());
                conn.Close();
                return (ret);
            }
        }

        public override int GetIntValue(string sql)
        {
            var conn = this.GetConnection();
            using (conn)
            {
                // Persistencia reads this value as a row count or as an inserted key; a null
                // result becomes 0, while a database null makes Convert.ToInt32 throw.
                var ret = Convert.ToInt32(new SQLiteCommand(sql, conn).ExecuteScalar());
                conn.Close();
                return (ret);
            }
        }

        public override int ExecuteCommand(string sql)
        {
            var conn = this.GetConnection();
            using (conn)
            {
                // Returns the number of rows affected, which Persistencia compares with zero to
                // report whether an update or delete changed anything.
                var iCommand = new SQLiteCommand(sql, conn).ExecuteNonQuery();
                conn.Close();
                return (iCommand);
            }
               
        }

        public override DateTime GetDateTimeValue(string sql)
        {
            var conn = this.GetConnection();
            using (conn)
            {
                // A null result becomes DateTime.MinValue.
                var ret = Convert.ToDateTime(new SQLiteCommand(sql, conn).ExecuteScalar());
                conn.Close();

                return (ret);
            }

        }

        public override int ExecuteNonQuery(System.Data.CommandType cmdType, string cmdText, ArrayList cmdParms)
        {
            try
            {
                var cmd = new SQLiteCommand();
                using (var conn = GetConnection())
                {
                    // GetConnection has already opened the connection, so this call only sets the
                    // text and type and binds the parameters.
                    PrepareSQLiteCommand(cmd, conn, null, cmdType, cmdText, cmdParms);
                    int val = cmd.ExecuteNonQuery();
                    conn.Close();

                    return val;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void PrepareSQLiteCommand(SQLiteCommand cmd, SQLiteConnection conn, SQLiteTransaction trans, CommandType cmdType, string cmdText, ArrayList cmdParms)
        {

            if (conn.State != ConnectionState.Open)
                conn.Open();

            cmd.Connection = conn;
            cmd.CommandText = cmdText;

            if (trans != null)
                cmd.Transaction = trans;

            cmd.CommandType = cmdType;

            if (cmdParms != null)
            {
                // Every element must be an ItemPersistencia, or the cast in the foreach throws;
                // each Nome becomes a parameter name that must match a placeholder in cmdText.
                foreach (ItemPersistencia parm in cmdParms)
                {
                    var sqliteParame = new SQLiteParameter(parm.Nome, this.GetDbType(parm.Valor));
                    sqliteParame.Value = parm.Valor;
                    cmd.Parameters.Add(sqliteParame);
                }
            }
        }

        /// <summary>
        /// For example, a long value of 5 maps to Int64, while a type not listed here, such as
        /// double, gets String.
        /// </summary>
        private System.Data.DbType GetDbType(object item)
        {
            // A null value (a database null) has no type and falls to the String default.
            switch (item == null ? "" : item.GetType().ToString())
            {
                case "System.String":
                    return System.Data.DbType.String;
                case "System.Int64" :
                    return System.Data.DbType.Int64;
                case "System.Boolean" :
                    return System.Data.DbType.Boolean;
                case "System.DateTime":
                    return System.Data.DbType.DateTime;
                case "System.Text.StringBuilder":
                    return System.Data.DbType.String;
                case "System.Decimal" :
                    return System.Data.DbType.Decimal;
                case "System.Int32"   :
                    return System.Data.DbType.Int32;

            }

            return System.Data.DbType.String;
        }
    }
}
