/*
 * Holds an infCteSub element: a chCte string followed by one of two alternative child elements,
 * chosen by the runtime type of Item.
 */
namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class TCTeInfCteInfCTeNormInfCteSub
    {

        private string chCteField;

        /// <summary>
        /// Typed as object so it can hold either alternative. The serializer writes tomaICMS for a
        /// TCTeInfCteInfCTeNormInfCteSubTomaICMS and tomaNaoICMS for a
        /// TCTeInfCteInfCTeNormInfCteSubTomaNaoICMS. Null writes neither, and any other type cannot
        /// be serialized.
        /// </summary>
        private object itemField;

        /// <remarks/>
        public string chCte
        {
            get
            {
                return this.chCteField;
            }
            set
            {
                this.chCteField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("tomaICMS", typeof(TCTeInfCteInfCTeNormInfCteSubTomaICMS))]
        [System.Xml.Serialization.XmlElementAttribute("tomaNaoICMS", typeof(TCTeInfCteInfCTeNormInfCteSubTomaNaoICMS))]
        public object Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }
    }
}
