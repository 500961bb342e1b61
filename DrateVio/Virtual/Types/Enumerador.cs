namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// Container of enums whose numbers are compared with database codes.
    /// </summary>
    public static class Enumerador
    {
        /// <summary>
        /// Yes/no flag as stored in the database, where 1 means yes.
        /// </summary>
        public enum SimNao
        {
            Sim = 1
        }

        /// <summary>
        /// Type passed as the first argument of LogSistema.LogUtilizacaoServicos.
        /// </summary>
        public enum TipoDocumentoSistema
        {
            DocumentoEltronico = 1
        }

        /// <summary>
        /// Document type codes; 6 is the road CT-e.
        /// </summary>
        public enum TipoModelo
        {
            ConhecimentoRodoviario_C11 = 6
        }
    }
}
