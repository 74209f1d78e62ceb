namespace Captura.Core.BD
{
    /// <summary>
    /// Item (coluna e valor) usado pela classe Persistencia na montagem do SQL ou como parâmetro
    /// </summary>
    public class ItemPersistencia
    {
        private string _nome;
        private object _valor;
        private bool _isPkey;
        private bool _isNull;

        public ItemPersistencia(string nome, object valor, bool isPkey)
            : this(nome, valor, isPkey, false)
        { }

        public ItemPersistencia(string nome, object valor, bool isPkey, bool isNull)
        {
            _nome = nome;
            _valor = valor;
            _isPkey = isPkey;
            _isNull = isNull;
        }

        /// <summary>
        /// Nome da coluna ou do parâmetro
        /// </summary>
        public string Nome
        {
            get { return _nome; }
        }

        /// <summary>
        /// Valor da coluna ou do parâmetro
        /// </summary>
        public object Valor
        {
            get { return _valor; }
        }

        /// <summary>
        /// Indica se o item é chave primária
        /// </summary>
        public bool ISPkey
        {
            get { return _isPkey; }
        }

        /// <summary>
        /// Indica se o valor vazio deve ser gravado como nulo
        /// </summary>
        public bool ISNull
        {
            get { return _isNull; }
        }
    }
}
