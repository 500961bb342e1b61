/*
 * Maps an anonymous schema element for XmlSerializer with two text values, vTPrest then vRec,
 * followed by a repeatable list of TCTeInfCteVPrestComp components. Element names come from the
 * property names, and the elements are written in declaration order.
 */
using System.Collections.Generic;

namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class TCTeInfCteVPrest
    {

        /// <summary>
        /// Kept as a string, so the serializer writes the assigned text unchanged and any number
        /// formatting is left to the caller.
        /// </summary>
        private string vTPrestField;

        private string vRecField;

        /// <summary>
        /// Serialized as zero or more sibling Comp elements placed directly inside this element,
        /// with no wrapper element around them; a null list writes no Comp element at all.
        /// </summary>
        private List<TCTeInfCteVPrestComp> compField;

        /// <remarks/>
        public string vTPrest
        {
            get
            {
                return this.vTPrestField;
            }
            set
            {
                this.vTPrestField = value;
            }
        }

        /// <remarks/>
        public string vRec
        {
            get
            {
                return this.vRecField;
            }
            set
            {
                this.vRecField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Comp")]
        public List<TCTeInfCteVPrestComp> Comp
        {
            get
            {
                return this.compField;
            }
            set
            {
                this.compField = value;
            }
        }
    }
}
