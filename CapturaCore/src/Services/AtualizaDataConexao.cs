/*
 * Command that stores a user's last connection time by running a parameterized UPDATE on USUARIOS
 * through the adapter returned by BDFactory.
 */
using System;
using Captura.Core.BD;
using Captura.Core.DAO;
using Captura.Core.Services;
using System.Data;
using System.Data.SqlClient;

namespace Captura.Core.Services {
    public class AtualizaDataConexao : Command {
        private readonly string _login;
        private readonly DateTime _dataconexao;

        public AtualizaDataConexao(string login, DateTime dataconexao) {
            _login = login;
            _dataconexao = dataconexao;
        }

        internal override void Execute() {
            var persistencia = new Persistencia();

            var comandSql = MontarSqlAlteracao();
            
            // These names must match the placeholders in MontarSqlAlteracao; values are bound as
            // parameters, not spliced into the SQL text.
            persistencia.AdicionarItemPersistencia("@usuario", _login);
            persistencia.AdicionarItemPersistencia("@data_ultima_conexao", _dataconexao);
       
           BDFactory.GetAdapter().ExecuteNonQuery(CommandType.Text, comandSql, persistencia.ItensPersistencia);
        }

        private string MontarSqlAlteracao() {
            // A login with no matching usuario row updates nothing.
            var sql = "UPDATE USUARIOS SET data_ultima_conexao = @data_ultima_conexao" +
                      " WHERE usuario = @usuario";
            return sql;
        }

    }
}
