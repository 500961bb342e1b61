/*
 * Describes the emit element for XmlSerializer: an identifier written as either a CNPJ or a CPF
 * element, xNome, a nested TEnderEmi object and three further text fields. The identifier uses a
 * choice pair. Item holds the text, and ItemElementName, which is not serialized itself, decides
 * which of the two element names the text is written under. On reading, the serializer fills both
 * from whichever element appears.
 */
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.NFe.XML {

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeEmit {

        private string itemField;

        /// <summary>
        /// Set this to match Item before writing. If it is left unset it keeps the zero value of
        /// ItemChoiceType2, so the element name follows that default and not the content of Item.
        /// </summary>
        private ItemChoiceType2 itemElementNameField;

        private string xNomeField;

        /// <summary>
        /// A null address object drops the whole enderEmit element.
        /// </summary>
        private TEnderEmi enderEmitField;

        private string ieField;

        private string imField;

        private string cNAEField;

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
        public TEnderEmi enderEmit {
            get {
                return this.enderEmitField;
            }
            set {
                this.enderEmitField = value;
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
        public string IM {
            get {
                return this.imField;
            }
            set {
                this.imField = value;
            }
        }

        /// <remarks/>
        public string CNAE {
            get {
                return this.cNAEField;
            }
            set {
                this.cNAEField = value;
            }
        }
    }
}
