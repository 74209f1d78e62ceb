/*
 * Holds the link between a login and a client, plus five strings: Nome_Logo, Pos_Logo,
 * Nome_Rodape, Pos_Rodape and Nome_Fundo. ObterUsuCli loads one by client and login. When no link
 * exists, SalvarDocumento builds a new one with all five of these strings empty and persists it
 * with the document.
 */
namespace Captura.Core.Dominio
{
    public class UsuCli
    {
        private string _login;
        private string _cliente;
        private string _nome_logo;
        private string _pos_logo;
        private string _nome_rodape;
        private string _pos_rodape;
        private string _nome_fundo;

        #region Construtor

        public UsuCli() { }

        /// <summary>
        /// Every parameter is a string and they are matched by position, so swapping two of them
        /// still compiles. The order is login, client, Nome_Logo, Pos_Logo, Nome_Rodape,
        /// Pos_Rodape, Nome_Fundo.
        /// </summary>
        public UsuCli(string login, string cliente, 
            string nome_logo, string pos_logo, 
            string nome_rodape, string pos_rodape, string nome_fundo)
        {
            _login = login;
            _cliente = cliente;
            _nome_logo = nome_logo;
            _pos_logo = pos_logo;
            _nome_rodape = nome_rodape;
            _pos_rodape = pos_rodape;
            _nome_fundo = nome_fundo;
        }

        #endregion

        #region Getters & Setters

        public string Login
        {
            get { return _login; }
            set { _login = value; }
        }

        public string Cliente
        {
            get { return _cliente; }
            set { _cliente = value; }
        }

        public string Nome_Logo
        {
            get { return _nome_logo; }
            set { _nome_logo = value; }
        }

        public string Pos_Logo
        {
            get { return _pos_logo; }
            set { _pos_logo = value; }
        }

        public string Nome_Rodape
        {
            get { return _nome_rodape; }
            set { _nome_rodape = value; }
        }

        public string Pos_Rodape
        {
            get { return _pos_rodape; }
            set { _pos_rodape = value; }
        }

        public string Nome_Fundo
        {
            get { return _nome_fundo; }
            set { _nome_fundo = value; }
        }

        #endregion
    }
}
