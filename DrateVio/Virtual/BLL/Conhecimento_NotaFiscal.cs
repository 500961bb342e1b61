/*
 * Loads the notes attached to a transport document and turns them into serializable XML items.
 * Select delegates to a data-access object created per call, using the transaction connection if
 * one is open and the connection string otherwise. RetornaNotaFiscalDocumento walks that list and
 * maps each row, by its ModeloNotaFiscal text, into one of three shapes: an electronic-note
 * reference, an other-document entry, or a paper-note entry with full values. The result is a list
 * of object so the three kinds share one list, kept in row order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DrateVio.Virtual.Types;
using DrateVio.Virtual.BLL.CTe.XML;
using System.Globalization;

namespace DrateVio.Virtual.BLL
{
    [DataObject]
    public class Conhecimento_NotaFiscal : DrateVio.Virtual.Types.Conhecimento_NotaFiscal
    {
        #region Properties and Objetcs factories
        private DrateVio.Virtual.DAL.Conhecimento_NotaFiscal DAL()
        {
            return DALConnections.InTransaction ? new DrateVio.Virtual.DAL.Conhecimento_NotaFiscal(DALConnections.TransactionConnection) : new DrateVio.Virtual.DAL.Conhecimento_NotaFiscal(DALConnections.ConnectionString);
        }
        #endregion


        [DataObjectMethod(DataObjectMethodType.Select, true)]
        public List<DrateVio.Virtual.Types.Conhecimento_NotaFiscal> Select(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, int pSerie, int pNumero, int pTipoDocumento)
        {
            try
            {
                return (DAL().Select(pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero, pTipoDocumento));
            }
            catch (InvalidCastException icEx) 
            { throw new InvalidCastException(icEx.Message); }
            catch (Exception Ex)
            { 
                // Other failures are logged before being rethrown as a plain Exception with the
                // same message. Invalid casts are rethrown as InvalidCastException without
                // logging.
                Util.GravaMensagem(Ex.Message);
                throw new Exception(Ex.Message);
            }
        }

        public List<object> RetornaNotaFiscalDocumento(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, int pSerie, int pNumero, int pTipoDocumento)
        {
            try
            {
                List<object> listaInfNFe = new List<object>();
                foreach (Types.Conhecimento_NotaFiscal nf in Select(pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero, pTipoDocumento))
                {
                    // This check runs before any mapping. An Item55 row with a null or empty
                    // access key aborts the whole conversion, so no partial list is returned.
                    if (nf.ModeloNotaFiscal == "Item55" && string.IsNullOrEmpty(nf.ChaveAcessoNFe)) 
                        throw new InvalidOperationException(String.Format("Conhecimento {0}: Modelo da nota fiscal {1} é 55 (eletrônica) mas a Chave de Acesso do NFe não foi informada.", pNumero, nf.NumeroNotaFiscal));
                    if (nf.ModeloNotaFiscal == "Item55")
                    {
                        TCTeInfCteRemInfNFe itemNFe = new TCTeInfCteRemInfNFe();
                            itemNFe.chave = nf.ChaveAcessoNFe;
                            if (!string.IsNullOrEmpty(nf.PinSuframa)) itemNFe.PIN = nf.PinSuframa;
                        listaInfNFe.Add(itemNFe);
                    }
                    else if (nf.ModeloNotaFiscal == "Item99" || nf.ModeloNotaFiscal == "Item00")
                    {
                        TCTeInfCteRemInfOutros itemOutros = new TCTeInfCteRemInfOutros();
                            // Enum.Parse needs the model text to match an enum member name
                            // exactly, and only Item99 or Item00 can reach this line.
                            itemOutros.tpDoc = (TCTeInfCteRemInfOutrosTpDoc)Enum.Parse(typeof(TCTeInfCteRemInfOutrosTpDoc), nf.ModeloNotaFiscal);
                            // Only Item99 carries a description; Item00 always gets null.
                            itemOutros.descOutros = (nf.ModeloNotaFiscal == "Item99") ? nf.DescricaoOutros : null;
                            // An empty document number becomes null, and a null NumeroDocumento
                            // also passes through as null.
                            itemOutros.nDoc = nf.NumeroDocumento != string.Empty ? nf.NumeroDocumento : null;
                            itemOutros.dEmi = nf.DtEmissaoNotaFical;
                            // Amounts are formatted with the invariant culture, so 1234.5 becomes
                            // 1234.50 with a dot whatever the machine's locale.
                            itemOutros.vDocFisc = nf.ValorProdutoNotaFiscal.ToString("0.00", CultureInfo.InvariantCulture);
                        listaInfNFe.Add(itemOutros);
                    }

                    else
                    {
                        TCTeInfCteRemInfNF itemNF = new TCTeInfCteRemInfNF();
                        itemNF.nRoma = nf.NumeroRomaneio != string.Empty ? nf.NumeroRomaneio : null;
                        itemNF.nPed = nf.NumeroPedidoNotaFiscal;
                        // Any model other than Item55, Item99 or Item00 lands here. If the text
                        // names no TModNF member, Enum.Parse throws ArgumentException, which the
                        // outer catch rethrows as a plain Exception.
                        itemNF.mod = (TModNF)Enum.Parse(typeof(TModNF), nf.ModeloNotaFiscal);
                        itemNF.serie = nf.SerieNotaFiscal;
                        itemNF.nDoc = nf.NumeroNotaFiscal;
                        itemNF.dEmi = nf.DtEmissaoNotaFical;
                        itemNF.vBC = nf.ValorBaseCalculoICMSNotaFiscal.ToString("0.00", CultureInfo.InvariantCulture);
                        itemNF.vICMS = nf.ValorICMSNotaFiscal.ToString("0.00", CultureInfo.InvariantCulture);
                        itemNF.vBCST = nf.ValorBaseCalculoICMSSubstituicaoTributariaNotaFiscal.ToString("0.00", CultureInfo.InvariantCulture);
                        itemNF.vST = nf.ValorICMSSubstituicaoTributariaNotaFiscal.ToString("0.00", CultureInfo.InvariantCulture);
                        itemNF.vProd = nf.ValorProdutoNotaFiscal.ToString("0.00", CultureInfo.InvariantCulture);
                        itemNF.vNF = nf.ValorMercadoriaNotaFiscal.ToString("0.00", CultureInfo.InvariantCulture);
                        itemNF.nCFOP = nf.NaturezaOperacaoNotaFiscal.ToString();
                        // Weight uses three decimals, so 12.3456 is written as 12.346.
                        itemNF.nPeso = nf.PesoNotaFiscal.ToString("0.000", CultureInfo.InvariantCulture);
                        if (!string.IsNullOrEmpty(nf.PinSuframa)) itemNF.PIN = nf.PinSuframa;
                        listaInfNFe.Add(itemNF);
                    }
                }
                return (listaInfNFe);
            }
            catch (InvalidCastException icEx) { throw new InvalidCastException(icEx.Message); }
            catch (InvalidOperationException ioEx) { throw new InvalidOperationException(ioEx.Message); }
            catch (Exception Ex) { throw new Exception(Ex.Message); }
        }
    }
}
