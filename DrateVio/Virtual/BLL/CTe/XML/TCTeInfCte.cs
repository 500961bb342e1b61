/*
 * Holds the infCte block of a CTe document as an object graph that XmlSerializer reads and writes.
 * Each child block is a separately typed object reached through a plain get/set property, and
 * Items carries content whose element name depends on the runtime type of each entry. Nothing here
 * validates or computes anything. Callers fill the properties before serializing, or read them
 * after deserializing, and the attributes drive all of the mapping. The serializer writes the
 * child elements in the order the properties are declared, so reordering them changes the XML
 * layout.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <summary>
    /// Every property passes straight through to its backing field. A null child is left out of the
    /// XML when writing, and it stays null after reading XML that lacks that element.
    /// </summary>
    public class TCTeInfCte
    {

        private TCTeInfCteIde ideField;

        private TCTeInfCteCompl complField;

        private TCTeInfCteEmit emitField;

        private TCTeInfCteRem remField;

        private TCTeInfCteExped expedField;

        private TCTeInfCteReceb recebField;

        private TCTeInfCteDest destField;

        private TCTeInfCteVPrest vPrestField;

        private TCTeInfCteImp impField;

        /// <summary>
        /// Typed as object because it may hold instances of any of the three classes named on
        /// Items. The serializer picks the element name for each entry from that entry's runtime
        /// type.
        /// </summary>
        private System.Collections.Generic.List<object> itemsField;

        private TCTeInfCteInfAdCteSub infAdCteSubField;

        private string idField;

        private string versaoField;

        /// <remarks/>
        public TCTeInfCteIde ide
        {
            // Returns whatever was last set. A freshly created instance has null here until the
            // caller assigns a TCTeInfCteIde.
            get
            {
                return this.ideField;
            }
            set
            {
                this.ideField = value;
            }
        }

        /// <remarks/>
        public TCTeInfCteCompl compl
        {
            get
            {
                return this.complField;
            }
            set
            {
                this.complField = value;
            }
        }

        /// <remarks/>
        public TCTeInfCteEmit emit
        {
            get
            {
                return this.emitField;
            }
            set
            {
                this.emitField = value;
            }
        }

        /// <remarks/>
        public TCTeInfCteRem rem
        {
            get
            {
                return this.remField;
            }
            set
            {
                this.remField = value;
            }
        }

        /// <remarks/>
        public TCTeInfCteExped exped
        {
            get
            {
                return this.expedField;
            }
            set
            {
                this.expedField = value;
            }
        }

        /// <remarks/>
        public TCTeInfCteReceb receb
        {
            get
            {
                return this.recebField;
            }
            set
            {
                this.recebField = value;
            }
        }

        /// <remarks/>
        public TCTeInfCteDest dest
        {
            get
            {
                return this.destField;
            }
            set
            {
                this.destField = value;
            }
        }

        /// <remarks/>
        public TCTeInfCteVPrest vPrest
        {
            get
            {
                return this.vPrestField;
            }
            set
            {
                this.vPrestField = value;
            }
        }

        /// <remarks/>
        public TCTeInfCteImp imp
        {
            get
            {
                return this.impField;
            }
            set
            {
                this.impField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("infCteAnu", typeof(TCTeInfCteInfCteAnu))]
        [System.Xml.Serialization.XmlElementAttribute("infCteComp", typeof(TCTeInfCteInfCteComp))]
        [System.Xml.Serialization.XmlElementAttribute("infCTeNorm", typeof(TCTeInfCteInfCTeNorm))]
        public System.Collections.Generic.List<object> Items
        {
            // Returns the list itself, so callers can add entries to it directly. If the list was
            // never set it is null and must be created first.
            get
            {
                return this.itemsField;
            }
            // The setter accepts entries of any type. Only TCTeInfCteInfCteAnu,
            // TCTeInfCteInfCteComp and TCTeInfCteInfCTeNorm have element names mapped, so any
            // other type makes XmlSerializer throw when writing.
            set
            {
                this.itemsField = value;
            }
        }

        /// <remarks/>
        public TCTeInfCteInfAdCteSub infAdCteSub
        {
            get
            {
                return this.infAdCteSubField;
            }
            set
            {
                this.infAdCteSubField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "ID")]
        public string Id
        {
            get
            {
                // Written as an XML attribute on the element, not as a child element, with the
                // schema type ID.
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "token")]
        public string versao
        {
            get
            {
                // Written as an XML attribute with the schema type token. The property itself
                // stores and returns the string unchanged.
                return this.versaoField;
            }
            set
            {
                this.versaoField = value;
            }
        }
    }
}
