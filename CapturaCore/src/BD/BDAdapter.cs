using System;
using System.Collections;
using System.Data;

namespace Captura.Core.BD
{

	// Classe base com todos os métodos de acesso ao BD. Cada SGBD deverá ter uma implementação
	// dessa classe. Isso também facilitará em caso de trocas de SGBD.
	
	public abstract class BDAdapter
	{

		// Persistencia no BD com SQL.

		public abstract QueryResult GetData(string sql) ;
		
		public abstract string GetStringValue(string sql) ;
		
		public abstract int GetIntValue(string sql) ;
		
		public abstract System.DateTime GetDateTimeValue(string sql);  
				
		/// <summary>
		/// Typed as object so no provider-specific adapter type appears here; callers must cast.
		/// </summary>
		public abstract object GetDataAdapter(string sql) ;

        public abstract DataSet GetDataSet(string sql);

		public abstract int ExecuteCommand(string sql);
		
		/// <summary>
		/// Parameters travel separately from cmdText, unlike the raw SQL strings above.
		/// </summary>
		public abstract int ExecuteNonQuery(CommandType cmdType, string cmdText, ArrayList cmdParms);

	}
}
