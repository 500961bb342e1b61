/*
 * Carries one state's web service settings for a document type and service: production and
 * homologation addresses, wait time, state IBGE code, layout version and XSD schema name. It is a
 * plain instance class rather than per-thread static storage, so each object is independent and
 * several can be held at once.
 */
namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// Web service parameters of a state for one document type and service.
    /// </summary>
    public class Estado_ParametroDocumentoEletronico
    {
        #region Atributos Privados

        private string pais;
        private string sigla;
        /// <summary>
        /// An int, so any code is accepted; the enums in this namespace use 6, 12 and 97 for
        /// document types.
        /// </summary>
        private int tipoDocumento;
        private int servicoDocumentoEletronico;
        private string urlWebServiceDocumentoEletronicoProducao;
        private string urlWebServiceDocumentoEletronicoHomologacao;
        /// <summary>
        /// A plain int with no range check that reads 0 when never set.
        /// </summary>
        private int tempoEsperaWebservice;
        /// <summary>
        /// Held as an int here, while Unidade_Parametro.CodigoIBGEEstado is a trimmed string, so
        /// comparing the two needs a conversion.
        /// </summary>
        private int codigoIBGEEstado;
        private string versaoLayout;
        private string schemaXSD;

        #endregion Atributos Privados

        #region Propriedades Publicas

        public string Pais
        {
            get { return pais; }
            set { pais = value; }
        }

        public string Sigla
        {
            get { return sigla; }
            set { sigla = value; }
        }

        public int TipoDocumento
        {
            get { return tipoDocumento; }
            set { tipoDocumento = value; }
        }

        public int ServicoDocumentoEletronico
        {
            get { return servicoDocumentoEletronico; }
            set { servicoDocumentoEletronico = value; }
        }

        public string UrlWebServiceDocumentoEletronicoProducao
        {
            get { return urlWebServiceDocumentoEletronicoProducao; }
            set { urlWebServiceDocumentoEletronicoProducao = value; }
        }

        public string UrlWebServiceDocumentoEletronicoHomologacao
        {
            get { return urlWebServiceDocumentoEletronicoHomologacao; }
            set { urlWebServiceDocumentoEletronicoHomologacao = value; }
        }

        public int TempoEsperaWebservice
        {
            get { return tempoEsperaWebservice; }
            set { tempoEsperaWebservice = value; }
        }

        public int CodigoIBGEEstado
        {
            get { return codigoIBGEEstado; }
            set { codigoIBGEEstado = value; }
        }

        public string VersaoLayout
        {
            get { return versaoLayout; }
            set { versaoLayout = value; }
        }

        public string SchemaXSD
        {
            get { return schemaXSD; }
            set { schemaXSD = value; }
        }

        #endregion Propriedades Publicas
    }
}
