/*
 * Carries the IPITrib variant of the IPI group: CST, then a run of choice elements in Items, then
 * vIPI. Each Items[i] is written under the element name given by ItemsElementName[i], which must
 * be one of pIPI, qUnid, vBC or vUnid.
 */
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.NFe.XML {

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeDetImpostoIPIIPITrib {

        /// <summary>
        /// Unset, this is Item00 and is written as "00".
        /// </summary>
        private TNFeInfNFeDetImpostoIPIIPITribCST cSTField;

        /// <summary>
        /// Parallel to ItemsElementName: both arrays must line up index by index, so values
        /// {"1000.00", "10.00"} with names {vBC, pIPI} yield a vBC element then a pIPI element.
        /// </summary>
        private string[] itemsField;

        /// <summary>
        /// XmlIgnore keeps this array from being written as its own element; on deserialization the
        /// serializer fills it with the names it read.
        /// </summary>
        private ItemsChoiceType[] itemsElementNameField;

        private string vIPIField;

        /// <remarks/>
        public TNFeInfNFeDetImpostoIPIIPITribCST CST {
            get {
                return this.cSTField;
            }
            set {
                this.cSTField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pIPI", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("qUnid", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("vBC", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("vUnid", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
        public string[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemsChoiceType[] ItemsElementName {
            get {
                return this.itemsElementNameField;
            }
            set {
                this.itemsElementNameField = value;
            }
        }

        /// <remarks/>
        public string vIPI {
            get {
                return this.vIPIField;
            }
            set {
                this.vIPIField = value;
            }
        }
    }
}
