/*
 * Integration tests for CT-e issuing, run against the database reached through Banco and the
 * service that Banco.Servico returns. EmissorCTe is an xUnit class fixture. Its constructor runs
 * once before CTeTests: it clears this group's document tables and seeds a series, two cities and
 * three registrations. Its helpers then insert a CT-e by number, put it in a batch through a
 * database function, and drive the send and the receipt. Each test uses its own document number,
 * so the keys and rows of different tests stay apart. CTeEDIWSTests stands alone, with its own
 * group and no fixture.
 */
using System;
using System.Linq;
using System.Xml;
using DrateVio.Virtual.Util;
using Xunit;

namespace DrateVio.Virtual.Tests
{
    /// <summary>
    /// A company issuing CT-e in homologation against the SEFAZ stand-in, and its documents.
    /// </summary>
    public class EmissorCTe
    {
        /// <summary>
        /// Group code that scopes every row this fixture deletes, inserts or queries, so cleanup
        /// never reaches other groups.
        /// </summary>
        public const int Grupo = 9010;
        public const string ChaveWS = "CHAVE-CTE";

        public EmissorCTe()
        {
            // Banco.Configura runs before any other Banco call in the fixture.
            Banco.Configura();
            Banco.Empresa(Grupo, ChaveWS, 6);
            foreach (string tabela in new[] { "conhecimento", "conhecimento_notafiscal", "documentoeletronicolote", "documentoeletronicolote_documento", "xmldocumentoeletronicolote",
                                              "documentoeletronicocancelamento", "xmldocumentoeletronicocancelamento", "documentoeletronicoinutilizacao", "xmldocumentoeletronicoinutilizacao" })
                Banco.Executar("DELETE FROM " + tabela + " WHERE grupo = @p0", Grupo);
            // The series row is inserted without a matching delete first, unlike the cities and
            // registrations below.
            Banco.Executar("INSERT INTO serie (grupo, empresa, codigo, descricao, serie) VALUES (@p0, 1, 1, 'SERIE 1', '1')", Grupo);
            // The two cities are deleted before being inserted, so rerunning the constructor does
            // not duplicate them.
            Banco.Executar("DELETE FROM cidade_parametro WHERE pais = 'BR' AND nome IN ('SAO PAULO', 'RIO DE JANEIRO')");
            Banco.Executar("INSERT INTO cidade_parametro (pais, uf, nome, codigomunicipio, codigoibge) VALUES ('BR', 'SP', 'SAO PAULO', 3550308, 3550308), ('BR', 'RJ', 'RIO DE JANEIRO', 3304557, 3304557)");
            // These are the three registrations used as issuer, sender and recipient. The issuer
            // code is also embedded in every access key built by Chave.
            Banco.Executar("DELETE FROM cadastro WHERE codigo IN ('11222333000181', '44555666000190', '77888999000106')");
            foreach (var c in new[] { new[] { "11222333000181", "TRANSPORTES TESTE", "SP", "SAO PAULO" }, new[] { "44555666000190", "REMETENTE TESTE", "SP", "SAO PAULO" },
                                      new[] { "77888999000106", "DESTINATARIO TESTE", "RJ", "RIO DE JANEIRO" } })
                Banco.Executar("INSERT INTO cadastro (codigo, pais, uf, cidade, razaosocial, nomefantasia, endereco, numero, bairro, cep, inscricaoestadual, optantesimples) " +
                               "VALUES (@p0, 'BR', @p2, @p3, @p1, @p1, 'RUA TESTE', 100, 'CENTRO', 1000000, '111222333444', 2)", c[0], c[1], c[2], c[3]);
        }

        /// <summary>Numeric code of this run's keys: the SEFAZ stand-in remembers keys for as long as it runs.</summary>
        public static readonly int Codigo = new Random().Next(10000000, 90000000);

        /// <summary>The 44-digit access key of CT-e number n (series 1), check digit by modulo 11.</summary>
        public static string Chave(int numero)
        {
            string semDV = "35" + DateTime.Now.ToString("yyMM") + "11222333000181" + "57" + "001" + numero.ToString("D9") + "1" + (Codigo + numero).ToString("D8");
            int soma = 0, peso = 2;
            // Weights cycle 2,3,…,9,2,… starting from the rightmost digit, and each digit is
            // multiplied by its weight.
            for (int i = semDV.Length - 1; i >= 0; i--, peso = peso == 9 ? 2 : peso + 1)
                soma += (semDV[i] - '0') * peso;
            int dv = 11 - soma % 11;
            return semDV + (dv >= 10 ? 0 : dv);
        }

        /// <summary>A CT-e ready to be sent, placed in a new batch; returns the batch number.</summary>
        public long Lote(int numero)
        {
            // The inserted CT-e is marked for electronic issue with document type 6. Its key is
            // computed here by Chave(numero), so callers that recompute Chave for the same number
            // must get the same string.
            Banco.Executar("INSERT INTO conhecimento (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, tipodocumento, tipo, dtemissao, " +
                           "remetente, destinatario, consignatario, cnpjcpfcodigopagadorfrete, usuario, emissaoeletronica, situacaocte, valortotalprestacao, valorareceber, " +
                           "chaveacessocte, paiscoleta, ufcoleta, cidadecoleta, paisentrega, ufentrega, cidadeentrega, naturezaoperacao, naturezaoperacaodescricao, " +
                           "pagadorfrete, tomadorservico, tiposervico, clienteretiradestino, lotacao, tipoicms, situacaotributariaicms, valortotalmercadoria, " +
                           "naturezamercadoria, peso, quantidade, especiemercadoria, responsavelseguro, nomeseguradora, numeroapoliceseguradora, valortotalmercadoriaefeitoseguro) " +
                           "VALUES (@p0, 1, 1, 1, 1, 1, @p1, 6, 0, now(), '44555666000190', '77888999000106', '44555666000190', '44555666000190', 1, 1, 1, 150.00, 150.00, " +
                           "@p2, 'BR', 'SP', 'SAO PAULO', 'BR', 'RJ', 'RIO DE JANEIRO', 5353, 'PRESTACAO DE SERVICO', 0, 0, 0, 1, 0, 1, '00', 1000.00, 'CARGA GERAL', 10, 1, 'CAIXA', 0, 'SEGURADORA TESTE', '123', 1000.00)",
                           Grupo, numero, Chave(numero));
            Banco.Executar("INSERT INTO conhecimento_notafiscal (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, serienotafiscal, numeronotafiscal, dtemissao, " +
                           "valorbasecalculoicms, valorbasecalculoicmssubstituicaotributaria, valorproduto, valormercadoria, naturezaoperacao, peso, modelo) " +
                           "VALUES (@p0, 1, 1, 1, 1, 1, @p1, '1', 5000 + @p1, current_date, 3150.80, 0, 1000.00, 1000.00, 5102, 10, '01')",
                           Grupo, numero);
            // The batch is created by a database function on a connection of its own. Its scalar
            // result, the new batch number, is what Lote returns.
            var lote = new Devart.Data.PostgreSql.PgSqlCommand("SELECT fnc_cte_documentoeletronicolote_insert(@p0, 1, 1, 1, 6, 1, 50)", new Devart.Data.PostgreSql.PgSqlConnection(Banco.Conexao));
            lote.Parameters.AddWithValue("@p0", Grupo);
            lote.Connection.Open();
            // The connection is closed in finally, whether the function succeeds or throws.
            try { return Convert.ToInt64(lote.ExecuteScalar()); }
            finally { lote.Connection.Close(); }
        }

        public static object Valor(string sql, params object[] valores)
        {
            var conexao = new Devart.Data.PostgreSql.PgSqlConnection(Banco.Conexao);
            var cmd = new Devart.Data.PostgreSql.PgSqlCommand(sql, conexao);
            for (int i = 0; i < valores.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, valores[i]);
            conexao.Open();
            try { return cmd.ExecuteScalar(); }
            finally { conexao.Close(); }
        }

        /// <summary>Sends CT-e number n and fetches its receipt: the document is authorised.</summary>
        public string Autoriza(int numero)
        {
            // The order matters: the batch is created, then sent, and only after the send is its
            // receipt number looked up. That number then feeds the receipt call.
            long lote = Lote(numero);
            var servico = Banco.Servico();
            Assert.True(servico.EnviarDocumentoEletronico(ChaveWS, 6, Grupo, 1, 1, 1, 1, lote).CodigoRetorno);
            Types.Retorno retorno = servico.RetornoRecepcaoDocumentoEletronico(ChaveWS, 6, Grupo, 1, 1, 1, Recibo(lote));
            // The service's description becomes the assertion message, so a refusal shows the
            // reason it returned.
            Assert.True(retorno.CodigoRetorno, retorno.DescricaoRetorno);
            return Chave(numero);
        }

        /// <summary>
        /// Reads the receipt number stored for a batch of type 6. Convert.ToString turns a missing
        /// row, which arrives as null, into an empty string.
        /// </summary>
        public static string Recibo(long lote)
        {
            return Convert.ToString(Valor("SELECT numeroreciboentrega FROM documentoeletronicolote WHERE grupo = @p0 AND tipodocumento = 6 AND numerolote = @p1", Grupo, lote));
        }
    }

    /// <summary>
    /// xUnit builds one EmissorCTe and hands the same instance to every test in this class. The
    /// seeding therefore happens once per run, not once per test.
    /// </summary>
    public class CTeTests : IClassFixture<EmissorCTe>
    {
        readonly EmissorCTe emissor;

        public CTeTests(EmissorCTe emissor)
        {
            this.emissor = emissor;
        }

        [Fact]
        public void LoteCTeEGeradoAssinadoValidadoEEnviadoASefaz()
        {
            // Number 101 is only batched here, not authorised, so this test sees the document in
            // its sent state.
            long lote = emissor.Lote(101);
            // A row of the batch whose sent XML is still empty is filled in.
            Banco.Executar("INSERT INTO xmldocumentoeletronicolote (grupo, empresa, uf, tipodocumento, numerolote, dtinc, xmlenvio) VALUES (@p0, 1, 'SP', 6, @p1, now(), '')", EmissorCTe.Grupo, lote);

            // Sends the batch and checks the returned status prefix and the XML stored for the
            // batch.
            Types.Retorno retorno = Banco.Servico().EnviarDocumentoEletronico(EmissorCTe.ChaveWS, 6, EmissorCTe.Grupo, 1, 1, 1, 1, lote);

            Assert.True(retorno.CodigoRetorno, retorno.DescricaoRetorno);
            Assert.StartsWith("103", retorno.DescricaoRetorno);
            Types.XmlDocumentoEletronicoLote xml = new BLL.XmlDocumentoEletronicoLote().Select(EmissorCTe.Grupo, 1, "SP", 6, lote);
            var envio = new XmlDocument();
            // The stored XmlEnvio must now parse as the enviCTe message. The row inserted above
            // had an empty value, so this also shows the send wrote it.
            envio.LoadXml(xml.XmlEnvio);
            Assert.Equal("enviCTe", envio.DocumentElement.LocalName);
            // The infCte Id is "CTe" followed by the same 44-digit key that Chave(101) builds.
            Assert.Equal("CTe" + EmissorCTe.Chave(101), envio.GetElementsByTagName("infCte")[0].Attributes["Id"].Value);
            Assert.Single(envio.GetElementsByTagName("Signature", "http://www.w3.org/2000/09/xmldsig#"));
            Assert.Equal("0.00", envio.GetElementsByTagName("vBCST")[0].InnerText);
            Assert.Equal("http://www.w3.org/2000/09/xmldsig#rsa-sha1", ((XmlElement)envio.GetElementsByTagName("SignatureMethod", "http://www.w3.org/2000/09/xmldsig#")[0]).GetAttribute("Algorithm"));
            // Before its receipt the document reads as sent, here and, on the EDIWS route, through the web host.
            Assert.Equal(long.Parse(EmissorCTe.Recibo(lote)), Banco.Servico().SelectDocumentoByChaveAcesso(EmissorCTe.Chave(101)).NumeroReciboEntrega);
            // The web host is queried by issuer code, series and number 101 rather than by key. It
            // must still resolve to the same access key.
            var ediws = new local.DrateVioVirtual { Url = Banco.UrlServico }.ConsultarSituacaoDocumento(EmissorCTe.ChaveWS, 6, EmissorCTe.Grupo, 1, 1, 1, "11222333000181", 1, 1, 101);
            Assert.Equal(EmissorCTe.Chave(101), ediws["chaveAcesso"].InnerText);
        }

        [Fact]
        public void RetornoDoLoteGravaOProtocoloDeCadaDocumento()
        {
            // Autoriza both sends the document and fetches its receipt, so the per-document rows
            // below already exist.
            string chave = emissor.Autoriza(102);

            Assert.Equal(100, Convert.ToInt32(EmissorCTe.Valor("SELECT codigostatusresposta FROM documentoeletronicolote_documento WHERE chaveacesso = @p0", chave)));
            Assert.True(Convert.ToInt64(EmissorCTe.Valor("SELECT numeroprotocolo FROM documentoeletronicolote_documento WHERE chaveacesso = @p0", chave)) > 0);
            // The join matches the batch XML row to the document row on all five batch columns,
            // then checks that the processing result carries the protCTe element.
            Assert.Contains("protCTe", Convert.ToString(EmissorCTe.Valor("SELECT x.xmlretornoprocessamento FROM xmldocumentoeletronicolote x JOIN documentoeletronicolote_documento d " +
                "ON d.grupo = x.grupo AND d.empresa = x.empresa AND d.uf = x.uf AND d.tipodocumento = x.tipodocumento AND d.numerolote = x.numerolote WHERE d.chaveacesso = @p0", chave)));
        }

        [Fact]
        public void SituacaoDoDocumentoAutorizadoPelaChaveEPelosCampos()
        {
            string chave = emissor.Autoriza(103);
            var servico = Banco.Servico();

            // The same authorised document is looked up two ways: by issuer, series and number,
            // and directly by key. Both must report status 100.
            XmlNode pelosCampos = servico.ConsultarSituacaoDocumento(EmissorCTe.ChaveWS, 6, EmissorCTe.Grupo, 1, 1, 1, "11222333000181", 1, 1, 103);
            XmlNode pelaChave = servico.ConsultaDocumento(chave);

            Assert.Equal("100", pelosCampos["cStat"].InnerText);
            Assert.Equal(chave, pelosCampos["protCTe"]["infProt"]["chCTe"].InnerText);
            Assert.Equal("100", pelaChave["cStat"].InnerText);
        }

        [Fact]
        public void CancelamentoHomologadoCancelaODocumento()
        {
            string chave = emissor.Autoriza(104);
            var servico = Banco.Servico();

            Types.Retorno retorno = servico.CancelamentoDocumentoEletronico(EmissorCTe.ChaveWS, 6, EmissorCTe.Grupo, 1, 1, 1, "11222333000181", 1, 1, 104, 1, "Cancelamento de teste do documento");
            // The identical cancellation is sent a second time, to check that a repeat is answered
            // with the already-cancelled text instead of being applied again.
            Types.Retorno denovo = servico.CancelamentoDocumentoEletronico(EmissorCTe.ChaveWS, 6, EmissorCTe.Grupo, 1, 1, 1, "11222333000181", 1, 1, 104, 1, "Cancelamento de teste do documento");

            Assert.True(retorno.CodigoRetorno, retorno.DescricaoRetorno);
            Assert.StartsWith("101", retorno.DescricaoRetorno);
            // A null column arrives as DBNull, and "as DateTime?" turns that into null. NotNull
            // therefore proves the cancellation date was actually written.
            Assert.NotNull(EmissorCTe.Valor("SELECT dtcancelamento FROM conhecimento WHERE chaveacessocte = @p0", chave) as DateTime?);
            Assert.Equal("101", servico.ConsultaDocumento(chave)["cStat"].InnerText);
            Assert.Equal("Documento já cancelado", denovo.DescricaoRetorno);
        }

        [Fact]
        public void InutilizacaoHomologadaUmaVezPorFaixa()
        {
            var servico = Banco.Servico();
            string ano = DateTime.Now.ToString("yy");

            // Gives a start number that differs per run and sits far above the CT-e numbers
            // 101–106. For example, Codigo 12345678 gives 12345678 % 100000 = 45678, times 100 is
            // 4567800, plus 1000000 is 5567800. Starts always fall between 1000000 and 10999900.
            int inicio = 1000000 + EmissorCTe.Codigo % 100000 * 100;

            Types.Retorno retorno = servico.InutilizarDocumentoEletronico(EmissorCTe.ChaveWS, 6, EmissorCTe.Grupo, 1, 1, 1, "1", inicio, inicio + 5, ano, 1, "Numeracao pulada por falha no sistema");
            // The second range, inicio+3 to inicio+10, overlaps the first in the three numbers
            // inicio+3 to inicio+5. It goes through the range variant of the call.
            Types.Retorno sobreposta = servico.InutilizarFaixaDocumentoEletronico(EmissorCTe.ChaveWS, 6, EmissorCTe.Grupo, 1, 1, 1, "1", inicio + 3, inicio + 10, ano, 1, "Numeracao pulada por falha no sistema");

            Assert.True(retorno.CodigoRetorno, retorno.DescricaoRetorno);
            Assert.StartsWith("102", retorno.DescricaoRetorno);
            // Exactly one voiding XML row may exist for the group. The constructor's delete makes
            // this hold across runs, and it shows that the overlapping request stored nothing.
            Assert.Equal(1L, Convert.ToInt64(EmissorCTe.Valor("SELECT count(*) FROM xmldocumentoeletronicoinutilizacao WHERE grupo = @p0", EmissorCTe.Grupo)));
            Assert.False(sobreposta.CodigoRetorno);
        }

        [Fact]
        public void StatusDoServicoDaSefaz()
        {
            Types.Retorno retorno = Banco.Servico().ConsultarStatusServico(EmissorCTe.ChaveWS, 6, EmissorCTe.Grupo, 1, 1, 1);

            Assert.True(retorno.CodigoRetorno, retorno.DescricaoRetorno);
            Assert.StartsWith("107", retorno.DescricaoRetorno);
        }

        [Fact]
        public void XmlProcessadoDoDocumentoAutorizado()
        {
            // Number 106 is authorised first, so a processed XML exists to export.
            string chave = emissor.Autoriza(106);
            var servico = Banco.Servico();
            // The batch number is read from the document row, not from Lote, because Autoriza
            // returns only the key.
            long lote = Convert.ToInt64(EmissorCTe.Valor("SELECT numerolote FROM documentoeletronicolote_documento WHERE chaveacesso = @p0", chave));

            var proc = new XmlDocument();
            proc.LoadXml(servico.ExportarXmlDynamic(EmissorCTe.Grupo, 1, "SP", 6, lote, chave, "1.04"));

            Assert.Equal("cteProc", proc.DocumentElement.LocalName);
            Assert.Equal("CTe" + chave, proc.GetElementsByTagName("infCte")[0].Attributes["Id"].Value);
            Assert.Equal(chave, proc.GetElementsByTagName("chCTe")[0].InnerText);
            // The key-only export must give the same XML, character for character after parsing,
            // as the export by batch and version.
            Assert.Equal(proc.OuterXml, new XmlDocument { InnerXml = servico.ExportXML(chave) }.OuterXml);
            Assert.True(servico.DocumentoPossuiXML(EmissorCTe.Grupo, 1, "SP", 6, lote));
            Assert.Equal(lote, servico.SelectDocumentoByChaveAcesso(chave).NumeroLote);
        }
    }
}

namespace DrateVio.Virtual.Tests
{
    /// <summary>The host's configuration names an EDIWS server: the Services' EDIWS twins carry the work.</summary>
    public class CTeEDIWSTests
    {
        [Fact]
        public void ComEDIWSConfiguradoOLoteEOStatusVaoAoEDIWS()
        {
            // Registers a separate group, 9011, with its own key, so this test touches none of the
            // fixture's rows. Batch 77 is never inserted here, yet the send must succeed and its
            // description must name the batch.
            Banco.Empresa(9011, "CHAVE-EDIWS", 6);
            var ws = new local.DrateVioVirtual { Url = Banco.UrlServico };

            local.Retorno envio = ws.EnviarDocumentoEletronico("CHAVE-EDIWS", 6, 9011, 1, 1, 1, 1, 77);
            local.Retorno status = ws.ConsultarStatusServico("CHAVE-EDIWS", 6, 9011, 1, 1, 1);

            Assert.True(envio.CodigoRetorno, envio.DescricaoRetorno);
            Assert.Contains("Lote 77", envio.DescricaoRetorno);
            Assert.True(status.CodigoRetorno, status.DescricaoRetorno);
        }
    }
}
