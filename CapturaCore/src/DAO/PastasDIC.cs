/*
 * Names the PASTAS table, its columns and parameters, and builds its SQL. A folder row is matched
 * by usuario and pasta together, and the UPDATE changes only nome_pasta.
 */
namespace Captura.Core.DAO
{
    public class PastasDIC
    {
        // Methods
        public static string GetAllColumnsForInsert()
        {
            return "INSERT INTO PASTAS(" + "usuario," + "pasta," + "nome_pasta)" + " VALUES (" + "@usuario," + "@pasta," + "@nome_pasta)";
        }

        public static string GetAllColumnsForSelect()
        {
            return "usuario," + "pasta," + "nome_pasta";
        }

        public static string GetAllColumnsForUpdate()
        {
            // usuario and pasta stay in the WHERE, so renaming a folder keeps its key unchanged.
            return "UPDATE PASTAS SET " + "nome_pasta = @nome_pasta" + " WHERE " + "usuario = @usuario AND " + "pasta = @pasta";
        }

        // TABLES
        public const string TABLE_PASTA = "PASTAS";
        // COLUMNS
        public const string COL_LOGIN = "usuario";
        public const string COL_PASTA = "pasta";
        public const string COL_NOME_PASTA = "nome_pasta";
        // PARAMETERS
        public const string PARM_LOGIN = "@usuario";
        public const string PARM_PASTA = "@pasta";
        public const string PARM_NOME_PASTA = "@nome_pasta";
    }
}
