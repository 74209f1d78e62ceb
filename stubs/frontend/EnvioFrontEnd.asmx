<%@ WebService Language="C#" Class="EnvioFrontEnd" %>
// Stand-in for the report provider's SOAP web service (EnvioFrontEnd): the six methods the client
// calls, answered from the data folder the host names (tab-separated files with a header line):
//   sistemas.txt  IDSISTEMA CDSISTEMA VERSAO          usuarios.txt  IDUSUA LOGIN SENHA
//   clientes.txt  CLIENTE POS_LOGO POS_RODAPE
//   laudos.txt    IDDOC IDUSUA CLIENTE DOCUMENTO SERVICO TITULO DATA_REAL DATA_INCLUSAO FORMATACAO MOSTRACABRODAPE
//   laudos/<IDDOC>.txt  text of each report (none: empty text)
//   clientes/<CLIENTE>/<tipo>/  image folders (imagens/logos, ass, ...) and RI/RP files named <DOCUMENTO>.*
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Web.Services;
using System.Xml;

public class FileInformation
{
    public string Name;
    public DateTime LastModified;
    public byte[] FileContent;
}

[WebService(Namespace = "http://tempuri.org/")]
public class EnvioFrontEnd : WebService
{
    // Open sessions (sessao -> idusua) and the tokens given at sign-in.
    private static Dictionary<int, int> _sessoes = new Dictionary<int, int>();
    private static List<string> _tokens = new List<string>();
    private static int _ultimaSessao;

    private static string Dados
    {
        get { return (string)AppDomain.CurrentDomain.GetData("dados"); }
    }

    private static List<Dictionary<string, string>> Tabela(string nome)
    {
        List<Dictionary<string, string>> linhas = new List<Dictionary<string, string>>();
        string[] texto = File.ReadAllLines(Path.Combine(Dados, nome), Encoding.UTF8);
        string[] colunas = texto[0].Split('\t');
        for (int i = 1; i < texto.Length; i++)
        {
            if (texto[i].Trim() == "")
                continue;
            string[] valores = texto[i].Split('\t');
            Dictionary<string, string> linha = new Dictionary<string, string>();
            for (int c = 0; c < colunas.Length; c++)
                linha[colunas[c]] = c < valores.Length ? valores[c] : "";
            linhas.Add(linha);
        }
        return linhas;
    }

    private static bool SessaoValida(int sessao, int idusua, ref string strErro)
    {
        int dono;
        lock (_sessoes)
            if (_sessoes.TryGetValue(sessao, out dono) && dono == idusua)
                return true;
        strErro = "Sessão inválida ou expirada.";
        return false;
    }

    [WebMethod]
    public string Autenticacao(int idsistema, string cdsistema, string login, string senha, string msgintra, string versao, ref int idusua, ref int sessao, string pais, string estado, string cidade, ref string strCripto, ref string strErro)
    {
        if (!Tabela("sistemas.txt").Exists(s => s["IDSISTEMA"] == idsistema.ToString() && s["CDSISTEMA"] == cdsistema))
        {
            strErro = "Sistema não cadastrado: " + cdsistema;
            return "ERRO";
        }
        Dictionary<string, string> usuario = Tabela("usuarios.txt").Find(u => string.Equals(u["LOGIN"], login, StringComparison.OrdinalIgnoreCase) && u["SENHA"] == senha);
        if (usuario == null)
        {
            strErro = "Usuário ou senha inválidos.";
            return "ERRO";
        }
        idusua = int.Parse(usuario["IDUSUA"]);
        strCripto = Guid.NewGuid().ToString("N");
        lock (_sessoes)
        {
            sessao = ++_ultimaSessao;
            _sessoes[sessao] = idusua;
            _tokens.Add(strCripto);
        }
        strErro = "";
        return "OK";
    }

    [WebMethod]
    public bool AtualizaInfoUsuario(int sessao, int idsistema, int idusua, string listainfo, ref string strErro)
    {
        if (!SessaoValida(sessao, idusua, ref strErro))
            return false;
        XmlDocument perfil = new XmlDocument();
        try
        {
            perfil.LoadXml(listainfo);
        }
        catch (XmlException ex)
        {
            strErro = "Informações do usuário inválidas: " + ex.Message;
            return false;
        }
        Directory.CreateDirectory(Path.Combine(Dados, "perfis"));
        perfil.Save(Path.Combine(Dados, Path.Combine("perfis", idusua + ".xml")));
        strErro = "";
        return true;
    }

    [WebMethod]
    public bool BuscaInfoDosLaudosTyped(int sessao, int idsistema, int idusua, string datainicio, string datafim, string dirapp, ref DataSet listadoc, ref string strErro)
    {
        if (!SessaoValida(sessao, idusua, ref strErro))
            return false;
        CultureInfo br = new CultureInfo("pt-BR");
        DateTime inicio, fim;
        if (!DateTime.TryParse(datainicio, br, DateTimeStyles.None, out inicio) || !DateTime.TryParse(datafim, br, DateTimeStyles.None, out fim))
        {
            strErro = "Período inválido: " + datainicio + " a " + datafim;
            return false;
        }
        // A final date without a time takes in the whole day.
        if (fim.TimeOfDay == TimeSpan.Zero)
            fim = fim.AddDays(1).AddTicks(-1);

        DataTable laudos = new DataTable("Laudos");
        laudos.Columns.Add("IDDOC", typeof(int));
        foreach (string coluna in new string[] { "CLIENTE", "DOCUMENTO", "SERVICO", "TITULO" })
            laudos.Columns.Add(coluna);
        laudos.Columns.Add("DATA_REAL", typeof(DateTime));
        laudos.Columns.Add("DATA_INCLUSAO", typeof(DateTime));
        laudos.Columns.Add("FORMATACAO");
        laudos.Columns.Add("MOSTRACABRODAPE");
        foreach (Dictionary<string, string> l in Tabela("laudos.txt"))
        {
            DateTime inclusao = DateTime.Parse(l["DATA_INCLUSAO"], CultureInfo.InvariantCulture);
            if (l["IDUSUA"] != idusua.ToString() || inclusao < inicio || inclusao > fim)
                continue;
            laudos.Rows.Add(int.Parse(l["IDDOC"]), l["CLIENTE"], l["DOCUMENTO"], l["SERVICO"], l["TITULO"],
                            DateTime.Parse(l["DATA_REAL"], CultureInfo.InvariantCulture), inclusao, l["FORMATACAO"], l["MOSTRACABRODAPE"]);
        }
        listadoc = new DataSet("ListaLaudos");
        listadoc.Tables.Add(laudos);
        strErro = "";
        return true;
    }

    [WebMethod]
    public bool BuscaTextoLaudoCompress(int sessao, int idsistema, int idusua, int iddoc, ref byte[] textocomp, ref string strErro)
    {
        if (!SessaoValida(sessao, idusua, ref strErro))
            return false;
        if (!Tabela("laudos.txt").Exists(l => l["IDDOC"] == iddoc.ToString() && l["IDUSUA"] == idusua.ToString()))
        {
            strErro = "Laudo não encontrado: " + iddoc;
            return false;
        }
        string arquivo = Path.Combine(Dados, Path.Combine("laudos", iddoc + ".txt"));
        byte[] texto = Encoding.Unicode.GetBytes(File.Exists(arquivo) ? File.ReadAllText(arquivo, Encoding.UTF8) : "");
        MemoryStream saida = new MemoryStream();
        using (GZipStream zip = new GZipStream(saida, CompressionMode.Compress, true))
            zip.Write(texto, 0, texto.Length);
        textocomp = saida.ToArray();
        strErro = "";
        return true;
    }

    [WebMethod]
    public FileInformation[] BrowseFolder(int idusua, string tipo, string cliente, string documento, ref string posicao, ref string erro)
    {
        List<FileInformation> arquivos = new List<FileInformation>();
        if (!Tabela("laudos.txt").Exists(l => l["IDUSUA"] == idusua.ToString() && l["CLIENTE"] == cliente && (documento == "" || l["DOCUMENTO"] == documento)))
        {
            erro = "Sem acesso aos arquivos de " + cliente + " " + documento;
            return arquivos.ToArray();
        }
        string pasta = Path.Combine(Dados, Path.Combine("clientes", Path.Combine(cliente, tipo.Replace('\\', Path.DirectorySeparatorChar))));
        if (Directory.Exists(pasta))
        {
            string[] nomes = Directory.GetFiles(pasta, documento == "" ? "*" : documento + ".*");
            Array.Sort(nomes, StringComparer.Ordinal);
            foreach (string nome in nomes)
            {
                FileInformation info = new FileInformation();
                info.Name = Path.GetFileName(nome);
                info.LastModified = File.GetLastWriteTime(nome);
                info.FileContent = File.ReadAllBytes(nome);
                arquivos.Add(info);
            }
        }
        // Logo and footer folders also tell where the client wants the image placed.
        Dictionary<string, string> dadosCliente = Tabela("clientes.txt").Find(c => c["CLIENTE"] == cliente);
        posicao = "";
        if (dadosCliente != null && tipo.EndsWith("logos"))
            posicao = dadosCliente["POS_LOGO"];
        else if (dadosCliente != null && tipo.EndsWith("rodape"))
            posicao = dadosCliente["POS_RODAPE"];
        erro = "";
        return arquivos.ToArray();
    }

    [WebMethod]
    public bool VerificarVersao(string strCripto, int idsistema, ref string versao, ref string strErro)
    {
        lock (_sessoes)
            if (!_tokens.Contains(strCripto))
            {
                strErro = "Autenticação inválida.";
                return false;
            }
        Dictionary<string, string> sistema = Tabela("sistemas.txt").Find(s => s["IDSISTEMA"] == idsistema.ToString());
        if (sistema == null)
        {
            strErro = "Sistema não cadastrado: " + idsistema;
            return false;
        }
        versao = sistema["VERSAO"];
        strErro = "";
        return true;
    }
}
