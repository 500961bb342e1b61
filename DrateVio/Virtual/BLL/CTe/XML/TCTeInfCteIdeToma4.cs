/*
 * Describes the party given as toma4 inside the identification block, for XmlSerializer. Its
 * identifier is a single string written under one of two element names, CNPJ or CPF, and
 * ItemElementName chooses the name rather than the string's contents. The remaining fields are IE,
 * name, trade name, phone and an address object, each a plain field-backed property.
 */
using System;
using System.Xml.Serialization;
using DrateVio.Virtual.BLL.Common.XML;

namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public partial class TCTeInfCteIdeToma4
    {
        private TCTeInfCteIdeToma4Toma tomaField;

        /// <remarks/>
        public TCTeInfCteIdeToma4Toma toma
        {
            get { return this.tomaField; }
            set { this.tomaField = value; }
        }

        /// <summary>
        /// Holds the identifier text. ItemElementName decides which element it becomes, so set both
        /// together or the value is written under the wrong name.
        /// </summary>
        private string itemField;

        /// <summary>
        /// An enum, so it defaults to its zero value if never set. XmlIgnore keeps it out of the
        /// output, and its only role is to serve as the choice identifier for Item.
        /// </summary>
        private ItemChoiceType itemElementNameField;

        private string ieField;

        private string xNomeField;

        private string xFantField;

        private string foneField;

        private TEnderecoCTe enderTomaField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CNPJ", typeof(string), DataType = "token")]
        [System.Xml.Serialization.XmlElementAttribute("CPF", typeof(string), DataType = "token")]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public string Item
        {
            get { return this.itemField; }
            set { this.itemField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType ItemElementName
        {
            get { return this.itemElementNameField; }
            set { this.itemElementNameField = value; }
        }

        /// <remarks/>
        public string IE
        {
            get { return this.ieField; }
            set { this.ieField = value; }
        }

        /// <remarks/>
        public string xNome
        {
            get { return this.xNomeField; }
            set { this.xNomeField = value; }
        }

        /// <remarks/>
        public string xFant
        {
            get { return this.xFantField; }
            set { this.xFantField = value; }
        }

        /// <remarks/>
        public string fone
        {
            get { return this.foneField; }
            set { this.foneField = value; }
        }

        /// <remarks/>
        public TEnderecoCTe enderToma
        {
            get { return this.enderTomaField; }
            set { this.enderTomaField = value; }
        }
    }
}
