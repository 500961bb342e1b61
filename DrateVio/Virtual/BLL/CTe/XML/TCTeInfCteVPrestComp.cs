/*
 * Defines one component of the list held by TCTeInfCteVPrest, serialized as a Comp element that
 * contains an xNome element and then a vComp element, both plain text.
 */
namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class TCTeInfCteVPrestComp
    {

        private string xNomeField;

        /// <summary>
        /// A null value leaves vComp out of the output, since XmlSerializer skips null reference
        /// members that are not marked nullable.
        /// </summary>
        private string vCompField;

        /// <remarks/>
        public string xNome
        {
            get
            {
                return this.xNomeField;
            }
            set
            {
                this.xNomeField = value;
            }
        }

        /// <remarks/>
        public string vComp
        {
            get
            {
                return this.vCompField;
            }
            set
            {
                this.vCompField = value;
            }
        }
    }
}
