/*
 * Holds the header of an incoming invoice: group and company, issuer CNPJ/CPF or code, issue date,
 * series, number, model, total value and NF-e access key. Each property reads and writes its own
 * field with no checks, so nothing keeps the fields consistent with each other.
 */
using System;

namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// Incoming invoice.
    /// </summary>
    public class NotaFiscalEntrada
    {
        #region Atributos Privados

        private int grupo;
        private int empresa;
        private string cnpjCpfCodigo;
        private DateTime dataEmissao;
        /// <summary>
        /// The series is stored twice, as int Serie and as string SerieNotaFiscal. They are
        /// independent fields, so setting one leaves the other unchanged, and callers must fill the
        /// one they later read.
        /// </summary>
        private int serie;
        private string serieNotaFiscal;
        private int numero;
        private string modelo;
        /// <summary>
        /// Kept as a decimal exactly as given; no rounding is applied here.
        /// </summary>
        private decimal valorTotalNotaFiscal;
        private string chaveAcessoNFe;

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

        public string CnpjCpfCodigo
        {
            get { return cnpjCpfCodigo; }
            set { cnpjCpfCodigo = value; }
        }

        public DateTime DataEmissao
        {
            get { return dataEmissao; }
            set { dataEmissao = value; }
        }

        public int Serie
        {
            get { return serie; }
            set { serie = value; }
        }

        public string SerieNotaFiscal
        {
            get { return serieNotaFiscal; }
            set { serieNotaFiscal = value; }
        }

        public int Numero
        {
            get { return numero; }
            set { numero = value; }
        }

        public string Modelo
        {
            get { return modelo; }
            set { modelo = value; }
        }

        public decimal ValorTotalNotaFiscal
        {
            get { return valorTotalNotaFiscal; }
            set { valorTotalNotaFiscal = value; }
        }

        public string ChaveAcessoNFe
        {
            get { return chaveAcessoNFe; }
            set { chaveAcessoNFe = value; }
        }

        #endregion Propriedades Publicas
    }
}
