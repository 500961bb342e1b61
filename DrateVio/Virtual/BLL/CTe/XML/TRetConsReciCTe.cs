/*
 * Models the reply to a receipt query: header data about the processed batch followed by zero or
 * more protocols, each a TProtCTe. XmlSerializer fills it from a retConsReciCTe root and puts each
 * protCTe element into the protCTe list in document order. Each protocol's access key sits in its
 * infProt.chCTe.
 */
using System.Collections.Generic;

namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <summary>
    /// Reply to the receipt query, root retConsReciCTe.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.portalfiscal.inf.br/cte")]
    [System.Xml.Serialization.XmlRootAttribute("retConsReciCTe", Namespace = "http://www.portalfiscal.inf.br/cte", IsNullable = false)]
    public class TRetConsReciCTe
    {

        /// <summary>
        /// Fully qualified as Common.XML.TAmb because this file has no using directive for that
        /// namespace.
        /// </summary>
        private Common.XML.TAmb tpAmbField;

        private string verAplicField;

        /// <summary>
        /// Text, so leading zeros in the number survive a round trip.
        /// </summary>
        private string nRecField;

        private string cStatField;

        private string xMotivoField;

        /// <summary>
        /// An enum value type; it is always written, and it is default(TCodUfIBGE) if missing on
        /// read.
        /// </summary>
        private Common.XML.TCodUfIBGE cUFField;

        /// <summary>
        /// XmlElement without a wrapper: each item is its own protCTe element directly under the
        /// root, so a list of 3 becomes three sibling protCTe elements, and a null list writes
        /// none.
        /// </summary>
        private List<TProtCTe> protCTeField;

        /// <summary>
        /// A root attribute, not an element; null leaves it out.
        /// </summary>
        private string versaoField;

        /// <remarks/>
        public Common.XML.TAmb tpAmb
        {
            get
            {
                return this.tpAmbField;
            }
            set
            {
                this.tpAmbField = value;
            }
        }

        /// <remarks/>
        public string verAplic
        {
            get
            {
                return this.verAplicField;
            }
            set
            {
                this.verAplicField = value;
            }
        }

        /// <remarks/>
        public string nRec
        {
            get
            {
                return this.nRecField;
            }
            set
            {
                this.nRecField = value;
            }
        }

        /// <remarks/>
        public string cStat
        {
            get
            {
                return this.cStatField;
            }
            set
            {
                this.cStatField = value;
            }
        }

        /// <remarks/>
        public string xMotivo
        {
            get
            {
                return this.xMotivoField;
            }
            set
            {
                this.xMotivoField = value;
            }
        }

        /// <remarks/>
        public Common.XML.TCodUfIBGE cUF
        {
            get
            {
                return this.cUFField;
            }
            set
            {
                this.cUFField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("protCTe")]
        public List<TProtCTe> protCTe
        {
            get
            {
                return this.protCTeField;
            }
            set
            {
                this.protCTeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "token")]
        public string versao
        {
            get
            {
                return this.versaoField;
            }
            set
            {
                this.versaoField = value;
            }
        }
    }
}
