/*
 * Holds the identification block of a transport document as a plain XmlSerializer data class,
 * declared as an anonymous type in the CTe namespace. Every public property reads and writes its
 * private backing field, so whatever a caller assigns is what gets written out, with no checks or
 * conversion. The only behaviour beyond storage is the constructor's default for mod and the Item
 * choice, whose element name depends on the runtime type assigned to it.
 */
using System;
using System.Xml.Serialization;
using DrateVio.Virtual.BLL.Common.XML;

namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public partial class TCTeInfCteIde
    {
        /// <remarks/>
        public TCTeInfCteIde()
        {
            // Constructing the object presets mod to TModCT.Item57, so a caller that never sets
            // mod still serializes that model. Every other enum field starts at its zero value.
            modField = TModCT.Item57;
        }
        /// <summary>
        /// The state code is an enum field, so when left unset it holds the enum's zero value
        /// rather than null and cannot signal a missing value the way the string fields can.
        /// </summary>
        private TCodUfIBGE cUFField;
        /// <remarks/>
        public TCodUfIBGE cUF
        {
            get { return this.cUFField; }
            set { this.cUFField = value; }
        }

        /// <summary>
        /// String fields marked with DataType token are written as xs:token text. The value is
        /// stored exactly as given, and nothing here trims or pads it.
        /// </summary>
        private string cCTField;
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string cCT
        {
            get { return this.cCTField; }
            set { this.cCTField = value; }
        }

        /// <summary>
        /// Kept as a string even though callers may supply digits, and no format or length check
        /// happens here.
        /// </summary>
        private string cFOPField;
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string CFOP
        {
            get { return this.cFOPField; }
            set { this.cFOPField = value; }
        }

        private string natOpField;
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string natOp
        {
            get { return this.natOpField; }
            set { this.natOpField = value; }
        }

        private TCTeInfCteIdeForPag forPagField;
        /// <remarks/>
        public TCTeInfCteIdeForPag forPag
        {
            get { return this.forPagField; }
            set { this.forPagField = value; }
        }

        /// <summary>
        /// Backs mod. Because the constructor initialises it, reading mod before any set returns
        /// Item57, not the enum's zero value.
        /// </summary>
        private TModCT modField;
        /// <remarks/>
        public TModCT mod
        {
            get { return this.modField; }
            set { this.modField = value; }
        }

        private string serieField;
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string serie
        {
            get { return this.serieField; }
            set { this.serieField = value; }
        }

        private string nCTField;
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string nCT
        {
            get { return this.nCTField; }
            set { this.nCTField = value; }
        }

        /// <summary>
        /// The emission date-time is a raw string with no DataType, so the caller must supply it
        /// already formatted and the serializer writes it verbatim.
        /// </summary>
        private string dhEmiField;
        /// <remarks/>
        public string dhEmi
        {
            get { return this.dhEmiField; }
            set { this.dhEmiField = value; }
        }

        private TCTeInfCteIdeTpImp tpImpField;
        /// <remarks/>
        public TCTeInfCteIdeTpImp tpImp
        {
            get { return this.tpImpField; }
            set { this.tpImpField = value; }
        }

        private TCTeInfCteIdeTpEmis tpEmisField;
        /// <remarks/>
        public TCTeInfCteIdeTpEmis tpEmis
        {
            get { return this.tpEmisField; }
            set { this.tpEmisField = value; }
        }

        /// <summary>
        /// Stored as token text as supplied; nothing here computes it or checks it against the
        /// other fields.
        /// </summary>
        private string cDVField;
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string cDV
        {
            get { return this.cDVField; }
            set { this.cDVField = value; }
        }

        private TAmb tpAmbField;
        /// <remarks/>
        public TAmb tpAmb
        {
            get { return this.tpAmbField; }
            set { this.tpAmbField = value; }
        }

        private TFinCTe tpCTeField;
        /// <remarks/>
        public TFinCTe tpCTe
        {
            get { return this.tpCTeField; }
            set { this.tpCTeField = value; }
        }

        private TProcEmi procEmiField;
        /// <remarks/>
        public TProcEmi procEmi
        {
            get { return this.procEmiField; }
            set { this.procEmiField = value; }
        }

        private string verProcField;
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string verProc
        {
            get { return this.verProcField; }
            set { this.verProcField = value; }
        }

        private string refCTEField;
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string refCTE
        {
            get { return this.refCTEField; }
            set { this.refCTEField = value; }
        }

        /// <summary>
        /// Unlike cMunIni and cMunFim, cMunEnv and xMunEnv carry no token DataType and are written
        /// as ordinary strings.
        /// </summary>
        private string cMunEnvField;
        /// <remarks/>
        public string cMunEnv
        {
            get { return this.cMunEnvField; }
            set { this.cMunEnvField = value; }
        }

        private string xMunEnvField;
        /// <remarks/>
        public string xMunEnv
        {
            get { return this.xMunEnvField; }
            set { this.xMunEnvField = value; }
        }

        private TUf uFEnvField;
        /// <remarks/>
        public TUf UFEnv
        {
            get { return this.uFEnvField; }
            set { this.uFEnvField = value; }
        }

        private TModTransp modalField;
        /// <remarks/>
        public TModTransp modal
        {
            get { return this.modalField; }
            set { this.modalField = value; }
        }

        private TCTeInfCteIdeTpServ tpServField;
        /// <remarks/>
        public TCTeInfCteIdeTpServ tpServ
        {
            get { return this.tpServField; }
            set { this.tpServField = value; }
        }

        private string cMunIniField;
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string cMunIni
        {
            get { return this.cMunIniField; }
            set { this.cMunIniField = value; }
        }

        private string xMunIniField;
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string xMunIni
        {
            get { return this.xMunIniField; }
            set { this.xMunIniField = value; }
        }

        private TUf uFIniField;
        /// <remarks/>
        public TUf UFIni
        {
            get { return this.uFIniField; }
            set { this.uFIniField = value; }
        }

        private string cMunFimField;
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string cMunFim
        {
            get { return this.cMunFimField; }
            set { this.cMunFimField = value; }
        }

        private string xMunFimField;
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string xMunFim
        {
            get { return this.xMunFimField; }
            set { this.xMunFimField = value; }
        }

        private TUf uFFimField;
        /// <remarks/>
        public TUf UFFim
        {
            get { return this.uFFimField; }
            set { this.uFFimField = value; }
        }

        private TCTeInfCteIdeRetira retiraField;
        /// <remarks/>
        public TCTeInfCteIdeRetira retira
        {
            get { return this.retiraField; }
            set { this.retiraField = value; }
        }

        private string xDetRetiraField;
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string xDetRetira
        {
            get { return this.xDetRetiraField; }
            set { this.xDetRetiraField = value; }
        }

        /// <summary>
        /// Holds either a TCTeInfCteIdeToma4 or a TCTeInfCteIdeToma03. The property is typed
        /// object, so the compiler will not stop another type from being assigned.
        /// </summary>
        private object itemField;
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("toma4", typeof(TCTeInfCteIdeToma4))]
        [System.Xml.Serialization.XmlElementAttribute("toma03", typeof(TCTeInfCteIdeToma03))]
        public object Item
        {
            // On serialization the runtime type picks the element name: a TCTeInfCteIdeToma4 is
            // written as toma4 and a TCTeInfCteIdeToma03 as toma03, and deserialization maps each
            // name back to its type. Assigning any other type makes serialization fail with an
            // InvalidOperationException, and a null Item writes neither element.
            get { return this.itemField; }
            set { this.itemField = value; }
        }

        /// <summary>
        /// dhCont and xJust are plain strings with no DataType, and as reference fields they stay
        /// null until set.
        /// </summary>
        private string dhContField;
        /// <remarks/>
        public string dhCont
        {
            get { return this.dhContField; }
            set { this.dhContField = value; }
        }

        private string xJustField;
        /// <remarks/>
        public string xJust
        {
            get { return this.xJustField; }
            set { this.xJustField = value; }
        }
    }
}
