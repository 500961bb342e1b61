namespace Services.EDIWS.SimConsulta {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2558.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="SimConsultaSoap", Namespace="valsalio")]
    public class SimConsulta : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public SimConsulta() {
            this.Url = "http://localhost/EDIWS/SimConsulta.asmx";
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("valsalio/ConsultaSimNFeResumida", RequestNamespace="valsalio", ResponseNamespace="valsalio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RetornoWSSimConsulta ConsultaSimNFeResumida(int grupo, int empresa, int filial, string chaveAcesso) {
            object[] results = this.Invoke("ConsultaSimNFeResumida", new object[] {
                        grupo,
                        empresa,
                        filial,
                        chaveAcesso});
            return ((RetornoWSSimConsulta)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("valsalio/ConsultaSimNFeCompleta", RequestNamespace="valsalio", ResponseNamespace="valsalio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RetornoWSSimConsulta ConsultaSimNFeCompleta(int grupo, int empresa, int filial, string chaveAcesso, bool gravarXmlTabela) {
            object[] results = this.Invoke("ConsultaSimNFeCompleta", new object[] {
                        grupo,
                        empresa,
                        filial,
                        chaveAcesso,
                        gravarXmlTabela});
            return ((RetornoWSSimConsulta)(results[0]));
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="valsalio")]
    public partial class RetornoWSSimConsulta {
        
        private bool erroField;
        
        private string conteudoxmlField;
        
        public bool erro {
            get {
                return this.erroField;
            }
            set {
                this.erroField = value;
            }
        }
        
        public string conteudoxml {
            get {
                return this.conteudoxmlField;
            }
            set {
                this.conteudoxmlField = value;
            }
        }
    }
}
