/*
 * Builds the consReciCTe root document for XmlSerializer, which carries the environment and a
 * receipt number as child elements and versao as a root attribute. Reordering the two properties
 * changes the order of the elements in the XML.
 */
using DrateVio.Virtual.BLL.Common.XML;

namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <summary>
    /// Receipt query for a sent batch, root consReciCTe.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.portalfiscal.inf.br/cte")]
    [System.Xml.Serialization.XmlRootAttribute("consReciCTe", Namespace = "http://www.portalfiscal.inf.br/cte", IsNullable = false)]
    public class TConsReciCTe
    {

        /// <summary>
        /// Because this is an enum value type, tpAmb is always emitted, and it uses the enum's zero
        /// value when it has not been set.
        /// </summary>
        private TAmb tpAmbField;

        /// <summary>
        /// If nRec is null its element is omitted, leaving a request that contains only tpAmb.
        /// </summary>
        private string nRecField;

        /// <summary>
        /// Written on the root element as an xs:token attribute rather than as a child element.
        /// </summary>
        private string versaoField;

        /// <remarks/>
        public TAmb tpAmb
        {
            get
            {
                return this.tpAmbField;
            }
            set
            {
                this.tpAmbField = value;
            }
        }

        /// <remarks/>
        public string nRec
        {
            get
            {
                return this.nRecField;
            }
            set
            {
                this.nRecField = value;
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
