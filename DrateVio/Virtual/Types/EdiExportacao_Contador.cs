/*
 * Holds the row shape for a named counter in an EDI export. It is keyed by Sequencia plus the text
 * column Nome, and every column outside the key is an optional int4.
 */
using System;

namespace DrateVio.Virtual.Types
{
    public class EdiExportacao_Contador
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
        /// the key incomplete even though the attribute marks it required.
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
        /// EdiExportacao_Registro. No link between the two is checked here.
        /// </summary>
        [Campo(TipoSql = "int4", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public Int32? SequenciaRegistroSubordinacao
        {
            get { return this.sequenciaRegistroSubordinacao; }
            set { this.sequenciaRegistroSubordinacao = value; }
        }
        private Int32? intervalo;

        [Campo(TipoSql = "int4", PrimaryKey = false, Decimais = 0, Obrigatorio = false, TamanhoSql = 0)]
        public Int32? Intervalo
        {
            get { return this.intervalo; }
            set { this.intervalo = value; }
        }
    }
}
