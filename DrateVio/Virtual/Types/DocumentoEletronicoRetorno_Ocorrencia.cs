/*
 * Holds one occurrence record for a return code, with group, company, document type, return code,
 * sequence and occurrence numbers, an active flag and three dates. It only carries data: every
 * property reads or writes its field directly, with no checks and no side effects.
 */
using System;

namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// Occurrence linked to a return code of an electronic document.
    /// </summary>
    public class DocumentoEletronicoRetorno_Ocorrencia
    {
        #region Atributos Privados

        private int grupo;
        private int empresa;
        private int tipoDocumento;
        private int codigoRetorno;
        private int sequencia;
        private int ocorrencia;
        /// <summary>
        /// Stored as an int rather than a bool, so any number is kept as given with no range check.
        /// </summary>
        private int ativoInativo;
        /// <summary>
        /// The three dates are non-nullable, so a date that was never set reads as
        /// DateTime.MinValue rather than null, and callers must treat that value as no date.
        /// </summary>
        private DateTime dtInc;
        private DateTime dtAlt;
        private DateTime dtInativo;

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

        public int TipoDocumento
        {
            get { return tipoDocumento; }
            set { tipoDocumento = value; }
        }

        public int CodigoRetorno
        {
            get { return codigoRetorno; }
            set { codigoRetorno = value; }
        }

        public int Sequencia
        {
            get { return sequencia; }
            set { sequencia = value; }
        }

        public int Ocorrencia
        {
            get { return ocorrencia; }
            set { ocorrencia = value; }
        }

        public int AtivoInativo
        {
            get { return ativoInativo; }
            set { ativoInativo = value; }
        }

        public DateTime DtInc
        {
            get { return dtInc; }
            set { dtInc = value; }
        }

        public DateTime DtAlt
        {
            get { return dtAlt; }
            set { dtAlt = value; }
        }

        public DateTime DtInativo
        {
            get { return dtInativo; }
            set { dtInativo = value; }
        }

        #endregion Propriedades Publicas
    }
}
