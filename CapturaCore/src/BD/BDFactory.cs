using Captura.Core.BD;


namespace Captura.Core.BD
{
	public class BDFactory
	{
		private static BDAdapter _currentAdapter = null;

		//escolher o SGBD por meio do tipo de base de dados configurado
		public static BDAdapter GetAdapter()
		{
            string tipoBD = Configuracoes.TipoDeBaseDados; 

			// Built on the first call only; later changes to the configured type are ignored.
			if(_currentAdapter == null)
			{
				if(tipoBD == "SQLITE")
				{
					_currentAdapter = new SQLiteAdapter();
				}
				else
				{
					_currentAdapter = new MSSQLAdapter();
				}
			}

			return _currentAdapter;
		}
	}
}
