/*
 * XmlSerializer mapping for the retCancNFe root element in the portalfiscal nfe namespace, with a
 * versao attribute and a single infCanc child.
 */
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.NFe.XML
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.portalfiscal.inf.br/nfe")]
    [System.Xml.Serialization.XmlRootAttribute("retCancNFe", Namespace = "http://www.portalfiscal.inf.br/nfe", IsNullable = false)]
    [System.SerializableAttribute()]
    public class TRetCancNFe
    {
        /// <summary>
        /// InsertByWSNFe in DocumentoEletronicoCancelamento maps this TRetCancNFeInfCanc content
        /// into a stored cancellation record.
        /// </summary>
        private TRetCancNFeInfCanc infCancField;

        private string versaoField;

        public TRetCancNFeInfCanc infCanc
        {
            get
            {
                return this.infCancField;
            }
            set
            {
                this.infCancField = value;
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
