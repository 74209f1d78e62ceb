/*
 * Reads and writes rows of USU_CLI, each linking a user login to a client along with logo, footer
 * and background values. Queries are built from UsuCliDIC's column list, run through the adapter
 * from BDFactory and mapped to UsuCli objects with trimmed fields. The single-row lookups return
 * the first row or null. Writes go through a Persistencia owned by the DAO, set up for USU_CLI in
 * the constructor and keyed by usuario and cliente together. The two deletes bypass it and call
 * the adapter directly.
 */
namespace Captura.Core.DAO
{
    using Captura.Core.BD;
    using Captura.Core.Dominio;
    using System;
    using System.Collections;
    using System.Data;
    
    public class UsuCliDAO
    {
        // Methods
        public UsuCliDAO()
        {
            this._persistencia.TabelaPersistencia = "USU_CLI";
            this._persistencia.AutoIncremento = false;
        }

        /// <summary>
        /// Looks up columns by name, so the order of UsuCliDIC's select list does not matter.
        /// However, every one of the seven names read here must be in that list.
        /// </summary>
        private static UsuCli CriarObjetoUsuCli(QueryResult dadosDoUsuCli)
        {
            return new UsuCli(dadosDoUsuCli["usuario"].Trim(), dadosDoUsuCli["cliente"].Trim(), dadosDoUsuCli["nome_logo"].Trim(), dadosDoUsuCli["pos_logo"].Trim(), dadosDoUsuCli["nome_rodape"].Trim(), dadosDoUsuCli["pos_rodape"].Trim(), dadosDoUsuCli["nome_fundo"].Trim());
        }

        public void ExcluirUsuCli(UsuCli usucli)
        {
            ArrayList parametros = new ArrayList();
            // Deletes the single link for this login and client pair, passing both values as named
            // parameters rather than as text in the statement.
            parametros.Add(new ItemPersistencia("@usuario", usucli.Login, true));
            parametros.Add(new ItemPersistencia("@cliente", usucli.Cliente, true));
            BDFactory.GetAdapter().ExecuteNonQuery(CommandType.Text, "DELETE FROM USU_CLI WHERE usuario = @usuario AND cliente = @cliente", parametros);
        }

        /// <summary>
        /// Removes every link for the user's login, whatever the client, using SQL text built with
        /// the login quoted by StringSuporte.Plic.
        /// </summary>
        public void ExcluirUsuCli(Usuario usuario)
        {
            string sql = this.ObterSqlParaExcluirUsucliUsuario(usuario.Login);
            BDFactory.GetAdapter().ExecuteCommand(sql);
        }

        /// <summary>
        /// An empty cliente lists all links, and a non-empty one lists the users linked to that
        /// client. The list is empty when nothing matches.
        /// </summary>
        public IList ObterListaDeUsuCli(string cliente)
        {
            QueryResult queryResult = this.ObterBDQueryResult(cliente);
            IList list = new ArrayList();
            while (queryResult.ReadLine())
            {
                list.Add(CriarObjetoUsuCli(queryResult));
            }
            return list;
        }

        /// <summary>
        /// Runs the same query as ObterListaDeUsuCli but returns the adapter's DataSet, without
        /// CriarObjetoUsuCli's trimming.
        /// </summary>
        public DataSet ObterDadosDoUsuCli(string cliente)
        {
            return this.ObterBDQueryResult(cliente).InternalDataSet;
        }

        private static UsuCli Materializar(string sql)
        {
            QueryResult data = BDFactory.GetAdapter().GetData(sql);
            if (data.Count > 0)
            {
                // Only the first row is read, and any further matches are ignored.
                data.ReadLine();
                return CriarObjetoUsuCli(data);
            }
            return null;
        }

        private QueryResult ObterBDQueryResult(string cliente)
        {
            string sql = this.ObterCabecalhoSqlParaUsuCli();
            // A null cliente throws here, since Length is read before any check.
            if (cliente.Length > 0)
            {
                sql = sql + " WHERE cliente = " + StringSuporte.Plic(cliente);
            }
            return BDFactory.GetAdapter().GetData(sql);
        }

        private string ObterCabecalhoSqlParaUsuCli()
        {
            return "SELECT " + UsuCliDIC.GetAllColumnsForSelect() + " FROM USU_CLI";
        }

        /// <summary>
        /// Filters on usuario alone, so a login linked to several clients matches several rows.
        /// Only the first row the query returns is given back, and this code sets no ordering.
        /// </summary>
        public UsuCli ObterUsuCliPeloLogin(string login)
        {
            return Materializar(this.ObterCabecalhoSqlParaUsuCli() + " WHERE usuario = " + StringSuporte.Plic(login));
        }

        public UsuCli ObterUsuCliPelaChave(string cliente, string login)
        {
            // Filters on both key columns, so it targets the one link for this pair. IncluirUsuCli
            // uses it to check for an existing row.
            string sql = this.ObterCabecalhoSqlParaUsuCli() + " WHERE usuario = " + StringSuporte.Plic(login) + " AND " + "cliente = " + StringSuporte.Plic(cliente);
            return Materializar(sql);
        }

        private string ObterSqlParaExcluirUsucliUsuario(string login)
        {
            return "DELETE FROM USU_CLI WHERE usuario = " + StringSuporte.Plic(login);
        }

        public void PersistirUsuCli(UsuCli usucli)
        {
            // Unlike ClientesDAO, item names here carry no @ prefix. usuario and cliente are added
            // with a different flag from the five display columns, and both key values are passed
            // again to Persistir.
            this._persistencia.AdicionarItemPersistencia("usuario", usucli.Login, true);
            this._persistencia.AdicionarItemPersistencia("cliente", usucli.Cliente, true);
            this._persistencia.AdicionarItemPersistencia("nome_logo", usucli.Nome_Logo, false, true);
            this._persistencia.AdicionarItemPersistencia("pos_logo", usucli.Pos_Logo, false, true);
            this._persistencia.AdicionarItemPersistencia("nome_rodape", usucli.Nome_Rodape, false, true);
            this._persistencia.AdicionarItemPersistencia("pos_rodape", usucli.Pos_Rodape, false, true);
            this._persistencia.AdicionarItemPersistencia("nome_fundo", usucli.Nome_Fundo, false, true);
            this._persistencia.Persistir("usuario", usucli.Login, "cliente", usucli.Cliente);
        }

        /// <summary>
        /// Inserts only when no row exists for this client and login; when one does, this method
        /// writes nothing and the stored values stay as they were. The items are added before the
        /// lookup, which queries through the adapter and does not touch the Persistencia.
        /// </summary>
        internal void IncluirUsuCli(UsuCli usucli)
        {
            this._persistencia.AdicionarItemPersistencia("usuario", usucli.Login, true);
            this._persistencia.AdicionarItemPersistencia("cliente", usucli.Cliente, true);
            this._persistencia.AdicionarItemPersistencia("nome_logo", usucli.Nome_Logo, false, true);
            this._persistencia.AdicionarItemPersistencia("pos_logo", usucli.Pos_Logo, false, true);
            this._persistencia.AdicionarItemPersistencia("nome_rodape", usucli.Nome_Rodape, false, true);
            this._persistencia.AdicionarItemPersistencia("pos_rodape", usucli.Pos_Rodape, false, true);
            this._persistencia.AdicionarItemPersistencia("nome_fundo", usucli.Nome_Fundo, false, true);
            UsuCli usuCliPelaChave = this.ObterUsuCliPelaChave(usucli.Cliente, usucli.Login);
            if (usuCliPelaChave == null)
            {
                this._persistencia.Persistir("usuario", usucli.Login, "cliente", usucli.Cliente);
            }
        }

        #region Fields

        private Persistencia _persistencia = new Persistencia();

        #endregion
    }
    #region Class=UsuCliDIC
    public class UsuCliDIC
    {
        // Methods
        public static string GetAllColumnsForSelect()
        {
            // Returns a column list only; ObterCabecalhoSqlParaUsuCli adds SELECT and FROM
            // USU_CLI.
            return "cliente," + "usuario," + "nome_logo," + "pos_logo," + "nome_rodape," + "pos_rodape," + "nome_fundo";
        }
        // TABLES
        public const string TABLE_USUCLI = "USU_CLI";
        // COLUMNS
        public const string COL_CLIENTE = "cliente";
        public const string COL_LOGIN = "usuario";
        public const string COL_NOME_LOGO = "nome_logo";
        public const string COL_POS_LOGO = "pos_logo";
        public const string COL_NOME_RODAPE = "nome_rodape";
        public const string COL_POS_RODAPE = "pos_rodape";
        public const string COL_NOME_FUNDO = "nome_fundo";
    }
    #endregion
}
