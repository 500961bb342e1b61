/*
 * Wraps one infNFe block as the NFe element; the XmlRoot attribute lets an NFe be serialized on
 * its own, while inside TEnviNFe the same element name comes from the list's XmlElement attribute.
 */
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.NFe.XML {

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.portalfiscal.inf.br/nfe")]
    [System.Xml.Serialization.XmlRootAttribute("NFe", Namespace="http://www.portalfiscal.inf.br/nfe", IsNullable=false)]
    public class TNFe {

        private TNFeInfNFe infNFeField;

        /// <remarks/>
        public TNFeInfNFe infNFe {
            get {
                return this.infNFeField;
            }
            set {
                this.infNFeField = value;
            }
        }
    }
}
