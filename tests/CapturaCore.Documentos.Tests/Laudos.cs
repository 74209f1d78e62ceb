// Dados dos testes de documentos: usuário, laudos gravados pelos Commands da parte, imagens e PDFs guardados.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Captura.Core.Dominio;
using Captura.Core.Services;
using PdfSharpCore.Pdf;
using PdfSharpCore.Pdf.IO;

namespace Captura.Core.Tests
{
    public static class Laudos
    {
        public const string Login = "medico1";
        /// <summary>
        /// Every saved report gets this date, which GeraDoc prints as "05/03/2024 10:00:00".
        /// </summary>
        public static readonly DateTime Data = new DateTime(2024, 3, 5, 10, 0, 0);
        static readonly CommandHandler _core = new CommandHandler();

        /// <summary>Pasta da aplicação como a parte a lê ("Caminho Inst" com a barra final).</summary>
        public static string App { get { return Configuracoes.PegaCaminhoApp(); } }

        public static Usuario NovoUsuario(string logotipo, string posLogo, string posTitulo)
        {
            Usuario u = new Usuario(Login, "senha123", "Dr. Silva", "M", "s@x.br", "Campinas", "SP", posLogo, posTitulo,
                logotipo, "F", "Silva", "1999", "M", 1, Data, "N", "-");
            _core.Run(new IncluirNovoUsuario(u));
            return u;
        }

        public static Docs Salvar(string cliente, string documento, string servico, string titulo, string conteudo, string cabRodape)
        {
            Docs d = new Docs(cliente, Login, documento, servico, titulo, Data, "N", 1, conteudo, "H", cabRodape);
            _core.Run(new SalvarDocumento(d, "sislab"));
            // Reads the report back, so callers get it as stored rather than the object built
            // here.
            ObterDocumento obter = new ObterDocumento(Login, cliente, documento);
            _core.Run(obter);
            return obter.doc;
        }

        /// <summary>Grava uma imagem GIF em App + caminho relativo (ex.: @"imagens\logos\x.gif").</summary>
        public static string Imagem(string relativo)
        {
            string arquivo = Local(relativo);
            Directory.CreateDirectory(Path.GetDirectoryName(arquivo));
            // A blank 120x30 image is enough; only its presence and path are used.
            using (Bitmap b = new Bitmap(120, 30))
                b.Save(arquivo, ImageFormat.Gif);
            // Returned in the application's own backslash form, which the generated HTML contains,
            // while the file is written under Ambiente.PastaApp.
            return App + relativo;
        }

        /// <summary>PDF de laudo RP guardado como BuscarLaudos o deixa: App\RP\cliente\documento.pdf.</summary>
        public static string PdfGuardado(string cliente, string documento, int paginas)
        {
            // Same layout as BuscarLaudos leaves it: RP, then client, then document.
            string arquivo = Local(@"RP\" + cliente + @"\" + documento + ".pdf");
            Directory.CreateDirectory(Path.GetDirectoryName(arquivo));
            using (PdfDocument pdf = new PdfDocument())
            {
                for (int i = 0; i < paginas; i++)
                    pdf.AddPage();
                pdf.Save(arquivo);
            }
            return arquivo;
        }

        public static PdfDocument AbrirPdf(string arquivo)
        {
            return PdfReader.Open(arquivo, PdfDocumentOpenMode.Import);
        }

        static string Local(string relativo)
        {
            // Backslashes become the platform separator, so the Windows-style relative paths also
            // work off Windows.
            return Path.Combine(Ambiente.PastaApp, relativo.Replace('\\', Path.DirectorySeparatorChar));
        }
    }
}
