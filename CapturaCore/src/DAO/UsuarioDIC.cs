/*
 * Lists the eighteen columns of the USUARIOS table for a SELECT and names each as a constant.
 * Parameter names are given only for the login and the last-connection date.
 */
namespace Captura.Core.DAO
{
    public class UsuarioDIC
    {
        // Methods
        public static string GetAllColumnsForSelect()
        {
            // Returns a bare column list for a caller to wrap with SELECT and FROM. Its eighteen
            // names match the COL_ constants below and follow the same order as the Usuario
            // constructor's parameters.
            return "usuario," + "senha," + "nome," + "sexo," + "email," + "cidade," + "estado," + "posicao_logo," + "posicao_titulo," + "logotipo," + "tipo_pessoa," + "nome_simpl," + "telefone," + "tipo_usuario," + "pasta_entrada," + "data_ultima_conexao," + "impressao_automatica," + "separador_titulo";
        }

        // TABLES
        public const string TABLE_USUARIO = "USUARIOS";
        // COLUMNS
        public const string COL_LOGIN = "usuario";
        public const string COL_SENHA = "senha";
        public const string COL_NOME = "nome";
        public const string COL_SEXO = "sexo";
        public const string COL_EMAIL = "email";
        public const string COL_CIDADE = "cidade";
        public const string COL_ESTADO = "estado";
        public const string COL_POSICAO_LOGO = "posicao_logo";
        public const string COL_POSICAO_TITULO = "posicao_titulo";
        public const string COL_LOGOTIPO = "logotipo";
        public const string COL_TIPO_PESSOA = "tipo_pessoa";
        public const string COL_NOME_SIMPL = "nome_simpl";
        public const string COL_TELEFONE = "telefone";
        public const string COL_TIPO_USUARIO = "tipo_usuario";
        public const string COL_PASTA_ENTRADA = "pasta_entrada";
        /// <summary>
        /// The constant name is shortened, but the column is data_ultima_conexao;
        /// PARM_DATA_ULT_CONEXAO below is its placeholder.
        /// </summary>
        public const string COL_DATA_ULT_CONEXAO = "data_ultima_conexao";
        public const string COL_IMPRESSAO_AUTOMATICA = "impressao_automatica";
        public const string COL_SEPARADOR_TITULO = "separador_titulo";
        // PARAMETERS
        public const string PARM_LOGIN = "@usuario";
        public const string PARM_DATA_ULT_CONEXAO = "@data_ultima_conexao";
    }
}
