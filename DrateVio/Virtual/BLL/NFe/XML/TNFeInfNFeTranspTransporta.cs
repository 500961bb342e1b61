/*
 * Describes the transporta element for XmlSerializer: an identifier, xNome, IE, xEnder, xMun and a
 * TUf value from Common.XML. The identifier uses the same choice pattern as TNFeInfNFeEmit, and
 * both share the ItemChoiceType2 enumeration. Strings that are null are left out of the output.
 */
using System.Xml.Serialization;
using DrateVio.Virtual.BLL.Common.XML;

namespace DrateVio.Virtual.BLL.NFe.XML {

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeTranspTransporta {

        /// <summary>
        /// Written as a CNPJ or a CPF element according to ItemElementName. A null Item writes
        /// neither.
        /// </summary>
        private string itemField;

        /// <summary>
        /// Marked XmlIgnore below, so it never appears in the XML. It only tells the serializer
        /// which name to use for Item, and the serializer sets it when reading.
        /// </summary>
        private ItemChoiceType2 itemElementNameField;

        private string xNomeField;

        private string ieField;

        private string xEnderField;

        private string xMunField;

        /// <summary>
        /// The element is named UF, taken from the property rather than from this field.
        /// </summary>
        private TUf ufField;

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
        public ItemChoiceType2 ItemElementName {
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
        public string IE {
            get {
                return this.ieField;
            }
            set {
                this.ieField = value;
            }
        }

        /// <remarks/>
        public string xEnder {
            get {
                return this.xEnderField;
            }
            set {
                this.xEnderField = value;
            }
        }

        /// <remarks/>
        public string xMun {
            get {
                return this.xMunField;
            }
            set {
                this.xMunField = value;
            }
        }

        /// <remarks/>
        public TUf UF {
            get {
                return this.ufField;
            }
            set {
                this.ufField = value;
            }
        }
    }
}
