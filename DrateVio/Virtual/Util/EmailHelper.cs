/*
 * Fills HTML e-mail templates read from files by replacing the placeholders listed in ListaMacros
 * with values supplied by the caller, and builds the MailMessage and SmtpClient used to send them.
 * FormataTitulo takes the subject from the template's title element, while FormataCorpo and
 * FormatarEmail produce the body. The ConfigurarClienteSmtp overloads default to no SSL and port
 * 25. Each helper reads its template file again on every call.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net.Mail;
using System.IO;
using System.Text.RegularExpressions;

namespace DrateVio.Virtual.Util
{
    public static class EmailHelper
    {
        //lista de macros aceitas
        private static List<string> ListaMacros = new List<string> {
            "{Empresa}",
            "{site}",
            "{sitecte}",
            "{sitexml}",
            "{EmailContato}",
            "{Numero}",
            "{Vencimento}",
            "{Nickname}",
            "{NumerodaNota}",
            "{RazaoSocialFilialEmissora}",
            "{CNPJFilialEmissora}",
            "{ChaveAcesso}",
            "{RazaoSocialRemetente}",
            "{RazaoSocialDestinatario}"
        };

        /// <summary>
        /// formata uma template com valore informadores.
        /// </summary>
        /// <param name="template">Caminho da template</param>
        public static string FormataCorpo(string template, string logotipo, Dictionary<string, string> valorParaSubstituir)
        {
            var corpo = string.Empty;
            // StreamReader detects a byte-order mark and otherwise reads the file as UTF-8; a
            // missing file throws FileNotFoundException.
            using (StreamReader reader = new StreamReader(template))
            {
                corpo = reader.ReadToEnd();
            }
            // Only macros listed in ListaMacros are replaced. The dictionary key must match the
            // list entry exactly, including braces and case, while the template text is matched
            // case-insensitively: key "{Numero}" with value "123" turns "{numero}" into "123".
            // Braces that do not form a quantifier are literal in .NET patterns, so each macro
            // matches its own text.
            foreach (var item in ListaMacros)
            {
                if (valorParaSubstituir.ContainsKey(item))
                {
                    corpo = Regex.Replace(corpo, item, valorParaSubstituir[item], RegexOptions.IgnoreCase);
                }
            }
            LinkedResource logo = new LinkedResource(logotipo);
            logo.ContentId = "companylogo";
            AlternateView view = AlternateView.CreateAlternateViewFromString(corpo, null, "text/html");
            return corpo;
        }

        /// <summary>
        /// formata uma template com valore informadores.
        /// </summary>
        /// <param name="template">Caminho da template</param>
        public static string FormataTitulo(string template, Dictionary<string, string> valorParaSubstituir)
        {
            var titulo = string.Empty;
            
            using (StreamReader reader = new StreamReader(template))
            {
                titulo = reader.ReadToEnd();
            }
            // The lazy .*? stops at the first closing tag. Because "." does not match a newline, a
            // title is found only when it sits on one line.
            var doc = new Regex(@"<title>(?<titulo>.*?)</title>", RegexOptions.IgnoreCase);
            var mr = doc.Match(titulo);
            var tituloCorpo = "";
            if (mr.Success)
                tituloCorpo = mr.Groups["titulo"].Value;
            // A missing or empty title falls back to a text that the macro loop then fills, e.g.
            // {Nickname} = "Cliente1" gives "A/C Cliente1".
            if (string.IsNullOrEmpty(tituloCorpo)) {
                tituloCorpo = "A/C {Nickname}";
            }
            titulo = tituloCorpo;

            foreach (var item in ListaMacros)
            {
                if (valorParaSubstituir.ContainsKey(item))
                {
                    titulo = Regex.Replace(titulo, item, valorParaSubstituir[item], RegexOptions.IgnoreCase);
                }
            }
            return titulo;
        }

        /// <summary>
        /// To receives every entry of toList, which must not be null, while Bcc is optional. The
        /// subject is tituloEmail exactly as given, not the template's title.
        /// </summary>
        public static MailMessage FormatarEmail(MailAddress sender, List<MailAddress> toList, List<MailAddress> bccList, string tituloEmail,
            string caminhoTemplate, string caminhoLogotipo, Dictionary<string, string> valorParaSubstituir)
        {
            MailMessage message = new MailMessage();
            message.From = sender;
            foreach (var item in toList)
            {
                message.To.Add(item);
            }
            if (bccList != null)
            {
                foreach (var item in bccList)
                {
                    message.Bcc.Add(item);
                }
            }
            message.Subject = tituloEmail;

            var strCorpo = "";
            using (StreamReader reader = new StreamReader(caminhoTemplate))
            {
                strCorpo = reader.ReadToEnd();
                reader.Close();
            }
            // Uses the same exact-key, case-insensitive macro replacement as FormataCorpo.
            foreach (var item in ListaMacros)
            {
                if (valorParaSubstituir.ContainsKey(item))
                {
                    strCorpo = Regex.Replace(strCorpo, item, valorParaSubstituir[item], RegexOptions.IgnoreCase);
                }
            }
            LinkedResource logo = new LinkedResource(caminhoLogotipo);
            logo.ContentId = "companylogo";
            // The body goes in as an HTML alternate view with the logo linked to it, so a
            // "cid:companylogo" image is attached.
            AlternateView corpoEmail = AlternateView.CreateAlternateViewFromString(strCorpo, null, "text/html");
            corpoEmail.LinkedResources.Add(logo);
            // Asks the server for a delivery notification only when delivery fails.
            message.DeliveryNotificationOptions = DeliveryNotificationOptions.OnFailure;
            message.AlternateViews.Add(corpoEmail);
            
            // Body itself stays empty; the HTML travels in the alternate view added above.
            message.BodyEncoding = System.Text.Encoding.UTF8;
            message.IsBodyHtml = true;
            return message;
        }

        /// <summary>
        /// Shortcut for no SSL on port 25.
        /// </summary>
        public static SmtpClient ConfigurarClienteSmtp(string servidorSmtp, string usuarioSmtp, string senhaSmtp)
        {
            return ConfigurarClienteSmtp(servidorSmtp, usuarioSmtp, senhaSmtp, false, 25);
        }

        public static SmtpClient ConfigurarClienteSmtp(string servidorSmtp, string usuarioSmtp, string senhaSmtp, bool utilizarSsl)
        {
            return ConfigurarClienteSmtp(servidorSmtp, usuarioSmtp, senhaSmtp, utilizarSsl, 25);
        }

        /// <summary>
        /// The host goes to the SmtpClient constructor, and credentials are always attached from
        /// the given user and password.
        /// </summary>
        public static SmtpClient ConfigurarClienteSmtp(string servidorSmtp, string usuarioSmtp, string senhaSmtp, bool utilizarSsl, int portaServidor)
        {
            SmtpClient client = new SmtpClient(servidorSmtp);
            client.Credentials = new System.Net.NetworkCredential(usuarioSmtp, senhaSmtp);
            client.EnableSsl = utilizarSsl;
            client.Port = portaServidor;
            return client;
        }
    }
}
