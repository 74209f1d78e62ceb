/*
 * Holds one USUARIOS row and checks text typed in by users. The constructor takes the eighteen
 * column values in UsuarioDIC's select order, and the properties return them unchanged. The
 * parameterless constructor leaves strings empty rather than null. CriticaSenha runs a password
 * through length rules and then ValidaSenha, reporting the first failure through its ref argument.
 * ValidaChave and ValidaNomeCidade are separate character filters that fail on the first character
 * outside their allowed set.
 */
namespace Captura.Core.Dominio
{
    using System;
    
    public class Usuario
    {
        // Methods
        public Usuario()
        {
        }

        public Usuario(string login, string senha, string nome, string sexo, string email, string cidade, string estado, string posicao_logo, string posicao_titulo, string logotipo, string tipo_pessoa, string nome_simpl, string telefone, string tipo_usuario, int pasta_entrada, DateTime data_ult_conexao, string imp_auto, string separador)
        {
            this._login = login;
            this._senha = senha;
            this._nome = nome;
            this._sexo = sexo;
            this._email = email;
            this._cidade = cidade;
            this._estado = estado;
            this._posicao_logo = posicao_logo;
            this._posicao_titulo = posicao_titulo;
            this._logotipo = logotipo;
            this._tipo_pessoa = tipo_pessoa;
            this._nome_simpl = nome_simpl;
            this._telefone = telefone;
            this._tipo_usuario = tipo_usuario;
            this._pasta_entrada = pasta_entrada;
            this._data_ult_conexao = data_ult_conexao;
            this._impressao_automatica = imp_auto;
            this._separador_titulo = separador;
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, which sets erro and returns
        /// false; on success erro is left as the caller passed it. For example, "abc" fails the
        /// minimum, "abcd12345" (nine characters) fails the maximum, and "abc-12" passes both
        /// lengths but fails ValidaSenha on '-'. A null senha throws on Length.
        /// </summary>
        public bool CriticaSenha(string senha, ref string erro)
        {
            if (senha.Length == 0)
            {
                erro = "Digite a senha fornecida pela SeldeTia.";
                return false;
            }
            // The maximum is checked before the minimum, so accepted lengths run from 6 to 8
            // inclusive.
            if (senha.Length > 8)
            {
                erro = "A senha deve ter 8 caracteres no máximo.";
                return false;
            }
            if (senha.Length < 6)
            {
                erro = "A senha deve ter 6 caracteres no mínimo.";
                return false;
            }
            if (!(ValidaSenha(senha)))
            {
                erro = "A senha deve possuir apenas letras e números.";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Accepts only ASCII digits, ASCII letters, '.', '-' and '_'. Any other character,
        /// including an accented letter or a space, makes it return false at once. An empty string
        /// has nothing to reject and returns true. The | and &amp; operators evaluate both sides
        /// but give the same results as || and &amp;&amp;.
        /// </summary>
        public bool ValidaChave(string chave)
        {
            char[] chArray = chave.ToCharArray();
            for (int i = 0; i < chArray.Length; i++)
            {
                if (((((chArray[i] < '0') | (chArray[i] > '9')) && ((chArray[i] < 'A') | (chArray[i] > 'Z'))) && (((chArray[i] < 'a') | (chArray[i] > 'z')) && ((chArray[i] != '.') & (chArray[i] != '-')))) && (chArray[i] != '_'))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Runs the same scan as ValidaChave with a different allowed set: ASCII digits and
        /// letters, '_', '-', apostrophe and space, but not '.'. Accented letters fall outside A–Z
        /// and a–z, so "São Paulo" is rejected at 'ã' while "Sao Paulo" passes. An empty string
        /// passes.
        /// </summary>
        public bool ValidaNomeCidade(string cidade)
        {
            char[] chArray = cidade.ToCharArray();
            for (int i = 0; i < chArray.Length; i++)
            {
                if ((((chArray[i] < '0') | (chArray[i] > '9')) && ((chArray[i] < 'A') | (chArray[i] > 'Z'))) && (((chArray[i] < 'a') | (chArray[i] > 'z')) && ((((chArray[i] != '_') & (chArray[i] != '-')) & (chArray[i] != '\'')) & (chArray[i] != ' '))))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Allows only ASCII digits and letters, so "abc123" passes and "abc 123" fails on the
        /// space. Length is not checked here, since the length rules live in CriticaSenha. An empty
        /// string returns true.
        /// </summary>
        public bool ValidaSenha(string senha)
        {
            char[] chArray = senha.ToCharArray();
            for (int i = 0; i < chArray.Length; i++)
            {
                if ((((chArray[i] < '0') | (chArray[i] > '9')) && ((chArray[i] < 'A') | (chArray[i] > 'Z'))) && ((chArray[i] < 'a') | (chArray[i] > 'z')))
                {
                    return false;
                }
            }
            return true;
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

        /// <summary>
        /// Stored and returned as given. CriticaSenha and ValidaSenha check the value passed to
        /// them, not this property.
        /// </summary>
        public string Senha
        {
            get
            {
                return this._senha;
            }
            set
            {
                this._senha = value;
            }
        }

        public string Nome
        {
            get
            {
                return this._nome;
            }
            set
            {
                this._nome = value;
            }
        }

        public string Sexo
        {
            get
            {
                return this._sexo;
            }
            set
            {
                this._sexo = value;
            }
        }

        public string Email
        {
            get
            {
                return this._email;
            }
            set
            {
                this._email = value;
            }
        }

        public string Cidade
        {
            get
            {
                return this._cidade;
            }
            set
            {
                this._cidade = value;
            }
        }

        public string Estado
        {
            get
            {
                return this._estado;
            }
            set
            {
                this._estado = value;
            }
        }

        public string Posicao_logo
        {
            get
            {
                return this._posicao_logo;
            }
            set
            {
                this._posicao_logo = value;
            }
        }

        public string Posicao_titulo
        {
            get
            {
                return this._posicao_titulo;
            }
            set
            {
                this._posicao_titulo = value;
            }
        }

        public string Logotipo
        {
            get
            {
                return this._logotipo;
            }
            set
            {
                this._logotipo = value;
            }
        }

        public string Tipo_pessoa
        {
            get
            {
                return this._tipo_pessoa;
            }
            set
            {
                this._tipo_pessoa = value;
            }
        }

        public string Nome_simpl
        {
            get
            {
                return this._nome_simpl;
            }
            set
            {
                this._nome_simpl = value;
            }
        }

        public string Telefone
        {
            get
            {
                return this._telefone;
            }
            set
            {
                this._telefone = value;
            }
        }

        public string Tipo_usuario
        {
            get
            {
                return this._tipo_usuario;
            }
            set
            {
                this._tipo_usuario = value;
            }
        }

        /// <summary>
        /// Held as an int, unlike every other property apart from the date.
        /// </summary>
        public int Pasta_entrada
        {
            get
            {
                return this._pasta_entrada;
            }
            set
            {
                this._pasta_entrada = value;
            }
        }

        /// <summary>
        /// Maps to the data_ultima_conexao column, which UsuarioDIC also names a parameter for.
        /// </summary>
        public DateTime Data_Ultima_Conexao
        {
            get
            {
                return this._data_ult_conexao;
            }
            set
            {
                this._data_ult_conexao = value;
            }
        }

        public string ImpressaoAutomatica
        {
            get
            {
                return this._impressao_automatica;
            }
            set
            {
                this._impressao_automatica = value;
            }
        }

        public string SeparadorTitulo
        {
            get
            {
                return this._separador_titulo;
            }
            set
            {
                this._separador_titulo = value;
            }
        }

        // Fields
        private int _pasta_entrada;
        private DateTime _data_ult_conexao;
        private string _login = "";
        private string _senha = "";
        private string _nome = "";
        private string _sexo = "";
        private string _email = "";
        private string _cidade = "";
        private string _estado = "";
        private string _posicao_logo = "";
        private string _posicao_titulo = "";
        private string _logotipo = "";
        private string _tipo_pessoa = "";
        private string _nome_simpl = "";
        private string _telefone = "";
        private string _tipo_usuario = "";
        /// <summary>
        /// "N" is the only non-empty default, and ImpressaoAutomatica is a string, not a bool.
        /// </summary>
        private string _impressao_automatica = "N";
        private string _separador_titulo = "";
    }
}
