namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.portalfiscal.inf.br/cte")]
    public enum TModCT
    {

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("57")]
        Item57,
    }
}
