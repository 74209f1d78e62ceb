/*
 * Maps rows of the CLIENTES table to Clientes objects and writes them back. Reads start from a
 * SELECT built on ClientesDIC's column list, add a WHERE on cliente when a key is given, and run
 * through the adapter from BDFactory. Each row becomes a Clientes with trimmed fields. Writes go
 * through a Persistencia instance that each ClientesDAO owns and sets up for this table in its
 * constructor. PersistirClientes then picks ClientesDIC's INSERT or UPDATE text depending on
 * whether the key is new.
 */
namespace Captura.Core.DAO
{
    using Captura.Core.BD;
    using Captura.Core.Dominio;
    using System;
    using System.Collections;
    using System.Data;
    
    public class ClientesDAO
    {
        // Methods
        public ClientesDAO()
        {
            this._persistencia.TabelaPersistencia = "CLIENTES";
            this._persistencia.AutoIncremento = false;
        }

        /// <summary>
        /// Reads the current row by column name, so callers must advance the cursor with ReadLine
        /// first. Each value is trimmed, so padding stored in the columns does not reach the
        /// object.
        /// </summary>
        private static Clientes CriarObjetoCliente(QueryResult dadosDoCliente)
        {
            return new Clientes(dadosDoCliente["cliente"].Trim(), dadosDoCliente["nome"].Trim(), dadosDoCliente["sislab"].Trim());
        }

        /// <summary>
        /// Returns the first matching row as a Clientes, or null when no row has this cliente
        /// value.
        /// </summary>
        public Clientes ObterClientesPeloLogin(string cliente)
        {
            return Materializar(this.ObterCabecalhoSqlParaClientes() + " WHERE cliente = " + StringSuporte.Plic(cliente));
        }

        /// <summary>
        /// An empty cliente returns every client, and a non-empty one narrows the list to that key.
        /// The result is a new ArrayList, which is empty when nothing matches.
        /// </summary>
        public IList ObterListaDeClientes(string cliente)
        {
            QueryResult queryResult = this.ObterBDQueryResult(cliente);
            IList list = new ArrayList();
            while (queryResult.ReadLine())
            {
                list.Add(CriarObjetoCliente(queryResult));
            }
            return list;
        }

        /// <summary>
        /// Runs the same query as ObterListaDeClientes but returns the adapter's DataSet instead of
        /// objects, without the per-field trimming done by CriarObjetoCliente.
        /// </summary>
        public DataSet ObterDadosDoCliente(string cliente)
        {
            return this.ObterBDQueryResult(cliente).InternalDataSet;
        }

        public void PersistirClientes(Clientes cliente)
        {
            // NovoRegistro is asked about the cliente column: true leads to the INSERT and false
            // to the UPDATE. In each branch the parameters are added in the order their
            // placeholders appear in the chosen statement, so @cliente comes last for the update
            // because it sits in the WHERE.
            if (this._persistencia.NovoRegistro("cliente", cliente.Cliente))
            {
                this._persistencia.AdicionarItemPersistencia("@cliente", cliente.Cliente);
                this._persistencia.AdicionarItemPersistencia("@nome", cliente.Nome);
                this._persistencia.AdicionarItemPersistencia("@sislab", cliente.SisLab);
                this._persistencia.Persistir(ClientesDIC.GetAllColumnsForInsert());
            }
            else
            {
                this._persistencia.AdicionarItemPersistencia("@nome", cliente.Nome);
                this._persistencia.AdicionarItemPersistencia("@sislab", cliente.SisLab);
                this._persistencia.AdicionarItemPersistencia("@cliente", cliente.Cliente);
                this._persistencia.Persistir(ClientesDIC.GetAllColumnsForUpdate());
            }
        }

        private static Clientes Materializar(string sql)
        {
            QueryResult data = BDFactory.GetAdapter().GetData(sql);
            if (data.Count > 0)
            {
                // Only the first row is read, and any further matches are ignored.
                data.ReadLine();
                return CriarObjetoCliente(data);
            }
            return null;
        }

        private QueryResult ObterBDQueryResult(string cliente)
        {
            string sql = this.ObterCabecalhoSqlParaClientes();
            // A null cliente throws here, since Length is read before any check.
            if (cliente.Length > 0)
            {
                sql = sql + " WHERE cliente = " + StringSuporte.Plic(cliente);
            }
            return BDFactory.GetAdapter().GetData(sql);
        }

        private string ObterCabecalhoSqlParaClientes()
        {
            return "SELECT " + ClientesDIC.GetAllColumnsForSelect() + " FROM CLIENTES";
        }

        /// <summary>
        /// Removes the CLIENTES row whose cliente column equals this client's key, through the same
        /// Persistencia used for writes.
        /// </summary>
        public void ExcluirPasta(Clientes cliente)
        {
            this._persistencia.Excluir("cliente", cliente.Cliente);
        }
        #region Fields

        private Persistencia _persistencia = new Persistencia();
        #endregion
    }
    #region Class=ClientesDIC
    
    public class ClientesDIC
    {
        // TABLES
        public const string TABLE_PASTA = "CLIENTES";
        // COLUMNS
        public const string COL_CLIENTE = "cliente";
        public const string COL_NOME = "nome";
        public const string COL_SISLAB = "sislab";
        // PARAMETERS
        public const string PARM_CLIENTE = "@cliente";
        public const string PARM_NOME = "@nome";
        public const string PARM_SISLAB = "@sislab";

        // Methods
        public static string GetAllColumnsForInsert()
        {
            return "INSERT INTO CLIENTES(" + "cliente," + "nome," + "sislab)" + " VALUES (" + "@cliente," + "@nome," + "@sislab )";
        }

        public static string GetAllColumnsForSelect()
        {
            // Returns a bare column list without SELECT or FROM; ObterCabecalhoSqlParaClientes
            // wraps it.
            return "cliente," + "nome," + "sislab";
        }

        public static string GetAllColumnsForUpdate()
        {
            // The key column appears only in the WHERE, so an update never changes cliente.
            return "UPDATE CLIENTES SET " + "nome = @nome," + "sislab = @sislab " + " WHERE cliente = @cliente";
        }
    }
    
    #endregion Class=ClientesDIC
}
