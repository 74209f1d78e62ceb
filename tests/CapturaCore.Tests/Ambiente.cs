// Ambiente comum dos testes da parte 002 (ligado também por outros projetos de teste):
// registro do Mono numa pasta temporária, valores gravados como o instalador os grava,
// base SQLite nova criada do esquema que acompanha a parte (BD/Esquema.sql) e cultura pt-BR.
using System;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;

// O registro e a base são do processo todo: os testes não correm em paralelo.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Captura.Core.Tests
{
    public static class Ambiente
    {
        public const string ChaveApp = @"SOFTWARE\SeldeTia\Captura SeldeTia";
        public const string ChaveConfiguracao = ChaveApp + @"\Configuracao";
        public const string ChaveDataAccess = @"SOFTWARE\Microsoft\DataAccess";

        /// <summary>Pasta temporária do processo; PastaApp e PastaBD são "Caminho Inst" e "Caminho DB".</summary>
        public static readonly string Pasta = Path.Combine(Path.GetTempPath(), "core-testes-" + Guid.NewGuid().ToString("N"));
        public static readonly string PastaApp = Path.Combine(Pasta, "app");
        public static readonly string PastaBD = Path.Combine(Pasta, "bd");
        public static string ArquivoBD { get { return Path.Combine(PastaBD, "SLCaptura.sqlite"); } }

        static Ambiente()
        {
            Directory.CreateDirectory(PastaApp);
            Directory.CreateDirectory(PastaBD);
            // O Mono lê MONO_REGISTRY_PATH uma só vez, no primeiro acesso ao registro do processo.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Pasta, "registro"));
        }

        /// <summary>
        /// Chamado no construtor de cada classe de teste: cultura pt-BR, registro como o instalador
        /// o deixa (SQLite) e base SQLite nova.
        /// </summary>
        public static void Preparar()
        {
            CultureInfo.DefaultThreadCurrentCulture = Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            Instalar();
            NovaBase();
        }

        public static void Instalar()
        {
            Registry.LocalMachine.DeleteSubKeyTree(ChaveApp, false);
            using (RegistryKey app = Registry.LocalMachine.CreateSubKey(ChaveApp))
            {
                app.SetValue("Caminho Inst", PastaApp);
                app.SetValue("InstanciaSql", "");
            }
            using (RegistryKey cfg = Registry.LocalMachine.CreateSubKey(ChaveConfiguracao))
            {
                cfg.SetValue("Tipo DB", "SQLITE");
                cfg.SetValue("Caminho DB", PastaBD);
                cfg.SetValue("Login Mode", "WINDOWS");
                cfg.SetValue("Tipo Instalacao", "U");
            }
            using (RegistryKey da = Registry.LocalMachine.CreateSubKey(ChaveDataAccess))
            {
                da.SetValue("Version", "2.81.1117.0");
            }
        }

        /// <summary>Grava (ou, com null, apaga) um valor da chave de configuração.</summary>
        public static void Configurar(string nome, string valor)
        {
            using (RegistryKey cfg = Registry.LocalMachine.CreateSubKey(ChaveConfiguracao))
            {
                if (valor == null)
                    cfg.DeleteValue(nome, false);
                else
                    cfg.SetValue(nome, valor);
            }
        }

        public static void NovaBase()
        {
            File.Delete(ArquivoBD);
            string esquema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BD", "Esquema.sql"));
            using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + ArquivoBD + ";Version=3;"))
            {
                conn.Open();
                new SQLiteCommand(esquema, conn).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Executa a ação fechando cada MessageBox (ou outro formulário) que ela abrir; devolve
        /// "título: texto" de cada um (o texto é um campo interno da MessageBox do Mono).
        /// </summary>
        public static System.Collections.Generic.List<string> FecharMensagens(Action acao)
        {
            System.Reflection.FieldInfo texto = typeof(MessageBox).GetNestedType("MessageBoxForm", System.Reflection.BindingFlags.NonPublic)
                .GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            System.Collections.Generic.List<Form> fechados = new System.Collections.Generic.List<Form>();
            System.Collections.Generic.List<string> mensagens = new System.Collections.Generic.List<string>();
            using (new System.Threading.Timer(delegate
            {
                lock (fechados)
                {
                    try
                    {
                        foreach (Form f in Application.OpenForms)
                        {
                            if (!fechados.Contains(f) && f.IsHandleCreated)
                            {
                                fechados.Add(f);
                                mensagens.Add(f.Text + ": " + texto.GetValue(f));
                                f.BeginInvoke(new MethodInvoker(f.Close));
                            }
                        }
                    }
                    catch (InvalidOperationException) { } // a lista mudou: tenta no próximo tique
                }
            }, null, 300, 300))
            {
                acao();
            }
            lock (fechados) { return mensagens; }
        }
    }
}
