/*
 * Runs ConverteLaudos through CommandHandler on a ListView selection of report rows and checks the
 * exported PDFs. It checks their names for each naming mode, that the one row missing from the
 * store gives the only message, that a second run replaces the files rather than adding to them,
 * and the final progress value.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Captura.Core.Dominio;
using Captura.Core.Services;
using Xunit;

namespace Captura.Core.Tests
{
    public class ConverteLaudosTests
    {
        public ConverteLaudosTests() { Ambiente.Preparar(); }

        /// <summary>Lista como a janela a monta: colunas CLIENTE e DOCUMENTO, identificador criado.</summary>
        static ListView Lista(params string[] chaves)
        {
            ListView lista = new ListView();
            lista.Columns.Add("CLIENTE", "Cliente");
            lista.Columns.Add("DOCUMENTO", "Documento");
            foreach (string chave in chaves)
            {
                string[] partes = chave.Split('/');
                ListViewItem item = new ListViewItem(partes[1]);
                // Index 0 of SubItems is the item text (the document), so the named CLIENTE
                // subitem sits at index 1 and DOCUMENTO at index 2.
                item.SubItems.Add(new ListViewItem.ListViewSubItem(item, partes[0]) { Name = "CLIENTE" });
                item.SubItems.Add(new ListViewItem.ListViewSubItem(item, partes[1]) { Name = "DOCUMENTO" });
                lista.Items.Add(item);
            }
            lista.CreateControl();
            return lista;
        }

        /// <summary>
        /// Mode letters set which parts are joined by '#' and in what order: C is the client, D the
        /// document, T the title. In the title, colon, hyphen, slash and backslash become
        /// underscores, so "Urina: pH-7 a/b\c" gives "Urina_ pH_7 a_b_c".
        /// </summary>
        [Theory]
        [InlineData("CD", "LABA#1001.pdf", "LABB#2001.pdf")]
        [InlineData("CDT", "LABA#1001#Urina_ pH_7 a_b_c.pdf", "LABB#2001#Raio X.pdf")]
        [InlineData("CT", "LABA#Urina_ pH_7 a_b_c.pdf", "LABB#Raio X.pdf")]
        [InlineData("CTD", "LABA#Urina_ pH_7 a_b_c#1001.pdf", "LABB#Raio X#2001.pdf")]
        public void ExportaOsLaudosSelecionadosEmPdfComONomeDoModo(string modo, string nomeRE, string nomeRP)
        {
            Usuario u = Laudos.NovoUsuario("S", "N", "D");
            Laudos.Salvar("LABA", "1001", "RE", @"Urina: pH-7 a/b\c", "<p>pH 7,0</p>", "S");
            Laudos.Salvar("LABA", "1002", "RT", "Glicemia", "92 mg/dL", "S");
            Laudos.Salvar("LABB", "2001", "RP", "Raio X", "", "S");
            Laudos.PdfGuardado("LABB", "2001", 2);
            Laudos.Imagem(@"imagens\logos\LABB.gif");
            Laudos.Imagem(@"imagens\rodape\LABB-rodape.gif");
            string destino = Directory.CreateDirectory(Path.Combine(Ambiente.Pasta, "exportados-" + modo)).FullName;
            // 1002 fica sem seleção; 9999 não está na base
            ListView lista = Lista("LABA/1001", "LABA/1002", "LABA/9999", "LABB/2001");
            // Rows 0, 2 and 3 are selected: two stored reports and the unknown 9999, which still
            // counts toward the progress value of 3 checked at the end.
            lista.Items[0].Selected = lista.Items[2].Selected = lista.Items[3].Selected = true;
            ProgressBar progresso = new ProgressBar();
            ConverteLaudos converte = new ConverteLaudos(u, destino, modo, lista.SelectedItems, Laudos.App + @"imagens\", Laudos.App);
            converte.LabelStatus = new Label();
            converte.ProgressStatus = progresso;

            // só o documento que falta mostra mensagem; exportar de novo substitui os arquivos
            Assert.Single(Ambiente.FecharMensagens(() => new CommandHandler().Run(converte)));
            Assert.Single(Ambiente.FecharMensagens(() => new CommandHandler().Run(converte)));

            Assert.Equal(new[] { nomeRE, nomeRP }, Directory.GetFiles(destino).Select(Path.GetFileName).OrderBy(n => n).ToArray());
            // The RE report's HTML text comes out as a one-page PDF.
            Assert.Equal(1, Laudos.AbrirPdf(Path.Combine(destino, nomeRE)).PageCount);
            string carimbado = Path.Combine(Ambiente.PastaApp, "RP", "LABB", "TMP_2001.pdf");
            // The exported RP report must match, byte for byte, the stamped TMP_2001.pdf left in
            // the app's RP\LABB folder.
            Assert.Equal(File.ReadAllBytes(carimbado), File.ReadAllBytes(Path.Combine(destino, nomeRP)));
            Assert.Equal(3, progresso.Value);
        }
    }
}
