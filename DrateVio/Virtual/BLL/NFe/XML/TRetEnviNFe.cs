/*
 * Root object for a retEnviNFe element. XmlSerializer fills the status fields in declaration order
 * and, when the infRec child is present, builds a TRetEnviNFeInfRec carrying nRec and tMed; versao
 * is the only attribute.
 */
using System.Xml.Serialization;
using DrateVio.Virtual.BLL.Common.XML;

namespace DrateVio.Virtual.BLL.NFe.XML {

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.portalfiscal.inf.br/nfe")]
    [System.Xml.Serialization.XmlRootAttribute("retEnviNFe", Namespace="http://www.portalfiscal.inf.br/nfe", IsNullable=false)]
    public class TRetEnviNFe {

        private TAmb tpAmbField;

        private string verAplicField;

        /// <summary>
        /// cStat and xMotivo are strings; nothing here checks their content.
        /// </summary>
        private string cStatField;

        private string xMotivoField;

        /// <summary>
        /// cUF is a TCodUfIBGE from Common.XML.
        /// </summary>
        private TCodUfIBGE cUFField;

        /// <summary>
        /// No Specified flag accompanies this DateTime, so it is always written, and an unset value
        /// serializes as DateTime.MinValue.
        /// </summary>
        private System.DateTime dhRecbtoField;

        /// <summary>
        /// Null when infRec is missing from the XML; callers must check before reading infRec.nRec,
        /// or they get a NullReferenceException.
        /// </summary>
        private TRetEnviNFeInfRec infRecField;

        /// <summary>
        /// A plain string attribute, unlike the token-typed versao of TRetConsSitNFe and
        /// TRetInutNFe.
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
        public System.DateTime dhRecbto {
            get {
                return this.dhRecbtoField;
            }
            set {
                this.dhRecbtoField = value;
            }
        }

        /// <remarks/>
        public TRetEnviNFeInfRec infRec {
            get {
                return this.infRecField;
            }
            set {
                this.infRecField = value;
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
