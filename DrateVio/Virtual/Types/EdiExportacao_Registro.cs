/*
 * Holds the row shape for one record definition in an EDI export, keyed by Sequencia and
 * SequenciaRegistro. SequenciaRegistroPai holds a value of the same int4 type as
 * SequenciaRegistro, but nothing here checks that a matching row exists or that such references
 * form no cycle. LoopQueryAlias is text, like QueryAlias on EdiExportacao_Query. The setters only
 * store values and validate nothing.
 */
using System;

namespace DrateVio.Virtual.Types
{
    public class EdiExportacao_Registro
    {
        private Int64? sequencia;

        [Campo(TipoSql = "int8", PrimaryKey = true, Decimais = 0, Obrigatorio = true, TamanhoSql = 0)]
        public Int64? Sequencia
        {
            get { return this.sequencia; }
            set { this.sequencia = value; }
        }
        private Int32? sequenciaRegistro;

        /// <summary>
        /// SequenciaRegistro is the second key part and is unique only together with Sequencia.
        /// </summary>
        [Campo(TipoSql = "int4", PrimaryKey = true, Decimais = 0, Obrigatorio = true, TamanhoSql = 0)]
        public Int32? SequenciaRegistro
        {
            get { return this.sequenciaRegistro; }
            set { this.sequenciaRegistro = value; }
        }
        private string codigoRegistro;

        /// <summary>
        /// CodigoRegistro is the only varchar in this class, and its attribute limits it to 14
        /// characters.
        /// </summary>
        [Campo(TipoSql = "varchar", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 14)]
        public string CodigoRegistro
        {
            get { return this.codigoRegistro; }
            set { this.codigoRegistro = value; }
        }
        private string descricao;

        [Campo(TipoSql = "text", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public string Descricao
        {
            get { return this.descricao; }
            set { this.descricao = value; }
        }
        private Int32? sequenciaRegistroPai;

        /// <summary>
        /// SequenciaRegistroPai is nullable, so null means no parent value is stored; it is an int4
        /// column like SequenciaRegistro.
        /// </summary>
        [Campo(TipoSql = "int4", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public Int32? SequenciaRegistroPai
        {
            get { return this.sequenciaRegistroPai; }
            set { this.sequenciaRegistroPai = value; }
        }
        private string quebra;

        [Campo(TipoSql = "text", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public string Quebra
        {
            get { return this.quebra; }
            set { this.quebra = value; }
        }
        private Int32? tamanho;

        [Campo(TipoSql = "int4", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public Int32? Tamanho
        {
            get { return this.tamanho; }
            set { this.tamanho = value; }
        }
        private Int32? numeroMaximoOcorrencias;

        /// <summary>
        /// NumeroMaximoOcorrencias is a plain optional int4. Nothing here restricts it to positive
        /// values.
        /// </summary>
        [Campo(TipoSql = "int4", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public Int32? NumeroMaximoOcorrencias
        {
            get { return this.numeroMaximoOcorrencias; }
            set { this.numeroMaximoOcorrencias = value; }
        }
        private Int32? obrigatorio;

        /// <summary>
        /// This Obrigatorio property is an int4 column value, not a bool. It is separate from the
        /// Obrigatorio flag in the Campo attribute above it.
        /// </summary>
        [Campo(TipoSql = "int4", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public Int32? Obrigatorio
        {
            get { return this.obrigatorio; }
            set { this.obrigatorio = value; }
        }
        private Int32? ativoInativo;

        /// <summary>
        /// AtivoInativo is also an int4 rather than a bool, and the class does not limit which
        /// numbers it accepts.
        /// </summary>
        [Campo(TipoSql = "int4", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public Int32? AtivoInativo
        {
            get { return this.ativoInativo; }
            set { this.ativoInativo = value; }
        }
        private string loopQueryAlias;

        [Campo(TipoSql = "text", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public string LoopQueryAlias
        {
            get { return this.loopQueryAlias; }
            set { this.loopQueryAlias = value; }
        }
    }
}
