namespace DrateVio.Virtual.BLL.Common.XML
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.portalfiscal.inf.br/cte")]
    public enum TAmb
    {

        /// <summary>
        /// Produção
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        Item1,

        /// <summary>
        /// Homologação
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("2")]
        Item2,
    }
}
