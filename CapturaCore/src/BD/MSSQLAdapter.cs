/*
 * Implements BDAdapter for SQL Server. Most methods open a fresh connection through GetConnection,
 * run one statement and dispose the connection with a using block, so no connection is kept
 * between calls. GetDataAdapter is the exception: it hands back an adapter whose connection is
 * never opened here. ExecuteNonQuery is the parameterised path: PrepareSqlCommand turns each
 * ItemPersistencia into a SqlParameter, and GetDbType picks the SqlDbType from the value's runtime
 * type.
 */
using System.Data.SqlClient;
using System;
using System.Collections;
using System.Data;
using Captura.Core.BD;

namespace Captura.Core.BD
{
	internal class MSSQLAdapter : BDAdapter
	{
		public override QueryResult GetData(string sql)
		{
			SqlConnection conn = GetConnection(); 

			using(conn)
			{
				SqlDataAdapter dataAdapter = new SqlDataAdapter(sql,conn);

				System.Data.DataSet dataSet = new System.Data.DataSet();

				// Fill reads every row into memory before the using block disposes the connection,
				// so the returned QueryResult still works once the connection is closed.
				dataAdapter.Fill(dataSet); 
				
				return new QueryResult(dataSet); 
			}
		}
		
		public override object GetDataAdapter(string sql)
		{
			// The connection is left closed: the adapter opens and closes it on each Fill or
			// Update, so it must not be disposed here.
			SqlConnection conn = new SqlConnection(Configuracoes.StringDeConexao); 

			SqlDataAdapter dataAdapter = new SqlDataAdapter(sql, conn);

			return dataAdapter;				
		}		
		
		public override System.Data.DataSet GetDataSet(string sql)
		{
			System.Data.SqlClient.SqlConnection conn = GetConnection(); 

			using(conn)
			{
				System.Data.SqlClient.SqlDataAdapter dataAdapter = new System.Data.SqlClient.SqlDataAdapter(sql, conn);
				
				DataSet dataSet = new System.Data.DataSet();

				dataAdapter.Fill(dataSet); 
				
				return dataSet; 
			}
		}
				
		/// <summary>
		/// Returns a connection that is already open. The caller owns it and must dispose it, which
		/// every caller in this class does with using.
		/// </summary>
		public System.Data.SqlClient.SqlConnection GetConnection()
		{
            SqlConnection conn = new SqlConnection(Configuracoes.StringDeConexao);
			conn.Open();	
			return conn;			
		}

		public override string GetStringValue(string sql)
		{
			SqlConnection conn = GetConnection(); 
	
			using(conn)
			{
				// ExecuteScalar reads only the first column of the first row. When there are no
				// rows it returns null, and Convert.ToString turns that into an empty string.
				string resultado = Convert.ToString(new SqlCommand(sql,conn).ExecuteScalar()); 
				
				conn.Close(); 
				
				return resultado; 
			}
		}
				
		public override int GetIntValue(string sql)
		{
			SqlConnection conn = GetConnection(); 
	
			using(conn)
			{
				// When there are no rows, Convert.ToInt32(null) gives 0, so a missing row reads
				// the same as a count of zero.
				int resultado = Convert.ToInt32(new SqlCommand(sql,conn).ExecuteScalar()); 
				
				conn.Close(); 
				
				return resultado; 
			}
		}

		public override int ExecuteCommand(string sql)
		{
			SqlConnection conn = GetConnection(); 
	
			using(conn)
			{
				// The result is the number of rows the statement affected. For a DELETE that
				// matches nothing, that is 0.
				int resultado = new SqlCommand(sql,conn).ExecuteNonQuery(); 
				
				conn.Close(); 
				
				return resultado; 
			}
		}

		public override System.DateTime  GetDateTimeValue(string sql)
		{
			SqlConnection conn = GetConnection(); 
	
			using(conn)
			{
				// When there are no rows, Convert.ToDateTime(null) gives DateTime.MinValue instead
				// of throwing.
				DateTime resultado = Convert.ToDateTime(new SqlCommand(sql,conn).ExecuteScalar()); 
				
				conn.Close(); 
				
				return resultado; 
			}
		}
		
		//enviar comandos SQL que não são consultas, com parâmetros, no SQLServer
		public override int ExecuteNonQuery(CommandType cmdType, string cmdText, ArrayList cmdParms)
		{            
			try
			{
				SqlCommand cmd = new SqlCommand();
				using (SqlConnection conn = GetConnection())
				{
					// Passing null for the transaction means the command runs without one.
					PrepareSqlCommand (cmd, conn, null, cmdType, cmdText, cmdParms);
					int val = cmd.ExecuteNonQuery();

					// Clearing detaches the SqlParameter objects from this command, so they could
					// be reused elsewhere.
					cmd.Parameters.Clear();
					conn.Close();
					return val;
				}
			}
			catch(Exception)
			{
				throw;
			}
		}   		

		private void PrepareSqlCommand(SqlCommand cmd, SqlConnection conn, SqlTransaction trans, 
			CommandType cmdType, string cmdText, ArrayList cmdParms)
		{               
			// This guard lets the helper accept a closed connection; coming from ExecuteNonQuery,
			// the connection is already open.
			if (conn.State != ConnectionState.Open)
				conn.Open();

			cmd.Connection = conn;
			cmd.CommandText = cmdText;

			if (trans != null)
				cmd.Transaction = trans;

			cmd.CommandType = cmdType;

			if (cmdParms != null)
			{
				// The foreach casts every element to ItemPersistencia, so a list holding any other
				// type throws InvalidCastException.
				foreach (ItemPersistencia variavel in cmdParms)
				{                
					SqlParameter sqlVariavel = new SqlParameter(variavel.Nome, GetDbType(variavel.Valor));            
               
					// A null value is sent as DBNull.Value so the column receives SQL NULL; a null
					// Value would leave the parameter without a value.
					sqlVariavel.Value = variavel.Valor ?? DBNull.Value;
					cmd.Parameters.Add(sqlVariavel);
				}                    
			}
		}

		private SqlDbType GetDbType(object item)
		{
			// A null value (a database null) has no type and falls to the Char default.
			switch(item == null ? "" : item.GetType().ToString())
			{
				// The match uses the full type name. For example, 42 (System.Int32) maps to Int
				// and "N" maps to Char, while unlisted types such as Double fall to the Char
				// default.
				case "System.String":
					return SqlDbType.Char;					
				case "System.Int64":
					return SqlDbType.BigInt;					
				case "System.Boolean":
					return SqlDbType.Bit;					
				case "System.DateTime":
					return SqlDbType.DateTime;					
				case "System.Text.StringBuilder":
					return SqlDbType.Char;					
				case "System.Decimal":
					return SqlDbType.Decimal;					
				case "System.Int32":
					return SqlDbType.Int;					
				default:
					return SqlDbType.Char;					
			}
		}
	}
}
