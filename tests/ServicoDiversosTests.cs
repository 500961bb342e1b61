/*
 * Runs operations of the service on the running host and checks what they leave behind: rows in
 * the database, a message on a local SMTP peer and text in the day's log file. Each test works
 * under its own grupo, 9201 to 9204, and the seeding code deletes that grupo's rows before
 * inserting, so a rerun starts from the same data. BancoDiversos.Valor reads single values back,
 * through Banco.Conexao, from the database the service writes to.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml;
using Devart.Data.PostgreSql;
using DrateVio.Virtual.Util;
using Xunit;

namespace DrateVio.Virtual.Tests
{
    /// <summary>
    /// Invoice copy e-mail and log files of the back end's service on the running host, through the
    /// local proxy.
    /// </summary>
    public class ServicoFaturaLogTests
    {
        [Fact]
        public void CopiaEletronicaFaturaEnviaOsLinksQueLevamAFatura()
        {
            const int g = 9201;
            // Fatura stores the peer's port as the unit's SMTP port, so the service delivers its
            // message to this peer; the peer is disposed when the using block ends.
            using (var peer = new PeerSmtp())
            {
                Fatura(g, 77, peer.Porta);
                var ws = new local.DrateVioVirtual { Url = Banco.UrlServico };

                local.Retorno retorno = ws.CopiaEletronicaFatura(g, 1, 1, 1, 5);

                Assert.True(retorno.CodigoRetorno, retorno.DescricaoRetorno);
                string corpo = PeerSmtp.Corpo(peer.Mensagem());
                Assert.Contains("RCPT TO:<financeiro@cliente.com.br>", peer.Comandos);
                // The due date in the body is in the dd/MM/yyyy form the service gives
                // DtVencimento.
                Assert.Contains("Fatura 77, vencimento 10/07/2030.", corpo);
                Banco.Configura();
                var krypto = new Krypto();
                foreach (string pagina in new[] { "CopiaFatura.aspx", "CopiaCte.aspx" })
                {
                    // Captures the q value after each page name up to the next double quote, which
                    // is the link's attribute value, still URL-encoded and encrypted.
                    string q = Regex.Match(corpo, Regex.Escape(pagina) + @"\?q=([^""]+)").Groups[1].Value;
                    // Undoes the service's steps in reverse order, URL decoding and then
                    // decrypting, and resolves the plain text through BLL.Fatura in this test
                    // process; the invoice link and the CT-e link must both lead back to invoice
                    // 77 of the seeded key.
                    Types.Fatura fatura = new BLL.Fatura().SelectbyQueryString(krypto.TextDecrypt(HttpUtility.UrlDecode(q)));
                    Assert.Equal(new[] { g, 1, 1, 1, 5, 77 }, new[] { fatura.Grupo, fatura.Empresa, fatura.Filial, fatura.Unidade, fatura.Sequencia, fatura.Numero });
                }
                // The logged e-mail text is the body read back after sending, so it contains the
                // invoice link too.
                Assert.Contains("CopiaFatura.aspx?q=", (string)BancoDiversos.Valor("SELECT texto FROM logemailenviado WHERE grupo = @p0 AND emailsdestinatarios = 'financeiro@cliente.com.br'", g));
            }
        }

        [Fact]
        public void FalhaDeOperacaoFicaNoLogDoDiaQueOServicoListaELe()
        {
            // Seeds company 9204 with one key; the call below sends a different key, so the key
            // check fails.
            Banco.Empresa(9204, "CHAVE-CERTA", 6);
            var ws = new local.DrateVioVirtual { Url = Banco.UrlServico };
            // Follows the same yyyyMMdd.log pattern that the service's constructor uses for its
            // log file name.
            string arquivo = string.Format("{0:yyyyMMdd}.log", DateTime.Now);
            // Keeps the log content from before the call, because the day's file may already hold
            // entries from earlier runs or other tests; if the file is not listed yet this is
            // empty.
            string antes = ws.ListarArquivosLog(0, DateTime.Today).Contains(arquivo) ? ws.RetornaConteudoLog(arquivo) : "";

            Assert.False(ws.EnviarDocumentoEletronico("CHAVE-ERRADA", 6, 9204, 1, 1, 1, 1, 1).CodigoRetorno);

            Assert.Contains(arquivo, ws.ListarArquivosLog(0, DateTime.Today));
            // Only the text appended after the remembered length is searched, so an older entry
            // with the same message cannot make the test pass.
            Assert.Contains("Chave de acesso inválida", ws.RetornaConteudoLog(arquivo).Substring(antes.Length));
        }

        /// <summary>
        /// Invoice (grupo g, empresa/filial/unidade 1, sequencia 5) of a client with one e-mail
        /// contact, in a unit whose SMTP server is 127.0.0.1:porta.
        /// </summary>
        static void Fatura(int g, int numero, int porta)
        {
            // Clears, for grupo g, every table this helper inserts into, so repeated runs do not
            // collide on keys.
            foreach (string tabela in new[] { "fatura", "unidade", "unidade_parametro", "logemailenviado", "cadastro_vinculo_contato",
                                              "cadastro_vinculo_contato_tipocontato", "cadastro_vinculo_contato_tipocontato_categoria" })
                Banco.Executar("DELETE FROM " + tabela + " WHERE grupo = @p0", g);
            // The unit's SMTP host is the loopback address with the peer's port, which is where
            // CopiaEletronicaFatura sends.
            Banco.Executar("INSERT INTO unidade (grupo, empresa, filial, codigo, descricao, email, nomecontaemail, senhacontaemail, servidorsmtp, " +
                           "servidorsmtpporta, servidorpop3, servidorpop3porta, autenticacaosmtp, autenticacaossl) " +
                           "VALUES (@p0, 1, 1, 1, 'TRANSPORTES TESTE', 'faturamento@transportes.com.br', 'conta', 'senha', '127.0.0.1', @p1, '', 0, 1, 2)", g, porta);
            Banco.Executar("INSERT INTO unidade_parametro (grupo, empresa, filial, unidade, tipodocumento, emitirdocumentoeletronico, orientacaoformulariodocumentoeletronico, " +
                           "contingenciadocumentoeletronico, enviarxmlaposautorizacao, diferenciadornumeropadrao, nomeformulariofaturaduplicata) " +
                           "VALUES (@p0, 1, 1, 1, 7, 2, 1, 2, 2, 1, 'Fatura.rpt')", g);
            // The cliente, tipocontato 3 and tipocontatocategoria 2 match the contact rows below,
            // which is how the service's contact lookup finds the seeded e-mail as the only
            // recipient.
            Banco.Executar("INSERT INTO fatura (grupo, empresa, filial, unidade, sequencia, numero, dtvencimento, tipopagamento, cliente, tipocontato, tipocontatocategoria) " +
                           "VALUES (@p0, 1, 1, 1, 5, @p1, '2030-07-10', 2, '99888777000166', 3, 2)", g, numero);
            Banco.Executar("INSERT INTO cadastro_vinculo_contato (grupo, empresa, cnpjcpfcodigo, vinculo, nome, email, enviaremail) " +
                           "VALUES (@p0, 1, '99888777000166', 1, 'FINANCEIRO', 'financeiro@cliente.com.br', 1)", g);
            Banco.Executar("INSERT INTO cadastro_vinculo_contato_tipocontato (grupo, empresa, cnpjcpfcodigo, vinculo, nome, tipocontato, responsavel) " +
                           "VALUES (@p0, 1, '99888777000166', 1, 'FINANCEIRO', 3, 1)", g);
            Banco.Executar("INSERT INTO cadastro_vinculo_contato_tipocontato_categoria (grupo, empresa, cnpjcpfcodigo, vinculo, nome, tipocontato, tipocontatocategoria) " +
                           "VALUES (@p0, 1, '99888777000166', 1, 'FINANCEIRO', 3, 2)", g);
        }
    }

    /// <summary>
    /// Certificates and the SIM Consultas NF-e lookup of the back end's service on the running host,
    /// through the ExportXML proxy.
    /// </summary>
    public class ServicoCertificadoSimTests
    {
        [Fact]
        public void CertificadoInstaladoEListadoEGravadoNaEmpresaESerialDesconhecidoERecusado()
        {
            const int g = 9202;
            // The configuration row starts with no certificate serial, so the NULL checked after
            // the rejected update is the seeded state left untouched.
            Banco.Executar("DELETE FROM empresa_configuracao WHERE grupo = @p0", g);
            Banco.Executar("INSERT INTO empresa_configuracao (grupo, empresa, inutilizardocumentoeletronicoaposrejeicao, consultarstatusservicodocumentoeletronico, portaservidorproxy) VALUES (@p0, 1, 2, 1, 0)", g);
            string serial = Banco.Serial;
            var ws = new global::ExportXML.DrateVioVirtual.DrateVioVirtual { Url = Banco.UrlServico };

            // Single throws unless exactly one listed certificate has the serial configured for
            // the tests.
            global::ExportXML.DrateVioVirtual.CertificadoDigital certificado = ws.Certificados().Single(c => c.SerialNumber == serial);
            Assert.Contains("TRANSPORTES TESTE:11222333000181", certificado.Subject);

            Assert.False(ws.CertificadoDigitalAtualiza(g, 1, "00DESCONHECIDO"));
            Assert.Equal(DBNull.Value, BancoDiversos.Valor("SELECT numeroserialcertificadodigital FROM empresa_configuracao WHERE grupo = @p0", g));

            Assert.True(ws.CertificadoDigitalAtualiza(g, 1, serial));
            Assert.Equal(serial, BancoDiversos.Valor("SELECT numeroserialcertificadodigital FROM empresa_configuracao WHERE grupo = @p0", g));
            // The stored validity is the certificate's ValidTo reduced to its date.
            Assert.Equal(certificado.ValidTo.Date, BancoDiversos.Valor("SELECT validadecertificadodigitala1 FROM empresa_configuracao WHERE grupo = @p0", g));
        }

        [Fact]
        public void ConsultaSimNFeDevolveONFeProcEOResumoDaChave()
        {
            const string chave = "35240611222333000181550010000001231000001234";
            Banco.Empresa(9203, "CHAVE-SIM", 12);
            var ws = new global::ExportXML.DrateVioVirtual.DrateVioVirtual { Url = Banco.UrlServico };

            XmlNode completa = ws.ConsultaSimNFeCompleta("", chave);
            string resumida = ws.ConsultaSimNFeResumida("", chave);

            // local-name() matches infNFe whatever its namespace; its Id attribute is the key
            // prefixed with NFe.
            Assert.Equal("NFe" + chave, completa.SelectSingleNode("//*[local-name()='infNFe']/@Id").Value);
            Assert.Contains("<chNFe>" + chave + "</chNFe>", resumida);
            // A three-digit key gives null from the summary lookup, and no exception reaches the
            // client.
            Assert.Null(ws.ConsultaSimNFeResumida("", "123"));
        }
    }

    static class BancoDiversos
    {
        /// <summary>The first column of the first row of a parameterised query (@p0, @p1 …).</summary>
        public static object Valor(string sql, params object[] valores)
        {
            // Opens a new connection on each call and closes it in the finally block, even when
            // the query throws.
            var conexao = new PgSqlConnection(Banco.Conexao);
            conexao.Open();
            try
            {
                using (var cmd = new PgSqlCommand(sql, conexao))
                {
                    for (int i = 0; i < valores.Length; i++)
                        cmd.Parameters.AddWithValue("@p" + i, valores[i] ?? DBNull.Value);
                    // ExecuteScalar gives null when no row matches and DBNull.Value when the
                    // column is NULL, and the certificate test relies on the second case.
                    return cmd.ExecuteScalar();
                }
            }
            finally
            {
                conexao.Close();
            }
        }
    }
}
