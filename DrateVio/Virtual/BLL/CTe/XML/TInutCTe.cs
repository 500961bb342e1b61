/*
 * XmlSerializer root for the inutCTe element in the CTe namespace: one infInut body with a versao
 * attribute on the root. The body carries the request fields, and this class only wraps them.
 */
namespace DrateVio.Virtual.BLL.CTe.XML {
    using System.Xml.Serialization;
    using System.Diagnostics;
    using System.ComponentModel;
    using DrateVio.Virtual.BLL.Common.XML;
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.portalfiscal.inf.br/cte")]
    [System.Xml.Serialization.XmlRootAttribute("inutCTe", Namespace="http://www.portalfiscal.inf.br/cte", IsNullable=false)]
    public class TInutCTe {
        
        private TInutCTeInfInut infInutField;
        
        private string versaoField;


        /// <summary>
        /// A null infInut is left out of the written XML rather than written empty.
        /// </summary>
        public TInutCTeInfInut infInut {
            get {
                return this.infInutField;
            }
            set {
                this.infInutField = value;
            }
        }

        /// <summary>
        /// Written as an attribute of the root, not a child element; a null value omits it.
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
