/*
 * XmlSerializer mapping for the inutNFe root element in the portalfiscal nfe namespace. It holds a
 * versao attribute and one infInut child modeled by TInutNFeInfInut.
 */
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.NFe.XML
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.portalfiscal.inf.br/nfe")]
    [System.Xml.Serialization.XmlRootAttribute("inutNFe", Namespace = "http://www.portalfiscal.inf.br/nfe", IsNullable = false)]
    [System.SerializableAttribute()]
    public class TInutNFe
    {
        /// <summary>
        /// If left null, infInut is omitted from the serialized output. After reading, null means
        /// the element was absent.
        /// </summary>
        private TInutNFeInfInut infInutField;

        private string versaoField;

        public TInutNFeInfInut infInut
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
