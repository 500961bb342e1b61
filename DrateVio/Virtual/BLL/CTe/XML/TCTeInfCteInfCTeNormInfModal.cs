/*
 * Wraps an infModal element whose content is one arbitrary XML element plus a versaoModal
 * attribute. Because of this, the inner element's structure is not fixed by these classes.
 */
using System.Xml;

namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class TCTeInfCteInfCTeNormInfModal
    {

        /// <summary>
        /// When reading, a child element not matched by any other member lands here. When writing,
        /// it is written as is, with whatever namespace it already has.
        /// </summary>
        private XmlElement anyField;

        /// <summary>
        /// Written as an attribute on infModal, not as a child element. A null value omits it.
        /// </summary>
        private string versaoModalField;

        /// <summary>
        /// The modal document (rodo or aereo) serialized on its own.
        /// </summary>
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public XmlElement Any
        {
            get
            {
                return this.anyField;
            }
            set
            {
                this.anyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string versaoModal
        {
            get
            {
                return this.versaoModalField;
            }
            set
            {
                this.versaoModalField = value;
            }
        }
    }
}
