namespace Captura.Core.Util {
    /// <summary>
    /// Exceção de domínio do Sistema.
    /// Quando uma regra de negócio e/ou preferência de apresentação é quebrada
    /// </summary>
    public class CampoObrigatorioException : System.ApplicationException {
        /// <summary>
        /// Construtor padrão
        /// </summary>
        public CampoObrigatorioException() {
        }

        /// <summary>
        /// Construtor específico que recebe uma mensagem como parâmetro
        /// </summary>
        /// <param name="message">Mensagem a ser mostrada ao usuário</param>
        public CampoObrigatorioException(string message)
            : base(message) {
        }
    }
}
