/*
 * Holds one nLacre string for XmlSerializer in the nfe namespace; as an anonymous type it appears
 * only as a nested element, never as a document root.
 */
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.NFe.XML {

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeTranspVolLacres {

        private string nLacreField;

        /// <remarks/>
        public string nLacre {
            get {
                return this.nLacreField;
            }
            set {
                this.nLacreField = value;
            }
        }
    }
}
