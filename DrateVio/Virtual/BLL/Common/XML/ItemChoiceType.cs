namespace DrateVio.Virtual.BLL.Common.XML
{
    /// <remarks/>
    [System.SerializableAttribute()]
    public enum ItemChoiceType
    {

        /// <remarks/>
        CNPJ,

        /// <remarks/>
        CPF,

        /// <remarks/>
        IE,
    }
}
