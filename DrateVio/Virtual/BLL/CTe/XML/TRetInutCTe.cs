/*
 * XmlSerializer mapping for the retInutCTe root element in the portalfiscal cte namespace. It
 * holds a versao attribute and a single infInut child whose content is modeled by
 * TRetInutCTeInfInut.
 */
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.CTe.XML
{
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.portalfiscal.inf.br/cte")]
    [System.Xml.Serialization.XmlRootAttribute("retInutCTe", Namespace = "http://www.portalfiscal.inf.br/cte", IsNullable = false)]
    public class TRetInutCTe
    {

        /// <summary>
        /// Null when no infInut element was read, and omitted from the output when left null, so
        /// readers check it before use.
        /// </summary>
        private TRetInutCTeInfInut infInutField;

        private string versaoField;

        public TRetInutCTeInfInut infInut
        {
            get
            {
                return this.infInutField;
            }
            set
            {
                this.infInutField = value;
            }
        }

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
