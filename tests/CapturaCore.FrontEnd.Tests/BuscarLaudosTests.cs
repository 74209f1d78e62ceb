/*
 * Runs BuscarLaudos against a separate front-end host process and checks what it leaves behind.
 * xUnit starts the host once per class, through IClassFixture, and stops it after the last test.
 * The constructor runs before every test, so each test begins with a new registry and base, an
 * empty app folder and only the local user LOGIN. Buscar runs the command over a March 2024 period
 * and collects any message boxes. The tests then check four things: the documents in the local
 * base, the files copied from the host's dados folder, the per-client image records, and the log,
 * progress bar and status label.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Captura.Core.Dominio;
using Captura.Core.Services;
using Captura.Core.Tests;
using Xunit;

namespace Captura.Core.FrontEnd.Tests
{
    /// <summary>
    /// Roda o substituto do serviço web (stubs/frontend, compilado com estes testes) na porta 8089,
    /// a da URL padrão do cliente, sobre os dados de exemplo que o acompanham.
    /// </summary>
    public sealed class ServidorFrontEnd : IDisposable
    {
        /// <summary>
        /// The "dados" folder next to the host executable; the tests compare the received laudos
        /// and client files against it byte for byte.
        /// </summary>
        public readonly string Dados;
        private readonly Process _processo;

        public ServidorFrontEnd()
        {
            // The host path comes from an assembly metadata attribute keyed "FrontEndHost"; First
            // throws if the test assembly lacks it.
            string exe = typeof(ServidorFrontEnd).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "FrontEndHost").Value;
            Dados = Path.Combine(Path.GetDirectoryName(exe), "dados");
            // The host runs under mono with the port as its only argument, and its output is
            // redirected so the next line can block on it.
            _processo = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" 8089") { UseShellExecute = false, RedirectStandardOutput = true });
            // O servidor escreve a primeira linha quando já escuta.
            Assert.NotNull(_processo.StandardOutput.ReadLine());
        }

        /// <summary>
        /// Kill is followed by WaitForExit, so the host process has ended before the fixture is
        /// gone.
        /// </summary>
        public void Dispose()
        {
            _processo.Kill();
            _processo.WaitForExit();
        }
    }

    public class BuscarLaudosTests : IClassFixture<ServidorFrontEnd>
    {
        private const string LOGIN = "medico1";
        private readonly ServidorFrontEnd _servidor;
        private readonly CommandHandler _core = new CommandHandler();

        /// <summary>
        /// Deleting PastaApp also removes the logs folder, which the test without a local user
        /// relies on to show that nothing was logged.
        /// </summary>
        public BuscarLaudosTests(ServidorFrontEnd servidor)
        {
            _servidor = servidor;
            Ambiente.Preparar();
            if (Directory.Exists(Ambiente.PastaApp))
                Directory.Delete(Ambiente.PastaApp, true);
            Directory.CreateDirectory(Ambiente.PastaApp);
            Usuario usuario = new Usuario(LOGIN, "senha123", "Ana Lima", "F", "ana@exemplo.com", "Campinas", "SP", "N", "B", "S", "F", "Ana", "1933334444", "M", 1, DateTime.MinValue, "N", "-");
            _core.Run(new IncluirNovoUsuario(usuario));
        }

        /// <summary>Roda o comando como um chamador o faz, fechando e devolvendo "título: texto" de cada MessageBox que ele mostrar.</summary>
        private List<string> Rodar(Command comando)
        {
            return Ambiente.FecharMensagens(() => _core.Run(comando));
        }

        private List<string> Buscar(string senha, Label status, ProgressBar progresso)
        {
            // The period is given as dd/MM/yyyy text, read under the pt-BR culture that
            // Ambiente.Preparar sets.
            BuscarLaudos buscar = new BuscarLaudos(true, LOGIN, senha, "01/03/2024", "31/03/2024", "LAUDOS", "3.2.0", 7);
            buscar.LabelStatus = status;
            buscar.ProgressStatus = progresso;
            return Rodar(buscar);
        }

        private List<Docs> Documentos()
        {
            ObterListaDeDocumentos lista = new ObterListaDeDocumentos(LOGIN, 1, false);
            _core.Run(lista);
            // Ordering by document number keeps the indexes used in the assertions stable: 1001,
            // 1002, 2001, 2002.
            return lista.ListaObtida.OrderBy(d => d.Documento).ToList();
        }

        private string Log()
        {
            // File.ReadAllText throws if the command never created the log.
            return File.ReadAllText(Path.Combine(Ambiente.PastaApp, "logs", "Captura.log"));
        }

        [Fact]
        public void BuscarLaudos_RecebeLaudosDeDoisClientes()
        {
            Label status = new Label();
            ProgressBar progresso = new ProgressBar();

            // An empty list means the whole run showed no MessageBox.
            Assert.Empty(Buscar("senha123", status, progresso));

            // O laudo do outro usuário e o fora do período não são recebidos.
            List<Docs> docs = Documentos();
            Assert.Equal(new[] { "1001", "1002", "2001", "2002" }, docs.Select(d => d.Documento));
            Assert.Equal(new[] { "RE", "RT", "RP", "RE" }, docs.Select(d => d.Servico));
            Assert.All(docs, d => Assert.Equal("N", d.Situacao));
            // docs[0] is 1001, whose stored content is the host's laudos/1.txt unchanged.
            Assert.Equal(File.ReadAllText(Path.Combine(_servidor.Dados, "laudos", "1.txt")), docs[0].Conteudo);
            // docs[2] is 2001, the RP laudo: its text is an empty TEXTO element, and its body
            // arrives as the PDF checked below.
            Assert.Equal("<TEXTO></TEXTO>", docs[2].Conteudo);
            Assert.Equal(new DateTime(2024, 3, 8, 11, 0, 0), docs[2].Data_inclusao);

            // Each row pairs a path under the host's clientes folder with the local path under
            // PastaApp. LABB's imagens_RP files land in the ordinary imagens folders, and the RP
            // PDF lands in RP/client/document.pdf.
            string[,] arquivos = {
                { "LABA/imagens/logos/LABA.gif", "imagens/logos/LABA.gif" },
                { "LABA/imagens/fundos/LABA-fundo.gif", "imagens/fundos/LABA-fundo.gif" },
                { "LABA/imagens/rodape/LABA-rodape.gif", "imagens/rodape/LABA-rodape.gif" },
                { "LABA/ass/crm1234.gif", "ass/crm1234.gif" },
                { "LABB/imagens/logos/LABB.jpg", "imagens/logos/LABB.jpg" },
                { "LABB/ass/crm5678.gif", "ass/crm5678.gif" },
                { "LABB/imagens_RP/logos/LABB.gif", "imagens/logos/LABB.gif" },
                { "LABB/imagens_RP/rodape/LABB-rodape.gif", "imagens/rodape/LABB-rodape.gif" },
                { "LABB/RP/2001.pdf", "RP/LABB/2001.pdf" } };
            // Byte-for-byte comparison, so any conversion or truncation of a received file fails
            // here.
            for (int i = 0; i < arquivos.GetLength(0); i++)
                Assert.Equal(File.ReadAllBytes(Path.Combine(_servidor.Dados, "clientes", arquivos[i, 0])),
                             File.ReadAllBytes(Path.Combine(Ambiente.PastaApp, arquivos[i, 1])));

            ObterUsuCli usucli = new ObterUsuCli(LOGIN, "LABA");
            _core.Run(usucli);
            Assert.Equal(new[] { "LABA.gif", "E", "LABA-rodape.gif", "C", "LABA-fundo.gif" },
                         new[] { usucli.UsuCli.Nome_Logo, usucli.UsuCli.Pos_Logo, usucli.UsuCli.Nome_Rodape, usucli.UsuCli.Pos_Rodape, usucli.UsuCli.Nome_Fundo });
            usucli = new ObterUsuCli(LOGIN, "LABB");
            _core.Run(usucli);
            Assert.Equal(new[] { "LABB.jpg", "D", "LABB-rodape.png", "E" },
                         new[] { usucli.UsuCli.Nome_Logo, usucli.UsuCli.Pos_Logo, usucli.UsuCli.Nome_Rodape, usucli.UsuCli.Pos_Rodape });
            ObterCliente cliente = new ObterCliente("LABB");
            _core.Run(cliente);
            Assert.Equal("LABB", cliente.Clientes.Cliente);

            ObterUsuario usuario = new ObterUsuario(LOGIN);
            _core.Run(usuario);
            // The last-connection date becomes the period's end, 31/03/2024 at midnight.
            Assert.Equal(new DateTime(2024, 3, 31), usuario.Usuario.Data_Ultima_Conexao);
            Assert.Contains("Total de laudos recebidos: 4", Log());
            // The progress bar ends at 4, the number of laudos received.
            Assert.Equal(4, progresso.Value);
            Assert.Equal("Concluído!", status.Text);
        }

        [Fact]
        public void BuscarLaudos_MesmoPeriodoDeNovo_NaoTrazNadaNovo()
        {
            // The first run stores the four laudos; the second run over the same period must find
            // nothing, and the count stays 4, so nothing is duplicated.
            Buscar("senha123", new Label(), new ProgressBar());

            Assert.Empty(Buscar("senha123", new Label(), new ProgressBar()));

            Assert.Contains("Nenhum laudo a ser recuperado foi encontrado.", Log());
            Assert.Equal(4, Documentos().Count);
        }

        [Fact]
        public void BuscarLaudos_SenhaErrada_TerminaComErroDeAutenticacaoNoLog()
        {
            Label status = new Label();

            // A wrong password shows no MessageBox: the error goes only to the log, no document is
            // stored and the status never reaches "Concluído!".
            Assert.Empty(Buscar("errada1", status, new ProgressBar()));

            Assert.Contains("Ocorreu um erro durante a autenticação dos dados: Usuário ou senha inválidos.", Log());
            Assert.Empty(Documentos());
            Assert.NotEqual("Concluído!", status.Text);
        }

        [Fact]
        public void BuscarLaudos_LoginSemUsuarioLocal_TerminaSemMensagemNemLog()
        {
            // With no local user the command returns without a message and without creating
            // Captura.log.
            Assert.Empty(Rodar(new BuscarLaudos(true, "medico9", "senha123", "01/03/2024", "31/03/2024", "LAUDOS", "3.2.0", 7)));

            Assert.False(File.Exists(Path.Combine(Ambiente.PastaApp, "logs", "Captura.log")));
        }

        [Theory]
        [InlineData("3.2.0", "Verificar versão: Não há atualizações")]
        [InlineData("3.1.9", "Atualização: Já está disponível uma nova versão")]
        public void VerificaAtualizacao_ComparaAVersaoDoServidor(string versao, string esperado)
        {
            // The host reports a version that 3.2.0 matches and 3.1.9 is older than. Exactly one
            // message box is expected, and StartsWith is used because each entry is "title: text".
            List<string> mensagens = Rodar(new VerificaAtualizacao(LOGIN, versao, "LAUDOS", 7));

            Assert.StartsWith(esperado, Assert.Single(mensagens));
        }
    }
}
