/*
 * Reads and writes the PASTAS table, whose rows are keyed by usuario and a folder number pasta and
 * carry a name nome_pasta. Writes go through a Persistencia bound to PASTAS, with the key items
 * flagged. Reads build a SELECT from PastasDIC's column list and map each row to a Pastas through
 * CriarObjetoPasta, trimming the text columns. Single-row lookups use Materializar, which returns
 * null when nothing matches. List lookups return an ArrayList or the underlying DataSet, both
 * ordered by nome_pasta.
 */
using System;
using System.Data;
using System.Collections;
using Captura.Core.Dominio;
using Captura.Core.BD;

namespace Captura.Core.DAO
{
    public class PastasDAO
    {
        private Persistencia _persistencia = new Persistencia();

        //inicializar a tabela alvo 
        public PastasDAO()
        {
            _persistencia.TabelaPersistencia = "PASTAS";
            _persistencia.AutoIncremento = false;
        }
        //método publico para inserir ou atualizar 
        public void PersistirPasta(Pastas pasta)
        {
            // The trailing true marks usuario and pasta as key items; nome_pasta is a plain value
            // column.
            _persistencia.AdicionarItemPersistencia("usuario", pasta.Login, true);
            _persistencia.AdicionarItemPersistencia("pasta", pasta.Pasta, true);
            _persistencia.AdicionarItemPersistencia("nome_pasta", pasta.Nomepasta);

            // Persistir receives the key column names, each followed by its value, matching the
            // two items flagged as keys above.
            _persistencia.Persistir("usuario", pasta.Login, "pasta", pasta.Pasta);
        }

        //método publico para excluir pasta
        public void ExcluirPasta(string login)
        {
            // Deletes every folder of the login, not just one.
            _persistencia.Excluir("usuario", login);
        }
        //método publico para excluir pasta
        public void ExcluirPasta(string login, int pasta)
        {
            _persistencia.Excluir("usuario", login, "pasta", pasta);
        }
        //método publico para obter pasta pelo login
        public Pastas ObterPastasPeloLogin(string login)
        {
            // A user may have several folders, but only the first row returned is kept, and with
            // no ORDER BY the database decides which row that is.
            string mySql = ObterCabecalhoSqlParaPastas() + " WHERE usuario = " + StringSuporte.Plic(login);

            return Materializar(mySql);
        }
        //método publico para obter pasta pela chave
        public Pastas ObterPastaPelaChave(string login, int numpasta)
        {
            string mySql = ObterCabecalhoSqlParaPastas()
                            + " WHERE usuario = " + StringSuporte.Plic(login)
                            + " AND pasta = " + numpasta;

            return Materializar(mySql);
        }
        //metodo auxiliar para a classe DAO - Obter pasta
        private static Pastas Materializar(string sql)
        {
            QueryResult dadosDaPasta = BDFactory.GetAdapter().GetData(sql);

            // Count is checked before ReadLine so a missing folder yields null instead of reading
            // an empty result.
            if (dadosDaPasta.Count > 0)
            {
                dadosDaPasta.ReadLine();
                return CriarObjetoPasta(dadosDaPasta);
            }

            return null;
        }
        //metodo publico para obter uma lista de pastas
        public IList ObterListaDePastas(string login)
        {
            QueryResult dadosDasPastas = ObterBDQueryResult(login);

            // An empty list is returned when no row matches.
            IList pastas = new ArrayList();

            while (dadosDasPastas.ReadLine())
            {
                pastas.Add(CriarObjetoPasta(dadosDasPastas));
            }

            return pastas;
        }
        //metodo publico para obter uma lista de pastas conforme o nome informado
        public IList ObterListaDePastas(string login, string nomepasta)
        {
            QueryResult dadosDasPastas = ObterBDQueryResult(login, nomepasta);

            IList pastas = new ArrayList();

            while (dadosDasPastas.ReadLine())
            {
                pastas.Add(CriarObjetoPasta(dadosDasPastas));
            }

            return pastas;
        }

        //método publico para ler os dados em um DataSet
        public DataSet ObterDadosDaPasta(string login)
        {
            return ObterBDQueryResult(login).InternalDataSet;
        }
        public DataSet ObterDadosDaPasta(string login, string nomepasta)
        {
            return ObterBDQueryResult(login, nomepasta).InternalDataSet;
        }

        //metodo auxiliar para obter o queryResult com base nos parametros informados
        private QueryResult ObterBDQueryResult(string login)
        {
            string mySql;
            mySql = ObterCabecalhoSqlParaPastas();

            // An empty login drops the filter and lists the folders of every user.
            if (login.Length > 0)
            {
                mySql = mySql + " WHERE usuario = " + StringSuporte.Plic(login);
            }

            mySql = mySql + " ORDER BY nome_pasta";

            return BDFactory.GetAdapter().GetData(mySql);
        }
        //metodo auxiliar para obter o queryResult com base nos parametros informados
        private QueryResult ObterBDQueryResult(string login, string nomepasta)
        {
            string mySql;
            mySql = ObterCabecalhoSqlParaPastas();

            // The name is used as a LIKE pattern, so any % or _ in it act as wildcards. This
            // filter applies even when login is empty.
            mySql = mySql + " WHERE nome_pasta like " + StringSuporte.Plic(nomepasta);
            if (login.Length > 0)
            {
                mySql = mySql + " AND usuario = " + StringSuporte.Plic(login);
            }

            mySql = mySql + " ORDER BY nome_pasta";

            return BDFactory.GetAdapter().GetData(mySql);
        }

        private static Pastas CriarObjetoPasta(QueryResult dadosDaPasta)
        {
            // Trim strips leading and trailing spaces, such as the padding a fixed-width char
            // column returns.
            return new Pastas(dadosDaPasta["usuario"].Trim(),
                Conversor.ConverterParaInteiro(dadosDaPasta["pasta"]),
                dadosDaPasta["nome_pasta"].Trim()
                );
        }

        private string ObterCabecalhoSqlParaPastas()
        {
            string mySql = PastasDIC.GetAllColumnsForSelect() + " FROM PASTAS";
            mySql = "SELECT " + mySql;

            return mySql;
        }

        internal Pastas ObterPastasPeloNome(string login, string nomepasta)
        {
            string mySql = ObterCabecalhoSqlParaPastas() + " WHERE usuario = " + StringSuporte.Plic(login);
            // Returns the first match in name order, or null if none matches.
            mySql = mySql + " AND nome_pasta like " + StringSuporte.Plic(nomepasta) + " ORDER BY nome_pasta";

            return Materializar(mySql);
        }

        internal Pastas ObterMaiorPasta(string login)
        {
            // The subquery finds the highest folder number of the user, and the outer query
            // returns that folder's row. For example, with folders 1, 2 and 5 it returns folder 5;
            // with no folders it returns null.
            string mySql = ObterCabecalhoSqlParaPastas()
                            + " WHERE usuario = " + StringSuporte.Plic(login)
                            + " AND pasta = (SELECT max(pasta) FROM " + "PASTAS" + " WHERE usuario = "
                            + StringSuporte.Plic(login) + ")";

            return Materializar(mySql);
        }
    }
}
