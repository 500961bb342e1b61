/*
 * Holds the row shape for a named totalizer in an EDI export, keyed by Sequencia and the text
 * column Nome. Its key layout and subordination columns match EdiExportacao_Contador.
 */
using System;

namespace DrateVio.Virtual.Types
{
    public class EdiExportacao_Totalizador
    {
        private Int64? sequencia;

        [Campo(TipoSql = "int8", PrimaryKey = true, Decimais = 0, Obrigatorio = true, TamanhoSql = 0)]
        public Int64? Sequencia
        {
            get { return this.sequencia; }
            set { this.sequencia = value; }
        }
        private string nome;

        /// <summary>
        /// Nome is a text key part, so each name may appear once per Sequencia. A null Nome leaves
        /// the key incomplete despite the required flag.
        /// </summary>
        [Campo(TipoSql = "text", PrimaryKey = true, Decimais = 0, Obrigatorio = true, TamanhoSql = 0)]
        public string Nome
        {
            get { return this.nome; }
            set { this.nome = value; }
        }
        private Int32? subordinacao;

        [Campo(TipoSql = "int4", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public Int32? Subordinacao
        {
            get { return this.subordinacao; }
            set { this.subordinacao = value; }
        }
        private Int32? sequenciaRegistroSubordinacao;

        /// <summary>
        /// SequenciaRegistroSubordinacao has the same int4 type as SequenciaRegistro in
        /// EdiExportacao_Registro. This class does not check that the value matches any record.
        /// </summary>
        [Campo(TipoSql = "int4", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public Int32? SequenciaRegistroSubordinacao
        {
            get { return this.sequenciaRegistroSubordinacao; }
            set { this.sequenciaRegistroSubordinacao = value; }
        }
        private string colunaQuery;

        /// <summary>
        /// ColunaQuery is free text with no length cap. Nothing here checks it against NomeCampo in
        /// EdiExportacao_Query_Estrutura.
        /// </summary>
        [Campo(TipoSql = "text", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public string ColunaQuery
        {
            get { return this.colunaQuery; }
            set { this.colunaQuery = value; }
        }
    }
}
