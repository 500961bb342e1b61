/*
 * Composes a plain-text e-mail from one sender to one recipient and sends it over SMTP with SSL.
 * The body greets the recipient and places mensagem under a fixed line about access to the DACTE.
 * The constructors only store fields; Enviar and EnviarDACTE build the MailMessage and SmtpClient
 * at send time, and differ in whether missing SMTP settings get fixed fallbacks.
 */
using System.Text;
using System.Net.Mail;
using System.Net;

namespace DrateVio.Virtual.Util
{
    public class Email
    {
        public Email()
        {
        }

        public Email(string pNomeRemetente, string pEmailRemetente,
                     string pNomeDestinatario, string pEmailDestinatario,
                     string pAssunto, string pMensagem)
        {
            emailDestinatario = pEmailDestinatario;
            emailRemetente = pEmailRemetente;
            nomeDestinatario = pNomeDestinatario;
            nomeRemetente = pNomeRemetente;
            assunto = pAssunto;
            mensagem = pMensagem;
        }

        public Email(string pNomeRemetente, string pEmailRemetente,
                     string pNomeDestinatario, string pEmailDestinatario,
                     string pAssunto, string pMensagem, string pUsuario,
                     string pSenha, string pHost, int pPort)
        {
            emailDestinatario = pEmailDestinatario;
            emailRemetente = pEmailRemetente;
            nomeDestinatario = pNomeDestinatario;
            nomeRemetente = pNomeRemetente;
            assunto = pAssunto;
            mensagem = pMensagem;
            usuario = pUsuario;
            senha = pSenha;
            smtpHost = pHost;
            smtpPort = pPort;
        }

        /// <summary>
        /// MailAddress throws for a null, empty or malformed address, so a bad address stops either
        /// send method before the server is contacted.
        /// </summary>
        public MailAddress Contato(string pEmail, string pNome)
        {
            MailAddress contato = new MailAddress(pEmail, pNome);
            return contato;
        }

        /// <summary>
        /// Sends synchronously, blocking until the server accepts the message or the timeout
        /// passes; the using block disposes the MailMessage once Send returns or throws.
        /// </summary>
        public void Enviar()
        {
            using (MailMessage mail = new MailMessage())
            {
                mail.From = Contato(emailRemetente, nomeRemetente);
                mail.To.Add(Contato(emailDestinatario, nomeDestinatario));
                mail.Subject = assunto;
                mail.SubjectEncoding = Encoding.UTF8;
                // "\n\t" puts the greeting, the fixed sentence and mensagem each on its own line,
                // with the last two indented.
                mail.Body = string.Format("Prezado {0},\n\tClique no link para obter acesso a DACTE\n\t{1}", nomeDestinatario, mensagem);
                mail.BodyEncoding = Encoding.UTF8;

                // This method uses the SMTP settings passed to the long constructor and falls back to
                // fixed credentials, host and port when they are not set.
                NetworkCredential credenciais = new NetworkCredential();
                credenciais.UserName = usuario ?? "usuario";
                credenciais.Password = senha ?? "senha";

                SmtpClient smtp = new SmtpClient();
                smtp.Host = smtpHost ?? "smtp.gmail.com";
                smtp.EnableSsl = true;
                // A port of 0, which is what the short constructor leaves, is treated as unset and
                // replaced by 25.
                smtp.Port = smtpPort != 0 ? smtpPort : 25;
                // SmtpClient treats a timeout of 0 literally, so the default of 100 seconds is used
                // for synchronous sends.
                smtp.Timeout = 100000;
                smtp.Credentials = credenciais;

                smtp.Send(mail);
            }
        }

        /// <summary>
        /// Uses the account, host and port from the long constructor, with SSL on; after the short
        /// constructor these are null and 0.
        /// </summary>
        public void EnviarDACTE()
        {
            using (MailMessage mail = new MailMessage())
            {
                mail.From = Contato(emailRemetente, nomeRemetente);
                mail.To.Add(Contato(emailDestinatario, nomeDestinatario));
                mail.Subject = assunto;
                mail.SubjectEncoding = Encoding.UTF8;
                mail.Body = string.Format("Prezado {0},\n\tClique no link para obter acesso a DACTE\n\t{1}", nomeDestinatario, mensagem);
                mail.BodyEncoding = Encoding.UTF8;

                NetworkCredential credenciais = new NetworkCredential();
                credenciais.UserName = usuario;
                credenciais.Password = senha;

                SmtpClient smtp = new SmtpClient();
                smtp.Host = smtpHost;
                smtp.EnableSsl = true;
                // The port is assigned as stored, and SmtpClient.Port throws
                // ArgumentOutOfRangeException for 0, so this method needs the long constructor
                // with a positive port.
                smtp.Port = smtpPort;
                smtp.Timeout = 100000;
                smtp.Credentials = credenciais;

                smtp.Send(mail);
            }
        }

        /// <summary>
        /// Set by both constructors that take a message; the parameterless constructor leaves them
        /// all null.
        /// </summary>
        private string assunto;
        private string emailDestinatario;
        private string emailRemetente;
        private string mensagem;
        private string nomeDestinatario;
        private string nomeRemetente;

        /// <summary>
        /// Set only by the ten-argument constructor and otherwise null and 0; Enviar replaces them
        /// with fallbacks, while EnviarDACTE uses them as they are.
        /// </summary>
        private string usuario;
        private string senha;
        private string smtpHost;
        private int smtpPort;

    }
}
