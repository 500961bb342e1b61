/*
 * Talks to a POP3 mail server over a TCP socket, optionally wrapped in TLS, using one connection
 * held in the fields. Connect must run first: it opens the socket, discards the server greeting
 * and logs in with USER and PASS. Every public query then goes through SendCommand, which writes
 * one command line and reads either a single status line or a multi-line reply ending in a lone
 * ".". When AutoReconnect is set, a failed write triggers one Disconnect and Connect before the
 * command is retried. Quit sends QUIT; Disconnect closes the socket and reader.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net.Sockets;
using System.IO;
using System.Text.RegularExpressions;

using System.Net.Mail;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace DrateVio.Virtual.Util
{
    public class Pop3Client
    {
        private string _pop3Server;
        private int _port;
        private bool _useSSL;
        private string _userName;
        private string _password;
        private bool _autoReconnect;

        /// <summary>
        /// Either the raw network stream or the SslStream wrapping it, depending on UseSSL at the
        /// time Connect ran.
        /// </summary>
        private Stream oStrm;
        private StreamReader oStrmRdr;
        /// <summary>
        /// Replaced with a new instance on every Disconnect, because a closed TcpClient cannot be
        /// connected again.
        /// </summary>
        TcpClient oTcpClient = new TcpClient();


        public string Pop3Server
        {
            set { _pop3Server = value; }
            get { return _pop3Server; }
        }
        public int Port
        {
            set { _port = value; }
            get { return _port; }
        }
        public bool UseSSL
        {
            set { _useSSL = value; }
            get { return _useSSL; }
        }
        public string UserName
        {
            set { _userName = value; }
            get { return _userName; }
        }
        public string Password
        {
            set { _password = value; }
            get { return _password; }
        }
        public bool AutoReconnect
        {
            set { _autoReconnect = value; }
            get { return _autoReconnect; }
        }

        public Pop3Client(string pPop3Server, int pPop3Port, bool pUseSSL, string pUserName, string pPassword)
        {
            this._pop3Server = pPop3Server;
            this._port = pPop3Port;
            this._useSSL = pUseSSL;
            this._userName = pUserName;
            this._password = pPassword;
        }

        public void Connect()
        {
            // Does nothing if the socket is already connected, so calling Connect twice keeps the
            // existing session.
            if (!oTcpClient.Connected)
            {
                oTcpClient.Connect(_pop3Server, _port);
                if (_useSSL)
                {
                    oStrm = new SslStream(oTcpClient.GetStream(), false);
                    ((SslStream)oStrm).AuthenticateAsClient(_pop3Server);
                }
                else
                {
                    oStrm = oTcpClient.GetStream();
                }

                oStrmRdr = new System.IO.StreamReader(oStrm, Encoding.UTF8);
                // Reads and drops the server greeting so the next ReadLine returns the reply to
                // USER.
                oStrmRdr.ReadLine();

                string sRetorno;
                // The reply to USER is overwritten unchecked; only the reply to PASS decides
                // whether login succeeded.
                SendCommand("USER " + _userName, out sRetorno);
                SendCommand("PASS " + _password, out sRetorno);
                if (!sRetorno.ToUpper().StartsWith("+OK"))
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine("Não foi possível fazer a autenticação no servidor de emails.");
                    sb.AppendLine("Servidor Pop3: " + _pop3Server);
                    sb.AppendLine("Porta: " + _port);
                    sb.AppendLine("Conta: " + _userName);
                    // Closes the half-open session before throwing, so a later Connect starts from
                    // a fresh TcpClient.
                    this.Disconnect();
                    throw new Exception(sb.ToString());
                }
            }
        }

        public void Reconnect()
        {
            this.Disconnect();
            this.Connect();
        }

        public void Disconnect()
        {
            oTcpClient.Close();
            oStrmRdr.Close();
            oTcpClient = new TcpClient();
        }

        private void SendCommand(String pComando, out String pRetorno)
        {
            SendCommand(pComando, out pRetorno, false);
        }

        /// <summary>
        /// pRetMultiLIne selects how the reply is read: false returns the single status line as it
        /// is; true checks the status and collects the following lines.
        /// </summary>
        private void SendCommand(String pComando, out String pRetorno, bool pRetMultiLIne)
        {
            pRetorno = null;
            bool reconectou = false;

            while (true)
            {
                try
                {
                    byte[] oBytes = System.Text.Encoding.ASCII.GetBytes((pComando + "\r\n").ToCharArray());
                    oStrm.Write(oBytes, 0, oBytes.Length);
                    oStrm.Flush();
                }
                catch (Exception ex)
                {
                    // Only socket or IO errors on the write are retried, and only once per call;
                    // the reconectou flag stops a second reconnect, and any other failure is
                    // rethrown.
                    if ((ex is System.Net.Sockets.SocketException || ex is IOException) && this.AutoReconnect && !reconectou)
                    {
                        reconectou = true;
                        this.Reconnect();
                        continue;
                    }
                    throw;
                }
                break;
            }

            // Read errors are not retried; only the write above is protected by the reconnect
            // loop.
            pRetorno = oStrmRdr.ReadLine();
            if (!pRetMultiLIne)
            {
                return;
            }
            // A status line starting with "+" means success; anything else, such as "-ERR",
            // becomes the exception message.
            if (pRetorno.Length > 0 && pRetorno[0] == '+')
            {
                pRetorno = oStrmRdr.ReadLine();
            }
            else
            {
                throw new Exception(pRetorno);
            }

            StringBuilder oSbuf = new StringBuilder();

            while (true)
            {
                oSbuf.Append(pRetorno + "\r\n");

                // The lone "." line is appended before the loop stops, so the returned text ends
                // with ".\r\n"; the status line itself is not included.
                if (pRetorno.Length > 0 && pRetorno[0] == '.' && pRetorno == ".")
                {
                    break;
                }
                pRetorno = oStrmRdr.ReadLine();
            }
            pRetorno = oSbuf.ToString();
        }

        public int GetMailBoxSize()
        {
            String sRetorno;
            SendCommand("STAT", out sRetorno);
            // STAT replies "+OK count size", so for "+OK 3 1200" index 2 yields 1200 octets.
            return int.Parse(sRetorno.Split(' ')[2]);
        }

        public int GetNumberOfEmails()
        {
            String sRetorno;
            SendCommand("STAT", out sRetorno);
            // For the same "+OK 3 1200" reply, index 1 yields 3 messages.
            return int.Parse(sRetorno.Split(' ')[1]);
        }

        public String GetMIMEReader(int pMessageNumber)
        {
            String sRetorno;
            try
            {
                // TOP with zero body lines asks for the headers only.
                SendCommand("TOP " + pMessageNumber + " " + 0, out sRetorno, true);
            }
            catch (Exception)
            {
                // Any failure of TOP falls back to fetching the whole message and keeping the text
                // before the first blank line, which separates headers from body.
                sRetorno = GetMIMEContent(pMessageNumber);
                Regex oRegex = new Regex("(.*?)\r\n\r\n", RegexOptions.Singleline);
                sRetorno = oRegex.Match(sRetorno).Groups[1].Value;
            }
            return sRetorno;
        }

        public String GetMIMEContent(int pMessageNumber)
        {
            string sRetorno;
            SendCommand("RETR " + pMessageNumber, out sRetorno, true);
            return sRetorno;
        }

        public List<int> GetListOfMessages()
        {
            List<int> oReturn = new List<int>();

            String sRetorno = null;
            SendCommand("LIST", out sRetorno, true);
            foreach (String s in sRetorno.Split(new string[] { "\r\n" }, StringSplitOptions.None))
            {
                // Keeps only lines whose first space-separated token contains a digit, so "2 540"
                // gives 2 while the closing "." line is skipped.
                if (Regex.IsMatch(s.Split(' ')[0], "[0-9]"))
                {
                    oReturn.Add(int.Parse(s.Split(' ')[0]));
                }
            }
            return oReturn;
        }

        public String GetMessageID(int pMessageNumber)
        {
            String oMailMessage = GetMIMEReader(pMessageNumber);
            // The group captures the text after "Message-ID: " and an optional "<", up to the next
            // angle bracket; "Message-ID: <abc@host>" yields "abc@host", and no match gives an
            // empty string.
            Regex oRegex = new Regex("\\b[Mm]essage-I[Dd]: \\<?([^<>]{1,})", RegexOptions.IgnoreCase | RegexOptions.Multiline);
            Match oMatch = oRegex.Match(oMailMessage);
            return oMatch.Groups[1].Value;

        }

        public void DeleteMessage(int pMessageNumber)
        {
            String sRetorno;
            // The server's reply is read but not checked, so a rejected DELE raises no error here.
            SendCommand("DELE " + pMessageNumber, out sRetorno);
        }

        public void Quit()
        {
            String sRetorno;
            SendCommand("QUIT", out sRetorno);
        }
    }
}
