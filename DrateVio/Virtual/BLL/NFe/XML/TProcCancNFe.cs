/*
 * Maps the procCancNFe root element in the NF-e namespace, which pairs a cancellation request with
 * its returned result under one versao attribute, so XmlSerializer can store or reload both
 * together as child elements cancNFe and retCancNFe.
 */
using System;
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.NFe.XML
{
    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://www.portalfiscal.inf.br/nfe")]
    [XmlRoot("procCancNFe", Namespace = "http://www.portalfiscal.inf.br/nfe", IsNullable = false)]
    public class TProcCancNFe {
        /// <summary>
        /// Either part may be left null. The serializer then writes no element for it, and a
        /// missing element on reading leaves the field null, so readers must check both before use.
        /// </summary>
        private TCancNFe cancNFeField;
        private TRetCancNFe retCancNFeField;
        private string versaoField;

        /// <remarks/>
        public TCancNFe cancNFe {
            get {
                return this.cancNFeField;
            }
            set {
                this.cancNFeField = value;
            }
        }

        /// <remarks/>
        public TRetCancNFe retCancNFe {
            get {
                return this.retCancNFeField;
            }
            set {
                this.retCancNFeField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute(DataType = "token")]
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
