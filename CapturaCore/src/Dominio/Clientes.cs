/*
 * Holds one client record as three strings, set through the three-argument constructor or the
 * setters. SalvarDocumento builds one from a document's client code, used as both Cliente and
 * Nome, plus a SisLab value, and then persists it.
 */
namespace Captura.Core.Dominio
{
    public class Clientes
    {
        private string _cliente;
        private string _nome;
        private string _sislab;

        #region Construtor

        public Clientes() { }

        /// <summary>
        /// Arguments map in order to Cliente, Nome and SisLab. Nothing is checked, so nulls are
        /// stored as given.
        /// </summary>
        public Clientes(string cliente, string nome, string sislab)
        {
            _cliente = cliente;
            _nome = nome;
            _sislab = sislab;
        }

        #endregion

        #region Getters & Setters

        public string Cliente
        {
            get { return _cliente; }
            set { _cliente = value; }
        }

        public string Nome
        {
            get { return _nome; }
            set { _nome = value; }
        }

        public string SisLab
        {
            get { return _sislab; }
            set { _sislab = value; }
        }

        #endregion
    }
}
