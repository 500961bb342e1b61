/*
 * Describes one document referenced by an NF-e as a flat set of fields: series, number, issuer
 * CNPJ/CPF, issue date, state registration, model, type, IBGE code and a further number. The
 * properties only pass values to and from their fields, with no validation.
 */
using System;

namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// Document referenced by an NF-e.
    /// </summary>
    public class NFeEnvioNFRef
    {
        #region Atributos Privados

        private string serie;
        private int numero;
        private string cnpjCpfEmitente;
        /// <summary>
        /// DtEmissao stays at DateTime.MinValue when it is never set.
        /// </summary>
        private DateTime dtEmissao;
        private string inscricaoEstadual;
        /// <summary>
        /// Modelo and CodigoIBGE are strings, so any leading zeros in them are kept. Numero, Tipo
        /// and NumeroCCo are int and read 0 when unset.
        /// </summary>
        private string modelo;
        private int tipo;
        private string codigoIBGE;
        private int numeroCCo;

        #endregion Atributos Privados

        #region Propriedades Publicas

        public string Serie
        {
            get { return serie; }
            set { serie = value; }
        }

        public int Numero
        {
            get { return numero; }
            set { numero = value; }
        }

        public string CnpjCpfEmitente
        {
            get { return cnpjCpfEmitente; }
            set { cnpjCpfEmitente = value; }
        }

        public DateTime DtEmissao
        {
            get { return dtEmissao; }
            set { dtEmissao = value; }
        }

        public string InscricaoEstadual
        {
            get { return inscricaoEstadual; }
            set { inscricaoEstadual = value; }
        }

        public string Modelo
        {
            get { return modelo; }
            set { modelo = value; }
        }

        public int Tipo
        {
            get { return tipo; }
            set { tipo = value; }
        }

        public string CodigoIBGE
        {
            get { return codigoIBGE; }
            set { codigoIBGE = value; }
        }

        public int NumeroCCo
        {
            get { return numeroCCo; }
            set { numeroCCo = value; }
        }

        #endregion Propriedades Publicas
    }
}
