namespace Captura.Core.frontend {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.Data;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="EnvioFrontEndSoap", Namespace="http://tempuri.org/")]
    public partial class EnvioFrontEnd : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public EnvioFrontEnd() {
            this.Url = global::Captura.Core.Properties.Settings.Default.frontend_EnvioFrontEnd;
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/Autenticacao", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string Autenticacao(int idsistema, string cdsistema, string login, string senha, string msgintra, string versao, ref int idusua, ref int sessao, string pais, string estado, string cidade, ref string strCripto, ref string strErro) {
            object[] results = this.Invoke("Autenticacao", new object[] {
                        idsistema,
                        cdsistema,
                        login,
                        senha,
                        msgintra,
                        versao,
                        idusua,
                        sessao,
                        pais,
                        estado,
                        cidade,
                        strCripto,
                        strErro});
            idusua = ((int)(results[1]));
            sessao = ((int)(results[2]));
            strCripto = ((string)(results[3]));
            strErro = ((string)(results[4]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/AtualizaInfoUsuario", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool AtualizaInfoUsuario(int sessao, int idsistema, int idusua, string listainfo, ref string strErro) {
            object[] results = this.Invoke("AtualizaInfoUsuario", new object[] {
                        sessao,
                        idsistema,
                        idusua,
                        listainfo,
                        strErro});
            strErro = ((string)(results[1]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/BuscaInfoDosLaudosTyped", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool BuscaInfoDosLaudosTyped(int sessao, int idsistema, int idusua, string datainicio, string datafim, string dirapp, ref System.Data.DataSet listadoc, ref string strErro) {
            object[] results = this.Invoke("BuscaInfoDosLaudosTyped", new object[] {
                        sessao,
                        idsistema,
                        idusua,
                        datainicio,
                        datafim,
                        dirapp,
                        listadoc,
                        strErro});
            listadoc = ((System.Data.DataSet)(results[1]));
            strErro = ((string)(results[2]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/BuscaTextoLaudoCompress", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool BuscaTextoLaudoCompress(int sessao, int idsistema, int idusua, int iddoc, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] ref byte[] textocomp, ref string strErro) {
            object[] results = this.Invoke("BuscaTextoLaudoCompress", new object[] {
                        sessao,
                        idsistema,
                        idusua,
                        iddoc,
                        textocomp,
                        strErro});
            textocomp = ((byte[])(results[1]));
            strErro = ((string)(results[2]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/BrowseFolder", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public FileInformation[] BrowseFolder(int idusua, string tipo, string cliente, string documento, ref string posicao, ref string erro) {
            object[] results = this.Invoke("BrowseFolder", new object[] {
                        idusua,
                        tipo,
                        cliente,
                        documento,
                        posicao,
                        erro});
            posicao = ((string)(results[1]));
            erro = ((string)(results[2]));
            return ((FileInformation[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/VerificarVersao", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool VerificarVersao(string strCripto, int idsistema, ref string versao, ref string strErro) {
            object[] results = this.Invoke("VerificarVersao", new object[] {
                        strCripto,
                        idsistema,
                        versao,
                        strErro});
            versao = ((string)(results[1]));
            strErro = ((string)(results[2]));
            return ((bool)(results[0]));
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1038.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class FileInformation {
        
        private string nameField;
        
        private System.DateTime lastModifiedField;
        
        private byte[] fileContentField;
        
        /// <remarks/>
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime LastModified {
            get {
                return this.lastModifiedField;
            }
            set {
                this.lastModifiedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] FileContent {
            get {
                return this.fileContentField;
            }
            set {
                this.fileContentField = value;
            }
        }
    }
}
