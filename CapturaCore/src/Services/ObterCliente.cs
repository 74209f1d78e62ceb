/*
 * Command that loads a Clientes record through ClientesDAO.ObterClientesPeloLogin, passing the
 * constructor's string as the login; Clientes is null until Execute runs.
 */
using Captura.Core.DAO;
using Captura.Core.Dominio;
using Captura.Core.Services;

namespace Captura.Core.Services {
    public class ObterCliente : Command {
        private readonly string _cliente;
        private Clientes _clientes;
        public ObterCliente(string cliente) {
            _cliente = cliente;
        }
        public Clientes Clientes {
            get { return _clientes; }
        }

        internal override void Execute() {
            var clientesDAO = new ClientesDAO();
            _clientes = clientesDAO.ObterClientesPeloLogin(_cliente);
        }
    }
}
