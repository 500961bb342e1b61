/*
 * Identifies the source CT-e of an incoming document by its group, company, branch, unit, number
 * differentiator, series and number, together with a document type code, an access key and an
 * emission date. The properties store and return their fields unchanged.
 */
namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// Incoming CT-e that originates a document, identified by the CTRCOrigem fields.
    /// </summary>
    public class Conhecimento_Entrada
    {
        #region Atributos Privados

        private int grupo;
        private int empresa;
        /// <summary>
        /// The CTRCOrigem fields are ints that default to 0, and nothing here requires them to be
        /// set together, so a partial key is accepted.
        /// </summary>
        private int filialCTRCOrigem;
        private int unidadeCTRCOrigem;
        private int diferenciadorNumeroCTRCOrigem;
        private int serieCTRCOrigem;
        private int numeroCTRCOrigem;
        private int tipoDocumento;
        private string chaveAcessoOrigem;
        /// <summary>
        /// Unlike the DateTime emission dates in the other types, this one is a string; no parsing
        /// or format check happens here, so its format is whatever the caller wrote.
        /// </summary>
        private string dtEmissaoOrigem;

        #endregion Atributos Privados

        #region Propriedades Publicas

        public int Grupo
        {
            get { return grupo; }
            set { grupo = value; }
        }

        public int Empresa
        {
            get { return empresa; }
            set { empresa = value; }
        }

        public int FilialCTRCOrigem
        {
            get { return filialCTRCOrigem; }
            set { filialCTRCOrigem = value; }
        }

        public int UnidadeCTRCOrigem
        {
            get { return unidadeCTRCOrigem; }
            set { unidadeCTRCOrigem = value; }
        }

        public int DiferenciadorNumeroCTRCOrigem
        {
            get { return diferenciadorNumeroCTRCOrigem; }
            set { diferenciadorNumeroCTRCOrigem = value; }
        }

        public int SerieCTRCOrigem
        {
            get { return serieCTRCOrigem; }
            set { serieCTRCOrigem = value; }
        }

        public int NumeroCTRCOrigem
        {
            get { return numeroCTRCOrigem; }
            set { numeroCTRCOrigem = value; }
        }

        public int TipoDocumento
        {
            get { return tipoDocumento; }
            set { tipoDocumento = value; }
        }

        public string ChaveAcessoOrigem
        {
            get { return chaveAcessoOrigem; }
            set { chaveAcessoOrigem = value; }
        }

        public string DtEmissaoOrigem
        {
            get { return dtEmissaoOrigem; }
            set { dtEmissaoOrigem = value; }
        }

        #endregion Propriedades Publicas
    }
}
