/*
 * Body of the inutCTe request: environment, service name, state code, year, CNPJ, model, series,
 * first and last number of the range and the justification go out as child elements, and Id as an
 * attribute. Being an anonymous type, it is written inline under its parent with no schema type
 * name of its own. The class only holds values; nothing here checks them against each other.
 */
namespace DrateVio.Virtual.BLL.CTe.XML {
    using System.Xml.Serialization;
    using System.Diagnostics;
    using System.ComponentModel;
    using DrateVio.Virtual.BLL.Common.XML;
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/cte")]
    public class TInutCTeInfInut {
        
        private TAmb tpAmbField;
        
        private string xServField;
        
        private TCodUfIBGE cUFField;
        
        private short anoField;
        
        private string cNPJField;
        
        private TModCT modField;
        
        private string serieField;
        
        private string nCTIniField;
        
        private string nCTFinField;
        
        private string xJustField;
        
        private string idField;
        
        /// <summary>
        /// xServ starts as INUTILIZAR, so a new instance already carries the service name and
        /// callers need not set it.
        /// </summary>
        public TInutCTeInfInut() {
            this.xServField = "INUTILIZAR";
        }

        public TAmb tpAmb {
            get {
                return this.tpAmbField;
            }
            set {
                this.tpAmbField = value;
            }
        }

        /// <summary>
        /// The token data type follows the XML Schema rule of no leading, trailing or repeated
        /// spaces, and the value should meet that rule.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string xServ {
            get {
                return this.xServField;
            }
            set {
                this.xServField = value;
            }
        }

        public TCodUfIBGE cUF {
            get {
                return this.cUFField;
            }
            set {
                this.cUFField = value;
            }
        }

        /// <summary>
        /// A short written as a plain number; no range or digit count is enforced here.
        /// </summary>
        public short ano {
            get {
                return this.anoField;
            }
            set {
                this.anoField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string CNPJ {
            get {
                return this.cNPJField;
            }
            set {
                this.cNPJField = value;
            }
        }

        public TModCT mod {
            get {
                return this.modField;
            }
            set {
                this.modField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string serie {
            get {
                return this.serieField;
            }
            set {
                this.serieField = value;
            }
        }

        /// <summary>
        /// Range bounds are strings, so any padding comes from the caller; nothing here compares
        /// nCTIni with nCTFin.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string nCTIni {
            get {
                return this.nCTIniField;
            }
            set {
                this.nCTIniField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string nCTFin {
            get {
                return this.nCTFinField;
            }
            set {
                this.nCTFinField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string xJust {
            get {
                return this.xJustField;
            }
            set {
                this.xJustField = value;
            }
        }

        /// <summary>
        /// Written as an attribute typed xs:ID, so by schema rule the value must be a valid XML
        /// name, for instance one not starting with a digit.
        /// </summary>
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
