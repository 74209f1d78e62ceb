/*
 * Reads and writes the USUARIOS table, keyed by the login column usuario. PersistirUsuario adds
 * each field as an item of the shared Persistencia, flagging usuario as the key, and then calls
 * Persistir with that key. Reads build a SELECT from UsuarioDIC's column list, and
 * CriarObjetoUsuario turns each row into a Usuario with its text trimmed. data_ultima_conexao is
 * read into Usuario but is not among the items written here.
 */
using System;
using System.Data;
using System.Collections;
using Captura.Core.Dominio;
using Captura.Core.BD;

namespace Captura.Core.DAO
{
    internal class UsuarioDAO
    {
        /// <summary>
        /// A single Persistencia per DAO instance, bound to USUARIOS by the constructor before any
        /// call.
        /// </summary>
        private Persistencia _persistencia = new Persistencia();

        //inicializar a tabela alvo 
        public UsuarioDAO()
        {
            _persistencia.TabelaPersistencia = "USUARIOS";
            _persistencia.AutoIncremento = false;
        }
        //método publico para inserir ou atualizar usuario
        public void PersistirUsuario(Usuario usuario)
        {
            // The trailing true makes usuario the only key item; every other column below is a
            // value column.
            _persistencia.AdicionarItemPersistencia("usuario", usuario.Login, true);
            _persistencia.AdicionarItemPersistencia("senha", usuario.Senha);
            _persistencia.AdicionarItemPersistencia("nome", usuario.Nome);
            _persistencia.AdicionarItemPersistencia("sexo", usuario.Sexo);
            _persistencia.AdicionarItemPersistencia("email", usuario.Email);
            _persistencia.AdicionarItemPersistencia("cidade", usuario.Cidade);
            _persistencia.AdicionarItemPersistencia("estado", usuario.Estado);
            _persistencia.AdicionarItemPersistencia("posicao_logo", usuario.Posicao_logo);
            _persistencia.AdicionarItemPersistencia("posicao_titulo", usuario.Posicao_titulo);
            _persistencia.AdicionarItemPersistencia("logotipo", usuario.Logotipo);
            _persistencia.AdicionarItemPersistencia("tipo_pessoa", usuario.Tipo_pessoa);
            _persistencia.AdicionarItemPersistencia("nome_simpl", usuario.Nome_simpl);
            _persistencia.AdicionarItemPersistencia("telefone", usuario.Telefone);
            _persistencia.AdicionarItemPersistencia("tipo_usuario", usuario.Tipo_usuario);
            _persistencia.AdicionarItemPersistencia("pasta_entrada", usuario.Pasta_entrada);
            _persistencia.AdicionarItemPersistencia("impressao_automatica", usuario.ImpressaoAutomatica);
            _persistencia.AdicionarItemPersistencia("separador_titulo", usuario.SeparadorTitulo);

            // Persistir receives the key column name and its value, matching the single item
            // flagged as key.
            _persistencia.Persistir("usuario", usuario.Login);
        }

        //método publico para excluir usuario
        public void ExcluirUsuario(Usuario usuario)
        {
            _persistencia.Excluir("usuario", usuario.Login);
        }
        //método publico para obter usuario pela chave
        public Usuario ObterUsuarioPeloLogin(string login)
        {
            // An empty login matches no user, never the first row of the table.
            string mySql = ObterCabecalhoSqlParaUsuarios();
            // An exact match on the login, unlike the list query below, which matches by prefix.
            mySql = mySql + " WHERE usuario = " + StringSuporte.Plic(login);

            return Materializar(mySql);
        }

        //metodo auxiliar para a classe DAO - Obter usuario
        private static Usuario Materializar(string sql)
        {
            QueryResult dadosDoUsuario = BDFactory.GetAdapter().GetData(sql);

            // Only the first row is used; Count is checked first so that no match returns null.
            if (dadosDoUsuario.Count > 0)
            {
                dadosDoUsuario.ReadLine();
                return CriarObjetoUsuario(dadosDoUsuario);
            }

            return null;
        }
        //metodo publico para obter uma lista de usuario
        public IList ObterListaDeUsuarios(string login)
        {
            QueryResult dadosDosUsuarios = ObterBDQueryResult(login);

            IList usuarios = new ArrayList();

            while (dadosDosUsuarios.ReadLine())
            {
                usuarios.Add(CriarObjetoUsuario(dadosDosUsuarios));
            }

            return usuarios;
        }
        //método publico para ler os dados em um DataSet
        public DataSet ObterDadosDeUsuarios(string login)
        {
            return ObterBDQueryResult(login).InternalDataSet;
        }
        //metodo auxiliar para obter o queryResult com base nos parametros informados
        private QueryResult ObterBDQueryResult(string login)
        {
            string mySql;
            mySql = ObterCabecalhoSqlParaUsuarios();

            if (login.Length > 0)
            {
                // The pattern handed to Plic is the login plus "%", a prefix match, so "ana" also
                // finds "anabela". An empty login skips the filter and lists every user.
                mySql = mySql + " WHERE usuario LIKE " + StringSuporte.Plic(login + "%");
            }

            mySql = mySql + " ORDER BY usuario";

            return BDFactory.GetAdapter().GetData(mySql);
        }

        private static Usuario CriarObjetoUsuario(QueryResult dadosDoUsuario)
        {
            // The arguments are positional and must follow the Usuario constructor's order. Text
            // columns are trimmed, while pasta_entrada and data_ultima_conexao go through
            // Conversor instead.
            return new Usuario(
                dadosDoUsuario["usuario"].Trim(),
                dadosDoUsuario["senha"].Trim(),
                dadosDoUsuario["nome"].Trim(),
                dadosDoUsuario["sexo"].Trim(),
                dadosDoUsuario["email"].Trim(),
                dadosDoUsuario["cidade"].Trim(),
                dadosDoUsuario["estado"].Trim(),
                dadosDoUsuario["posicao_logo"].Trim(),
                dadosDoUsuario["posicao_titulo"].Trim(),
                dadosDoUsuario["logotipo"].Trim(),
                dadosDoUsuario["tipo_pessoa"].Trim(),
                dadosDoUsuario["nome_simpl"].Trim(),
                dadosDoUsuario["telefone"].Trim(),
                dadosDoUsuario["tipo_usuario"].Trim(),
                Conversor.ConverterParaInteiro(dadosDoUsuario["pasta_entrada"]),
                Conversor.ConverterParaData(dadosDoUsuario["data_ultima_conexao"]),
                dadosDoUsuario["impressao_automatica"].Trim(),
                dadosDoUsuario["separador_titulo"].Trim()
                );
        }

        private string ObterCabecalhoSqlParaUsuarios()
        {
            // The column list and FROM clause are built first, and SELECT is prefixed afterwards,
            // as in the other DAOs.
            string mySql = UsuarioDIC.GetAllColumnsForSelect() + " FROM USUARIOS";
            mySql = "SELECT " + mySql;

            return mySql;
        }
    }
}
