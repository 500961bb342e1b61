/*
 * Groups an ICMSTot child and a retTrib child for XmlSerializer, and each is written only when its
 * object is non-null.
 */
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.NFe.XML {

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeTotal {

        private TNFeInfNFeTotalICMSTot iCMSTotField;

        /// <summary>
        /// An assigned but empty TNFeInfNFeTotalRetTrib still writes an empty retTrib element,
        /// because all its members are null strings.
        /// </summary>
        private TNFeInfNFeTotalRetTrib retTribField;

        /// <remarks/>
        public TNFeInfNFeTotalICMSTot ICMSTot {
            get {
                return this.iCMSTotField;
            }
            set {
                this.iCMSTotField = value;
            }
        }

        /// <remarks/>
        public TNFeInfNFeTotalRetTrib retTrib {
            get {
                return this.retTribField;
            }
            set {
                this.retTribField = value;
            }
        }
    }
}
