/*
 * Holds the row shape for one entry in a query's result layout, keyed by three parts: Sequencia,
 * QueryAlias and SequenciaEstrutura. The first two match the key of EdiExportacao_Query in name
 * and SQL type. The other columns describe the entry and are optional.
 */
using System;

namespace DrateVio.Virtual.Types
{
    public class EdiExportacao_Query_Estrutura
    {
        private Int64? sequencia;

        [Campo(TipoSql = "int8", PrimaryKey = true, Decimais = 0, Obrigatorio = true, TamanhoSql = 0)]
        public Int64? Sequencia
        {
            get { return this.sequencia; }
            set { this.sequencia = value; }
        }
        private string queryAlias;

        [Campo(TipoSql = "text", PrimaryKey = true, Decimais = 0, Obrigatorio = true, TamanhoSql = 0)]
        public string QueryAlias
        {
            get { return this.queryAlias; }
            set { this.queryAlias = value; }
        }
        private Int32? sequenciaEstrutura;

        /// <summary>
        /// SequenciaEstrutura is the third key part. It only needs to be unique inside one
        /// Sequencia and QueryAlias pair, so the same number can recur under other aliases.
        /// </summary>
        [Campo(TipoSql = "int4", PrimaryKey = true, Decimais = 0, Obrigatorio = true, TamanhoSql = 0)]
        public Int32? SequenciaEstrutura
        {
            get { return this.sequenciaEstrutura; }
            set { this.sequenciaEstrutura = value; }
        }
        private string nomeCampo;

        [Campo(TipoSql = "text", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public string NomeCampo
        {
            get { return this.nomeCampo; }
            set { this.nomeCampo = value; }
        }
        private string tipo;

        /// <summary>
        /// Tipo is text here, whereas the Tipo properties on EdiExportacao_Query and
        /// EdiExportacao_Registro_Campo are int4.
        /// </summary>
        [Campo(TipoSql = "text", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public string Tipo
        {
            get { return this.tipo; }
            set { this.tipo = value; }
        }
        private Int32? tamanho;

        [Campo(TipoSql = "int4", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public Int32? Tamanho
        {
            get { return this.tamanho; }
            set { this.tamanho = value; }
        }
        private Int32? decimais;

        /// <summary>
        /// This Decimais is a stored column value. It is distinct from the Decimais setting on its
        /// own Campo tag, which is 0.
        /// </summary>
        [Campo(TipoSql = "int4", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public Int32? Decimais
        {
            get { return this.decimais; }
            set { this.decimais = value; }
        }
    }
}
