/*
 * Holds the row shape for one field inside a record definition, keyed by three parts: Sequencia,
 * SequenciaRegistro and SequenciaCampo. The first two match the key of EdiExportacao_Registro in
 * name and SQL type, so a field row can be matched to a record row by those two values. Outside
 * the key, every column is optional: int4 codes, sizes and positions, plus text for description,
 * value, mask, validation and notes. No setter validates anything, and every non-key column may be
 * null.
 */
using System;

namespace DrateVio.Virtual.Types
{
    public class EdiExportacao_Registro_Campo
    {
        private Int64? sequencia;

        [Campo(TipoSql = "int8", PrimaryKey = true, Decimais = 0, Obrigatorio = true, TamanhoSql = 0)]
        public Int64? Sequencia
        {
            get { return this.sequencia; }
            set { this.sequencia = value; }
        }
        private Int32? sequenciaRegistro;

        [Campo(TipoSql = "int4", PrimaryKey = true, Decimais = 0, Obrigatorio = true, TamanhoSql = 0)]
        public Int32? SequenciaRegistro
        {
            get { return this.sequenciaRegistro; }
            set { this.sequenciaRegistro = value; }
        }
        private Int32? sequenciaCampo;

        /// <summary>
        /// SequenciaCampo is the third key part and only needs to be unique within one Sequencia
        /// and SequenciaRegistro pair.
        /// </summary>
        [Campo(TipoSql = "int4", PrimaryKey = true, Decimais = 0, Obrigatorio = true, TamanhoSql = 0)]
        public Int32? SequenciaCampo
        {
            get { return this.sequenciaCampo; }
            set { this.sequenciaCampo = value; }
        }
        private Int32? identificadorRegistro;

        /// <summary>
        /// IdentificadorRegistro is a separate optional int4 and is not part of the key.
        /// </summary>
        [Campo(TipoSql = "int4", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public Int32? IdentificadorRegistro
        {
            get { return this.identificadorRegistro; }
            set { this.identificadorRegistro = value; }
        }
        private string descricao;

        [Campo(TipoSql = "text", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public string Descricao
        {
            get { return this.descricao; }
            set { this.descricao = value; }
        }
        private string valor;

        [Campo(TipoSql = "text", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public string Valor
        {
            get { return this.valor; }
            set { this.valor = value; }
        }
        private Int32? tamanho;

        /// <summary>
        /// Tamanho and Decimais are stored values for this field. The attribute's own TamanhoSql
        /// and Decimais settings stay 0 for these int4 columns.
        /// </summary>
        [Campo(TipoSql = "int4", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public Int32? Tamanho
        {
            get { return this.tamanho; }
            set { this.tamanho = value; }
        }
        private Int32? decimais;

        [Campo(TipoSql = "int4", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public Int32? Decimais
        {
            get { return this.decimais; }
            set { this.decimais = value; }
        }
        private string mascara;

        [Campo(TipoSql = "text", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public string Mascara
        {
            get { return this.mascara; }
            set { this.mascara = value; }
        }
        private Int32? tipo;

        [Campo(TipoSql = "int4", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public Int32? Tipo
        {
            get { return this.tipo; }
            set { this.tipo = value; }
        }
        private Int32? tipoValor;

        /// <summary>
        /// Tipo and TipoValor are two independent int4 codes, and this class does not define what
        /// their values mean.
        /// </summary>
        [Campo(TipoSql = "int4", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public Int32? TipoValor
        {
            get { return this.tipoValor; }
            set { this.tipoValor = value; }
        }
        private string validador;

        /// <summary>
        /// Validador and CriticaValidacao are free text with no length limit, and this class does
        /// not run or parse them.
        /// </summary>
        [Campo(TipoSql = "text", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public string Validador
        {
            get { return this.validador; }
            set { this.validador = value; }
        }
        private string criticaValidacao;

        [Campo(TipoSql = "text", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public string CriticaValidacao
        {
            get { return this.criticaValidacao; }
            set { this.criticaValidacao = value; }
        }
        private Int32? obrigatorio;

        /// <summary>
        /// This Obrigatorio is an int4 stored value. It is distinct from the bool Obrigatorio flag
        /// in its Campo tag, which is false here.
        /// </summary>
        [Campo(TipoSql = "int4", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public Int32? Obrigatorio
        {
            get { return this.obrigatorio; }
            set { this.obrigatorio = value; }
        }
        private Int32? posicaoInicial;

        /// <summary>
        /// PosicaoInicial and PosicaoFinal are independent nullable ints. Nothing checks that the
        /// start is not past the end, or that the span agrees with Tamanho.
        /// </summary>
        [Campo(TipoSql = "int4", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public Int32? PosicaoInicial
        {
            get { return this.posicaoInicial; }
            set { this.posicaoInicial = value; }
        }
        private Int32? posicaoFinal;

        [Campo(TipoSql = "int4", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public Int32? PosicaoFinal
        {
            get { return this.posicaoFinal; }
            set { this.posicaoFinal = value; }
        }
        private string observacao;

        [Campo(TipoSql = "text", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public string Observacao
        {
            get { return this.observacao; }
            set { this.observacao = value; }
        }
    }
}
