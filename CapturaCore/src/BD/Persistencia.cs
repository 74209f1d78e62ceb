using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Collections;
using System.Globalization;

namespace Captura.Core.BD
{
    public class Persistencia
    {
        private int _chaveInserida;
        private string _tabelaPersistencia;
        private string _condicaoPersistencia;
        private int _quantidadeItens;
        private bool _autoIncremento = true;
        public ArrayList ItensPersistencia = new ArrayList();
        private List<SqlParameter> parametrosStoredProcedure = new List<SqlParameter>(); 

        /// <summary>
		/// Chave da tabela usada na persistência caso seja incremental
		/// </summary>
		public int ChaveInserida
		{
			get { return _chaveInserida; }
			set { _chaveInserida = value; }
		}

		/// <summary>
		/// Tabela usada para persistência
		/// </summary>
		public string TabelaPersistencia
		{
			get { return _tabelaPersistencia; }
			set { _tabelaPersistencia = value; }
		}

		/// <summary>
		/// Condição para escolha de qual registro será atualizado
		/// </summary>
		public string CondicaoPersistencia
		{
			get { return _condicaoPersistencia; }
			set { _condicaoPersistencia = value; }
		}

        /// <summary>
        /// Quantidade de itens que serão persistidos
        /// </summary>
        public int QuantidadeItens
        {
            get { return _quantidadeItens; }
            set { _quantidadeItens = value; }
        }

		/// <summary>
		/// Indica se a tabela usada ter o campo chave incremental
		/// </summary>
		public bool AutoIncremento
		{
			get { return _autoIncremento; }
			set { _autoIncremento = value; }
		}

        /// <summary>
        /// Construtor vazio da classe.
        /// </summary>
        public Persistencia()
        { }

        /// <summary>
        /// Adiciona um parâmetro para a classe da Stored procedure desejada.
        /// </summary>
        /// <param name="nomeItem">Nome da coluna que será utiliada como parâmetro na Procedure.</param>
        /// <param name="valorItem">Valor da coluna que será usada como parâmetro na Procedure</param>
        public void AdicionarParametroStoredProcedure(string nomeItem, object valorItem)
        {
            AdicionarParametroStoredProcedure(nomeItem, valorItem,false);
        }

        public void AdicionarParametroStoredProcedure(string nomeItem, object valorItem,bool nullable)
        {
            var itemPersistenciaSP = new SqlParameter();
            itemPersistenciaSP.ParameterName = nomeItem;              

            if (valorItem == null)
            {
                itemPersistenciaSP.IsNullable = nullable;
                itemPersistenciaSP.Value = System.DBNull.Value;
                parametrosStoredProcedure.Add(itemPersistenciaSP);
                return;
            }

            if (valorItem.GetType() == typeof(DateTime))
            {
                itemPersistenciaSP.SqlDbType = System.Data.SqlDbType.DateTime;
                itemPersistenciaSP.IsNullable = nullable;
                if (((DateTime)valorItem) == DateTime.MinValue)
                {
                    itemPersistenciaSP.Value = System.DBNull.Value;
                }
                else
                {
                    itemPersistenciaSP.Value = valorItem;
                }
            }
            if (valorItem.GetType() == typeof(Byte))
            {
                itemPersistenciaSP.SqlDbType = System.Data.SqlDbType.Int;
                itemPersistenciaSP.Value = valorItem;
                itemPersistenciaSP.IsNullable = nullable;
            }
            if (valorItem.GetType() == typeof(int))
            {
                itemPersistenciaSP.SqlDbType = System.Data.SqlDbType.Int;
                itemPersistenciaSP.IsNullable = nullable;
                if (((int)valorItem) == 0)
                {
                    itemPersistenciaSP.Value = System.DBNull.Value;
                }
                else
                {
                    itemPersistenciaSP.Value = valorItem;
                }

            }
            if (valorItem.GetType() == typeof(long))
            {
                itemPersistenciaSP.SqlDbType = System.Data.SqlDbType.BigInt;
                itemPersistenciaSP.IsNullable = nullable;
                if (((long)valorItem) == 0)
                {
                    itemPersistenciaSP.Value = System.DBNull.Value;
                }
                else
                {
                    itemPersistenciaSP.Value = valorItem;
                }

            }
            if (valorItem.GetType() == typeof(double))
            {
                itemPersistenciaSP.SqlDbType = System.Data.SqlDbType.Float;
                itemPersistenciaSP.IsNullable = nullable;
                if (((double)valorItem) == 0)
                {
                    itemPersistenciaSP.Value = System.DBNull.Value;
                }
                else
                {
                    itemPersistenciaSP.Value = valorItem;
                }
            }
            if (valorItem.GetType() == typeof(char))
            {
                itemPersistenciaSP.SqlDbType = System.Data.SqlDbType.Char;
                itemPersistenciaSP.IsNullable = nullable;
                itemPersistenciaSP.Value = valorItem;
            }
            if (valorItem.GetType() == typeof(string))
            {
                itemPersistenciaSP.SqlDbType = System.Data.SqlDbType.Char;
                itemPersistenciaSP.IsNullable = nullable;

                if (((string)valorItem) == string.Empty)
                {
                    itemPersistenciaSP.Value = System.DBNull.Value;
                }
                else
                {
                    itemPersistenciaSP.Value = valorItem;
                }
            }

            parametrosStoredProcedure.Add(itemPersistenciaSP);
        }


        /// <summary>
        /// Método para adição de um item de persitência, isso é quando queremos 
        /// fazer uma inclusão ou alteração de um determinado registro em lote
        /// </summary>
        /// <param name="nomeItem">Nome do item para persistência</param>
        /// <param name="valorItem">Valor que será adicionado na persistência na respectiva coluna do banco de dados</param>
        public void AdicionarItemPersistencia(string nomeItem, object valorItem)
        {
            ItemPersistencia item = new ItemPersistencia(nomeItem, valorItem, false);
            ItensPersistencia.Add(item);
            QuantidadeItens++;
        }

        /// <summary>
        /// Método para adição de um item de persitência, isso é quando queremos 
        /// fazer uma inclusão ou alteração de um determinado registro em lote
        /// </summary>
        /// <param name="nomeItem">Nome do item para persistência</param>
        /// <param name="valorItem">Valor que será adicionado na persistência na respectiva coluna do banco de dados</param>
        /// <param name="isPkey">Indica se o item é chave primária</param>
        public void AdicionarItemPersistencia(string nomeItem, object valorItem, bool isPkey)
        {
            ItemPersistencia item = new ItemPersistencia(nomeItem, valorItem, isPkey);
            ItensPersistencia.Add(item);
            QuantidadeItens++;
        }



        /// <summary>
		/// Método para adição de um item de persitência, isso é quando queremos 
		/// fazer uma inclusão ou alteração de um determinado registro em lote
		/// </summary>
		/// <param name="nomeItem">Nome do item para persistência</param>
		/// <param name="valorItem">Valor que será adicionado na persistência na respectiva coluna do banco de dados</param>
		/// <param name="isPkey">Indica se o item é chave primária</param>
		/// <param name="isNull">Indica se o valor é nulo</param>
		public void AdicionarItemPersistencia(string nomeItem, object valorItem, bool isPkey, bool isNull)
        {
            ItemPersistencia item = new ItemPersistencia(nomeItem, valorItem, isPkey, isNull);
            ItensPersistencia.Add(item);
            QuantidadeItens++;
        }

        /// <summary>
        /// Método para usado para montar mensagem de inclusão em SQL.
        /// </summary>
        /// <returns>Mensagem SQl de inclusão em string.</returns>
        private string MontarSqlInclusao()
        {
            String sSQL = "";

            sSQL = sSQL + "INSERT INTO " + this.TabelaPersistencia;
            sSQL += " ( ";
            sSQL += this.ListarItens("N");
            sSQL += " ) ";
            sSQL += " VALUES ";
            sSQL += " ( ";
            sSQL += this.ListarItens("V");
            sSQL += " ) ";

            if (_autoIncremento)
            {
                sSQL += "SELECT @@IDENTITY AS CHAVEINSERIDA";
            }

            return sSQL;
        }

        /// <summary>
        /// Inclui registro na base de dados.
        /// </summary>
        /// <returns>Inteiro com a chave inserida caso sejá um incremental.</returns>
        private int IncluirRegistro()
        {
            int iValorRetorno;
            string strSQLInclusao = MontarSqlInclusao();

            iValorRetorno = BDFactory.GetAdapter().GetIntValue(strSQLInclusao);

            if (this._autoIncremento)
                this._chaveInserida = iValorRetorno;

            return iValorRetorno;
        }

        /// <summary>
        /// Monta variavel com a expressão SQL para realizar a alteração
        /// </summary>
        /// <returns>String com o SQL montado</returns>
        private string MontarSqlAlteracao()
        {
            String sSQL = "";

            sSQL = sSQL + "UPDATE " + this.TabelaPersistencia + " SET ";
            sSQL = sSQL + this.ListarItens("U");
            sSQL = sSQL + " WHERE ";
            sSQL = sSQL + this.CondicaoPersistencia;
            return sSQL;
        }

        /// <summary>
        /// Verifica quantos registros atendem à condição de persistência
        /// </summary>
        /// <returns>Quantidade de registros encontrados</returns>
        private int ExisteRegistro()
        {
            string sqlCondicao = this.MontarSqlCondicional();
            return BDFactory.GetAdapter().GetIntValue(sqlCondicao);
        }

        /// <summary>
        /// Monta variável com a expressão SQL para realizar a ação condicional
        /// </summary>
        /// <returns>String com o SQL montado</returns>
        private string MontarSqlCondicional()
        {
            String sSQL = "";
            
            sSQL = sSQL + "SELECT COUNT(1) FROM " + this.TabelaPersistencia;
            sSQL = sSQL + " WHERE " + this.CondicaoPersistencia;
            return sSQL;
        }

        /// <summary>
        /// Realiza a alteração no banco de dados
        /// </summary>
        /// <returns>Caso que tenha ocorrida a alteração retorno verdadeiro caso contrário falso.</returns>
        private bool AlterarRegistro()
        {
            string strSQLAlteracao = this.MontarSqlAlteracao();
            return BDFactory.GetAdapter().ExecuteCommand(strSQLAlteracao) > 0;
        }

        /// <summary>
        /// Monta variável com a expressão SQL para exclusão
        /// </summary>
        /// <returns>String com o SQL montado</returns>
        private string MontarSqlExclusao()
        {
            String sSQL = "";
            sSQL = sSQL + "DELETE FROM " + this.TabelaPersistencia;
            sSQL = sSQL + " WHERE " + this.CondicaoPersistencia;

            return sSQL;
        }

        public bool Excluir(string pkName,int pkValue)
        {
            this.CondicaoPersistencia = pkName + " = " + pkValue;
            string strSQLExclusao = this.MontarSqlExclusao();

            return BDFactory.GetAdapter().ExecuteCommand(strSQLExclusao) > 0;
        }

        public bool Excluir(string pkName, long pkValue)
        {
            this.CondicaoPersistencia = pkName + " = " + pkValue;
            string strSQLExclusao = this.MontarSqlExclusao();

            return BDFactory.GetAdapter().ExecuteCommand(strSQLExclusao) > 0;
        }

        public bool Excluir(string pkName, string pkValue)
        {
            this.CondicaoPersistencia = pkName + " = " + StringSuporte.Plic(pkValue);
            string strSQLExclusao = this.MontarSqlExclusao();

            return BDFactory.GetAdapter().ExecuteCommand(strSQLExclusao) > 0;
        }

        public bool Excluir(string pkName1, string pkValue1, string pkName2, int pkValue2)
        {
            this.CondicaoPersistencia = pkName1 + " = " + StringSuporte.Plic(pkValue1) + " and ";
            this.CondicaoPersistencia += pkName2 + " = " + pkValue2;

            string strSQLExclusao = this.MontarSqlExclusao();

            return BDFactory.GetAdapter().ExecuteCommand(strSQLExclusao) > 0;
        }

        public bool Excluir(string pkName1, int pkValue1, string pkName2, int pkValue2)
        {
            this.CondicaoPersistencia = pkName1 + " = " + pkValue1 + " and ";
            this.CondicaoPersistencia += pkName2 + " = " + pkValue2;

            string strSQLExclusao = this.MontarSqlExclusao();

            return BDFactory.GetAdapter().ExecuteCommand(strSQLExclusao) > 0;
        }

        public bool Excluir(string pkName1, long pkValue1, string pkName2, int pkValue2)
        {
            this.CondicaoPersistencia = pkName1 + " = " + pkValue1 + " and ";
            this.CondicaoPersistencia += pkName2 + " = " + pkValue2;

            string strSQLExclusao = this.MontarSqlExclusao();

            return BDFactory.GetAdapter().ExecuteCommand(strSQLExclusao) > 0;
        }

        public bool Excluir(string pkName1, long pkValue1, string pkName2, string pkValue2)
        {
            this.CondicaoPersistencia = pkName1 + " = " + pkValue1 + " and ";
            this.CondicaoPersistencia += pkName2 + " = " + StringSuporte.Plic(pkValue2);

            string strSQLExclusao = this.MontarSqlExclusao();

            return BDFactory.GetAdapter().ExecuteCommand(strSQLExclusao) > 0;
        }

        public bool Excluir(string pkName1, string pkName2, string pkName3, string pkValue1, string pkValue2, string pkValue3)
        {
            this.CondicaoPersistencia = pkName1 + " = " + StringSuporte.Plic(pkValue1) + " and ";
            this.CondicaoPersistencia += pkName2 + " = " + StringSuporte.Plic(pkValue2) + " and ";
            this.CondicaoPersistencia += pkName3 + " = " + StringSuporte.Plic(pkValue3);

            string strSQLExclusao = this.MontarSqlExclusao();

            return BDFactory.GetAdapter().ExecuteCommand(strSQLExclusao) > 0;
        }
        /// <summary>
        /// Lista os itens de acordo com o tipo de atributo passado e colunas adicionadas na persistência
        /// </summary>
        /// <param name="tipoAtributo">
        /// N - Indica se é para buscar os nomes das colunas da persistência.
        /// V - Indica se é para buscar os valores.
        /// </param>
        /// <returns>String com os ítens</returns>
        private string ListarItens(string tipoAtributo)
        {
            string strRetorno = "";
            int i = 0;
            foreach (ItemPersistencia ip in this.ItensPersistencia)
            {
                i++;

                if (tipoAtributo == "N")
                {
                    if (this._autoIncremento)
                    {
                        if (ip.ISPkey)
                        {
                            continue;
                        }
                    }

                    strRetorno += ip.Nome;
                }
                else if (tipoAtributo == "V")
                {
                    if (!ip.ISNull && ip.Valor != null)
                    {
                        if (this._autoIncremento)
                        {
                            if (ip.ISPkey)
                            {
                                continue;
                            }
                        }

                        switch (ip.Valor.GetType().ToString().Trim())
                        { 
                            case "System.String":
                                strRetorno += "'" + ip.Valor.ToString().Replace("'", "''").Trim() + "'";
                                break;
                            case "System.Boolean":
                                if (bool.Parse(ip.Valor.ToString().Trim()))
                                    strRetorno += "1";
                                else
                                    strRetorno += "0";
                                break;
                            case "System.DateTime":
                                string data = FormatarData(Convert.ToDateTime(ip.Valor, CultureInfo.CurrentCulture));
                                strRetorno += "'" + data + "'";
                                break;
                            case "System.Text.StringBuilder":
                                strRetorno += "'" + ip.Valor.ToString().Replace("'", "''") + "'";
                                break;
                            case "System.Decimal":
                                strRetorno += ip.Valor.ToString().Replace(",", ".");
                                break;
                            default:                                 
                                strRetorno += Convert.ToString(ip.Valor, CultureInfo.InvariantCulture);
                                break;

                        }
                    }
                    else
                    {
                        if (ip.Valor != null)
                        {
                            switch (ip.Valor.GetType().ToString())
                            { 
                                case "System.Int32":                                    
                                    if (((int)ip.Valor) > 0)                               
                                        strRetorno += ip.Valor.ToString();
                                    else
                                        strRetorno += "NULL";
                                   break;
                                case "System.DateTime":                                    
                                    if (((DateTime)ip.Valor) != DateTime.MinValue)                              
                                        strRetorno += "'" + FormatarData(Convert.ToDateTime(ip.Valor, CultureInfo.CurrentCulture)) + "'";
                                    else
                                        strRetorno += "NULL";
                                    break;
                                case "System.String":
                                    if (((string)ip.Valor) != string.Empty)
                                        strRetorno += "'" + ip.Valor.ToString().Replace("'", "''") + "'";
                                    else
                                        strRetorno += "NULL";
                                    break;
                                default:
                                    strRetorno += Convert.ToString(ip.Valor, CultureInfo.InvariantCulture);
                                    break;

                            }
                        }
                        else
                        {
                            strRetorno += "NULL";
                        }


                    }
                }
                else if (tipoAtributo == "NV")
                {
                    if (!ip.ISNull)
                    {
                        switch (ip.Valor.GetType().ToString())
                        { 
                            case "System.String":
                                strRetorno += ip.Nome + " = '" + ip.Valor.ToString().Replace("'", "''") + "'";
                                break;
                            case "System.Boolean":
                                if (bool.Parse(ip.Valor.ToString()))
                                    strRetorno += ip.Nome + " = 1";
                                else
                                    strRetorno += ip.Nome + " = 0";
                                break;
                            case "System.DateTime":
                                string data = FormatarData(Convert.ToDateTime(ip.Valor, CultureInfo.CurrentCulture));
                                strRetorno += ip.Nome + " = '" + data + "'";
                                break;
                            case "System.Text.StringBuilder":
                                strRetorno += ip.Nome + " = '" + ip.Valor.ToString().Replace("'", "''") + "'";
                                break;
                            case "System.Decimal":
                                strRetorno += ip.Nome + " = " + ip.Valor.ToString().Replace(",", ".");
                                break;
                            default:
                                strRetorno += ip.Nome + " = " + ip.Valor.ToString();
                                break;

                        }
                    }
                    else
                    {
                        strRetorno += ip.Nome + " = " + "NULL ";
                    }
                }
                else if (tipoAtributo == "U")
                {
                    if (ip.ISPkey)
                        continue;

                    if (!ip.ISNull && ip.Valor != null)
                    {
                        switch (ip.Valor.GetType().ToString())
                        { 
                            case "System.String":
                                strRetorno += ip.Nome + " = '" + ip.Valor.ToString().Replace("'", "''").Trim() + "'";
                                break;
                            case "System.Boolean":
                                if (bool.Parse(ip.Valor.ToString().Trim()))
                                    strRetorno += ip.Nome + " = 1";
                                else
                                    strRetorno += ip.Nome + " = 0";
                                break;
                            case "System.DateTime":
                                string data = FormatarData(Convert.ToDateTime(ip.Valor, CultureInfo.CurrentCulture));
                                strRetorno += ip.Nome + " = '" + data + "'";
                                break;
                            case "System.Text.StringBuilder":
                                strRetorno += ip.Nome + " = '" + ip.Valor.ToString().Replace("'", "''").Trim() + "'";
                                break;
                            case "System.Decimal":
                                strRetorno += ip.Nome + " = " + ip.Valor.ToString().Replace(",", ".").Trim();
                                break;
                            default:
                                strRetorno += ip.Nome + " = " + Convert.ToString(ip.Valor, CultureInfo.InvariantCulture).Trim();
                                break;
                        }
                    }                    
                    else
                    {
                        if (ip.Valor != null)
                        {
                            switch (ip.Valor.GetType().ToString().Trim())
                            { 
                                case "System.Int32":                                    
                                    if (((int)ip.Valor) > 0)
                                        strRetorno += ip.Nome + " = " + ip.Valor.ToString().Trim();
                                    else
                                        strRetorno += ip.Nome + " = NULL ";
                                    break;
                                case "System.DateTime":                                    
                                    if (((DateTime)ip.Valor) != DateTime.MinValue)
                                    {
                                        string data = FormatarData(Convert.ToDateTime(ip.Valor, CultureInfo.CurrentCulture));
                                        strRetorno += ip.Nome + " = " + "'" + data.Trim() + "'";                                
                                    }
                                    else
                                        strRetorno += ip.Nome + " = NULL ";
                                    break;
                                case "System.String":
                                    if (((string)ip.Valor) != string.Empty)
                                        strRetorno += ip.Nome + " = '" + ip.Valor.ToString().Replace("'", "''").Trim() + "'";
                                    else
                                        strRetorno += ip.Nome + " = NULL ";
                                    break;
                                default:
                                    strRetorno += ip.Nome + " = " + Convert.ToString(ip.Valor, CultureInfo.InvariantCulture).Trim();
                                    break;
                            }
                            
                        }
                        else
                        {
                            strRetorno += ip.Nome + " = " + "NULL ";
                        }
                        
                    }
                }
                if (i < QuantidadeItens)
                    strRetorno += ", ";
            }
            // A key skipped as the last item leaves the separator of the item before it.
            return strRetorno.TrimEnd(',', ' ');
        }

        /// <summary>
        /// Formata uma data.
        /// </summary>
        /// <param name="data">Data a ser formatada.</param>
        private string FormatarData(DateTime data)
        {
            CultureInfo Cult = new CultureInfo("en-US");
            return data.ToString("yyyy-MM-dd HH:mm:ss", Cult);           
        }

        /// <summary>
        /// Persiste passando um sql para situações de exceção onde utilizamos 
        /// inner select como parte do insert.
        /// </summary>
        /// <param name="sql">Parte do insert a ser tratada passada como nome da coluna na persistencia.</param>
        /// <returns>Retorna se a persistencia realizou alguma alteração na base de dados.</returns>
        public bool Persistir(string sql)
        {
            var adp = BDFactory.GetAdapter();
            return adp.ExecuteNonQuery(CommandType.Text, sql, this.ItensPersistencia) > 0;
        }

      /// <summary>
		/// Persiste com base no campo chave enviado como parâmetro, caso o valor corresponda a uma chave já inserida atualiza o registro
        /// caso contrário a mesma insere o registro na base de dados.
		/// </summary>
		/// <param name="pkName">Nome da chave primária</param>
		/// <param name="pkValue">Valor da chave primária</param>
        public void Persistir(string pkName, int pkValue)
        {
            if (pkValue > 0)
            {
                this.CondicaoPersistencia = pkName + " = " + pkValue;
                this.AlterarRegistro();
            }
            else
            {
                IncluirRegistro();
            }
        }

		/// <summary>
		/// Persiste com base no campo chave enviado como parâmetro, caso o valor corresponda a uma chave já inserida atualiza o registro
		/// caso contrário a mesma insere o registro na base de dados.
		/// </summary>
		/// <param name="pkName">Nome da chave primária</param>
		/// <param name="pkValue">Valor da chave primária</param>
		public void Persistir(string pkName, long pkValue)
		{
			if (pkValue > 0)
			{
				this.CondicaoPersistencia = pkName + " = " + pkValue;
				this.AlterarRegistro();
			}
			else
			{
				IncluirRegistro();
			}
		}

		/// <summary>
		/// Persiste com base no campo chave enviado como parâmetro, caso o valor corresponda a uma chave já inserida atualiza o registro
		/// caso contrário a mesma insere o registro na base de dados.
		/// </summary>
		/// <param name="pkName">Nome da chave primária</param>
		/// <param name="pkValue">Valor da chave primária</param>
		public void Persistir(string pkName,string pkValue)
		{
			this.CondicaoPersistencia = pkName + " = " + StringSuporte.Plic(pkValue);
			//BASTA VERIFICAR A CONDIçãO se for > 0 existe pelo menos um então atualiza toda a consulta
			if (this.ExisteRegistro() > 0)
			{
				this.AlterarRegistro();
			}
			else
			{
				IncluirRegistro();
			}
		}

		/// <summary>
		/// Persiste com base nos parâmetros passados caso algum deles corresponda a uma chave já inserida atualiza o registro
		/// caso contrário a mesma insere o registro na base de dados.
		/// </summary>
		/// <param name="pkName">Nome da chave primária</param>
		/// <param name="pkValue">Valor da chave primária</param>
		/// <param name="pkName2">Nome da chave primária 2</param>
		/// <param name="pkValue2">Valor da chave primária 2</param>
		public void Persistir(string pkName, string pkValue, string pkName2, string pkValue2)
		{
			this.CondicaoPersistencia = pkName + " = " + StringSuporte.Plic(pkValue) + " and ";
			this.CondicaoPersistencia += pkName2 + " = " + StringSuporte.Plic(pkValue2);
			//BASTA VERIFICAR A CONDIçãO se for > 0 existe pelo menos um então atualiza toda a consulta
			if (this.ExisteRegistro() > 0)
			{
				this.AlterarRegistro();
			}
			else
			{
				IncluirRegistro();
			}
		}

		/// <summary>
        /// Método para verificar se a consulta realmente é um novo registro, caso o mesmo já exista.
        /// Não poderá ser persistido!
		/// </summary>
		/// <param name="pkName">Nome da chave primária</param>
		/// <param name="pkValue">Valor da chave primária</param>
		public bool NovoRegistro(string pkName, string pkValue)
		{
			this.CondicaoPersistencia = pkName + " = " + StringSuporte.Plic(pkValue);
			//BASTA VERIFICAR A CONDIçãO se for > 0 existe pelo menos um então atualiza toda a consulta
			if (this.ExisteRegistro() > 0)
			{
                return false;
			}
            else
            {
                return true;
            }

		}

		public bool NovoRegistro(string pkName, string pkValue, string pkName2, string pkValue2, string pkName3, string pkValue3)
		{
			this.CondicaoPersistencia = pkName + " = " + StringSuporte.Plic(pkValue) + " and ";
			this.CondicaoPersistencia += pkName2 + " = " + StringSuporte.Plic(pkValue2) + " and ";
			this.CondicaoPersistencia += pkName3 + " = " + StringSuporte.Plic(pkValue3);

			if (this.ExisteRegistro() > 0)
			{
                return false;
			}
            else
            {
                return true;
            }
		}

        /// <summary>
        /// Persiste com base nos parâmetros passados caso algum deles corresponda a uma chave já inserida atualiza o registro
        /// caso contrário a mesma insere o registro na base de dados.
        /// </summary>
        /// <param name="pkName">Nome da chave primária</param>
        /// <param name="pkValue">Valor da chave primária</param>
        /// <param name="pkName2">Nome da chave primária 2</param>
        /// <param name="pkValue2">Valor da chave primária 2</param>
        /// <param name="pkName3">Nome da chave primária 3</param>
        /// <param name="pkValue3">Valor da chave primária 3</param>
        public void Persistir(string pkName, int pkValue, string pkName2, int pkValue2, string pkName3, string pkValue3)
        {
            this.CondicaoPersistencia = pkName + " = " + pkValue + " and ";
            this.CondicaoPersistencia += pkName2 + " = " + pkValue2 + " and ";
            this.CondicaoPersistencia += pkName3 + " = " + StringSuporte.Plic(pkValue3);
            //BASTA VERIFICAR A CONDIçãO se for > 0 existe pelo menos um então atualiza toda a consulta
            if (this.ExisteRegistro() > 0)
            {
                this.AlterarRegistro();
            }
            else
            {
                IncluirRegistro();
            }
        }		

        /// <summary>
        /// Persiste com base nos parâmetros passados caso algum deles corresponda a uma chave já inserida atualiza o registro
        /// caso contrário a mesma insere o registro na base de dados.
        /// </summary>
        /// <param name="pkName">Nome da chave primária</param>
        /// <param name="pkValue">Valor da chave primária</param>
        /// <param name="pkName2">Nome da chave primária 2</param>
        /// <param name="pkValue2">Valor da chave primária 2</param>
        public void Persistir(string pkName, string pkValue, string pkName2, int pkValue2)
        {
            this.CondicaoPersistencia = pkName + " = " + StringSuporte.Plic(pkValue) + " and ";
            this.CondicaoPersistencia += pkName2 + " = " + pkValue2;
            //BASTA VERIFICAR A CONDIçãO se for > 0 existe pelo menos um então atualiza toda a consulta
            if (this.ExisteRegistro() > 0)
            {
                this.AlterarRegistro();
            }
            else
            {
                IncluirRegistro();
            }
        }	

        /// <summary>
        /// Persiste com base nos parâmetros passados caso algum deles corresponda a uma chave já inserida atualiza o registro
        /// caso contrário a mesma insere o registro na base de dados.
        /// </summary>
        /// <param name="pkName">Nome da chave primária</param>
        /// <param name="pkValue">Valor da chave primária</param>
        /// <param name="pkName2">Nome da chave primária 2</param>
        /// <param name="pkValue2">Valor da chave primária 2</param>
        public void Persistir(string pkName, int pkValue, string pkName2, int pkValue2)
        {
            this.CondicaoPersistencia = pkName + " = " + pkValue + " and ";
            this.CondicaoPersistencia += pkName2 + " = " + pkValue2;
            //BASTA VERIFICAR A CONDIçãO se for > 0 existe pelo menos um então atualiza toda a consulta
            if (this.ExisteRegistro() > 0)
            {
                this.AlterarRegistro();
            }
            else
            {
                IncluirRegistro();
            }
        }

        /// <summary>
        /// Persiste com base nos parâmetros passados caso algum deles corresponda a uma chave já inserida atualiza o registro
        /// caso contrário a mesma insere o registro na base de dados.
        /// </summary>
        /// <param name="pkName">Nome da chave primária</param>
        /// <param name="pkValue">Valor da chave primária</param>
        /// <param name="pkName2">Nome da chave primária 2</param>
        /// <param name="pkValue2">Valor da chave primária 2</param>
        public void Persistir(string pkName, long pkValue, string pkName2, string pkValue2)
        {
            this.CondicaoPersistencia = pkName + " = " + pkValue + " and ";
            this.CondicaoPersistencia += pkName2 + " = " + StringSuporte.Plic(pkValue2);
            //BASTA VERIFICAR A CONDIçãO se for > 0 existe pelo menos um então atualiza toda a consulta
            if (this.ExisteRegistro() > 0)
            {
                this.AlterarRegistro();
            }
            else
            {
                IncluirRegistro();
            }
        }	

        /// <summary>
        /// Persiste com base nos parâmetros passados caso algum deles corresponda a uma chave já inserida atualiza o registro
        /// caso contrário a mesma insere o registro na base de dados.
        /// </summary>
        /// <param name="pkName">Nome da chave primária</param>
        /// <param name="pkValue">Valor da chave primária</param>
        /// <param name="pkName2">Nome da chave primária 2</param>
        /// <param name="pkValue2">Valor da chave primária 2</param>
        public void Persistir(string pkName, long pkValue, string pkName2, int pkValue2)
        {
            this.CondicaoPersistencia = pkName + " = " + pkValue + " and ";
            this.CondicaoPersistencia += pkName2 + " = " + pkValue2;
            //BASTA VERIFICAR A CONDIçãO se for > 0 existe pelo menos um então atualiza toda a consulta
            if (this.ExisteRegistro() > 0)
            {
                this.AlterarRegistro();
            }
            else
            {
                IncluirRegistro();
            }
        }

   }

}
