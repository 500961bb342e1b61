/*
 * Holds text values, a CFOP value and a cMunFG string for XmlSerializer under the retTransp
 * element of TNFeInfNFeTransp. The values are strings, so the serializer neither checks nor
 * formats them.
 */
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.NFe.XML {

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeTranspRetTransp {

        private string vServField;

        private string vBCRetField;

        /// <summary>
        /// Stored separately from vBCRet and vICMSRet, and nothing here multiplies one by the
        /// other. A pICMSRet of "12.00" on a vBCRet of "100.00" leaves vICMSRet as whatever was
        /// assigned.
        /// </summary>
        private string pICMSRetField;

        private string vICMSRetField;

        /// <summary>
        /// The property is named CFOP, so the element is written as CFOP in capitals even though
        /// the backing field uses different casing.
        /// </summary>
        private TCfop cFOPField;

        private string cMunFGField;

        /// <remarks/>
        public string vServ {
            get {
                return this.vServField;
            }
            set {
                this.vServField = value;
            }
        }

        /// <remarks/>
        public string vBCRet {
            get {
                return this.vBCRetField;
            }
            set {
                this.vBCRetField = value;
            }
        }

        /// <remarks/>
        public string pICMSRet {
            get {
                return this.pICMSRetField;
            }
            set {
                this.pICMSRetField = value;
            }
        }

        /// <remarks/>
        public string vICMSRet {
            get {
                return this.vICMSRetField;
            }
            set {
                this.vICMSRetField = value;
            }
        }

        /// <remarks/>
        public TCfop CFOP {
            get {
                return this.cFOPField;
            }
            set {
                this.cFOPField = value;
            }
        }

        /// <remarks/>
        public string cMunFG {
            get {
                return this.cMunFGField;
            }
            set {
                this.cMunFGField = value;
            }
        }
    }
}
