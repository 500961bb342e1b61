/*
 * Stores one country record: code, name, an active flag, creation and change dates, an ISO alpha-2
 * code and a further code. The properties pass values through unchanged.
 */
using System;

namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// Country registration data.
    /// </summary>
    public class Pais
    {
        #region Atributos Privados

        private string codigo;
        private string nome;
        /// <summary>
        /// AtivoInativo is an int rather than a bool, so any integer is accepted; this class gives
        /// no meaning to particular values.
        /// </summary>
        private int ativoInativo;
        /// <summary>
        /// DtInc and DtAlt stay at DateTime.MinValue unless set, and nothing here updates DtAlt
        /// when other fields change.
        /// </summary>
        private DateTime dtInc;
        private DateTime dtAlt;
        private string codigoISOAlfa2;
        private string codigoNormaExecucaoCIEF;

        #endregion Atributos Privados

        #region Propriedades Publicas

        public string Codigo
        {
            get { return codigo; }
            set { codigo = value; }
        }

        public string Nome
        {
            get { return nome; }
            set { nome = value; }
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

        public string CodigoISOAlfa2
        {
            get { return codigoISOAlfa2; }
            set { codigoISOAlfa2 = value; }
        }

        public string CodigoNormaExecucaoCIEF
        {
            get { return codigoNormaExecucaoCIEF; }
            set { codigoNormaExecucaoCIEF = value; }
        }

        #endregion Propriedades Publicas
    }
}
