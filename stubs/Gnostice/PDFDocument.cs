// Stand-in for the commercial PDF toolkit (namespace Gnostice.PDFOne), which no package registry serves.
// Only the members GeraDoc uses. It loads a PDF, stamps header and footer images on the pages given
// ("1-N") and saves it, through PdfSharpCore. It accepts no licence key, so, like the
// unlicensed product, every saved page carries an evaluation notice (font DejaVu Sans, from Debian's
// fonts-dejavu-core).
using System;
using System.Collections.Generic;
using System.IO;
using MigraDocCore.DocumentObjectModel.MigraDoc.DocumentObjectModel.Shapes;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;
using PdfSharpCore.Pdf.IO;
using PdfSharpCore.Utils;
using SixLabors.ImageSharp.PixelFormats;

namespace Gnostice.PDFOne
{
    public enum PDFHAlignment
    {
        HALeft
    }

    public enum PDFVAlignment
    {
        VATop
    }

    public class PDFDocument
    {
        const string AvisoAvaliacao = "Evaluation version: stamped by an unlicensed PDF toolkit.";

        PdfDocument _documento;
        readonly List<Carimbo> _carimbos = new List<Carimbo>();

        class Carimbo
        {
            public string Imagem;
            public bool Cabecalho;
            public string Paginas;
        }

        /// <summary>The key is taken and never accepted: the output stays an evaluation copy.</summary>
        public PDFDocument(string LicenseKey)
        {
        }

        public bool OpenAfterCreate { get; set; }

        public void Load(string FileName)
        {
            _documento = PdfReader.Open(new MemoryStream(File.ReadAllBytes(FileName)), PdfDocumentOpenMode.Modify);
            _carimbos.Clear();
        }

        public int GetPageCount()
        {
            return _documento.PageCount;
        }

        /// <summary>Image at the top left of each page in PageRange (drawn on Save).</summary>
        public void AddHeaderImage(string ImageFile, PDFHAlignment HAlign, PDFVAlignment VAlign, string PageRange)
        {
            _carimbos.Add(new Carimbo { Imagem = ImageFile, Cabecalho = true, Paginas = PageRange });
        }

        /// <summary>Image at the bottom left of each page in PageRange (drawn on Save).</summary>
        public void AddFooterImage(string ImageFile, PDFHAlignment HAlign, PDFVAlignment VAlign, string PageRange)
        {
            _carimbos.Add(new Carimbo { Imagem = ImageFile, Cabecalho = false, Paginas = PageRange });
        }

        public void Save(string FileName)
        {
            if (ImageSource.ImageSourceImpl == null)
                ImageSource.ImageSourceImpl = new ImageSharpImageSource<Rgba32>();
            var fonteAviso = new XFont("DejaVu Sans", 8);
            for (int i = 0; i < _documento.PageCount; i++)
            {
                PdfPage pagina = _documento.Pages[i];
                using (XGraphics gfx = XGraphics.FromPdfPage(pagina, XGraphicsPdfPageOptions.Append))
                {
                    foreach (Carimbo c in _carimbos)
                    {
                        if (!NaFaixa(c.Paginas, i + 1))
                            continue;
                        using (XImage imagem = XImage.FromFile(c.Imagem))
                        {
                            double escala = Math.Min(1, pagina.Width.Point / imagem.PointWidth);
                            double altura = imagem.PointHeight * escala;
                            gfx.DrawImage(imagem, 0, c.Cabecalho ? 0 : pagina.Height.Point - altura, imagem.PointWidth * escala, altura);
                        }
                    }
                    gfx.DrawString(AvisoAvaliacao, fonteAviso, XBrushes.Red,
                        new XRect(0, pagina.Height.Point / 2, pagina.Width.Point, fonteAviso.GetHeight()), XStringFormats.Center);
                }
            }
            _documento.Save(FileName);
        }

        public void Close()
        {
            _documento?.Dispose();
            _documento = null;
        }

        /// <summary>True when the 1-based page is in the range "de-ate".</summary>
        static bool NaFaixa(string Paginas, int pagina)
        {
            string[] limites = Paginas.Split('-');
            return pagina >= int.Parse(limites[0]) && pagina <= int.Parse(limites[1]);
        }
    }
}
