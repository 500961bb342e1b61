/*
 * Defines the cancCTe root for XmlSerializer, with an infCanc child, a Signature child in the
 * XML-DSig namespace, and a versao attribute on the root. Serializing an instance produces the
 * request document. Deserializing one requires the root element name and namespace to match the
 * XmlRoot values.
 */
namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <summary>
    /// Cancellation request, root cancCTe; the signature is appended after serialization.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.portalfiscal.inf.br/cte")]
    [System.Xml.Serialization.XmlRootAttribute("cancCTe", Namespace = "http://www.portalfiscal.inf.br/cte", IsNullable = false)]
    public class TCancCTe
    {

        private TCancCTeInfCanc infCancField;

        /// <summary>
        /// When this is left null the Signature element is omitted, so a document serialized before
        /// signing carries only infCanc.
        /// </summary>
        private SignatureType signatureField;

        /// <summary>
        /// Written as an attribute of cancCTe rather than as an element. As xs:token, it should
        /// hold no leading, trailing or repeated spaces.
        /// </summary>
        private string versaoField;

        /// <remarks/>
        public TCancCTeInfCanc infCanc
        {
            get
            {
                return this.infCancField;
            }
            set
            {
                this.infCancField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.w3.org/2000/09/xmldsig#")]
        public SignatureType Signature
        {
            get
            {
                return this.signatureField;
            }
            set
            {
                this.signatureField = value;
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
