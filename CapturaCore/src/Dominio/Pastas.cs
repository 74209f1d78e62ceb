namespace Captura.Core.Dominio
{
    public class Pastas
    {
        // Methods
        public Pastas()
        {
        }

        /// <summary>
        /// Login maps to the usuario column and Nomepasta to nome_pasta. Together, Login and Pasta
        /// form the key that PastasDIC's UPDATE matches on.
        /// </summary>
        public Pastas(string login, int pasta, string nome_pasta)
        {
            this._login = login;
            this._pasta = pasta;
            this._nome_pasta = nome_pasta;
        }

        // Properties
        public string Login
        {
            get
            {
                return this._login;
            }
            set
            {
                this._login = value;
            }
        }

        public string Nomepasta
        {
            get
            {
                return this._nome_pasta;
            }
            set
            {
                this._nome_pasta = value;
            }
        }

        public int Pasta
        {
            get
            {
                return this._pasta;
            }
            set
            {
                this._pasta = value;
            }
        }

        // Fields
        private string _login;
        private string _nome_pasta;
        private int _pasta;
    }
}
