using System;
using System.Linq;
using System.Xml;
using Xunit;

namespace DrateVio.Virtual.Tests
{
    /// <summary>
    /// NF-e (type 12) through the service: the code builds the batch with BLL.NotaFiscal, signs each
    /// NFe, validates the enviNFe and sends it through the CT-e reception service of the SEFAZ stand-in.
    /// </summary>
    public class NFeTests
    {
        /// <summary>
        /// Every row these tests insert or delete is scoped to this group, so both tests share it
        /// and each one starts by wiping it through Emissor.
        /// </summary>
        const int Grupo = 9020;
        const string ChaveWS = "CHAVE-NFE";
        /// <summary>
        /// Emitente goes into every access key and both codes are seeded into cadastro; they are
        /// deleted and reinserted on each run.
        /// </summary>
        const string Emitente = "90200000000191", Destinatario = "90200000000272";

        /// <summary>Numeric code of this run's keys: the SEFAZ stand-in remembers keys for as long as it runs.</summary>
        static readonly int Codigo = new Random().Next(10000000, 90000000);

        [Fact]
        public void LoteNFeEGeradoComItensAssinadoValidadoEEnviadoASefaz()
        {
            // Emissor clears all note, batch and cancellation rows for the group, so leftovers
            // from an earlier run cannot join this batch.
            Emissor();
            Nota(1, "PROD-A", "PROD-B");
            Nota(2, "PROD-C");
            // The scalar result of the database function is the batch number that the send and the
            // later XML lookup both use.
            long lote = Convert.ToInt64(Valor("SELECT fnc_NFe_notafiscalsaida_documentoeletronicolote_insert(@p0, 1, 1, 1, 1, 50)", Grupo));

            Types.Retorno retorno = Banco.Servico().EnviarDocumentoEletronico(ChaveWS, 12, Grupo, 1, 1, 1, 1, lote);

            Assert.True(retorno.CodigoRetorno, retorno.DescricaoRetorno);
            // Besides the success flag, the description must begin with status 103.
            Assert.StartsWith("103", retorno.DescricaoRetorno);
            var envio = new XmlDocument();
            envio.LoadXml(new BLL.XmlDocumentoEletronicoLote().Select(Grupo, 1, "SP", 12, lote).XmlEnvio);
            // XPath cannot match default-namespace elements without a prefix, so "n" and "ds" are
            // registered for the NF-e and signature namespaces.
            var ns = new XmlNamespaceManager(envio.NameTable);
            ns.AddNamespace("n", "http://www.portalfiscal.inf.br/nfe");
            ns.AddNamespace("ds", "http://www.w3.org/2000/09/xmldsig#");
            Assert.Equal("enviNFe", envio.DocumentElement.LocalName);
            XmlNode[] notas = envio.SelectNodes("/n:enviNFe/n:NFe", ns).Cast<XmlNode>().ToArray();
            // The notes appear in the batch in number order, and each infNFe Id is "NFe" followed
            // by the key that Nota stored.
            Assert.Equal(new[] { "NFe" + Chave(1), "NFe" + Chave(2) }, notas.Select(n => n.SelectSingleNode("n:infNFe/@Id", ns).Value));
            // Each NFe must carry exactly one direct ds:Signature child.
            Assert.All(notas, n => Assert.Single(n.SelectNodes("ds:Signature", ns)));
            XmlNode[] det = notas[0].SelectNodes("n:infNFe/n:det", ns).Cast<XmlNode>().ToArray();
            // nItem comes from the item sequence, which Nota sets to i + 1.
            Assert.Equal(new[] { "1", "2" }, det.Select(d => d.Attributes["nItem"].Value));
            Assert.Equal(new[] { "PROD-A", "PROD-B" }, det.Select(d => d.SelectSingleNode("n:prod/n:cProd", ns).InnerText));
            // Impostos lists the chosen group under each tax, so the taxed first item and the
            // exempt second item show which CST values picked which groups (ICMS 41 gives ICMS40).
            Assert.Equal(new[] { "ICMS00", "IPITrib", "PISAliq", "COFINSAliq" }, Impostos(det[0], ns));
            Assert.Equal(new[] { "ICMS40", "IPINT", "PISNT", "COFINSNT" }, Impostos(det[1], ns));
            // The COFINS base is the @p6 value 100m from Nota, written with two decimals.
            Assert.Equal("100.00", det[0].SelectSingleNode("n:imposto/n:COFINS/n:COFINSAliq/n:vBC", ns).InnerText);
            Assert.Equal("PROD-C", notas[1].SelectSingleNode("n:infNFe/n:det[@nItem='1']/n:prod/n:cProd", ns).InnerText);

            // An item without its COFINS tax code stops the next batch, which says so.
            Nota(4, "PROD-D");
            // The column is cleared after insert because Nota always supplies a COFINS code.
            Banco.Executar("UPDATE notafiscalsaida_item SET situacaotributariacofins = NULL WHERE grupo = @p0 AND numero = 4", Grupo);
            lote = Convert.ToInt64(Valor("SELECT fnc_NFe_notafiscalsaida_documentoeletronicolote_insert(@p0, 1, 1, 1, 1, 50)", Grupo));
            retorno = Banco.Servico().EnviarDocumentoEletronico(ChaveWS, 12, Grupo, 1, 1, 1, 1, lote);
            Assert.False(retorno.CodigoRetorno);
            Assert.Contains("Situação Tributária do COFINS", retorno.DescricaoRetorno);
        }

        [Fact]
        public void NFeAutorizadaConsultadaECancelada()
        {
            // Like the first test, this one reseeds the group because both use the same Grupo and
            // keys.
            Emissor();
            Nota(3, "PROD-A");
            long lote = Convert.ToInt64(Valor("SELECT fnc_NFe_notafiscalsaida_documentoeletronicolote_insert(@p0, 1, 1, 1, 1, 50)", Grupo));
            var servico = Banco.Servico();
            Assert.True(servico.EnviarDocumentoEletronico(ChaveWS, 12, Grupo, 1, 1, 1, 1, lote).CodigoRetorno);
            // After a successful send, the receipt number is read back from the batch row and used
            // for the result query.
            string recibo = Convert.ToString(Valor("SELECT numeroreciboentrega FROM documentoeletronicolote WHERE grupo = @p0 AND tipodocumento = 12 AND numerolote = @p1", Grupo, lote));

            // All service calls run before any assertion, so situacao is read after authorization
            // but before the cancellation.
            Types.Retorno retorno = servico.RetornoRecepcaoDocumentoEletronico(ChaveWS, 12, Grupo, 1, 1, 1, recibo);
            string situacao = servico.ConsultaDocumento(Chave(3))["cStat"].InnerText;
            // Exporting with version "2.00" returns the processed document, which the assertions
            // expect to be nfeProc while the note is authorized.
            var proc = new XmlDocument { InnerXml = servico.ExportarXmlDynamic(Grupo, 1, "SP", 12, lote, Chave(3), "2.00") };
            Types.Retorno cancelamento = servico.CancelamentoDocumentoEletronico(ChaveWS, 12, Grupo, 1, 1, 1, Emitente, 1, 1, 3, 1, "Cancelamento de teste do documento");

            Assert.True(retorno.CodigoRetorno, retorno.DescricaoRetorno);
            Assert.Equal("100", situacao);
            Assert.Equal("nfeProc", proc.DocumentElement.LocalName);
            Assert.Equal(Chave(3), proc.GetElementsByTagName("chNFe")[0].InnerText);
            Assert.Equal("NFe" + Chave(3), proc.GetElementsByTagName("infNFe")[0].Attributes["Id"].Value);
            // ExportXML, given only the key, must produce the same XML as the dynamic export made
            // from the batch parameters.
            Assert.Equal(proc.OuterXml, new XmlDocument { InnerXml = servico.ExportXML(Chave(3)) }.OuterXml);
            Assert.True(cancelamento.CodigoRetorno, cancelamento.DescricaoRetorno);
            Assert.Equal("101", servico.ConsultaDocumento(Chave(3))["cStat"].InnerText);
            // The same export call on the cancelled note now returns procCancNFe.
            var procCanc = new XmlDocument { InnerXml = servico.ExportarXmlDynamic(Grupo, 1, "SP", 12, lote, Chave(3), "2.00") };
            Assert.Equal("procCancNFe", procCanc.DocumentElement.LocalName);
            // local-name() is used here because no namespace manager is set up for procCanc.
            Assert.Equal(Chave(3), procCanc.SelectSingleNode("//*[local-name()='retCancNFe']//*[local-name()='chNFe']").InnerText);
            Assert.NotEmpty(procCanc.SelectSingleNode("//*[local-name()='retCancNFe']//*[local-name()='nProt']").InnerText);
        }

        static object Valor(string sql, params object[] valores)
        {
            var conexao = new Devart.Data.PostgreSql.PgSqlConnection(Banco.Conexao);
            var cmd = new Devart.Data.PostgreSql.PgSqlCommand(sql, conexao);
            for (int i = 0; i < valores.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, valores[i]);
            conexao.Open();
            try { return cmd.ExecuteScalar(); }
            finally { conexao.Close(); }
        }

        static string[] Impostos(XmlNode det, XmlNamespaceManager ns)
        {
            // An XPath union returns nodes in document order, so the list follows the group order
            // in the XML. cEnq is left out so that IPI yields only its chosen child.
            return det.SelectNodes("n:imposto/n:ICMS/* | n:imposto/n:IPI/*[not(self::n:cEnq)] | n:imposto/n:PIS/* | n:imposto/n:COFINS/*", ns)
                      .Cast<XmlNode>().Select(n => n.LocalName).ToArray();
        }

        /// <summary>The 44-digit access key of NF-e number n (series 1), check digit by modulo 11.</summary>
        static string Chave(int numero)
        {
            // The pieces total 2+4+14+2+3+9+1+8 = 43 digits before the check digit. Codigo lies in
            // 10000000..89999999, so Codigo + numero keeps 8 digits. Being random per process, it
            // gives new keys each run.
            string semDV = "35" + DateTime.Now.ToString("yyMM") + Emitente + "55" + "001" + numero.ToString("D9") + "1" + (Codigo + numero).ToString("D8");
            int soma = 0, peso = 2;
            // Weights start at 2 on the rightmost digit and cycle 2,3,…,9, then back to 2, moving
            // left.
            for (int i = semDV.Length - 1; i >= 0; i--, peso = peso == 9 ? 2 : peso + 1)
                soma += (semDV[i] - '0') * peso;
            // Example: soma % 11 = 4 gives dv 7, while remainders 0 and 1 give 11 and 10, which
            // both become 0.
            int dv = 11 - soma % 11;
            return semDV + (dv >= 10 ? 0 : dv);
        }

        /// <summary>The issuing company (SP, homologation) and its parties.</summary>
        static void Emissor()
        {
            Banco.Configura();
            // The company is registered under the group with the web-service key and document type
            // 12, which the service calls later pass back.
            Banco.Empresa(Grupo, ChaveWS, 12);
            foreach (string tabela in new[] { "notafiscalsaida", "notafiscalsaida_item", "notafiscalsaida_obs", "notafiscalsaida_referenciado",
                                              "documentoeletronicolote", "documentoeletronicolote_documento", "xmldocumentoeletronicolote",
                                              "documentoeletronicocancelamento", "xmldocumentoeletronicocancelamento" })
                Banco.Executar("DELETE FROM " + tabela + " WHERE grupo = @p0", Grupo);
            Banco.Executar("INSERT INTO serie (grupo, empresa, codigo, descricao, serie) VALUES (@p0, 1, 1, 'SERIE 1', '1')", Grupo);
            // ON CONFLICT DO NOTHING lets the shared city rows survive between runs without insert
            // errors.
            Banco.Executar("INSERT INTO cidade_parametro (pais, uf, nome, codigomunicipio, codigoibge) VALUES ('BR', 'SP', 'CAMPINAS', 3509502, 3509502), ('BR', 'RJ', 'NITEROI', 3303302, 3303302) " +
                           "ON CONFLICT DO NOTHING");
            Banco.Executar("DELETE FROM cadastro WHERE codigo IN (@p0, @p1)", Emitente, Destinatario);
            // Each array holds code, name, state and city, bound as @p0..@p3. @p1 fills both
            // razaosocial and nomefantasia.
            foreach (var c in new[] { new[] { Emitente, "INDUSTRIA TESTE", "SP", "CAMPINAS" }, new[] { Destinatario, "CLIENTE TESTE", "RJ", "NITEROI" } })
                Banco.Executar("INSERT INTO cadastro (codigo, pais, uf, cidade, razaosocial, nomefantasia, endereco, numero, bairro, cep, inscricaoestadual, optantesimples) " +
                               "VALUES (@p0, 'BR', @p2, @p3, @p1, @p1, 'RUA TESTE', 100, 'CENTRO', 13000000, '111222333444', 2)", c[0], c[1], c[2], c[3]);
        }

        /// <summary>
        /// NF-e number n to the recipient with one item per product: the first taxed (ICMS 00, IPI 50,
        /// PIS and COFINS 01), the others exempt (ICMS 41, IPI 53, PIS and COFINS 07).
        /// </summary>
        static void Nota(int numero, params string[] produtos)
        {
            // The header totals are fixed whatever the items: 110.00 = 100.00 products + 10.00
            // IPI, and ICMS 18.00, PIS 1.65 and COFINS 7.60 are 18%, 1.65% and 7.60% of the 100.00
            // base. The stored key is Chave(numero).
            Banco.Executar("INSERT INTO notafiscalsaida (grupo, empresa, filial, unidade, cnpjcpfcodigoemissor, diferenciadornumero, serie, numero, tipodocumento, cnpjcpfcodigo, " +
                           "dtemissao, situacaonfe, chaveacessonfe, naturezaoperacao, naturezaoperacaodescricao, formapagamento, finalidadeemissaonfe, modalidadefrete, " +
                           "valortotalnotafiscal, valortotalprodutosservicos, valorbaseicms, valoricms, valoripi, valorpis, valorcofins) " +
                           "VALUES (@p0, 1, 1, 1, @p1, 1, 1, @p2, 12, @p3, now(), 0, @p4, 5102, 'VENDA DE MERCADORIA', 0, 1, 0, 110.00, 100.00, 100.00, 18.00, 10.00, 1.65, 7.60)",
                           Grupo, Emitente, numero, Destinatario, Chave(numero));
            for (int i = 0; i < produtos.Length; i++)
            {
                // Only the first product is taxed, and every later one takes the exempt codes and
                // zero values.
                bool tributado = i == 0;
                // Quantity 2 × 50 gives the total 100.00. @p6 is the shared base for ICMS, IPI,
                // PIS and COFINS. @p10 is the shared PIS and COFINS code. The rates stay fixed
                // even when the base and value are zero.
                Banco.Executar("INSERT INTO notafiscalsaida_item (grupo, empresa, filial, unidade, cnpjcpfcodigoemissor, diferenciadornumero, serie, numero, sequencia, naturezaoperacao, " +
                               "produto, codigobarras, descricao, ncm, abreviacao, quantidade, valorunitario, valortotal, origemsituacaotributaria, situacaotributariaicms, " +
                               "modalidadedeterminacaobasecalculoicms, valorbaseicms, percaliquotaicms, valoricms, codigoenquadramentoipi, situacaotributariaipi, valorbaseipi, percaliquotaipi, " +
                               "valoripi, situacaotributariapis, valorbasepis, percaliquotapis, valorpis, situacaotributariacofins, valorbasecofins, percaliquotacofins, valorcofins) " +
                               "VALUES (@p0, 1, 1, 1, @p1, 1, 1, @p2, @p3, 5102, @p4, '', 'PRODUTO DE TESTE', '84713012', 'UN', 2, 50, 100.00, 'Item0', @p5, 'Item4', @p6, 18, @p7, '999', @p8, " +
                               "@p6, 10, @p9, @p10, @p6, 1.65, @p11, @p10, @p6, 7.60, @p12)",
                               Grupo, Emitente, numero, i + 1, produtos[i], tributado ? "00" : "41", tributado ? 100m : 0m, tributado ? 18m : 0m, tributado ? "50" : "53",
                               tributado ? 10m : 0m, tributado ? "01" : "07", tributado ? 1.65m : 0m, tributado ? 7.60m : 0m);
            }
        }
    }
}
