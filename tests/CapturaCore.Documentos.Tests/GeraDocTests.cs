/*
 * Drives GeraDoc.CriaDocumento on reports stored through Laudos and reads back what it writes. RE
 * and RT reports become HTML, read as ISO-8859-1, and are checked for the order and count of logo,
 * title, date and footer. RP reports give either the stored PDF or a stamped TMP_ copy of it. No
 * generation may raise a message box.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Captura.Core.Dominio;
using Captura.Core.Services;
using PdfSharpCore.Pdf;
using PdfSharpCore.Pdf.IO;
using Xunit;

namespace Captura.Core.Tests
{
    public class GeraDocTests
    {
        const string Quebra = "<br style='page-break-before:always;'>";

        public GeraDocTests() { Ambiente.Preparar(); }

        /// <summary>
        /// Returns null when no file was written; the local g exists because a lambda cannot
        /// capture the out parameter.
        /// </summary>
        static string Gera(Usuario usuario, Docs doc, out GeraDoc gera)
        {
            GeraDoc g = gera = new GeraDoc(usuario, Laudos.App);
            Assert.Empty(Ambiente.FecharMensagens(() => g.CriaDocumento(doc)));
            return File.Exists(g.NomeArquivo) ? File.ReadAllText(g.NomeArquivo, Encoding.GetEncoding(28591)) : null;
        }

        /// <summary>As partes aparecem nesta ordem no texto.</summary>
        static void EmOrdem(string texto, params string[] partes)
        {
            // Each part is escaped and joined by a lazy .*? in Singleline mode, so each must
            // appear somewhere after the one before, even across lines.
            Assert.Matches(new Regex(string.Join(".*?", partes.Select(Regex.Escape)), RegexOptions.Singleline), texto);
        }

        static int Vezes(string texto, string parte)
        {
            return Regex.Matches(texto, Regex.Escape(parte)).Count;
        }

        [Fact]
        public void LaudoREUsaAsImagensDoClienteEPoeCabecalhoERodapeEmCadaPagina()
        {
            Usuario u = Laudos.NovoUsuario("S", "N", "D");
            Docs d = Laudos.Salvar("LABA", "1001", "RE", "Hemograma", "<p>pagina 1</p>" + Quebra + "<p>pagina 2</p>" + Quebra + "<p>pagina 3</p>", "S");
            string logo = "<img src='" + Laudos.Imagem(@"imagens\logos\marca.gif") + "'>";
            string fundo = "<body background='" + Laudos.Imagem(@"imagens\fundos\papel.gif") + "'>";
            string rodape = "<div align='center'><img src='" + Laudos.Imagem(@"imagens\rodape\pe.gif") + "'>";
            // Sets marca.gif, papel.gif and pe.gif as the LABA client's logo, background and
            // footer, with positions E and C, which the expected HTML shows as logo left and
            // footer centred.
            new CommandHandler().Run(new AtualizaImagem(Laudos.Login, "LABA", "marca.gif", "papel.gif", "pe.gif", "E", "C"));
            GeraDoc g;

            string html = Gera(u, d, out g);

            // logo à esquerda (USU_CLI; o usuário diz "N"), título e data à direita; rodapé centrado
            string data = "05/03/2024 10:00:00";
            EmOrdem(html, fundo, logo, "<b>Hemograma</b>", data, "<p>pagina 1</p>" + rodape, "page-break-before", logo, "<b>Hemograma</b>",
                data, "</table><p>pagina 2</p>" + rodape, "page-break-before", logo, "<b>Hemograma</b>", data, "</table><p>pagina 3</p>",
                rodape, "</HTML>");
            // The page-break markers split the report into three pages, and each page gets its own
            // header and footer.
            Assert.Equal(3, Vezes(html, logo));
            Assert.Equal(3, Vezes(html, rodape));
            Assert.Equal(3, Vezes(html, data));
            Assert.EndsWith(".htm", g.NomeArquivo);
        }

        /// <summary>
        /// Each row gives the user's logo choice, logo position and title position, then the
        /// expected fragments in order, with '@' replaced by the logos folder; S takes the client's
        /// marca.gif and P the user's medico1.gif.
        /// </summary>
        [Theory]
        [InlineData("S", "D", "E", "<td valign='bottom' align='left'>", "<b>Hemograma</b>", "</td>", "<td align='right'><img src='@marca.gif'>")]
        [InlineData("S", "C", "B", "<p align='center'><img src='@marca.gif'>", "</table>", "<b>Hemograma</b>", "Data do Envio")]
        [InlineData("P", "E", "D", "<td><img src='@medico1.gif'></td>", "<b>Hemograma</b>")]
        public void LaudoREColocaLogoETituloComoOUsuarioEscolheu(string logotipo, string posLogo, string posTitulo, params string[] partes)
        {
            Usuario u = Laudos.NovoUsuario(logotipo, posLogo, posTitulo);
            Docs d = Laudos.Salvar("LABA", "1001", "RE", "Hemograma", "texto", "S");
            new CommandHandler().Run(new AtualizaImagem(Laudos.Login, "LABA", "marca.gif", "", "", "E", "C"));
            GeraDoc g;

            string html = Gera(u, d, out g);

            EmOrdem(html, partes.Select(p => p.Replace("@", Laudos.App + @"imagens\logos\")).ToArray());
        }

        [Fact]
        public void LaudoDeTextoVaiNumaPaginaDeTextoComAsImagensPadraoDoCliente()
        {
            Usuario u = Laudos.NovoUsuario("S", "N", "B");
            Docs d = Laudos.Salvar("LABA", "1002", "RT", "Glicemia", "GLICOSE      92 mg/dL", "S");
            string logo = Laudos.Imagem(@"imagens\logos\LABA.gif");
            string rodape = Laudos.Imagem(@"imagens\rodape\LABA-rodape.gif");
            GeraDoc g;

            string html = Gera(u, d, out g);

            // With no AtualizaImagem run, the RT report takes LABA.gif and LABA-rodape.gif, named
            // after the client, and keeps the text as written inside a pre block.
            EmOrdem(html, "<TITLE>Glicemia</TITLE>", "<p><img src='" + logo + "'></p>", ">Glicemia</font>", "<pre>", "GLICOSE      92 mg/dL",
                "</pre>", "<center><img src='" + rodape + "'></center>", "</HTML>");
        }

        [Theory]
        [InlineData("S")]
        [InlineData("N")]
        public void LaudoRPEhOPdfGuardadoComCabecalhoERodapeCarimbados(string cabRodape)
        {
            Usuario u = Laudos.NovoUsuario("S", "N", "B");
            Docs d = Laudos.Salvar("LABB", "2001", "RP", "Raio X", "", cabRodape);
            string guardado = Laudos.PdfGuardado("LABB", "2001", 2);
            Laudos.Imagem(@"imagens\logos\LABB.gif");
            Laudos.Imagem(@"imagens\rodape\LABB-rodape.gif");
            GeraDoc g;

            Gera(u, d, out g);

            // With CabRodape S the stamped copy TMP_2001.pdf is written next to the stored PDF;
            // with N the stored file itself is returned.
            string esperado = cabRodape == "S" ? Path.Combine(Path.GetDirectoryName(guardado), "TMP_2001.pdf") : guardado;
            Assert.Equal(Path.GetFullPath(esperado), Path.GetFullPath(g.NomeArquivo));
            using (PdfDocument pdf = PdfReader.Open(g.NomeArquivo, PdfDocumentOpenMode.ReadOnly))
            {
                Assert.Equal(2, pdf.PageCount);
                foreach (PdfPage pagina in pdf.Pages)
                {
                    PdfDictionary imagens = pagina.Resources.Elements.GetDictionary("/XObject");
                    // Stamping adds two image XObjects, header and footer, to each of the two
                    // pages; the unstamped file has none.
                    Assert.Equal(cabRodape == "S" ? 2 : 0, imagens == null ? 0 : imagens.Elements.Count);
                }
            }
        }
    }
}
