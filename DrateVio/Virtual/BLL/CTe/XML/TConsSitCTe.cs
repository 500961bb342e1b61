/*
 * Builds the consSitCTe root document for XmlSerializer, which queries one document by key. Its
 * child elements are tpAmb, xServ and chCTe in that order, and versao is a root attribute. The
 * string values are written exactly as assigned, with no trimming or checks on length.
 */
using DrateVio.Virtual.BLL.Common.XML;

namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <summary>
    /// Situation query for one CT-e, root consSitCTe.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.portalfiscal.inf.br/cte")]
    [System.Xml.Serialization.XmlRootAttribute("consSitCTe", Namespace = "http://www.portalfiscal.inf.br/cte", IsNullable = false)]
    public class TConsSitCTe
    {

        /// <summary>
        /// Always written because it is an enum value type; when it is never assigned it falls back
        /// to the enum's zero value.
        /// </summary>
        private TAmb tpAmbField;

        private string xServField;

        /// <summary>
        /// A null chCTe drops the element from the output, since XmlSerializer omits null reference
        /// members that are not nullable.
        /// </summary>
        private string chCTeField;

        /// <summary>
        /// Emitted as an xs:token attribute of the consSitCTe root, so it should carry no
        /// surrounding or doubled spaces.
        /// </summary>
        private string versaoField;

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
