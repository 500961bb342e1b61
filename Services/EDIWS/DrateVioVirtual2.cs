namespace Services.EDIWS.DrateVioVirtual2 {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2558.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="DrateVioVirtual2Soap", Namespace="valsalio")]
    public class DrateVioVirtual2 : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public DrateVioVirtual2() {
            string urlSetting = System.Configuration.ConfigurationManager.AppSettings["UrlEDIWS"];
            if ((urlSetting != null)) {
                this.Url = urlSetting;
            }
            else {
                this.Url = "http://localhost/EDIWS/DrateVioVirtual2.asmx";
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("valsalio/EnviarLoteDocumentoEletronicoLote", RequestNamespace="valsalio", ResponseNamespace="valsalio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RetornoDrateVioVirtual2 EnviarLoteDocumentoEletronicoLote(string pChaveAcessoWS, int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroLote) {
            object[] results = this.Invoke("EnviarLoteDocumentoEletronicoLote", new object[] {
                        pChaveAcessoWS,
                        pGrupo,
                        pEmpresa,
                        pUF,
                        pTipoDocumento,
                        pNumeroLote});
            return ((RetornoDrateVioVirtual2)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("valsalio/EnviarLoteDocumentoEletronicoLoteCodigoFilial", RequestNamespace="valsalio", ResponseNamespace="valsalio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RetornoDrateVioVirtual2 EnviarLoteDocumentoEletronicoLoteCodigoFilial(string pChaveAcessoWS, int pGrupo, int pEmpresa, int pFilial, int pTipoDocumento, long pNumeroLote) {
            object[] results = this.Invoke("EnviarLoteDocumentoEletronicoLoteCodigoFilial", new object[] {
                        pChaveAcessoWS,
                        pGrupo,
                        pEmpresa,
                        pFilial,
                        pTipoDocumento,
                        pNumeroLote});
            return ((RetornoDrateVioVirtual2)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("valsalio/RetornoRecepcaoDocumentoEletronicoLote", RequestNamespace="valsalio", ResponseNamespace="valsalio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RetornoDrateVioVirtual2 RetornoRecepcaoDocumentoEletronicoLote(string pChaveAcessoWS, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, long pNumeroRecibo) {
            object[] results = this.Invoke("RetornoRecepcaoDocumentoEletronicoLote", new object[] {
                        pChaveAcessoWS,
                        pTipoDocumento,
                        pGrupo,
                        pEmpresa,
                        pFilial,
                        pUnidade,
                        pNumeroRecibo});
            return ((RetornoDrateVioVirtual2)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("valsalio/CancelamentoDocumentoEletronico", RequestNamespace="valsalio", ResponseNamespace="valsalio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RetornoDrateVioVirtual2Simples CancelamentoDocumentoEletronico(string pChaveAcessoWS, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCnpjCpfCodigoEmissorDocumento, int pDiferenciadorNumero, int pSerie, int pNumero, int pCodigoUsuario, string pJustificativa) {
            object[] results = this.Invoke("CancelamentoDocumentoEletronico", new object[] {
                        pChaveAcessoWS,
                        pTipoDocumento,
                        pGrupo,
                        pEmpresa,
                        pFilial,
                        pUnidade,
                        pCnpjCpfCodigoEmissorDocumento,
                        pDiferenciadorNumero,
                        pSerie,
                        pNumero,
                        pCodigoUsuario,
                        pJustificativa});
            return ((RetornoDrateVioVirtual2Simples)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("valsalio/InutilizarFaixa", RequestNamespace="valsalio", ResponseNamespace="valsalio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RetornoDrateVioVirtual2Simples InutilizarFaixa(string pChaveAcessoWS, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pSerie, int pCodigoUsuario, int pAno, int pNumeroInicial, int pNumeroFinal, string pJustificativa) {
            object[] results = this.Invoke("InutilizarFaixa", new object[] {
                        pChaveAcessoWS,
                        pTipoDocumento,
                        pGrupo,
                        pEmpresa,
                        pFilial,
                        pUnidade,
                        pSerie,
                        pCodigoUsuario,
                        pAno,
                        pNumeroInicial,
                        pNumeroFinal,
                        pJustificativa});
            return ((RetornoDrateVioVirtual2Simples)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("valsalio/ConsultarStatusServico", RequestNamespace="valsalio", ResponseNamespace="valsalio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RetornoDrateVioVirtual2Simples ConsultarStatusServico(string pChaveAcessoWS, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade) {
            object[] results = this.Invoke("ConsultarStatusServico", new object[] {
                        pChaveAcessoWS,
                        pTipoDocumento,
                        pGrupo,
                        pEmpresa,
                        pFilial,
                        pUnidade});
            return ((RetornoDrateVioVirtual2Simples)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("valsalio/SincronizarDocumentoEletronico", RequestNamespace="valsalio", ResponseNamespace="valsalio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RetornoDrateVioVirtual2Simples SincronizarDocumentoEletronico(string pChaveAcessoWS, string pChaveAcessoDocumento) {
            object[] results = this.Invoke("SincronizarDocumentoEletronico", new object[] {
                        pChaveAcessoWS,
                        pChaveAcessoDocumento});
            return ((RetornoDrateVioVirtual2Simples)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("valsalio/SincronizarDocumentoEletronicoPKDoc", RequestNamespace="valsalio", ResponseNamespace="valsalio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RetornoDrateVioVirtual2Simples SincronizarDocumentoEletronicoPKDoc(string pChaveAcessoWS, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCnpjCpfCodigoEmissor, int pDiferenciadorNumero, int pSerie, int pNumero) {
            object[] results = this.Invoke("SincronizarDocumentoEletronicoPKDoc", new object[] {
                        pChaveAcessoWS,
                        pTipoDocumento,
                        pGrupo,
                        pEmpresa,
                        pFilial,
                        pUnidade,
                        pCnpjCpfCodigoEmissor,
                        pDiferenciadorNumero,
                        pSerie,
                        pNumero});
            return ((RetornoDrateVioVirtual2Simples)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("valsalio/ConsultarDocumentoEletronicoTerceiro", RequestNamespace="valsalio", ResponseNamespace="valsalio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode ConsultarDocumentoEletronicoTerceiro(string pChaveAcessoWS, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pChaveAcesso) {
            object[] results = this.Invoke("ConsultarDocumentoEletronicoTerceiro", new object[] {
                        pChaveAcessoWS,
                        pGrupo,
                        pEmpresa,
                        pFilial,
                        pUnidade,
                        pChaveAcesso});
            return ((System.Xml.XmlNode)(results[0]));
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="valsalio")]
    public partial class RetornoDrateVioVirtual2 {
        
        private SituacaoProcessamento situacaoProcessamentoField;
        
        private string mensagemField;
        
        public SituacaoProcessamento SituacaoProcessamento {
            get {
                return this.situacaoProcessamentoField;
            }
            set {
                this.situacaoProcessamentoField = value;
            }
        }
        
        public string Mensagem {
            get {
                return this.mensagemField;
            }
            set {
                this.mensagemField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="valsalio")]
    public enum SituacaoProcessamento {
        
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        Item1,
        
        [System.Xml.Serialization.XmlEnumAttribute("2")]
        Item2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="valsalio")]
    public partial class RetornoDrateVioVirtual2Simples {
        
        private bool codigoRetornoField;
        
        private string descricaoRetornoField;
        
        public bool CodigoRetorno {
            get {
                return this.codigoRetornoField;
            }
            set {
                this.codigoRetornoField = value;
            }
        }
        
        public string DescricaoRetorno {
            get {
                return this.descricaoRetornoField;
            }
            set {
                this.descricaoRetornoField = value;
            }
        }
    }
}
