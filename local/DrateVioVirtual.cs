namespace local {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2558.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="DrateVioVirtualSoap", Namespace="valsalio")]
    public class DrateVioVirtual : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback EnviarDocumentoEletronicoOperationCompleted;
        
        private System.Threading.SendOrPostCallback SelectDocumentoByChaveAcessoOperationCompleted;
        
        private System.Threading.SendOrPostCallback DocumentoPossuiXMLOperationCompleted;
        
        private System.Threading.SendOrPostCallback ExportarXmlDynamicOperationCompleted;
        
        private System.Threading.SendOrPostCallback GerarXmlEnvioOperationCompleted;
        
        private System.Threading.SendOrPostCallback CopiaEletronicaFaturaOperationCompleted;
        
        private System.Threading.SendOrPostCallback EnviarEmailParaDratevioOperationCompleted;
        
        private System.Threading.SendOrPostCallback RetornoRecepcaoDocumentoEletronicoOperationCompleted;
        
        private System.Threading.SendOrPostCallback ConsultarSituacaoDocumentoOperationCompleted;
        
        private System.Threading.SendOrPostCallback CancelamentoDocumentoEletronicoOperationCompleted;
        
        private System.Threading.SendOrPostCallback InutilizarDocumentoEletronicoOperationCompleted;
        
        private System.Threading.SendOrPostCallback InutilizarFaixaDocumentoEletronicoOperationCompleted;
        
        private System.Threading.SendOrPostCallback ConsultarStatusServicoOperationCompleted;
        
        private System.Threading.SendOrPostCallback ListarArquivosLogOperationCompleted;
        
        private System.Threading.SendOrPostCallback RetornaConteudoLogOperationCompleted;
        
        public DrateVioVirtual() {
            string urlSetting = System.Configuration.ConfigurationManager.AppSettings["local.DrateVioVirtual"];
            if ((urlSetting != null)) {
                this.Url = urlSetting;
            }
            else {
                this.Url = "http://localhost:1596/WS/DrateVioVirtual.asmx";
            }
        }
        
        public event EnviarDocumentoEletronicoCompletedEventHandler EnviarDocumentoEletronicoCompleted;
        
        public event SelectDocumentoByChaveAcessoCompletedEventHandler SelectDocumentoByChaveAcessoCompleted;
        
        public event DocumentoPossuiXMLCompletedEventHandler DocumentoPossuiXMLCompleted;
        
        public event ExportarXmlDynamicCompletedEventHandler ExportarXmlDynamicCompleted;
        
        public event GerarXmlEnvioCompletedEventHandler GerarXmlEnvioCompleted;
        
        public event CopiaEletronicaFaturaCompletedEventHandler CopiaEletronicaFaturaCompleted;
        
        public event EnviarEmailParaDratevioCompletedEventHandler EnviarEmailParaDratevioCompleted;
        
        public event RetornoRecepcaoDocumentoEletronicoCompletedEventHandler RetornoRecepcaoDocumentoEletronicoCompleted;
        
        public event ConsultarSituacaoDocumentoCompletedEventHandler ConsultarSituacaoDocumentoCompleted;
        
        public event CancelamentoDocumentoEletronicoCompletedEventHandler CancelamentoDocumentoEletronicoCompleted;
        
        public event InutilizarDocumentoEletronicoCompletedEventHandler InutilizarDocumentoEletronicoCompleted;
        
        public event InutilizarFaixaDocumentoEletronicoCompletedEventHandler InutilizarFaixaDocumentoEletronicoCompleted;
        
        public event ConsultarStatusServicoCompletedEventHandler ConsultarStatusServicoCompleted;
        
        public event ListarArquivosLogCompletedEventHandler ListarArquivosLogCompleted;
        
        public event RetornaConteudoLogCompletedEventHandler RetornaConteudoLogCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("valsalio/EnviarDocumentoEletronico", RequestNamespace="valsalio", ResponseNamespace="valsalio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Retorno EnviarDocumentoEletronico(string pChaveAcesso, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pCodigoUsuario, long pNumeroLote) {
            object[] results = this.Invoke("EnviarDocumentoEletronico", new object[] {
                        pChaveAcesso,
                        pTipoDocumento,
                        pGrupo,
                        pEmpresa,
                        pFilial,
                        pUnidade,
                        pCodigoUsuario,
                        pNumeroLote});
            return ((Retorno)(results[0]));
        }
        
        public System.IAsyncResult BeginEnviarDocumentoEletronico(string pChaveAcesso, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pCodigoUsuario, long pNumeroLote, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("EnviarDocumentoEletronico", new object[] {
                        pChaveAcesso,
                        pTipoDocumento,
                        pGrupo,
                        pEmpresa,
                        pFilial,
                        pUnidade,
                        pCodigoUsuario,
                        pNumeroLote}, callback, asyncState);
        }
        
        public Retorno EndEnviarDocumentoEletronico(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Retorno)(results[0]));
        }
        
        public void EnviarDocumentoEletronicoAsync(string pChaveAcesso, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pCodigoUsuario, long pNumeroLote) {
            this.EnviarDocumentoEletronicoAsync(pChaveAcesso, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pCodigoUsuario, pNumeroLote, null);
        }
        
        public void EnviarDocumentoEletronicoAsync(string pChaveAcesso, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pCodigoUsuario, long pNumeroLote, object userState) {
            if ((this.EnviarDocumentoEletronicoOperationCompleted == null)) {
                this.EnviarDocumentoEletronicoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnEnviarDocumentoEletronicoOperationCompleted);
            }
            this.InvokeAsync("EnviarDocumentoEletronico", new object[] {
                        pChaveAcesso,
                        pTipoDocumento,
                        pGrupo,
                        pEmpresa,
                        pFilial,
                        pUnidade,
                        pCodigoUsuario,
                        pNumeroLote}, this.EnviarDocumentoEletronicoOperationCompleted, userState);
        }
        
        private void OnEnviarDocumentoEletronicoOperationCompleted(object arg) {
            if ((this.EnviarDocumentoEletronicoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.EnviarDocumentoEletronicoCompleted(this, new EnviarDocumentoEletronicoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("valsalio/SelectDocumentoByChaveAcesso", RequestNamespace="valsalio", ResponseNamespace="valsalio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DocumentoEletronicoLote_Documento SelectDocumentoByChaveAcesso(string pChaveAcesso) {
            object[] results = this.Invoke("SelectDocumentoByChaveAcesso", new object[] {
                        pChaveAcesso});
            return ((DocumentoEletronicoLote_Documento)(results[0]));
        }
        
        public System.IAsyncResult BeginSelectDocumentoByChaveAcesso(string pChaveAcesso, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SelectDocumentoByChaveAcesso", new object[] {
                        pChaveAcesso}, callback, asyncState);
        }
        
        public DocumentoEletronicoLote_Documento EndSelectDocumentoByChaveAcesso(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((DocumentoEletronicoLote_Documento)(results[0]));
        }
        
        public void SelectDocumentoByChaveAcessoAsync(string pChaveAcesso) {
            this.SelectDocumentoByChaveAcessoAsync(pChaveAcesso, null);
        }
        
        public void SelectDocumentoByChaveAcessoAsync(string pChaveAcesso, object userState) {
            if ((this.SelectDocumentoByChaveAcessoOperationCompleted == null)) {
                this.SelectDocumentoByChaveAcessoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSelectDocumentoByChaveAcessoOperationCompleted);
            }
            this.InvokeAsync("SelectDocumentoByChaveAcesso", new object[] {
                        pChaveAcesso}, this.SelectDocumentoByChaveAcessoOperationCompleted, userState);
        }
        
        private void OnSelectDocumentoByChaveAcessoOperationCompleted(object arg) {
            if ((this.SelectDocumentoByChaveAcessoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SelectDocumentoByChaveAcessoCompleted(this, new SelectDocumentoByChaveAcessoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("valsalio/DocumentoPossuiXML", RequestNamespace="valsalio", ResponseNamespace="valsalio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool DocumentoPossuiXML(int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroLote) {
            object[] results = this.Invoke("DocumentoPossuiXML", new object[] {
                        pGrupo,
                        pEmpresa,
                        pUF,
                        pTipoDocumento,
                        pNumeroLote});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginDocumentoPossuiXML(int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroLote, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DocumentoPossuiXML", new object[] {
                        pGrupo,
                        pEmpresa,
                        pUF,
                        pTipoDocumento,
                        pNumeroLote}, callback, asyncState);
        }
        
        public bool EndDocumentoPossuiXML(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        public void DocumentoPossuiXMLAsync(int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroLote) {
            this.DocumentoPossuiXMLAsync(pGrupo, pEmpresa, pUF, pTipoDocumento, pNumeroLote, null);
        }
        
        public void DocumentoPossuiXMLAsync(int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroLote, object userState) {
            if ((this.DocumentoPossuiXMLOperationCompleted == null)) {
                this.DocumentoPossuiXMLOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDocumentoPossuiXMLOperationCompleted);
            }
            this.InvokeAsync("DocumentoPossuiXML", new object[] {
                        pGrupo,
                        pEmpresa,
                        pUF,
                        pTipoDocumento,
                        pNumeroLote}, this.DocumentoPossuiXMLOperationCompleted, userState);
        }
        
        private void OnDocumentoPossuiXMLOperationCompleted(object arg) {
            if ((this.DocumentoPossuiXMLCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DocumentoPossuiXMLCompleted(this, new DocumentoPossuiXMLCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("valsalio/ExportarXmlDynamic", RequestNamespace="valsalio", ResponseNamespace="valsalio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ExportarXmlDynamic(int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroLote,  string pChaveAcessoDocumentoEletronico, string versao) {
            object[] results = this.Invoke("ExportarXmlDynamic", new object[] {
                        pGrupo,
                        pEmpresa,
                        pUF,
                        pTipoDocumento,
                        pNumeroLote,
                        pChaveAcessoDocumentoEletronico,
                        versao});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginExportarXmlDynamic(int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroLote, string pChaveAcessoDocumentoEletronico, string versao, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ExportarXmlDynamic", new object[] {
                        pGrupo,
                        pEmpresa,
                        pUF,
                        pTipoDocumento,
                        pNumeroLote,
                        pChaveAcessoDocumentoEletronico,
                        versao}, callback, asyncState);
        }
        
        public string EndExportarXmlDynamic(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void ExportarXmlDynamicAsync(int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroLote, string pChaveAcessoDocumentoEletronico, string versao) {
            this.ExportarXmlDynamicAsync(pGrupo, pEmpresa, pUF, pTipoDocumento, pNumeroLote, pChaveAcessoDocumentoEletronico, versao, null);
        }
        
        public void ExportarXmlDynamicAsync(int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroLote, string pChaveAcessoDocumentoEletronico, string versao, object userState) {
            if ((this.ExportarXmlDynamicOperationCompleted == null)) {
                this.ExportarXmlDynamicOperationCompleted = new System.Threading.SendOrPostCallback(this.OnExportarXmlDynamicOperationCompleted);
            }
            this.InvokeAsync("ExportarXmlDynamic", new object[] {
                        pGrupo,
                        pEmpresa,
                        pUF,
                        pTipoDocumento,
                        pNumeroLote,
                        pChaveAcessoDocumentoEletronico,
                        versao}, this.ExportarXmlDynamicOperationCompleted, userState);
        }
        
        private void OnExportarXmlDynamicOperationCompleted(object arg) {
            if ((this.ExportarXmlDynamicCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ExportarXmlDynamicCompleted(this, new ExportarXmlDynamicCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("valsalio/GerarXmlEnvio", RequestNamespace="valsalio", ResponseNamespace="valsalio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GerarXmlEnvio(int pGrupo, int pEmpresa, int pTipoDocumento,
                                    int pFilial, int pUnidade, string pUF,
                                    int pCodigoUsuario, long pNumeroLote) {
            object[] results = this.Invoke("GerarXmlEnvio", new object[] {
                        pGrupo,
                        pEmpresa,
                        pTipoDocumento,
                        pFilial,
                        pUnidade,
                        pUF,
                        pCodigoUsuario,                        
                        pNumeroLote});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginGerarXmlEnvio(int pGrupo, int pEmpresa, int pTipoDocumento, int pFilial, int pUnidade,
                                                        string pUF, int pCodigoUsuario, long pNumeroLote,
                                                        System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GerarXmlEnvio", new object[] {
                        pGrupo,
                        pEmpresa,
                        pTipoDocumento,
                        pFilial,
                        pUnidade,
                        pUF,
                        pCodigoUsuario,                        
                        pNumeroLote}, callback, asyncState);
        }
        
        public bool EndGerarXmlEnvio(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        public void GerarXmlEnvioAsync(int pGrupo, int pEmpresa, int pTipoDocumento, int pFilial, int pUnidade, string pUF, int pCodigoUsuario, long pNumeroLote) {
            this.GerarXmlEnvioAsync(pGrupo, pEmpresa, pTipoDocumento, pFilial, pUnidade, pUF, pCodigoUsuario, pNumeroLote, null);
        }
        
        public void GerarXmlEnvioAsync(int pGrupo, int pEmpresa, int pTipoDocumento, int pFilial, int pUnidade,
                                        string pUF, int pCodigoUsuario, long pNumeroLote, object userState) {
            if ((this.GerarXmlEnvioOperationCompleted == null)) {
                this.GerarXmlEnvioOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGerarXmlEnvioOperationCompleted);
            }
            this.InvokeAsync("GerarXmlEnvio", new object[] {
                        pGrupo,
                        pEmpresa,
                        pTipoDocumento,
                        pFilial,
                        pUnidade,
                        pUF,
                        pCodigoUsuario,                        
                        pNumeroLote}, this.GerarXmlEnvioOperationCompleted, userState);
        }
        
        private void OnGerarXmlEnvioOperationCompleted(object arg) {
            if ((this.GerarXmlEnvioCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GerarXmlEnvioCompleted(this, new GerarXmlEnvioCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("valsalio/CopiaEletronicaFatura", RequestNamespace="valsalio", ResponseNamespace="valsalio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Retorno CopiaEletronicaFatura(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pSequencia) {
            object[] results = this.Invoke("CopiaEletronicaFatura", new object[] {
                        pGrupo,
                        pEmpresa,
                        pFilial,
                        pUnidade,
                        pSequencia});
            return ((Retorno)(results[0]));
        }
        
        public System.IAsyncResult BeginCopiaEletronicaFatura(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pSequencia, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CopiaEletronicaFatura", new object[] {
                        pGrupo,
                        pEmpresa,
                        pFilial,
                        pUnidade,
                        pSequencia}, callback, asyncState);
        }
        
        public Retorno EndCopiaEletronicaFatura(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Retorno)(results[0]));
        }
        
        public void CopiaEletronicaFaturaAsync(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pSequencia) {
            this.CopiaEletronicaFaturaAsync(pGrupo, pEmpresa, pFilial, pUnidade, pSequencia, null);
        }
        
        public void CopiaEletronicaFaturaAsync(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pSequencia, object userState) {
            if ((this.CopiaEletronicaFaturaOperationCompleted == null)) {
                this.CopiaEletronicaFaturaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCopiaEletronicaFaturaOperationCompleted);
            }
            this.InvokeAsync("CopiaEletronicaFatura", new object[] {
                        pGrupo,
                        pEmpresa,
                        pFilial,
                        pUnidade,
                        pSequencia}, this.CopiaEletronicaFaturaOperationCompleted, userState);
        }
        
        private void OnCopiaEletronicaFaturaOperationCompleted(object arg) {
            if ((this.CopiaEletronicaFaturaCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CopiaEletronicaFaturaCompleted(this, new CopiaEletronicaFaturaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("valsalio/EnviarEmailParaDratevio", RequestNamespace="valsalio", ResponseNamespace="valsalio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Retorno EnviarEmailParaDratevio(string pEmail) {
            object[] results = this.Invoke("EnviarEmailParaDratevio", new object[] {
                        pEmail});
            return ((Retorno)(results[0]));
        }
        
        public System.IAsyncResult BeginEnviarEmailParaDratevio(string pEmail, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("EnviarEmailParaDratevio", new object[] {
                        pEmail}, callback, asyncState);
        }
        
        public Retorno EndEnviarEmailParaDratevio(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Retorno)(results[0]));
        }
        
        public void EnviarEmailParaDratevioAsync(string pEmail) {
            this.EnviarEmailParaDratevioAsync(pEmail, null);
        }
        
        public void EnviarEmailParaDratevioAsync(string pEmail, object userState) {
            if ((this.EnviarEmailParaDratevioOperationCompleted == null)) {
                this.EnviarEmailParaDratevioOperationCompleted = new System.Threading.SendOrPostCallback(this.OnEnviarEmailParaDratevioOperationCompleted);
            }
            this.InvokeAsync("EnviarEmailParaDratevio", new object[] {
                        pEmail}, this.EnviarEmailParaDratevioOperationCompleted, userState);
        }
        
        private void OnEnviarEmailParaDratevioOperationCompleted(object arg) {
            if ((this.EnviarEmailParaDratevioCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.EnviarEmailParaDratevioCompleted(this, new EnviarEmailParaDratevioCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("valsalio/RetornoRecepcaoDocumentoEletronico", RequestNamespace="valsalio", ResponseNamespace="valsalio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Retorno RetornoRecepcaoDocumentoEletronico(string pChaveAcesso, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pNumeroRecibo) {
            object[] results = this.Invoke("RetornoRecepcaoDocumentoEletronico", new object[] {
                        pChaveAcesso,
                        pTipoDocumento,
                        pGrupo,
                        pEmpresa,
                        pFilial,
                        pUnidade,
                        pNumeroRecibo});
            return ((Retorno)(results[0]));
        }
        
        public System.IAsyncResult BeginRetornoRecepcaoDocumentoEletronico(string pChaveAcesso, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pNumeroRecibo, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RetornoRecepcaoDocumentoEletronico", new object[] {
                        pChaveAcesso,
                        pTipoDocumento,
                        pGrupo,
                        pEmpresa,
                        pFilial,
                        pUnidade,
                        pNumeroRecibo}, callback, asyncState);
        }
        
        public Retorno EndRetornoRecepcaoDocumentoEletronico(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Retorno)(results[0]));
        }
        
        public void RetornoRecepcaoDocumentoEletronicoAsync(string pChaveAcesso, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pNumeroRecibo) {
            this.RetornoRecepcaoDocumentoEletronicoAsync(pChaveAcesso, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pNumeroRecibo, null);
        }
        
        public void RetornoRecepcaoDocumentoEletronicoAsync(string pChaveAcesso, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pNumeroRecibo, object userState) {
            if ((this.RetornoRecepcaoDocumentoEletronicoOperationCompleted == null)) {
                this.RetornoRecepcaoDocumentoEletronicoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRetornoRecepcaoDocumentoEletronicoOperationCompleted);
            }
            this.InvokeAsync("RetornoRecepcaoDocumentoEletronico", new object[] {
                        pChaveAcesso,
                        pTipoDocumento,
                        pGrupo,
                        pEmpresa,
                        pFilial,
                        pUnidade,
                        pNumeroRecibo}, this.RetornoRecepcaoDocumentoEletronicoOperationCompleted, userState);
        }
        
        private void OnRetornoRecepcaoDocumentoEletronicoOperationCompleted(object arg) {
            if ((this.RetornoRecepcaoDocumentoEletronicoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RetornoRecepcaoDocumentoEletronicoCompleted(this, new RetornoRecepcaoDocumentoEletronicoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("valsalio/ConsultarSituacaoDocumento", RequestNamespace="valsalio", ResponseNamespace="valsalio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode ConsultarSituacaoDocumento(string pChaveAcesso, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCnpjCpfCodigoEmissor, int pDiferenciadorNumero, int pSerie, int pNumero) {
            object[] results = this.Invoke("ConsultarSituacaoDocumento", new object[] {
                        pChaveAcesso,
                        pTipoDocumento,
                        pGrupo,
                        pEmpresa,
                        pFilial,
                        pUnidade,
                        pCnpjCpfCodigoEmissor,
                        pDiferenciadorNumero,
                        pSerie,
                        pNumero});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        public System.IAsyncResult BeginConsultarSituacaoDocumento(string pChaveAcesso, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCnpjCpfCodigoEmissor, int pDiferenciadorNumero, int pSerie, int pNumero, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ConsultarSituacaoDocumento", new object[] {
                        pChaveAcesso,
                        pTipoDocumento,
                        pGrupo,
                        pEmpresa,
                        pFilial,
                        pUnidade,
                        pCnpjCpfCodigoEmissor,
                        pDiferenciadorNumero,
                        pSerie,
                        pNumero}, callback, asyncState);
        }
        
        public System.Xml.XmlNode EndConsultarSituacaoDocumento(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        public void ConsultarSituacaoDocumentoAsync(string pChaveAcesso, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCnpjCpfCodigoEmissor, int pDiferenciadorNumero, int pSerie, int pNumero) {
            this.ConsultarSituacaoDocumentoAsync(pChaveAcesso, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pCnpjCpfCodigoEmissor, pDiferenciadorNumero, pSerie, pNumero, null);
        }
        
        public void ConsultarSituacaoDocumentoAsync(string pChaveAcesso, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCnpjCpfCodigoEmissor, int pDiferenciadorNumero, int pSerie, int pNumero, object userState) {
            if ((this.ConsultarSituacaoDocumentoOperationCompleted == null)) {
                this.ConsultarSituacaoDocumentoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnConsultarSituacaoDocumentoOperationCompleted);
            }
            this.InvokeAsync("ConsultarSituacaoDocumento", new object[] {
                        pChaveAcesso,
                        pTipoDocumento,
                        pGrupo,
                        pEmpresa,
                        pFilial,
                        pUnidade,
                        pCnpjCpfCodigoEmissor,
                        pDiferenciadorNumero,
                        pSerie,
                        pNumero}, this.ConsultarSituacaoDocumentoOperationCompleted, userState);
        }
        
        private void OnConsultarSituacaoDocumentoOperationCompleted(object arg) {
            if ((this.ConsultarSituacaoDocumentoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ConsultarSituacaoDocumentoCompleted(this, new ConsultarSituacaoDocumentoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("valsalio/CancelamentoDocumentoEletronico", RequestNamespace="valsalio", ResponseNamespace="valsalio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Retorno CancelamentoDocumentoEletronico(string pChaveAcesso, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCnpjCpfCodigoEmissorDocumento, int pDiferenciadorNumero, int pSerie, int pNumero, int pCodigoUsuario, string pJustificativa) {
            object[] results = this.Invoke("CancelamentoDocumentoEletronico", new object[] {
                        pChaveAcesso,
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
            return ((Retorno)(results[0]));
        }
        
        public System.IAsyncResult BeginCancelamentoDocumentoEletronico(string pChaveAcesso, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCnpjCpfCodigoEmissorDocumento, int pDiferenciadorNumero, int pSerie, int pNumero, int pCodigoUsuario, string pJustificativa, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CancelamentoDocumentoEletronico", new object[] {
                        pChaveAcesso,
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
                        pJustificativa}, callback, asyncState);
        }
        
        public Retorno EndCancelamentoDocumentoEletronico(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Retorno)(results[0]));
        }
        
        public void CancelamentoDocumentoEletronicoAsync(string pChaveAcesso, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCnpjCpfCodigoEmissorDocumento, int pDiferenciadorNumero, int pSerie, int pNumero, int pCodigoUsuario, string pJustificativa) {
            this.CancelamentoDocumentoEletronicoAsync(pChaveAcesso, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pCnpjCpfCodigoEmissorDocumento, pDiferenciadorNumero, pSerie, pNumero, pCodigoUsuario, pJustificativa, null);
        }
        
        public void CancelamentoDocumentoEletronicoAsync(string pChaveAcesso, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCnpjCpfCodigoEmissorDocumento, int pDiferenciadorNumero, int pSerie, int pNumero, int pCodigoUsuario, string pJustificativa, object userState) {
            if ((this.CancelamentoDocumentoEletronicoOperationCompleted == null)) {
                this.CancelamentoDocumentoEletronicoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCancelamentoDocumentoEletronicoOperationCompleted);
            }
            this.InvokeAsync("CancelamentoDocumentoEletronico", new object[] {
                        pChaveAcesso,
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
                        pJustificativa}, this.CancelamentoDocumentoEletronicoOperationCompleted, userState);
        }
        
        private void OnCancelamentoDocumentoEletronicoOperationCompleted(object arg) {
            if ((this.CancelamentoDocumentoEletronicoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CancelamentoDocumentoEletronicoCompleted(this, new CancelamentoDocumentoEletronicoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("valsalio/InutilizarDocumentoEletronico", RequestNamespace="valsalio", ResponseNamespace="valsalio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode InutilizarDocumentoEletronico(string pChaveAcesso, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pSerie, int pNumeroInicial, int pNumeroFinal, string pAno, int pCodigoUsuario, string pJustificativa) {
            object[] results = this.Invoke("InutilizarDocumentoEletronico", new object[] {
                        pChaveAcesso,
                        pTipoDocumento,
                        pGrupo,
                        pEmpresa,
                        pFilial,
                        pUnidade,
                        pSerie,
                        pNumeroInicial,
                        pNumeroFinal,
                        pAno,
                        pCodigoUsuario,
                        pJustificativa});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        public System.IAsyncResult BeginInutilizarDocumentoEletronico(string pChaveAcesso, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pSerie, int pNumeroInicial, int pNumeroFinal, string pAno, int pCodigoUsuario, string pJustificativa, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("InutilizarDocumentoEletronico", new object[] {
                        pChaveAcesso,
                        pTipoDocumento,
                        pGrupo,
                        pEmpresa,
                        pFilial,
                        pUnidade,
                        pSerie,
                        pNumeroInicial,
                        pNumeroFinal,
                        pAno,
                        pCodigoUsuario,
                        pJustificativa}, callback, asyncState);
        }
        
        public System.Xml.XmlNode EndInutilizarDocumentoEletronico(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        public void InutilizarDocumentoEletronicoAsync(string pChaveAcesso, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pSerie, int pNumeroInicial, int pNumeroFinal, string pAno, int pCodigoUsuario, string pJustificativa) {
            this.InutilizarDocumentoEletronicoAsync(pChaveAcesso, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pSerie, pNumeroInicial, pNumeroFinal, pAno, pCodigoUsuario, pJustificativa, null);
        }
        
        public void InutilizarDocumentoEletronicoAsync(string pChaveAcesso, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pSerie, int pNumeroInicial, int pNumeroFinal, string pAno, int pCodigoUsuario, string pJustificativa, object userState) {
            if ((this.InutilizarDocumentoEletronicoOperationCompleted == null)) {
                this.InutilizarDocumentoEletronicoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnInutilizarDocumentoEletronicoOperationCompleted);
            }
            this.InvokeAsync("InutilizarDocumentoEletronico", new object[] {
                        pChaveAcesso,
                        pTipoDocumento,
                        pGrupo,
                        pEmpresa,
                        pFilial,
                        pUnidade,
                        pSerie,
                        pNumeroInicial,
                        pNumeroFinal,
                        pAno,
                        pCodigoUsuario,
                        pJustificativa}, this.InutilizarDocumentoEletronicoOperationCompleted, userState);
        }
        
        private void OnInutilizarDocumentoEletronicoOperationCompleted(object arg) {
            if ((this.InutilizarDocumentoEletronicoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.InutilizarDocumentoEletronicoCompleted(this, new InutilizarDocumentoEletronicoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("valsalio/InutilizarFaixaDocumentoEletronico", RequestNamespace="valsalio", ResponseNamespace="valsalio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void InutilizarFaixaDocumentoEletronico(string pChaveAcesso, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pSerie, int pNumeroInicial, int pNumeroFinal, string pAno, int pCodigoUsuario, string pJustificativa) {
            this.Invoke("InutilizarFaixaDocumentoEletronico", new object[] {
                        pChaveAcesso,
                        pTipoDocumento,
                        pGrupo,
                        pEmpresa,
                        pFilial,
                        pUnidade,
                        pSerie,
                        pNumeroInicial,
                        pNumeroFinal,
                        pAno,
                        pCodigoUsuario,
                        pJustificativa});
        }
        
        public System.IAsyncResult BeginInutilizarFaixaDocumentoEletronico(string pChaveAcesso, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pSerie, int pNumeroInicial, int pNumeroFinal, string pAno, int pCodigoUsuario, string pJustificativa, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("InutilizarFaixaDocumentoEletronico", new object[] {
                        pChaveAcesso,
                        pTipoDocumento,
                        pGrupo,
                        pEmpresa,
                        pFilial,
                        pUnidade,
                        pSerie,
                        pNumeroInicial,
                        pNumeroFinal,
                        pAno,
                        pCodigoUsuario,
                        pJustificativa}, callback, asyncState);
        }
        
        public void EndInutilizarFaixaDocumentoEletronico(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void InutilizarFaixaDocumentoEletronicoAsync(string pChaveAcesso, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pSerie, int pNumeroInicial, int pNumeroFinal, string pAno, int pCodigoUsuario, string pJustificativa) {
            this.InutilizarFaixaDocumentoEletronicoAsync(pChaveAcesso, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pSerie, pNumeroInicial, pNumeroFinal, pAno, pCodigoUsuario, pJustificativa, null);
        }
        
        public void InutilizarFaixaDocumentoEletronicoAsync(string pChaveAcesso, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pSerie, int pNumeroInicial, int pNumeroFinal, string pAno, int pCodigoUsuario, string pJustificativa, object userState) {
            if ((this.InutilizarFaixaDocumentoEletronicoOperationCompleted == null)) {
                this.InutilizarFaixaDocumentoEletronicoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnInutilizarFaixaDocumentoEletronicoOperationCompleted);
            }
            this.InvokeAsync("InutilizarFaixaDocumentoEletronico", new object[] {
                        pChaveAcesso,
                        pTipoDocumento,
                        pGrupo,
                        pEmpresa,
                        pFilial,
                        pUnidade,
                        pSerie,
                        pNumeroInicial,
                        pNumeroFinal,
                        pAno,
                        pCodigoUsuario,
                        pJustificativa}, this.InutilizarFaixaDocumentoEletronicoOperationCompleted, userState);
        }
        
        private void OnInutilizarFaixaDocumentoEletronicoOperationCompleted(object arg) {
            if ((this.InutilizarFaixaDocumentoEletronicoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.InutilizarFaixaDocumentoEletronicoCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("valsalio/ConsultarStatusServico", RequestNamespace="valsalio", ResponseNamespace="valsalio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Retorno ConsultarStatusServico(string pChaveAcesso, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade) {
            object[] results = this.Invoke("ConsultarStatusServico", new object[] {
                        pChaveAcesso,
                        pTipoDocumento,
                        pGrupo,
                        pEmpresa,
                        pFilial,
                        pUnidade});
            return ((Retorno)(results[0]));
        }
        
        public System.IAsyncResult BeginConsultarStatusServico(string pChaveAcesso, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ConsultarStatusServico", new object[] {
                        pChaveAcesso,
                        pTipoDocumento,
                        pGrupo,
                        pEmpresa,
                        pFilial,
                        pUnidade}, callback, asyncState);
        }
        
        public Retorno EndConsultarStatusServico(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Retorno)(results[0]));
        }
        
        public void ConsultarStatusServicoAsync(string pChaveAcesso, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade) {
            this.ConsultarStatusServicoAsync(pChaveAcesso, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, null);
        }
        
        public void ConsultarStatusServicoAsync(string pChaveAcesso, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, object userState) {
            if ((this.ConsultarStatusServicoOperationCompleted == null)) {
                this.ConsultarStatusServicoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnConsultarStatusServicoOperationCompleted);
            }
            this.InvokeAsync("ConsultarStatusServico", new object[] {
                        pChaveAcesso,
                        pTipoDocumento,
                        pGrupo,
                        pEmpresa,
                        pFilial,
                        pUnidade}, this.ConsultarStatusServicoOperationCompleted, userState);
        }
        
        private void OnConsultarStatusServicoOperationCompleted(object arg) {
            if ((this.ConsultarStatusServicoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ConsultarStatusServicoCompleted(this, new ConsultarStatusServicoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("valsalio/ListarArquivosLog", RequestNamespace="valsalio", ResponseNamespace="valsalio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] ListarArquivosLog(int pMethodTyped, System.DateTime pDataSelecionada) {
            object[] results = this.Invoke("ListarArquivosLog", new object[] {
                        pMethodTyped,
                        pDataSelecionada});
            return ((string[])(results[0]));
        }
        
        public System.IAsyncResult BeginListarArquivosLog(int pMethodTyped, System.DateTime pDataSelecionada, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ListarArquivosLog", new object[] {
                        pMethodTyped,
                        pDataSelecionada}, callback, asyncState);
        }
        
        public string[] EndListarArquivosLog(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        public void ListarArquivosLogAsync(int pMethodTyped, System.DateTime pDataSelecionada) {
            this.ListarArquivosLogAsync(pMethodTyped, pDataSelecionada, null);
        }
        
        public void ListarArquivosLogAsync(int pMethodTyped, System.DateTime pDataSelecionada, object userState) {
            if ((this.ListarArquivosLogOperationCompleted == null)) {
                this.ListarArquivosLogOperationCompleted = new System.Threading.SendOrPostCallback(this.OnListarArquivosLogOperationCompleted);
            }
            this.InvokeAsync("ListarArquivosLog", new object[] {
                        pMethodTyped,
                        pDataSelecionada}, this.ListarArquivosLogOperationCompleted, userState);
        }
        
        private void OnListarArquivosLogOperationCompleted(object arg) {
            if ((this.ListarArquivosLogCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ListarArquivosLogCompleted(this, new ListarArquivosLogCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("valsalio/RetornaConteudoLog", RequestNamespace="valsalio", ResponseNamespace="valsalio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string RetornaConteudoLog(string pLog) {
            object[] results = this.Invoke("RetornaConteudoLog", new object[] {
                        pLog});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginRetornaConteudoLog(string pLog, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RetornaConteudoLog", new object[] {
                        pLog}, callback, asyncState);
        }
        
        public string EndRetornaConteudoLog(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void RetornaConteudoLogAsync(string pLog) {
            this.RetornaConteudoLogAsync(pLog, null);
        }
        
        public void RetornaConteudoLogAsync(string pLog, object userState) {
            if ((this.RetornaConteudoLogOperationCompleted == null)) {
                this.RetornaConteudoLogOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRetornaConteudoLogOperationCompleted);
            }
            this.InvokeAsync("RetornaConteudoLog", new object[] {
                        pLog}, this.RetornaConteudoLogOperationCompleted, userState);
        }
        
        private void OnRetornaConteudoLogOperationCompleted(object arg) {
            if ((this.RetornaConteudoLogCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RetornaConteudoLogCompleted(this, new RetornaConteudoLogCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
}
