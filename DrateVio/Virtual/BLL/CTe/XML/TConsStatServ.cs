/*
 * XmlSerializer mapping for the consStatServCte root element in the portalfiscal cte namespace.
 * tpAmb and xServ become child elements in declaration order, and versao becomes an attribute of
 * the root. The constructor fills in xServ, so a new instance needs only tpAmb and versao before
 * it is serialized.
 */
using DrateVio.Virtual.BLL.Common.XML;
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.CTe.XML
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.portalfiscal.inf.br/cte")]
    [System.Xml.Serialization.XmlRootAttribute("consStatServCte", Namespace = "http://www.portalfiscal.inf.br/cte", IsNullable = false)]
    public class TConsStatServ
    {

        private TAmb tpAmbField;

        private string xServField;

        private string versaoField;

        public TConsStatServ()
        {
            // Preset so that the xServ element is written even when no caller assigns it.
            this.xServField = "STATUS";
        }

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

        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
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

        /// <summary>
        /// If versao is left null, XmlSerializer omits the attribute.
        /// </summary>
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
