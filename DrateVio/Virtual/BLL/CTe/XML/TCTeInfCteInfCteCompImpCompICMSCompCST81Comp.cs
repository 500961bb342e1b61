/*
 * Carries one tax variant, the one chosen by the CST81Comp element name in
 * TCTeInfCteInfCteCompImpCompICMSComp.Item. It holds four text values that XmlSerializer maps to
 * child elements of an anonymous type in the cte namespace. The class contains no logic, only
 * get/set pass-throughs.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class TCTeInfCteInfCteCompImpCompICMSCompCST81Comp
    {

        /// <summary>
        /// All four values are kept as strings, so rates and amounts are written exactly as set.
        /// Any numeric formatting, such as the decimal separator, is left to the caller.
        /// </summary>
        private string cSTField;

        private string pREDBCField;

        private string pICMSField;

        private string vICMSField;

        /// <remarks/>
        public string CST
        {
            get
            {
                return this.cSTField;
            }
            set
            {
                this.cSTField = value;
            }
        }

        /// <remarks/>
        public string pREDBC
        {
            get
            {
                return this.pREDBCField;
            }
            set
            {
                this.pREDBCField = value;
            }
        }

        /// <remarks/>
        public string pICMS
        {
            get
            {
                return this.pICMSField;
            }
            set
            {
                this.pICMSField = value;
            }
        }

        /// <remarks/>
        public string vICMS
        {
            get
            {
                return this.vICMSField;
            }
            set
            {
                this.vICMSField = value;
            }
        }
    }
}
