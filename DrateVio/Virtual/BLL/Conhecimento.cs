/*
 * Turns the stored transport-document records of one batch into the CT-e XML object model, and
 * separately builds a cancellation request for an issued document. ExportaConhecimentoXML wraps
 * the batch envelope and calls Conhecimentos. Conhecimentos loads each CTeEnvio record, refreshes
 * the per-document parameter field that the observation builders read, and calls Add. Add
 * assembles infCte by calling the section builders in order: identification, complement, emitter,
 * the four parties, service value, taxes and the detail block, whose modal part is serialized
 * separately as road or air XML. A cast or invalid-operation failure in any section cancels that
 * document and leaves it out of the batch, while any other exception type stops the whole export.
 */
#region Library

using System;
using System.Data;
using System.Text;
using System.Data.Common;
using System.Globalization;
using Types = DrateVio.Virtual.Types;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

#endregion

namespace DrateVio.Virtual.BLL
{
    public class Conhecimento
    {
        /// <summary>
        /// Parameters of the document type for the document currently being built. The field starts
        /// as an empty default object, and Conhecimentos replaces it for each document.
        /// ListaObservacao and xObs read EnviarObservacaoDigitadaXml from it, so a direct call to
        /// RetornaComplemento uses whatever this field last held.
        /// </summary>
        private Types.Cadastro_Vinculo_ParametroTipoDocumento CadastroVinculoParametroTipoDocumento = new Types.Cadastro_Vinculo_ParametroTipoDocumento();
        #region Método Imposto

        /// <summary>
        /// Builds the tax block of a normal CT-e by handing every ICMS figure of the record to
        /// CTe.Impostos with TipoImposto.Normal and casting the result. ImpostoComplementar passes
        /// the same figures with TipoImposto.Complementar for the complementary detail.
        /// </summary>
        public CTe.XML.TCTeInfCteImp RetornaImpostos(Types.CTeEnvio cteEnvio)
        {
            try
            {
                CTe.XML.TCTeInfCteImp imposto = new CTe.XML.TCTeInfCteImp();
                // IcmsDiferido is cast to decimal here. The environment text and all the other
                // figures are passed as stored, in the order the constructor expects.
                CTe.Impostos tributacao = new CTe.Impostos(cteEnvio.AmbienteEmissaoCTe, CTe.XML.TipoImposto.Normal,
                                                           cteEnvio.PercBaseCalculoICMS, cteEnvio.ValorBaseCalculoICMS,
                                                           cteEnvio.PercAliquotaICMS, cteEnvio.ValorICMS,
                                                           cteEnvio.ValorICMSIsento, (decimal)cteEnvio.IcmsDiferido,
                                                           cteEnvio.ValorBaseCalculoICMSSubstituicaoTributaria,
                                                           cteEnvio.PercAliquotaICMSSubstituicaoTributaria,
                                                           cteEnvio.ValorICMSSubstituicaoTributaria,
                                                           cteEnvio.ValorICMSOutros,
                                                           cteEnvio.VCred,
                                                           cteEnvio.ObservacaoICMS, cteEnvio.TipoICMS,
                                                           cteEnvio.SituacaoTributariaICMS, cteEnvio.TotalImpostos, cteEnvio.IndSN);
                // The object created above is discarded and replaced by the cast result. If
                // RetornoImpostos hands back any other type, the cast throws InvalidCastException,
                // which Add turns into a cancellation of this document.
                imposto = (CTe.XML.TCTeInfCteImp)tributacao.RetornoImpostos();
                return imposto;
            }
            catch (InvalidCastException error)
            {
                // Rethrowing as the same exception type keeps the cast failure recognisable to
                // Add, which cancels the document. Only the message is carried over, not the stack
                // trace or inner exception. Many builders below repeat this pattern.
                throw new InvalidCastException(error.Message);
            }
            catch (Exception error)
            {
                // Any other failure leaves as a plain Exception, which Add rethrows, so the whole
                // batch stops instead of only this document being cancelled.
                throw new Exception(error.Message);
            }
        }

        #endregion
        #region Método Destinatario

        /// <summary>
        /// Builds the recipient block. The number, state registration, name, phone, SUFRAMA
        /// registration and address all come from the recipient fields of the record. Unlike the
        /// expeditor and receiver, this block is built for every document and is never omitted.
        /// </summary>
        public CTe.XML.TCTeInfCteDest RetornaDestinatario(Types.CTeEnvio cteEnvio)
        {
            try
            {
                CTe.XML.TCTeInfCteDest destinatario = new CTe.XML.TCTeInfCteDest();
                // Item holds the raw CPF or CNPJ text. ItemElementName below decides which element
                // name it is serialized under.
                destinatario.Item = cteEnvio.CnpjcpfDestinatario;
                // A document shorter than 14 characters is sent as a CPF, otherwise as a CNPJ. For
                // example, an 11-digit number becomes CPF and a 14-digit one becomes CNPJ. A null
                // value throws here.
                destinatario.ItemElementName =
                    (CTe.XML.ItemChoiceType5)
                    ((cteEnvio.CnpjcpfDestinatario.Length < 14) ? (int)CTe.XML.ItemChoiceType5.CPF : (int)CTe.XML.ItemChoiceType5.CNPJ);
                // The state registration is sent only when the party is an ICMS contributor.
                // Otherwise it is sent as an empty string.
                if (new Cadastro().ContribuinteICMS(cteEnvio.CnpjcpfDestinatario))
                {
                    destinatario.IE = cteEnvio.InscricaoEstadualDestinatario;
                }
                else
                {
                    destinatario.IE = string.Empty;
                }
                // "Item1" is the production value of AmbienteEmissaoCTe, the same text that
                // RetornaIde parses into tpAmb. In any other environment the real name is replaced
                // with the fixed homologation text. The same rule is used for the sender,
                // expeditor and receiver.
                if (cteEnvio.AmbienteEmissaoCTe == "Item1")
                {
                    destinatario.xNome = cteEnvio.RazaoSocialDestinatario;
                }
                else
                {
                    destinatario.xNome = "CT-E EMITIDO EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL";
                }
                destinatario.fone = cteEnvio.FoneDestinatario;
                // The SUFRAMA registration is copied as stored, with no contributor or environment
                // check.
                destinatario.ISUF = cteEnvio.InscricaoSUFRAMA;
                // RetornaEndereco pads the integer CEP to eight digits and parses the state
                // abbreviation into TUf. An unknown abbreviation throws ArgumentException, which
                // reaches Add as a plain Exception and aborts the batch.
                destinatario.enderDest = RetornaEndereco(cteEnvio.EnderecoDestinatario,
                                                           cteEnvio.NumeroEnderecoDestinatario,
                                                           cteEnvio.ComplementoDestinatario,
                                                           cteEnvio.BairroDestinatario,
                                                           cteEnvio.CodigoIBGEDestinatario,
                                                           cteEnvio.CidadeDestinatario,
                                                           cteEnvio.CepDestinatario,
                                                           cteEnvio.UfDestinatario,
                                                           cteEnvio.PaisDestinatario);
                return destinatario;
            }
            catch (InvalidCastException error)
            {
                throw new InvalidCastException(error.Message);
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }
        }

        #endregion
        #region Cancelamento de Conhecimento

        /// <summary>
        /// Builds a cancellation request for one issued document from its stored access key and
        /// authorization protocol number. It only fills the object model. The environment,
        /// justification and layout version are supplied by the caller.
        /// </summary>
        public CTe.XML.TCancCTe ConhecimentoCancelamento(Common.XML.TAmb pAmbiente, string pJustificativa,
                                                            string serialCertificadoDigital, Types.DocumentoEletronicoLote_Documento documentoEletronico, Types.Estado_ParametroDocumentoEletronico estadoParametroDocumentoEletronico)
        {
            try
            {
                CTe.XML.TCancCTeInfCanc cancelamento = new CTe.XML.TCancCTeInfCanc();
                // The Id is the access key prefixed with "ID", for example "ID" followed by the
                // 44-character key.
                cancelamento.Id = string.Format("ID{0}", documentoEletronico.ChaveAcesso);
                cancelamento.tpAmb = pAmbiente;
                // xServ is the fixed literal "CANCELAR" for every request built here.
                cancelamento.xServ = "CANCELAR";
                cancelamento.chCTe = documentoEletronico.ChaveAcesso;
                // The protocol number is converted to text with ToString, so it is sent as stored,
                // with no padding.
                cancelamento.nProt = documentoEletronico.NumeroProtocolo.ToString();
                cancelamento.xJust = pJustificativa;
                // The envelope's versao comes from the state parameters, so the layout version
                // follows the issuing state's configuration rather than anything in the document
                // record.
                return new CTe.XML.TCancCTe()
                {
                    versao = estadoParametroDocumentoEletronico.VersaoLayout,
                    infCanc = cancelamento
                };
            }
            catch (InvalidCastException error)
            {
                throw new InvalidCastException(error.Message);
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }
        }

        #endregion
        #region Método Rodoviário

        /// <summary>
        /// Serializes the road modal built by Rodo and returns its root element, which Modal places
        /// into infModal.Any. Only documents of type 6 come here.
        /// </summary>
        private XmlElement Rodoviario(Types.CTeEnvio cteEnvio)
        {
            try
            {
                XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
                namespaces.Add("", "http://www.portalfiscal.inf.br/cte");
                // The road modal is serialized separately with the CT-e namespace as the default
                // (empty prefix), so that its root element can be placed in infModal.Any.
                return Helper.XML.Serializer(typeof(CTe.XML.rodo), Rodo(cteEnvio), namespaces).DocumentElement;
            }
            catch (InvalidCastException error)
            {
                Util.GravaMensagem(error.Message);
                throw new InvalidCastException(error.Message);
            }
            catch (InvalidOperationException)
            {
                // InvalidOperationException passes through unchanged and unlogged. Modal and the
                // detail builders then hand it on to Add, which cancels the document instead of
                // stopping the batch.
                throw;
            }
            catch (Exception error)
            {
                Util.GravaMensagem(error.Message);
                throw new Exception(error.Message);
            }
        }

        /// <summary>
        /// Builds the road modal object from the record: the registration, the expected delivery
        /// date and the load type, plus vehicles and drivers for Item1 loads.
        /// </summary>
        protected CTe.XML.rodo Rodo(Types.CTeEnvio cteEnvio)
        {
            try
            {
                CTe.XML.rodo rodo = new CTe.XML.rodo();
                // RNTRC and dPrev are copied as stored strings, and no format check happens here.
                rodo.RNTRC = cteEnvio.NumeroRNTRC;
                rodo.dPrev = cteEnvio.DtPrevisaoEntrega;
                // Lotacao must hold the exact name of a rodoLota member, or Enum.Parse throws an
                // ArgumentException. That exception reaches Add as a plain Exception and aborts
                // the batch rather than cancelling the document.
                rodo.lota = (CTe.XML.rodoLota) Enum.Parse(typeof (CTe.XML.rodoLota), cteEnvio.Lotacao);
                // CIOT is always left null, so no CIOT element is written.
                rodo.CIOT = null;
                // Vehicles and drivers are filled only for rodoLota.Item1. In every other case
                // veic and moto stay null.
                if (rodo.lota == CTe.XML.rodoLota.Item1)
                {
                    rodo.veic = Veiculos(cteEnvio.Veiculo, cteEnvio.Carreta1, cteEnvio.Carreta2, cteEnvio.Carreta3, cteEnvio.CNPJ);
                    rodo.moto = Motoristas(cteEnvio.Grupo, cteEnvio.Empresa, cteEnvio.Filial, cteEnvio.Unidade, cteEnvio.DiferenciadorNumero, cteEnvio.SerieConhecimento, cteEnvio.Numero);
                }
                return rodo;
            }
            catch (InvalidCastException error)
            {
                Util.GravaMensagem(error.Message);
                throw new InvalidCastException(error.Message);
            }
            catch (InvalidOperationException)
            {
                throw;
            }
            catch (Exception error)
            {
                Util.GravaMensagem(error.Message);
                throw new Exception(error.Message);
            }
        }

        private List<CTe.XML.rodoOcc> OrdensColetaAssociadas(Types.CTeEnvio cteEnvio)
        {
            List<CTe.XML.rodoOcc> lista = new List<CTe.XML.rodoOcc>();
            // The list is created empty just above, so this loop never runs and the method always
            // returns an empty list.
            foreach (CTe.XML.rodoOcc ocorrencia in lista)
            {
                ocorrencia.serie = Convert.ToString(cteEnvio.SerieColeta);
                ocorrencia.nOcc = Convert.ToString(cteEnvio.NumeroColeta);
                ocorrencia.dEmi = Convert.ToString(cteEnvio.DtEmiColeta);
                ocorrencia.emiOcc.CNPJ = cteEnvio.CnpjColeta;
                ocorrencia.emiOcc.IE = cteEnvio.CnpjColeta;
                ocorrencia.emiOcc.cInt = null;
                ocorrencia.emiOcc.UF = (Common.XML.TUf)Enum.Parse(typeof(Common.XML.TUf), cteEnvio.UfColeta);
                ocorrencia.emiOcc.fone = cteEnvio.FoneColeta;
                lista.Add(ocorrencia);
            }
            return lista;
        }

        /// <summary>
        /// Builds the issuer of a collection order from plain arguments. The state text must
        /// resolve to a TUf member, or Enum.Parse throws ArgumentException.
        /// </summary>
        private CTe.XML.rodoOccEmiOcc EmissorOcorrencia(string pCnpj, string pCodigoInterno, string pInscricaoEstadual, string pUF, string pFone)
        {
            return new CTe.XML.rodoOccEmiOcc
            {
                CNPJ = pCnpj,
                cInt = pCodigoInterno,
                IE = pInscricaoEstadual,
                UF = (Common.XML.TUf)Enum.Parse(typeof(Common.XML.TUf), pUF),
                fone = pFone
            };
        }
        
        /// <summary>
        /// Looks up the tractor and up to three trailers by plate. It builds one rodoVeic for each
        /// vehicle the lookup returns, in the order the lookup returns them.
        /// </summary>
        private List<CTe.XML.rodoVeic> Veiculos(string  pVeiculo, string  pCarreta1, string  pCarreta2, string  pCarreta3, string pCnpjEmitente)
        {
            try
            {
                List<CTe.XML.rodoVeic> lista = new List<CTe.XML.rodoVeic>();
                // The plates are passed to the vehicle lookup as a single comma-separated list of
                // quoted values built by RetornaPlacaList.
                foreach (Types.Veiculo veiculo in new BLL.Veiculo().Select(RetornaPlacaList(pVeiculo, pCarreta1, pCarreta2, pCarreta3)))
                {
                    // Every vehicle field that is an enum in the XML model is parsed from the
                    // vehicle's text with Enum.Parse. A value that does not resolve throws
                    // ArgumentException, which leaves this method as a plain Exception and stops
                    // the batch. The owner block is added only when the first ten characters of
                    // the emitter's CNPJ and the owner's number differ. For example, owner
                    // 12345678000190 against emitter 12345678000271 compares 1234567800 with
                    // 1234567800, so prop stays null.
                    lista.Add(new CTe.XML.rodoVeic
                              {
                                  cInt = null,
                                  RENAVAM = veiculo.Renavam,
                                  placa = veiculo.Placa,
                                  tara = Convert.ToString(veiculo.Tara),
                                  capKG = Convert.ToString(veiculo.CapacidadeCarga),
                                  capM3 = Convert.ToString(veiculo.CapacidadeM3),
                                  tpProp = (CTe.XML.rodoVeicTpProp)Enum.Parse(typeof(CTe.XML.rodoVeicTpProp), veiculo.TipoFrota),
                                  tpVeic = (CTe.XML.rodoVeicTpVeic)Enum.Parse(typeof(CTe.XML.rodoVeicTpVeic), veiculo.Tracao),
                                  tpRod = (CTe.XML.rodoVeicTpRod)Enum.Parse(typeof(CTe.XML.rodoVeicTpRod), veiculo.TipoRodado),
                                  tpCar = (CTe.XML.rodoVeicTpCar)Enum.Parse(typeof(CTe.XML.rodoVeicTpCar), veiculo.TipoCarroceria),
                                  UF = (Common.XML.TUf)Enum.Parse(typeof(Common.XML.TUf), veiculo.UfEmplacamento),
                                  prop = (pCnpjEmitente.Substring(0, 10) != veiculo.ProprietarioVeiculoCnpjCpf.Substring(0, 10) 
                                  ? Proprietario(veiculo.ProprietarioVeiculoCnpjCpf, veiculo.ProprietarioVeiculoRNTRC, veiculo.ProprietarioVeiculoNome, veiculo.ProprietarioVeiculoInscricaoEstadual, veiculo.UfEmplacamento, veiculo.ProprietarioVeiculoTipo) : null)
                              });
                }
                return lista;
            }
            catch (InvalidCastException error)
            {
                throw new InvalidCastException(error.Message);
            }
            catch (InvalidOperationException)
            {
                throw;
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }
        }

        /// <summary>
        /// Builds the plate filter for the vehicle lookup from the tractor plate and the three
        /// trailer plates.
        /// </summary>
        private string RetornaPlacaList(string pVeiculo, string pCarreta1, string pCarreta2, string pCarreta3)
        {
            try
            {
                StringBuilder plac = new StringBuilder();
                // Each plate that is neither null nor empty is wrapped in single quotes and
                // followed by a comma. A skipped plate leaves no gap, so a tractor T with only the
                // second trailer C2 gives "'T','C2'" once the last comma is removed.
                if (!string.IsNullOrEmpty(pVeiculo)) plac.Append(string.Format("'{0}',", pVeiculo));
                if (!string.IsNullOrEmpty(pCarreta1)) plac.Append(string.Format("'{0}',", pCarreta1));
                if (!string.IsNullOrEmpty(pCarreta2)) plac.Append(string.Format("'{0}',", pCarreta2));
                if (!string.IsNullOrEmpty(pCarreta3)) plac.Append(string.Format("'{0}',", pCarreta3));
                // This drops the trailing comma. For example, plates A and B give "'A','B'". When
                // all plates are empty, the result is an empty string.
                if (plac.Length >= 1)
                    plac.Remove(plac.ToString().Length - 1, 1);
                return plac.ToString();
            }
            catch (InvalidCastException error)
            {
                throw new InvalidCastException(error.Message);
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }
        }
        
        /// <summary>
        /// Builds the vehicle owner block. The uf argument receives the vehicle's plate state from
        /// Veiculos, not a separate owner state. The owner type text must resolve to a
        /// rodoVeicPropTpProp member.
        /// </summary>
        private CTe.XML.rodoVeicProp Proprietario(string cnpjCpf, string rntrc, string razaoSocial, string inscricaoEstadual, string uf, string tipoProprietario)
        {
            try
            {
                return new CTe.XML.rodoVeicProp
                       {
                           Item = cnpjCpf,
                           ItemElementName = (Common.XML.ItemChoiceType)((cnpjCpf.Length < 14) ? (int)Common.XML.ItemChoiceType.CPF : (int)Common.XML.ItemChoiceType.CNPJ),
                           RNTRC = rntrc,
                           xNome = razaoSocial,
                           IE = ProprietarioVeiculoInscricaoEstadual(inscricaoEstadual, cnpjCpf),
                           UF = (Common.XML.TUf)Enum.Parse(typeof(Common.XML.TUf), uf),
                           tpProp = (CTe.XML.rodoVeicPropTpProp)Enum.Parse(typeof(CTe.XML.rodoVeicPropTpProp), tipoProprietario)
                       };
            }
            catch (InvalidCastException error)
            {
                throw new InvalidCastException(error.Message);
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }
        }

        private string ProprietarioVeiculoInscricaoEstadual(string inscricaoEstadual, string cnpjCpf)
        {
            // Numbers shorter than 14 characters are treated as CPF and all others as CNPJ, the
            // same rule Proprietario uses. The result only feeds the ISENTO test below.
            var itemChoiceType = (Common.XML.ItemChoiceType) ((cnpjCpf.Length < 14) ? (int) Common.XML.ItemChoiceType.CPF : (int) Common.XML.ItemChoiceType.CNPJ);
            // Both branches only test for "ISENTO", so any other value is passed through. An
            // "ISENTO" registration is sent as nine zeros.
            if (((itemChoiceType == Common.XML.ItemChoiceType.CNPJ) && (inscricaoEstadual != "ISENTO")) || ((itemChoiceType == Common.XML.ItemChoiceType.CPF) && (inscricaoEstadual != "ISENTO")))
                return inscricaoEstadual;
            return "000000000";
        }

        /// <summary>
        /// Loads the drivers linked to the document, identified by group, company, branch, unit,
        /// number differentiator, series and number. Each driver becomes one rodoMoto holding a CPF
        /// and a name, so an empty lookup gives an empty list.
        /// </summary>
        private List<CTe.XML.rodoMoto> Motoristas(int grupo, int empresa, int filial, int unidade, int diferenciador, int serie, int numero)
        {
            try
            {
                List<CTe.XML.rodoMoto> lista = new List<CTe.XML.rodoMoto>();
                foreach (Types.Motorista motorista in new BLL.Motorista().Select(grupo, empresa, filial, unidade, diferenciador, serie, numero))
                    lista.Add(new CTe.XML.rodoMoto { CPF = motorista.CPF, xNome = motorista.Nome });
                return lista;
            }
            catch (InvalidCastException error)
            {
                throw new InvalidCastException(error.Message);
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }
        }

        #endregion
        #region Método Remetente

        /// <summary>
        /// Builds the sender block with the same CPF/CNPJ, contributor and environment rules as the
        /// recipient, and adds the sender's invoices as Items. Unlike the expeditor and receiver,
        /// an empty sender number is not treated as absent.
        /// </summary>
        public CTe.XML.TCTeInfCteRem RetornaRemetente(Types.CTeEnvio cteEnvio)
        {
            try
            {
                CTe.XML.TCTeInfCteRem remetente = new CTe.XML.TCTeInfCteRem();
                remetente.Item = cteEnvio.CnpjcpfRemetente;
                remetente.ItemElementName =
                    (Common.XML.ItemChoiceType1)
                    ((cteEnvio.CnpjcpfRemetente.Length < 14) ? (int)Common.XML.ItemChoiceType1.CPF : (int)Common.XML.ItemChoiceType1.CNPJ);
                if (new Cadastro().ContribuinteICMS(cteEnvio.CnpjcpfRemetente))
                {
                    remetente.IE = cteEnvio.InscricaoEstadualRemetente;
                }
                else
                {
                    remetente.IE = string.Empty;
                }
                if (cteEnvio.AmbienteEmissaoCTe == "Item1")
                {
                    remetente.xNome = cteEnvio.RazaoSocialRemetente;
                }
                else
                {
                    remetente.xNome = "CT-E EMITIDO EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL";
                }
                remetente.fone = cteEnvio.FoneRemetente;
                // Items holds whatever object list RetornaNotaFiscal returns for this document.
                // Conhecimento_NotaFiscal therefore decides the invoice element types, not this
                // method.
                remetente.Items = RetornaNotaFiscal(cteEnvio);
                remetente.enderReme = RetornaEndereco(cteEnvio.EnderecoRemetente,
                                                    cteEnvio.NumeroEnderecoRemetente,
                                                    cteEnvio.ComplementoRemetente,
                                                    cteEnvio.BairroRemetente,
                                                    cteEnvio.CodigoIBGERemetente,
                                                    cteEnvio.CidadeRemetente,
                                                    cteEnvio.CepRemetente,
                                                    cteEnvio.UfRemetente,
                                                    cteEnvio.PaisRemetente);
                return remetente;
            }
            catch (InvalidCastException error)
            {
                throw new InvalidCastException(error.Message);
            }
            catch (InvalidOperationException)
            {
                // An InvalidOperationException from the invoice lookup is passed through
                // untouched. It reaches Add with its type intact and cancels only this document.
                throw;
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }
        }

        #endregion
        #region Método Expedidor

        /// <summary>
        /// Builds the expeditor block, or returns null so that no exped element is written.
        /// </summary>
        public CTe.XML.TCTeInfCteExped RetornaExpedidor(Types.CTeEnvio cteEnvio)
        {
            try
            {
                // Only an exact empty string means there is no expeditor. Any other value,
                // including a short number, builds the block.
                if (cteEnvio.CnpjcpfExpedidor != string.Empty)
                {
                    CTe.XML.TCTeInfCteExped expedidor = new CTe.XML.TCTeInfCteExped();
                    expedidor.Item = cteEnvio.CnpjcpfExpedidor;
                    expedidor.ItemElementName =
                        (CTe.XML.ItemChoiceType3)
                        ((cteEnvio.CnpjcpfExpedidor.Length < 14) ? (int)CTe.XML.ItemChoiceType3.CPF : (int)CTe.XML.ItemChoiceType3.CNPJ);
                    if (new Cadastro().ContribuinteICMS(cteEnvio.CnpjcpfExpedidor))
                    {
                        expedidor.IE = cteEnvio.InscricaoEstadualExpedidor;
                    }
                    else
                    {
                        expedidor.IE = string.Empty;
                    }
                    if (cteEnvio.AmbienteEmissaoCTe == "Item1")
                    {
                        expedidor.xNome = cteEnvio.RazaoSocialExpedidor;
                    }
                    else
                    {
                        expedidor.xNome = "CT-E EMITIDO EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL";
                    }
                    expedidor.fone = cteEnvio.FoneExpedidor;

                    expedidor.enderExped = RetornaEndereco(cteEnvio.EnderecoExpedidor,
                                                           cteEnvio.NumeroEnderecoExpedidor,
                                                           cteEnvio.ComplementoExpedidor,
                                                           cteEnvio.BairroExpedidor,
                                                           cteEnvio.CodigoIBGEExpedidor,
                                                           cteEnvio.CidadeExpedidor,
                                                           cteEnvio.CepExpedidor,
                                                           cteEnvio.UfExpedidor,
                                                           cteEnvio.PaisExpedidor);
                    return expedidor;
                }
                return null;
            }
            catch (InvalidCastException error)
            {
                throw new InvalidCastException(error.Message);
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }
        }
        #endregion
        #region Método Complemento
        /// <summary>
        /// Builds the complement block from the record's observations and route.
        /// </summary>
        public CTe.XML.TCTeInfCteCompl RetornaComplemento(Types.CTeEnvio cteEnvio)
        {
            try
            {
                CTe.XML.TCTeInfCteCompl complemento = new CTe.XML.TCTeInfCteCompl();
                // xObs and ListaObservacao each query the stored observations separately, xObs
                // with type 2 and ListaObservacao with type 1. Both read the per-document
                // parameter field that Conhecimentos sets.
                complemento.xObs = xObs(cteEnvio);
                complemento.ObsCont = ListaObservacao(cteEnvio);
                // The route block is created every time but attached only when Rota has text.
                // Otherwise fluxo stays null and is omitted.
                CTe.XML.TCTeInfCteComplFluxo fluxo = new CTe.XML.TCTeInfCteComplFluxo();
                if (!string.IsNullOrEmpty(cteEnvio.Rota))
                {
                    fluxo.xRota = cteEnvio.Rota;
                    complemento.fluxo = fluxo;
                }
                return complemento;
            }
            catch (InvalidCastException error)
            {
                throw new InvalidCastException(error.Message);
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }
        }

        /// <summary>
        /// Builds the ObsCont entries in a fixed order: the stored type 1 observations, the
        /// standard observation, the typed observation, the route description and, when the
        /// technical note applies, the approximate tax text. Each entry goes through Observacao,
        /// which cuts the text to 160 characters.
        /// </summary>
        private List<CTe.XML.TCTeInfCteComplObsCont> ListaObservacao(Types.CTeEnvio cteEnvio)
        {
            List<CTe.XML.TCTeInfCteComplObsCont> lista = new List<CTe.XML.TCTeInfCteComplObsCont>();
            Conhecimento_ObsXML ObsXML = new Conhecimento_ObsXML();
            // Observations of type 1 go to ObsCont as field/text pairs. Type 2 observations are
            // joined into xObs instead. Entries with empty text are skipped.
            foreach (CTe.XML.TCTeInfCteComplObsCont observacao in ObsXML.RetornaObservacoesDocumento(cteEnvio.Grupo, cteEnvio.Empresa, cteEnvio.Filial, cteEnvio.Unidade, cteEnvio.DiferenciadorNumero, cteEnvio.Serie, cteEnvio.Numero, cteEnvio.TipoDocumento, 1))
            {
                if (!string.IsNullOrEmpty(observacao.xTexto)) lista.Add(Observacao(observacao.xCampo, observacao.xTexto));
            }
            
            //REcuperando as Observações Padrão
            if (!string.IsNullOrEmpty(cteEnvio.ObservacaoPadrao)) lista.Add(Observacao("ObservacaoPadrao", cteEnvio.ObservacaoPadrao));
            // EnviarObservacaoDigitadaXml == 1 sends the typed observation as an ObsCont entry.
            // The value 2 places it in xObs instead.
            if (!string.IsNullOrEmpty(cteEnvio.ObservacaoDigitada) && CadastroVinculoParametroTipoDocumento.EnviarObservacaoDigitadaXml == 1)
                lista.Add(Observacao("ObservacaoDigitada", cteEnvio.ObservacaoDigitada));

            // RotaDescricao is sent as an observation named Rota. This is separate from the route
            // code that RetornaComplemento puts into fluxo.
            if (!string.IsNullOrEmpty(cteEnvio.RotaDescricao))
            {
                lista.Add(Observacao("Rota", cteEnvio.RotaDescricao));
            }

            //Nota técnica 013
            if (BLL.CTe.NotaTecnicaCTE.ImplementarNT2013005())
            {
                // The approximate tax text is added under the field name LeidaTransparencia only
                // when NotaTecnicaCTE.ImplementarNT2013005 returns true. Otherwise it is dropped
                // even when filled.
                if (!string.IsNullOrEmpty(cteEnvio.ObservacaoValorAproximadoTributos))
                    lista.Add(Observacao("LeidaTransparencia", cteEnvio.ObservacaoValorAproximadoTributos));
            }
            return lista;
        }

        /// <summary>
        /// Builds one ObsCont pair. Text longer than 160 characters is cut to its first 160
        /// characters and then trimmed, so a 200-character text whose 160th character is a space
        /// ends without that space. Shorter text is kept untouched, including any surrounding
        /// spaces. A null text would throw, so every caller checks for empty text first.
        /// </summary>
        private CTe.XML.TCTeInfCteComplObsCont Observacao(string pCampo, string pTexto)
        {
            try
            {
                return new CTe.XML.TCTeInfCteComplObsCont
                       {
                           xCampo = pCampo,
                           xTexto = pTexto.Length > 160 ? pTexto.Substring(0, 160).Trim() : pTexto
                       };
            }
            catch (InvalidCastException error)
            {
                throw new InvalidCastException(error.Message);
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }
        }
        /// <summary>
        /// Builds the free-text xObs value by joining three parts with ", ". The plate text comes
        /// first when the company parameter asks for it, then the typed observation when the
        /// document-type setting is 2, then the stored type 2 observations.
        /// </summary>
        private string xObs(Types.CTeEnvio cteEnvio)
        {
            StringBuilder sb = new StringBuilder();
            // cteEnvio.Observacao is used as the plate text here. It is compared against
            // string.Empty, so a null value passes the check and prints the label with a blank
            // plate.
            if (Types.Empresa_Parametro.EnviarPlacaVeiculoNaObservacaoXML && cteEnvio.Observacao != string.Empty)
                sb.Append(string.Format("Placa do veiculo: {0}", cteEnvio.Observacao));
            // Setting 2 is the counterpart of setting 1 in ListaObservacao, and it puts the typed
            // observation here instead of into ObsCont. With any other setting, the typed
            // observation is sent in neither place.
            if (CadastroVinculoParametroTipoDocumento.EnviarObservacaoDigitadaXml == 2)
            {
                if (sb.Length > 0)
                    sb.Append(", " + cteEnvio.ObservacaoDigitada);
                else
                    sb.Append(cteEnvio.ObservacaoDigitada);
            }

            Conhecimento_ObsXML ObsXML = new Conhecimento_ObsXML();
            foreach (CTe.XML.TCTeInfCteComplObsCont observacao in ObsXML.RetornaObservacoesDocumento(cteEnvio.Grupo, cteEnvio.Empresa, cteEnvio.Filial, cteEnvio.Unidade, cteEnvio.DiferenciadorNumero, cteEnvio.Serie, cteEnvio.Numero, cteEnvio.TipoDocumento, 2))
            {
                // Parts are joined with ", ". For example, a plate, a typed note and "X" give
                // "Placa do veiculo: P, nota, X".
                if (sb.Length > 0)
                {
                    if (!string.IsNullOrEmpty(observacao.xTexto)) sb.Append(", " + observacao.xTexto);
                }
                else
                {
                    if (!string.IsNullOrEmpty(observacao.xTexto)) sb.Append(observacao.xTexto);
                }
            }

            // An empty result returns null, so no xObs element is emitted.
            if (sb.Length > 0)
                return sb.ToString();
            else
                return null;
        }
        #endregion
        #region Serializar CTE

        /// <summary>
        /// Entry point for a batch. It wraps the documents built by Conhecimentos in the TEnviCTe
        /// envelope, with the state's layout version and the lot number as idLote. Cancelled
        /// documents are already missing from the CTe list, so the list can be empty.
        /// </summary>
        public CTe.XML.TEnviCTe ExportaConhecimentoXML(int pGrupo, int pEmpresa, int pTipoDocumento, long pNumeroLote, bool exportaXML, Types.Estado_ParametroDocumentoEletronico estado, int pCodigoUsuario)
        {
            try
            {
                // The layout version from the state parameters goes into the envelope. It also
                // reaches every document's infCte versao through Conhecimentos and Add.
                return new CTe.XML.TEnviCTe()
                       {
                           versao = estado.VersaoLayout,
                           idLote = pNumeroLote.ToString(),
                           CTe = Conhecimentos(pGrupo, pEmpresa, estado.Sigla, pTipoDocumento, pNumeroLote, exportaXML, estado.VersaoLayout, pCodigoUsuario)
                       };

            }
            catch (InvalidCastException error)
            {
                // Cast failures that escape the per-document handling keep their type and carry
                // the original exception as the inner exception.
                throw new InvalidCastException(error.Message, error);
            }
            catch (InvalidOperationException error)
            {
                // InvalidOperationException is rethrown as InvalidCastException with the original
                // error kept as its inner exception.
                throw new InvalidCastException(error.Message, error);
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }
        }

        /// <summary>
        /// Loads the records selected for the group, company, state, document type and lot. It
        /// builds one TCTe for each record that Add does not cancel. The xml flag is only passed on
        /// to the record selection.
        /// </summary>
        private List<CTe.XML.TCTe> Conhecimentos(int grupo, int empresa, string uf, int tipoDocumento, long lote, bool xml, string versao, int usuario)
        {
            try
            {
                List<CTe.XML.TCTe> Lista = new List<CTe.XML.TCTe>();
                // Records are built one at a time, in the order the selection returns them, and
                // the lot keeps that order.
                foreach (Types.CTeEnvio cte in new BLL.CTeEnvio().Select(grupo, empresa, uf, tipoDocumento, lote, xml))
                {
                    // This field is reassigned for every document before Add runs. ListaObservacao
                    // and xObs read it, so they see the settings of the document being built.
                    // Moving this line after Add would apply the previous document's settings.
                    CadastroVinculoParametroTipoDocumento = (new Cadastro_Vinculo_Parametrotipodocumento()).Select(cte.TipoDocumento, cte.ChaveAcesso);
                    // Add returns null when the document was cancelled instead of built, so only
                    // documents that built fully go into the batch. The others are left out, and
                    // the rest of the lot is still sent.
                    var lcte = new CTe.XML.TCTe(){ infCte = Add(cte, versao, usuario)};
                    if (lcte.infCte != null) Lista.Add(lcte);
                }
                return Lista;
            }
            catch (InvalidCastException error)
            {
                // InvalidCastException and InvalidOperationException that reach this level come
                // from outside Add's own handlers, such as the record and parameter lookups or
                // CancelaDocumento. Both are reported as InvalidCastException, with the original
                // as the inner exception.
                throw new InvalidCastException(error.Message, error);
            }
            catch (InvalidOperationException error)
            {
                throw new InvalidCastException(error.Message, error);
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }
        }

        /// <summary>
        /// Builds the complete infCte of one document, or cancels the document and returns null.
        /// The Id is the access key prefixed with "CTe". The object initializer calls the section
        /// builders in the order written, so a failure in an earlier section stops the later ones
        /// from running.
        /// </summary>
        private CTe.XML.TCTeInfCte Add(Types.CTeEnvio cte, string pVersaoLayout, int pCodigoUsuario)
        {
            try
            {
                // Each section builder below throws on bad data. Whichever one fails first decides
                // the exception type, and so whether the document is cancelled or the batch stops.
                return new CTe.XML.TCTeInfCte
                {
                    Id = string.Format("CTe{0}", cte.ChaveAcesso),
                    versao = pVersaoLayout,
                    ide = RetornaIde(cte),
                    compl = RetornaComplemento(cte),
                    emit = RetornaEmitente(cte),
                    rem = RetornaRemetente(cte),
                    exped = RetornaExpedidor(cte),
                    receb = RetornaRecebedor(cte),
                    dest = RetornaDestinatario(cte),
                    vPrest = RetornaValorPrestacao(cte),
                    imp = RetornaImpostos(cte),
                    Items = RetornaDetalhamento(cte)
                };
            }
            catch (InvalidCastException error)
            {
                // A cast or enum parse failure in any section cancels this document through
                // CancelaDocumento, and Add then returns null. Any other exception type is
                // rethrown and aborts the whole batch.
                CancelaDocumento(cte, pCodigoUsuario, error.Message);
            }
            catch (InvalidOperationException error)
            {
                // InvalidOperationException is handled the same way as a cast failure. This
                // includes one carried up unchanged from the modal, invoice or detail builders,
                // and the document is cancelled with its message as the reason.
                CancelaDocumento(cte, pCodigoUsuario, error.Message);
            }
            catch (Exception error)
            {
                // Any other exception type is rethrown and stops the batch. An example is the
                // ArgumentException from an unknown enum name, which reaches here already as a
                // plain Exception.
                throw new Exception(error.Message);
            }
            // This line is reached only after a successful cancellation in one of the handlers
            // above. Conhecimentos reads the null as a signal to leave this document out.
            return null;
        }

        /// <summary>
        /// Cancels a document that could not be built, using the build error's message as the
        /// reason. Nothing is cancelled unless the integrity check passes first.
        /// </summary>
        private void CancelaDocumento(Types.CTeEnvio cte, int pCodigoUsuario, string pMotivoCancelamento)
        {
            // The same DocumentoEletronicoCancelamento instance runs both the integrity check and
            // the cancellation.
            BLL.DocumentoEletronicoCancelamento DocCancelamento = new DocumentoEletronicoCancelamento();
            // The integrity check runs first. The cancellation is recorded only when the check
            // returns null or an empty string. Any other text is logged with the reason and thrown
            // as an Exception, which stops the batch.
            string retorno =
                DocCancelamento.VerificaIntegridadeCancelarDeletarAlterar(cte.TipoDocumento, cte.Grupo, cte.Empresa,
                                                            cte.Filial, cte.Unidade, cte.CNPJ, Convert.ToDateTime(cte.DtEmissao),
                                                            1, cte.DiferenciadorNumero, cte.SerieConhecimento,
                                                            cte.Numero, pCodigoUsuario);
            if (string.IsNullOrEmpty(retorno))
            {
                // DtEmissao is converted again with Convert.ToDateTime, as in the integrity check,
                // so it must be a date string the current culture can parse. A conversion failure
                // is thrown from inside Add's handler, passes by Add's other handlers and stops
                // the batch.
                DocCancelamento.CancelaDocumento(cte.TipoDocumento, cte.Grupo, cte.Empresa, cte.Filial, cte.Unidade, null,
                                                cte.DiferenciadorNumero, cte.SerieConhecimento, cte.Numero, pCodigoUsuario,
                                                pMotivoCancelamento, Convert.ToDateTime(cte.DtEmissao));
            }
            else
            {
                Util.GravaMensagem(string.Format("Motivo para cancelar: {0} - Retorno integridade: {1}", pMotivoCancelamento, retorno));
                // This is a plain Exception raised inside a catch block of Add, so it propagates
                // past Add's own handlers to the caller.
                throw new Exception(retorno);
            }
        }

        /// <summary>
        /// Serializes the air modal with the CT-e namespace as the default prefix, the same way
        /// Rodoviario does. It returns the root element for infModal.Any.
        /// </summary>
        private XmlElement Aereo(Types.CTeEnvio cteEnvio)
        {
            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            namespaces.Add("", "http://www.portalfiscal.inf.br/cte");
            // The class, tariff code and value are fixed at "classe", "tarifa" and 0. Apart from
            // road (type 6), every document type takes this air branch.
            return Helper.XML.Serializer(typeof(CTe.XML.aereo), AereoModal(cteEnvio.DtPrevisaoEntrega, cteEnvio.LojaAgenteEmissor, cteEnvio.CodigoIATA, "classe", "tarifa", 0), namespaces).DocumentElement;
        }

        /// <summary>
        /// Builds the air modal. nMinu and nOCA are always null, and an empty delivery forecast
        /// becomes null so that no dPrev is written. The agent store and IATA code are copied as
        /// given.
        /// </summary>
        protected CTe.XML.aereo AereoModal(string previsaoEntrega, string lojaAgenteEmissor, string codigoIATA, string classe, string tarifa, decimal valor)
        {
            return new CTe.XML.aereo
                   {
                       nMinu = null,
                       nOCA = null,
                       dPrev = previsaoEntrega != string.Empty ? previsaoEntrega : null,
                       xLAgEmi = lojaAgenteEmissor,
                       cIATA = codigoIATA,
                       tarifa = Tarifa(classe, tarifa, valor)
                   };
        }

        /// <summary>
        /// Builds the tariff block. The value is written with two decimals and a dot, so the fixed
        /// 0 from Aereo becomes "0.00".
        /// </summary>
        private CTe.XML.aereoTarifa Tarifa(string classe, string tarifa, decimal valor)
        {
            try
            {
                return new CTe.XML.aereoTarifa
                       {
                           CL = classe,
                           cTar = tarifa,
                           vTar = valor.ToString("0.00", CultureInfo.InvariantCulture)
                       };
            }
            catch (InvalidCastException error)
            {
                throw new InvalidCastException(error.Message);
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }
        }
        #endregion
        #region Método Ide

        /// <summary>
        /// Builds the identification block. Most fields are enum values parsed from the record's
        /// text with Enum.Parse, so each of those strings must name a member of its enum, as the
        /// environment text "Item1" does. A value that does not resolve throws ArgumentException
        /// and stops the batch.
        /// </summary>
        public CTe.XML.TCTeInfCteIde RetornaIde(Types.CTeEnvio cteEnvio)
        {
            try
            {
                // cCT takes eight characters starting at index 35 of the access key. For a
                // 44-character key, these are the eight characters just before the last one. A key
                // shorter than 43 characters makes Substring throw. serie comes from Serie, while
                // the driver, invoice and cancellation lookups use SerieConhecimento. dhEmi is
                // DtEmissao copied as text.
                CTe.XML.TCTeInfCteIde ide = new CTe.XML.TCTeInfCteIde
                                            {
                                                cUF = (Common.XML.TCodUfIBGE)Enum.Parse(typeof(Common.XML.TCodUfIBGE), cteEnvio.CodigoIBGEEstado),
                                                cCT = cteEnvio.ChaveAcesso.Substring(35, 8),
                                                CFOP = cteEnvio.NaturezaOperacao.ToString(),
                                                natOp = cteEnvio.NaturezaOperacaoDescricao.Trim(),
                                                forPag = (CTe.XML.TCTeInfCteIdeForPag)Enum.Parse(typeof(CTe.XML.TCTeInfCteIdeForPag), cteEnvio.PagadorFrete),
                                                mod = (CTe.XML.TModCT)Enum.Parse(typeof(CTe.XML.TModCT), cteEnvio.Modelo),
                                                serie = cteEnvio.Serie.ToString(),
                                                nCT = Convert.ToString(cteEnvio.Numero),
                                                dhEmi = cteEnvio.DtEmissao,
                                                tpImp = (CTe.XML.TCTeInfCteIdeTpImp)Enum.Parse(typeof(CTe.XML.TCTeInfCteIdeTpImp), cteEnvio.OrientacaoFormularioDocumentoEletronico),
                                                tpEmis = (CTe.XML.TCTeInfCteIdeTpEmis)Enum.Parse(typeof(CTe.XML.TCTeInfCteIdeTpEmis), cteEnvio.FormaEmissao),
                                                cDV = cteEnvio.DigitoChaveAcesso,
                                                tpAmb = (Common.XML.TAmb)Enum.Parse(typeof(Common.XML.TAmb), cteEnvio.AmbienteEmissaoCTe),
                                                tpCTe =(CTe.XML.TFinCTe)Enum.Parse(typeof(CTe.XML.TFinCTe), cteEnvio.TpCTe),
                                                procEmi = (Common.XML.TProcEmi)Enum.Parse(typeof(Common.XML.TProcEmi), cteEnvio.ProcEmi),
                                                verProc = cteEnvio.VersaoSistema,
                                                cMunEnv = cteEnvio.CodigoIBGECidadeEmissor.ToString(),
                                                xMunEnv = cteEnvio.CidadeEmissor,
                                                UFEnv = (Common.XML.TUf)Enum.Parse(typeof(Common.XML.TUf), cteEnvio.EstadoEmissor),
                                                modal = (CTe.XML.TModTransp)Enum.Parse(typeof(CTe.XML.TModTransp), cteEnvio.TipoFreteModal),
                                                tpServ = (CTe.XML.TCTeInfCteIdeTpServ)Enum.Parse(typeof(CTe.XML.TCTeInfCteIdeTpServ), cteEnvio.TipoServico),
                                                cMunIni = Convert.ToString(cteEnvio.CodigoIBGECidadeInicio),
                                                xMunIni = cteEnvio.CidadeInicio,
                                                UFIni = (Common.XML.TUf)Enum.Parse(typeof(Common.XML.TUf), cteEnvio.EstadoInicio),
                                                cMunFim = Convert.ToString(cteEnvio.CodigoIBGECidadeFim),
                                                xMunFim = cteEnvio.CidadeFim,
                                                UFFim = (Common.XML.TUf)Enum.Parse(typeof(Common.XML.TUf), cteEnvio.EstadoFim),
                                                retira = (CTe.XML.TCTeInfCteIdeRetira)Enum.Parse(typeof(CTe.XML.TCTeInfCteIdeRetira), cteEnvio.ClienteRetiraDestino)
                                            };
                // In contingency, the contingency start time and reason come from the contingency
                // record for the issuer, document type and issue date. DtEmissao must parse as a
                // DateTime.
                if (cteEnvio.Contingencia)
                {
                    // DtEmissao is parsed with DateTime.Parse under the current culture to pick
                    // the contingency record for the issuer, document type and issue date.
                    Types.DocumentoEletronicoContingencia contigencia =
                        new BLL.DocumentoEletronicoContingencia().Select(cteEnvio.Grupo, cteEnvio.Empresa, cteEnvio.Filial, cteEnvio.TipoDocumento, DateTime.Parse(cteEnvio.DtEmissao));
                    // dhCont is formatted as year-month-day, then a literal T, then hours, minutes
                    // and seconds on a 24-hour clock, with no time zone offset.
                    ide.dhCont = contigencia.DtInicial.ToString("yyyy-MM-ddTHH:mm:ss");
                    ide.xJust = contigencia.DescricaoMotivo;
                }

                // Values 0 to 3 map one-to-one onto Toma03. The value 4 sends the full consignee
                // as Toma4. Any other value leaves Item unset.
                switch (cteEnvio.TomadorServico)
                {
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                        ide.Item = Tomador03(cteEnvio.TomadorServico);
                        break;
                    case 4:
                        ide.Item = TomadorOutros(cteEnvio.CNPJCPFConsignatario,
                                                  cteEnvio.IEConsignatario,
                                                  cteEnvio.RazaoSocialConsignatario,
                                                  cteEnvio.FoneConsignatario,
                                                  cteEnvio.EnderecoConsignatario,
                                                  cteEnvio.NumeroEnderecoConsignatario,
                                                  cteEnvio.ComplementoConsignatario,
                                                  cteEnvio.BairroConsignatario,
                                                  cteEnvio.CodigoIBGEConsignatario,
                                                  cteEnvio.CidadeConsignatario,
                                                  cteEnvio.CEPConsignatario,
                                                  cteEnvio.UFConsignatario,
                                                  cteEnvio.PaisConsignatario);
                        break;
                }
                return ide;
            }
            catch (InvalidCastException error)
            {
                throw new InvalidCastException(error.Message);
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }
        }

        /// <summary>
        /// Maps the taker codes 0 to 3 onto the four Toma03 members. RetornaIde calls it only with
        /// those values. Any other value would leave toma at its default.
        /// </summary>
        private CTe.XML.TCTeInfCteIdeToma03 Tomador03(int pTomadorServico)
        {
            try
            {
                CTe.XML.TCTeInfCteIdeToma03 tomador = new CTe.XML.TCTeInfCteIdeToma03();
                switch (pTomadorServico)
                {
                    case 0:
                        tomador.toma = CTe.XML.TCTeInfCteIdeToma03Toma.Item0;
                        break;
                    case 1:
                        tomador.toma = CTe.XML.TCTeInfCteIdeToma03Toma.Item1;
                        break;
                    case 2:
                        tomador.toma = CTe.XML.TCTeInfCteIdeToma03Toma.Item2;
                        break;
                    case 3:
                        tomador.toma = CTe.XML.TCTeInfCteIdeToma03Toma.Item3;
                        break;
                }
                return tomador;
            }
            catch (InvalidCastException error)
            {
                throw new InvalidCastException(error.Message);
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }
        }

        /// <summary>
        /// Builds the Toma4 block for a taker that is none of the four standard parties, with toma
        /// fixed at Item4. Unlike the party builders, it sends the IE and name as stored, with no
        /// contributor check and no homologation name.
        /// </summary>
        private CTe.XML.TCTeInfCteIdeToma4 TomadorOutros(string pCnpjCpfConsignatario, string pIEConsignatario, string pRazaoSocialConsignatario,
                                                            string pFoneConsignatario, string pEnderecoConsignatario,
                                                            string pNumeroEnderecoConsignatario, string pComplementoConsignatario, string pBairroConsignatario,
                                                            int pCodigoIBGEConsignatario, string pCidadeConsignatario, string pCepConsignatario,
                                                            string pUFConsignatario, string pPaisConsignatario)
        {
            try
            {
                return new CTe.XML.TCTeInfCteIdeToma4
                       {
                           toma = CTe.XML.TCTeInfCteIdeToma4Toma.Item4,
                           Item = pCnpjCpfConsignatario,
                           ItemElementName = (Common.XML.ItemChoiceType)((pCnpjCpfConsignatario.Length < 14) ? (int)Common.XML.ItemChoiceType.CPF : (int)Common.XML.ItemChoiceType.CNPJ),
                           IE = pIEConsignatario,
                           xNome = pRazaoSocialConsignatario,
                           fone = pFoneConsignatario,
                           enderToma = Endereco(pEnderecoConsignatario, pNumeroEnderecoConsignatario, pComplementoConsignatario,
                                                 pBairroConsignatario, pCodigoIBGEConsignatario, pCidadeConsignatario,
                                                 pCepConsignatario, pUFConsignatario, pPaisConsignatario)
                       };
            }
            catch (InvalidCastException error)
            {
                throw new InvalidCastException(error.Message);
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }
        }

        /// <summary>
        /// Address builder used only for the Toma4 taker. Unlike RetornaEndereco, it receives the
        /// CEP as text and sends it unchanged, without padding it to eight digits.
        /// </summary>
        private CTe.XML.TEnderecoCTe Endereco(string logradouro, string numero,
                                                      string complemento, string bairro,
                                                      int ibge, string municipio,
                                                      string cep, string uf, string pais)
        {
            return new CTe.XML.TEnderecoCTe
                   {
                       xLgr = logradouro,
                       nro = numero,
                       xCpl = complemento,
                       xBairro = bairro,
                       cMun = Convert.ToString(ibge),
                       xMun = municipio,
                       CEP = cep,
                       UF = (Common.XML.TUf)Enum.Parse(typeof(Common.XML.TUf), uf),
                       xPais = pais
                   };
        }
        #endregion
        #region Método Emitente

        /// <summary>
        /// Builds the emitter block from the company fields of the record. The name and IE are sent
        /// as stored in every environment, because the homologation text replacement applies only
        /// to the other parties.
        /// </summary>
        public CTe.XML.TCTeInfCteEmit RetornaEmitente(Types.CTeEnvio cteEnvio)
        {
            try
            {
                return new CTe.XML.TCTeInfCteEmit
                       {
                           CNPJ = cteEnvio.CNPJ,
                           IE = cteEnvio.IE,
                           xNome = cteEnvio.NomeEmpresa,
                           enderEmit = EmitenteEndereco(cteEnvio.Endereco,
                                                         cteEnvio.EnderecoNumero,
                                                         cteEnvio.Complemento,
                                                         cteEnvio.Bairro,
                                                         cteEnvio.CodigoIBGECidade,
                                                         cteEnvio.Cidade,
                                                         cteEnvio.CEP,
                                                         cteEnvio.UF,
                                                         cteEnvio.Fone)
                       };
            }
            catch (InvalidCastException error)
            {
                throw new InvalidCastException(error.Message);
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }
        }

        /// <summary>
        /// Builds the emitter address. The number and CEP arrive as integers. The CEP is
        /// left-padded with zeros to eight digits, so 1234567 becomes "01234567", and the number is
        /// written without padding. The phone is carried inside the address block.
        /// </summary>
        private CTe.XML.TEndeEmi EmitenteEndereco(string endereco, int numero,
                                                    string complemento, string bairro,
                                                    int ibge, string municipio,
                                                    int cep, string uf, string fone)
        {
            return new CTe.XML.TEndeEmi
                   {
                       xLgr = endereco,
                       nro = numero.ToString(),
                       xCpl = complemento,
                       xBairro = bairro,
                       cMun = ibge.ToString(),
                       xMun = municipio,
                       CEP = cep.ToString().PadLeft(8, '0'),
                       UF = (Common.XML.TUf)Enum.Parse(typeof(Common.XML.TUf), uf),
                       fone = fone
                   };
        }

        #endregion
        #region Destinatario
        #endregion
        #region Método Recebedor

        /// <summary>
        /// Builds the receiver block following the same rules as RetornaExpedidor. It returns null
        /// when the receiver number is exactly an empty string.
        /// </summary>
        public CTe.XML.TCTeInfCteReceb RetornaRecebedor(Types.CTeEnvio cteEnvio)
        {
            try
            {
                if (cteEnvio.CnpjcpfRecebedor != string.Empty)
                {
                    CTe.XML.TCTeInfCteReceb recebedor = new CTe.XML.TCTeInfCteReceb();
                    recebedor.Item = cteEnvio.CnpjcpfRecebedor;
                    recebedor.ItemElementName =
                        (CTe.XML.ItemChoiceType4)
                        ((cteEnvio.CnpjcpfRecebedor.Length < 14) ? (int)CTe.XML.ItemChoiceType4.CPF : (int)CTe.XML.ItemChoiceType4.CNPJ);
                    if (new Cadastro().ContribuinteICMS(cteEnvio.CnpjcpfRecebedor))
                    {
                        recebedor.IE = cteEnvio.InscricaoEstadualRecebedor;
                    }
                    else
                    {
                        recebedor.IE = string.Empty;
                    }
                    if (cteEnvio.AmbienteEmissaoCTe == "Item1")
                    {
                        recebedor.xNome = cteEnvio.RazaoSocialRecebedor;
                    }
                    else
                    {
                        recebedor.xNome = "CT-E EMITIDO EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL";
                    }
                    recebedor.fone = cteEnvio.FoneRecebedor;
                    recebedor.enderReceb = RetornaEndereco(cteEnvio.EnderecoRecebedor,
                                                            cteEnvio.NumeroEnderecoRecebedor,
                                                            cteEnvio.ComplementoRecebedor,
                                                            cteEnvio.BairroRecebedor,
                                                            cteEnvio.CodigoIBGERecebedor,
                                                            cteEnvio.CidadeRecebedor,
                                                            cteEnvio.CepRecebedor,
                                                            cteEnvio.UfRecebedor,
                                                            cteEnvio.PaisRecebedor);
                    return recebedor;
                }
                return null;
            }
            catch (InvalidCastException error)
            {
                throw new InvalidCastException(error.Message);
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }
        }
        #endregion
        #region Método Notas Fiscais

        /// <summary>
        /// Delegates to Conhecimento_NotaFiscal, keyed by the document's group, company, branch,
        /// unit, number differentiator, SerieConhecimento, number and document type. The returned
        /// object list becomes the sender's Items.
        /// </summary>
        public List<object> RetornaNotaFiscal(Types.CTeEnvio cteEnvio)
        {
            try
            {
                Conhecimento_NotaFiscal NotaFiscal = new Conhecimento_NotaFiscal();
                return NotaFiscal.RetornaNotaFiscalDocumento(cteEnvio.Grupo, cteEnvio.Empresa, cteEnvio.Filial,
                                                              cteEnvio.Unidade, cteEnvio.DiferenciadorNumero, cteEnvio.SerieConhecimento,
                                                              cteEnvio.Numero, cteEnvio.TipoDocumento);
            }
            catch (InvalidCastException error)
            {
                throw new InvalidCastException(error.Message);
            }
            catch (InvalidOperationException)
            {
                // InvalidOperationException is rethrown as it is, so its type survives up to Add.
                throw;
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }
        }
        #endregion
        #region Método Valor da Prestação

        /// <summary>
        /// Builds the service value block: the total and receivable amounts plus the itemised
        /// components.
        /// </summary>
        public CTe.XML.TCTeInfCteVPrest RetornaValorPrestacao(Types.CTeEnvio cteEnvio)
        {
            try
            {
                CTe.XML.TCTeInfCteVPrest valorPrestacao = new CTe.XML.TCTeInfCteVPrest();
                // Amounts use two decimals and a dot whatever the server culture, so 1234.5
                // becomes "1234.50".
                valorPrestacao.vTPrest = cteEnvio.ValorTotalPrestacao.ToString("0.00", CultureInfo.InvariantCulture);
                valorPrestacao.vRec = cteEnvio.ValorAReceber.ToString("0.00", CultureInfo.InvariantCulture);
                List<CTe.XML.TCTeInfCteVPrestComp> compVlrPrestacao = ComponentesDoValorDaPrestacao(cteEnvio);
                valorPrestacao.Comp = compVlrPrestacao;
                return valorPrestacao;
            }
            catch (InvalidCastException error)
            {
                throw new InvalidCastException(error.Message);
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }
        }
        /// <summary>
        /// Lists the price components in a fixed order. Fifteen named fees and values come first,
        /// then up to four formula values named by the company configuration.
        /// </summary>
        private List<CTe.XML.TCTeInfCteVPrestComp> ComponentesDoValorDaPrestacao(Types.CTeEnvio cteEnvio)
        {
            try
            {
                var listaImpostos = new List<CTe.XML.TCTeInfCteVPrestComp>();
                listaImpostos.Add(CampoUsoLivre_vPrest("FretePeso", cteEnvio.ValorFretePeso));
                listaImpostos.Add(CampoUsoLivre_vPrest("FreteMercadoria", cteEnvio.ValorFreteMercadoria));
                listaImpostos.Add(CampoUsoLivre_vPrest("GRIS", cteEnvio.ValorTaxaGris));
                listaImpostos.Add(CampoUsoLivre_vPrest("SEC/CAT", cteEnvio.ValorTaxaSECCAT));
                listaImpostos.Add(CampoUsoLivre_vPrest("Ademe", cteEnvio.ValorTaxaAdeme));
                listaImpostos.Add(CampoUsoLivre_vPrest("TaxaDespacho", cteEnvio.ValorTaxaDespacho));
                listaImpostos.Add(CampoUsoLivre_vPrest("TaxaSeguro", cteEnvio.ValorTaxaSeguro));
                listaImpostos.Add(CampoUsoLivre_vPrest("TaxaEntrega", cteEnvio.ValorTaxaEntrega));
                listaImpostos.Add(CampoUsoLivre_vPrest("TaxaDescarga", cteEnvio.ValorTaxaDescarga));
                listaImpostos.Add(CampoUsoLivre_vPrest("TaxaReembolso", cteEnvio.ValorTaxaReembolso));
                listaImpostos.Add(CampoUsoLivre_vPrest("TaxaPedagio", cteEnvio.ValorTaxaPedagio));
                listaImpostos.Add(CampoUsoLivre_vPrest("ValorLiquido", cteEnvio.ValorLiquido));
                // ICMSOutros appears here as a price component, and it is also passed to
                // CTe.Impostos for the tax block.
                listaImpostos.Add(CampoUsoLivre_vPrest("ICMSOutros", cteEnvio.ValorICMSOutros));
                listaImpostos.Add(CampoUsoLivre_vPrest("AdValorem", cteEnvio.ValorAdicionalAdValorem));
                listaImpostos.Add(CampoUsoLivre_vPrest("CargaExpressa", cteEnvio.ValorAdicionalCargaExpressa));
                // Formula fields A to D are added only when the company has configured a name for
                // them. That name becomes xNome.
                if (!string.IsNullOrEmpty(Types.Empresa_Configuracao.NomeValorFreteFormulaA))
                    listaImpostos.Add(CampoUsoLivre_vPrest(Types.Empresa_Configuracao.NomeValorFreteFormulaA, cteEnvio.ValorFreteFormulaA));
                if (!string.IsNullOrEmpty(Types.Empresa_Configuracao.NomeValorFreteFormulaB))
                    listaImpostos.Add(CampoUsoLivre_vPrest(Types.Empresa_Configuracao.NomeValorFreteFormulaB, cteEnvio.ValorFreteFormulaB));
                if (!string.IsNullOrEmpty(Types.Empresa_Configuracao.NomeValorFreteFormulaC))
                    listaImpostos.Add(CampoUsoLivre_vPrest(Types.Empresa_Configuracao.NomeValorFreteFormulaC, cteEnvio.ValorFreteFormulaC));
                if (!string.IsNullOrEmpty(Types.Empresa_Configuracao.NomeValorFreteFormulaD))
                    listaImpostos.Add(CampoUsoLivre_vPrest(Types.Empresa_Configuracao.NomeValorFreteFormulaD, cteEnvio.ValorFreteFormulaD));
                return listaImpostos;
            }
            catch (InvalidCastException error)
            {
                throw new InvalidCastException(error.Message);
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }
        }
        /// <summary>
        /// Builds one component. For example, a value of 10.5 for "GRIS" gives xNome "GRIS" and
        /// vComp "10.50".
        /// </summary>
        private CTe.XML.TCTeInfCteVPrestComp CampoUsoLivre_vPrest(string campo, decimal valor)
        {
            try
            {
                // Zero or negative values return null. The null entries stay in the list returned
                // by ComponentesDoValorDaPrestacao.
                if (valor > 0)
                {
                    CTe.XML.TCTeInfCteVPrestComp imposto = new CTe.XML.TCTeInfCteVPrestComp
                                               {
                                                   xNome = campo,
                                                   vComp = valor.ToString("0.00", CultureInfo.InvariantCulture)
                                               };
                    return imposto;
                }
                return null;
            }
            catch (InvalidCastException error)
            {
                throw new InvalidCastException(error.Message);
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }
        }
        #endregion
        #region Método Endereço

        /// <summary>
        /// Shared address builder for the sender, expeditor, receiver and recipient. It pads the
        /// integer CEP to eight digits and writes the IBGE code as plain digits. The state text
        /// must name a TUf member.
        /// </summary>
        public CTe.XML.TEnderecoCTe RetornaEndereco(string pEndereco, string pNumero, string pComplemento, string pBairro,
                                                     int pCodigoIBGE, string pMunicipio, int pCEP, string pUF, string pPais)
        {
            try
            {
                return new CTe.XML.TEnderecoCTe
                       {
                           xLgr = pEndereco,
                           nro = pNumero,
                           xCpl = pComplemento,
                           xBairro = pBairro,
                           cMun = pCodigoIBGE.ToString(),
                           xMun = pMunicipio,
                           CEP = pCEP.ToString().PadLeft(8, '0'),
                           UF = (Common.XML.TUf)Enum.Parse(typeof(Common.XML.TUf), pUF),
                           xPais = pPais,
                       };
            }
            catch (InvalidCastException error)
            {
                throw new InvalidCastException(error.Message);
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }
        }
        #endregion
        #region Método Detalhamento

        /// <summary>
        /// Builds the detail list, which always holds exactly one element: the annulment detail,
        /// the normal or substitute detail, or the complementary detail.
        /// </summary>
        public List<object> RetornaDetalhamento(Types.CTeEnvio cteEnvio)
        {
            try
            {
                List<object> detalhamento = new List<object>();
                // "Item2" builds the annulment detail from the origin document. Every other type
                // builds the normal/substitute detail, or the complementary one when
                // ComplementarValor or ComplementarImposto is 1.
                if (cteEnvio.TpCTe == "Item2")
                {
                    // For an annulment, the origin is looked up with this document's own type. The
                    // substitute path instead always uses type 6.
                    detalhamento.Add(RetornaDetalhamentoAnulacaoDeValores(cteEnvio.Grupo, cteEnvio.Empresa, cteEnvio.FilialCTRCOrigem,
                                                                           cteEnvio.UnidadeCTRCOrigem, cteEnvio.DiferenciadorNumeroCTRCOrigem,
                                                                           cteEnvio.SerieCTRCOrigem, cteEnvio.NumeroCTRCOrigem, cteEnvio.TipoDocumento));
                }
                else
                {
                    // A document is complementary when either flag is exactly 1. Any other values,
                    // including 0 and 2, build the normal detail.
                    if ((cteEnvio.ComplementarValor != 1) && (cteEnvio.ComplementarImposto != 1))
                        detalhamento.Add(RetornaDetalhamentoNormalSubstituto(cteEnvio));
                    else
                        detalhamento.Add(RetornaDetalhamentoComplementar(cteEnvio));      
                }

                return detalhamento;
            }
            catch (InvalidCastException error)
            {
                // Each handler logs the message together with any inner exception before
                // rethrowing. The rethrown exception keeps its type but carries only the message.
                Util.GravaMensagem(error.Message + error.InnerException);
                throw new InvalidCastException(error.Message);
            }
            catch (InvalidOperationException error)
            {
                Util.GravaMensagem(error.Message + error.InnerException);
                // InvalidOperationException keeps its type here, so one raised in the modal still
                // reaches Add as a cancellation.
                throw new InvalidOperationException(error.Message);
            }
            catch (Exception error)
            {   
                Util.GravaMensagem(error.Message + error.InnerException);
                throw new Exception(error.Message);
            }
        }

        //NORMAL
        private CTe.XML.TCTeInfCteInfCTeNorm RetornaDetalhamentoNormalSubstituto(Types.CTeEnvio cteEnvio)
        {
            // Builds the normal detail, which a substitute document (TpCTe "Item3") also uses with
            // infCteSub filled in. The cargo, modal, substitution, insurance and previous-document
            // parts are built in that order.
            try
            {
                return new CTe.XML.TCTeInfCteInfCTeNorm
                       {
                           infCarga = RetornaDetalhamentoNormalSubstitutoCarga(cteEnvio),
                           infModal = Modal(cteEnvio),
                           infCteSub = cteEnvio.TpCTe == "Item3" ? infCTeNormInfCTeSub(cteEnvio) : null,
                           seg = Seguro(cteEnvio),
                           docAnt = RetornaDetalhamentoNormalSubstitutoDocAnt(cteEnvio)
                       };
            }
            catch (InvalidCastException error)
            {
                throw new InvalidCastException(error.Message);
            }
            catch (InvalidOperationException error)
            {
                // InvalidOperationException is recreated with the same type, so it still reaches
                // Add as a cancellation. The cargo, substitution and previous-document builders
                // called from here have no handler for it, and they turn it into a plain
                // Exception.
                throw new InvalidOperationException(error.Message);
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }
        }

        /// <summary>
        /// Builds the cargo information: the total goods value with two decimals, the predominant
        /// product text as stored, and the quantity list.
        /// </summary>
        private CTe.XML.TCTeInfCteInfCTeNormInfCarga RetornaDetalhamentoNormalSubstitutoCarga(Types.CTeEnvio cteEnvio)
        {
            try
            {
                return new CTe.XML.TCTeInfCteInfCTeNormInfCarga
                       {
                           vCarga = cteEnvio.ValorTotalMercadoria.ToString("0.00", CultureInfo.InvariantCulture),
                           proPred = cteEnvio.NaturezaMercadoria,
                           infQ = QuantidadeCarga(cteEnvio)
                       };
            }
            catch (InvalidCastException error)
            {
                throw new InvalidCastException(error.Message);
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }
        }

        /// <summary>
        /// Chooses the modal by document type: type 6 serializes the road modal, and every other
        /// type serializes the air modal. versaoModal is written as the fixed text "1.04" for both.
        /// </summary>
        private CTe.XML.TCTeInfCteInfCTeNormInfModal Modal(Types.CTeEnvio cteEnvio)
        {
            try
            {
                return new CTe.XML.TCTeInfCteInfCTeNormInfModal
                       {
                           Any = cteEnvio.TipoDocumento == 6 ? Rodoviario(cteEnvio) : Aereo(cteEnvio),
                           versaoModal = "1.04"
                       };
            }
            catch (InvalidCastException error)
            {
                Util.GravaMensagem(error.Message);
                throw new InvalidCastException(error.Message);
            }
            catch (InvalidOperationException)
            {
                throw;
            }
            catch (Exception error)
            {
                Util.GravaMensagem(error.Message);
                throw new Exception(error.Message);
            }
        }

        /// <summary>
        /// Each measure's unit text is parsed only when the measure is positive, so an unresolvable
        /// unit name on a zero measure raises nothing. Entries follow the order cubic metres,
        /// weight, verified weight, cubed weight and piece count.
        /// </summary>
        private List<CTe.XML.TCTeInfCteInfCTeNormInfCargaInfQ> QuantidadeCarga(Types.CTeEnvio cteEnvio)
        {
            List<CTe.XML.TCTeInfCteInfCTeNormInfCargaInfQ> quantidadeCarga = new List<CTe.XML.TCTeInfCteInfCTeNormInfCargaInfQ>();
            // Each measure is added only when it is greater than zero, with four decimal places.
            // For example, 12.5 becomes "12.5000". If every measure is zero, the list is empty.
            if (cteEnvio.M3 > 0)
            {
                CTe.XML.TCTeInfCteInfCTeNormInfCargaInfQ m3 =
                    new CTe.XML.TCTeInfCteInfCTeNormInfCargaInfQ
                    {
                        cUnid =
                            (CTe.XML.TCTeInfCteInfCTeNormInfCargaInfQCUnid)
                            Enum.Parse(typeof(CTe.XML.TCTeInfCteInfCTeNormInfCargaInfQCUnid), cteEnvio.UnidadeMedidaM3),
                        tpMed = cteEnvio.TipoMedidaM3,
                        qCarga = cteEnvio.M3.ToString("0.0000", CultureInfo.InvariantCulture)
                    };
                quantidadeCarga.Add(m3);
            }
            if (cteEnvio.Peso > 0)
            {
                CTe.XML.TCTeInfCteInfCTeNormInfCargaInfQ peso =
                    new CTe.XML.TCTeInfCteInfCTeNormInfCargaInfQ
                    {
                        cUnid =
                            (CTe.XML.TCTeInfCteInfCTeNormInfCargaInfQCUnid)
                            Enum.Parse(typeof(CTe.XML.TCTeInfCteInfCTeNormInfCargaInfQCUnid), cteEnvio.UnidadeMedidaPeso),
                        tpMed = cteEnvio.TipoMedidaPeso,
                        qCarga = cteEnvio.Peso.ToString("0.0000", CultureInfo.InvariantCulture)
                    };
                quantidadeCarga.Add(peso);
            }
            // The verified weight uses the same unit as the plain weight, UnidadeMedidaPeso.
            if (cteEnvio.PesoAferido > 0)
            {
                CTe.XML.TCTeInfCteInfCTeNormInfCargaInfQ aferido =
                    new CTe.XML.TCTeInfCteInfCTeNormInfCargaInfQ
                    {
                        cUnid =
                            (CTe.XML.TCTeInfCteInfCTeNormInfCargaInfQCUnid)
                            Enum.Parse(typeof(CTe.XML.TCTeInfCteInfCTeNormInfCargaInfQCUnid), cteEnvio.UnidadeMedidaPeso),
                        tpMed = cteEnvio.TipoMedidaPesoAferido,
                        qCarga = cteEnvio.PesoAferido.ToString("0.0000", CultureInfo.InvariantCulture)
                    };
                quantidadeCarga.Add(aferido);
            }
            if (cteEnvio.PesoCubado > 0)
            {
                CTe.XML.TCTeInfCteInfCTeNormInfCargaInfQ cubado =
                    new CTe.XML.TCTeInfCteInfCTeNormInfCargaInfQ
                    {
                        cUnid =
                            (CTe.XML.TCTeInfCteInfCTeNormInfCargaInfQCUnid)
                            Enum.Parse(typeof(CTe.XML.TCTeInfCteInfCTeNormInfCargaInfQCUnid), cteEnvio.UnidadeMedidaPesoCubado),
                        tpMed = cteEnvio.TipoMedidaPesoCubado,
                        qCarga = cteEnvio.PesoCubado.ToString("0.0000", CultureInfo.InvariantCulture)
                    };
                quantidadeCarga.Add(cubado);
            }
            // The piece count uses the goods species as tpMed and UnidadeMedida as its unit.
            if (cteEnvio.Quantidade > 0)
            {
                CTe.XML.TCTeInfCteInfCTeNormInfCargaInfQ quantidade =
                    new CTe.XML.TCTeInfCteInfCTeNormInfCargaInfQ
                    {
                        cUnid =
                            (CTe.XML.TCTeInfCteInfCTeNormInfCargaInfQCUnid)
                            Enum.Parse(typeof(CTe.XML.TCTeInfCteInfCTeNormInfCargaInfQCUnid), cteEnvio.UnidadeMedida),
                        tpMed = cteEnvio.EspecieMercadoria,
                        qCarga = cteEnvio.Quantidade.ToString("0.0000", CultureInfo.InvariantCulture)
                    };
                quantidadeCarga.Add(quantidade);
            }
            return quantidadeCarga;
        }

        /// <summary>
        /// Builds the single insurance entry. This method has no handler of its own. An unknown
        /// responsible-party name raises ArgumentException straight to the detail builder, which
        /// turns it into a plain Exception that stops the batch.
        /// </summary>
        private List<CTe.XML.TCTeInfCteInfCTeNormSeg> Seguro(Types.CTeEnvio cteEnvio)
        {
            List<CTe.XML.TCTeInfCteInfCTeNormSeg> lista = new List<CTe.XML.TCTeInfCteInfCTeNormSeg>();
            CTe.XML.TCTeInfCteInfCTeNormSeg seguro = new CTe.XML.TCTeInfCteInfCTeNormSeg();
            seguro.respSeg = (CTe.XML.TCTeInfCteInfCTeNormSegRespSeg)Enum.Parse(typeof(CTe.XML.TCTeInfCteInfCTeNormSegRespSeg), cteEnvio.ResponsavelSeguro);
            seguro.xSeg = cteEnvio.NomeSeguradora;
            seguro.nApol = cteEnvio.NumeroApoliceSeguradora;
            seguro.nAver = cteEnvio.NumeroAverbacaoSeguradora;
            // vCarga is left unset when the insured value is zero.
            if (cteEnvio.ValorTotalMercadoriaEfeitoSeguro != Convert.ToDecimal(0))
            {
                seguro.vCarga = cteEnvio.ValorTotalMercadoriaEfeitoSeguro.ToString("0.00", CultureInfo.InvariantCulture);
            }
            // The list always holds exactly one insurance entry, even when the insurer, policy and
            // endorsement fields are empty.
            lista.Add(seguro);
            return lista;
        }

        /// <summary>
        /// Builds the previous-document section from the records stored for this document, grouped
        /// by issuer. It returns null when there are no such records.
        /// </summary>
        private List<CTe.XML.TCTeInfCteInfCTeNormEmiDocAnt> RetornaDetalhamentoNormalSubstitutoDocAnt(Types.CTeEnvio cteEnvio)
        {
            try
            {
                List<CTe.XML.TCTeInfCteInfCTeNormEmiDocAnt> docAnt = null;
                // This lookup uses the current document's Serie and TipoDocumento, as
                // ListaObservacao does.
                List<Types.Conhecimento_DocumentoAnterior> DocAnt = new Conhecimento_DocumentoAnterior().Select(cteEnvio.Grupo, cteEnvio.Empresa, cteEnvio.Filial, cteEnvio.Unidade, cteEnvio.DiferenciadorNumero, cteEnvio.Serie, cteEnvio.Numero, cteEnvio.TipoDocumento);
                // The previous documents are grouped by issuer, so each issuer produces one
                // emiDocAnt element with a single idDocAnt that holds all of that issuer's
                // documents.
                var UFs = DocAnt.GroupBy(doc => doc.cnpjcpfcodigoemissor).Select(g => new { cnpjcpfcodigoemissor = g.Key, listaDoc = g });
                // docAnt stays null when there are no previous documents, so the element is
                // omitted.
                if (UFs.Any()) docAnt = new List<CTe.XML.TCTeInfCteInfCTeNormEmiDocAnt>();
                foreach (var g in UFs)
                {
                    List<CTe.XML.TCTeInfCteInfCTeNormEmiDocAntIdDocAnt> idDocAnt = new List<CTe.XML.TCTeInfCteInfCTeNormEmiDocAntIdDocAnt>();
                    CTe.XML.TCTeInfCteInfCTeNormEmiDocAntIdDocAnt id = new CTe.XML.TCTeInfCteInfCTeNormEmiDocAntIdDocAnt();
                    id.Items = new List<object>();
                    foreach (Types.Conhecimento_DocumentoAnterior ob in g.listaDoc)
                    {
                        // tipoemissao 1 is a paper document whose type comes from "Item" plus the
                        // model. Any other value sends only the electronic access key.
                        if (ob.tipoemissao == 1)
                        {
                            // tpDoc is the TDocAssoc member named "Item" followed by the model
                            // value, so a model that gives no such member throws
                            // ArgumentException. dEmi is written as year-month-day.
                            CTe.XML.TCTeInfCteInfCTeNormEmiDocAntIdDocAntIdDocAntPap papel =
                                new CTe.XML.TCTeInfCteInfCTeNormEmiDocAntIdDocAntIdDocAntPap
                                {
                                    tpDoc = (CTe.XML.TDocAssoc)Enum.Parse(typeof(CTe.XML.TDocAssoc), "Item" + ob.modelo),
                                    serie = ob.seriedocumento,
                                    subser = ob.subseriedocumento,
                                    nDoc = ob.numerodocumento,
                                    dEmi = ob.dtemissao.ToString("yyyy-MM-dd")
                                };
                            id.Items.Add(papel);
                        }
                        else
                        {
                            CTe.XML.TCTeInfCteInfCTeNormEmiDocAntIdDocAntIdDocAntEle ele =
                                new CTe.XML.TCTeInfCteInfCTeNormEmiDocAntIdDocAntIdDocAntEle
                                {
                                    chave = ob.chaveacesso
                                };
                            id.Items.Add(ele);
                        }
                    }
                    // Each issuer's documents, paper and electronic mixed, end up in one idDocAnt
                    // entry.
                    idDocAnt.Add(id);
                    Cadastro cd = new BLL.Cadastro();
                    Types.Cadastro c = new Types.Cadastro();
                    // The issuer's registry record supplies the IE, state and name. Its state text
                    // must name a TUf member, and its name is trimmed.
                    c = cd.Select(g.cnpjcpfcodigoemissor);
                    CTe.XML.TCTeInfCteInfCTeNormEmiDocAnt emi = new CTe.XML.TCTeInfCteInfCTeNormEmiDocAnt
                          {
                              Item = g.cnpjcpfcodigoemissor,
                              IE = c.InscricaoEstadual,
                              UF = (Common.XML.TUf)Enum.Parse(typeof(Common.XML.TUf), c.Uf),
                              xNome = c.RazaoSocial.ToString().Trim(),
                              idDocAnt = idDocAnt
                          };
                    docAnt.Add(emi);
                }
                return docAnt;
            }
            catch (InvalidCastException error)
            {
                throw new InvalidCastException(error.Message);
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }
        }

        /// <summary>
        /// Builds the substitution block for a substitute document. It holds the key of the CT-e
        /// being replaced and one of two taker references, ICMS or non-ICMS, chosen by whether an
        /// annulment entry note exists.
        /// </summary>
        private CTe.XML.TCTeInfCteInfCTeNormInfCteSub infCTeNormInfCTeSub(Types.CTeEnvio cteEnvio)
        {
            try
            {
                CTe.XML.TCTeInfCteInfCTeNormInfCteSub sub = new CTe.XML.TCTeInfCteInfCTeNormInfCteSub();
                Conhecimento_Origem origem = new Conhecimento_Origem();
                // The origin is always looked up as document type 6, whatever this document's
                // type.
                Types.Conhecimento_Origem origemCTe = origem.Select(cteEnvio.Grupo, cteEnvio.Empresa, cteEnvio.FilialCTRCOrigem, cteEnvio.UnidadeCTRCOrigem, cteEnvio.DiferenciadorNumeroCTRCOrigem, cteEnvio.SerieCTRCOrigem, cteEnvio.NumeroCTRCOrigem, 6);
                Types.NotaFiscalEntrada notaEntrada = new Types.NotaFiscalEntrada();
                BLL.NotaFiscalEntrada nf = new BLL.NotaFiscalEntrada();
                // The entry note is looked up by group, company, issuer code, issue date, series
                // and number, whether or not a note number is set. It is used only on the nonzero
                // branch below.
                notaEntrada = nf.Select(cteEnvio.Grupo, cteEnvio.Empresa, cteEnvio.CnpjCpfCodigoNotaFiscalEntradaAnulacao, cteEnvio.DtEmissaoNotaFiscalEntradaAnulacao, cteEnvio.SerieNotaFiscalEntradaAnulacao, cteEnvio.NumeroNotaFiscalEntradaAnulacao);
                // chCte is the origin key found by the type 6 lookup above.
                sub.chCte = origemCTe.ChaveAcessoOrigem;
                // A nonzero annulment entry-note number selects the ICMS-taker path, which uses
                // the NF-e key when one exists and the paper note fields otherwise. Zero selects
                // the non-ICMS path, which uses the annulment CT-e key.
                if (cteEnvio.NumeroNotaFiscalEntradaAnulacao != 0)
                    sub.Item = infCTeNormSubTomaICMS(notaEntrada);
                else
                    sub.Item = infCteSubTomaNaoICMS(cteEnvio);
                return sub;
            }
            catch (InvalidCastException error)
            {
                throw new InvalidCastException(error.Message);
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }
        }

        /// <summary>
        /// Prefers the NF-e access key, sent as refNFe. When the key is null or empty, it falls
        /// back to the paper note reference built from the entry note's fields.
        /// </summary>
        private CTe.XML.TCTeInfCteInfCTeNormInfCteSubTomaICMS infCTeNormSubTomaICMS(Types.NotaFiscalEntrada notaEntrada)
        {
            try
            {
                CTe.XML.TCTeInfCteInfCTeNormInfCteSubTomaICMS tomador = new CTe.XML.TCTeInfCteInfCTeNormInfCteSubTomaICMS();
                if (!string.IsNullOrEmpty(notaEntrada.ChaveAcessoNFe))
                {
                    tomador.Item = notaEntrada.ChaveAcessoNFe;
                    tomador.ItemElementName = CTe.XML.ItemChoiceType8.refNFe;
                }
                else
                {
                    tomador.Item = infCteSubTomaICMSRefNF(notaEntrada);
                    tomador.ItemElementName = CTe.XML.ItemChoiceType8.refNF;
                }
                return tomador;
            }
            catch (InvalidCastException error)
            {
                throw new InvalidCastException(error.Message);
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }
        }

        /// <summary>
        /// Builds the paper note reference: the issuer number, the model parsed into TModDoc, the
        /// series, the number, the total with two decimals and the issue date as year-month-day.
        /// </summary>
        private CTe.XML.TCTeInfCteInfCTeNormInfCteSubTomaICMSRefNF infCteSubTomaICMSRefNF(Types.NotaFiscalEntrada notaEntrada)
        {
            try
            {
                return new CTe.XML.TCTeInfCteInfCTeNormInfCteSubTomaICMSRefNF
                       {
                           CNPJ = notaEntrada.CnpjCpfCodigo,
                           mod = (CTe.XML.TModDoc)Enum.Parse(typeof(CTe.XML.TModDoc), notaEntrada.Modelo),
                           serie = notaEntrada.SerieNotaFiscal,
                           nro = notaEntrada.Numero.ToString(),
                           valor = notaEntrada.ValorTotalNotaFiscal.ToString("0.00", CultureInfo.InvariantCulture),
                           dEmi = notaEntrada.DataEmissao.ToString("yyyy-MM-dd"),
                       };
            }
            catch (InvalidCastException error)
            {
                throw new InvalidCastException(error.Message);
            }
            catch (InvalidOperationException)
            {
                // InvalidOperationException is rethrown as it is here. infCTeNormSubTomaICMS above
                // has no handler for it and rewraps it as a plain Exception.
                throw;
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }
        }

        /// <summary>
        /// Builds the non-ICMS taker reference. refCteAnu is the origin key that
        /// Conhecimento_Entrada returns for the origin document, looked up as type 6.
        /// </summary>
        private CTe.XML.TCTeInfCteInfCTeNormInfCteSubTomaNaoICMS infCteSubTomaNaoICMS(Types.CTeEnvio cteEnvio)
        {
            try
            {
                CTe.XML.TCTeInfCteInfCTeNormInfCteSubTomaNaoICMS tomador = new CTe.XML.TCTeInfCteInfCTeNormInfCteSubTomaNaoICMS();
                Types.Conhecimento_Entrada cte = new Types.Conhecimento_Entrada();
                BLL.Conhecimento_Entrada ce = new BLL.Conhecimento_Entrada
                                               (cteEnvio.Grupo, cteEnvio.Empresa, cteEnvio.FilialCTRCOrigem, cteEnvio.UnidadeCTRCOrigem,
                                                cteEnvio.DiferenciadorNumeroCTRCOrigem, cteEnvio.SerieCTRCOrigem, cteEnvio.NumeroCTRCOrigem, 6);
                cte = ce.Select();
                tomador.refCteAnu = cte.ChaveAcessoOrigem;
                return tomador;
            }
            catch (InvalidCastException error)
            {
                throw new InvalidCastException(error.Message);
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }
        }

        /// <summary>
        /// Builds the annulment detail as a one-element list holding the origin document's key and
        /// issue date. Both come from the origin lookup for the given keys and document type.
        /// </summary>
        private List<CTe.XML.TCTeInfCteInfCteAnu> RetornaDetalhamentoAnulacaoDeValores(int pGrupo, int pEmpresa, int pFilial, int pUnidade,
                                                                       int pDiferenciadorNumeroCTRCOrigem, int pSerieCTRCOrigem, int pNumeroCTRCOrigem, int pTipoDocumento)
        {
            try
            {
                List<CTe.XML.TCTeInfCteInfCteAnu> Lista = new List<CTe.XML.TCTeInfCteInfCteAnu>();
                CTe.XML.TCTeInfCteInfCteAnu anulacao = new CTe.XML.TCTeInfCteInfCteAnu();
                Conhecimento_Origem CTeOrigem = new Conhecimento_Origem();
                Types.Conhecimento_Origem origem = CTeOrigem.Select(pGrupo, pEmpresa, pFilial, pUnidade,
                                                                    pDiferenciadorNumeroCTRCOrigem, pSerieCTRCOrigem,
                                                                    pNumeroCTRCOrigem, pTipoDocumento);
                anulacao.chCte = origem.ChaveAcessoOrigem;
                // dEmi is copied from DtEmissaoOrigem as stored.
                anulacao.dEmi = origem.DtEmissaoOrigem;
                Lista.Add(anulacao);
                return Lista;
            }
            catch (InvalidCastException error)
            {
                throw new InvalidCastException(error.Message);
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }
        }

        //COMPLEMENTAR
        private CTe.XML.TCTeInfCteInfCteComp RetornaDetalhamentoComplementar(Types.CTeEnvio cte)
        {
            try
            {
                // Builds the complementary detail: the key returned for the origin document, the
                // total service value and the complementary tax block.
                CTe.XML.TCTeInfCteInfCteComp complementar = new CTe.XML.TCTeInfCteInfCteComp();
                // The origin is looked up with this document's own type, as in the annulment path
                // and unlike the substitute path.
                Conhecimento_Complementar chave =
                    new Conhecimento_Complementar(cte.Grupo, cte.Empresa, cte.FilialCTRCOrigem, cte.UnidadeCTRCOrigem,
                                                           cte.DiferenciadorNumeroCTRCOrigem, cte.SerieCTRCOrigem,
                                                           cte.NumeroCTRCOrigem, cte.TipoDocumento);
                complementar.chave = chave.Select();
                // vPresComp carries the record's full ValorTotalPrestacao with two decimals and a
                // dot.
                complementar.vPresComp = ValorPrestacaoComplementar(cte.ValorTotalPrestacao);
                complementar.impComp = ImpostoComplementar(cte);
                return complementar;
            }
            catch (InvalidCastException error)
            {
                throw new InvalidCastException(error.Message);
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }
        }

        private CTe.XML.TCTeInfCteInfCteCompVPresComp ValorPrestacaoComplementar(decimal valorTotalPrestacao)
        {
            try
            {
                return new CTe.XML.TCTeInfCteInfCteCompVPresComp
                       {
                           vTPrest = valorTotalPrestacao.ToString("0.00", CultureInfo.InvariantCulture)
                       };
            }
            catch (InvalidCastException error)
            {
                throw new InvalidCastException(error.Message);
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }
        }

        /// <summary>
        /// Builds the complementary tax block from the same ICMS figures that RetornaImpostos uses.
        /// The only difference is TipoImposto.Complementar.
        /// </summary>
        private CTe.XML.TCTeInfCteInfCteCompImpComp ImpostoComplementar(Types.CTeEnvio cte)
        {
            try
            {
                CTe.Impostos tributacao = new CTe.Impostos(cte.AmbienteEmissaoCTe, CTe.XML.TipoImposto.Complementar,
                                                           cte.PercBaseCalculoICMS, cte.ValorBaseCalculoICMS,
                                                           cte.PercAliquotaICMS, cte.ValorICMS, cte.ValorICMSIsento, (decimal)cte.IcmsDiferido,
                                                           cte.ValorBaseCalculoICMSSubstituicaoTributaria,
                                                           cte.PercAliquotaICMSSubstituicaoTributaria,
                                                           cte.ValorICMSSubstituicaoTributaria, cte.ValorICMSOutros,
                                                           cte.VCred,
                                                           cte.ObservacaoICMS, cte.TipoICMS,
                                                           cte.SituacaoTributariaICMS, cte.TotalImpostos, cte.IndSN);
                // The cast requires that CTe.Impostos built with TipoImposto.Complementar returns
                // the complementary tax type. A mismatch throws InvalidCastException, which
                // cancels the document.
                return (CTe.XML.TCTeInfCteInfCteCompImpComp)tributacao.RetornoImpostos();
            }
            catch (InvalidCastException error)
            {
                throw new InvalidCastException(error.Message);
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }
        }
        #endregion
    }
}
