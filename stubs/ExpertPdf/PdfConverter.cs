// Stand-in for the commercial HTML-to-PDF converter (namespace ExpertPdf.HtmlToPdf), which no package
// registry serves. Only the members ConverteLaudos uses. It writes the text of the HTML file into a real
// PDF through PdfSharpCore (text pages; a page-break-before:always element starts a new page; images are
// not drawn; fonts DejaVu Sans and DejaVu Sans Mono, from Debian's fonts-dejavu-core). It accepts no
// licence key, so, like the unlicensed product, every page carries an evaluation notice.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using PdfSharpCore;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;

namespace ExpertPdf.HtmlToPdf
{
    public enum PdfCompressionLevel
    {
        Normal
    }

    public class PdfDocumentOptions
    {
        public PdfCompressionLevel PdfCompressionLevel { get; set; }
        public bool JpegCompressionEnabled { get; set; }
        public int JpegCompressionLevel { get; set; }
        public bool FitWidth { get; set; }
        public bool AutoSizePdfPage { get; set; }
        public float LeftMargin { get; set; }
        public float RightMargin { get; set; }
        public float TopMargin { get; set; }
        public float BottomMargin { get; set; }
    }

    public class PdfConverter
    {
        const string AvisoAvaliacao = "Evaluation version: this PDF was made by an unlicensed HTML to PDF converter.";
        const char QuebraPagina = '\f';

        readonly XSize _pagina = PageSizeConverter.ToSize(PageSize.A4);

        /// <summary>The page is always A4 (the only caller passes 0, 0).</summary>
        public PdfConverter(int pageWidth, int pageHeight)
        {
            PdfDocumentOptions = new PdfDocumentOptions();
        }

        public PdfDocumentOptions PdfDocumentOptions { get; private set; }
        public bool AvoidImageBreak { get; set; }

        /// <summary>Kept, but no key is ever accepted: the output stays an evaluation copy.</summary>
        public string LicenseKey { get; set; }

        /// <summary>Reads the HTML file at the path Url (Latin-1, as GeraDoc writes it) and returns the PDF of its text.</summary>
        public byte[] GetPdfBytesFromUrl(string Url)
        {
            return GeraPdf(TextoDoHtml(File.ReadAllText(Url, Encoding.GetEncoding(28591))));
        }

        /// <summary>Text of the page: head, style and script dropped, block tags as line breaks,
        /// whitespace collapsed outside pre, entities decoded, page breaks as form feeds.</summary>
        static string TextoDoHtml(string html)
        {
            html = Regex.Replace(html, @"<(head|style|script)\b.*?</\1\s*>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            var sb = new StringBuilder();
            bool emPre = false;
            int pos = 0;
            foreach (Match tag in Regex.Matches(html, @"<(/?)(\w+)[^>]*>"))
            {
                string texto = html.Substring(pos, tag.Index - pos);
                sb.Append(WebUtility.HtmlDecode(emPre ? texto : Regex.Replace(texto, @"\s+", " ")));
                pos = tag.Index + tag.Length;
                string nome = tag.Groups[2].Value.ToLowerInvariant();
                if (tag.Value.IndexOf("page-break-before:always", StringComparison.OrdinalIgnoreCase) >= 0)
                    sb.Append(QuebraPagina);
                if (nome == "pre")
                    emPre = tag.Groups[1].Value == "";
                if (nome == "br" || nome == "p" || nome == "div" || nome == "tr" || nome == "table" || nome == "pre")
                    sb.Append('\n');
                else if (nome == "td" && tag.Groups[1].Value == "")
                    sb.Append(' ');
            }
            sb.Append(WebUtility.HtmlDecode(Regex.Replace(html.Substring(pos), @"\s+", " ")));
            return sb.ToString();
        }

        byte[] GeraPdf(string texto)
        {
            PdfDocumentOptions o = PdfDocumentOptions;
            var documento = new PdfDocument();
            documento.Options.CompressContentStreams = true;
            var fonte = new XFont("DejaVu Sans Mono", 9);
            var fonteAviso = new XFont("DejaVu Sans", 8);
            double altura = fonte.GetHeight();
            double alturaAviso = fonteAviso.GetHeight() + 4;
            double largura = _pagina.Width - o.LeftMargin - o.RightMargin;

            foreach (string paginaTexto in texto.Split(QuebraPagina))
            {
                PdfPage pagina = null;
                XGraphics gfx = null;
                double y = 0;
                foreach (string linha in Quebra(paginaTexto.Trim('\n', ' ').Replace("\r", "").Split('\n'), fonte, largura))
                {
                    if (pagina == null || y + altura > _pagina.Height - o.BottomMargin - alturaAviso)
                    {
                        gfx?.Dispose();
                        pagina = NovaPagina(documento, fonteAviso, alturaAviso, out gfx);
                        y = o.TopMargin;
                    }
                    gfx.DrawString(linha, fonte, XBrushes.Black, new XRect(o.LeftMargin, y, largura, altura), XStringFormats.TopLeft);
                    y += altura;
                }
                gfx.Dispose();
            }
            using (var ms = new MemoryStream())
            {
                documento.Save(ms, false);
                return ms.ToArray();
            }
        }

        PdfPage NovaPagina(PdfDocument documento, XFont fonteAviso, double alturaAviso, out XGraphics gfx)
        {
            PdfPage pagina = documento.AddPage();
            pagina.Width = _pagina.Width;
            pagina.Height = _pagina.Height;
            gfx = XGraphics.FromPdfPage(pagina);
            gfx.DrawString(AvisoAvaliacao, fonteAviso, XBrushes.Red,
                new XRect(0, _pagina.Height - alturaAviso, _pagina.Width, alturaAviso), XStringFormats.Center);
            return pagina;
        }

        /// <summary>Wraps each line to the width, at a space where one fits.</summary>
        static IEnumerable<string> Quebra(string[] linhas, XFont fonte, double largura)
        {
            var medida = XGraphics.CreateMeasureContext(new XSize(largura, 100), XGraphicsUnit.Point, XPageDirection.Downwards);
            foreach (string original in linhas)
            {
                string linha = original.TrimEnd();
                while (linha.Length > 1 && medida.MeasureString(linha, fonte).Width > largura)
                {
                    int corte = linha.Length - 1;
                    while (corte > 1 && medida.MeasureString(linha.Substring(0, corte), fonte).Width > largura)
                        corte--;
                    int espaco = linha.LastIndexOf(' ', corte - 1);
                    if (espaco > 0)
                        corte = espaco + 1;
                    yield return linha.Substring(0, corte).TrimEnd();
                    linha = linha.Substring(corte);
                }
                yield return linha;
            }
        }
    }
}
