/*
 * Describes an address serialized into the NFe namespace with the same element names and order as
 * TEnderEmi, but with UF typed as TUf and xPais as free text instead of a two-member enum. Each
 * property just stores and returns its private field, with no validation. XmlSerializer writes the
 * elements in declaration order and skips string members that are null. TNFeInfNFeDest uses this
 * type for its enderDest element.
 */
using System.Xml.Serialization;
using DrateVio.Virtual.BLL.Common.XML;

namespace DrateVio.Virtual.BLL.NFe.XML {

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TEndereco {

        private string xLgrField;

        private string nroField;

        private string xCplField;

        private string xBairroField;

        /// <summary>
        /// No check ties cMun to xMun or UF; keeping them consistent is up to the caller.
        /// </summary>
        private string cMunField;

        private string xMunField;

        private TUf ufField;

        /// <summary>
        /// A string, so leading zeros in the value are written exactly as assigned.
        /// </summary>
        private string cEPField;

        /// <summary>
        /// Free text, so any country name can be written; unlike TEnderEmi, leaving it null drops
        /// the element instead of writing a default value.
        /// </summary>
        private string xPaisField;

        private string foneField;

        /// <remarks/>
        public string xLgr {
            get {
                return this.xLgrField;
            }
            set {
                this.xLgrField = value;
            }
        }

        /// <remarks/>
        public string nro {
            get {
                return this.nroField;
            }
            set {
                this.nroField = value;
            }
        }

        /// <remarks/>
        public string xCpl {
            get {
                return this.xCplField;
            }
            set {
                this.xCplField = value;
            }
        }

        /// <remarks/>
        public string xBairro {
            get {
                return this.xBairroField;
            }
            set {
                this.xBairroField = value;
            }
        }

        /// <remarks/>
        public string cMun {
            get {
                return this.cMunField;
            }
            set {
                this.cMunField = value;
            }
        }

        /// <remarks/>
        public string xMun {
            get {
                return this.xMunField;
            }
            set {
                this.xMunField = value;
            }
        }

        /// <remarks/>
        public TUf UF {
            get {
                return this.ufField;
            }
            set {
                this.ufField = value;
            }
        }

        /// <remarks/>
        public string CEP {
            get {
                return this.cEPField;
            }
            set {
                this.cEPField = value;
            }
        }

        /// <remarks/>
        public string xPais {
            get {
                return this.xPaisField;
            }
            set {
                this.xPaisField = value;
            }
        }

        /// <remarks/>
        public string fone {
            get {
                return this.foneField;
            }
            set {
                this.foneField = value;
            }
        }
    }
}
