/*
 * Maps one emiDocAnt entry. It identifies an issuer by a number written as CNPJ or CPF through the
 * ItemElementName choice, adds IE, UF and xNome, and ends with a list of idDocAnt groups. Elements
 * are written in declaration order. The UF type comes from the Common.XML namespace, which is why
 * that using is present.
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
    public class TCTeInfCteInfCTeNormEmiDocAnt
    {

        /// <summary>
        /// Only the number is stored here. Whether it is written as CNPJ or CPF depends entirely on
        /// ItemElementName, which the serializer also fills in when reading.
        /// </summary>
        private string itemField;

        /// <summary>
        /// XmlIgnore keeps this out of the XML, so set it together with Item. It is an
        /// ItemChoiceType6, not the choice type used by exped.
        /// </summary>
        private ItemChoiceType6 itemElementNameField;

        private string iEField;

        private TUf uFField;

        private string xNomeField;

        /// <summary>
        /// Each list item is written as its own idDocAnt element, with no wrapper element. A null
        /// or empty list writes none.
        /// </summary>
        private List<TCTeInfCteInfCTeNormEmiDocAntIdDocAnt> idDocAntField;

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
        public ItemChoiceType6 ItemElementName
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
        public TUf UF
        {
            get
            {
                return this.uFField;
            }
            set
            {
                this.uFField = value;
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
        [System.Xml.Serialization.XmlElementAttribute("idDocAnt")]
        public List<TCTeInfCteInfCTeNormEmiDocAntIdDocAnt> idDocAnt
        {
            get
            {
                return this.idDocAntField;
            }
            set
            {
                this.idDocAntField = value;
            }
        }
    }
}
