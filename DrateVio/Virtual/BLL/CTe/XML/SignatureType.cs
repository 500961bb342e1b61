/*
 * Groups the three parts of a signature so XmlSerializer can read and write them as one element.
 * SignedInfo describes what was signed and how, SignatureValue holds the signature bytes and
 * KeyInfo holds the X509 data. The children are written in that declaration order.
 */
namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <summary>
    /// XML digital signature (xmldsig) as written by SignedXml, kept when a signed document is read back.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.w3.org/2000/09/xmldsig#")]
    public class SignatureType
    {

        /// <summary>
        /// Under xmldsig, SignatureValue is computed over this element after canonicalization, so
        /// changing any of its content after signing invalidates the signature.
        /// </summary>
        private SignedInfoType signedInfoField;

        private SignatureValueType signatureValueField;

        private KeyInfoType keyInfoField;

        /// <remarks/>
        public SignedInfoType SignedInfo
        {
            get
            {
                return this.signedInfoField;
            }
            set
            {
                this.signedInfoField = value;
            }
        }

        /// <remarks/>
        public SignatureValueType SignatureValue
        {
            get
            {
                return this.signatureValueField;
            }
            set
            {
                this.signatureValueField = value;
            }
        }

        /// <remarks/>
        public KeyInfoType KeyInfo
        {
            get
            {
                return this.keyInfoField;
            }
            set
            {
                this.keyInfoField = value;
            }
        }
    }
}
