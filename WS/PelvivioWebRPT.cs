namespace WS.PelvivioWebRPT {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2558.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="WebRPTSoap", Namespace="valsalio")]
    public class WebRPT : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public WebRPT() {
            this.Url = "http://localhost/EDIWS/WebRPT.asmx";
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("valsalio/GerarPDF", RequestNamespace="valsalio", ResponseNamespace="valsalio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RetSolicImp GerarPDF(SolicImp solicitacaoImp) {
            object[] results = this.Invoke("GerarPDF", new object[] {
                        solicitacaoImp});
            return ((RetSolicImp)(results[0]));
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="valsalio")]
    public partial class SolicImp {
        
        private string versaoField;
        
        private Rpt[] rPTField;
        
        public string versao {
            get {
                return this.versaoField;
            }
            set {
                this.versaoField = value;
            }
        }
        
        public Rpt[] RPT {
            get {
                return this.rPTField;
            }
            set {
                this.rPTField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="valsalio")]
    public partial class Rpt {
        
        private string nomeField;
        
        private byte[] arquivoRPTField;
        
        private string caminhoRPTField;
        
        private ConexaoBD conexaoBDField;
        
        private ImpItem[] impListField;
        
        public string nome {
            get {
                return this.nomeField;
            }
            set {
                this.nomeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] arquivoRPT {
            get {
                return this.arquivoRPTField;
            }
            set {
                this.arquivoRPTField = value;
            }
        }
        
        public string caminhoRPT {
            get {
                return this.caminhoRPTField;
            }
            set {
                this.caminhoRPTField = value;
            }
        }
        
        public ConexaoBD conexaoBD {
            get {
                return this.conexaoBDField;
            }
            set {
                this.conexaoBDField = value;
            }
        }
        
        public ImpItem[] impList {
            get {
                return this.impListField;
            }
            set {
                this.impListField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="valsalio")]
    public partial class ConexaoBD {
        
        private string servidorField;
        
        private string portaField;
        
        private string bancoField;
        
        private string usuarioField;
        
        private string senhaField;
        
        public string servidor {
            get {
                return this.servidorField;
            }
            set {
                this.servidorField = value;
            }
        }
        
        public string porta {
            get {
                return this.portaField;
            }
            set {
                this.portaField = value;
            }
        }
        
        public string banco {
            get {
                return this.bancoField;
            }
            set {
                this.bancoField = value;
            }
        }
        
        public string usuario {
            get {
                return this.usuarioField;
            }
            set {
                this.usuarioField = value;
            }
        }
        
        public string senha {
            get {
                return this.senhaField;
            }
            set {
                this.senhaField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="valsalio")]
    public partial class ImpItem {
        
        private string nomePDFField;
        
        private Param[] paramListField;
        
        public string nomePDF {
            get {
                return this.nomePDFField;
            }
            set {
                this.nomePDFField = value;
            }
        }
        
        public Param[] paramList {
            get {
                return this.paramListField;
            }
            set {
                this.paramListField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="valsalio")]
    public partial class Param {
        
        private string nomeField;
        
        private string valueField;
        
        public string nome {
            get {
                return this.nomeField;
            }
            set {
                this.nomeField = value;
            }
        }
        
        public string value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="valsalio")]
    public partial class RetSolicImp {
        
        private Situacaoprocessamento situacaoProcessamentoField;
        
        private string mensagemRespotaField;
        
        private RetImp[] retImpListField;
        
        public Situacaoprocessamento situacaoProcessamento {
            get {
                return this.situacaoProcessamentoField;
            }
            set {
                this.situacaoProcessamentoField = value;
            }
        }
        
        public string mensagemRespota {
            get {
                return this.mensagemRespotaField;
            }
            set {
                this.mensagemRespotaField = value;
            }
        }
        
        public RetImp[] retImpList {
            get {
                return this.retImpListField;
            }
            set {
                this.retImpListField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="valsalio")]
    public partial class RetImp {
        
        private byte[] arquivoGeradoField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] arquivoGerado {
            get {
                return this.arquivoGeradoField;
            }
            set {
                this.arquivoGeradoField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="valsalio")]
    public enum Situacaoprocessamento {
        
        OK,
    }
}
