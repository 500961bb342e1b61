using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.NFe.XML {

    /// <summary>
    /// Header of the NF-e 2.00 web service calls (cabecMsg_v1.02): versaoDados is the layout
    /// version of the message body, versao the header version.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    [System.Xml.Serialization.XmlRootAttribute("cabecMsg", Namespace="http://www.portalfiscal.inf.br/nfe", IsNullable=false)]
    public class cabecMsg {

        private string versaoDadosField;

        private string versaoField;

        /// <summary>
        /// The header version is fixed at "1.02" by the schema.
        /// </summary>
        public cabecMsg() {
            this.versaoField = "1.02";
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string versaoDados {
            get {
                return this.versaoDadosField;
            }
            set {
                this.versaoDadosField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="token")]
        public string versao {
            get {
                return this.versaoField;
            }
            set {
                this.versaoField = value;
            }
        }
    }
}
