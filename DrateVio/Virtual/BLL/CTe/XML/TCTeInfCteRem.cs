/*
 * Holds a party record shaped like TCTeInfCteReceb (a CNPJ or CPF identifier, IE, xNome, fone and
 * an enderReme address) plus a mixed list of document entries. Children are written in declaration
 * order, so all document entries come after the address.
 */
using System.Collections.Generic;
using DrateVio.Virtual.BLL.Common.XML;

namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class TCTeInfCteRem
    {

        private string itemField;

        /// <summary>
        /// Selects whether Item is written as CNPJ or CPF. Both are strings, so without this member
        /// the serializer could not tell them apart. Set it whenever Item is set.
        /// </summary>
        private ItemChoiceType1 itemElementNameField;

        private string iEField;

        private string xNomeField;

        private string foneField;

        private TEnderecoCTe enderRemeField;

        /// <summary>
        /// Holds TCTeInfCteRemInfNF, TCTeInfCteRemInfNFe and TCTeInfCteRemInfOutros objects in any
        /// mix. Each entry's runtime type picks its element name (infNF, infNFe or infOutros), and
        /// entries are written in list order as direct children with no wrapper. An object of any
        /// other type cannot be serialized, and a null list writes no document entries.
        /// </summary>
        private List<object> itemsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CNPJ", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("CPF", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public string Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType1 ItemElementName
        {
            get
            {
                return this.itemElementNameField;
            }
            set
            {
                this.itemElementNameField = value;
            }
        }

        /// <remarks/>
        public string IE
        {
            get
            {
                return this.iEField;
            }
            set
            {
                this.iEField = value;
            }
        }

        /// <remarks/>
        public string xNome
        {
            get
            {
                return this.xNomeField;
            }
            set
            {
                this.xNomeField = value;
            }
        }

        /// <remarks/>
        public string fone
        {
            get
            {
                return this.foneField;
            }
            set
            {
                this.foneField = value;
            }
        }

        /// <remarks/>
        public TEnderecoCTe enderReme
        {
            get
            {
                return this.enderRemeField;
            }
            set
            {
                this.enderRemeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("infNF", typeof(TCTeInfCteRemInfNF))]
        [System.Xml.Serialization.XmlElementAttribute("infNFe", typeof(TCTeInfCteRemInfNFe))]
        [System.Xml.Serialization.XmlElementAttribute("infOutros", typeof(TCTeInfCteRemInfOutros))]
        public List<object> Items
        {
            get
            {
                return this.itemsField;
            }
            set
            {
                this.itemsField = value;
            }
        }
    }
}
