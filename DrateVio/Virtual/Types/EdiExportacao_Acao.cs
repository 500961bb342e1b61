/*
 * Holds the row shape for one action in an EDI export. It is keyed by the pair Sequencia and
 * SequenciaAcao, both tagged as primary key and required. The remaining columns are optional
 * nullable ints, plus free text in Valor.
 */
using System;

namespace DrateVio.Virtual.Types
{
    public class EdiExportacao_Acao
    {
        private Int64? sequencia;

        [Campo(TipoSql = "int8", PrimaryKey = true, Decimais = 0, Obrigatorio = true, TamanhoSql = 0)]
        public Int64? Sequencia
        {
            get { return this.sequencia; }
            set { this.sequencia = value; }
        }
        private Int32? sequenciaAcao;

        /// <summary>
        /// SequenciaAcao is the second key part. Uniqueness holds only for the pair with Sequencia,
        /// so the same SequenciaAcao value may repeat under different Sequencia values.
        /// </summary>
        [Campo(TipoSql = "int4", PrimaryKey = true, Decimais = 0, Obrigatorio = true, TamanhoSql = 0)]
        public Int32? SequenciaAcao
        {
            get { return this.sequenciaAcao; }
            set { this.sequenciaAcao = value; }
        }
        private Int32? sequenciaRegistro;

        /// <summary>
        /// SequenciaRegistro has the same int4 type as the key part of the same name in
        /// EdiExportacao_Registro. This class does not check that any such row exists.
        /// </summary>
        [Campo(TipoSql = "int4", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public Int32? SequenciaRegistro
        {
            get { return this.sequenciaRegistro; }
            set { this.sequenciaRegistro = value; }
        }
        private Int32? antesDepois;

        [Campo(TipoSql = "int4", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public Int32? AntesDepois
        {
            get { return this.antesDepois; }
            set { this.antesDepois = value; }
        }
        private Int32? tipoAcao;

        [Campo(TipoSql = "int4", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public Int32? TipoAcao
        {
            get { return this.tipoAcao; }
            set { this.tipoAcao = value; }
        }
        private string valor;

        [Campo(TipoSql = "text", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public string Valor
        {
            get { return this.valor; }
            set { this.valor = value; }
        }
    }
}
