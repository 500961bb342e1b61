/*
 * Serializable content of a cadastral query in the CTe namespace: a service name, a UF and one
 * taxpayer identifier. The identifier is a single string, and ItemElementName selects whether it
 * is written as CNPJ, IE or CPF. The constructor presets xServ, so callers only fill in UF and the
 * identifier pair.
 */
#pragma warning disable 1591

namespace DrateVio.Virtual.BLL.Common.XML {
    using System.Xml.Serialization;
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/cte")]
    public class TConsCadInfCons {
        
        private string xServField;
        
        private TUfCons ufField;
        
        private string itemField;
        
        private ItemChoiceType itemElementNameField;
        
        /// <summary>
        /// Presets the service name, so a new request already carries "CONS-CAD". When reading, an
        /// xServ element in the XML overwrites it.
        /// </summary>
        public TConsCadInfCons() {
            this.xServField = "CONS-CAD";
        }
        
        public string xServ {
            get {
                return this.xServField;
            }
            set {
                this.xServField = value;
            }
        }
        
        public TUfCons UF {
            get {
                return this.ufField;
            }
            set {
                this.ufField = value;
            }
        }
        
        /// <summary>
        /// Only one of the three element names is emitted, and which one is decided by
        /// ItemElementName (ItemChoiceType).
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("CNPJ", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("IE", typeof(string))]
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
        
        /// <summary>
        /// Excluded from the XML and used only as the choice key for Item, so it must match the
        /// kind of identifier placed in Item.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType ItemElementName {
            get {
                return this.itemElementNameField;
            }
            set {
                this.itemElementNameField = value;
            }
        }
    }
}

#pragma warning restore 1591
