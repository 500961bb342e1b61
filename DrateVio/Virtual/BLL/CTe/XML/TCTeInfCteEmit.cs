/*
 * Maps the emit element of a CTe document. CNPJ, IE and xNome are written as text elements,
 * followed by the enderEmit address, in that order and in the portalfiscal CTe namespace.
 */
namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class TCTeInfCteEmit
    {

        /// <summary>
        /// Stored as a string, so the serializer writes the value exactly as given and checks no
        /// format; any digit or length rule must be met before serialization.
        /// </summary>
        private string cNPJField;

        private string iEField;

        private string xNomeField;

        /// <summary>
        /// Uses TEndeEmi, a different type from the TEnderecoCTe used by exped, so the two
        /// addresses cannot be swapped for one another.
        /// </summary>
        private TEndeEmi enderEmitField;

        /// <remarks/>
        public string CNPJ
        {
            get
            {
                return this.cNPJField;
            }
            set
            {
                this.cNPJField = value;
            }
        }

        /// <remarks/>
        public string IE
        {
            get
            {
                return this.iEField;
            }
            set
            {
                this.iEField = value;
            }
        }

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
        public TEndeEmi enderEmit
        {
            get
            {
                return this.enderEmitField;
            }
            set
            {
                this.enderEmitField = value;
            }
        }
    }
}
