/*
 * Holds one infQ entry: a unit code from the TCTeInfCteInfCTeNormInfCargaInfQCUnid enum plus two
 * strings, which the XmlSerializer maps to child elements in declaration order.
 */
namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class TCTeInfCteInfCTeNormInfCargaInfQ
    {

        /// <summary>
        /// Because it is an enum, cUnid is always written, even if it was never set. Its default is
        /// Item00, which serializes as "00". Setting Item03 writes &lt;cUnid&gt;03&lt;/cUnid&gt;.
        /// </summary>
        private TCTeInfCteInfCTeNormInfCargaInfQCUnid cUnidField;

        private string tpMedField;

        /// <summary>
        /// Kept as text, so no numeric format is applied on output.
        /// </summary>
        private string qCargaField;

        /// <remarks/>
        public TCTeInfCteInfCTeNormInfCargaInfQCUnid cUnid
        {
            get
            {
                return this.cUnidField;
            }
            set
            {
                this.cUnidField = value;
            }
        }

        /// <remarks/>
        public string tpMed
        {
            get
            {
                return this.tpMedField;
            }
            set
            {
                this.tpMedField = value;
            }
        }

        /// <remarks/>
        public string qCarga
        {
            get
            {
                return this.qCargaField;
            }
            set
            {
                this.qCargaField = value;
            }
        }
    }
}
