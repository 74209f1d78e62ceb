/*
 * Reads and writes the DOCS table, whose rows are keyed by cliente, usuario and documento. Inserts
 * and updates go through a Persistencia object that the constructor binds to DOCS without auto
 * increment. Reads build a SELECT from the DocsDIC column lists plus a WHERE clause, run it
 * through the adapter from BDFactory, and turn each row into a Docs with CriarObjetodoc, or with
 * CriarObjetodocFillList for the reduced list. Bulk deletes and folder moves are sent as raw SQL
 * through ExecuteCommand. Every list is ordered by data_inclusao, newest first.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Captura.Core.Dominio;
using Captura.Core.BD;

namespace Captura.Core.DAO
{
    public class DocsDAO
    {
        /// <summary>
        /// A single Persistencia per DAO instance, so every Persistirdoc and Excluirdoc call on
        /// this instance works through the same object.
        /// </summary>
        private Persistencia _persistencia = new Persistencia();
        
        //inicializar a tabela alvo 
        public DocsDAO()
        {
          _persistencia.TabelaPersistencia = "DOCS";
          _persistencia.AutoIncremento = false;
        }
        //método publico para inserir ou atualizar documento
        public void Persistirdoc(Docs doc)
        {
            // NovoRegistro receives the three key columns, each followed by its value. When it
            // returns true the document is inserted using the insert column list; otherwise it is
            // updated using the update column list.
            if (this._persistencia.NovoRegistro("usuario", doc.Usuario, "cliente", doc.Cliente, "documento", doc.Documento))
            {
                _persistencia.AdicionarItemPersistencia("@cliente", doc.Cliente);
                _persistencia.AdicionarItemPersistencia("@usuario", doc.Usuario);
                _persistencia.AdicionarItemPersistencia("@documento", doc.Documento);
                _persistencia.AdicionarItemPersistencia("@servico", doc.Servico);
                _persistencia.AdicionarItemPersistencia("@titulo", doc.Titulo);
                _persistencia.AdicionarItemPersistencia("@data_inclusao", doc.Data_inclusao);
                _persistencia.AdicionarItemPersistencia("@situacao", doc.Situacao);
                _persistencia.AdicionarItemPersistencia("@pasta", doc.Pasta);
                _persistencia.AdicionarItemPersistencia("@conteudo", doc.Conteudo);
                _persistencia.AdicionarItemPersistencia("@formatacao", doc.Formatacao);
                _persistencia.AdicionarItemPersistencia("@mostracabrodape", doc.MostraCabRodape);

                _persistencia.Persistir(DocsDIC.GetAllColumnsForInsert());
            }
            else
            {
                //passar os valores
                this._persistencia.AdicionarItemPersistencia("@servico", doc.Servico);
                this._persistencia.AdicionarItemPersistencia("@titulo", doc.Titulo);
                this._persistencia.AdicionarItemPersistencia("@data_inclusao", doc.Data_inclusao);
                this._persistencia.AdicionarItemPersistencia("@situacao", doc.Situacao);
                this._persistencia.AdicionarItemPersistencia("@pasta", doc.Pasta);
                this._persistencia.AdicionarItemPersistencia("@conteudo", doc.Conteudo);
                this._persistencia.AdicionarItemPersistencia("@formatacao", doc.Formatacao);
                this._persistencia.AdicionarItemPersistencia("@mostracabrodape", doc.MostraCabRodape);
                //chaves
                this._persistencia.AdicionarItemPersistencia("@cliente", doc.Cliente);
                this._persistencia.AdicionarItemPersistencia("@usuario", doc.Usuario);
                this._persistencia.AdicionarItemPersistencia("@documento", doc.Documento);

                // In this branch the three key parameters are added after the value columns, while
                // the insert branch adds them first. Any change to either order should be checked
                // against the matching DocsDIC column list.
                this._persistencia.Persistir(DocsDIC.GetAllColumnsForUpdate());
            }
        }
        //método publico para excluir documento
        public void Excluirdoc(Docs doc)
        {          
            // Excluir receives the three key column names first, then their values in the same
            // order.
            _persistencia.Excluir("cliente", "usuario", "documento", doc.Cliente, doc.Usuario, doc.Documento);
        }
		//método publico para obter documento pela chave
		public Docs ObterDocsPelaChave(string cliente, string usuario, string documento)
		{
			string mySql = ObterCabecalhoSqlParaDocs(); 
			mySql = mySql + " WHERE cliente = " + StringSuporte.Plic(cliente); 
			mySql = mySql + " AND usuario = " + StringSuporte.Plic(usuario); 
			mySql = mySql + " AND documento = " + StringSuporte.Plic(documento);  

			// Returns null when no document has this key.
			return Materializar(mySql); 
		}     

        //metodo auxiliar para a classe DAO - Obter documento
        private static Docs Materializar(string sql)
        {
            QueryResult dadosDaDoc = BDFactory.GetAdapter().GetData(sql);
            
            // The Count check ensures ReadLine has a row to move to. Only the first row is used
            // even if the query returns more.
            if (dadosDaDoc.Count > 0)
            { 
                dadosDaDoc.ReadLine();
                return CriarObjetodoc(dadosDaDoc);
            }
            
            return null;
        }
		//metodo publico para obter uma lista de documentos
		public List<Docs> ObterListaDeDocs(string login, int pasta)
		{
			QueryResult dadosDosDocs = ObterBDQueryResult(login, pasta); 
			
			List<Docs> docs = new List<Docs>(); 

			// Each ReadLine call moves to the next row and returns false once the rows run out.
			// CriarObjetodoc then reads the current row.
			while (dadosDosDocs.ReadLine())
			{
				docs.Add(CriarObjetodoc(dadosDosDocs)); 
			}

			return docs; 
		}
        //metodo publico para obter uma lista de documentos FillList
        internal List<Docs> ObterListaDeDocsFillList(string login, int pasta)
        {
            // The fill-list query selects DocsDIC's fill-list columns, and CriarObjetodocFillList
            // sets only six properties, so the other Docs properties keep their default values.
            QueryResult dadosDosDocs = ObterBDQueryResultFillList(login, pasta);

            List<Docs> docs = new List<Docs>();

            while (dadosDosDocs.ReadLine())
            {
                docs.Add(CriarObjetodocFillList(dadosDosDocs));
            }

            return docs;
        }
        public DateTime ObterDataDocumento(string cliente, string usuario, string documento)
        {
            string mySql = ObterSqlParaDataDocs(cliente, usuario, documento); 

            // With the SQL Server adapter, a key that matches no row yields DateTime.MinValue.
            return BDFactory.GetAdapter().GetDateTimeValue(mySql);
        }
        private string ObterSqlParaDataDocs(string parm1, string parm2, string parm3)
        {
            string mySql; 

            mySql = "SELECT data_inclusao FROM DOCS"; 

            mySql = mySql + " WHERE cliente = " + StringSuporte.Plic(parm1); 
            mySql = mySql + " AND usuario = " + StringSuporte.Plic(parm2); 
            mySql = mySql + " AND documento = " + StringSuporte.Plic(parm3); 

            return mySql; 
        }
		//método publico para ler os dados em um DataSet
		public DataSet ObterDadosDoDoc(string login, int pasta)
		{
			// Exposes the same rows, filter and order that ObterListaDeDocs(login, pasta) turns
			// into objects, but as a DataSet.
			return ObterBDQueryResult(login, pasta).InternalDataSet;
		}     
		//metodo auxiliar para obter o queryResult com base nos parametros informados
		private QueryResult ObterBDQueryResult(string login, int pasta)
		{
			string filtro = ObterCabecalhoSqlParaDocs(); 
			
			// An empty login leaves out the whole WHERE clause, so pasta is ignored too and every
			// document of every user is returned.
			if(login.Length > 0)
			{
                filtro = filtro + " WHERE usuario = " + StringSuporte.Plic(login);
                // The folder number is appended as plain integer text. For example, pasta 3 gives
                // " AND pasta = 3".
                filtro = filtro + " AND pasta = " + pasta; 
			}
			filtro = filtro + " ORDER BY data_inclusao DESC";

			QueryResult dadosDoDoc = BDFactory.GetAdapter().GetData(filtro); 
			return dadosDoDoc; 
		}
        //metodo auxiliar para obter o queryResult com base nos parametros informados
        private QueryResult ObterBDQueryResultFillList(string login, int pasta)
        {
            string filtro = DocsDIC.GetAllColumnsForSelectFillList();

            if (login.Length > 0)
            {
                filtro = filtro + " WHERE usuario = " + StringSuporte.Plic(login);
                filtro = filtro + " AND pasta = " + pasta;
            }
            filtro = filtro + " ORDER BY data_inclusao DESC";

            QueryResult dadosDoDoc = BDFactory.GetAdapter().GetData(filtro);
            return dadosDoDoc;
        }

        private static Docs CriarObjetodoc(QueryResult dadosDoDoc)
        {
            // The arguments are positional and must follow the order of the Docs constructor. Only
            // pasta and data_inclusao are converted; every other column is passed through as read.
            return new Docs(dadosDoDoc["cliente"],
                dadosDoDoc["usuario"],
                dadosDoDoc["documento"],
                dadosDoDoc["servico"],
                dadosDoDoc["titulo"],
                Convert.ToDateTime(dadosDoDoc["data_inclusao"]),
                dadosDoDoc["situacao"],
                Conversor.ConverterParaInteiro(dadosDoDoc["pasta"]),
                dadosDoDoc["conteudo"],
                dadosDoDoc["formatacao"],
                dadosDoDoc["mostracabrodape"]
                );
        }
        private static Docs CriarObjetodocFillList(QueryResult dadosDoDoc)
        {
            Docs doc = new Docs();

            doc.Cliente = dadosDoDoc["cliente"];
            doc.Documento = dadosDoDoc["documento"];
            doc.Titulo = dadosDoDoc["titulo"];
            // Convert.ToDateTime parses a string using the current culture and returns
            // DateTime.MinValue for null.
            doc.Data_inclusao = Convert.ToDateTime(dadosDoDoc["data_inclusao"]);
            doc.Servico = dadosDoDoc["servico"];
            doc.Situacao = dadosDoDoc["situacao"];

            return doc;
        }
        private string ObterCabecalhoSqlParaDocs()
        {
            string mySql = DocsDIC.GetAllColumnsForSelect() + " FROM DOCS"; 
            // The column list and FROM clause are built first, and SELECT is prefixed afterwards.
            mySql = "SELECT " + mySql; 

            return mySql; 
        }

        /// <summary>
        /// Deletes every document of the user in one statement, without going through Persistencia.
        /// </summary>
        internal void Excluirdocs(Usuario usuario)
        {
            string mySql = ObterSqlParaExcluirDocs(usuario.Login); 
            BDFactory.GetAdapter().ExecuteCommand(mySql);     
        }
        /// <summary>
        /// Deletes by the same three-column key as Excluirdoc, but as raw SQL through the adapter
        /// instead of Persistencia.
        /// </summary>
        internal void Excluirdocs(Docs docs)
        {
            string mySql = ObterSqlParaExcluirDocsPelaChave(docs); 
            BDFactory.GetAdapter().ExecuteCommand(mySql);      
        }

        private string ObterSqlParaExcluirDocsPelaChave(Docs docs)
        {
            string mySql; 

            mySql = "DELETE FROM DOCS WHERE usuario = " + StringSuporte.Plic(docs.Usuario);
            mySql = mySql + " AND cliente = " + StringSuporte.Plic(docs.Cliente);
            mySql = mySql + " AND documento = " + StringSuporte.Plic(docs.Documento);
            return mySql; 
        }

        private string ObterSqlParaExcluirDocs(string login)
        {
            string mySql;

            mySql = "DELETE FROM DOCS";
            mySql = mySql + " WHERE " + "usuario = " + StringSuporte.Plic(login);

            return mySql;
        }

        /// <summary>
        /// Moves every document of the user from one folder to another. For example, (login, 2, 1)
        /// builds "UPDATE DOCS SET pasta = 1 WHERE usuario = … AND pasta = 2".
        /// </summary>
        internal void AlterarPastaDocumento(string login, int pastaorigem, int pastadestino)
        {
            string mySql = ObterSqlParaAlteracaoPasta(login, pastaorigem, pastadestino);
            BDFactory.GetAdapter().ExecuteCommand(mySql);
        }

        private string ObterSqlParaAlteracaoPasta(string login, int pastaorigem, int pastadestino)
        {
            string mySql; 
            
            mySql = "UPDATE DOCS";
            mySql = mySql + " SET " + "pasta" + " = " + pastadestino;
            mySql = mySql + " WHERE " + "usuario = " + StringSuporte.Plic(login);
            mySql = mySql + " AND " + "pasta = " + pastaorigem; 

            return mySql; 
        }


        /// <summary>
        /// Counts the user's documents in the given folder whose situacao is "N". The result is 0
        /// when there are none.
        /// </summary>
        public int ObterTotalDocsNaoLidosPelaChave(string login, int pasta)
        {
            string mySql; 
            
            mySql = ObterSQLTotalDocsNaoLidosPelaChave(login, pasta); 
            return BDFactory.GetAdapter().GetIntValue(mySql); 
        }
        private string ObterSQLTotalDocsNaoLidosPelaChave(string login, int pasta)
        {
            string mySql; 

            mySql = "SELECT count(1) FROM DOCS"; 
            mySql = mySql + " WHERE " + "usuario = " + StringSuporte.Plic(login);
            mySql = mySql + " AND pasta = " + pasta;
            mySql = mySql + " AND situacao = " + StringSuporte.Plic("N");

            return mySql; 
        }

        /// <summary>
        /// Moves a single document, identified by its full key, into _novapasta. Other documents in
        /// the same folder stay where they are.
        /// </summary>
        internal void AlterarPastaDocumento(string _login, string _cliente, string _documento, int _novapasta)
        {
            string mySql = "";

            mySql = mySql + "UPDATE DOCS";
            mySql = mySql + " SET ";
            mySql = mySql + "pasta" + " = " + _novapasta;
            mySql = mySql + " WHERE ";
            mySql = mySql + "cliente" + " = " + StringSuporte.Plic(_cliente) + " AND ";
            mySql = mySql + "documento" + " = " + StringSuporte.Plic(_documento) + " AND ";
            mySql = mySql + "usuario" + " = " + StringSuporte.Plic(_login);

            BDFactory.GetAdapter().ExecuteCommand(mySql);
        }

        /// <summary>
        /// Same as the two-argument overload but with no folder filter. An empty login again
        /// returns all documents.
        /// </summary>
        public List<Docs> ObterListaDeDocs(string login)
        {
            QueryResult dadosDosDocs = ObterBDQueryResult(login);

            List<Docs> docs = new List<Docs>();

            while (dadosDosDocs.ReadLine())
            {
                docs.Add(CriarObjetodoc(dadosDosDocs));
            }

            return docs;
        }
        //metodo auxiliar para obter o queryResult com base nos parametros informados
        private QueryResult ObterBDQueryResult(string login)
        {
            string mySql;
            mySql = ObterCabecalhoSqlParaDocs();

            if (login.Length > 0)
            {
                mySql = mySql + " WHERE usuario = " + StringSuporte.Plic(login);
            }

            mySql = mySql + " ORDER BY data_inclusao DESC";

            return BDFactory.GetAdapter().GetData(mySql);
        }
        //metodo publico para obter uma lista de documentos não impressos
        public List<Docs> ObterListaDeDocsNaoImpressos(string login)
        {
            QueryResult dadosDosDocs = ObterBDQueryResultNaoImpressos(login);

            List<Docs> docs = new List<Docs>();

            while (dadosDosDocs.ReadLine())
            {
                docs.Add(CriarObjetodoc(dadosDosDocs));
            }

            return docs;
        }
        //metodo auxiliar para obter o queryResult com base nos parametros informados
        private QueryResult ObterBDQueryResultNaoImpressos(string login)
        {
            // Unlike the other list queries, this one always filters by usuario even when login is
            // empty. It uses the same situacao "N" test as the unread count.
            string mySql;
            mySql = ObterCabecalhoSqlParaDocs();
            mySql = mySql + " WHERE usuario = " + StringSuporte.Plic(login);
            mySql = mySql + " AND situacao = " + StringSuporte.Plic("N");
            mySql = mySql + " ORDER BY data_inclusao DESC";

            return BDFactory.GetAdapter().GetData(mySql);
        }
    }
}
