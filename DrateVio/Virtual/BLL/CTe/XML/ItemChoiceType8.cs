using System;
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <remarks/>
    [System.SerializableAttribute()]
    public enum ItemChoiceType8
    {

        /// <remarks/>
        refCte,

        /// <remarks/>
        refNF,

        /// <remarks/>
        refNFe,
    }
}
