namespace DrateVio.Virtual.BLL.Common.XML
{
    /// <remarks/>
    [System.SerializableAttribute()]
    public enum ItemChoiceType1
    {

        /// <remarks/>
        CNPJ,

        /// <remarks/>
        CPF,
    }
}
