/*
 * Holds the row shape for an EDI export definition. Each nullable property mirrors one column, and
 * its Campo attribute records that column's SQL type, length, decimals, key flag and required
 * flag. Sequencia is the sole primary key, and its int8 type matches the leading Sequencia key in
 * every EdiExportacao_* class alongside it. The properties only store and return values; no setter
 * checks lengths or required flags.
 */
using System;

namespace DrateVio.Virtual.Types
{
    public class EdiExportacao
    {
        private Int64? sequencia;

        /// <summary>
        /// Sequencia is marked required, yet the nullable setter accepts null, so a new instance
        /// holds null here until the key is assigned.
        /// </summary>
        [Campo(TipoSql = "int8", PrimaryKey = true, Decimais = 0, Obrigatorio = true, TamanhoSql = 0)]
        public Int64? Sequencia
        {
            get { return this.sequencia; }
            set { this.sequencia = value; }
        }
        private Int32? codigo;

        [Campo(TipoSql = "int4", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public Int32? Codigo
        {
            get { return this.codigo; }
            set { this.codigo = value; }
        }
        private string versao;

        /// <summary>
        /// The attribute caps Versao as a varchar of 11 characters, but the string setter itself
        /// accepts any length.
        /// </summary>
        [Campo(TipoSql = "varchar", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 11)]
        public string Versao
        {
            get { return this.versao; }
            set { this.versao = value; }
        }
        private string descricao;

        [Campo(TipoSql = "text", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public string Descricao
        {
            get { return this.descricao; }
            set { this.descricao = value; }
        }
        private DateTime? dtInc;

        /// <summary>
        /// DtInc and DtAlt are declared as date columns rather than timestamp columns, so a
        /// time-of-day part has no column to hold it.
        /// </summary>
        [Campo(TipoSql = "date", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public DateTime? DtInc
        {
            get { return this.dtInc; }
            set { this.dtInc = value; }
        }
        private DateTime? dtAlt;

        [Campo(TipoSql = "date", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public DateTime? DtAlt
        {
            get { return this.dtAlt; }
            set { this.dtAlt = value; }
        }
        private string observacao;

        [Campo(TipoSql = "text", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public string Observacao
        {
            get { return this.observacao; }
            set { this.observacao = value; }
        }
        private Int32? tipoEdi;

        [Campo(TipoSql = "int4", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public Int32? TipoEdi
        {
            get { return this.tipoEdi; }
            set { this.tipoEdi = value; }
        }
        private string delimitador;

        /// <summary>
        /// The attribute caps Delimitador as a varchar of 7 characters; nothing here trims or
        /// rejects longer strings.
        /// </summary>
        [Campo(TipoSql = "varchar", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 7)]
        public string Delimitador
        {
            get { return this.delimitador; }
            set { this.delimitador = value; }
        }
    }
}
