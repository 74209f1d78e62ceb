namespace Captura.Core
{
    using System.Windows.Forms;

    public class HtmlPrinter
    {

        private string _defaultPrinter = Captura.Core.Configuracoes.GetDefaultPrinterName();
        private WebBrowser webBrowser1 = new WebBrowser();

        public HtmlPrinter()
        {

            this.webBrowser1.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser1.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(webBrowser1_DocumentCompleted);
        }

        /// <summary>
        /// Printing waits for navigation to finish: each DocumentCompleted event sends the loaded
        /// page to the printer.
        /// </summary>
        public void Print(string HtmlFile)
        {
            this.webBrowser1.Navigate(HtmlFile);
        }

        void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            this.webBrowser1.Print();
        }
   }
}
