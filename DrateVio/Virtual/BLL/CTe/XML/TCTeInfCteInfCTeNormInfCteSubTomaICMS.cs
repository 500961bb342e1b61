/*
 * Holds the tomaICMS alternative of TCTeInfCteInfCTeNormInfCteSub, whose single child is refCte,
 * refNF or refNFe. Item carries the value, and ItemElementName tells the serializer which name to
 * use, because two of the choices share the string type.
 */
namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class TCTeInfCteInfCTeNormInfCteSubTomaICMS
    {

        private object itemField;

        /// <summary>
        /// Needed because a bare string can't tell refCte from refNFe. The serializer reads it when
        /// writing and sets it when reading. It must agree with Item's type, so a
        /// TCTeInfCteInfCTeNormInfCteSubTomaICMSRefNF value needs the refNF choice.
        /// </summary>
        private ItemChoiceType8 itemElementNameField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("refCte", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("refNF", typeof(TCTeInfCteInfCTeNormInfCteSubTomaICMSRefNF))]
        [System.Xml.Serialization.XmlElementAttribute("refNFe", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public object Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType8 ItemElementName
        {
            get
            {
                return this.itemElementNameField;
            }
            set
            {
                this.itemElementNameField = value;
            }
        }
    }
}
