/*
 * Holds the DOCS table's column and parameter names and the SQL text for inserting, selecting and
 * updating documents. The INSERT and UPDATE use @-named placeholders that line up one to one with
 * the PARM_ constants. The select helpers return either a bare column list or a full statement.
 */
namespace Captura.Core.DAO
{
    public class DocsDIC
    {
        // Methods
        public static string GetAllColumnsForInsert()
        {
            // All eleven columns are inserted, so every placeholder needs a value, including the
            // key columns cliente, usuario and documento.
            return "INSERT INTO DOCS(" + "cliente," + "usuario," + "documento," + "servico," + "titulo," + "data_inclusao," + "situacao," + "pasta," + "conteudo," + "formatacao," + "mostracabrodape) " + " VALUES (" + "@cliente," + "@usuario," + "@documento," + "@servico," + "@titulo," + "@data_inclusao," + "@situacao," + "@pasta," + "@conteudo," + "@formatacao," + "@mostracabrodape) ";
        }

        public static string GetAllColumnsForSelect()
        {
            // Returns only the column list, for a caller to wrap with SELECT and FROM. titulo is
            // right-trimmed in SQL and aliased back to titulo, so readers still find it under that
            // name.
            return "cliente," + "usuario," + "documento," + "servico," + "RTRIM(titulo) AS titulo," + "data_inclusao," + "situacao," + "pasta," + "conteudo," + "formatacao," + "mostracabrodape";
        }

        internal static string GetAllColumnsForSelectFillList()
        {
            // Unlike GetAllColumnsForSelect, this returns a complete statement over six columns
            // ending in FROM DOCS. Callers can append a WHERE but must not add another SELECT.
            return "SELECT " + "situacao," + "data_inclusao," + "titulo," + "documento," + "servico," + "cliente FROM DOCS";
        }

        public static string GetAllColumnsForUpdate()
        {
            // cliente, usuario and documento together pick the row and are not in the SET list, so
            // an update never moves a document to another key.
            return "UPDATE DOCS SET " + "servico = @servico," + "titulo = @titulo," + "data_inclusao = @data_inclusao," + "situacao = @situacao," + "pasta = @pasta," + "conteudo = @conteudo," + "formatacao = @formatacao," + "mostracabrodape = @mostracabrodape" + " WHERE " + "cliente = @cliente AND " + "usuario = @usuario AND " + "documento = @documento";
        }

        // TABLES
        public const string TABLE_DOCS = "DOCS";
        // COLUMNS
        public const string COL_CLIENTE = "cliente";
        public const string COL_USUARIO = "usuario";
        public const string COL_DOCUMENTO = "documento";
        public const string COL_SERVICO = "servico";
        public const string COL_TITULO = "titulo";
        public const string COL_DATA_INCLUSAO = "data_inclusao";
        public const string COL_SITUACAO = "situacao";
        public const string COL_PASTA = "pasta";
        public const string COL_CONTEUDO = "conteudo";
        public const string COL_FORMATACAO = "formatacao";
        public const string COL_MOSTRACABRODAPE = "mostracabrodape";
        // PARAMETERS
        public const string PARM_CLIENTE = "@cliente";
        public const string PARM_USUARIO = "@usuario";
        public const string PARM_DOCUMENTO = "@documento";
        public const string PARM_SERVICO = "@servico";
        public const string PARM_TITULO = "@titulo";
        public const string PARM_DATA_INCLUSAO = "@data_inclusao";
        public const string PARM_SITUACAO = "@situacao";
        public const string PARM_PASTA = "@pasta";
        public const string PARM_CONTEUDO = "@conteudo";
        public const string PARM_FORMATACAO = "@formatacao";
        public const string PARM_MOSTRACABRODAPE = "@mostracabrodape";
    }
}
