/*
 * Maps the infInut element of a retInutNFe reply for XmlSerializer. It carries the status fields,
 * ano, CNPJ, mod, serie, the nNFIni to nNFFin range and a protocol, with elements read and written
 * in declaration order and Id as an attribute. Two values, mod and dhRecbto, are optional. Each is
 * paired with an XmlIgnore Specified flag that decides whether the value is written and reports
 * whether it was read.
 */
using System.Xml.Serialization;
using DrateVio.Virtual.BLL.Common.XML;

namespace DrateVio.Virtual.BLL.NFe.XML {

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TRetInutNFeInfInut {

        private TAmb tpAmbField;

        private string verAplicField;

        private string cStatField;

        private string xMotivoField;

        private TCodUfIBGE cUFField;

        /// <summary>
        /// ano is kept as a string as received.
        /// </summary>
        private string anoField;

        /// <summary>
        /// The property is CNPJ while the field is cNPJField; the XML element name comes from the
        /// property, so CNPJ is what appears.
        /// </summary>
        private string cNPJField;

        /// <summary>
        /// Written only when modSpecified is true; otherwise the element is skipped and this field
        /// keeps its default value.
        /// </summary>
        private TMod modField;

        /// <summary>
        /// XmlSerializer sets this to true when a mod element is read. A caller filling this object
        /// must set it after assigning mod, or mod is dropped from the output. XmlIgnore keeps the
        /// flag itself out of the XML.
        /// </summary>
        private bool modSpecifiedField;

        private string serieField;

        /// <summary>
        /// The range bounds are strings; nothing here checks that nNFIni is not greater than
        /// nNFFin, or that either is numeric.
        /// </summary>
        private string nNFIniField;

        private string nNFFinField;

        /// <summary>
        /// Like mod, this is governed by its flag: if dhRecbtoSpecified is unset, the element is
        /// omitted.
        /// </summary>
        private System.DateTime dhRecbtoField;

        /// <summary>
        /// Follows the same pattern as modSpecified: true after dhRecbto is read, and required
        /// before output for the date to be written.
        /// </summary>
        private bool dhRecbtoSpecifiedField;

        private string nProtField;

        /// <summary>
        /// Written as the Id attribute with the xsd ID data type.
        /// </summary>
        private string idField;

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
        public string ano {
            get {
                return this.anoField;
            }
            set {
                this.anoField = value;
            }
        }

        /// <remarks/>
        public string CNPJ {
            get {
                return this.cNPJField;
            }
            set {
                this.cNPJField = value;
            }
        }

        /// <remarks/>
        public TMod mod {
            get {
                return this.modField;
            }
            set {
                this.modField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool modSpecified {
            get {
                return this.modSpecifiedField;
            }
            set {
                this.modSpecifiedField = value;
            }
        }

        /// <remarks/>
        public string serie {
            get {
                return this.serieField;
            }
            set {
                this.serieField = value;
            }
        }

        /// <remarks/>
        public string nNFIni {
            get {
                return this.nNFIniField;
            }
            set {
                this.nNFIniField = value;
            }
        }

        /// <remarks/>
        public string nNFFin {
            get {
                return this.nNFFinField;
            }
            set {
                this.nNFFinField = value;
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
                return this.dhRecbtoSpecifiedField;
            }
            set {
                this.dhRecbtoSpecifiedField = value;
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
