/*
 * Reads the installation's settings from values under HKEY_LOCAL_MACHINE and turns them into a
 * database connection string, folder paths and a Data Access version check, plus a lookup of the
 * default printer. StringDeConexao goes through ObterConfiguracao, which asks PegaTipoDB,
 * PegaTipoAutenticacao and PegaInstanciaSql to choose between a SQLite file in the database folder
 * and a SQL Server on the local machine. The class keeps no state: each call reopens the registry
 * key, so changes show up on the next call. A missing key or value mostly surfaces as a
 * NullReferenceException, which the path and connection methods turn into
 * ConfigurationErrorsException with a Portuguese message.
 */
namespace Captura.Core
{
    using Microsoft.Win32;
    using System;
    using System.Configuration;
    using System.Data;
    using System.Security.Cryptography;
    using System.Windows.Forms;
    using Captura.Core;

    public class Configuracoes
    {
        // Constantes
        private const string CONFIGURATION_NOT_FOUND_MESSAGE = "Chave de configuração [{0}] não encontrada.";
        private const string CONFIGURATION_INCORRECT_VERSION = "Versão do Microsoft Data Access incorreta. Entre no site de SeldeTia e faça download do arquivo de instalação.";
        private const string CONFIGURATION_NOT_FOUND_MDAC = "Microsoft Data Access não instalado. Entre no site de SeldeTia e faça download do arquivo de instalação.";

        // Métodos
        public Configuracoes()
        {
        }

        // Propriedades
        public static string StringDeConexao
        {
            get
            {
                // A null default means a missing registry entry ends in
                // ConfigurationErrorsException rather than a fallback value.
                return Configuracoes.ObterConfiguracao("stringConexao", null);
            }
        }

        public static string TipoDeBaseDados
        {
            get
            {
                // Reads the registry on every access, and ObterConfiguracao reads it up to twice
                // per call.
                return Configuracoes.PegaTipoDB();
            }
        }

        //Métodos estáticos
        public static string PegaTipoDB()
        {       
            // Returns null when the value is missing; a missing key leaves registry null, and the
            // read then throws NullReferenceException, which is not caught here.
            string key = @"SOFTWARE\SeldeTia\Captura SeldeTia\Configuracao";            
            using (RegistryKey registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(key))
                return (string)registry.GetValue("Tipo DB");            
        }

        public static string PegaTipoAutenticacao()
        {
            string key = @"SOFTWARE\SeldeTia\Captura SeldeTia\Configuracao";            
            RegistryKey registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(key);

            // pega o tipo de autenticacao. Se não tiver a chave 
            // devidamente declarada, retorna windows
            using (registry)
            {
                // A missing key leaves registry null, so the read throws inside the try and the
                // catch also falls back to "WINDOWS".
                try
                {
                    // Any value other than "WINDOWS" makes ObterConfiguracao use a SQL Server
                    // login instead of integrated security.
                    key = (string)registry.GetValue("Login Mode");
                    if (key == null)
                    {
                        key = "WINDOWS";
                    }
                }
                catch
                {
                    key = "WINDOWS";
                
                }
            }

            return key;
            

        }

        public static string PegaInstanciaSql()
        {
            string resposta = "";
            string key = @"SOFTWARE\SeldeTia\Captura SeldeTia";            

            using (RegistryKey registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(key))
                resposta = (string)registry.GetValue("InstanciaSql");            

            // An instance name such as "SQLEXPRESS" becomes "\SQLEXPRESS", so the caller gets
            // "MACHINE\SQLEXPRESS"; an empty value keeps the default instance. A missing value
            // leaves resposta null, and the NullReferenceException goes up to the caller.
            if (resposta.Length > 0)
            {
                resposta = "\\" + resposta;
            }

            return resposta;
        }

        /// <summary>
        /// The key argument only appears in error messages; the string itself is built from
        /// registry values. defaultValue is returned only when a NullReferenceException occurs,
        /// such as for a missing registry key.
        /// </summary>
        private static string ObterConfiguracao(string key, string defaultValue)
        {
            string _return = "";

            try
            {
                // Any type other than "SQLITE" or "MSSQL", including null, leaves the result as
                // the empty string.
                if (TipoDeBaseDados == "SQLITE")
                {                 
                    // PegaCaminhoDB ends in a backslash, so the file name is appended directly,
                    // e.g. "C:\Dados\" gives "Data Source=C:\Dados\SLCaptura.sqlite;Version=3;".
                    _return = "Data Source=" + PegaCaminhoDB() + @"SLCaptura.sqlite;Version=3;";
                }
                else if (TipoDeBaseDados == "MSSQL")
                {

                    if (PegaTipoAutenticacao() == "WINDOWS")
                    {
                        // The server is always the local machine name, followed by the instance
                        // name when one is set.
                        _return = "Data Source=" + System.Environment.MachineName + PegaInstanciaSql() + ";Database=captura;Trusted_Connection=True";
                    }
                    else
                    {
                        _return = "Data Source=" + System.Environment.MachineName + PegaInstanciaSql() + ";Database=captura;User ID=sa;Password=YOUR_PASSWORD_HERE";
                    }

                }
            }
            
            catch (ConfigurationException)
            {
                // A ConfigurationErrorsException from PegaCaminhoDB is a ConfigurationException,
                // so it is caught here and replaced with the message for the requested key.
                throw new ConfigurationErrorsException(String.Format(CONFIGURATION_NOT_FOUND_MESSAGE, key));
            }
            catch (NullReferenceException)
            {
                if (defaultValue != null) {
                    return defaultValue;
                } else {
                    throw new ConfigurationErrorsException(String.Format(CONFIGURATION_NOT_FOUND_MESSAGE, key));
                }
                
            }
            return _return;
        }

        public static string PegaCaminhoImagens()
        {

            try
            {
                string ret = "";

                // Installation type "U" keeps images in the database folder; any other value,
                // including null, uses the application folder.
                if (PegaInstalacao() == "U")
                {
                    ret = PegaCaminhoDB();
                }
                else
                {
                    ret = PegaCaminhoApp();                     
                }

                if (!ret.EndsWith("\\"))
                {
                    ret += "\\";
                }

                return ret;
            }
            catch (ConfigurationException)
            {
                // Errors from PegaCaminhoDB or PegaCaminhoApp arrive as
                // ConfigurationErrorsException, a subclass of ConfigurationException, and are
                // rethrown with this message.
                throw new ConfigurationErrorsException(String.Format(CONFIGURATION_NOT_FOUND_MESSAGE, "Caminho Instalação"));

            }
            catch (NullReferenceException)
            {
                // A missing registry key in PegaInstalacao throws NullReferenceException, which
                // ends here.
                throw new ConfigurationErrorsException(String.Format(CONFIGURATION_NOT_FOUND_MESSAGE, "Caminho Instalação"));


            }
        }

        public static string PegaCaminhoApp()
        {

            try
            {
                string ret = "";
                string key = @"SOFTWARE\SeldeTia\Captura SeldeTia";
                using (RegistryKey registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(key))
                    ret = (string)registry.GetValue("Caminho Inst");                
                                
                // A missing "Caminho Inst" value leaves ret null, so EndsWith throws
                // NullReferenceException, which is turned into ConfigurationErrorsException below.
                if (!ret.EndsWith("\\"))
                {
                    ret += "\\";
                }

                return ret;
            }
            catch (ConfigurationException)
            {
                throw new ConfigurationErrorsException(String.Format(CONFIGURATION_NOT_FOUND_MESSAGE, "Caminho Instalação"));

            }
            catch (NullReferenceException)
            {
                throw new ConfigurationErrorsException(String.Format(CONFIGURATION_NOT_FOUND_MESSAGE, "Caminho Instalação"));


            }
        }

        public static string PegaInstalacao()
        {

            string key = @"SOFTWARE\SeldeTia\Captura SeldeTia\Configuracao";
            using (RegistryKey registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(key))
                return (string)registry.GetValue("Tipo Instalacao");
        
        }

                public static string PegaCaminhoDB()
        {

            try
            {
                string ret = "";
                string key = @"SOFTWARE\SeldeTia\Captura SeldeTia\Configuracao";
                using (RegistryKey registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(key))
                    ret = (string)registry.GetValue("Caminho DB");

                // A missing "Caminho DB" value leaves ret null and ends in the
                // NullReferenceException handler below.
                if (!ret.EndsWith("\\"))
                {
                    ret += "\\";
                }

                return ret;
            }
            catch (ConfigurationException)
            {
                throw new ConfigurationErrorsException(String.Format(CONFIGURATION_NOT_FOUND_MESSAGE, "Caminho Instalação"));

            }
            catch (NullReferenceException)
            {
                throw new ConfigurationErrorsException(String.Format(CONFIGURATION_NOT_FOUND_MESSAGE, "Caminho Instalação"));


            }
        }

        public static bool PegaVersaoDataAccess()
        {

            try
            {
                // Verificando a versão do MDAC (Microsoft Data Access)
                string key = @"SOFTWARE\Microsoft\DataAccess";
                // Only the first four characters of Version are read, without the dot ("2.81" gives
                // 281), so the culture plays no part. A shorter string throws
                // ArgumentOutOfRangeException, which is not caught here.
                string versao;
                using (RegistryKey registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(key))
                    versao = (string)registry.GetValue("Version");
                // Example: "2.53" gives 253, below 260, so the incorrect-version error is thrown;
                // "2.81" gives 281 and the method returns true.
                if (Convert.ToDouble(versao.Substring(0, 4).Replace(".", "")) < 260d)
                {
                    throw new ConfigurationErrorsException(String.Format(CONFIGURATION_INCORRECT_VERSION, "Microsoft\\DataAcess"));
                }
                else
                {
                    return true;
                }
            }
            catch (ConfigurationErrorsException)
            {
                // Rethrowing here stops the broader ConfigurationException handler from catching
                // the incorrect-version error and replacing it with the not-installed message.
                throw;
            }
            catch (ConfigurationException)
            {
                throw new ConfigurationErrorsException(String.Format(CONFIGURATION_NOT_FOUND_MDAC, "Microsoft\\DataAcess"));

            }
            catch (NullReferenceException)
            {
                // A missing DataAccess key or Version value ends here as the not-installed error.
                throw new ConfigurationErrorsException(String.Format(CONFIGURATION_NOT_FOUND_MDAC, "Microsoft\\DataAcess"));

            }

        }

        public static string GetDefaultPrinterName()
        {
            string _defaultPrinter = "";
            try
            {
                // Each installed printer name is loaded into a fresh PrinterSettings so
                // IsDefaultPrinter can be checked; the first default found ends the loop.
                foreach (string printerName in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
                {
                    System.Drawing.Printing.PrinterSettings settings = new System.Drawing.Printing.PrinterSettings();
                    settings.PrinterName = printerName;
                    if (settings.IsDefaultPrinter)
                    {
                        _defaultPrinter = settings.PrinterName;
                        break;
                    }
                }

                // Returns the empty string when no printer is marked as default.
                return _defaultPrinter;

            }
            catch (Exception ex)
            {
                // Failures are shown in a message box, so this method needs a UI context; callers
                // still get the empty string.
                MessageBox.Show(ex.Message, "Print Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return "";
            }
        }



    }




}
