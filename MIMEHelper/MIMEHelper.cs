/*
 * Parses a raw MIME message held in a string into header fields and a list of body parts, using
 * regular expressions throughout. MIMEContent.Carregar clears earlier values, splits the text at
 * its first blank line into header and body, decodes encoded words in the header and reads the
 * sender, recipients, date, subject and other fields from it. It then gathers every boundary
 * parameter in the message, finds the delimiter lines in the body and hands each span between them
 * to the MIMEPart constructor, which reads that part's own headers and keeps the text after its
 * first blank line as content. Decoding turns quoted-printable or base64 text into a string,
 * chosen by the first letter of the encoding name.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
namespace MIMEHelper
{
    public class Decoding
    {
        /// <summary>
        /// Same signature as MatchEvaluator; anonymous methods of this type are wrapped in a
        /// MatchEvaluator before being handed to Regex.Replace.
        /// </summary>
        public delegate string MatchTarget(Match m);

        /// <summary>
        /// Decodifica uma string no formato Quoted-Printable
        /// </summary>
        /// <param name="pQuotedPrintableString">String a ser decodificada</param>
        /// <param name="pCharset">Charset dos bytes decodificados, quando informado</param>
        /// <returns>String decodificada</returns>
        public static string QuotedPrintableToString(string pQuotedPrintableString, string pCharset = null)
        {
            string sText = pQuotedPrintableString;

            // Underscores become spaces, as in the Q encoding of header words; this runs on every
            // input, so a literal underscore in quoted-printable body text also becomes a space.
            sText = sText.Replace("_", " ");

            // A line starting with two dots loses one, so "..abc" becomes ".abc" and "...x"
            // becomes "..x".
            Regex rSpecialCharacters = new Regex("^[\\.]{2}", RegexOptions.Multiline);
            sText = rSpecialCharacters.Replace(sText, ".");

            // A soft line break "=" at the end of a line is removed; with Multiline, $ matches
            // before "\n", so "=\r\n" leaves only "\n", which the next step drops, joining the
            // wrapped lines.
            Regex rLineBreak = new Regex("=\r$", RegexOptions.Multiline);
            sText = rLineBreak.Replace(sText, "");

            // All remaining CR and LF characters go too, so hard line breaks are also lost and the
            // result is a single line.
            sText = sText.Replace("\n", "").Replace("\r", "");

            MatchTarget CarToHex = delegate(Match m)
            {
                // Each "=XX" pair becomes the single character with that code, so one byte maps to
                // one char; with a charset given, the bytes are read in it below, so a multi-byte
                // sequence such as UTF-8 becomes one character.
                return Convert.ToString(Convert.ToChar(Convert.ToInt32(m.Groups[2].Value, 16)));
            };

            // Hex digits match in either case, so "=3d" and "=3D" both give "="; Regex.Replace
            // does not rescan its output, so a decoded "=" is never read again as the start of a
            // pair.
            Regex rMatchHex = new Regex(@"(\=([0-9A-F][0-9A-F]))", RegexOptions.IgnoreCase);
            sText = rMatchHex.Replace(sText, new MatchEvaluator(CarToHex));

            // Every char from the hex step is below 256, so ISO-8859-1 turns it back into the same
            // byte value; those bytes are then read in the given charset, e.g. "=C3=A9" with UTF-8
            // gives "é".
            if (!string.IsNullOrEmpty(pCharset))
                sText = Encoding.GetEncoding(pCharset).GetString(Encoding.GetEncoding("ISO-8859-1").GetBytes(sText));

            return sText;
        }

        /// <summary>
        /// Decodifica uma string no formato Base64
        /// </summary>
        /// <param name="pBase64Content">String a ser decodificada</param>
        /// <param name="pCharset">Charset dos bytes decodificados, quando informado</param>
        /// <returns>String decodificada</returns>
        public static string Base64ToString(string pBase64Content, string pCharset = null)
        {
            // The directory comes from the "temp" environment variable, with backslash separators.
            string sPathReport = string.Format("{0}\\{1}", Environment.GetEnvironmentVariable("temp").ToString(), "DratevioXml");
            // Random.Next excludes its upper bound, so the number is from 1 to 999.
            string sFileName = "_tmp" + new Random().Next(1, 1000) + ".mime";

            FileStream fsArq = new FileStream(string.Format("{0}\\{1}", sPathReport, sFileName), FileMode.Create);
            // FromBase64String throws FormatException on text that is not valid base64; it is
            // called twice, once for the bytes and once for their length.
            fsArq.Write(Convert.FromBase64String(pBase64Content), 0, Convert.FromBase64String(pBase64Content).Length);
            fsArq.Close();

            // StreamReader decodes the bytes in the given charset, UTF-8 when none is given, unless
            // a byte order mark says otherwise.
            StreamReader srArq = new StreamReader(string.Format("{0}\\{1}", sPathReport, sFileName), string.IsNullOrEmpty(pCharset) ? Encoding.UTF8 : Encoding.GetEncoding(pCharset), true);
            string sLinhas = srArq.ReadToEnd();
            srArq.Close();

            // The file is deleted after reading, so only the returned string remains.
            File.Delete(string.Format("{0}\\{1}", sPathReport, sFileName));

            return sLinhas;
        }

        /// <summary>
        /// Realiza a transformacao do conteudo  de acordo com a codificação 
        /// </summary>
        /// <param name="pText">Conteúdo para ser transformado</param>
        /// <param name="pEncoding">Codificação do conteúdo q será transformado</param>
        /// <param name="pCharset">Charset do conteúdo, quando informado</param>
        /// <returns>Retorna o conteúdo transformado</returns>
        public static string AnyToString(string pText, string pEncoding, string pCharset = null)
        {
            // A null or empty encoding returns the text unchanged.
            if (string.IsNullOrEmpty(pEncoding))
                return pText;

            // Only the first letter counts, case-insensitively: "Q" and "quoted-printable" go to
            // quoted-printable, "B" and "base64" to base64, while "7bit" and "8bit" fall to
            // default.
            switch (pEncoding.Substring(0, 1).ToLower())
            {
                case "q":
                    return Decoding.QuotedPrintableToString(pText, pCharset);

                case "b":
                    return Decoding.Base64ToString(pText, pCharset);

                default:
                    return pText;
            }
        }
    }

    /// <summary>
    /// Holds the headers and raw content of one body part; the constructor fills every field, and a
    /// header it doesn't find leaves an empty string, because a failed Match yields empty group
    /// values.
    /// </summary>
    public class MIMEPart
    {
        private string _content_type;

        public string Content_Type
        {
            get { return _content_type; }
            set { _content_type = value; }
        }

        private string _name;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string _content_transfer_encoding;

        public string Content_Transfer_Encoding
        {
            get { return _content_transfer_encoding; }
            set { _content_transfer_encoding = value; }
        }

        private string _content_id;

        public string Content_ID
        {
            get { return _content_id; }
            set { _content_id = value; }
        }

        private string _content_disposition;

        public string Content_Disposition
        {
            get { return _content_disposition; }
            set { _content_disposition = value; }
        }

        private string _filename;

        public string Filename
        {
            get { return _filename; }
            set { _filename = value; }
        }

        private string _content;

        public string Content
        {
            get { return _content; }
            set { _content = value; }
        }


        private string _content_format;

        public string Content_Format
        {
            get { return _content_format; }
            set { _content_format = value; }
        }

        private string _content_charset;

        public string Content_Charset
        {
            get { return _content_charset; }
            set { _content_charset = value; }
        }

        /// <summary>
        /// Construtor da MIMEPart
        /// </summary>
        /// <param name="pMIMEPart">Parte a ser carregada</param>
        public MIMEPart(string pMIMEPart)
        {
            Match m;
            // Optional encoded-word prefix with a one-letter encoding, then a lazy value and an
            // optional "?=": "=?UTF-8?B?YWJj?=" gives charset UTF-8, encoding B and value YWJj,
            // while a plain value leaves charset and encoding empty so AnyToString returns it
            // unchanged.
            string patternCharsetEncoding = @"(=\?(?<charset>.*?)\?(?<encoding>[A-Z])\?)?(?<value>.*?)(\?=)?";

            // A ";" must follow the type on the same line, so "Content-Type: text/plain;
            // charset=UTF-8\r\n" gives type text/plain and charset UTF-8, while a type line
            // without ";" is not matched and leaves all three fields empty.
            Regex rgxContentType = new Regex(@"\bContent-Type: (?<type>.*?);( charset=(?<charset>.*?)){0,1}(; format=(?<format>.*?)){0,1}\r" + "\n", (RegexOptions.Multiline | RegexOptions.IgnoreCase));
            m = rgxContentType.Match(pMIMEPart);
            _content_type = m.Groups["type"].Value;
            _content_charset = m.Groups["charset"].Value;
            _content_format = m.Groups["format"].Value;

            // Matches "Name" followed by any non-"=" text up to "=", so the "name=" parameter of
            // Content-Type is found; the value must run to the end of its line.
            rgxContentType = new Regex(@"\bName[^=]{0,}=""?" + patternCharsetEncoding + "\"?\r" + "\n", (RegexOptions.Multiline | RegexOptions.IgnoreCase));
            m = rgxContentType.Match(pMIMEPart);
            _name = Decoding.AnyToString(m.Groups["value"].Value, m.Groups["encoding"].Value, m.Groups["charset"].Value);

            rgxContentType = new Regex(@"\bContent-Transfer-Encoding: (.*?)\r" + "\n", (RegexOptions.Multiline | RegexOptions.IgnoreCase));
            _content_transfer_encoding = rgxContentType.Match(pMIMEPart).Groups[1].Value;

            rgxContentType = new Regex(@"\bContent-ID: (.*?)\r" + "\n", (RegexOptions.Multiline | RegexOptions.IgnoreCase));
            _content_id = rgxContentType.Match(pMIMEPart).Groups[1].Value;

            // The disposition is the text up to the first ";" on its line, so "attachment;
            // filename=x" gives "attachment"; a line without ";" leaves it empty.
            rgxContentType = new Regex(@"\bContent-Disposition: (.*?);", (RegexOptions.Multiline | RegexOptions.IgnoreCase));
            _content_disposition = rgxContentType.Match(pMIMEPart).Groups[1].Value;

            // Unlike Name, the filename may end either at the line end or at a ";".
            rgxContentType = new Regex(@"\bFilename\s*=""?" + patternCharsetEncoding + "\"?(\r" + "\n" + "|;)", (RegexOptions.Multiline | RegexOptions.IgnoreCase));
            m = rgxContentType.Match(pMIMEPart);
            _filename = Decoding.AnyToString(m.Groups["value"].Value, m.Groups["encoding"].Value, m.Groups["charset"].Value);

            // The part text begins with its delimiter line, so its headers lie before the first
            // blank line; Singleline keeps everything after it, still in its transfer encoding,
            // which is not applied here.
            rgxContentType = new Regex(@"(\r" + "\n){2}(?<value>.*)", RegexOptions.Singleline);
            _content = rgxContentType.Match(pMIMEPart).Groups["value"].Value;

        }

        /// <summary>
        /// Limpa os valores da MIMEParte
        /// </summary>
        public void Clear()
        {
            // Every field becomes an empty string rather than null.
            _content_type = "";
            _name = "";
            _content_transfer_encoding = "";
            _content_id = "";
            _content_disposition = "";
            _filename = "";
            _content = "";
            _content_format = "";
            _content_charset = "";
        }
    }

    /// <summary>
    /// Holds one parsed message; Carregar replaces all values, and the same object can be loaded
    /// again with other text.
    /// </summary>
    public class MIMEContent
    {
        /// <summary>
        /// Whole message as given to Carregar; Message-ID is read from it rather than from the
        /// header block.
        /// </summary>
        private string mimeContent;
        /// <summary>
        /// Header block, which CarregarReader rewrites with encoded words decoded before reading
        /// fields from it.
        /// </summary>
        private string mimeReader;
        /// <summary>
        /// Everything after the first blank line, where the part delimiters are searched.
        /// </summary>
        private string mimeBody;

        private string _Remetente;

        public string Remetente
        {
            get { return _Remetente; }
            set { _Remetente = value; }
        }
        private List<string> _Destinatario;

        public List<string> Destinatario
        {
            get { return _Destinatario; }
            set { _Destinatario = value; }
        }
        private DateTime _Data;

        public DateTime Data
        {
            get { return _Data; }
            set { _Data = value; }
        }
        private string _VersaoMIME;

        public string VersaoMIME
        {
            get { return _VersaoMIME; }
            set { _VersaoMIME = value; }
        }
        private string _ClienteEmail;

        public string ClienteEmail
        {
            get { return _ClienteEmail; }
            set { _ClienteEmail = value; }
        }
        private string _Idioma;

        public string Idioma
        {
            get { return _Idioma; }
            set { _Idioma = value; }
        }
        private string _MensagemID;

        public string MensagemID
        {
            get { return _MensagemID; }
            set { _MensagemID = value; }
        }
        private string _Assunto;

        public string Assunto
        {
            get { return _Assunto; }
            set { _Assunto = value; }
        }
        private string _EnderecoResposta;

        public string EnderecoResposta
        {
            get { return _EnderecoResposta; }
            set { _EnderecoResposta = value; }
        }
        private string _Organizacao;

        public string Organizacao
        {
            get { return _Organizacao; }
            set { _Organizacao = value; }
        }
        private List<MIMEPart> _MIMEParts;

        public List<MIMEPart> MIMEParts
        {
            get { return _MIMEParts; }
            set { _MIMEParts = value; }
        }

        /// <summary>
        /// Contrutor da MIMEContent
        /// </summary>
        /// <param name="pContent">Conteudo do MIME no formato string</param>
        public MIMEContent(string pContent)
        {
            // Parses at once; the parameterless constructor leaves Destinatario and MIMEParts null
            // until Carregar runs.
            Carregar(pContent);
        }

        public MIMEContent()
        {
        }

        /// <summary>
        /// Limpa os valores da MIMEContent.
        /// </summary>
        public void Clear()
        {
            _Remetente = string.Empty;
            // Lists are emptied in place, so a reference taken earlier sees them empty; Carregar
            // later assigns new lists.
            if (_Destinatario != null)
                _Destinatario.Clear();
            _Data = new DateTime();
            _VersaoMIME = string.Empty;
            _ClienteEmail = string.Empty;
            _Idioma = string.Empty;
            _MensagemID = string.Empty;
            _Assunto = string.Empty;
            _EnderecoResposta = string.Empty;
            _Organizacao = string.Empty;
            if (_MIMEParts != null)
                _MIMEParts.Clear();
        }

        /// <summary>
        /// Realiza a leitura do MIME
        /// </summary>
        /// <param name="pContent">Conteúdo do MIME no formato string</param>
        public void Carregar(string pContent)
        {
            // Clearing first means a null or empty input leaves a cleared object instead of the
            // previous message's values.
            Clear();

            if (string.IsNullOrEmpty(pContent))
                return;

            mimeContent = pContent;

            // Group 1 is the text before the first CRLF CRLF, group 3 all that follows; Singleline
            // lets "." span lines, and with no blank line there is no match, so header and body
            // are both empty.
            Regex rgxMIMEDefaults = new Regex(@"(.*?)(\r\n){2}(.*)", RegexOptions.Singleline);

            mimeReader = rgxMIMEDefaults.Match(mimeContent).Groups[1].Value;
            // CarregarReader needs mimeReader set just above, and it also reads mimeContent for
            // the message id.
            CarregarReader();

            mimeBody = rgxMIMEDefaults.Match(mimeContent).Groups[3].Value;

            // The boundary is read from the whole message, nested parts included, so delimiters of
            // inner multiparts also split the body; the value may be quoted and ends at a quote,
            // ";" or line end.
            rgxMIMEDefaults = new Regex(@"\bboundary=""{0,1}([^"";\r\n]*)", RegexOptions.Multiline);
            MatchCollection ms = rgxMIMEDefaults.Matches(pContent);
            List<int> posicoes;
            string boundaries = "";
            foreach (Match m in ms)
            {
                // Each boundary is added once; the delimiter pattern accepts "--boundary" and the
                // closing "--boundary--", each followed by CRLF; the closing dashes are group "fim".
                if (!boundaries.Contains(m.Groups[1].Value))
                {
                    boundaries += (boundaries.Trim() != "" ? "|" : "") + @"(--" + Regex.Escape(m.Groups[1].Value) + @"(?<fim>--)?\r\n)";
                }

            }

            // With no boundary found, the pattern is empty and is not run, so the body has no
            // parts.
            rgxMIMEDefaults = new Regex(boundaries);
            MatchCollection matches = rgxMIMEDefaults.Matches(mimeBody);

            posicoes = new List<int>();
            if (boundaries != "")
                foreach (Match m in matches)
                    posicoes.Add(m.Groups[0].Index);

            _MIMEParts = new List<MIMEPart>();
            int iAtual;
            int iSeguinte;

            // Each part runs from one delimiter to the next, the last one to the end of the body,
            // so the text before the first delimiter is not kept as a part; a closing delimiter
            // ends the part before it and starts none.
            for (int i = 0; i < posicoes.Count; i++)
            {
                // matches and posicoes hold the same delimiters in the same order, so index i
                // refers to one delimiter in both.
                if (matches[i].Groups["fim"].Success)
                    continue;

                if (i < posicoes.Count - 1)
                {

                    iSeguinte = posicoes[i + 1];
                    iAtual = posicoes[i];
                    // The span runs from the start of this delimiter to the start of the next, so
                    // it keeps its own delimiter line and the CRLF before the next one.
                    _MIMEParts.Add(new MIMEPart(mimeBody.Substring(iAtual, iSeguinte - iAtual)));

                }
                else
                {
                    iAtual = posicoes[i];
                    // Reached only when the last delimiter is not a closing one, since a closing
                    // one is skipped above.
                    _MIMEParts.Add(new MIMEPart(mimeBody.Substring(iAtual)));
                }
            }

            if (_MIMEParts.Count > 0)
            {
                string c = _MIMEParts[_MIMEParts.Count - 1].Content;
                if (c.EndsWith(".\r\n"))
                {
                    c = Regex.Match(c, @"(.*)\r\n\r\n[.]\r\n$", RegexOptions.Singleline).Groups[1].Value;
                }
            }

        }

        /// <summary>
        /// Works on any text passed in, not the loaded message, and keeps angle brackets, unlike
        /// MensagemID; it returns an empty string when no such line exists.
        /// </summary>
        public string ObterMensagemID(string pContent)
        {
            Regex regex = new Regex(@"\bMessage-ID: (.*)\r\n", (RegexOptions.IgnoreCase | RegexOptions.Multiline));
            return regex.Match(pContent).Groups[1].Value;
        }

        private void CarregarReader()
        {
            // Encoded words are decoded before any field is read, so From, Subject and the rest
            // come out as plain text, e.g. "=?ISO-8859-1?Q?Jo=E3o?=" becomes "João".
            Decoding.MatchTarget fdecode = delegate(Match m) { return Decoding.AnyToString(m.Groups["value"].Value, m.Groups["encoding"].Value, m.Groups["charset"].Value); };
            // Here the encoding group takes any text, unlike the single letter used in MIMEPart;
            // AnyToString looks only at its first letter.
            Regex rgxCharsets = new Regex(@"=\?(?<charset>.*?)\?(?<encoding>.*?)\?(?<value>.*?)\?=");
            mimeReader = rgxCharsets.Replace(mimeReader, new MatchEvaluator(fdecode));

            // The greedy capture backs off to the last word boundary, dropping the trailing CR, so
            // "MIME-Version: 1.0\r\n" gives "1.0".
            Regex rgxMIMEDefaults = new Regex(@"\bMIME-Version: (.*)\b", RegexOptions.IgnoreCase);
            _VersaoMIME = rgxMIMEDefaults.Match(mimeReader).Groups[1].Value;

            rgxMIMEDefaults = new Regex(@"\bFrom: (.*)\r\n", RegexOptions.IgnoreCase | RegexOptions.Multiline);
            // Quotes are removed; a bare "<a@x>" is then unwrapped below, while "Name <a@x>" stays
            // as it is.
            _Remetente = rgxMIMEDefaults.Match(mimeReader).Groups[1].Value.Replace("\"", "");

            if (_Remetente.StartsWith("<") && _Remetente.EndsWith(">"))
            {
                _Remetente = _Remetente.Replace("<", "").Replace(">", "");
            }

            // Anchored at a line start, so only a real Reply-To header matches.
            rgxMIMEDefaults = new Regex(@"^Reply-To: (.*?)\r\n", RegexOptions.IgnoreCase | RegexOptions.Multiline);
            _EnderecoResposta = rgxMIMEDefaults.Match(mimeReader).Groups[1].Value;

            string sTo;

            // This matches the first line starting with "To: " (so not Reply-To or In-Reply-To),
            // without IgnoreCase, and Singleline lets a folded list continue over CRLFs up to a
            // line not ending in "," or a space.
            rgxMIMEDefaults = new Regex(@"^To: (.*?[^, ])\r\n", RegexOptions.Singleline | RegexOptions.Multiline);
            sTo = rgxMIMEDefaults.Match(mimeReader).Groups[1].Value;
            // Folded lines are joined by dropping CRLFs and tabs; spaces from the folding remain.
            sTo = sTo.Replace("\r\n", string.Empty).Replace("\t", string.Empty).Replace("\"", string.Empty);

            _Destinatario = new List<string>();
            // Entries are not trimmed, so "a@x, b@y" gives "a@x" and " b@y"; with no To header,
            // the list holds one empty string.
            _Destinatario.AddRange(sTo.Split(new char[] { ',' }));

            for (int i = 0; i < _Destinatario.Count; i++)
            {
                if (_Destinatario[i].StartsWith("<") && _Destinatario[i].EndsWith(">"))
                {
                    _Destinatario[i] = _Destinatario[i].Replace("<", "").Replace(">", "");
                }
            }

            // X-Mailer header, the sending program's name.
            rgxMIMEDefaults = new Regex(@"\bX-Mailer: (.*)\r" + "\n", RegexOptions.IgnoreCase | RegexOptions.Multiline);
            _ClienteEmail = rgxMIMEDefaults.Match(mimeReader).Groups[1].Value;

            GroupCollection g = null;

            string data;

            // First form: optional weekday and comma, then "3 Jun 2008 11:05:30"; the time zone
            // after it is not captured, so the time is taken as written.
            rgxMIMEDefaults = new Regex(@"\bDate: ([A-Za-z]{3}, {1,})?(?<data>(?<dia>[0-9]+)\s(?<mes>[A-Za-z]+)\s(?<ano>[0-9]+)\s(?<hora>[0-9]+):(?<minuto>[0-9]+):(?<segundo>[0-9]+))", RegexOptions.IgnoreCase | RegexOptions.Multiline);
            if (rgxMIMEDefaults.IsMatch(mimeReader))
            {
                data = rgxMIMEDefaults.Match(mimeReader).Groups["data"].Value.Trim();
            }
            else
            {
                // Fallback for the form "Tue Jun 3 11:05:30 GMT 2008"; it is rebuilt as "3 Jun
                // 2008 11:05:30" for the shared parsing below. With neither form, data stays empty
                // and the date is not read.
                g = Regex.Match(mimeReader, @"\bDate: (?<data>[A-Za-z]{3} (?<mes>[A-Za-z]{3}) (?<dia>[0-9]{1,2}) (?<hora>[0-9]+):(?<minuto>[0-9]+):(?<segundo>[0-9]+) [A-Z]{3} (?<ano>[0-9]{2,4}))", RegexOptions.IgnoreCase | RegexOptions.Multiline).Groups;
                data = g["data"].Success ? g["dia"] + " " + g["mes"] + " " + g["ano"] + " " + g["hora"] + ":" + g["minuto"] + ":" + g["segundo"] : string.Empty;
            }

            if (!string.IsNullOrEmpty(data))
            {
                // Builds a format with one pattern letter for each character of each field, so "3
                // Jun 2008 11:05:30" gives "d MMM yyyy HH:mm:ss" and a full month name gives
                // "MMMM".
                Decoding.MatchTarget transformarFormato = delegate(Match m)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.Append(Regex.Replace(m.Groups["dia"].Value, "[0-9]", "d")).Append(" ");
                        sb.Append(Regex.Replace(m.Groups["mes"].Value, "[A-Za-z]", "M")).Append(" ");
                        sb.Append(Regex.Replace(m.Groups["ano"].Value, "[0-9]", "y")).Append(" ");
                        sb.Append(Regex.Replace(m.Groups["hora"].Value, "[0-9]", "H")).Append(":");
                        sb.Append(Regex.Replace(m.Groups["minuto"].Value, "[0-9]", "m")).Append(":");
                        sb.Append(Regex.Replace(m.Groups["segundo"].Value, "[0-9]", "s"));
                        return sb.ToString();
                    };

                // The "Date: " prefix lets the first-form regex match the rebuilt text even when
                // the fallback found the date; the whole match is replaced, so formato holds only
                // the format.
                string formato = rgxMIMEDefaults.Replace("Date: " + data, new MatchEvaluator(transformarFormato));

                // These seven English abbreviations are parsed with en-US, any other month text
                // with pt-BR; ParseExact throws FormatException when the text doesn't fit, which
                // ends Carregar.
                if (Regex.IsMatch(data, @"\bFEB\b|\bAPR\b|\bMAY\b|\bAUG\b|\bSEP\b|\bOCT\b|\bDEC\b", RegexOptions.IgnoreCase))
                    _Data = DateTime.ParseExact(data, formato, new CultureInfo("en-US"));
                else
                    _Data = DateTime.ParseExact(data, formato, new CultureInfo("pt-BR"));
            }

            // Only the first line of the subject is kept; a folded continuation is not included.
            rgxMIMEDefaults = new Regex(@"^Subject: (.*?)\r" + "\n", RegexOptions.IgnoreCase | RegexOptions.Multiline);
            _Assunto = rgxMIMEDefaults.Match(mimeReader).Groups[1].Value;

            // As with MIME-Version, the capture stops at the last word boundary on the line.
            rgxMIMEDefaults = new Regex(@"\bContent-Language: (.*)\b", RegexOptions.IgnoreCase | RegexOptions.Multiline);
            _Idioma = rgxMIMEDefaults.Match(mimeReader).Groups[1].Value;

            // Searched in the whole message, so the first Message-ID line anywhere is taken; angle
            // brackets around it are left out.
            rgxMIMEDefaults = new Regex(@"\bMessage-ID: \<?(.*?)\>?\r" + "\n", RegexOptions.IgnoreCase | RegexOptions.Multiline);
            _MensagemID = rgxMIMEDefaults.Match(mimeContent).Groups[1].Value;
        }
    }
}
