/*
 * Holds the ide element's fields for XmlSerializer, mixing free text with enumerations from this
 * namespace and from Common.XML, which the second using directive brings in. Text fields are
 * written verbatim and left out when null. Enumeration fields are value types, so they are always
 * written and fall back to their type's zero value when never assigned. Nothing in the class
 * checks one field or derives it from another: every value, including cDV, comes from whoever
 * fills the object.
 */
using System.Xml.Serialization;
using DrateVio.Virtual.BLL.Common.XML;

namespace DrateVio.Virtual.BLL.NFe.XML {

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeIde {

        private TCodUfIBGE cUFField;

        private string cNFField;

        private string natOpField;

        /// <summary>
        /// Defaults to Item0, which is written as "0". Item1 and Item2 give "1" and "2".
        /// </summary>
        private TNFeInfNFeIdeIndPag indPagField;

        /// <summary>
        /// TMod is declared outside this file, and its zero value is what gets written if this is
        /// never set.
        /// </summary>
        private TMod modField;

        private string serieField;

        private string nNFField;

        /// <summary>
        /// Dates are plain strings, so the serializer adds no date formatting and the assigned text
        /// is exactly what is written.
        /// </summary>
        private string dEmiField;

        private string dSaiEntField;

        /// <summary>
        /// Left unassigned, this writes "0" through Item0, and Item1 writes "1".
        /// </summary>
        private TNFeInfNFeIdeTpNF tpNFField;

        private string cMunFGField;

        /// <summary>
        /// The zero value here is Item1, so an unset field writes "1", not "0".
        /// </summary>
        private TNFeInfNFeIdeTpImp tpImpField;

        /// <summary>
        /// Unset, this writes "1" through Item1. The members run from Item1 to Item7 and give the
        /// text "1" to "7".
        /// </summary>
        private TNFeInfNFeIdeTpEmis tpEmisField;

        /// <summary>
        /// Stored as given. No code in this class computes it from cUF, nNF or any other field.
        /// </summary>
        private string cDVField;

        private TAmb tpAmbField;

        private TFinNFe finNFeField;

        private TProcEmi procEmiField;

        /// <summary>
        /// As with the other strings, a null here removes the element from the output instead of
        /// writing an empty one.
        /// </summary>
        private string verProcField;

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
        public string cNF {
            get {
                return this.cNFField;
            }
            set {
                this.cNFField = value;
            }
        }

        /// <remarks/>
        public string natOp {
            get {
                return this.natOpField;
            }
            set {
                this.natOpField = value;
            }
        }

        /// <remarks/>
        public TNFeInfNFeIdeIndPag indPag {
            get {
                return this.indPagField;
            }
            set {
                this.indPagField = value;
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
        public string serie {
            get {
                return this.serieField;
            }
            set {
                this.serieField = value;
            }
        }

        /// <remarks/>
        public string nNF {
            get {
                return this.nNFField;
            }
            set {
                this.nNFField = value;
            }
        }

        /// <remarks/>
        public string dEmi {
            get {
                return this.dEmiField;
            }
            set {
                this.dEmiField = value;
            }
        }

        /// <remarks/>
        public string dSaiEnt {
            get {
                return this.dSaiEntField;
            }
            set {
                this.dSaiEntField = value;
            }
        }

        /// <remarks/>
        public TNFeInfNFeIdeTpNF tpNF {
            get {
                return this.tpNFField;
            }
            set {
                this.tpNFField = value;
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

        /// <remarks/>
        public TNFeInfNFeIdeTpImp tpImp {
            get {
                return this.tpImpField;
            }
            set {
                this.tpImpField = value;
            }
        }

        /// <remarks/>
        public TNFeInfNFeIdeTpEmis tpEmis {
            get {
                return this.tpEmisField;
            }
            set {
                this.tpEmisField = value;
            }
        }

        /// <remarks/>
        public string cDV {
            get {
                return this.cDVField;
            }
            set {
                this.cDVField = value;
            }
        }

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
        public TFinNFe finNFe {
            get {
                return this.finNFeField;
            }
            set {
                this.finNFeField = value;
            }
        }

        /// <remarks/>
        public TProcEmi procEmi {
            get {
                return this.procEmiField;
            }
            set {
                this.procEmiField = value;
            }
        }

        /// <remarks/>
        public string verProc {
            get {
                return this.verProcField;
            }
            set {
                this.verProcField = value;
            }
        }
    }
}
