/*
 * Maps the procInutCTe XML element in the CTe namespace to an object for XmlSerializer. It pairs
 * an inutCTe element with its retInutCTe element and carries a versao attribute.
 */
namespace DrateVio.Virtual.BLL.CTe.XML {
    using System.Xml.Serialization;
    
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.portalfiscal.inf.br/cte")]
    [System.Xml.Serialization.XmlRootAttribute("procInutCTe", Namespace="http://www.portalfiscal.inf.br/cte", IsNullable=false)]
    public class TProcInutCTe {
        
        private TInutCTe inutCTeField;
        
        private TRetInutCTe retInutCTeField;
        
        private string versaoField;
        
        public TInutCTe inutCTe {
            get {
                return this.inutCTeField;
            }
            set {
                this.inutCTeField = value;
            }
        }
        
        public TRetInutCTe retInutCTe {
            get {
                return this.retInutCTeField;
            }
            set {
                this.retInutCTeField = value;
            }
        }
        
        /// <summary>
        /// versao is written as an XML attribute, not a child element, and uses the token type, so
        /// the serializer treats it as a whitespace-normalized string.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="token")]
        public string versao {
            get {
                return this.versaoField;
            }
            set {
                this.versaoField = value;
            }
        }
    }
}
