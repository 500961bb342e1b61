/*
 * Models the reply to a batch send: a status code and message plus infRec, which holds the receipt
 * number and tMed. The root name is matched case-sensitively as retEnviCte, so changing it to
 * match the class name's spelling would stop these replies from deserializing.
 */
namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <summary>
    /// Reply to a batch send, root retEnviCte; only read.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.portalfiscal.inf.br/cte")]
    [System.Xml.Serialization.XmlRootAttribute("retEnviCte", Namespace = "http://www.portalfiscal.inf.br/cte", IsNullable = false)]
    public class TRetEnviCTe
    {

        private string cStatField;

        private string xMotivoField;

        /// <summary>
        /// Null when the reply has no infRec element, so code reading nRec or tMed has to check it
        /// first.
        /// </summary>
        private TRetEnviCTeInfRec infRecField;

        /// <remarks/>
        public string cStat
        {
            get
            {
                return this.cStatField;
            }
            set
            {
                this.cStatField = value;
            }
        }

        /// <remarks/>
        public string xMotivo
        {
            get
            {
                return this.xMotivoField;
            }
            set
            {
                this.xMotivoField = value;
            }
        }

        /// <remarks/>
        public TRetEnviCTeInfRec infRec
        {
            get
            {
                return this.infRecField;
            }
            set
            {
                this.infRecField = value;
            }
        }
    }
}
