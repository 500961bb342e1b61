/*
 * Serves as an XmlSerializer data class: each public property passes straight through to a private
 * backing field with no validation. Whatever the serializer reads from XML in the namespace set on
 * the type is exposed unchanged, and whatever is assigned is written back out. Because the type is
 * marked anonymous, it serializes as the inline content of an enclosing element rather than as a
 * named schema type. One boolean companion decides whether the receipt timestamp is emitted, and
 * Id travels as an attribute.
 */
namespace DrateVio.Virtual.BLL.NFe.XML {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TRetConsSitNFeInfProt {
        
        private DrateVio.Virtual.BLL.Common.XML.TAmb tpAmbField;
        
        private string verAplicField;
        
        private string cStatField;
        
        private string xMotivoField;
        
        private DrateVio.Virtual.BLL.Common.XML.TCodUfIBGE cUFField;
        
        private string chNFeField;
        /// <summary>
        /// A DateTime cannot be null, so whether dhRecbto appears in the XML is tracked separately
        /// by the flag below; when the flag is false this value is just the default and is not
        /// written.
        /// </summary>
        private System.DateTime dhRecbtoField;
        /// <summary>
        /// By XmlSerializer's naming convention, dhRecbtoSpecified controls serialization of
        /// dhRecbto: it is set true on reading when the element is present, and a caller must set
        /// it true after assigning dhRecbto or the timestamp is left out.
        /// </summary>
        private bool dhRecbtoFieldSpecified;
        private string nProtField;
        /// <remarks/>
        public DrateVio.Virtual.BLL.Common.XML.TAmb tpAmb {
            get {
                return this.tpAmbField;
            }
            set {
                this.tpAmbField = value;
            }
        }
        
        /// <remarks/>
        public string verAplic {
            get {
                return this.verAplicField;
            }
            set {
                this.verAplicField = value;
            }
        }
        
        /// <remarks/>
        public string cStat {
            get {
                return this.cStatField;
            }
            set {
                this.cStatField = value;
            }
        }
        
        /// <remarks/>
        public string xMotivo {
            get {
                return this.xMotivoField;
            }
            set {
                this.xMotivoField = value;
            }
        }
        
        /// <remarks/>
        public DrateVio.Virtual.BLL.Common.XML.TCodUfIBGE cUF {
            get {
                return this.cUFField;
            }
            set {
                this.cUFField = value;
            }
        }
        
        /// <remarks/>
        public string chNFe {
            get {
                return this.chNFeField;
            }
            set {
                this.chNFeField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime dhRecbto {
            get {
                return this.dhRecbtoField;
            }
            set {
                this.dhRecbtoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dhRecbtoSpecified {
            get {
                return this.dhRecbtoFieldSpecified;
            }
            set {
                this.dhRecbtoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string nProt {
            get {
                return this.nProtField;
            }
            set {
                this.nProtField = value;
            }
        }
        /// <summary>
        /// Id maps to an XML attribute of schema type ID rather than a child element, so its value
        /// must be a valid XML name and unique within the document.
        /// </summary>
        private string idField;
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="ID")]
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
}
