/*
 * Maps the KeyInfo part of an xmldsig signature for XmlSerializer. It holds one X509Data child
 * element in the xmldsig namespace.
 */
namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.w3.org/2000/09/xmldsig#")]
    public class KeyInfoType
    {

        /// <summary>
        /// Null leaves the X509Data element out of the written XML.
        /// </summary>
        private X509DataType x509DataField;

        /// <remarks/>
        public X509DataType X509Data
        {
            get
            {
                return this.x509DataField;
            }
            set
            {
                this.x509DataField = value;
            }
        }
    }
}
