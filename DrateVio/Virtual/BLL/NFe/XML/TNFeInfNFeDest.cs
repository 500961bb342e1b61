/*
 * Describes the dest block: an identifier written under one of two element names, then xNome, an
 * address of type TEndereco, IE and ISUF. The identifier uses an XmlSerializer choice, where Item
 * holds the text and ItemElementName picks which element name it is written as.
 */
using System.Xml.Serialization;
using DrateVio.Virtual.BLL.Common.XML;

namespace DrateVio.Virtual.BLL.NFe.XML {

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeDest {

        /// <summary>
        /// Both CNPJ and CPF map to string, so the serializer cannot tell them apart by type;
        /// ItemElementName must be set to the matching ItemChoiceType1 value before serializing,
        /// and on reading it is filled from whichever element appeared.
        /// </summary>
        private string itemField;

        /// <summary>
        /// Marked XmlIgnore, so it never appears in the XML itself; it only steers the element name
        /// used for Item.
        /// </summary>
        private ItemChoiceType1 itemElementNameField;

        private string xNomeField;

        private TEndereco enderDestField;

        private string ieField;

        private string iSUFField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CNPJ", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("CPF", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType1 ItemElementName {
            get {
                return this.itemElementNameField;
            }
            set {
                this.itemElementNameField = value;
            }
        }

        /// <remarks/>
        public string xNome {
            get {
                return this.xNomeField;
            }
            set {
                this.xNomeField = value;
            }
        }

        /// <remarks/>
        public TEndereco enderDest {
            get {
                return this.enderDestField;
            }
            set {
                this.enderDestField = value;
            }
        }

        /// <remarks/>
        public string IE {
            get {
                return this.ieField;
            }
            set {
                this.ieField = value;
            }
        }

        /// <remarks/>
        public string ISUF {
            get {
                return this.iSUFField;
            }
            set {
                this.iSUFField = value;
            }
        }
    }
}
