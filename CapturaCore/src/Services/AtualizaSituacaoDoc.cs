/*
 * Changes the situacao column of one DOCS row by building an UPDATE statement from the given Docs
 * and running it through the adapter that BDFactory returns.
 */
using Captura.Core.BD;
using Captura.Core.Dominio;

namespace Captura.Core.Services
{
    public class AtualizaSituacaoDoc : Command
    {
        readonly string _situacao;
        readonly Docs _doc;

        public AtualizaSituacaoDoc(Docs doc, string situacao)
        {
            _doc = doc;
            _situacao = situacao;
        }

        internal override void Execute()
        {
            string sql = MontarSqlAlteracao();
            BDFactory.GetAdapter().ExecuteCommand(sql);
        }

        /// <summary>
        /// A row is changed only when client, document and user all equal the Docs values; if none
        /// matches, nothing is updated.
        /// </summary>
        private string MontarSqlAlteracao()
        {
            string sql = "";
            sql += "UPDATE DOCS";
            sql += " SET ";
            sql += "situacao = " + StringSuporte.Plic(_situacao);            
            sql += " WHERE ";
            sql += "cliente = " + StringSuporte.Plic(_doc.Cliente);
            sql += " AND ";
            sql += "documento = " + StringSuporte.Plic(_doc.Documento);
            sql += " AND ";
            sql += "usuario = " + StringSuporte.Plic(_doc.Usuario);
            return sql;
        }
    }
}
