/*
 * Declares the data classes that XmlSerializer maps to and from the road transport block. rodo is
 * the root element, and the other classes are anonymous nested types in the same XML namespace.
 * The classes hold no logic: each property only reads or writes its backing field. Every leaf
 * value is a string or a shared type from the common XML namespace, so any formatting or padding
 * must already be done by the caller. Lists are written as repeated sibling elements with no
 * wrapper. Null strings, null objects and null lists are left out of the output, and rodoVeicProp
 * uses a choice identifier to write one string under either of two element names.
 */
namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <summary>
    /// Only this class carries XmlRoot, so rodo can be serialized on its own as a document root.
    /// The types below have only XmlType and appear solely nested inside it.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.portalfiscal.inf.br/cte", IsNullable = false)]
    public class rodo
    {

        private string rNTRCField;

        private string dPrevField;

        private rodoLota lotaField;

        private string cIOTField;

        /// <summary>
        /// The lists start null. A caller must assign a list before adding items, or the getter
        /// returns null.
        /// </summary>
        private System.Collections.Generic.List<rodoOcc> occField;

        private System.Collections.Generic.List<rodoValePed> valePedField;

        private System.Collections.Generic.List<rodoVeic> veicField;

        private System.Collections.Generic.List<rodoLacRodo> lacRodoField;

        private System.Collections.Generic.List<rodoMoto> motoField;

        /// <summary>
        /// With no XmlElement attribute, the tag is the property name, so renaming RNTRC, dPrev or
        /// CIOT changes the XML tag.
        /// </summary>
        public string RNTRC
        {
            get
            {
                return this.rNTRCField;
            }
            set
            {
                this.rNTRCField = value;
            }
        }

        /// <summary>
        /// Held as a string and written exactly as set; no parsing or format check happens here.
        /// </summary>
        public string dPrev
        {
            get
            {
                return this.dPrevField;
            }
            set
            {
                this.dPrevField = value;
            }
        }

        public rodoLota lota
        {
            get
            {
                return this.lotaField;
            }
            set
            {
                this.lotaField = value;
            }
        }

        public string CIOT
        {
            get
            {
                return this.cIOTField;
            }
            set
            {
                this.cIOTField = value;
            }
        }

        /// <summary>
        /// XmlElement on a list drops the wrapper element, so each item becomes its own occ element
        /// directly under rodo. A null or empty list writes none.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("occ")]
        public System.Collections.Generic.List<rodoOcc> occ
        {
            get
            {
                return this.occField;
            }
            set
            {
                this.occField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("valePed")]
        public System.Collections.Generic.List<rodoValePed> valePed
        {
            get
            {
                return this.valePedField;
            }
            set
            {
                this.valePedField = value;
            }
        }

        /// <summary>
        /// Three vehicles in the list give three veic elements side by side, written in list order.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("veic")]
        public System.Collections.Generic.List<rodoVeic> veic
        {
            get
            {
                return this.veicField;
            }
            set
            {
                this.veicField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("lacRodo")]
        public System.Collections.Generic.List<rodoLacRodo> lacRodo
        {
            get
            {
                return this.lacRodoField;
            }
            set
            {
                this.lacRodoField = value;
            }
        }

        /// <summary>
        /// Same unwrapped list form as occ; each rodoMoto becomes one moto element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("moto")]
        public System.Collections.Generic.List<rodoMoto> moto
        {
            get
            {
                return this.motoField;
            }
            set
            {
                this.motoField = value;
            }
        }
    }

    /// <summary>
    /// AnonymousType true means this has no named schema type and appears only as the content of an
    /// occ element.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class rodoOcc
    {

        private string serieField;

        private string nOccField;

        private string dEmiField;

        private rodoOccEmiOcc emiOccField;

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

        public string nOcc
        {
            get
            {
                return this.nOccField;
            }
            set
            {
                this.nOccField = value;
            }
        }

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

        /// <summary>
        /// Null leaves the emiOcc element out of the occurrence.
        /// </summary>
        public rodoOccEmiOcc emiOcc
        {
            get
            {
                return this.emiOccField;
            }
            set
            {
                this.emiOccField = value;
            }
        }
    }

    /// <summary>
    /// Reuses the TUf type from DrateVio.Virtual.BLL.Common.XML for UF instead of declaring its
    /// own, so its allowed values are shared with other documents.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class rodoOccEmiOcc
    {

        private string cNPJField;

        private string cIntField;

        private string ieField;

        private DrateVio.Virtual.BLL.Common.XML.TUf ufField;

        private string foneField;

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

        public string cInt
        {
            get
            {
                return this.cIntField;
            }
            set
            {
                this.cIntField = value;
            }
        }

        public string IE
        {
            get
            {
                return this.ieField;
            }
            set
            {
                this.ieField = value;
            }
        }

        public DrateVio.Virtual.BLL.Common.XML.TUf UF
        {
            get
            {
                return this.ufField;
            }
            set
            {
                this.ufField = value;
            }
        }

        public string fone
        {
            get
            {
                return this.foneField;
            }
            set
            {
                this.foneField = value;
            }
        }
    }

    /// <summary>
    /// Holds three strings. Any left null is omitted from the valePed element.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class rodoValePed
    {

        private string cNPJFornField;

        private string nCompraField;

        private string cNPJPgField;

        public string CNPJForn
        {
            get
            {
                return this.cNPJFornField;
            }
            set
            {
                this.cNPJFornField = value;
            }
        }

        public string nCompra
        {
            get
            {
                return this.nCompraField;
            }
            set
            {
                this.nCompraField = value;
            }
        }

        public string CNPJPg
        {
            get
            {
                return this.cNPJPgField;
            }
            set
            {
                this.cNPJPgField = value;
            }
        }
    }

    /// <summary>
    /// XmlSerializer writes these properties as child elements in the order it reflects them, which
    /// here follows declaration order, so reordering properties can change the element order in the
    /// XML.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class rodoVeic
    {

        private string cIntField;

        private string rENAVAMField;

        private string placaField;

        private string taraField;

        private string capKGField;

        private string capM3Field;

        private rodoVeicTpProp tpPropField;

        private rodoVeicTpVeic tpVeicField;

        private rodoVeicTpRod tpRodField;

        private rodoVeicTpCar tpCarField;

        private DrateVio.Virtual.BLL.Common.XML.TUf ufField;

        private rodoVeicProp propField;

        public string cInt
        {
            get
            {
                return this.cIntField;
            }
            set
            {
                this.cIntField = value;
            }
        }

        /// <summary>
        /// The tag is taken from the property name, so changing the case of RENAVAM changes the tag
        /// that is written.
        /// </summary>
        public string RENAVAM
        {
            get
            {
                return this.rENAVAMField;
            }
            set
            {
                this.rENAVAMField = value;
            }
        }

        public string placa
        {
            get
            {
                return this.placaField;
            }
            set
            {
                this.placaField = value;
            }
        }

        /// <summary>
        /// tara, capKG and capM3 are strings written exactly as set, with no numeric check or
        /// formatting here.
        /// </summary>
        public string tara
        {
            get
            {
                return this.taraField;
            }
            set
            {
                this.taraField = value;
            }
        }

        public string capKG
        {
            get
            {
                return this.capKGField;
            }
            set
            {
                this.capKGField = value;
            }
        }

        public string capM3
        {
            get
            {
                return this.capM3Field;
            }
            set
            {
                this.capM3Field = value;
            }
        }

        public rodoVeicTpProp tpProp
        {
            get
            {
                return this.tpPropField;
            }
            set
            {
                this.tpPropField = value;
            }
        }

        public rodoVeicTpVeic tpVeic
        {
            get
            {
                return this.tpVeicField;
            }
            set
            {
                this.tpVeicField = value;
            }
        }

        public rodoVeicTpRod tpRod
        {
            get
            {
                return this.tpRodField;
            }
            set
            {
                this.tpRodField = value;
            }
        }

        public rodoVeicTpCar tpCar
        {
            get
            {
                return this.tpCarField;
            }
            set
            {
                this.tpCarField = value;
            }
        }

        public DrateVio.Virtual.BLL.Common.XML.TUf UF
        {
            get
            {
                return this.ufField;
            }
            set
            {
                this.ufField = value;
            }
        }

        /// <summary>
        /// Null leaves prop out. Assign a rodoVeicProp only when that block is meant to be written.
        /// </summary>
        public rodoVeicProp prop
        {
            get
            {
                return this.propField;
            }
            set
            {
                this.propField = value;
            }
        }
    }

    /// <summary>
    /// Writes its identifier in Item under whichever of two element names ItemElementName selects,
    /// followed by the remaining owner fields.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class rodoVeicProp
    {

        private string itemField;

        private DrateVio.Virtual.BLL.Common.XML.ItemChoiceType itemElementNameField;

        private string rNTRCField;

        private string xNomeField;

        private string ieField;

        private DrateVio.Virtual.BLL.Common.XML.TUf ufField;

        private rodoVeicPropTpProp tpPropField;

        /// <summary>
        /// The two XmlElement attributes plus XmlChoiceIdentifier make Item a choice: it is written
        /// as CNPJ or CPF according to ItemElementName. On reading, the serializer sets
        /// ItemElementName to the tag it found.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("CNPJ", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("CPF", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public string Item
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

        /// <summary>
        /// XmlIgnore keeps this out of the XML as an element of its own; it only tells the
        /// serializer which tag to use for Item. Because a choice identifier is an enum, it always
        /// holds a value, so it must be set together with Item. The ItemChoiceType enum needs
        /// members named for both tags, or the serializer rejects the type.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public DrateVio.Virtual.BLL.Common.XML.ItemChoiceType ItemElementName
        {
            get
            {
                return this.itemElementNameField;
            }
            set
            {
                this.itemElementNameField = value;
            }
        }

        public string RNTRC
        {
            get
            {
                return this.rNTRCField;
            }
            set
            {
                this.rNTRCField = value;
            }
        }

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

        public string IE
        {
            get
            {
                return this.ieField;
            }
            set
            {
                this.ieField = value;
            }
        }

        public DrateVio.Virtual.BLL.Common.XML.TUf UF
        {
            get
            {
                return this.ufField;
            }
            set
            {
                this.ufField = value;
            }
        }

        public rodoVeicPropTpProp tpProp
        {
            get
            {
                return this.tpPropField;
            }
            set
            {
                this.tpPropField = value;
            }
        }
    }

    /// <summary>
    /// Wraps a single string so that each nLacre sits inside its own lacRodo element.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class rodoLacRodo
    {

        private string nLacreField;

        public string nLacre
        {
            get
            {
                return this.nLacreField;
            }
            set
            {
                this.nLacreField = value;
            }
        }
    }

    /// <summary>
    /// Each list item becomes one moto element holding xNome and CPF. Neither string is validated
    /// here.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class rodoMoto
    {

        private string xNomeField;

        private string cPFField;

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

        public string CPF
        {
            get
            {
                return this.cPFField;
            }
            set
            {
                this.cPFField = value;
            }
        }
    }
}
