namespace Captura.Core.localhost {
    using Captura.Core.frontend;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    public delegate void AtualizaInfoUsuarioCompletedEventHandler(object sender, AtualizaInfoUsuarioCompletedEventArgs e);
}
