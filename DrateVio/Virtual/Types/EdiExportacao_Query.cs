/*
 * Holds the row shape for a stored query text of an EDI export. It is identified by Sequencia plus
 * the text alias QueryAlias, and Tipo is an optional int4.
 */
using System;

namespace DrateVio.Virtual.Types
{
    public class EdiExportacao_Query
    {
        private Int64? sequencia;

        [Campo(TipoSql = "int8", PrimaryKey = true, Decimais = 0, Obrigatorio = true, TamanhoSql = 0)]
        public Int64? Sequencia
        {
            get { return this.sequencia; }
            set { this.sequencia = value; }
        }
        private string queryAlias;

        /// <summary>
        /// QueryAlias is the alias key part. EdiExportacao_Query_Estrutura repeats Sequencia and
        /// QueryAlias, with the same SQL types, as its first two key columns.
        /// </summary>
        [Campo(TipoSql = "text", PrimaryKey = true, Decimais = 0, Obrigatorio = true, TamanhoSql = 0)]
        public string QueryAlias
        {
            get { return this.queryAlias; }
            set { this.queryAlias = value; }
        }
        private Int32? tipo;

        [Campo(TipoSql = "int4", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public Int32? Tipo
        {
            get { return this.tipo; }
            set { this.tipo = value; }
        }
        private string query;

        /// <summary>
        /// Query is an unbounded text column with no length cap in its attribute; this class does
        /// not parse or run it.
        /// </summary>
        [Campo(TipoSql = "text", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public string Query
        {
            get { return this.query; }
            set { this.query = value; }
        }
    }
}
