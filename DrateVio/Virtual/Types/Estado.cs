/*
 * Holds one state's registration data as plain fields behind get/set properties, with no
 * constructor, validation or logic. A new instance has null strings, zero integers and
 * DateTime.MinValue dates until the caller sets them. Equality is by reference, so two instances
 * with the same Sigla are not Equals.
 */
using System;

namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// State (UF) registration data.
    /// </summary>
    public class Estado
    {
        #region Atributos Privados

        private string pais;
        private string sigla;
        private string nome;
        private int ativoInativo;
        /// <summary>
        /// DtInc and DtAlt default to DateTime.MinValue, and setting one does not touch the other.
        /// </summary>
        private DateTime dtInc;
        private DateTime dtAlt;
        private int verificarSituacaoInscricaoEstadualCadastro;
        /// <summary>
        /// An int here, whereas NFeEnvio keeps its state IBGE code as a string.
        /// </summary>
        private int codigoIBGE;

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

        public int VerificarSituacaoInscricaoEstadualCadastro
        {
            get { return verificarSituacaoInscricaoEstadualCadastro; }
            set { verificarSituacaoInscricaoEstadualCadastro = value; }
        }

        public int CodigoIBGE
        {
            get { return codigoIBGE; }
            set { codigoIBGE = value; }
        }

        #endregion Propriedades Publicas
    }
}
