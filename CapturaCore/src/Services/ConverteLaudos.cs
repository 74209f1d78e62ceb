/*
 * Exports the documents selected in a WinForms ListView to a folder as PDF files. For each
 * selected row it reads the CLIENTE and DOCUMENTO subitems and loads the document through
 * ObterDocumento. GeraDoc then writes a local file, which is either rendered to PDF by the
 * HTML-to-PDF converter or, for service "RP", copied to the .pdf name without conversion. The
 * target name is built from the client, the document number and a cleaned title, arranged
 * according to the naming code. The status label and progress bar are optional, must be assigned
 * before Execute to be updated, and errors are shown in message boxes instead of being thrown.
 */
using System;

namespace Captura.Core.Services
{
    #region Using

    using System.IO;
    using System.Runtime.InteropServices.ComTypes;
    using System.Windows.Forms;
    using Captura.Core.Dominio;
    using ExpertPdf.HtmlToPdf;
    using System.Data.OleDb;

    #endregion

    public class ConverteLaudos : Command
    {
        ListView.SelectedListViewItemCollection _lvItens;
        Usuario _usuario;
        string _appimagens = "";
        string _pathexporta = "";       
        string _pathapp = "";
        /// <summary>
        /// Naming code "CD", "CDT", "CT" or "CTD". Any other value skips every name part, so the
        /// target becomes the folder plus "\.pdf".
        /// </summary>
        string _tiponome = "";
        Label _lblstatus;
        /// <summary>
        /// Write-only. While it is unset, Execute skips every status text update.
        /// </summary>
        public Label LabelStatus
        {
            set
            {
                this._lblstatus = value;
            }
        }
        ProgressBar _progressStatus;
        /// <summary>
        /// Write-only. When set, its Maximum becomes the selection count and its Value moves up as
        /// documents finish.
        /// </summary>
        public ProgressBar ProgressStatus
        {
            set
            {
                this._progressStatus = value;
            }
        }
        /// <summary>
        /// Only stores its arguments; no lookup or file work happens until Execute.
        /// </summary>
        public ConverteLaudos(Usuario usuario, string pathexporta, string tiponome, ListView.SelectedListViewItemCollection lvItens, 
            string appimagens, string pathapp)
        {
            this._lvItens = lvItens;
            this._usuario = usuario;
            this._appimagens = appimagens;
            this._pathexporta = pathexporta;                  
            this._pathapp = pathapp;
            this._tiponome = tiponome;
        }
        #region Execute

        internal override void Execute()
        {
            CommandHandler _core = new CommandHandler();
            GeraDoc _geraDoc;
            Docs _doc = new Docs();
            string cliente = "";
            string documento = "";
            // Counts documents that reached the conversion step and becomes the progress Value. It
            // increments before converting, so if document 2 of 3 fails in ConverteToPDF, the bar
            // skips 2 and jumps to 3 after the next success.
            int vlrstatus = 0;

            // The outer catch covers failures outside the loop body, such as setting Maximum from
            // the selection; per-document failures are handled by the inner catch.
            try
            {
                // Mostrar o label..
                if (this._lblstatus != null)               
                    this._lblstatus.Text = "Listando documentos para converter";

                // Mostrar barra de progresso
                if (this._progressStatus != null)
                    this._progressStatus.Maximum = this._lvItens.Count;

                // Percorre a Lista de documentos e exporta
                foreach (ListViewItem item in this._lvItens)
                {
                    // A failing document shows a message box and the loop continues with the next
                    // one.
                    try
                    {
                        // Subitems are looked up by key, so the list view must have subitems named
                        // CLIENTE and DOCUMENTO. A missing key returns null and throws on .Text,
                        // which the per-document catch handles.
                        cliente = item.SubItems["CLIENTE"].Text;
                        documento = item.SubItems["DOCUMENTO"].Text;
                        // Loads the document by login, client and document through the command
                        // pipeline. A null result throws at the Servico check at the latest,
                        // inside the per-document try.
                        ObterDocumento _command = new ObterDocumento(this._usuario.Login, cliente, documento);
                        _core.Run(_command);
                        _doc = _command.doc;

                        // Covertendo o documento 
                        vlrstatus=vlrstatus+1;
                        if (this._lblstatus != null)
                            this._lblstatus.Text = "Convertendo documento : " + _doc.Documento;
                        // A new GeraDoc is created for each document. Its NomeArquivo after
                        // CriaDocumento is the source file for the step below.
                        _geraDoc = new GeraDoc(this._usuario, this._pathapp);
                        _geraDoc.CriaDocumento(_doc);

                        // Service "RP" is copied as-is; every other service value is rendered
                        // through the converter.
                        if (_doc.Servico != "RP")
                        {
                            ConverteToPDF(this._tiponome, this._pathexporta, _geraDoc.NomeArquivo, _doc);
                        }
                        else
                        {
                            ConverteNomePDF(this._tiponome, this._pathexporta, _geraDoc.NomeArquivo, _doc);
                        }

                        // Atualiza barra processamento
                        if (this._progressStatus != null)                       
                            this._progressStatus.Value = vlrstatus;                        
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "ConverteLaudos");
                    }
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "ConverteLaudos");
            }

        }

        #endregion
        /// <summary>
        /// Builds the same target name as ConverteToPDF and copies the generated file there. Its
        /// errors are shown here and not passed on, so Execute still advances the progress bar for
        /// that document.
        /// </summary>
        void ConverteNomePDF(string tpnome, string pathdest, string arquivo, Docs doc)
        {
            string dest="";
            try
            {               
                dest = pathdest + @"\";
                if (tpnome == "CD")
                {
                    // Example: folder C:\out, client 123 and document 456 give C:\out\123#456.pdf.
                    dest = dest + doc.Cliente + "#" + doc.Documento;
                }
                else if (tpnome == "CDT")
                {
                    // Example: title "Lab-01: A/B" becomes "Lab_01_ A_B", giving
                    // C:\out\123#456#Lab_01_ A_B.pdf.
                    dest = dest + doc.Cliente + "#" + doc.Documento + "#" + TrataTitulo(doc.Titulo);
                }
                else if (tpnome == "CT")
                {
                    dest = dest +doc.Cliente + "#" + TrataTitulo(doc.Titulo);
                }
                else if (tpnome == "CTD")
                {
                    dest = dest + doc.Cliente + "#" + TrataTitulo(doc.Titulo) + "#" + doc.Documento;
                }
                dest = dest + ".pdf";

                // File.Copy without overwrite throws when the target exists, so an earlier export
                // of the same name is deleted first.
                if (File.Exists(dest))
                {
                    File.Delete(dest);
                }

                File.Copy(arquivo, dest);
                
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "ConverteNomePDF");
            }
        }
        /// <summary>
        /// Renders the generated file to PDF and writes it to the target name, overwriting any
        /// existing file. Unlike the copy path its errors are not caught here; they reach Execute's
        /// per-document catch, which skips the progress update for that document.
        /// </summary>
        void ConverteToPDF(string tpnome, string pathdest, string arquivo, Docs doc)
        {

            // Atribuir a licença
            string licenseKey = "EXPERTPDF-LICENSE-KEY-PLACEHOLDER";

            // variavel do destino e variaveis local
            string dest;
            // This naming block duplicates the one in ConverteNomePDF, so a change to the scheme
            // has to be made in both places or the two paths will produce different names.
            dest = pathdest + @"\";
            if (tpnome == "CD")
            {
                dest = dest + doc.Cliente + "#" + doc.Documento;
            }
            else if (tpnome == "CDT")
            {
                dest = dest + doc.Cliente + "#" + doc.Documento + "#" + TrataTitulo(doc.Titulo);
            }
            else if (tpnome == "CT")
            {
                dest = dest +  doc.Cliente + "#" + TrataTitulo(doc.Titulo);
            }
            else if (tpnome == "CTD")
            {
                dest = dest +doc.Cliente + "#" + TrataTitulo(doc.Titulo) + "#" + doc.Documento;
            }
            dest = dest + ".pdf";

            PdfConverter pdfConverter = new PdfConverter(0, 0);

            // Uses normal compression, JPEG images at level 60, pages auto-sized and fitted to the
            // content width, zero margins, and images kept whole across page breaks.
            pdfConverter.PdfDocumentOptions.PdfCompressionLevel = PdfCompressionLevel.Normal;
            pdfConverter.PdfDocumentOptions.JpegCompressionEnabled = true;
            pdfConverter.PdfDocumentOptions.JpegCompressionLevel = 60;
            pdfConverter.PdfDocumentOptions.FitWidth = true;
            pdfConverter.PdfDocumentOptions.AutoSizePdfPage = true;
            pdfConverter.AvoidImageBreak = true;
            pdfConverter.PdfDocumentOptions.LeftMargin = 0;
            pdfConverter.PdfDocumentOptions.RightMargin = 0;
            pdfConverter.PdfDocumentOptions.TopMargin = 0;
            pdfConverter.PdfDocumentOptions.BottomMargin = 0;

            //Adicionando a licença do expert pdf
            pdfConverter.LicenseKey = licenseKey;

            // Gera PDF e salva em memoria. 
            byte[] downloadBytes = pdfConverter.GetPdfBytesFromUrl(arquivo);

            //Salva PDF no disco.
            File.WriteAllBytes(dest, downloadBytes);
        }

        /// <summary>
        /// Replaces backslash, slash, hyphen and colon with underscores so the title can sit inside
        /// a file name. A null title throws here.
        /// </summary>
        string TrataTitulo(string p)
        {
            p = p.Replace("\\", "_");
            p = p.Replace("/", "_");
            p = p.Replace("-", "_");
            p = p.Replace(":", "_");
            return p;
        }
    }
}
