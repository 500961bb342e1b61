/*
 * Carries the body of a cancellation request, the infCanc child of TCancCTe. It holds tpAmb,
 * xServ, chCTe, nProt and xJust as child elements in that order, plus an Id attribute. Every value
 * except tpAmb is a string written verbatim, and a null string drops its element from the output.
 */
using DrateVio.Virtual.BLL.Common.XML;

namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class TCancCTeInfCanc
    {

        /// <summary>
        /// TAmb is an enum and therefore a value type, so tpAmb is always written; if it is never
        /// assigned, it serializes as the enum's zero value.
        /// </summary>
        private TAmb tpAmbField;

        private string xServField;

        private string chCTeField;

        private string nProtField;

        private string xJustField;

        /// <summary>
        /// Serialized as an Id attribute of schema type xs:ID. Its value must be an NCName, meaning
        /// it cannot start with a digit, and it must be unique within the document.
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
        public string xServ
        {
            get
            {
                return this.xServField;
            }
            set
            {
                this.xServField = value;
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
        public string xJust
        {
            get
            {
                return this.xJustField;
            }
            set
            {
                this.xJustField = value;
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
