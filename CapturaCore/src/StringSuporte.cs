/*
 * Helpers that build SQL literal text and take the file name from a full Windows path.
 */
namespace Captura.Core
{
    using System;

    public class StringSuporte
    {

        public static string Plic(string argumento)
        {
            // Single quotes are doubled before trimming and wrapping, e.g. O'Neil becomes
            // 'O''Neil'.
            return "'" + argumento.Replace("'", "''").Trim() + "'";
        }

        public static string ExtraiNomeArquivo(string nomeArqCompleto)
        {
            int posicao;
            int inicio;
            inicio = 0;
            // Only text after the last backslash remains, e.g. "C:\a\b.txt" gives "b.txt"; a name
            // without one is returned whole.
            posicao = nomeArqCompleto.IndexOf("\\", inicio);
            while (posicao != -1)
            {
                inicio = posicao + 1;
                posicao = nomeArqCompleto.IndexOf("\\", inicio);
            }
            return nomeArqCompleto.Substring(inicio);

        }

        internal static string DateTime(System.DateTime data)
        {
            string retorno = String.Empty;
            System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("en-US");

            // Reads the database type from the registry on each call; "ACCESS" gets #-delimited
            // en-US text, any other type a quoted yyyy/MM/dd HH:mm:ss value.
            if (Configuracoes.PegaTipoDB() == "ACCESS")
            {
                retorno = "#" + data.ToString(culture) + "#";
            }
            else
            {
                retorno = "'" + data.ToString("yyyy/MM/dd HH:mm:ss", culture) + "'";
            }


            return retorno;
        }

    }
}
