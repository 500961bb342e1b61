/*
 * Holds the details of one logged e-mail about a document as a plain mutable record: group,
 * company, document description and type, recipient address, timestamp, and a status code with its
 * text. Each property reads or writes its own private field with no checks or conversions.
 */
using System;

namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// Log entry of an e-mail sent for an electronic document.
    /// </summary>
    public class LogEmailDocumentoEletronico
    {
        #region Atributos Privados

        /// <summary>
        /// None of the fields has an initializer, so the ints start at 0 and the strings at null
        /// until they are set.
        /// </summary>
        private int grupo;
        private int empresa;
        private string descricaoDocumento;
        private string email;
        private int tipoDocumento;
        /// <summary>
        /// An entry whose date is never set reads as DateTime.MinValue.
        /// </summary>
        private DateTime data;
        /// <summary>
        /// The numeric status and its text are stored separately, and the class does not keep them
        /// in step.
        /// </summary>
        private int status;
        private string descricaoStatus;

        #endregion Atributos Privados

        #region Propriedades Publicas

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

        public string DescricaoDocumento
        {
            get { return descricaoDocumento; }
            set { descricaoDocumento = value; }
        }

        public string Email
        {
            get { return email; }
            set { email = value; }
        }

        public int TipoDocumento
        {
            get { return tipoDocumento; }
            set { tipoDocumento = value; }
        }

        /// <summary>
        /// The value is stored as given, with its DateTimeKind unchanged.
        /// </summary>
        public DateTime Data
        {
            get { return data; }
            set { data = value; }
        }

        public int Status
        {
            get { return status; }
            set { status = value; }
        }

        public string DescricaoStatus
        {
            get { return descricaoStatus; }
            set { descricaoStatus = value; }
        }

        #endregion Propriedades Publicas
    }
}
