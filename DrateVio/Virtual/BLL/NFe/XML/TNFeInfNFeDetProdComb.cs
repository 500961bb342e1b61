/*
 * Maps a fuel-related group of an electronic invoice item to XML through XmlSerializer.
 * TNFeInfNFeDetProdComb is the container: it holds plain string values and references to
 * sub-objects, and the ICMSComb and ICMSCons groups are classes of their own further down. None of
 * the classes has logic. The serializer reads and writes every public property as a child element
 * named exactly like the property, so renaming a property changes the XML it produces and accepts.
 */
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.NFe.XML
{
    /// <summary>
    /// AnonymousType=true keeps the class from appearing as a named type in the schema, and its
    /// elements take the namespace given in the attribute. With no XmlElement attributes, elements
    /// follow the order in which the properties are declared, so moving a property moves its
    /// element.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeDetProdComb {
        
        /// <summary>
        /// Values are kept as strings, so the serializer writes them exactly as set. Any number
        /// formatting or padding must be done before assignment.
        /// </summary>
        private string cProdANPField;
        
        private string cODIFField;
        
        private string qTempField;
        
        /// <summary>
        /// UFCons uses TUfEmi rather than a string. The ICMSCons child carries its own separate
        /// UFCons field, so setting one does not set the other.
        /// </summary>
        private TUfEmi uFConsField;
        private TNFeInfNFeDetProdCombCIDE cIDEField;
        /// <summary>
        /// ICMSComb and ICMSCons are classes below. When one is left null, the serializer writes no
        /// element for it, so an unset group is absent from the XML rather than empty.
        /// </summary>
        private TNFeInfNFeDetProdCombICMSComb icmsCombField;
        private TNFeInfNFeDetProdCombICMSInter icmsInterField;
        private TNFeInfNFeDetProdCombICMSCons icmsConsField;

        public string cProdANP {
            get {
                return this.cProdANPField;
            }
            set {
                this.cProdANPField = value;
            }
        }
        
        public string CODIF {
            get {
                return this.cODIFField;
            }
            set {
                this.cODIFField = value;
            }
        }
        
        public string qTemp {
            get {
                return this.qTempField;
            }
            set {
                this.qTempField = value;
            }
        }
        
        public TUfEmi UFCons {
            get {
                return this.uFConsField;
            }
            set {
                this.uFConsField = value;
            }
        }
        
        public TNFeInfNFeDetProdCombCIDE CIDE {
            get {
                return this.cIDEField;
            }
            set {
                this.cIDEField = value;
            }
        }

        public TNFeInfNFeDetProdCombICMSComb ICMSComb {
            get {
                return this.icmsCombField;
            }
            set {
                this.icmsCombField = value;
            }
        }
        
        public TNFeInfNFeDetProdCombICMSInter ICMSInter {
            get {
                return this.icmsInterField;
            }
            set {
                this.icmsInterField = value;
            }
        }
        
        public TNFeInfNFeDetProdCombICMSCons ICMSCons {
            get {
                return this.icmsConsField;
            }
            set {
                this.icmsConsField = value;
            }
        }
    }

    /// <summary>
    /// Holds four amounts for the ICMSComb element, all strings written verbatim. A null amount
    /// produces no child element.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeDetProdCombICMSComb {

        private string vBCICMSField;
        private string vICMSField;
        private string vBCICMSSTField;
        private string vICMSSTField;

        public string vBCICMS {
            get {
                return this.vBCICMSField;
            }
            set {
                this.vBCICMSField = value;
            }
        }

        public string vICMS {
            get {
                return this.vICMSField;
            }
            set {
                this.vICMSField = value;
            }
        }

        public string vBCICMSST {
            get {
                return this.vBCICMSSTField;
            }
            set {
                this.vBCICMSSTField = value;
            }
        }

        public string vICMSST {
            get {
                return this.vICMSSTField;
            }
            set {
                this.vICMSSTField = value;
            }
        }
    }

    /// <summary>
    /// Holds two amounts and a UFCons for the ICMSCons element. A null amount is left out of the
    /// XML.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeDetProdCombICMSCons {
        
        private string vBCICMSSTConsField;
        
        private string vICMSSTConsField;
        
        private TUfEmi uFConsField;

        public string vBCICMSSTCons {
            get {
                return this.vBCICMSSTConsField;
            }
            set {
                this.vBCICMSSTConsField = value;
            }
        }
        
        public string vICMSSTCons {
            get {
                return this.vICMSSTConsField;
            }
            set {
                this.vICMSSTConsField = value;
            }
        }
        
        public TUfEmi UFCons {
            get {
                return this.uFConsField;
            }
            set {
                this.uFConsField = value;
            }
        }        
    }
}
