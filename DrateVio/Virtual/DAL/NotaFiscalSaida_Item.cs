/*
 * Loads every item of an outgoing invoice, as returned by the database function
 * fnc_NFe_select_item, into a list of NFeEnvioItem objects. A connection string gives an owned
 * connection that is opened and closed around the call, while a passed connection is borrowed and
 * left open. Select formats the integer keys into the SQL text, binds the two text keys as
 * parameters, reads every row, and checks each item in turn for filled IPI, PIS and COFINS tax
 * codes, throwing on the first item that lacks one. Any failure, these checks included, reaches
 * the caller as a re-wrapped plain Exception, and no partial list is returned.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using DrateVio.Virtual.Types;
using DrateVio.Virtual.DAL.BancoDados;
using Devart.Data.PostgreSql;

namespace DrateVio.Virtual.DAL
{
    /// <summary>
    /// classe que manipula a tabela notafiscalsaida_item 	
    /// </summary>
    public class NotaFiscalSaida_Item
    {
        private PgSqlConnection connection;
        /// <summary>
        /// True when the caller handed in the connection. CreateConnection and CloseConnection then
        /// leave opening and closing to that caller.
        /// </summary>
        private bool inTransaction = false;

        /// <summary>
        /// Leaves connection null, so Select needs an instance built with one of the other two
        /// constructors.
        /// </summary>
        public NotaFiscalSaida_Item()
        {
        }
        /// <summary>
        /// Construtor para instanciar a class
        /// </summary>
        /// <param name="connStr">parametro de conexão com o bd</param>
        public NotaFiscalSaida_Item(string connStr)
        {
            connection = new PgSqlConnection(connStr);
        }

        /// <summary>
        /// The connection must already be open. If it is closed, the first Select throws.
        /// </summary>
        public NotaFiscalSaida_Item(PgSqlConnection TransactionConnection)
        {
            connection = TransactionConnection;
            inTransaction = true;
        }

        /// <summary>
        /// If a borrowed connection is closed, inTransaction is cleared before the exception is
        /// thrown, so later calls on this instance open and close the connection themselves.
        /// </summary>
        private void CreateConnection()
        {
            if (inTransaction && connection.State == ConnectionState.Closed)
            {
                inTransaction = false;
                throw new Exception("Falha na conexão");
            }
            else if (!inTransaction)
                connection.Open();

        }

        private void CloseConnection()
        {
            if (!inTransaction)
                connection.Close();
        }

        /// <summary>
        /// Returns one NFeEnvioItem per row, in the order the reader yields them. The nine
        /// arguments are passed to fnc_NFe_select_item and also copied into each item as its key
        /// fields.
        /// </summary>
        public List<NFeEnvioItem> Select(string pChaveAcesso, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCnpjCpfCodigoEmissor,
                                                    int pDiferenciadorNumero, int pSerie, int pNumero)
        {
            List<NFeEnvioItem> lista = new List<NFeEnvioItem>();

            StringBuilder sb = new StringBuilder();
            // The integer keys are formatted into the SQL text, while the access key and the
            // issuer identifier go through parameters that the SQL casts to VARCHAR. For example,
            // pGrupo 1, pEmpresa 2, pFilial 3 and pUnidade 4 give
            // fnc_NFe_select_item(CAST(@ChaveAcesso AS VARCHAR), 1, 2, 3, 4,
            // CAST(@CnpjCpfCodigoEmissor AS VARCHAR), ...), followed by the differentiator, series
            // and number.
            sb.AppendFormat("SELECT * FROM fnc_NFe_select_item(CAST(@ChaveAcesso AS VARCHAR), {0}, {1}, {2}, {3}, CAST(@CnpjCpfCodigoEmissor AS VARCHAR), {4}, {5}, {6}) ",
                                pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero);
            // The column definition list gives the name and type of every column in the function's
            // result rows. PostgreSQL needs such a list for a function that returns untyped
            // records, and the reader lookups below use exactly these names, so the list has to
            // match the function's output.
            sb.Append("AS ( ");
            sb.Append("chaveacesso varchar,  ");
            sb.Append("sequencia int,  ");
            sb.Append("complementodescricaoproduto varchar,  ");
            sb.Append("produto varchar,  ");
            sb.Append("codigobarras varchar, ");
            sb.Append("descricao varchar,  ");
            sb.Append("ncm varchar,  ");
            sb.Append("codigoanp varchar,  ");
            sb.Append("ufconsumo varchar,  ");
            sb.Append("excecaoipi varchar,  ");
            sb.Append("naturezaoperacao varchar,  ");
            sb.Append("abreviacao varchar,  ");
            sb.Append("quantidade numeric(13,3), ");
            sb.Append("valorunitario numeric(18,6),  ");
            sb.Append("valortotal numeric(15,2),  ");
            sb.Append("valoraproximadotributos numeric(15,2),  ");
            sb.Append("valordesconto numeric(15,2),  ");
            sb.Append("pedidocliente varchar, ");
            sb.Append("origemsituacaotributaria varchar, ");
            sb.Append("situacaotributariaicms varchar,  ");
            sb.Append("modalidadedeterminacaobasecalculoicms varchar,  ");
            sb.Append("valorbaseicms numeric(15,2),  ");
            sb.Append("percaliquotaicms numeric(5,2), ");
            sb.Append("valoricms numeric(15,2),  ");
            sb.Append("modalidadedeterminacaobasecalculosubstituicaotributariaicms varchar,  ");
            sb.Append("percaliquotareducaobaseicms numeric(8,4), ");
            sb.Append("percaliquotareducaobasesubstituicaotributariaicms numeric(8,4),  ");
            sb.Append("valorbasesubstituicaotributariaicms numeric(15,2),  ");
            sb.Append("percaliquotasubstituicaotributariaicms numeric(5,2), ");
            sb.Append("valorsubstituicaotributariaicms numeric(15,2),  ");
            sb.Append("classeenquadramentoipi varchar,   ");
            sb.Append("codigoenquadramentoipi varchar, ");
            sb.Append("situacaotributariaipi varchar,  ");
            sb.Append("valorbaseipi numeric(15,2),  ");
            sb.Append("percaliquotaipi numeric(5,2),  ");
            sb.Append("valoripi numeric(15,2),  ");
            sb.Append("quantidadetotalunidadetributacao numeric(12,4),  ");
            sb.Append("valorunidadetributavel numeric(11,4),  ");
            sb.Append("situacaotributariapis varchar,  ");
            sb.Append("valorbasepis numeric(15,2),  ");
            sb.Append("percaliquotapis numeric(5,2),  ");
            sb.Append("valorpis numeric(15,2), ");
            sb.Append("quantidadevendidapis numeric(12,4),  ");
            sb.Append("valoraliquotapis numeric(11,4),  ");
            sb.Append("valorbasesubstituicaotributariapis numeric(15,2),  ");
            sb.Append("percaliquotapissubstituicaotributaria numeric(5,2), ");
            sb.Append("quantidadevendidapissubstituicaotributaria numeric(12,4),  ");
            sb.Append("valoraliquotapissubstituicaotributaria numeric(11,4),   ");
            sb.Append("valorpissubstituicaotributaria numeric(15,2),  ");
            sb.Append("situacaotributariacofins varchar,  ");
            sb.Append("valorbasecofins numeric(15,2),  ");
            sb.Append("percaliquotacofins numeric(5,2),  ");
            sb.Append("valorcofins numeric(15,2),  ");
            sb.Append("quantidadevendidacofins numeric(12,4),  ");
            sb.Append("valoraliquotacofins numeric(11,4),  ");
            sb.Append("valorbasesubstituicaotributariacofins numeric(15,2),  ");
            sb.Append("percaliquotacofinssubstituicaotributaria numeric(5,2), ");
            sb.Append("quantidadevendidacofinssubstituicaotributaria numeric(12,4),  ");
            sb.Append("valoraliquotacofinssubstituicaotributaria numeric(11,4),  ");
            sb.Append("valorcofinssubstituicaotributaria numeric(15,2), ");
            sb.Append("valorbaseiss numeric(15,2),  ");
            sb.Append("percaliquotaiss numeric(5,2),  ");
            sb.Append("valoriss numeric(15,2),  ");
            sb.Append("codigoibgeiss int,  ");
            sb.Append("codigolistaservico int,");
            sb.Append("valorbaseimpostoexterior numeric(15,2), ");
            sb.Append("valordespesasaduaneiras numeric(15,2), ");
            sb.Append("valorimpostoexterior numeric(15,2), ");
            sb.Append("valoriof numeric(15,2),");
            sb.Append("valorfrete numeric(15,2),");
            sb.Append("valorseguro numeric(15,2),");
            sb.Append("valoroutrasdespesasacessorias numeric(15,2))");

            try
            {
                // CommandTimeout 0 removes the time limit for this call.
                using (PgSqlCommand cmd = new PgSqlCommand(sb.ToString(), connection) { CommandTimeout = 0 })
                {
                    // A null access key or issuer identifier is sent as an empty string, not as
                    // SQL NULL.
                    cmd.Parameters.AddWithValue("@ChaveAcesso", pChaveAcesso ?? string.Empty);
                    cmd.Parameters.AddWithValue("@CnpjCpfCodigoEmissor", pCnpjCpfCodigoEmissor ?? string.Empty);

                    try
                    {
                        CreateConnection();
                        using (PgSqlDataReader reader = cmd.ExecuteReader())
                        {
                            // An invoice with no items counts as an error. This message reaches
                            // the caller through the outer catch, followed by a tab.
                            if (!reader.HasRows)
                            {
                                throw new Exception("Não existe item nesta Nota fiscal para emissão");
                            }
                            else
                                while (reader.Read())
                                {
                                    // The key fields are taken from the arguments, so only
                                    // chaveacesso and sequencia come from the row.
                                    NFeEnvioItem _obj = new NFeEnvioItem();
                                    // Convert.ToString turns a database null into an empty string,
                                    // so text properties are never null, while Convert.ToDecimal
                                    // and Convert.ToInt32 throw on a null. Columns that may be
                                    // null are therefore checked with IsDBNull before conversion.
                                    _obj.ChaveAcesso = Convert.ToString(reader["chaveacesso"]);
                                    _obj.Sequencia = Convert.ToInt32(reader["sequencia"]);
                                    _obj.ComplementoDescricaoProduto = Convert.ToString(reader["complementodescricaoproduto"]);
                                    _obj.Grupo = pGrupo;
                                    _obj.Empresa = pEmpresa;
                                    _obj.Filial = pFilial;
                                    _obj.Unidade = pUnidade;
                                    _obj.CnpjCpfCodigoEmissor = pCnpjCpfCodigoEmissor;
                                    _obj.DiferenciadorNumero = pDiferenciadorNumero;
                                    _obj.Serie = pSerie;
                                    _obj.Numero = pNumero;
                                    _obj.Produto = Convert.ToString(reader["produto"]);
                                    _obj.CodigoBarras = Convert.ToString(reader["codigobarras"]);
                                    _obj.Descricao = Convert.ToString(reader["descricao"]);
                                    _obj.NCM = Convert.ToString(reader["ncm"]);
                                    // When a column guarded by IsDBNull is null, the matching
                                    // property is left untouched.
                                    if (!Convert.IsDBNull(reader["codigoanp"]))
                                        _obj.CodigoANP = Convert.ToString(reader["codigoanp"]);
                                    if (!Convert.IsDBNull(reader["ufconsumo"]))
                                        _obj.UFCons = Convert.ToString(reader["ufconsumo"]);
                                    _obj.ExcecaoIPI = Convert.ToString(reader["excecaoipi"]);
                                    _obj.NaturezaOperacao = Convert.ToString(reader["naturezaoperacao"]);
                                    _obj.Abreviacao = Convert.ToString(reader["abreviacao"]);
                                    _obj.Quantidade = Convert.ToDecimal(reader["quantidade"]);
                                    _obj.ValorUnitario = Convert.ToDecimal(reader["valorunitario"]);
                                    _obj.ValorTotal = Convert.ToDecimal(reader["valortotal"]);
                                    _obj.ValorAproximadoTributos = Convert.ToDecimal(reader["valoraproximadotributos"]);
                                    _obj.ValorDesconto = Convert.ToDecimal(reader["valordesconto"]);
                                    _obj.PedidoCompra = Convert.ToString(reader["pedidocliente"]);
                                    _obj.ValorFrete = Convert.ToDecimal(reader["valorfrete"]);
                                    _obj.ValorSeguro = Convert.ToDecimal(reader["valorseguro"]);
                                    _obj.ValorOutrasDespesasAcessorias = Convert.ToDecimal(reader["valoroutrasdespesasacessorias"]);

                                    _obj.OrigemSituacaoTributariaICMS = Convert.ToString(reader["origemsituacaotributaria"]);
                                    _obj.SituacaoTributariaICMS = Convert.ToString(reader["situacaotributariaicms"]);
                                    _obj.ModalidadeDeterminacaoBaseCalculoICMS = Convert.ToString(reader["modalidadedeterminacaobasecalculoicms"]);
                                    _obj.ValorBaseICMS = Convert.ToDecimal(reader["valorbaseicms"]);
                                    _obj.PercAliquotaICMS = Convert.ToDecimal(reader["percaliquotaicms"]);
                                    _obj.ValorICMS = Convert.ToDecimal(reader["valoricms"]);
                                    _obj.ModalidadeDeterminacaoBaseCalculoSubstituicaoTributariaICMS = Convert.ToString(reader["modalidadedeterminacaobasecalculosubstituicaotributariaicms"]);
                                    _obj.PercAliquotaReducaoBaseICMS = Convert.ToDecimal(reader["percaliquotareducaobaseicms"]);
                                    _obj.PercAliquotaReducaoBaseSubstituicaoTributariaICMS = Convert.ToDecimal(reader["percaliquotareducaobasesubstituicaotributariaicms"]);
                                    _obj.ValorBaseSubstituicaoTributariaICMS = Convert.ToDecimal(reader["valorbasesubstituicaotributariaicms"]);
                                    _obj.PercAliquotaSubstituicaoTributariaICMS = Convert.ToDecimal(reader["percaliquotasubstituicaotributariaicms"]);
                                    _obj.ValorSubstituicaoTributariaICMS = Convert.ToDecimal(reader["valorsubstituicaotributariaicms"]);
                                    _obj.ClasseEnquadramentoIPI = Convert.ToString(reader["classeenquadramentoipi"]);
                                    _obj.CodigoEnquadramentoIPI = Convert.ToString(reader["codigoenquadramentoipi"]);
                                    _obj.SituacaoTributariaIPI = Convert.ToString(reader["situacaotributariaipi"]);
                                    _obj.ValorBaseIPI = Convert.ToDecimal(reader["valorbaseipi"]);
                                    _obj.PercAliquotaIPI = Convert.ToDecimal(reader["percaliquotaipi"]);
                                    _obj.ValorIPI = Convert.ToDecimal(reader["valoripi"]);
                                    if (!Convert.IsDBNull(reader["quantidadetotalunidadetributacao"]))
                                        _obj.QuantidadeTotalUnidadeTributacaoIPI = Convert.ToDecimal(reader["quantidadetotalunidadetributacao"]);
                                    if (!Convert.IsDBNull(reader["valorunidadetributavel"]))
                                        _obj.ValorUnidadeTributavelIPI = Convert.ToDecimal(reader["valorunidadetributavel"]);

                                    // The checks run on each row as soon as its IPI fields are
                                    // read, so the first item without an IPI framing code stops
                                    // the whole load. An item that has the code but no IPI tax
                                    // situation code fails the next check instead. For example,
                                    // invoice 123 with product X gives the caller a message
                                    // starting with Nota 123 - Produto 'X', followed by a tab
                                    // added by the outer wrapping.
                                    if (string.IsNullOrEmpty(_obj.CodigoEnquadramentoIPI))
                                        throw (new Exception(string.Format("Nota {0} - Produto '{1}' não possui Código de Enquadramento do IPI no cadastro de NCM", pNumero, _obj.Produto)));

                                    else if ((_obj.CodigoEnquadramentoIPI != String.Empty) && (string.IsNullOrEmpty(_obj.SituacaoTributariaIPI)))
                                        throw (new Exception(string.Format("Nota {0} - Produto '{1}' não possui o Código de Situação Tributária do IPI no cadastro de Tipo de Operação", pNumero, _obj.Produto)));

                                    _obj.SituacaoTributariaPIS = Convert.ToString(reader["situacaotributariapis"]);
                                    // The PIS amounts are optional, and a null leaves the matching
                                    // property untouched, but the PIS tax situation code itself is
                                    // required below.
                                    if (!Convert.IsDBNull(reader["valorbasepis"]))
                                        _obj.ValorBasePIS = Convert.ToDecimal(reader["valorbasepis"].ToString());
                                    if (!Convert.IsDBNull(reader["percaliquotapis"]))
                                        _obj.PercAliquotaPIS = Convert.ToDecimal(reader["percaliquotapis"]);
                                    if (!Convert.IsDBNull(reader["valorpis"]))
                                        _obj.ValorPIS = Convert.ToDecimal(reader["valorpis"]);
                                    if (!Convert.IsDBNull(reader["quantidadevendidapis"]))
                                        _obj.QuantidadeVendidaPIS = Convert.ToDecimal(reader["quantidadevendidapis"]);
                                    if (!Convert.IsDBNull(reader["valoraliquotapis"]))
                                        _obj.ValorAliquotaPIS = Convert.ToDecimal(reader["valoraliquotapis"]);

                                    // Like the IPI checks, this runs after the PIS columns are
                                    // read, and a failure stops the load for the whole invoice.
                                    if (string.IsNullOrEmpty(_obj.SituacaoTributariaPIS))
                                        throw (new Exception(string.Format("Nota {0} - Produto '{1}' não possui o Código de Situação Tributária do PIS no cadastro do Tipo de Operação", pNumero, _obj.Produto)));

                                    // COFINS
                                    _obj.SituacaoTributariaCOFINS = Convert.ToString(reader["situacaotributariacofins"]);
                                    // Unlike the PIS amounts, the COFINS base, rate, value and
                                    // rate amount are converted without a null check, so the
                                    // function has to return them non-null for every item.
                                    _obj.ValorBaseCOFINS = Convert.ToDecimal(reader["valorbasecofins"]);
                                    _obj.PercAliquotaCOFINS = Convert.ToDecimal(reader["percaliquotacofins"]);
                                    _obj.ValorCOFINS = Convert.ToDecimal(reader["valorcofins"]);
                                    if (!Convert.IsDBNull(reader["quantidadevendidacofins"]))
                                        _obj.QuantidadeVendidaCOFINS = Convert.ToDecimal(reader["quantidadevendidacofins"]);
                                    _obj.ValorAliquotaCOFINS = Convert.ToDecimal(reader["valoraliquotacofins"]);

                                    if (string.IsNullOrEmpty(_obj.SituacaoTributariaCOFINS))
                                        throw (new Exception(string.Format("Nota {0} - Produto '{1}' não possui o Código de Situação Tributária do COFINS no cadastro do Tipo de Operação", pNumero, _obj.Produto)));

                                    // ISSQN

                                    _obj.ValorBaseISS = Convert.ToDecimal(reader["valorbaseiss"]);
                                    _obj.PercAliquotaISS = Convert.ToDecimal(reader["percaliquotaiss"]);
                                    _obj.ValorISS = Convert.ToDecimal(reader["valoriss"]);

                                    // The IBGE code and the service list code stay unset when
                                    // their columns are null.
                                    if (!Convert.IsDBNull(reader["codigoibgeiss"]))
                                        _obj.CodigoIBGEISSQN = Convert.ToInt32(reader["codigoibgeiss"]);
                                    if (!Convert.IsDBNull(reader["codigolistaservico"]))
                                        _obj.CodigoListaServico = Convert.ToInt32(reader["codigolistaservico"]);

                                    _obj.ValorBaseImpostoExterior = reader["valorbaseimpostoexterior"].ToDecimal();
                                    _obj.ValorDespesaAduaneira = reader["valordespesasaduaneiras"].ToDecimal();
                                    _obj.ValorImpostoExterior = reader["valorimpostoexterior"].ToDecimal();
                                    _obj.ValorIOF = reader["valoriof"].ToDecimal();


                                    // An item is added only after all its checks pass, so the list
                                    // never holds an item that failed validation, and any throw
                                    // discards the list.
                                    lista.Add(_obj);
                                }
                        }
                    }
                    finally
                    {
                        // This runs after the reader is disposed, even when a check throws, so an
                        // owned connection is closed on every path.
                        this.CloseConnection();
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure, the validation messages above included, is re-wrapped as a plain
                // Exception whose message is the original message, a tab and the inner exception's
                // text. That text is empty for the checks thrown here.
                throw new Exception(string.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }

            return lista;
        }

    }
}
