/*
 * Drives the copy pages of the running site over HTTP and checks the PDFs they return. Each test
 * seeds rows for its own grupo (through Banco.Executar or Inserir) and writes a template into
 * web/Formularios. It then deletes any earlier Temp file of the name it expects and GETs the page
 * with q set to the encrypted text. A 302 reply is followed to Temp/<name>. Each PDF page's
 * content stream is read as text, so a test can see which form, file name and parameters were
 * used. Tests run one at a time, per the assembly attribute in Banco.cs.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Devart.Data.PostgreSql;
using DrateVio.Virtual.Util;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Xunit;

namespace DrateVio.Virtual.Tests
{
    /// <summary>
    /// The copy pages of the web site on the running host (GET with q = Krypto.TextEncrypt of the
    /// text the page decodes), with their PDFs rendered by the WebRPT and NFS-e stand-ins.
    /// </summary>
    static class PaginasCopia
    {
        static readonly Uri Raiz = new Uri(new Uri(Banco.UrlServico), "/");

        /// <summary>The site folder the host serves (web/), found upwards from the tests.</summary>
        public static readonly string Site = Pasta();

        /// <summary>
        /// Runs once, from the static initializer of Site; if no ancestor holds
        /// web/CopiaFatura.aspx, the first use of PaginasCopia fails with a
        /// TypeInitializationException around this DirectoryNotFoundException.
        /// </summary>
        static string Pasta()
        {
            for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
                if (File.Exists(Path.Combine(dir.FullName, "web", "CopiaFatura.aspx")))
                    return Path.Combine(dir.FullName, "web");
            throw new DirectoryNotFoundException("web/");
        }

        /// <summary>A template file under DrateVioCaminhoSistema (web/Formularios); the stand-in takes any bytes.</summary>
        public static void Formulario(string nome)
        {
            // Overwrites any file of that name; the Formularios folder must already exist. Tests
            // find the name again in the rendered page after "rio: ".
            File.WriteAllText(Path.Combine(Site, "Formularios", nome), "rpt de teste " + nome);
        }

        public static string Q(string texto)
        {
            // Pagina encrypts the text again, so tests that build the expected Temp name from Q
            // assume the same text always yields the same q.
            return new Krypto().TextEncrypt(texto);
        }

        public static HttpWebResponse Get(string caminho)
        {
            var req = (HttpWebRequest)WebRequest.Create(new Uri(Raiz, caminho));
            // Keeps the 302 and its Location header for Redirecionado instead of following them.
            req.AllowAutoRedirect = false;
            try
            {
                return (HttpWebResponse)req.GetResponse();
            }
            catch (WebException e) when (e.Response != null)
            {
                // HTTP error statuses come back as responses, so Corpo can report the code and
                // page text; failures with no response, such as a refused connection, still throw.
                return (HttpWebResponse)e.Response;
            }
        }

        public static HttpWebResponse Pagina(string pagina, string texto)
        {
            // Escapes characters in the encrypted text that would otherwise change meaning in a
            // query string.
            return Get(pagina + "?q=" + Uri.EscapeDataString(Q(texto)));
        }

        /// <summary>Reads the body; when the status is not the expected one, fails with the page's text.</summary>
        static byte[] Corpo(HttpWebResponse resposta, HttpStatusCode esperado)
        {
            byte[] corpo;
            // Disposing the response here means callers must read headers such as Location before
            // calling Corpo.
            using (resposta)
            using (var ms = new MemoryStream())
            {
                resposta.GetResponseStream().CopyTo(ms);
                corpo = ms.ToArray();
            }
            string html = Encoding.UTF8.GetString(corpo);
            // Starts at "<body" (or at 0 when it is missing, as IndexOf gives -1), turns every tag
            // and whitespace run into one space and decodes entities. The result is only used as
            // the failure message.
            string texto = WebUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Replace(html.Substring(Math.Max(html.IndexOf("<body", StringComparison.OrdinalIgnoreCase), 0)), "<[^>]*>|\\s+", " "));
            // Caps the message at 3000 characters so an error page's text stays readable.
            Assert.True(resposta.StatusCode == esperado, (int)resposta.StatusCode + ": " + texto.Substring(0, Math.Min(texto.Length, 3000)));
            return corpo;
        }

        /// <summary>The body, which must be a PDF.</summary>
        public static byte[] Pdf(HttpWebResponse resposta)
        {
            byte[] corpo = Corpo(resposta, HttpStatusCode.OK);
            // A body shorter than four bytes cannot start with "%PDF" and fails here.
            Assert.StartsWith("%PDF", Encoding.ASCII.GetString(corpo, 0, Math.Min(corpo.Length, 4)));
            return corpo;
        }

        /// <summary>GETs the redirect target, which must be Temp/&lt;nome&gt;, and returns its PDF.</summary>
        public static byte[] Redirecionado(HttpWebResponse resposta, string nome)
        {
            string destino = resposta.Headers["Location"];
            // The reply must be 302 Found; its body is read only to dispose it.
            Corpo(resposta, HttpStatusCode.Found);
            // EndsWith accepts both an absolute and a relative target. Get resolves a relative one
            // against the site root.
            Assert.EndsWith("Temp/" + nome, destino);
            return Pdf(Get(destino));
        }

        /// <summary>The content stream of each page (the stand-ins write their lines as plain text).</summary>
        public static string[] Textos(byte[] pdf)
        {
            var reader = new PdfReader(pdf);
            try
            {
                // iTextSharp numbers pages from 1. ISO-8859-1 maps each byte to one character, so
                // text written unencoded in a content stream can be found with Contains.
                return Enumerable.Range(1, reader.NumberOfPages).Select(p => Encoding.GetEncoding("ISO-8859-1").GetString(reader.GetPageContent(p))).ToArray();
            }
            finally
            {
                reader.Close();
            }
        }

        public static void ApagarTemp(string nome)
        {
            // File.Delete does nothing when the file is absent. Removing a leftover makes sure the
            // PDF checked was produced by this request.
            File.Delete(Path.Combine(Site, "Temp", nome));
        }

        public static long Inserir(string sql, params object[] valores)
        {
            var conexao = new PgSqlConnection(Banco.Conexao);
            conexao.Open();
            try
            {
                using (var cmd = new PgSqlCommand(sql, conexao))
                {
                    for (int i = 0; i < valores.Length; i++)
                        cmd.Parameters.AddWithValue("@p" + i, valores[i] ?? DBNull.Value);
                    return Convert.ToInt64(cmd.ExecuteScalar());
                }
            }
            finally
            {
                conexao.Close();
            }
        }

        /// <summary>
        /// Invoice g/1/1/1/1 (number 500 + g) with its two copy texts as CopiaEletronicaFatura
        /// writes them, and the type 7 unit parameters the invoice lookup joins; no documents yet.
        /// </summary>
        public static void Fatura(int g, int tipoPagamento, string formularioFatura)
        {
            // Clears the grupo's rows from every table the invoice and CT-e pages read.
            // Conhecimento is cleared too, so callers must add their documents after this call.
            foreach (string tabela in new[] { "fatura", "fatura_composicao", "banco_parametro", "conhecimento" })
                Banco.Executar("DELETE FROM " + tabela + " WHERE grupo = @p0", g);
            // Only the type 7 row is removed, so unit parameters that Banco.Empresa made for other
            // types stay.
            Banco.Executar("DELETE FROM unidade_parametro WHERE grupo = @p0 AND tipodocumento = 7", g);
            Banco.Executar("INSERT INTO unidade_parametro (grupo, empresa, filial, unidade, tipodocumento, emitirdocumentoeletronico, orientacaoformulariodocumentoeletronico, " +
                           "contingenciadocumentoeletronico, enviarxmlaposautorizacao, diferenciadornumeropadrao, nomeformulariofaturaduplicata) VALUES (@p0, 1, 1, 1, 7, 2, 1, 2, 2, 1, @p1)",
                           g, formularioFatura);
            // With g = 9101 the invoice number is 9601, and querystringfatura is
            // "FATURA|9101|1|1|1|1", the text the tests encrypt. Bank 341 is the one the boleto
            // form row is keyed on.
            Banco.Executar("INSERT INTO fatura (grupo, empresa, filial, unidade, sequencia, diferenciadornumero, usuario, numero, dtvencimento, tipopagamento, banco, posicaocnab, " +
                           "querystringfatura, querystringcte) VALUES (@p0, 1, 1, 1, 1, 1, 5, @p1, '2030-01-31', @p2, 341, 3, @p3, @p4)",
                           g, 500 + g, tipoPagamento, "FATURA|" + g + "|1|1|1|1", "CTE|" + g + "|1|1|1|1");
        }
    }

    public class CopiaFaturaTests
    {
        /// <summary>
        /// Boleto (1): the form is the bank's, the boleto parameters are sent. Other payment (2): the
        /// unit's invoice form, collection parameters.
        /// </summary>
        [Theory]
        [InlineData(9101, 1, "BoletoPaginas.rpt", "Faturainicio = 9601", "Banco = 341")]
        [InlineData(9102, 2, "FaturaPaginas.rpt", "Faturainicial = 9602", "TipoCobranca = 4")]
        public void CopiaDaFaturaEmPdfPeloFormularioDaFatura(int g, int tipoPagamento, string formulario, string numero, string parametro)
        {
            // The unit always names FaturaPaginas.rpt. With payment type 1, the page must use the
            // bank's BoletoPaginas.rpt instead, which the expected form checks.
            PaginasCopia.Fatura(g, tipoPagamento, "FaturaPaginas.rpt");
            Banco.Executar("INSERT INTO banco_parametro (grupo, empresa, filial, unidade, banco, nomeformulariobloqueto) VALUES (@p0, 1, 1, 1, 341, 'BoletoPaginas.rpt')", g);
            PaginasCopia.Formulario(formulario);
            // The text matches the querystringfatura that Fatura stored, and q is the Temp file
            // name expected after the redirect.
            string texto = "FATURA|" + g + "|1|1|1|1", q = PaginasCopia.Q(texto);
            PaginasCopia.ApagarTemp(q + ".pdf");

            string[] paginas = PaginasCopia.Textos(PaginasCopia.Redirecionado(PaginasCopia.Pagina("CopiaFatura.aspx", texto), q + ".pdf"));

            string pagina = Assert.Single(paginas);
            Assert.Contains("rio: " + formulario, pagina);
            // The generated name uses invoice number 500 + g, e.g. Fatura_9601.pdf for grupo 9101.
            Assert.Contains("Arquivo gerado: Fatura_" + (500 + g) + ".pdf", pagina);
            Assert.Contains("Grupo = " + g, pagina);
            Assert.Contains(numero, pagina);
            Assert.Contains(parametro, pagina);
        }
    }

    public class CopiaCteTests
    {
        const int G = 9110;

        /// <summary>
        /// A one-page PDF with the text in its content stream. It is stored as conteudopdf so tests
        /// can tell stored documents from rendered ones. CopiaPDFTests reuses it.
        /// </summary>
        internal static byte[] PdfGuardado(string texto)
        {
            using (var ms = new MemoryStream())
            {
                var doc = new Document();
                PdfWriter.GetInstance(doc, ms);
                doc.Open();
                doc.Add(new Paragraph(texto));
                doc.Close();
                return ms.ToArray();
            }
        }

        static void Documento(int numero, string chave, byte[] pdf, int tipo = 6)
        {
            Banco.Executar("INSERT INTO conhecimento (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, tipodocumento, dtemissao, usuario, " +
                           "emissaoeletronica, situacaocte, chaveacessocte, conteudopdf, valortotalprestacao) VALUES (@p0, 1, 1, 1, 1, 1, @p1, @p4, now(), 5, 1, 3, @p2, @p3, 100)",
                           G, numero, chave, pdf, tipo);
            Banco.Executar("INSERT INTO fatura_composicao (grupo, empresa, filial, unidade, sequencia, grupodocumentoorigem, empresadocumentoorigem, filialdocumentoorigem, " +
                           "unidadedocumentoorigem, diferenciadornumerodocumentoorigem, seriedocumentoorigem, numerosequenciadocumentoorigem) VALUES (@p0, 1, 1, 1, 1, @p0, 1, 1, 1, 1, 1, @p1)",
                           G, numero);
        }

        /// <summary>
        /// CT-e 21 has its PDF stored; CT-e 22 has none and is rendered from the unit's electronic
        /// document form; a recibo (8) and a CRT (13) without access keys have theirs stored. All end
        /// up in one PDF, by type and number.
        /// </summary>
        [Fact]
        public void DocumentosDaFaturaNumPdfSoGuardadoEGerado()
        {
            // Creates the type 6 unit parameter row that the next UPDATE points at CtePaginas.rpt.
            Banco.Empresa(G, "CHAVE-PAGINAS", 6);
            // Must come before the Documento calls, because Fatura deletes the grupo's
            // conhecimento rows.
            PaginasCopia.Fatura(G, 2, "FaturaPaginas.rpt");
            Banco.Executar("UPDATE unidade_parametro SET nomeformulariodocumentoeletronico = 'CtePaginas.rpt' WHERE grupo = @p0 AND tipodocumento = 6", G);
            PaginasCopia.Formulario("CtePaginas.rpt");
            Documento(21, "35300111222333000181570010000000211000000210", PdfGuardado("DACTE GUARDADO 21"));
            Documento(22, "35300111222333000181570010000000221000000220", null);
            Documento(23, null, PdfGuardado("RECIBO GUARDADO 23"), 8);
            Documento(24, null, PdfGuardado("CRT GUARDADO 24"), 13);
            // Matches the querystringcte that Fatura stored for G.
            string texto = "CTE|" + G + "|1|1|1|1", q = PaginasCopia.Q(texto);
            PaginasCopia.ApagarTemp(q + ".pdf");

            string[] paginas = PaginasCopia.Textos(PaginasCopia.Redirecionado(PaginasCopia.Pagina("CopiaCte.aspx", texto), q + ".pdf"));

            // Expected order is type then number: 21 and 22 (type 6), 23 (type 8), 24 (type 13).
            // So the rendered CT-e 22 is page two.
            Assert.Equal(4, paginas.Length);
            Assert.Contains("DACTE GUARDADO 21", paginas[0]);
            Assert.Contains("RECIBO GUARDADO 23", paginas[2]);
            Assert.Contains("CRT GUARDADO 24", paginas[3]);
            Assert.Contains("rio: CtePaginas.rpt", paginas[1]);
            Assert.Contains("Arquivo gerado: CT-e_22-35300111222333000181570010000000221000000220.pdf", paginas[1]);
            Assert.Contains("Grupo = " + G, paginas[1]);
            Assert.Contains("NumeroInicial = 22", paginas[1]);
        }
    }

    public class CopiaPDFTests
    {
        const int G = 9120;

        /// <summary>
        /// xUnit builds a new instance for each test case, so this cleanup runs before every case.
        /// Requests are deleted through their items before the items themselves, and item
        /// parameters before both.
        /// </summary>
        public CopiaPDFTests()
        {
            Banco.Executar("DELETE FROM arquivo.solicitacao_item_parametro WHERE idsolicitacaoitem IN (SELECT id FROM arquivo.solicitacao_item WHERE grupo = @p0)", G);
            Banco.Executar("DELETE FROM arquivo.solicitacao WHERE id IN (SELECT idsolicitacao FROM arquivo.solicitacao_item WHERE grupo = @p0)", G);
            Banco.Executar("DELETE FROM arquivo.solicitacao_item WHERE grupo = @p0", G);
            Banco.Executar("DELETE FROM conhecimento WHERE grupo = @p0", G);
            PaginasCopia.Formulario("SolicitacaoPaginas.rpt");
        }

        /// <summary>
        /// A stored request of three CT-e items of the same number, the first in series 1 with its own
        /// parameters and access key, the second in series 2, the third in series 3 with its PDF
        /// stored; merged into the request's file in their order and served inline (1), as an
        /// attachment (2) or by redirect (3).
        /// </summary>
        [Theory]
        [InlineData(1, "inline")]
        [InlineData(2, "attachment")]
        [InlineData(3, null)]
        public void SolicitacaoGuardadaEmPdfConformeAcaoLink(int acaoLink, string disposicao)
        {
            // Each acaolink case gets its own file name, so the cases never share a Temp file.
            string arquivo = "solicitacao_" + G + "_" + acaoLink;
            long id = PaginasCopia.Inserir("INSERT INTO arquivo.solicitacao (tipo, acaolink, ediexportacao, nomearquivo, extensaoarquivo, dtinc) VALUES (1, @p0, 2, @p1, 'pdf', now()) RETURNING id",
                                      acaoLink, arquivo);
            // The three items differ only in sequencia and serie (1, 2, 3); all cover number 31.
            long item = PaginasCopia.Inserir("INSERT INTO arquivo.solicitacao_item (idsolicitacao, sequencia, tipodocumento, grupo, empresa, filial, unidade, diferenciadornumero, serie, " +
                                        "numeroinicial, numerofinal, codigousuario, nomerelatorio, importarparametro) VALUES (@p0, 1, 6, @p1, 1, 1, 1, 1, 1, 31, 31, 5, 'SolicitacaoPaginas.rpt', 0) RETURNING id",
                                        id, G);
            long item2 = PaginasCopia.Inserir("INSERT INTO arquivo.solicitacao_item (idsolicitacao, sequencia, tipodocumento, grupo, empresa, filial, unidade, diferenciadornumero, serie, " +
                                              "numeroinicial, numerofinal, codigousuario, nomerelatorio, importarparametro) VALUES (@p0, 2, 6, @p1, 1, 1, 1, 1, 2, 31, 31, 5, 'SolicitacaoPaginas.rpt', 0) RETURNING id",
                                              id, G);
            PaginasCopia.Inserir("INSERT INTO arquivo.solicitacao_item (idsolicitacao, sequencia, tipodocumento, grupo, empresa, filial, unidade, diferenciadornumero, serie, " +
                                 "numeroinicial, numerofinal, codigousuario, nomerelatorio, importarparametro) VALUES (@p0, 3, 6, @p1, 1, 1, 1, 1, 3, 31, 31, 5, 'SolicitacaoPaginas.rpt', 0) RETURNING id",
                                 id, G);
            // The series 3 document has a stored PDF and no access key; series 2 has no
            // conhecimento row at all.
            Banco.Executar("INSERT INTO conhecimento (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, tipodocumento, dtemissao, usuario, emissaoeletronica, " +
                           "situacaocte, conteudopdf, valortotalprestacao) VALUES (@p0, 1, 1, 1, 1, 3, 31, 6, now(), 5, 1, 3, @p1, 100)", G, CopiaCteTests.PdfGuardado("DACTE GUARDADO 3/31"));
            // The id is given explicitly as the current maximum plus one.
            Banco.Executar("INSERT INTO arquivo.solicitacao_item_parametro (id, idsolicitacaoitem, nomeparametro, valorparametro, sequencia) " +
                           "SELECT COALESCE(max(id), 0) + 1, @p0, 'Titulo', 'Serie 2', 1 FROM arquivo.solicitacao_item_parametro", item2);
            Banco.Executar("INSERT INTO conhecimento (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, tipodocumento, dtemissao, usuario, emissaoeletronica, " +
                           "situacaocte, chaveacessocte, valortotalprestacao) VALUES (@p0, 1, 1, 1, 1, 1, 31, 6, now(), 5, 1, 3, '35300111222333000181570010000000311000000310', 100)", G);
            // '{GRUPO}' is expected to be replaced by the item's grupo, checked as "Grupo = 9120"
            // on page one.
            Banco.Executar("INSERT INTO arquivo.solicitacao_item_parametro (id, idsolicitacaoitem, nomeparametro, valorparametro, sequencia) " +
                           "SELECT COALESCE(max(id), 0) + 1, @p0, 'Grupo', '{GRUPO}', 1 FROM arquivo.solicitacao_item_parametro", item);
            Banco.Executar("INSERT INTO arquivo.solicitacao_item_parametro (id, idsolicitacaoitem, nomeparametro, valorparametro, sequencia) " +
                           "SELECT COALESCE(max(id), 0) + 1, @p0, 'Titulo', 'Copia de teste', 2 FROM arquivo.solicitacao_item_parametro", item);
            PaginasCopia.ApagarTemp(arquivo + ".pdf");

            HttpWebResponse resposta = PaginasCopia.Pagina("CopiaPDF.aspx", "SOLICITACAO_" + id);
            byte[] pdf;
            // Case 3 (no disposition) answers by redirect to Temp/<arquivo>.pdf. The others must
            // send the PDF directly with the exact Content-Disposition.
            if (disposicao == null)
                pdf = PaginasCopia.Redirecionado(resposta, arquivo + ".pdf");
            else
            {
                Assert.Equal(disposicao + "; filename=\"" + arquivo + ".pdf\"", resposta.Headers["Content-Disposition"]);
                pdf = PaginasCopia.Pdf(resposta);
            }

            string[] paginas = PaginasCopia.Textos(pdf);
            // One page per item, in sequence order. Page two has no document row, so its generated
            // name has an empty key: "CT-e_31-.pdf".
            Assert.Equal(3, paginas.Length);
            Assert.Contains("rio: SolicitacaoPaginas.rpt", paginas[0]);
            Assert.Contains("CT-e_31-35300111222333000181570010000000311000000310.pdf", paginas[0]);
            Assert.Contains("Grupo = " + G, paginas[0]);
            Assert.Contains("Titulo = Copia de teste", paginas[0]);
            Assert.Contains("CT-e_31-.pdf", paginas[1]);
            Assert.Contains("Titulo = Serie 2", paginas[1]);
            Assert.Contains("DACTE GUARDADO 3/31", paginas[2]);
        }

        /// <summary>
        /// A NOMERELATORIO text becomes a new request (arquivo.fnc_solicitacao_incluir) whose item
        /// takes the document type's default parameters; it is served inline. The type is the test's
        /// own (9120), so its default parameters touch no real document type.
        /// </summary>
        [Fact]
        public void TextoComNomeRelatorioViraSolicitacaoEmPdf()
        {
            // Removes the fixed ids first so reruns do not insert duplicates.
            Banco.Executar("DELETE FROM arquivo.solicitacao_parametro_tipodocumento WHERE id IN (9120, 9121)");
            Banco.Executar("INSERT INTO arquivo.solicitacao_parametro_tipodocumento (id, tipodocumento, tipo, sequencia, nomeparametro, valorparametro) VALUES " +
                           "(9120, 9120, 0, 1, 'Grupo', '{GRUPO}'), (9121, 9120, 0, 2, 'Numero', '{NUMEROSEQUENCIAINICIAL}')");
            // NUMERO=32 fills {NUMEROSEQUENCIAINICIAL}, giving "Numero = 32". The generated name
            // is type and number: 9120_32.pdf.
            string texto = "TIPODOCUMENTO=9120&GRUPO=" + G + "&EMPRESA=1&FILIAL=1&UNIDADE=1&NUMERO=32&CODIGOUSUARIO=5&NOMERELATORIO=SolicitacaoPaginas.rpt";

            HttpWebResponse resposta = PaginasCopia.Pagina("CopiaPDF.aspx", texto);

            Assert.StartsWith("inline;", resposta.Headers["Content-Disposition"]);
            string pagina = Assert.Single(PaginasCopia.Textos(PaginasCopia.Pdf(resposta)));
            Assert.Contains("rio: SolicitacaoPaginas.rpt", pagina);
            Assert.Contains("Arquivo gerado: 9120_32.pdf", pagina);
            Assert.Contains("Grupo = " + G, pagina);
            Assert.Contains("Numero = 32", pagina);
        }
    }
}
