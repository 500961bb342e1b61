using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using DrateVio.Virtual.DAL;
using DrateVio.Virtual.Types;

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
