/*
 * Carries one invoice: its group, company, branch, unit and sequence, due date, number, bank and
 * wallet data, payment type, form name, query strings for the invoice and its CT-e, and customer
 * contact data. Every property reads and writes its field directly with no validation, so callers
 * must fill and check the values.
 */
using System;

namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// Invoice (fatura) with its payment and form data.
    /// </summary>
    public class Fatura
    {
        #region Atributos Privados

        private int grupo;
        private int empresa;
        private int filial;
        private int unidade;
        private int sequencia;
        /// <summary>
        /// Non-nullable, so a due date that was never set reads as DateTime.MinValue.
        /// </summary>
        private DateTime dtVencimento;
        /// <summary>
        /// Null until set. Unidade_Parametro keeps its own per-thread NomeFormulario, separate from
        /// this per-invoice value.
        /// </summary>
        private string nomeFormulario;
        private int numero;
        private int banco;
        /// <summary>
        /// Agency and account are strings, so leading zeros are kept as given.
        /// </summary>
        private string agencia;
        private string conta;
        private int filialCarteira;
        private int unidadeCarteira;
        private int posicaoCNAB;
        /// <summary>
        /// Stored as an int. Types.Enum.TipoPagamento names only 1 (BoletoBancario), and nothing
        /// here maps other codes.
        /// </summary>
        private int tipoPagamento;
        /// <summary>
        /// Both query strings are kept as ready text; no building or escaping happens in this
        /// class.
        /// </summary>
        private string queryStringFatura;
        private string queryStringCTe;
        private string cliente;
        /// <summary>
        /// Contact type and category are plain ints with no range check.
        /// </summary>
        private int tipoContato;
        private int tipoContatoCategoria;
        /// <summary>
        /// Both nullable ints stay null unless set, and null means no value, which is distinct from
        /// 0.
        /// </summary>
        private int? codigoUsuario;
        private int? diferenciadorNumero;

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

        public int Filial
        {
            get { return filial; }
            set { filial = value; }
        }

        public int Unidade
        {
            get { return unidade; }
            set { unidade = value; }
        }

        public int Sequencia
        {
            get { return sequencia; }
            set { sequencia = value; }
        }

        public DateTime DtVencimento
        {
            get { return dtVencimento; }
            set { dtVencimento = value; }
        }

        public string NomeFormulario
        {
            get { return nomeFormulario; }
            set { nomeFormulario = value; }
        }

        public int Numero
        {
            get { return numero; }
            set { numero = value; }
        }

        public int Banco
        {
            get { return banco; }
            set { banco = value; }
        }

        public string Agencia
        {
            get { return agencia; }
            set { agencia = value; }
        }

        public string Conta
        {
            get { return conta; }
            set { conta = value; }
        }

        public int FilialCarteira
        {
            get { return filialCarteira; }
            set { filialCarteira = value; }
        }

        public int UnidadeCarteira
        {
            get { return unidadeCarteira; }
            set { unidadeCarteira = value; }
        }

        public int PosicaoCNAB
        {
            get { return posicaoCNAB; }
            set { posicaoCNAB = value; }
        }

        public int TipoPagamento
        {
            get { return tipoPagamento; }
            set { tipoPagamento = value; }
        }

        public string QueryStringFatura
        {
            get { return queryStringFatura; }
            set { queryStringFatura = value; }
        }

        public string QueryStringCTe
        {
            get { return queryStringCTe; }
            set { queryStringCTe = value; }
        }

        public string Cliente
        {
            get { return cliente; }
            set { cliente = value; }
        }

        public int TipoContato
        {
            get { return tipoContato; }
            set { tipoContato = value; }
        }

        public int TipoContatoCategoria
        {
            get { return tipoContatoCategoria; }
            set { tipoContatoCategoria = value; }
        }

        /// <summary>
        /// Nullable: not filled by the invoice lookup.
        /// </summary>
        public int? CodigoUsuario
        {
            get { return codigoUsuario; }
            set { codigoUsuario = value; }
        }

        /// <summary>
        /// Null is different from a stored 0; check HasValue before reading Value, which throws
        /// InvalidOperationException when null.
        /// </summary>
        public int? DiferenciadorNumero
        {
            get { return diferenciadorNumero; }
            set { diferenciadorNumero = value; }
        }

        #endregion Propriedades Publicas
    }
}
