namespace ExportXML.DrateVioVirtual {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void CancelamentoDocumentoEletronicoCompletedEventHandler(object sender, CancelamentoDocumentoEletronicoCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void CertificadoDigitalAtualizaCompletedEventHandler(object sender, CertificadoDigitalAtualizaCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void CertificadosCompletedEventHandler(object sender, CertificadosCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void ConsultaCadastroCompletedEventHandler(object sender, ConsultaCadastroCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void ConsultaDocumentoCompletedEventHandler(object sender, ConsultaDocumentoCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void ConsultaSimNFeCompletaCompletedEventHandler(object sender, ConsultaSimNFeCompletaCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void ConsultaSimNFeResumidaCompletedEventHandler(object sender, ConsultaSimNFeResumidaCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void ConsultarSituacaoDocumentoCompletedEventHandler(object sender, ConsultarSituacaoDocumentoCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void ConsultarStatusServicoCompletedEventHandler(object sender, ConsultarStatusServicoCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void CopiaEletronicaFaturaCompletedEventHandler(object sender, CopiaEletronicaFaturaCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void EnviarDocumentoEletronicoCompletedEventHandler(object sender, EnviarDocumentoEletronicoCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void ExportXMLCompletedEventHandler(object sender, ExportXMLCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void ExportarXmlDynamicCompletedEventHandler(object sender, ExportarXmlDynamicCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GerarXmlEnvioCompletedEventHandler(object sender, GerarXmlEnvioCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void InutilizarDocumentoEletronicoCompletedEventHandler(object sender, InutilizarDocumentoEletronicoCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void InutilizarFaixaDocumentoEletronicoCompletedEventHandler(object sender, InutilizarFaixaDocumentoEletronicoCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void ListarArquivosLogCompletedEventHandler(object sender, ListarArquivosLogCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void RetornaConteudoLogCompletedEventHandler(object sender, RetornaConteudoLogCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void RetornoRecepcaoDocumentoEletronicoCompletedEventHandler(object sender, RetornoRecepcaoDocumentoEletronicoCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void SelectDocumentoByChaveAcessoCompletedEventHandler(object sender, SelectDocumentoByChaveAcessoCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void TestarConexaoBancoCompletedEventHandler(object sender, TestarConexaoBancoCompletedEventArgs e);
}
