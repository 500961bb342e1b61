/*
 * Root object for a retConsSitNFe element: the status reply for one key, chNFe. Besides the status
 * fields it may carry a protNFe protocol and a retCancNFe cancellation return, each left null when
 * absent from the XML; versao is the only attribute.
 */
using System.Xml.Serialization;
using DrateVio.Virtual.BLL.Common.XML;

namespace DrateVio.Virtual.BLL.NFe.XML {

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.portalfiscal.inf.br/nfe")]
    [System.Xml.Serialization.XmlRootAttribute("retConsSitNFe", Namespace="http://www.portalfiscal.inf.br/nfe", IsNullable=false)]
    public class TRetConsSitNFe {

        private TAmb tpAmbField;

        private string verAplicField;

        /// <summary>
        /// cStat stays a string, so comparing it needs string equality, not numeric comparison.
        /// </summary>
        private string cStatField;

        private string xMotivoField;

        private TCodUfIBGE cUFField;

        /// <summary>
        /// The key is kept as a string as received, without length or digit checks.
        /// </summary>
        private string chNFeField;

        /// <summary>
        /// A single TProtNFe, unlike the list in TRetConsReciNFe; null means the element was
        /// absent, and it is omitted again when serializing.
        /// </summary>
        private TProtNFe protNFeField;

        /// <summary>
        /// Same null behaviour as protNFe; both can be set at once, since nothing in this class
        /// makes them exclusive.
        /// </summary>
        private TRetCancNFe retCancNFeField;

        /// <summary>
        /// Declared with the xsd token data type, unlike the plain string versao of
        /// TRetConsReciNFe.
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
        public string chNFe {
            get {
                return this.chNFeField;
            }
            set {
                this.chNFeField = value;
            }
        }

        /// <remarks/>
        public TProtNFe protNFe {
            get {
                return this.protNFeField;
            }
            set {
                this.protNFeField = value;
            }
        }

        /// <remarks/>
        public TRetCancNFe retCancNFe {
            get {
                return this.retCancNFeField;
            }
            set {
                this.retCancNFeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="token")]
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
