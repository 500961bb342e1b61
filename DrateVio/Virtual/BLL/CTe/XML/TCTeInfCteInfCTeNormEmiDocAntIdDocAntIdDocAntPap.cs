/*
 * Maps an idDocAntPap entry, which refers to an earlier document by separate fields instead of a
 * key. The fields tpDoc, serie, subser, nDoc and dEmi are written in that order in the CTe
 * namespace.
 */
namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class TCTeInfCteInfCTeNormEmiDocAntIdDocAntIdDocAntPap
    {

        private TDocAssoc tpDocField;

        private string serieField;

        /// <summary>
        /// Null leaves out subser; serie, nDoc and dEmi behave the same way.
        /// </summary>
        private string subserField;

        private string nDocField;

        /// <summary>
        /// Kept as a string, so the text is written exactly as supplied, with no DateTime
        /// conversion or format check.
        /// </summary>
        private string dEmiField;

        /// <remarks/>
        public TDocAssoc tpDoc
        {
            get
            {
                return this.tpDocField;
            }
            set
            {
                this.tpDocField = value;
            }
        }

        /// <remarks/>
        public string serie
        {
            get
            {
                return this.serieField;
            }
            set
            {
                this.serieField = value;
            }
        }

        /// <remarks/>
        public string subser
        {
            get
            {
                return this.subserField;
            }
            set
            {
                this.subserField = value;
            }
        }

        /// <remarks/>
        public string nDoc
        {
            get
            {
                return this.nDocField;
            }
            set
            {
                this.nDocField = value;
            }
        }

        /// <remarks/>
        public string dEmi
        {
            get
            {
                return this.dEmiField;
            }
            set
            {
                this.dEmiField = value;
            }
        }
    }
}
