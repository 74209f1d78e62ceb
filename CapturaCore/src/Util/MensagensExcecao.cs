namespace Captura.Core.Util {
    /// <summary>
    /// Classe de Mensagens Comuns de excessão
    /// </summary>
    public class MensagensExcecao {
        /// <summary>
        /// {0} is the string.Format slot for the field name.
        /// </summary>
        public const string MSG_CAMPO_OBRIGATORIO = "O campo \"{0}\" é obrigatório.";
    }
}
