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
        /// Printing waits for navigation to finish: the DocumentCompleted event of the page itself,
        /// not of one of its frames, sends the loaded page to the printer.
        /// </summary>
        public void Print(string HtmlFile)
        {
            this.webBrowser1.Navigate(HtmlFile);
        }

        void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            if (e.Url != this.webBrowser1.Url)
                return;
            this.webBrowser1.Print();
        }
   }
}
