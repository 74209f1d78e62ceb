// Stand-in for the report provider's web server: serves EnvioFrontEnd.asmx (the provider's SOAP
// web service) through Mono's System.Web hosting, behind an HttpListener bound to 127.0.0.1.
// Uso: mono FrontEndHost.exe [porta, 8089] [pasta de dados, "dados" ao lado do exe]
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace FrontEndHost
{
    public class Programa
    {
        public static void Main(string[] args)
        {
            int porta = args.Length > 0 ? int.Parse(args[0]) : 8089;
            string raiz = AppDomain.CurrentDomain.BaseDirectory;
            string dados = Path.GetFullPath(args.Length > 1 ? args[1] : Path.Combine(raiz, "dados"));

            // The web application's domain loads this assembly from <raiz>/bin (copied there by the build).
            Hospedeiro hospedeiro = (Hospedeiro)ApplicationHost.CreateApplicationHost(typeof(Hospedeiro), "/", raiz);
            hospedeiro.DefinePastaDados(dados);

            HttpListener ouvinte = new HttpListener();
            ouvinte.Prefixes.Add("http://127.0.0.1:" + porta + "/");
            ouvinte.Start();
            Console.WriteLine("EnvioFrontEnd em http://127.0.0.1:" + porta + "/EnvioFrontEnd.asmx, dados em " + dados);
            while (true)
            {
                HttpListenerContext contexto = ouvinte.GetContext();
                ThreadPool.QueueUserWorkItem(delegate { Atende(hospedeiro, contexto); });
            }
        }

        private static void Atende(Hospedeiro hospedeiro, HttpListenerContext contexto)
        {
            try
            {
                HttpListenerRequest req = contexto.Request;
                MemoryStream corpo = new MemoryStream();
                req.InputStream.CopyTo(corpo);
                Resposta resp = hospedeiro.Processa(req.HttpMethod, req.Url.AbsolutePath.TrimStart('/'), req.Url.Query.TrimStart('?'),
                                                    req.ContentType, req.Headers["SOAPAction"], corpo.ToArray());
                contexto.Response.StatusCode = resp.Status;
                if (resp.TipoConteudo != null)
                    contexto.Response.ContentType = resp.TipoConteudo;
                contexto.Response.ContentLength64 = resp.Corpo.Length;
                contexto.Response.OutputStream.Write(resp.Corpo, 0, resp.Corpo.Length);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                contexto.Response.StatusCode = 500;
            }
            finally
            {
                contexto.Response.Close();
            }
        }
    }

    /// <summary>
    /// What the web application answered, carried back across the application domains.
    /// </summary>
    [Serializable]
    public class Resposta
    {
        public int Status = 200;
        public string TipoConteudo;
        public byte[] Corpo = new byte[0];
    }

    /// <summary>
    /// Lives in the web application's domain and runs each request through HttpRuntime.
    /// </summary>
    public class Hospedeiro : MarshalByRefObject
    {
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void DefinePastaDados(string dados)
        {
            AppDomain.CurrentDomain.SetData("dados", dados);
        }

        public Resposta Processa(string verbo, string pagina, string consulta, string tipoConteudo, string acaoSoap, byte[] corpo)
        {
            Requisicao wr = new Requisicao(verbo, pagina, consulta, tipoConteudo, acaoSoap, corpo);
            HttpRuntime.ProcessRequest(wr);
            wr.Fim.WaitOne();
            return wr.Resposta;
        }
    }

    /// <summary>
    /// One request as System.Web sees it: verb, headers and body from the listener, the answer
    /// gathered in memory.
    /// </summary>
    public class Requisicao : SimpleWorkerRequest
    {
        private string _verbo;
        private string _tipoConteudo;
        private string _acaoSoap;
        private byte[] _corpo;
        private MemoryStream _saida = new MemoryStream();
        public Resposta Resposta = new Resposta();
        public ManualResetEvent Fim = new ManualResetEvent(false);

        public Requisicao(string verbo, string pagina, string consulta, string tipoConteudo, string acaoSoap, byte[] corpo)
            : base(pagina, consulta, TextWriter.Null)
        {
            _verbo = verbo;
            _tipoConteudo = tipoConteudo;
            _acaoSoap = acaoSoap;
            _corpo = corpo;
        }

        public override string GetHttpVerbName() { return _verbo; }
        public override string GetLocalAddress() { return "127.0.0.1"; }
        public override string GetRemoteAddress() { return "127.0.0.1"; }
        public override byte[] GetPreloadedEntityBody() { return _corpo; }
        public override bool IsEntireEntityBodyIsPreloaded() { return true; }

        public override string GetKnownRequestHeader(int index)
        {
            if (index == HeaderContentType)
                return _tipoConteudo;
            if (index == HeaderContentLength)
                return _corpo.Length.ToString();
            return base.GetKnownRequestHeader(index);
        }

        /// <summary>
        /// Of the headers outside System.Web's known set, only SOAPAction reaches the application;
        /// any other the client sent reads as null here, where a real web server would pass it on.
        /// </summary>
        public override string GetUnknownRequestHeader(string name)
        {
            return string.Equals(name, "SOAPAction", StringComparison.OrdinalIgnoreCase) ? _acaoSoap : null;
        }

        public override string[][] GetUnknownRequestHeaders()
        {
            return _acaoSoap == null ? new string[0][] : new string[][] { new string[] { "SOAPAction", _acaoSoap } };
        }

        public override void SendStatus(int statusCode, string statusDescription) { Resposta.Status = statusCode; }

        /// <summary>
        /// Only Content-Type is kept; every other response header System.Web sends, such as
        /// Set-Cookie or Cache-Control, is dropped here, where a real web server would send it to
        /// the client.
        /// </summary>
        public override void SendKnownResponseHeader(int index, string value)
        {
            if (index == HeaderContentType)
                Resposta.TipoConteudo = value;
        }

        public override void SendResponseFromMemory(byte[] data, int length) { _saida.Write(data, 0, length); }

        public override void EndOfRequest()
        {
            Resposta.Corpo = _saida.ToArray();
            Fim.Set();
        }
    }
}
