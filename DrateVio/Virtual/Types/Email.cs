/*
 * Holds the data for one e-mail as public get/set properties over private fields, and has no logic
 * of its own. It carries the name and address for each of four parties, a DACTE link, login
 * credentials and the SMTP connection settings, so one instance holds both the message parties and
 * the connection details. No setter validates, trims or transforms its value, and nothing ties the
 * fields to each other, so callers must fill in every field they rely on.
 */
namespace DrateVio.Virtual.Types
{
    public class Email
    {
        /// <summary>
        /// Each party is stored as an address and a name pair; any field left unset stays null, and
        /// nothing checks the address format.
        /// </summary>
        private string remetenteEmail;
        private string remetenteNome;
        private string destinatarioEmail;
        private string destinatarioNome;

        private string consignatarioEmail;
        private string consignatarioNome;

        private string pagadorFreteEmail;
        private string pagadorFreteNome;

        /// <summary>
        /// Kept as a plain string; nothing checks that it is a well-formed link or that it is set
        /// at all.
        /// </summary>
        private string linkDACTE;

        /// <summary>
        /// The credentials are held as plain strings alongside the SMTP settings and are readable
        /// through public getters like every other field.
        /// </summary>
        private string usuario;
        private string senha;

        private string smtpHost;
        /// <summary>
        /// These value-type fields default to false and 0 until set; the port accepts any int,
        /// including 0 or negative values, because the setter does no range check.
        /// </summary>
        private bool smtpSSL;
        private int smtpPort;
        
        public string RemetenteEmail
        {
            get { return this.remetenteEmail; }
            set { this.remetenteEmail = value; }
        }

        public string RemetenteNome
        {
            get { return this.remetenteNome; }
            set { this.remetenteNome = value; }
        }

        public string DestinatarioEmail
        {
            get { return this.destinatarioEmail; }
            set { this.destinatarioEmail = value; }
        }

        public string DestinatarioNome
        {
            get { return this.destinatarioNome; }
            set { this.destinatarioNome = value; }
        }

        public string ConsignatarioEmail
        {
            get { return this.consignatarioEmail; }
            set { this.consignatarioEmail = value; }
        }

        public string ConsignatarioNome
        {
            get { return this.consignatarioNome; }
            set { this.consignatarioNome = value; }
        }

        public string PagadorFreteEmail
        {
            get { return this.pagadorFreteEmail; }
            set { this.pagadorFreteEmail = value; }
        }

        public string PagadorFreteNome
        {
            get { return this.pagadorFreteNome; }
            set { this.pagadorFreteNome = value; }
        }

        public string LinkDACTE
        {
            get { return this.linkDACTE; }
            set { this.linkDACTE = value; }
        }

        public string Usuario
        {
            get { return this.usuario; }
            set { this.usuario = value; }
        }

        public string Senha
        {
            get { return this.senha; }
            set { this.senha = value; }
        }

        public string SmtpHost {
            get { return this.smtpHost; }
            set { this.smtpHost = value; }
        }

        public bool SmtpSSL {
            get { return this.smtpSSL; }
            set { this.smtpSSL = value; }
        }

        public int SmtpPort {
            get { return this.smtpPort; }
            set { this.smtpPort = value; }
        }
    }
}
