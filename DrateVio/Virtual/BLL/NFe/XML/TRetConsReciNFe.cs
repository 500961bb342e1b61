/*
 * Root object for a retConsReciNFe element. XmlSerializer fills the status fields, then collects
 * every protNFe child into the protNFe list, so one response can carry several protocols; versao
 * is the only attribute. Elements are read and written in declaration order, with protNFe last.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using DrateVio.Virtual.BLL.Common.XML;

namespace DrateVio.Virtual.BLL.NFe.XML {

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.portalfiscal.inf.br/nfe")]
    [System.Xml.Serialization.XmlRootAttribute("retConsReciNFe", Namespace="http://www.portalfiscal.inf.br/nfe", IsNullable=false)]
    public class TRetConsReciNFe {

        private TAmb tpAmbField;

        private string verAplicField;

        /// <summary>
        /// nRec is a plain string; no format or length is checked here.
        /// </summary>
        private string nRecField;

        private string cStatField;

        private string xMotivoField;

        /// <summary>
        /// cUF takes TCodUfIBGE from the imported Common.XML namespace.
        /// </summary>
        private TCodUfIBGE cUFField;

        /// <summary>
        /// cMsg and xMsg are plain optional strings; when null they are omitted from the output.
        /// </summary>
        private string cMsgField;

        private string xMsgField;

        /// <summary>
        /// The property carries XmlElement("protNFe") rather than XmlArray, so each item is written
        /// as a repeated protNFe sibling with no wrapping element, and reading appends each one to
        /// this list in document order. For example, three protNFe children give a list of three.
        /// </summary>
        private List<TProtNFe> protNFeField;

        /// <summary>
        /// versao is written as an attribute of the root element.
        /// </summary>
        private string versaoField;

        /// <remarks/>
        public TAmb tpAmb {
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
        public string nRec {
            get {
                return this.nRecField;
            }
            set {
                this.nRecField = value;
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
        public TCodUfIBGE cUF {
            get {
                return this.cUFField;
            }
            set {
                this.cUFField = value;
            }
        }

        /// <remarks/>
        public string cMsg {
            get {
                return this.cMsgField;
            }
            set {
                this.cMsgField = value;
            }
        }

        /// <remarks/>
        public string xMsg {
            get {
                return this.xMsgField;
            }
            set {
                this.xMsgField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("protNFe")]
        public List<TProtNFe> protNFe {
            get {
                return this.protNFeField;
            }
            set {
                // Assigning replaces the whole list; the setter stores the given reference without
                // copying it.
                this.protNFeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string versao {
            get {
                return this.versaoField;
            }
            set {
                this.versaoField = value;
            }
        }
    }
}
