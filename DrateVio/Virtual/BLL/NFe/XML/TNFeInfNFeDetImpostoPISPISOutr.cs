/*
 * Carries the PISOutr variant of the PIS group: CST, a run of choice elements in Items, then vPIS.
 * The CST enum lists 24 codes from "49" to "99", and an unset field is Item49.
 */
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.NFe.XML {

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeDetImpostoPISPISOutr {

        private TNFeInfNFeDetImpostoPISPISOutrCST cSTField;

        /// <summary>
        /// Each Items[i] is written under the name ItemsElementName[i], one of pPIS, qBCProd,
        /// vAliqProd or vBC, so the two arrays must match in length and position; for example names
        /// {vBC, pPIS} with values {"500.00", "1.65"} write a vBC element then a pPIS element.
        /// </summary>
        private string[] itemsField;

        /// <summary>
        /// Not serialized itself because of XmlIgnore; it only steers the element names used for
        /// Items.
        /// </summary>
        private ItemsChoiceType1[] itemsElementNameField;

        private string vPISField;

        /// <remarks/>
        public TNFeInfNFeDetImpostoPISPISOutrCST CST {
            get {
                return this.cSTField;
            }
            set {
                this.cSTField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pPIS", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("qBCProd", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("vAliqProd", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("vBC", typeof(string))]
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
        public ItemsChoiceType1[] ItemsElementName {
            get {
                return this.itemsElementNameField;
            }
            set {
                this.itemsElementNameField = value;
            }
        }

        /// <remarks/>
        public string vPIS {
            get {
                return this.vPISField;
            }
            set {
                this.vPISField = value;
            }
        }
    }
}
