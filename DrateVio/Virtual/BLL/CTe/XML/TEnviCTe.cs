/*
 * Builds the enviCTe root document for XmlSerializer. It holds a lot identifier element, followed
 * by the CTe documents as repeated elements, and a versao attribute on the root. Each TCTe in the
 * list is serialized with its own type's mapping inside a CTe element.
 */
using System.Collections.Generic;

namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <summary>
    /// Batch of CT-e sent for authorization, root enviCTe.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.portalfiscal.inf.br/cte")]
    [System.Xml.Serialization.XmlRootAttribute("enviCTe", Namespace = "http://www.portalfiscal.inf.br/cte", IsNullable = false)]
    public class TEnviCTe
    {

        /// <summary>
        /// Written verbatim as the first child element, and omitted if null.
        /// </summary>
        private string idLoteField;

        /// <summary>
        /// Serialized as sibling CTe elements in list order, with no wrapper element around them. A
        /// null list writes no CTe elements.
        /// </summary>
        private List<TCTe> cTeField;

        /// <summary>
        /// Emitted as an xs:token attribute on enviCTe, not as a child element.
        /// </summary>
        private string versaoField;

        /// <remarks/>
        public string idLote
        {
            get
            {
                return this.idLoteField;
            }
            set
            {
                this.idLoteField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CTe")]
        public List<TCTe> CTe
        {
            get
            {
                return this.cTeField;
            }
            set
            {
                this.cTeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "token")]
        public string versao
        {
            get
            {
                return this.versaoField;
            }
            set
            {
                this.versaoField = value;
            }
        }
    }
}
