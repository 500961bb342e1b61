#pragma warning disable 1591

namespace DrateVio.Virtual.BLL.CTe.XML {
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.portalfiscal.inf.br/cte")]
    public class TCST {
        
        private object itemField;
        
        [System.Xml.Serialization.XmlElementAttribute("CST80", typeof(TCSTCST80))]
        [System.Xml.Serialization.XmlElementAttribute("CST00", typeof(TCSTCST00))]
        [System.Xml.Serialization.XmlElementAttribute("CST20", typeof(TCSTCST20))]
        [System.Xml.Serialization.XmlElementAttribute("CST45", typeof(TCSTCST45))]
        [System.Xml.Serialization.XmlElementAttribute("CST90", typeof(TCSTCST90))]
        [System.Xml.Serialization.XmlElementAttribute("CST81", typeof(TCSTCST81))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/cte")]
    public class TCSTCST45 {
        
        private TCSTCST45CST cSTField;
        
        public TCSTCST45CST CST {
            get {
                return this.cSTField;
            }
            set {
                this.cSTField = value;
            }
        }
    }
}

#pragma warning restore 1591
