/*
 * Checks that Configuracoes reads the values Ambiente.Instalar writes to the registry. It covers
 * the database type and connection string, the app and image paths, the data access version check,
 * the SQL Server string for each login mode, and the exceptions raised when keys or the whole
 * configuration key are missing.
 */
using System;
using System.Configuration;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace Captura.Core.Tests
{
    public class ConfiguracoesTests : Cenario
    {
        [Fact]
        public void LeConfiguracaoGravadaPeloInstalador()
        {
            Assert.Equal("SQLITE", Configuracoes.TipoDeBaseDados);
            // The SQLite path joins Caminho DB and the file name with a backslash on every
            // platform.
            Assert.Equal("Data Source=" + Ambiente.PastaBD + "\\" + Path.GetFileName(Ambiente.ArquivoBD) + ";Version=3;", Configuracoes.StringDeConexao);
            Assert.Equal(Ambiente.PastaApp + "\\", Configuracoes.PegaCaminhoApp());
            // With Tipo Instalacao "U" images live in the database folder; switching to "M" moves
            // them to the app folder.
            Assert.Equal(Ambiente.PastaBD + "\\", Configuracoes.PegaCaminhoImagens());
            Ambiente.Configurar("Tipo Instalacao", "M");
            Assert.Equal(Ambiente.PastaApp + "\\", Configuracoes.PegaCaminhoImagens());
            // The installed 2.81.1117.0 passes, while 2.50.4403.12 is refused in
            // RecusaMdacAntigoOuAusente.
            Assert.True(Configuracoes.PegaVersaoDataAccess());
            // A versão não depende do separador decimal da cultura.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            Assert.True(Configuracoes.PegaVersaoDataAccess());
            // Sem impressora instalada nesta máquina, o nome padrão fica vazio.
            Assert.Equal("", Configuracoes.GetDefaultPrinterName());
        }

        [Theory]
        [InlineData("WINDOWS", "", "Data Source={0};Database=captura;Trusted_Connection=True")]
        [InlineData(null, "", "Data Source={0};Database=captura;Trusted_Connection=True")]
        [InlineData("SQL", "SQLEXPRESS", "Data Source={0}\\SQLEXPRESS;Database=captura;User ID=sa;Password=YOUR_PASSWORD_HERE")]
        public void MontaStringDoSqlServerConformeOModoDeLogin(string modo, string instancia, string esperada)
        {
            Ambiente.Configurar("Tipo DB", "MSSQL");
            Ambiente.Configurar("Login Mode", modo);
            using (RegistryKey app = Registry.LocalMachine.CreateSubKey(Ambiente.ChaveApp))
            {
                app.SetValue("InstanciaSql", instancia);
            }
            Assert.Equal(string.Format(esperada, Environment.MachineName), Configuracoes.StringDeConexao);
        }

        [Fact]
        public void ChaveAusenteDaConfigurationErrorsException()
        {
            // With Caminho DB gone the connection string cannot be built. With the whole
            // Configuracao key gone it still throws, while the authentication type falls back to
            // WINDOWS.
            Ambiente.Configurar("Caminho DB", null);
            ConfigurationErrorsException erro = Assert.Throws<ConfigurationErrorsException>(() => Configuracoes.StringDeConexao);
            Assert.Equal("Chave de configuração [stringConexao] não encontrada.", erro.Message);
            Registry.LocalMachine.DeleteSubKeyTree(Ambiente.ChaveConfiguracao);
            Assert.Throws<ConfigurationErrorsException>(() => Configuracoes.StringDeConexao);
            Assert.Equal("WINDOWS", Configuracoes.PegaTipoAutenticacao());
        }

        [Theory]
        [InlineData("2.50.4403.12", "Versão do Microsoft Data Access incorreta.")]
        [InlineData(null, "Microsoft Data Access não instalado.")]
        public void RecusaMdacAntigoOuAusente(string versao, string mensagem)
        {
            // This overload throws when the key is absent; Preparar has just created it.
            Registry.LocalMachine.DeleteSubKeyTree(Ambiente.ChaveDataAccess);
            if (versao != null)
            {
                using (RegistryKey da = Registry.LocalMachine.CreateSubKey(Ambiente.ChaveDataAccess))
                {
                    da.SetValue("Version", versao);
                }
            }
            ConfigurationErrorsException erro = Assert.Throws<ConfigurationErrorsException>(() => Configuracoes.PegaVersaoDataAccess());
            // StartsWith, because the message can continue past the checked text.
            Assert.StartsWith(mensagem, erro.Message);
        }
    }
}
