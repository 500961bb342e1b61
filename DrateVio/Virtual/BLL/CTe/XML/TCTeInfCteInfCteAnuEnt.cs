namespace DrateVio.Virtual.BLL.CTe.XML {
    using System.Xml.Serialization;

    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/cte")]
    [System.Xml.Serialization.XmlRootAttribute("infCTeAnuEnt", Namespace="http://www.portalfiscal.inf.br/cte")]
    public class TCTeInfCteInfCteAnuEnt {
        
        private object chCteField;
        
        private string dEmiField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(typeof(string))]
        public object chCte {
            get {
                return this.chCteField;
            }
            set {
                this.chCteField = value;
            }
        }
        
        /// <remarks/>
        public string dEmi {
            get {
                return this.dEmiField;
            }
            set {
                this.dEmiField = value;
            }
        }
    }
}
