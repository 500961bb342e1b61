namespace local {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="valsalio")]
    public partial class Retorno {
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="valsalio")]
    public partial class DocumentoEletronicoLote_Documento {
        
        private int grupoField;
        
        private int empresaField;
        
        private string uFField;
        
        private int tipoDocumentoField;
        
        private long numeroLoteField;
        
        private int sequenciaField;
        
        private int filialDocumentoField;
        
        private int unidadeDocumentoField;
        
        private string cNPJCPFCodigoEmissorDocumentoField;
        
        private int diferenciadorNumeroDocumentoField;
        
        private int serieDocumentoField;
        
        private System.DateTime dtEmissaoDocumentoField;
        
        private int numeroSequenciaDocumentoField;
        
        private long numeroReciboEntregaField;
        
        private string chaveAcessoField;
        
        private long numeroProtocoloField;
        
        private int ambienteEmissaoField;
        
        private string versaoLayoutField;
        
        private int usuarioField;
        
        private int codigoStatusRespostaField;
        
        private string descricaoStatusRespostaField;
        
        private int situacaoField;
        
        private string serieField;
        
        private int codigoStatusRespostaLoteField;
        
        private string descricaoStatusRespostaLoteField;
        
        private System.DateTime dtProcessamentoField;
        
        private System.DateTime dtIncField;
        
        private System.DateTime dtAltField;
        
        private bool hasValueField;
        
        public int Grupo {
            get {
                return this.grupoField;
            }
            set {
                this.grupoField = value;
            }
        }
        
        public int Empresa {
            get {
                return this.empresaField;
            }
            set {
                this.empresaField = value;
            }
        }
        
        public string UF {
            get {
                return this.uFField;
            }
            set {
                this.uFField = value;
            }
        }
        
        public int TipoDocumento {
            get {
                return this.tipoDocumentoField;
            }
            set {
                this.tipoDocumentoField = value;
            }
        }
        
        public long NumeroLote {
            get {
                return this.numeroLoteField;
            }
            set {
                this.numeroLoteField = value;
            }
        }
        
        public int Sequencia {
            get {
                return this.sequenciaField;
            }
            set {
                this.sequenciaField = value;
            }
        }
        
        public int FilialDocumento {
            get {
                return this.filialDocumentoField;
            }
            set {
                this.filialDocumentoField = value;
            }
        }
        
        public int UnidadeDocumento {
            get {
                return this.unidadeDocumentoField;
            }
            set {
                this.unidadeDocumentoField = value;
            }
        }
        
        public string CNPJCPFCodigoEmissorDocumento {
            get {
                return this.cNPJCPFCodigoEmissorDocumentoField;
            }
            set {
                this.cNPJCPFCodigoEmissorDocumentoField = value;
            }
        }
        
        public int DiferenciadorNumeroDocumento {
            get {
                return this.diferenciadorNumeroDocumentoField;
            }
            set {
                this.diferenciadorNumeroDocumentoField = value;
            }
        }
        
        public int SerieDocumento {
            get {
                return this.serieDocumentoField;
            }
            set {
                this.serieDocumentoField = value;
            }
        }
        
        public System.DateTime DtEmissaoDocumento {
            get {
                return this.dtEmissaoDocumentoField;
            }
            set {
                this.dtEmissaoDocumentoField = value;
            }
        }
        
        public int NumeroSequenciaDocumento {
            get {
                return this.numeroSequenciaDocumentoField;
            }
            set {
                this.numeroSequenciaDocumentoField = value;
            }
        }
        
        public long NumeroReciboEntrega {
            get {
                return this.numeroReciboEntregaField;
            }
            set {
                this.numeroReciboEntregaField = value;
            }
        }
        
        public string ChaveAcesso {
            get {
                return this.chaveAcessoField;
            }
            set {
                this.chaveAcessoField = value;
            }
        }
        
        public long NumeroProtocolo {
            get {
                return this.numeroProtocoloField;
            }
            set {
                this.numeroProtocoloField = value;
            }
        }
        
        public int AmbienteEmissao {
            get {
                return this.ambienteEmissaoField;
            }
            set {
                this.ambienteEmissaoField = value;
            }
        }
        
        public string VersaoLayout {
            get {
                return this.versaoLayoutField;
            }
            set {
                this.versaoLayoutField = value;
            }
        }
        
        public int Usuario {
            get {
                return this.usuarioField;
            }
            set {
                this.usuarioField = value;
            }
        }
        
        public int CodigoStatusResposta {
            get {
                return this.codigoStatusRespostaField;
            }
            set {
                this.codigoStatusRespostaField = value;
            }
        }
        
        public string DescricaoStatusResposta {
            get {
                return this.descricaoStatusRespostaField;
            }
            set {
                this.descricaoStatusRespostaField = value;
            }
        }
        
        public int Situacao {
            get {
                return this.situacaoField;
            }
            set {
                this.situacaoField = value;
            }
        }
        
        public string Serie {
            get {
                return this.serieField;
            }
            set {
                this.serieField = value;
            }
        }
        
        public int CodigoStatusRespostaLote {
            get {
                return this.codigoStatusRespostaLoteField;
            }
            set {
                this.codigoStatusRespostaLoteField = value;
            }
        }
        
        public string DescricaoStatusRespostaLote {
            get {
                return this.descricaoStatusRespostaLoteField;
            }
            set {
                this.descricaoStatusRespostaLoteField = value;
            }
        }
        
        public System.DateTime DtProcessamento {
            get {
                return this.dtProcessamentoField;
            }
            set {
                this.dtProcessamentoField = value;
            }
        }
        
        public System.DateTime DtInc {
            get {
                return this.dtIncField;
            }
            set {
                this.dtIncField = value;
            }
        }
        
        public System.DateTime DtAlt {
            get {
                return this.dtAltField;
            }
            set {
                this.dtAltField = value;
            }
        }
        
        public bool HasValue {
            get {
                return this.hasValueField;
            }
            set {
                this.hasValueField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2558.0")]
    public delegate void EnviarDocumentoEletronicoCompletedEventHandler(object sender, EnviarDocumentoEletronicoCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2558.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class EnviarDocumentoEletronicoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal EnviarDocumentoEletronicoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Retorno Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Retorno)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2558.0")]
    public delegate void SelectDocumentoByChaveAcessoCompletedEventHandler(object sender, SelectDocumentoByChaveAcessoCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2558.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SelectDocumentoByChaveAcessoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal SelectDocumentoByChaveAcessoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public DocumentoEletronicoLote_Documento Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((DocumentoEletronicoLote_Documento)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2558.0")]
    public delegate void DocumentoPossuiXMLCompletedEventHandler(object sender, DocumentoPossuiXMLCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2558.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DocumentoPossuiXMLCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal DocumentoPossuiXMLCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2558.0")]
    public delegate void ExportarXmlDynamicCompletedEventHandler(object sender, ExportarXmlDynamicCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2558.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ExportarXmlDynamicCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ExportarXmlDynamicCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2558.0")]
    public delegate void GerarXmlEnvioCompletedEventHandler(object sender, GerarXmlEnvioCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2558.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GerarXmlEnvioCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GerarXmlEnvioCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2558.0")]
    public delegate void CopiaEletronicaFaturaCompletedEventHandler(object sender, CopiaEletronicaFaturaCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2558.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CopiaEletronicaFaturaCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal CopiaEletronicaFaturaCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Retorno Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Retorno)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2558.0")]
    public delegate void EnviarEmailParaDratevioCompletedEventHandler(object sender, EnviarEmailParaDratevioCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2558.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class EnviarEmailParaDratevioCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal EnviarEmailParaDratevioCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Retorno Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Retorno)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2558.0")]
    public delegate void RetornoRecepcaoDocumentoEletronicoCompletedEventHandler(object sender, RetornoRecepcaoDocumentoEletronicoCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2558.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class RetornoRecepcaoDocumentoEletronicoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal RetornoRecepcaoDocumentoEletronicoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Retorno Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Retorno)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2558.0")]
    public delegate void ConsultarSituacaoDocumentoCompletedEventHandler(object sender, ConsultarSituacaoDocumentoCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2558.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ConsultarSituacaoDocumentoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ConsultarSituacaoDocumentoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Xml.XmlNode Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Xml.XmlNode)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2558.0")]
    public delegate void CancelamentoDocumentoEletronicoCompletedEventHandler(object sender, CancelamentoDocumentoEletronicoCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2558.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CancelamentoDocumentoEletronicoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal CancelamentoDocumentoEletronicoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Retorno Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Retorno)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2558.0")]
    public delegate void InutilizarDocumentoEletronicoCompletedEventHandler(object sender, InutilizarDocumentoEletronicoCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2558.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class InutilizarDocumentoEletronicoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal InutilizarDocumentoEletronicoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Xml.XmlNode Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Xml.XmlNode)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2558.0")]
    public delegate void InutilizarFaixaDocumentoEletronicoCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2558.0")]
    public delegate void ConsultarStatusServicoCompletedEventHandler(object sender, ConsultarStatusServicoCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2558.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ConsultarStatusServicoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ConsultarStatusServicoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Retorno Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Retorno)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2558.0")]
    public delegate void ListarArquivosLogCompletedEventHandler(object sender, ListarArquivosLogCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2558.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ListarArquivosLogCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ListarArquivosLogCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2558.0")]
    public delegate void RetornaConteudoLogCompletedEventHandler(object sender, RetornaConteudoLogCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2558.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class RetornaConteudoLogCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal RetornaConteudoLogCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
}
