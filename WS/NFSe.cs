namespace WS.NFSe {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2558.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="NFSeSoap", Namespace="valsalio")]
    public class NFSe : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public NFSe() {
            this.Url = "http://localhost/EDIWS/NFSe.asmx";
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("valsalio/GerarDANFSe", RequestNamespace="valsalio", ResponseNamespace="valsalio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] GerarDANFSe(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, int pSerie, int pNumeroSequenciaInicial) {
            object[] results = this.Invoke("GerarDANFSe", new object[] {
                        pGrupo,
                        pEmpresa,
                        pFilial,
                        pUnidade,
                        pDiferenciadorNumero,
                        pSerie,
                        pNumeroSequenciaInicial});
            return ((byte[])(results[0]));
        }
    }
}
