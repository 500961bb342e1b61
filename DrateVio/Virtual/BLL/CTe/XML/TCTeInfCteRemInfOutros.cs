/*
 * Holds one infOutros entry of the TCTeInfCteRem document list: a tpDoc code from
 * TCTeInfCteRemInfOutrosTpDoc followed by four strings, written as child elements in declaration
 * order.
 */
namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class TCTeInfCteRemInfOutros
    {

        /// <summary>
        /// This is an enum, so it is always written. Left unset, it is Item00 and serializes as
        /// "00"; Item99 writes &lt;tpDoc&gt;99&lt;/tpDoc&gt;. Nothing here requires descOutros for
        /// any particular code.
        /// </summary>
        private TCTeInfCteRemInfOutrosTpDoc tpDocField;

        /// <summary>
        /// descOutros is written right after tpDoc; a null value omits it.
        /// </summary>
        private string descOutrosField;

        private string nDocField;

        /// <summary>
        /// dEmi and vDocFisc are plain text with no date or number formatting applied. A null value
        /// drops its element.
        /// </summary>
        private string dEmiField;

        private string vDocFiscField;

        /// <remarks/>
        public TCTeInfCteRemInfOutrosTpDoc tpDoc
        {
            get
            {
                return this.tpDocField;
            }
            set
            {
                this.tpDocField = value;
            }
        }

        /// <remarks/>
        public string descOutros
        {
            get
            {
                return this.descOutrosField;
            }
            set
            {
                this.descOutrosField = value;
            }
        }

        /// <remarks/>
        public string nDoc
        {
            get
            {
                return this.nDocField;
            }
            set
            {
                this.nDocField = value;
            }
        }

        /// <remarks/>
        public string dEmi
        {
            get
            {
                return this.dEmiField;
            }
            set
            {
                this.dEmiField = value;
            }
        }

        /// <remarks/>
        public string vDocFisc
        {
            get
            {
                return this.vDocFiscField;
            }
            set
            {
                this.vDocFiscField = value;
            }
        }
    }
}
