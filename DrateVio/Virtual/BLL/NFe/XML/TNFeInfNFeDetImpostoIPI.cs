/*
 * Carries an item's IPI group: the clEnq and cEnq strings followed by at most one child element
 * held in Item.
 */
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.NFe.XML {

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeDetImpostoIPI {

        private string clEnqField;

        private string cEnqField;

        /// <summary>
        /// Typed object because the serializer picks the element name from the runtime type: a
        /// TNFeInfNFeDetImpostoIPIIPINT instance is written as IPINT, a
        /// TNFeInfNFeDetImpostoIPIIPITrib instance as IPITrib, null writes nothing, and any other
        /// type makes serialization fail.
        /// </summary>
        private object itemField;

        /// <remarks/>
        public string clEnq {
            get {
                return this.clEnqField;
            }
            set {
                this.clEnqField = value;
            }
        }

        /// <remarks/>
        public string cEnq {
            get {
                return this.cEnqField;
            }
            set {
                this.cEnqField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IPINT", typeof(TNFeInfNFeDetImpostoIPIIPINT))]
        [System.Xml.Serialization.XmlElementAttribute("IPITrib", typeof(TNFeInfNFeDetImpostoIPIIPITrib))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }
}
