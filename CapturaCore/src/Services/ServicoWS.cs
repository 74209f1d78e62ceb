/*
 * Keeps one shared web service client, created on first use and optionally given an HTTP proxy
 * read from Captura.proxy.xml in the application folder. The client stays in a static field until
 * DisposeInstance clears it; the next GetInstance then builds a new client and reads the file
 * again.
 */
namespace Captura.Core.Services
{
    using Captura.Core.frontend;
    using System.Xml;
    using System.Net;
    using System.IO;    

    internal class ServicoWS
    {
        private static WebProxy _proxy;

        private static EnvioFrontEnd _instanceWS;

        public static FileInformation[] mFileInformation;

        public static EnvioFrontEnd GetInstance()
        {
            if (_instanceWS == null)
            {
                _instanceWS = new EnvioFrontEnd();

                if (File.Exists(Configuracoes.PegaCaminhoApp() + "Captura.proxy.xml"))
                {
                    XmlDocument _xmlDoc = new XmlDocument();
                    // With no resolver, loading does not fetch external DTDs or entities.
                    _xmlDoc.XmlResolver = null;
                    _xmlDoc.Load(Configuracoes.PegaCaminhoApp() + "Captura.proxy.xml");
                    // Reads the first child of the first ProxySettings element. If that element or
                    // any attribute read below is missing, a NullReferenceException is thrown
                    // after _instanceWS has been set, so later calls return that client without a
                    // proxy and without reading the file again.
                    XmlNode _node = _xmlDoc.GetElementsByTagName("ProxySettings")[0].FirstChild;

                    // The proxy is used only when UsaProxy is exactly "S". Porta must parse as an
                    // int, for example "8080", or int.Parse throws.
                    if (_node.Attributes["UsaProxy"].Value == "S")
                    {
                        _proxy = new WebProxy(_node.Attributes["HTTP"].Value, int.Parse(_node.Attributes["Porta"].Value));

                        // Only "N" selects explicit user and password; any other value uses the
                        // logged-on Windows credentials.
                        if (_node.Attributes["IntegradaWindows"].Value == "N")
                        {
                            _proxy.Credentials = new NetworkCredential(_node.Attributes["Usuario"].Value, _node.Attributes["Senha"].Value);
                        }
                        else
                        {
                            _proxy.UseDefaultCredentials = true;
                            _proxy.Credentials = CredentialCache.DefaultCredentials;
                        }

                        _instanceWS.Proxy = _proxy;
                    }
                }
            }

            return _instanceWS;

        }

        // Fecha a instancia do objeto
        public static void DisposeInstance()
        {
            // Only clears the client reference; _proxy keeps its value until a later load replaces
            // it.
            _instanceWS = null;
        }

    }
}
