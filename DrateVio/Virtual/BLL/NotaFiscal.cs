/*
 * Turns stored outgoing invoice records into NF-e object trees that an XmlSerializer can write.
 * ExportaNotaFiscalXML loads a batch through NotaFiscalSaida.Select. For each record it then
 * builds the identification, issuer, recipient, item, totals and transport sections, nests them
 * under one TNFe, and collects every TNFe in a single TEnviNFe envelope. Item sections come from
 * NotaFiscalSaida_Item.RetornaNotaFiscalItem. NotaFiscalCancelamento separately builds a
 * cancellation request for one document. Neither method serializes or sends anything, and the
 * layout version in both comes from the Estado_ParametroDocumentoEletronico argument.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using DrateVio.Virtual.BLL.NFe.XML;
using DrateVio.Virtual.BLL.Common.XML;
using DrateVio.Virtual.Types;
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL
{
    /// <summary>
    /// Holds no state; every call builds fresh objects, so one instance can be reused freely.
    /// </summary>
    public class NotaFiscal
    {
        /// <summary>
        /// Returns one envelope holding a TNFe for each record that Select yields for the given
        /// group, company, lote number and exportaXML flag.
        /// </summary>
        public TEnviNFe ExportaNotaFiscalXML(int pGrupo, int pEmpresa, int pTipoDocumento, long pNumeroLote, bool exportaXML, Types.Estado_ParametroDocumentoEletronico Estado_ParametroDocumentoEletronico, int pCodigoUsuario)
        {
            TEnviNFe EnviNFe = new TEnviNFe();
            List<TNFe> ListNFe = new List<TNFe>();
            NotaFiscalSaida NotaFiscalSaida = new NotaFiscalSaida();

            NFeEnvioList lstDocs = new NFeEnvioList();
            // The whole batch is loaded into lstDocs before any object is built, so an exception
            // from Select leaves nothing to return.
            lstDocs.AddRange(NotaFiscalSaida.Select(pGrupo, pEmpresa, Types.Unidade_Parametro.UFEmissor, 12, pNumeroLote, exportaXML));

            // Every section object is created inside the loop, so no section is shared between two
            // NFe entries; only ListNFe and EnviNFe live across iterations.
            foreach (DrateVio.Virtual.Types.NFeEnvio Doc in lstDocs)
            {
                //
                // Cria Tag NFe
                //
                TNFe NFe = new TNFe();
                //
                // Cria Tag INFE
                // 
                TNFeInfNFe INFe = new TNFeInfNFe();
                //
                // Cria tag IDE
                //
                TNFeInfNFeIde IDE = new TNFeInfNFeIde();
                //
                // Cria Tag EMIT
                //
                TNFeInfNFeEmit EMIT = new TNFeInfNFeEmit();
                //
                // Cria SubTag EnderEmi - Endereço do Emitente
                //
                TEnderEmi EnderEmi = new TEnderEmi();
                //
                // Cria Tag DESTINATARIO
                //
                TNFeInfNFeDest DEST = new TNFeInfNFeDest();
                //
                // Cria SubTag Endereco - Endereço do Destinatario
                //
                TEndereco Endereco = new TEndereco();
                //
                // Cria Lista de itens para os Detalhes
                //
                List<TNFeInfNFeDet> ListDetalhe = new List<TNFeInfNFeDet>();
                //
                // Cria Tags para os Totais
                //
                TNFeInfNFeTotal TOTAL = new TNFeInfNFeTotal();
                TNFeInfNFeTotalICMSTot ICMSTOT = new TNFeInfNFeTotalICMSTot();
                TNFeInfNFeTotalISSQNtot ISSTOT = new TNFeInfNFeTotalISSQNtot();
                TNFeInfNFeTotalRetTrib RETTRIB = new TNFeInfNFeTotalRetTrib();
                //
                // Cria Tags para o Transporte
                //
                TNFeInfNFeTransp TRANSP = new TNFeInfNFeTransp();
                TNFeInfNFeTranspTransporta Transporta = new TNFeInfNFeTranspTransporta();
                TNFeInfNFeTranspRetTransp RETTRANSP = new TNFeInfNFeTranspRetTransp();
                List<TVeiculo> ListPlacas = new List<TVeiculo>();
                // This first TVeiculo is used only by the first trailer plate below; later
                // trailers get their own instances.
                TVeiculo Placas = new TVeiculo();
                List<TNFeInfNFeTranspVol> ListLacres = new List<TNFeInfNFeTranspVol>();
                TNFeInfNFeTranspVol Lacres = new TNFeInfNFeTranspVol();
                List<TNFeInfNFeTranspVolLacres> ListN = new List<TNFeInfNFeTranspVolLacres>();
                TNFeInfNFeTranspVolLacres N = new TNFeInfNFeTranspVolLacres();
                //
                // Atribui os valores em IDE
                //
                IDE.cUF = (TCodUfIBGE)Enum.Parse(typeof(TCodUfIBGE), Doc.CodigoIBGEEstado.ToString()); //Estado do Emissor
                // Concatenates the type code padded to 3 digits and the number padded to 6: type 1
                // and number 42 give 001 and 000042, so 001000042. PadLeft never truncates, so a
                // number longer than six digits makes cNF longer than nine.
                IDE.cNF = String.Format("{0}{1}", pTipoDocumento.ToString().PadLeft(3, '0'), Doc.Numero.ToString().PadLeft(6, '0')).PadLeft(9, '0');
                IDE.natOp = Doc.NaturezaOperacaoDescricao.Trim();
                // Each Enum.Parse maps a stored string onto a schema enum by member name or
                // numeric value. A string matching neither throws ArgumentException, which escapes
                // the loop and aborts the whole batch, not just this document.
                IDE.indPag = (TNFeInfNFeIdeIndPag)Enum.Parse(typeof(TNFeInfNFeIdeIndPag), Doc.FormaPagamento.ToString());
                IDE.mod = (TMod)Enum.Parse(typeof(TMod), Doc.Modelo);
                IDE.serie = Doc.SerieNotaFiscal;
                IDE.nNF = Doc.Numero.ToString();
                IDE.dEmi = Doc.DtEmissao;
                // An empty exit date becomes null, leaving dSaiEnt unset rather than an empty
                // string; the same empty-to-null pattern is used for the optional text values
                // below.
                IDE.dSaiEnt = ((Doc.DtSaida != String.Empty) ? Doc.DtSaida : null);
                IDE.tpNF = (TNFeInfNFeIdeTpNF)Enum.Parse(typeof(TNFeInfNFeIdeTpNF), Doc.NaturezaOperacao);
                IDE.cMunFG = Doc.CodigoIBGECidadeEmissor.ToString();
                IDE.tpImp = (TNFeInfNFeIdeTpImp)Enum.Parse(typeof(TNFeInfNFeIdeTpImp), Doc.OrientacaoFormularioDocumentoEletronico);
                IDE.tpEmis = (TNFeInfNFeIdeTpEmis)Enum.Parse(typeof(TNFeInfNFeIdeTpEmis), Doc.ContingenciaNFe);
                IDE.cDV = Doc.DigitoChaveAcesso;
                IDE.tpAmb = (TAmb)Enum.Parse(typeof(TAmb), Doc.AmbienteEmissaoNFe);
                IDE.finNFe = (TFinNFe)Enum.Parse(typeof(TFinNFe), Doc.FinalidadeEmissaoNFe);
                IDE.procEmi = (TProcEmi)Enum.Parse(typeof(TProcEmi), Doc.ProcessoEmissao);
                IDE.verProc = Doc.VersaoSistema;

                //
                // Atribui os valores em EMIT
                // 
                EMIT.Item = Doc.CNPJ;
                EMIT.xNome = Doc.NomeEmpresa;
                EMIT.IE = Doc.InscricaoEstadual;
                // Zero for AtividadeEconomica is treated as no code, so CNAE stays null.
                EMIT.IM = (Doc.InscricaoMunicipal != String.Empty) ? Doc.InscricaoMunicipal : null;
                EMIT.CNAE = (Doc.AtividadeEconomica != 0) ? Doc.AtividadeEconomica.ToString() : null;

                //
                // Atribui os valores em EMIT - ENDEREÇO
                //
                EnderEmi.xLgr = Doc.Endereco;
                EnderEmi.nro = Doc.EnderecoNumero.ToString();
                EnderEmi.xCpl = (Doc.Complemento != String.Empty) ? Doc.Complemento : null;
                EnderEmi.xBairro = Doc.Bairro;
                EnderEmi.cMun = Doc.CodigoIBGECidade.ToString();
                EnderEmi.xMun = Doc.Cidade;
                EnderEmi.UF = (TUfEmi)Enum.Parse(typeof(TUfEmi), Doc.UF);
                EnderEmi.CEP = ((Doc.CEP.ToString() != String.Empty) ? Doc.CEP.ToString() : null);
                // The issuer's country is parsed into an enum and fails on an unknown name, while
                // the recipient's country below stays free text.
                EnderEmi.xPais = (TEnderEmiXPais)Enum.Parse(typeof(TEnderEmiXPais), Doc.NomePais);
                EnderEmi.fone = (Doc.Fone != String.Empty) ? Doc.Fone : null;
                EMIT.enderEmit = EnderEmi;

                //
                // Atribui os valores em DEST
                //
                DEST.Item = Doc.CNPJCPFDestinatario;
                // The length of the digit string picks which choice element Item is written as: 11
                // characters give CPF and 14 give CNPJ, and anything shorter than 14 counts as
                // CPF.
                DEST.ItemElementName = (Doc.CNPJCPFDestinatario.Length < 14) ? ItemChoiceType1.CPF : ItemChoiceType1.CNPJ;
                DEST.xNome = Doc.RazaoSocialDestinatario;
                DEST.IE = Doc.InscricaoEstadualDestinatario;
                DEST.ISUF = (Doc.InscricaoSUFRAMADestinatario != String.Empty) ? Doc.InscricaoSUFRAMADestinatario : null;

                //
                // Atribui os valores em DEST - ENDERECO
                //
                Endereco.xLgr = Doc.EnderecoDestinatario;
                Endereco.nro = Doc.NumeroDestinatario;
                Endereco.xCpl = (Doc.ComplementoDestinatario != String.Empty) ? Doc.ComplementoDestinatario : null;
                Endereco.xBairro = Doc.BairroDestinatario;
                Endereco.cMun = Doc.CodigoIBGEDestinatario.ToString();
                Endereco.xMun = Doc.CidadeDestinatario;
                Endereco.UF = (TUf)Enum.Parse(typeof(TUf), Doc.UFDestinatario);
                Endereco.CEP = ((Doc.CEPDestinatario.ToString() != String.Empty) ? Doc.CEPDestinatario.ToString() : null);
                Endereco.xPais = (Doc.PaisDestinatario != String.Empty) ? Doc.PaisDestinatario : null;
                Endereco.fone = (Doc.FoneDestinatario != String.Empty) ? Doc.FoneDestinatario : null;
                DEST.enderDest = Endereco;

                //
                // Atribui os valores em DET - LISTA
                //
                NotaFiscalSaida_Item Det = new NotaFiscalSaida_Item();
                // Replaces the empty list created above with the items this call returns, matched
                // by the access key plus the identifying fields passed here.
                ListDetalhe = Det.RetornaNotaFiscalItem(Doc.ChaveAcesso, Doc.Grupo, Doc.Empresa, Doc.Filial, Doc.Unidade, Doc.CNPJ, Doc.DiferenciadorNumero, Doc.Serie, Doc.Numero);

                //
                // Atribui os valores em TOTAL - ICMSTOT
                //
                ICMSTOT.vBC = Doc.ValorBaseICMS.ToString("0.00", CultureInfo.InvariantCulture);
                ICMSTOT.vICMS = Doc.ValorICMS.ToString("0.00", CultureInfo.InvariantCulture);
                ICMSTOT.vBCST = Doc.ValorBaseSubstituicaoTributaria.ToString("0.00", CultureInfo.InvariantCulture);
                ICMSTOT.vST = Doc.ValorSubstituicaoTributaria.ToString("0.00", CultureInfo.InvariantCulture);
                ICMSTOT.vProd = Doc.ValorTotalProdutosServicos.ToString("0.00", CultureInfo.InvariantCulture);
                ICMSTOT.vFrete = Doc.ValorFrete.ToString("0.00", CultureInfo.InvariantCulture);
                ICMSTOT.vSeg = Doc.ValorSeguro.ToString("0.00", CultureInfo.InvariantCulture);
                ICMSTOT.vDesc = Doc.ValorDesconto.ToString("0.00", CultureInfo.InvariantCulture);
                ICMSTOT.vII = Doc.ValorImpostoImportacao.ToString("0.00", CultureInfo.InvariantCulture);
                ICMSTOT.vIPI = Doc.ValorIPI.ToString("0.00", CultureInfo.InvariantCulture);
                ICMSTOT.vPIS = Doc.ValorPIS.ToString("0.00", CultureInfo.InvariantCulture);
                ICMSTOT.vCOFINS = Doc.ValorCOFINS.ToString("0.00", CultureInfo.InvariantCulture);
                ICMSTOT.vOutro = Doc.ValorOutrasDespesasAcessorias.ToString("0.00", CultureInfo.InvariantCulture);
                ICMSTOT.vNF = Doc.ValorTotalNotaFiscal.ToString("0.00", CultureInfo.InvariantCulture);

                // ICMSTot is always attached, while retTrib below may end up with every field
                // null.
                TOTAL.ICMSTot = ICMSTOT;

                //
                // Atribui os valores em TOTAL - RETTRIB
                //
                RETTRIB.vRetPIS = (Doc.ValorPISRetido > 0) ? Doc.ValorPISRetido.ToString("0.00", CultureInfo.InvariantCulture) : null;
                RETTRIB.vRetCOFINS = (Doc.ValorCOFINSRetido > 0) ? Doc.ValorCOFINSRetido.ToString("0.00", CultureInfo.InvariantCulture) : null;
                RETTRIB.vRetCSLL = (Doc.ValorCSLLRetido > 0) ? Doc.ValorCSLLRetido.ToString("0.00", CultureInfo.InvariantCulture) : null;
                RETTRIB.vBCIRRF = (Doc.ValorBaseIRRF > 0) ? Doc.ValorBaseIRRF.ToString("0.00", CultureInfo.InvariantCulture) : null;
                RETTRIB.vIRRF = (Doc.ValorIRRFRetido > 0) ? Doc.ValorIRRFRetido.ToString("0.00", CultureInfo.InvariantCulture) : null;
                RETTRIB.vBCRetPrev = (Doc.ValorBaseINSS > 0) ? Doc.ValorBaseINSS.ToString("0.00", CultureInfo.InvariantCulture) : null;
                RETTRIB.vRetPrev = (Doc.ValorINSS > 0) ? Doc.ValorINSS.ToString("0.00", CultureInfo.InvariantCulture) : null;

                //
                // Atribui os valores em TOTAL
                //
                TOTAL.retTrib = RETTRIB;
                //
                // Atribui os valores em TRANSP
                //
                TRANSP.modFrete = (TNFeInfNFeTranspModFrete)Enum.Parse(typeof(TNFeInfNFeTranspModFrete), Doc.ModalidadeFrete);

                //
                // Atribui os valores em TRANSPORTA
                //
                if (Doc.CnpjCpfTransportadora != string.Empty)
                {
                    // The transporter block is filled only when a CNPJ or CPF is present, using
                    // the same 14-character rule as the recipient; otherwise the blank Transporta
                    // created above is still attached to TRANSP.
                    Transporta.Item = Doc.CnpjCpfTransportadora;
                    Transporta.ItemElementName = Doc.CnpjCpfTransportadora.Length < 14 ? ItemChoiceType2.CPF : ItemChoiceType2.CNPJ;
                    Transporta.xNome = Doc.RazaoSocialTransportadora;
                    Transporta.IE = Doc.InscricaoEstadualTransportadora;
                    Transporta.xEnder = Doc.EnderecoNumeroTransportadora;
                    Transporta.xMun = Doc.CidadeTransportadora;
                    Transporta.UF = (TUf)Enum.Parse(typeof(TUf), Doc.UFTrasnportadora);
                }

                //
                // Atribui os valores em RETTRANSP
                //
                if (Doc.ValorServicoICMS > 0)
                {
                    // These values use the invariant culture with two decimals, like the totals.
                    RETTRANSP.vServ = Doc.ValorServicoICMS.ToString("0.00", CultureInfo.InvariantCulture);
                    RETTRANSP.vBCRet = Doc.ValorBaseRetencaoICMS.ToString("0.00", CultureInfo.InvariantCulture);
                    RETTRANSP.pICMSRet = Doc.PercAliquotaRetencaoICMS.ToString("0.00", CultureInfo.InvariantCulture);
                    RETTRANSP.vICMSRet = Doc.ValorICMSRetido.ToString("0.00", CultureInfo.InvariantCulture);
                    RETTRANSP.CFOP = (TCfop)Enum.Parse(typeof(TCfop), Doc.NaturezaOperacaoRetencao);
                    RETTRANSP.cMunFG = Doc.CodigoIBGERetencao.ToString();
                }
                else
                {
                    // Nulling the reference, instead of keeping an empty object, leaves
                    // TRANSP.retTransp null whenever ValorServicoICMS is zero or negative.
                    RETTRANSP = null;
                }

                //
                // Atribui os valores em PLACAS
                //
                if (Doc.PlacaVeiculo != string.Empty)
                {
                    // The towing vehicle goes into veicTransp as a single object, not into the
                    // trailer list.
                    TVeiculo Placa = new TVeiculo();
                    Placa.placa = Doc.PlacaVeiculo;
                    Placa.UF = (TUf)Enum.Parse(typeof(TUf), Doc.UFEmplacamentoVeiculo);
                    TRANSP.veicTransp = Placa;
                }

                //
                // Atribui os valores em REBOQUES
                //
                if (Doc.PlacaReboque1 != string.Empty)
                {
                    // The three trailer slots are checked independently, so an empty first plate
                    // does not stop the second or third from being added; the list holds at most
                    // three entries.
                    Placas.placa = Doc.PlacaReboque1;
                    Placas.UF = (TUf)Enum.Parse(typeof(TUf), Doc.UFEmplacamentoReboque1);
                    ListPlacas.Add(Placas);
                }
                if (Doc.PlacaReboque2 != string.Empty)
                {
                    // A new TVeiculo is needed here; reusing Placas would overwrite the entry
                    // already in ListPlacas and add the same object twice.
                    Placas = new TVeiculo();
                    Placas.placa = Doc.PlacaReboque2;
                    Placas.UF = (TUf)Enum.Parse(typeof(TUf), Doc.UFEmplacamentoReboque2);
                    ListPlacas.Add(Placas);
                }
                if (Doc.PlacaReboque3 != string.Empty)
                {
                    Placas = new TVeiculo();
                    Placas.placa = Doc.PlacaReboque3;
                    Placas.UF = (TUf)Enum.Parse(typeof(TUf), Doc.UFEmplacamentoReboque3);
                    ListPlacas.Add(Placas);
                }

                //
                // Atribui os valores em VOLUMES
                //
                Lacres.qVol = Doc.QuantidadeTotalVolumes > 0 ? Doc.QuantidadeTotalVolumes.ToString() : null;
                Lacres.esp = Doc.EspecieMercadoria != string.Empty ? Doc.EspecieMercadoria : null;
                Lacres.marca = Doc.MarcaMercadoria != string.Empty ? Doc.MarcaMercadoria : null;
                Lacres.nVol = Doc.NumeroMercadoria != string.Empty ? Doc.NumeroMercadoria : null;
                // Weights use three decimals with the invariant culture, e.g. 12.5 becomes 12.500;
                // zero leaves the weight unset.
                Lacres.pesoL = Doc.PesoLiquido > 0 ? Doc.PesoLiquido.ToString("0.000", CultureInfo.InvariantCulture) : null;
                Lacres.pesoB = Doc.PesoBruto > 0 ? Doc.PesoBruto.ToString("0.000", CultureInfo.InvariantCulture) : null;

                //
                // Atribui os valores em LACRES
                //
                if (!string.IsNullOrEmpty(Doc.NumeroLacre))
                {
                    // Unlike the other text checks, IsNullOrEmpty also skips a null lacre number;
                    // at most one lacre is added per document.
                    N.nLacre = Doc.NumeroLacre;
                    ListN.Add(N);
                }

                // The lacre list and the trailer list are attached even when empty, and each
                // document always gets exactly one vol entry.
                Lacres.lacres = ListN;
                ListLacres.Add(Lacres);

                //
                // Atribui as Listas em TRANSP
                //
                TRANSP.transporta = Transporta;
                TRANSP.retTransp = RETTRANSP;
                TRANSP.reboque = ListPlacas;
                TRANSP.vol = ListLacres;

                //
                // Atribui as variáveis IDE, EMIT, DEST, DET, TOTAL em INFE
                //
                INFe.Id = "NFe" + Doc.ChaveAcesso;
                // infNFe and the envelope both take versao from the same parameter object, so the
                // two always match within one call.
                INFe.versao = Estado_ParametroDocumentoEletronico.VersaoLayout;
                INFe.ide = IDE;
                INFe.emit = EMIT;
                INFe.dest = DEST;
                INFe.det = ListDetalhe;
                INFe.total = TOTAL;
                INFe.transp = TRANSP;

                //
                // Atribui a variável INFE em NFe
                //
                NFe.infNFe = INFe;

                //
                // Atribui a variável NFe em ListNFe
                //
                ListNFe.Add(NFe);

                //
                // Atribui os itens da Lista( NFe ) no EnviNFe
                //
                EnviNFe.idLote = Doc.NumeroLote.ToString();
                // idLote and versao are reassigned on every pass, so the envelope ends with the
                // last document's NumeroLote. NFe points at the shared ListNFe, which by then
                // holds every document.
                EnviNFe.versao = Estado_ParametroDocumentoEletronico.VersaoLayout;
                EnviNFe.NFe = ListNFe;
            }

            // With an empty batch the envelope comes back exactly as constructed, with idLote,
            // versao and NFe never assigned.
            return EnviNFe;
        }

        /// <summary>
        /// Builds the cancellation object for one document; the environment and justification are
        /// copied from the arguments without checks.
        /// </summary>
        public TCancNFe NotaFiscalCancelamento(TAmb pAmbiente, string pJustificativa, string serialCertificadoDigital, Types.DocumentoEletronicoLote_Documento documentoEletronico, Types.Estado_ParametroDocumentoEletronico Estado_ParametroDocumentoEletronico)
        {
            TCancNFe tcancNFe = new TCancNFe();
            TCancNFeInfCanc infCanc = new TCancNFeInfCanc();

            // The Id is the access key prefixed with ID while chNFe carries the bare key, so both
            // come from the same ChaveAcesso.
            infCanc.Id = string.Format("ID{0}", documentoEletronico.ChaveAcesso);
            infCanc.tpAmb = pAmbiente;
            // xServ is the fixed text CANCELAR for every request.
            infCanc.xServ = "CANCELAR";
            infCanc.chNFe = documentoEletronico.ChaveAcesso;
            // The protocol number is stored in its string form as returned by ToString.
            infCanc.nProt = documentoEletronico.NumeroProtocolo.ToString();
            infCanc.xJust = pJustificativa;

            tcancNFe.versao = Estado_ParametroDocumentoEletronico.VersaoLayout;
            tcancNFe.infCanc = infCanc;

            return tcancNFe;
        }
    }
}
