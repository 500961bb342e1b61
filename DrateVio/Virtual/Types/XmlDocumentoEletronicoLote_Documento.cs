/*
 * Holds one document inside a batch together with the XML exchanged for it. The batch keys are
 * grupo, empresa, UF, document type, batch number and sequence. The document fields are branch,
 * unit, emitter identifier, diferenciador, series, issue date and number. It also holds the
 * delivery receipt, the layout version and four XML texts. Unlike most sibling types, none of its
 * setters trims, so null is accepted everywhere and UF and the emitter identifier keep any
 * surrounding whitespace. The document XML, the sending XML and the send and processing replies
 * are separate fields that can be stored and read independently.
 */
using System;

namespace DrateVio.Virtual.Types
{
    public class XmlDocumentoEletronicoLote_Documento
    {
        #region Atributos Privados

        private int  grupo;
        private int  empresa;
        private string  uf;
        private int  tipoDocumento;
        /// <summary>
        /// NumeroLote and ReciboEntrega are long, while NumeroSequenciaDocumento and the other
        /// numbers are int, so a value above 2147483647 fits only the long ones.
        /// </summary>
        private long  numeroLote;
        private int  sequencia;
        private int  filialDocumento;
        private int  unidadeDocumento;
        private string  cnpjCpfCodigoEmissorDocumento;
        private int  diferenciadorNumeroDocumento;
        private int  serieDocumento;
        /// <summary>
        /// Holds DateTime.MinValue until assigned.
        /// </summary>
        private DateTime  dtEmissaoDocumento;
        private int  numeroSequenciaDocumento;
        private long  reciboEntrega;
        /// <summary>
        /// VersaoLayout is free text, so a value such as "1.0" is stored as a string and no version
        /// check happens here.
        /// </summary>
        private string  versaoLayout;
        private string  xmlDocumento;
        private string  xmlEnvio;
        private string  xmlRetornoEnvio;
        private string  xmlRetornoProcessamento;

        #endregion Atributos Privados

        #region Propriedades Publicas
        public int  Grupo
        {
            get { return grupo;  }
            set { grupo = value; }
        }

        public int  Empresa
        {
            get { return empresa;  }
            set { empresa = value; }
        }

        /// <summary>
        /// Stored as given, unlike the trimming UF setters of the lote and inutilização types, so "
        /// SP" and "SP" stay different values here.
        /// </summary>
        public string  UF
        {
            get { return uf;  }
            set { uf = value; }
        }

        public int  TipoDocumento
        {
            get { return tipoDocumento;  }
            set { tipoDocumento = value; }
        }

        public long  NumeroLote
        {
            get { return numeroLote;  }
            set { numeroLote = value; }
        }

        public int  Sequencia
        {
            get { return sequencia;  }
            set { sequencia = value; }
        }

        public int  FilialDocumento
        {
            get { return filialDocumento;  }
            set { filialDocumento = value; }
        }

        public int  UnidadeDocumento
        {
            get { return unidadeDocumento;  }
            set { unidadeDocumento = value; }
        }

        public string  CnpjCpfCodigoEmissorDocumento
        {
            get { return cnpjCpfCodigoEmissorDocumento;  }
            set { cnpjCpfCodigoEmissorDocumento = value; }
        }

        public int  DiferenciadorNumeroDocumento
        {
            get { return diferenciadorNumeroDocumento;  }
            set { diferenciadorNumeroDocumento = value; }
        }

        public int  SerieDocumento
        {
            get { return serieDocumento;  }
            set { serieDocumento = value; }
        }

        public DateTime  DtEmissaoDocumento
        {
            get { return dtEmissaoDocumento;  }
            set { dtEmissaoDocumento = value; }
        }

        public int  NumeroSequenciaDocumento
        {
            get { return numeroSequenciaDocumento;  }
            set { numeroSequenciaDocumento = value; }
        }

        public long  ReciboEntrega
        {
            get { return reciboEntrega;  }
            set { reciboEntrega = value; }
        }

        public string  VersaoLayout
        {
            get { return versaoLayout;  }
            set { versaoLayout = value; }
        }

        public string  XmlDocumento
        {
            get { return xmlDocumento;  }
            set { xmlDocumento = value; }
        }

        public string  XmlEnvio
        {
            get { return xmlEnvio;  }
            set { xmlEnvio = value; }
        }

        public string  XmlRetornoEnvio
        {
            get { return xmlRetornoEnvio;  }
            set { xmlRetornoEnvio = value; }
        }

        public string  XmlRetornoProcessamento
        {
            get { return xmlRetornoProcessamento;  }
            set { xmlRetornoProcessamento = value; }
        }

        #endregion Propriedades Publicas
    }
}
