// Exemplo da parte 002: faz só a parte do programa hospedeiro. Grava a configuração que o instalador
// grava (num registro próprio, MONO_REGISTRY_PATH), cria a base do esquema que acompanha a parte, inclui
// o usuário, recebe os laudos do serviço (o substituto de stubs/frontend, já no ar em 127.0.0.1:8089),
// lista a pasta de entrada e exporta os laudos recebidos para PDF.
// Uso: xvfb-run -a env MONO_IOMAP=all LANG=pt_BR.UTF-8 mono CoreExample.exe
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Captura.Core;
using Captura.Core.BD;
using Captura.Core.Dominio;
using Captura.Core.Services;
using Microsoft.Win32;

namespace CoreExample
{
    public static class Programa
    {
        // Chave que a parte lê (Configuracoes); "Configuracao" fica abaixo dela.
        const string ChaveApp = @"SOFTWARE\SeldeTia\Captura SeldeTia";

        [STAThread]
        public static void Main()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            Console.OutputEncoding = new UTF8Encoding(false);
            string pasta = Path.Combine(Path.GetTempPath(), "core-exemplo-" + DateTime.Now.ToString("yyyyMMdd-HHmmss"));
            string pastaApp = Directory.CreateDirectory(Path.Combine(pasta, "app")).FullName;
            string pastaBD = Directory.CreateDirectory(Path.Combine(pasta, "bd")).FullName;
            string pastaPdf = Directory.CreateDirectory(Path.Combine(pasta, "pdf")).FullName;

            // O Mono lê MONO_REGISTRY_PATH no primeiro acesso ao registro.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(pasta, "registro"));
            using (RegistryKey app = Registry.LocalMachine.CreateSubKey(ChaveApp))
            {
                app.SetValue("Caminho Inst", pastaApp);
                app.SetValue("InstanciaSql", "");
            }
            using (RegistryKey cfg = Registry.LocalMachine.CreateSubKey(ChaveApp + @"\Configuracao"))
            {
                cfg.SetValue("Tipo DB", "SQLITE");
                cfg.SetValue("Caminho DB", pastaBD);
                cfg.SetValue("Login Mode", "WINDOWS");
                cfg.SetValue("Tipo Instalacao", "I");
            }
            Console.WriteLine("Registro gravado em " + Path.Combine(pasta, "registro"));

            BDFactory.GetAdapter().ExecuteCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BD", "Esquema.sql")));
            Console.WriteLine("Base criada: " + Configuracoes.StringDeConexao);

            // Usuário e senha cadastrados no substituto do serviço (stubs/frontend/dados/usuarios.txt).
            CommandHandler core = new CommandHandler();
            Usuario usuario = new Usuario("medico1", "senha123", "Ana Lima", "F", "ana@exemplo.com", "Campinas", "SP", "N", "B", "S",
                "F", "Ana", "1933334444", "M", 1, DateTime.MinValue, "N", "-");
            core.Run(new IncluirNovoUsuario(usuario));
            Console.WriteLine("Usuário incluído: " + usuario.Login + " (pastas 1 e 2)");

            // Uma mensagem da parte (MessageBox) é fechada e escrita, para o exemplo não parar nela.
            System.Windows.Forms.Timer fechaMensagens = new System.Windows.Forms.Timer { Interval = 300 };
            fechaMensagens.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    Console.WriteLine("Mensagem fechada: " + f.Text);
                    f.BeginInvoke(new MethodInvoker(f.Close));
                }
            };
            fechaMensagens.Start();

            Label status = new Label();
            ProgressBar progresso = new ProgressBar();
            BuscarLaudos buscar = new BuscarLaudos(true, usuario.Login, usuario.Senha, "01/03/2024", "30/04/2024", "LAUDOS", "3.2.0", 7);
            buscar.LabelStatus = status;
            buscar.ProgressStatus = progresso;
            core.Run(buscar);
            Console.WriteLine("Recebimento: " + status.Text + " (" + progresso.Value + " laudos; log na pasta " + Path.Combine(pastaApp, "logs") + ")");

            ObterListaDeDocumentos lista = new ObterListaDeDocumentos(usuario.Login, usuario.Pasta_entrada, false);
            core.Run(lista);
            ListView documentos = new ListView();
            documentos.Columns.Add("CLIENTE", "Cliente");
            documentos.Columns.Add("DOCUMENTO", "Documento");
            Console.WriteLine("Pasta de entrada:");
            foreach (Docs doc in lista.ListaObtida)
            {
                Console.WriteLine("  " + doc.Cliente + " " + doc.Documento + " " + doc.Servico + " " + doc.Data_inclusao + " " + doc.Titulo);
                ListViewItem item = new ListViewItem(doc.Documento);
                item.SubItems.Add(new ListViewItem.ListViewSubItem(item, doc.Cliente) { Name = "CLIENTE" });
                item.SubItems.Add(new ListViewItem.ListViewSubItem(item, doc.Documento) { Name = "DOCUMENTO" });
                documentos.Items.Add(item);
            }
            documentos.CreateControl();
            foreach (ListViewItem item in documentos.Items)
                item.Selected = true;

            ConverteLaudos converte = new ConverteLaudos(usuario, pastaPdf, "CDT", documentos.SelectedItems, Configuracoes.PegaCaminhoImagens(),
                Configuracoes.PegaCaminhoApp());
            converte.LabelStatus = status;
            converte.ProgressStatus = progresso;
            core.Run(converte);
            fechaMensagens.Stop();
            Console.WriteLine("PDFs exportados para " + pastaPdf + ":");
            foreach (string arquivo in Directory.GetFiles(pastaPdf))
                Console.WriteLine("  " + Path.GetFileName(arquivo) + " (" + new FileInfo(arquivo).Length + " bytes)");
        }
    }
}
