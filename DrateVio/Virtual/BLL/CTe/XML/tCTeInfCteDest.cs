#pragma warning disable 1591

namespace DrateVio.Virtual.BLL.CTe.XML {
    using System.Xml.Serialization;
    
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/cte")]
    [System.Xml.Serialization.XmlRootAttribute("dest", Namespace="http://www.portalfiscal.inf.br/cte")]
    public class TCTeInfCteDest {
        
        private string itemField;
        
        private ItemChoiceType5 itemElementNameField;
        
        private string iEField;
        
        private string xNomeField;
        
        private string foneField;
        
        private string iSUFField;
        
        /// <summary>
        /// Like the other reference-typed members, a null address is left out of the serialized
        /// output.
        /// </summary>
        private TEnderecoCTe enderDestField;
        
        private TEndReEnt locEntField;
        
        /// <summary>
        /// Written under the element name that ItemElementName selects. When reading, the
        /// serializer sets ItemElementName from whichever of CNPJ or CPF it finds. Both are typed
        /// as token.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("CNPJ", typeof(string), DataType="token")]
        [System.Xml.Serialization.XmlElementAttribute("CPF", typeof(string), DataType="token")]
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
        /// Never written as an element of its own and serves only as the choice key for Item. If it
        /// is never set, it keeps the enum's default value, so set it together with Item.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType5 ItemElementName {
            get {
                return this.itemElementNameField;
            }
            set {
                this.itemElementNameField = value;
            }
        }
        
        public string IE {
            get {
                return this.iEField;
            }
            set {
                this.iEField = value;
            }
        }
        
        public string xNome {
            get {
                return this.xNomeField;
            }
            set {
                this.xNomeField = value;
            }
        }
        
        public string fone {
            get {
                return this.foneField;
            }
            set {
                this.foneField = value;
            }
        }
        
        /// <summary>
        /// Typed as token, like the CNPJ/CPF choice.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string ISUF {
            get {
                return this.iSUFField;
            }
            set {
                this.iSUFField = value;
            }
        }
        
        public TEnderecoCTe enderDest {
            get {
                return this.enderDestField;
            }
            set {
                this.enderDestField = value;
            }
        }
        
        public TEndReEnt locEnt {
            get {
                return this.locEntField;
            }
            set {
                this.locEntField = value;
            }
        }
    }
}
#pragma warning restore 1591
