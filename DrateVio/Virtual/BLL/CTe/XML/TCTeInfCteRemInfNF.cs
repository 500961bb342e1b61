/*
 * Holds one infNF entry of the TCTeInfCteRem document list: fifteen values written as child
 * elements in declaration order. Fourteen are strings stored and written exactly as set, and mod
 * is a TModNF enum value. Nothing here computes, formats or checks any of them.
 */
namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class TCTeInfCteRemInfNF
    {

        /// <summary>
        /// Null strings, here and below, are left out of the output, so an optional element is
        /// dropped simply by not setting it. An empty string still writes an empty element.
        /// </summary>
        private string nRomaField;

        private string nPedField;

        /// <summary>
        /// Because it is a value type, mod is always written, even when never assigned, using the
        /// XML name of TModNF's zero value.
        /// </summary>
        private TModNF modField;

        private string serieField;

        private string nDocField;

        /// <summary>
        /// dEmi is text: the serializer applies no date format, so the caller's string is what
        /// appears in the XML.
        /// </summary>
        private string dEmiField;

        /// <summary>
        /// vBC through vNF are also text, so decimal separators and digit counts are whatever the
        /// caller wrote. No sum or consistency between these values is computed here.
        /// </summary>
        private string vBCField;

        private string vICMSField;

        private string vBCSTField;

        private string vSTField;

        private string vProdField;

        private string vNFField;

        /// <summary>
        /// nCFOP is a string, so leading zeros or other formatting in the code survive unchanged.
        /// </summary>
        private string nCFOPField;

        /// <summary>
        /// nPeso likewise keeps the caller's text, with no unit conversion or rounding.
        /// </summary>
        private string nPesoField;

        /// <summary>
        /// PIN is the last child written, after nPeso, because the serializer follows property
        /// declaration order. Moving its property changes the element order in the output.
        /// </summary>
        private string pINField;

        /// <remarks/>
        public string nRoma
        {
            get
            {
                return this.nRomaField;
            }
            set
            {
                this.nRomaField = value;
            }
        }

        /// <remarks/>
        public string nPed
        {
            get
            {
                return this.nPedField;
            }
            set
            {
                this.nPedField = value;
            }
        }

        /// <remarks/>
        public TModNF mod
        {
            get
            {
                return this.modField;
            }
            set
            {
                this.modField = value;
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

        /// <remarks/>
        public string vBC
        {
            get
            {
                return this.vBCField;
            }
            set
            {
                this.vBCField = value;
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

        /// <remarks/>
        public string vBCST
        {
            get
            {
                return this.vBCSTField;
            }
            set
            {
                this.vBCSTField = value;
            }
        }

        /// <remarks/>
        public string vST
        {
            get
            {
                return this.vSTField;
            }
            set
            {
                this.vSTField = value;
            }
        }

        /// <remarks/>
        public string vProd
        {
            get
            {
                return this.vProdField;
            }
            set
            {
                this.vProdField = value;
            }
        }

        /// <remarks/>
        public string vNF
        {
            get
            {
                return this.vNFField;
            }
            set
            {
                this.vNFField = value;
            }
        }

        /// <remarks/>
        public string nCFOP
        {
            get
            {
                return this.nCFOPField;
            }
            set
            {
                this.nCFOPField = value;
            }
        }

        /// <remarks/>
        public string nPeso
        {
            get
            {
                return this.nPesoField;
            }
            set
            {
                this.nPesoField = value;
            }
        }

        /// <remarks/>
        public string PIN
        {
            get
            {
                return this.pINField;
            }
            set
            {
                this.pINField = value;
            }
        }
    }
}
