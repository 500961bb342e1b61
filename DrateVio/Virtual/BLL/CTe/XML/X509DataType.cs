/*
 * Holds one certificate in the xmldsig namespace as raw bytes, which XmlSerializer converts to and
 * from base64 text.
 */
namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.w3.org/2000/09/xmldsig#")]
    public class X509DataType
    {

        /// <summary>
        /// Bytes in memory and base64 in the XML: the bytes 1, 2, 3 appear as AQID, and null omits
        /// the element.
        /// </summary>
        private byte[] x509CertificateField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "base64Binary")]
        public byte[] X509Certificate
        {
            get
            {
                return this.x509CertificateField;
            }
            set
            {
                this.x509CertificateField = value;
            }
        }
    }
}
