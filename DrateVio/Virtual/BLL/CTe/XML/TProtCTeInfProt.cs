/*
 * Carries the body of one authorization protocol, read from and written back to the infProt
 * element of TProtCTe. Most values stay strings so they round-trip as received. Only tpAmb becomes
 * an enum and digVal a byte array, and the serializer does both conversions.
 */
using DrateVio.Virtual.BLL.Common.XML;

namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class TProtCTeInfProt
    {

        /// <summary>
        /// TAmb is a value type, so tpAmb is always written, and if the element is missing on read
        /// it stays at default(TAmb) rather than null.
        /// </summary>
        private TAmb tpAmbField;

        private string verAplicField;

        /// <summary>
        /// Plain text; no length or digit check happens here.
        /// </summary>
        private string chCTeField;

        private string dhRecbtoField;

        private string nProtField;

        /// <summary>
        /// Base64 in the XML, raw bytes in memory: the bytes 1, 2, 3 are written as AQID and read
        /// back to the same three bytes.
        /// </summary>
        private byte[] digValField;

        /// <summary>
        /// Kept as text, so status checks are string comparisons; for example, "100" and "0100" do
        /// not match.
        /// </summary>
        private string cStatField;

        private string xMotivoField;

        /// <summary>
        /// Written as an attribute on infProt, not as a child element; null leaves it out.
        /// </summary>
        private string idField;

        /// <remarks/>
        public TAmb tpAmb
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
        public string chCTe
        {
            get
            {
                return this.chCTeField;
            }
            set
            {
                this.chCTeField = value;
            }
        }

        /// <summary>
        /// Kept as text so the protocol is written back exactly as received.
        /// </summary>
        public string dhRecbto
        {
            get
            {
                return this.dhRecbtoField;
            }
            set
            {
                this.dhRecbtoField = value;
            }
        }

        /// <remarks/>
        public string nProt
        {
            get
            {
                return this.nProtField;
            }
            set
            {
                this.nProtField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "base64Binary")]
        public byte[] digVal
        {
            get
            {
                return this.digValField;
            }
            set
            {
                this.digValField = value;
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
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "ID")]
        public string Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }
    }
}
