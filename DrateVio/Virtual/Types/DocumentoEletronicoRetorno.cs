/*
 * Holds one return-code entry for a document type: the numeric code, its description, a separate
 * type value, and inclusion and change timestamps. All six properties store and return their
 * fields with no trimming or checks, so a null or padded Descricao is kept exactly as given.
 */
using System;

namespace DrateVio.Virtual.Types
{
    public class DocumentoEletronicoRetorno
    {
        private int tipoDocumento;
        private int codigo;
        private DateTime dtInc;
        private DateTime dtAlt;
        private string descricao;
        private int tipo;
        public int TipoDocumento
        {
            get { return tipoDocumento; }
            set { tipoDocumento = value; }
        }
        public int Codigo
        {
            get { return codigo; }
            set { codigo = value; }
        }
        public DateTime DtInc
        {
            get { return dtInc; }
            set { dtInc = value; }
        }
        public DateTime DtAlt
        {
            get { return dtAlt; }
            set { dtAlt = value; }
        }
        public string Descricao
        {
            get { return descricao; }
            set { descricao = value; }
        }
        public int Tipo
        {
            get { return tipo; }
            set { tipo = value; }
        }
    }
}
