/*
 * XmlSerializer root for the cancNFe element in the NFe namespace: one infCanc body plus a versao
 * attribute on the root.
 */
namespace DrateVio.Virtual.BLL.NFe.XML {
    using System.Xml.Serialization;
    using DrateVio.Virtual.BLL.Common.XML;
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("cancNFe", Namespace="http://www.portalfiscal.inf.br/nfe", IsNullable=false)]
    public class TCancNFe {
        
        private TCancNFeInfCanc infCancField;
        
        private string versaoField;
        


        /// <summary>
        /// A null infCanc leaves the body element out of the output.
        /// </summary>
        public TCancNFeInfCanc infCanc {
            get {
                return this.infCancField;
            }
            set {
                this.infCancField = value;
            }
        }

        /// <summary>
        /// versao goes out as a root attribute typed token.
        /// </summary>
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
