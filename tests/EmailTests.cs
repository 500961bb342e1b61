/*
 * Tests the POP3 client, the MIME parser and the DACTE e-mail sender against two fake servers
 * running inside the test process. Each fake listens on a loopback port the operating system
 * chooses, serves exactly one connection on a background task, and stops listening when disposed.
 * The POP3 test reads the single message, checks the header fallback when TOP is refused, parses a
 * second message built in memory, and checks that a wrong password is rejected. The SMTP test
 * sends the link e-mail through STARTTLS. It then inspects the commands the peer recorded and the
 * body it captured.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using DrateVio.Virtual.Util;
using Xunit;

namespace DrateVio.Virtual.Tests
{
    /// <summary>
    /// The e-mail library code nothing in the program starts: reading a POP3 mailbox and its MIME
    /// parts, and the DACTE link e-mail, each against a small peer inside the test.
    /// </summary>
    public class EmailTests
    {
        /// <summary>
        /// This is the attachment payload. The test base64-encodes it into the message and expects
        /// the exact same text back after decoding.
        /// </summary>
        const string Xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?><nfeProc versao=\"4.00\"><NFe><infNFe Id=\"NFe35240611222333000181550010000001231000001234\"/></NFe></nfeProc>";

        [Fact]
        public void Pop3ClientLeMensagemEMIMEContentSeparaOAnexoXml()
        {
            // Each header and body line ends in CRLF. The part delimiters are "--" plus the
            // boundary, and "--limite123--" closes the message. InsertLineBreaks wraps the base64
            // text at 76 characters per line, so the decoder has to join the lines.
            string mensagem =
                "From: \"Fornecedor\" <nfe@fornecedor.com.br>\r\n" +
                "To: xml@transportes.com.br\r\n" +
                "Subject: NF-e 123\r\n" +
                "Date: Mon, 3 Jun 2024 11:05:30 -0300\r\n" +
                "Message-ID: <nfe123@fornecedor.com.br>\r\n" +
                "MIME-Version: 1.0\r\n" +
                "Content-Type: multipart/mixed; boundary=\"limite123\"; charset=\"utf-8\"\r\n" +
                "\r\n" +
                "--limite123\r\n" +
                "Content-Type: text/plain; charset=utf-8\r\n" +
                "Content-Transfer-Encoding: 8bit\r\n" +
                "\r\n" +
                "Segue o XML da NF-e emitida em São Paulo.\r\n" +
                "--limite123\r\n" +
                "Content-Type: application/xml; name=\"nfe123.xml\"\r\n" +
                "Content-Transfer-Encoding: base64\r\n" +
                "Content-Disposition: attachment; filename=\"nfe123.xml\"\r\n" +
                "\r\n" +
                Convert.ToBase64String(Encoding.UTF8.GetBytes(Xml), Base64FormattingOptions.InsertLineBreaks) + "\r\n" +
                "--limite123--\r\n";
            // Decoding.Base64ToString writes through %temp%\DratevioXml, which Windows provides.
            string temp = Path.GetTempPath().TrimEnd('/');
            // The variable is set on the whole process, so the library's %temp% lookup resolves
            // even where the OS does not define it. The trailing '/' is trimmed first.
            Environment.SetEnvironmentVariable("temp", temp);
            Directory.CreateDirectory(Path.Combine(temp, "DratevioXml"));

            // Disposing the peer stops its listener once the block ends.
            using (var peer = new PeerPop3("caixa", "senha", mensagem))
            {
                var pop3 = new Pop3Client("127.0.0.1", peer.Porta, false, "caixa", "senha");
                pop3.Connect();
                List<int> mensagens = pop3.GetListOfMessages();
                // Single() also asserts that the listing holds exactly one message before its
                // content is fetched.
                var mime = new MIMEHelper.MIMEContent(pop3.GetMIMEContent(mensagens.Single()));
                // The peer refuses TOP, as a server may; the headers then come from the whole message.
                Task<string> cabecalho = Task.Run(() => pop3.GetMIMEReader(mensagens.Single()));
                // The header read runs on a task with a 10-second wait. If the client hangs
                // waiting for the TOP reply, the test fails instead of blocking.
                Assert.True(cabecalho.Wait(10000), "GetMIMEReader ainda espera o fim da resposta ao TOP");
                // The expected headers are everything before the first blank line, with no
                // trailing CRLF.
                Assert.Equal(mensagem.Substring(0, mensagem.IndexOf("\r\n\r\n")), cabecalho.Result);
                // QUIT makes the peer end its loop and close the connection.
                pop3.Quit();

                Assert.Equal("NF-e 123", mime.Assunto);
                Assert.Equal("xml@transportes.com.br", mime.Destinatario.Single());
                Assert.Equal("nfe123@fornecedor.com.br", mime.MensagemID);
                // The closing delimiter ends the attachment and starts no part of its own.
                Assert.Equal(2, mime.MIMEParts.Count);
                Assert.Contains("São Paulo", mime.MIMEParts[0].Content);
                MIMEHelper.MIMEPart anexo = mime.MIMEParts.Single(p => p.Filename == "nfe123.xml");
                Assert.Equal("attachment", anexo.Content_Disposition);
                // Decodes the part using its own transfer encoding, here base64, and must return
                // the original XML exactly.
                Assert.Equal(Xml, MIMEHelper.Decoding.AnyToString(anexo.Content, anexo.Content_Transfer_Encoding));
            }

            // A reply: no date, no parts, encoded words in two charsets, reply headers before To.
            var resposta = new MIMEHelper.MIMEContent(
                "From: =?ISO-8859-1?B?" + Convert.ToBase64String(Encoding.GetEncoding("ISO-8859-1").GetBytes("João")) + "?= <joao@cliente.com.br>\r\n" +
                "In-Reply-To: <nfe123@fornecedor.com.br>\r\n" +
                "Reply-To: joao@cliente.com.br\r\n" +
                "To: xml@transportes.com.br\r\n" +
                "Subject: =?UTF-8?Q?Re:_NF-e_123_emiss=C3=A3o?=\r\n" +
                "Content-Type: text/plain; charset=utf-8\r\n" +
                "\r\n" +
                "Recebido.\r\n");
            Assert.Equal("João <joao@cliente.com.br>", resposta.Remetente);
            Assert.Equal("joao@cliente.com.br", resposta.EnderecoResposta);
            Assert.Equal("xml@transportes.com.br", resposta.Destinatario.Single());
            Assert.Equal("Re: NF-e 123 emissão", resposta.Assunto);
            Assert.Empty(resposta.MIMEParts);

            using (var peer = new PeerPop3("caixa", "senha", mensagem))
            {
                var errada = new Pop3Client("127.0.0.1", peer.Porta, false, "caixa", "errada");
                // Assert.Throws requires the exception type to be exactly Exception, not a
                // subclass. The peer answers "-ERR senha inválida", so the word checked here comes
                // from the client's own message.
                Assert.Contains("autenticação", Assert.Throws<Exception>(() => errada.Connect()).Message);
            }
        }

        [Fact]
        public void EnviarDACTEEntregaOLinkAoServidorSmtpInformado()
        {
            using (var peer = new PeerSmtp())
            {
                // The peer's certificate is the self-signed test one.
                ServicePointManager.ServerCertificateValidationCallback = (o, c, ch, e) => true;
                try
                {
                    new Email("Transportes Teste", "cte@transportes.com.br", "Cliente Teste", "cliente@exemplo.com.br", "DACTE 123",
                              "http://127.0.0.1/CopiaCte.aspx?q=abc", "usuario", "senha", "127.0.0.1", peer.Porta).EnviarDACTE();
                }
                finally
                {
                    ServicePointManager.ServerCertificateValidationCallback = null;
                }

                // Mensagem blocks until the peer's task ends, which happens after QUIT. Only then
                // is Comandos complete and read from this thread.
                string mensagem = peer.Mensagem();
                // Comandos holds whole lines, so these checks match the exact command text,
                // including the RCPT TO address form.
                Assert.Contains("STARTTLS", peer.Comandos);
                Assert.Contains("RCPT TO:<cliente@exemplo.com.br>", peer.Comandos);
                // The expected body separates its lines with LF and tab characters. Corpo decodes
                // the body before it is searched.
                Assert.Contains("Prezado Cliente Teste,\n\tClique no link para obter acesso a DACTE\n\thttp://127.0.0.1/CopiaCte.aspx?q=abc", PeerSmtp.Corpo(mensagem));
            }
        }
    }

    /// <summary>A fake SMTP peer on a free local port that accepts one message, offering STARTTLS.</summary>
    sealed class PeerSmtp : IDisposable
    {
        /// <summary>
        /// Port 0 lets the OS pick a free port, which Porta reads back after Start.
        /// </summary>
        readonly TcpListener escuta = new TcpListener(IPAddress.Loopback, 0);
        /// <summary>
        /// The task's result is the DATA text received, or an empty string if the client quit
        /// without sending one.
        /// </summary>
        readonly Task<string> recebida;
        /// <summary>
        /// Every command line is recorded, before and after TLS. The DATA content lines are read by
        /// the inner loop and are not added.
        /// </summary>
        public readonly List<string> Comandos = new List<string>();

        public PeerSmtp()
        {
            escuta.Start();
            recebida = Task.Run(() => Receber());
        }

        public int Porta { get { return ((IPEndPoint)escuta.LocalEndpoint).Port; } }

        string Receber()
        {
            using (TcpClient cliente = escuta.AcceptTcpClient())
            {
                var leitor = new StreamReader(cliente.GetStream(), Encoding.ASCII);
                var escritor = new StreamWriter(cliente.GetStream(), Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                var dados = new StringBuilder();
                escritor.WriteLine("220 peer ESMTP");
                string linha;
                while ((linha = leitor.ReadLine()) != null)
                {
                    Comandos.Add(linha);
                    // The reply is multi-line: "250-" continues it and "250 " ends it. Only
                    // STARTTLS is advertised. A HELO falls through to the plain "250 ok".
                    if (linha.StartsWith("EHLO", StringComparison.OrdinalIgnoreCase))
                        escritor.Write("250-peer\r\n250 STARTTLS\r\n");
                    else if (linha.StartsWith("STARTTLS", StringComparison.OrdinalIgnoreCase))
                    {
                        escritor.WriteLine("220 pronto");
                        // After the 220 reply, the same socket is wrapped in TLS. The reader and
                        // writer are then replaced, so every later command and reply goes through
                        // the encrypted stream.
                        var tls = new SslStream(cliente.GetStream());
                        var loja = new X509Store(StoreName.TrustedPeople, StoreLocation.LocalMachine);
                        loja.Open(OpenFlags.ReadOnly);
                        // The first certificate in the local machine's TrustedPeople store with
                        // that subject name is used. Passing false to Find also includes
                        // certificates that are not valid. Indexing [0] throws if no match is
                        // installed.
                        tls.AuthenticateAsServer(loja.Certificates.Find(X509FindType.FindBySubjectName, "TRANSPORTES TESTE:11222333000181", false)[0]);
                        leitor = new StreamReader(tls, Encoding.ASCII);
                        escritor = new StreamWriter(tls, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                    }
                    else if (linha.StartsWith("DATA", StringComparison.OrdinalIgnoreCase))
                    {
                        escritor.WriteLine("354 termine com .");
                        // Reads until a lone "." and undoes dot-stuffing; for example, "..abc" is
                        // stored as ".abc". Each line is rejoined with CRLF.
                        while ((linha = leitor.ReadLine()) != ".")
                            dados.Append(linha.StartsWith("..") ? linha.Substring(1) : linha).Append("\r\n");
                        escritor.WriteLine("250 aceita");
                    }
                    else if (linha.StartsWith("QUIT", StringComparison.OrdinalIgnoreCase))
                    {
                        // QUIT is answered with 221 and ends the loop, so the task returns the
                        // data.
                        escritor.WriteLine("221 fim");
                        break;
                    }
                    else
                        escritor.WriteLine("250 ok");
                }
                return dados.ToString();
            }
        }

        /// <summary>The message as received (headers and encoded body).</summary>
        public string Mensagem()
        {
            // Waits up to 60 seconds for the session to finish, and fails with a message if it
            // does not.
            Assert.True(recebida.Wait(60000), "nenhuma mensagem chegou ao servidor SMTP");
            return recebida.Result;
        }

        /// <summary>The body of a single-part message, decoded (base64 or quoted-printable).</summary>
        public static string Corpo(string mensagem)
        {
            // Takes the first Content-Transfer-Encoding header, skips any header lines after it up
            // to the blank line, and captures everything else as the body.
            Match m = Regex.Match(mensagem, @"Content-Transfer-Encoding: (?<cod>\S+)\r\n(?:[^\r\n]+\r\n)*\r\n(?<corpo>[\s\S]*)");
            string corpo = m.Groups["corpo"].Value;
            if (m.Groups["cod"].Value.Equals("base64", StringComparison.OrdinalIgnoreCase))
                return Encoding.UTF8.GetString(Convert.FromBase64String(corpo));
            // This is the quoted-printable path. Soft breaks "=\r\n" are removed first, so that a
            // hex pair split across two lines joins up again.
            corpo = corpo.Replace("=\r\n", "");
            var bytes = new List<byte>();
            for (int i = 0; i < corpo.Length; i++)
                if (corpo[i] == '=' && i + 2 < corpo.Length)
                {
                    // Each "=XY" becomes one byte; for example, "=C3=A3" yields C3 A3, which UTF-8
                    // decodes as "ã". An '=' within the last two characters is kept as is.
                    bytes.Add(Convert.ToByte(corpo.Substring(i + 1, 2), 16));
                    i += 2;
                }
                else
                    bytes.Add((byte)corpo[i]);
            return Encoding.UTF8.GetString(bytes.ToArray());
        }

        public void Dispose()
        {
            escuta.Stop();
        }
    }

    /// <summary>A fake POP3 peer on a free local port holding one message for one account.</summary>
    sealed class PeerPop3 : IDisposable
    {
        readonly TcpListener escuta = new TcpListener(IPAddress.Loopback, 0);

        public PeerPop3(string usuario, string senha, string mensagem)
        {
            escuta.Start();
            // The session runs on a background task that nothing awaits. It handles exactly one
            // connection.
            Task.Run(() => Atender(usuario, senha, mensagem));
        }

        public int Porta { get { return ((IPEndPoint)escuta.LocalEndpoint).Port; } }

        void Atender(string usuario, string senha, string mensagem)
        {
            using (TcpClient cliente = escuta.AcceptTcpClient())
            {
                var leitor = new StreamReader(cliente.GetStream(), Encoding.ASCII);
                // Replies go out as UTF-8 without a byte-order mark, while commands are read as
                // ASCII.
                var escritor = new StreamWriter(cliente.GetStream(), new UTF8Encoding(false)) { NewLine = "\r\n", AutoFlush = true };
                escritor.WriteLine("+OK POP3 pronto");
                string linha;
                while ((linha = leitor.ReadLine()) != null)
                {
                    // The command word is upper-cased, but USER and PASS compare the whole
                    // original line.
                    string comando = linha.Split(' ')[0].ToUpperInvariant();
                    if (comando == "PASS")
                        escritor.WriteLine(linha == "PASS " + senha ? "+OK autenticado" : "-ERR senha inválida");
                    else if (comando == "USER")
                        escritor.WriteLine(linha == "USER " + usuario ? "+OK" : "-ERR");
                    else if (comando == "STAT")
                        escritor.WriteLine("+OK 1 " + mensagem.Length);
                    else if (comando == "LIST")
                        escritor.Write("+OK 1 mensagem\r\n1 " + mensagem.Length + "\r\n.\r\n");
                    else if (comando == "RETR")
                        escritor.Write("+OK " + mensagem.Length + " octetos\r\n" + Regex.Replace(mensagem, "^\\.", "..", RegexOptions.Multiline) + ".\r\n");
                    else if (comando == "TOP")
                        escritor.WriteLine("-ERR TOP nao suportado");
                    else if (comando == "QUIT")
                    {
                        escritor.WriteLine("+OK até logo");
                        break;
                    }
                    else
                        escritor.WriteLine("+OK");
                }
            }
        }

        public void Dispose()
        {
            escuta.Stop();
        }
    }
}
