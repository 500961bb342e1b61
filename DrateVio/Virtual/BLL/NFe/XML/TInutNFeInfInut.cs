/*
 * Holds the elements of an infInut block for XML serialization in the NFe namespace, written in
 * declaration order with Id as an attribute. The constructor presets xServ, so a fresh instance
 * already has that element filled, while the other string members start null and are omitted until
 * set. Year, CNPJ, series and the number range are held as strings, so their digits and leading
 * zeros are written exactly as assigned.
 */
using System.Xml.Serialization;
using DrateVio.Virtual.BLL.Common.XML;

namespace DrateVio.Virtual.BLL.NFe.XML {

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TInutNFeInfInut {

        private TAmb tpAmbField;

        private string xServField;

        private TCodUfIBGE cUFField;

        private string anoField;

        private string cNPJField;

        /// <summary>
        /// TMod has a single member, Item55, written as 55, so this element always serializes as 55
        /// even when never set.
        /// </summary>
        private TMod modField;

        private string serieField;

        /// <summary>
        /// Range bounds are strings, so no numeric comparison happens here; keeping nNFIni no
        /// greater than nNFFin is left to the caller.
        /// </summary>
        private string nNFIniField;

        private string nNFFinField;

        private string xJustField;

        /// <summary>
        /// Written as an attribute of the element rather than a child element, typed as xs:ID.
        /// </summary>
        private string idField;

        public TInutNFeInfInut() {
            // Preset so every new instance writes xServ as INUTILIZAR without the caller setting
            // it; when deserializing, a value present in the XML replaces it.
            this.xServField = "INUTILIZAR";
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
        public string xServ {
            get {
                return this.xServField;
            }
            set {
                this.xServField = value;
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
        public string xJust {
            get {
                return this.xJustField;
            }
            set {
                this.xJustField = value;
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
