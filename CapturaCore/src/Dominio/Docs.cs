/*
 * Holds the eleven values of one DOCS row, in the same order as DocsDIC's insert columns. Values
 * are stored and returned as given, without checks, except that the Conteudo getter turns an empty
 * string into a single space.
 */
namespace Captura.Core.Dominio
{
    using System;
    
    public class Docs
    {
        // Methods
        public Docs()
        {
        }

        /// <summary>
        /// Takes the eleven column values in DocsDIC's insert order and stores each one unchanged.
        /// </summary>
        public Docs(string cliente, string usuario, string documento, string servico, string titulo, DateTime data_inclusao, string situacao, int pasta, string conteudo, string formatacao, string mostracabrodape)
        {
            this._cliente = cliente;
            this._usuario = usuario;
            this._documento = documento;
            this._servico = servico;
            this._titulo = titulo;
            this._data_inclusao = data_inclusao;
            this._situacao = situacao;
            this._pasta = pasta;
            this._conteudo = conteudo;
            this._formatacao = formatacao;
            this._mostracabrodape = mostracabrodape;
        }

        // Properties
        public string Cliente
        {
            get
            {
                return this._cliente;
            }
            set
            {
                this._cliente = value;
            }
        }

        public DateTime Data_inclusao
        {
            get
            {
                return this._data_inclusao;
            }
            set
            {
                this._data_inclusao = value;
            }
        }

        /// <summary>
        /// Documento is a string and, together with Cliente and Usuario, forms the key that
        /// DocsDIC's UPDATE matches on.
        /// </summary>
        public string Documento
        {
            get
            {
                return this._documento;
            }
            set
            {
                this._documento = value;
            }
        }

        public string Formatacao
        {
            get
            {
                return this._formatacao;
            }
            set
            {
                this._formatacao = value;
            }
        }

        /// <summary>
        /// Stored as a string, not a bool, and returned exactly as set.
        /// </summary>
        public string MostraCabRodape
        {
            get
            {
                return this._mostracabrodape;
            }
            set
            {
                this._mostracabrodape = value;
            }
        }

        /// <summary>
        /// Pasta is an int, unlike the string key values, so the parameterless constructor leaves
        /// it at 0 rather than null.
        /// </summary>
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

        public string Servico
        {
            get
            {
                return this._servico;
            }
            set
            {
                this._servico = value;
            }
        }

        public string Situacao
        {
            get
            {
                return this._situacao;
            }
            set
            {
                this._situacao = value;
            }
        }

        public string Titulo
        {
            get
            {
                return this._titulo;
            }
            set
            {
                this._titulo = value;
            }
        }

        public string Usuario
        {
            get
            {
                return this._usuario;
            }
            set
            {
                this._usuario = value;
            }
        }

        public string Conteudo
        {
            get
            {
                // An empty stored value comes back as a single space: after Conteudo = "" the
                // getter reads " ". Null is not equal to string.Empty, so a null stays null, and
                // any non-empty text is returned unchanged.
                if (this._conteudo == string.Empty)
                {
                    return " ";
                }
                return this._conteudo;
            }
            set
            {
                this._conteudo = value;
            }
        }

        // Fields
        private string _cliente;
        private DateTime _data_inclusao;
        private string _documento;
        private string _formatacao;
        private string _mostracabrodape;
        private int _pasta;
        private string _servico;
        private string _situacao;
        private string _titulo;
        private string _usuario;
        private string _conteudo;
    }
}
