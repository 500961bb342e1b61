/*
 * Stores one batch record of XML text, with its keys and two DateTime stamps, as mutable
 * properties. UF and the three XML string setters trim their input, so passing null to them throws
 * NullReferenceException and whitespace-only text becomes an empty string. The other properties
 * store values exactly as given.
 */
using System;

namespace DrateVio.Virtual.Types
{
    public class XmlDocumentoEletronicoLote
    {
        #region Atributos Private

        private int grupo;
        private int empresa;
        private string uf;
        private int tipoDocumento;
        /// <summary>
        /// Int64 lets batch numbers go past int.MaxValue without overflow.
        /// </summary>
        private Int64 numeroLote;
        /// <summary>
        /// Both dates start at DateTime.MinValue, and nothing here sets them to the current time,
        /// so the caller must assign them.
        /// </summary>
        private DateTime dtInc;
        private DateTime dtAlt;
        private string xmlEnvio;
        private string xmlRetornoEnvio;
        private string xmlRetornoProcessamento;

        #endregion

        #region Propriedades Public

        public int Grupo
        {
            get
            {
                return grupo;
            }

            set
            {
                grupo = value;
            }
        }

        public int Empresa
        {
            get
            {
                return empresa;
            }

            set
            {
                empresa = value;
            }
        }

        public string UF
        {
            get
            {
                return uf;
            }

            set
            {
                // As a trimming example, " AB " is stored as "AB".
                uf = value.Trim();
            }
        }

        public int TipoDocumento
        {
            get
            {
                return tipoDocumento;
            }

            set
            {
                tipoDocumento = value;
            }
        }

        public Int64 NumeroLote
        {
            get
            {
                return numeroLote;
            }

            set
            {
                numeroLote = value;
            }
        }

        public DateTime DtInc
        {
            get
            {
                return dtInc;
            }

            set
            {
                dtInc = value;
            }
        }

        public DateTime DtAlt
        {
            get
            {
                return dtAlt;
            }

            set
            {
                dtAlt = value;
            }
        }

        public string XmlEnvio
        {
            get
            {
                return xmlEnvio;
            }

            set
            {
                // Only leading and trailing whitespace is removed; spacing inside the XML,
                // including line breaks between elements, stays as it was.
                xmlEnvio = value.Trim();
            }
        }

        public string XmlRetornoEnvio
        {
            get
            {
                return xmlRetornoEnvio;
            }

            set
            {
                xmlRetornoEnvio = value.Trim();
            }
        }

        public string XmlRetornoProcessamento
        {
            get
            {
                return xmlRetornoProcessamento;
            }

            set
            {
                xmlRetornoProcessamento = value.Trim();
            }
        }

        #endregion

    }
}
