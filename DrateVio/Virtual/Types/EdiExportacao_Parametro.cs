/*
 * Holds the row shape for one parameter of an EDI export, keyed by Sequencia and
 * SequenciaParametro. Descricao, Nome, Tipo and Opcoes are optional columns that may be null.
 */
using System;

namespace DrateVio.Virtual.Types
{
    public class EdiExportacao_Parametro
    {
        private Int64? sequencia;

        [Campo(TipoSql = "int8", PrimaryKey = true, Decimais = 0, Obrigatorio = true, TamanhoSql = 0)]
        public Int64? Sequencia
        {
            get { return this.sequencia; }
            set { this.sequencia = value; }
        }
        private Int32? sequenciaParametro;

        /// <summary>
        /// SequenciaParametro is the int4 second key part. It only needs to be unique together with
        /// Sequencia, so the numbering can restart under each Sequencia.
        /// </summary>
        [Campo(TipoSql = "int4", PrimaryKey = true, Decimais = 0, Obrigatorio = true, TamanhoSql = 0)]
        public Int32? SequenciaParametro
        {
            get { return this.sequenciaParametro; }
            set { this.sequenciaParametro = value; }
        }
        private string descricao;

        [Campo(TipoSql = "text", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public string Descricao
        {
            get { return this.descricao; }
            set { this.descricao = value; }
        }
        private string nome;

        /// <summary>
        /// Nome is plain text outside the key, so two parameters under one Sequencia may share the
        /// same name.
        /// </summary>
        [Campo(TipoSql = "text", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public string Nome
        {
            get { return this.nome; }
            set { this.nome = value; }
        }
        private Int32? tipo;

        [Campo(TipoSql = "int4", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public Int32? Tipo
        {
            get { return this.tipo; }
            set { this.tipo = value; }
        }
        private string opcoes;

        /// <summary>
        /// Opcoes is stored as one unbounded text value. This class gives it no inner structure and
        /// does not parse it.
        /// </summary>
        [Campo(TipoSql = "text", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public string Opcoes
        {
            get { return this.opcoes; }
            set { this.opcoes = value; }
        }
    }
}
