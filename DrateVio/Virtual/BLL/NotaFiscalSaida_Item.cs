using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using DrateVio.Virtual.DAL;
using DrateVio.Virtual.Types;
using DrateVio.Virtual.BLL.NFe.XML;
using DrateVio.Virtual.BLL.NFe.Impostos;

namespace DrateVio.Virtual.BLL
{
  /// <summary>
  /// Reads invoice items. The lookup takes the access key together with the full composite document
  /// key.
  /// </summary>
  public class NotaFiscalSaida_Item : DrateVio.Virtual.Types.NFeEnvioItem
  {
    public NotaFiscalSaida_Item()
    { }

    /// <summary>
    /// Picks the transaction connection when one is open, so item reads join the caller's
    /// transaction.
    /// </summary>
    DrateVio.Virtual.DAL.NotaFiscalSaida_Item DAL_NotaFiscalSaida_ItemFactory()
    {
      return DALConnections.InTransaction
               ? new DrateVio.Virtual.DAL.NotaFiscalSaida_Item(DALConnections.TransactionConnection)
               : new DrateVio.Virtual.DAL.NotaFiscalSaida_Item(DALConnections.ConnectionString);
    }

    public List<NFeEnvioItem> Select(string pChaveAcesso, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCnpjCpfCodigoEmissor, int pDiferenciadorNumero, int pSerie, int pNumero)
    {
      try
      {
        DrateVio.Virtual.DAL.NotaFiscalSaida_Item dalNotaFiscalSaidaItem = DAL_NotaFiscalSaida_ItemFactory();
        return dalNotaFiscalSaidaItem.Select(pChaveAcesso, pGrupo, pEmpresa, pFilial, pUnidade, pCnpjCpfCodigoEmissor, pDiferenciadorNumero, pSerie, pNumero);
      }
      catch (Exception exGeneralErr)
      {
        Util.GravaMensagem(exGeneralErr.Message);
        throw new Exception(exGeneralErr.Message);
      }
    }    

    /// <summary>
    /// Builds the det list of one invoice: one det per item, in the order Select returns them,
    /// numbered 1 to n. Product fields are copied as stored; ICMS, IPI, II and PIS come from their
    /// builders and COFINS from RetornaCOFINS. Optional elements with no value (empty text, zero
    /// amounts) are left null so they are not written.
    /// </summary>
    public List<TNFeInfNFeDet> RetornaNotaFiscalItem(string pChaveAcesso, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCnpjCpfCodigoEmissor, int pDiferenciadorNumero, int pSerie, int pNumero)
    {
      try
      {
        List<TNFeInfNFeDet> listaDet = new List<TNFeInfNFeDet>();
        int nItem = 0;

        foreach (NFeEnvioItem item in Select(pChaveAcesso, pGrupo, pEmpresa, pFilial, pUnidade, pCnpjCpfCodigoEmissor, pDiferenciadorNumero, pSerie, pNumero))
        {
          nItem++;

          //
          // PROD
          //
          TNFeInfNFeDetProd prod = new TNFeInfNFeDetProd();
          prod.cProd = item.Produto;
          // An empty bar code is written as an empty cEAN, which the schema accepts.
          prod.cEAN = item.CodigoBarras;
          prod.xProd = item.Descricao;
          prod.NCM = item.NCM;
          prod.EXTIPI = !string.IsNullOrEmpty(item.ExcecaoIPI) ? item.ExcecaoIPI : null;
          // The operation nature holds the TCfop member name (e.g. "Item5102"), the form II.cs also
          // expects; BLL.Enum.Parse accepts member names only.
          prod.CFOP = (TCfop)Enum.Parse(typeof(TCfop), item.NaturezaOperacao);
          prod.uCom = item.Abreviacao;
          // qCom takes up to 4 decimals and vUnCom up to 10.
          prod.qCom = item.Quantidade.ToString("0.0000", CultureInfo.InvariantCulture);
          prod.vUnCom = item.ValorUnitario.ToString("0.0000000000", CultureInfo.InvariantCulture);
          prod.vProd = item.ValorTotal.ToString("0.00", CultureInfo.InvariantCulture);
          // The item has no separate taxable unit, so the taxable fields repeat the commercial ones.
          prod.cEANTrib = item.CodigoBarras;
          prod.uTrib = item.Abreviacao;
          prod.qTrib = prod.qCom;
          prod.vUnTrib = prod.vUnCom;
          prod.vFrete = item.ValorFrete > 0 ? item.ValorFrete.ToString("0.00", CultureInfo.InvariantCulture) : null;
          prod.vSeg = item.ValorSeguro > 0 ? item.ValorSeguro.ToString("0.00", CultureInfo.InvariantCulture) : null;
          prod.vDesc = item.ValorDesconto > 0 ? item.ValorDesconto.ToString("0.00", CultureInfo.InvariantCulture) : null;
          prod.vOutro = item.ValorOutrasDespesasAcessorias > 0 ? item.ValorOutrasDespesasAcessorias.ToString("0.00", CultureInfo.InvariantCulture) : null;
          // Every item's value is part of the invoice total.
          prod.indTot = TNFeInfNFeDetProdIndTot.Item1;
          prod.xPed = !string.IsNullOrEmpty(item.PedidoCompra) ? item.PedidoCompra : null;
          // Fuel items (with an ANP product code) carry the comb group with the consumption state.
          if (!string.IsNullOrEmpty(item.CodigoANP))
          {
            prod.comb = new TNFeInfNFeDetProdComb();
            prod.comb.cProdANP = item.CodigoANP;
            prod.comb.UFCons = (TUfEmi)Enum.Parse(typeof(TUfEmi), item.UFCons);
          }

          //
          // IMPOSTO - ICMS, IPI and II, in this order
          //
          List<object> icmsIpiII = new List<object>();
          icmsIpiII.Add(new ICMS(item.OrigemSituacaoTributariaICMS, item.SituacaoTributariaICMS, item.ModalidadeDeterminacaoBaseCalculoICMS, item.ValorBaseICMS,
                                 item.PercAliquotaICMS, item.ValorICMS, item.ModalidadeDeterminacaoBaseCalculoSubstituicaoTributariaICMS, item.PercAliquotaReducaoBaseICMS,
                                 item.PercAliquotaReducaoBaseSubstituicaoTributariaICMS, item.ValorBaseSubstituicaoTributariaICMS, item.PercAliquotaSubstituicaoTributariaICMS,
                                 item.ValorSubstituicaoTributariaICMS).RetornaICMS());
          // IPI is optional: it is left out when its situation code picks no variant.
          TNFeInfNFeDetImpostoIPI ipi = new IPI(item.ClasseEnquadramentoIPI, item.CodigoEnquadramentoIPI, item.SituacaoTributariaIPI, item.ValorIPI, item.ValorBaseIPI,
                                                item.PercAliquotaIPI, item.QuantidadeTotalUnidadeTributacaoIPI, item.ValorUnidadeTributavelIPI).RetornaIPI();
          if (ipi.Item != null)
            icmsIpiII.Add(ipi);
          // II returns null unless the CFOP is an import (3xxx).
          TNFeInfNFeDetImpostoII ii = new II(item.NaturezaOperacao, item.ValorBaseImpostoExterior, item.ValorDespesaAduaneira, item.ValorImpostoExterior, item.ValorIOF).RetornaII();
          if (ii != null)
            icmsIpiII.Add(ii);

          TNFeInfNFeDetImposto imposto = new TNFeInfNFeDetImposto();
          imposto.vTotTrib = item.ValorAproximadoTributos > 0 ? item.ValorAproximadoTributos.ToString("0.00", CultureInfo.InvariantCulture) : null;
          imposto.Items = icmsIpiII.ToArray();
          imposto.PIS = new PIS(item.SituacaoTributariaPIS, item.ValorBasePIS, item.PercAliquotaPIS, item.ValorPIS, item.QuantidadeVendidaPIS, item.ValorAliquotaPIS).RetornaPIS();
          imposto.COFINS = RetornaCOFINS(item);

          //
          // DET
          //
          TNFeInfNFeDet det = new TNFeInfNFeDet();
          det.nItem = nItem.ToString(CultureInfo.InvariantCulture);
          det.prod = prod;
          det.imposto = imposto;
          det.infAdProd = !string.IsNullOrEmpty(item.ComplementoDescricaoProduto) ? item.ComplementoDescricaoProduto : null;

          listaDet.Add(det);
        }

        return listaDet;
      }
      catch (Exception exGeneralErr)
      {
        Util.GravaMensagem(exGeneralErr.Message);
        throw new Exception(exGeneralErr.Message);
      }
    }

    /// <summary>
    /// COFINS has no builder class, so its group is built here the way PIS.cs builds PIS: codes
    /// 01/02 use base and rate, 03 uses quantity and unit amount, 04 and 06-09 carry only the code,
    /// and any other code goes to COFINSOutr with base and rate (Enum.Parse throws for a code the
    /// schema does not list).
    /// </summary>
    TNFeInfNFeDetImpostoCOFINS RetornaCOFINS(NFeEnvioItem item)
    {
      string cst = string.Format("Item{0}", item.SituacaoTributariaCOFINS);
      TNFeInfNFeDetImpostoCOFINS cofins = new TNFeInfNFeDetImpostoCOFINS();

      switch (item.SituacaoTributariaCOFINS)
      {
        case "01":
        case "02":
          cofins.Item = new TNFeInfNFeDetImpostoCOFINSCOFINSAliq
          {
            CST = (TNFeInfNFeDetImpostoCOFINSCOFINSAliqCST)Enum.Parse(typeof(TNFeInfNFeDetImpostoCOFINSCOFINSAliqCST), cst),
            vBC = item.ValorBaseCOFINS.ToString("0.00", CultureInfo.InvariantCulture),
            pCOFINS = item.PercAliquotaCOFINS.ToString("0.00", CultureInfo.InvariantCulture),
            vCOFINS = item.ValorCOFINS.ToString("0.00", CultureInfo.InvariantCulture)
          };
          break;
        case "03":
          cofins.Item = new TNFeInfNFeDetImpostoCOFINSCOFINSQtde
          {
            CST = TNFeInfNFeDetImpostoCOFINSCOFINSQtdeCST.Item03,
            qBCProd = item.QuantidadeVendidaCOFINS.ToString("0.0000", CultureInfo.InvariantCulture),
            vAliqProd = item.ValorAliquotaCOFINS.ToString("0.0000", CultureInfo.InvariantCulture),
            vCOFINS = item.ValorCOFINS.ToString("0.00", CultureInfo.InvariantCulture)
          };
          break;
        case "04":
        case "06":
        case "07":
        case "08":
        case "09":
          cofins.Item = new TNFeInfNFeDetImpostoCOFINSCOFINSNT
          {
            CST = (TNFeInfNFeDetImpostoCOFINSCOFINSNTCST)Enum.Parse(typeof(TNFeInfNFeDetImpostoCOFINSCOFINSNTCST), cst)
          };
          break;
        default:
          cofins.Item = new TNFeInfNFeDetImpostoCOFINSCOFINSOutr
          {
            CST = (TNFeInfNFeDetImpostoCOFINSCOFINSOutrCST)Enum.Parse(typeof(TNFeInfNFeDetImpostoCOFINSCOFINSOutrCST), cst),
            Items = new[]
            {
              item.ValorBaseCOFINS.ToString("0.00", CultureInfo.InvariantCulture),
              item.PercAliquotaCOFINS.ToString("0.00", CultureInfo.InvariantCulture)
            },
            ItemsElementName = new[] { ItemsChoiceType3.vBC, ItemsChoiceType3.pCOFINS },
            vCOFINS = item.ValorCOFINS.ToString("0.00", CultureInfo.InvariantCulture)
          };
          break;
      }

      return cofins;
    }
  }

  /// <summary>
  /// Reads outgoing invoices by batch and hands out new batch numbers.
  /// </summary>
  public class NotaFiscalSaida : DrateVio.Virtual.Types.NFeEnvio
  {
    public NotaFiscalSaida()
    { }

    public List<DrateVio.Virtual.Types.NFeEnvio> Select(int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroLote, bool exportaXML)
    {
      try
      {
        DrateVio.Virtual.DAL.NotaFiscalSaida dalNotaFiscalSaida = DAL_NotaFiscalSaidaFactory();        
        // Logs the state code and batch number before every query, even successful ones, to trace
        // which batch was read.
        Util.GravaMensagem(string.Format("UF {0} - Lote {1}", pUF, pNumeroLote.ToString()));

        return dalNotaFiscalSaida.Select(pGrupo, pEmpresa, pUF, pTipoDocumento, pNumeroLote, exportaXML);
      }
      catch (Exception exGeneralErr)
      {
        Util.GravaMensagem(exGeneralErr.Message);
        throw new Exception(exGeneralErr.Message);
      }
    }

    /// <summary>
    /// Returns the batch number produced by the data layer for the given branch, unit and user.
    /// </summary>
    public long SelectGeraLote(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pCodigoUsuario)
    {
      try
      {
        DrateVio.Virtual.DAL.NotaFiscalSaida dalNotaFiscalSaida = DAL_NotaFiscalSaidaFactory();
        return dalNotaFiscalSaida.SelectGeraLote(pGrupo, pEmpresa, pFilial, pUnidade, pCodigoUsuario);
      }
      catch (Exception exGeneralErr)
      {
        Util.GravaMensagem(exGeneralErr.Message);
        throw new Exception(exGeneralErr.Message);
      }
    }

    /// <summary>
    /// Same connection rule as the item factory, so invoice and item reads share one transaction
    /// when present.
    /// </summary>
    DrateVio.Virtual.DAL.NotaFiscalSaida DAL_NotaFiscalSaidaFactory()
    {
      return DALConnections.InTransaction
               ? new DrateVio.Virtual.DAL.NotaFiscalSaida(DALConnections.TransactionConnection)
               : new DrateVio.Virtual.DAL.NotaFiscalSaida(DALConnections.ConnectionString);
    }
  }
}
