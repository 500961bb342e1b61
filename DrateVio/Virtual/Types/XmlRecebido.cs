/*
 * Describes an XML file received by e-mail, including the message it came from, the sender
 * account, and the Grupo, Empresa and Filial it belongs to. It is a mutable object of field-backed
 * properties with no checks.
 */
using System;

namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// XML received by e-mail.
    /// </summary>
    public class XmlRecebido
    {
        #region Atributos Privados

        /// <summary>
        /// IdMensagem and NomeArquivo are strings kept as given, and nothing here enforces that
        /// IdMensagem is unique across objects.
        /// </summary>
        private string idMensagem;
        private int grupo;
        private int empresa;
        private int filial;
        private string contaEmailRemetente;
        /// <summary>
        /// DtAlt, DtInc and DtMensagem are non-nullable DateTime values that read as
        /// DateTime.MinValue until set, and none of them is filled in automatically.
        /// </summary>
        private DateTime dtAlt;
        private DateTime dtInc;
        private DateTime dtMensagem;
        private string nomeArquivo;
        private long sequencia;
        /// <summary>
        /// XmlDocumentoEletronico is a long value, not an instance of the XmlDocumentoEletronico
        /// class, and it stays 0 until set.
        /// </summary>
        private long xmlDocumentoEletronico;

        #endregion Atributos Privados

        #region Propriedades Publicas

        public string IdMensagem
        {
            get { return idMensagem; }
            set { idMensagem = value; }
        }

        public int Grupo
        {
            get { return grupo; }
            set { grupo = value; }
        }

        public int Empresa
        {
            get { return empresa; }
            set { empresa = value; }
        }

        public int Filial
        {
            get { return filial; }
            set { filial = value; }
        }

        public string ContaEmailRemetente
        {
            get { return contaEmailRemetente; }
            set { contaEmailRemetente = value; }
        }

        public DateTime DtAlt
        {
            get { return dtAlt; }
            set { dtAlt = value; }
        }

        public DateTime DtInc
        {
            get { return dtInc; }
            set { dtInc = value; }
        }

        public DateTime DtMensagem
        {
            get { return dtMensagem; }
            set { dtMensagem = value; }
        }

        public string NomeArquivo
        {
            get { return nomeArquivo; }
            set { nomeArquivo = value; }
        }

        public long Sequencia
        {
            get { return sequencia; }
            set { sequencia = value; }
        }

        public long XmlDocumentoEletronico
        {
            get { return xmlDocumentoEletronico; }
            set { xmlDocumentoEletronico = value; }
        }

        #endregion Propriedades Publicas
    }
}
