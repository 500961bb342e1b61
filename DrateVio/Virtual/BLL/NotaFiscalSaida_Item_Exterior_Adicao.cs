/*
 * Reads the adição rows under one Exterior entry of an invoice item, through a DAL bound to the
 * open transaction when there is one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using DrateVio.Virtual.Types;
using DrateVio.Virtual.DAL;

namespace DrateVio.Virtual.BLL
{
  public class NotaFiscalSaida_Item_Exterior_Adicao : NFeEnvioItemDIAdicao
  {
    public NotaFiscalSaida_Item_Exterior_Adicao()
    { 
    }

    private DrateVio.Virtual.DAL.NotaFiscalSaida_Item_Exterior_Adicao DALFactory()
    {
      return DALConnections.InTransaction
               ? new DrateVio.Virtual.DAL.NotaFiscalSaida_Item_Exterior_Adicao(DALConnections.TransactionConnection)
               : new DrateVio.Virtual.DAL.NotaFiscalSaida_Item_Exterior_Adicao(DALConnections.ConnectionString);
    }

    public List<NFeEnvioItemDIAdicao> Select(string pChaveAcesso, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCnpjCpfCodigoEmissor, int pDiferenciadorNumero, int pSerie, int pNumero, int pSequenciaItem, int pSequenciaExterior)
    {
      try
      {
        DrateVio.Virtual.DAL.NotaFiscalSaida_Item_Exterior_Adicao dal = DALFactory();
        // Rows are picked by company keys, issuer, numbering differentiator, series, number, item
        // sequence and Exterior sequence; the list comes straight from the DAL.
        return dal.Select(pGrupo, pEmpresa, pFilial, pUnidade, pCnpjCpfCodigoEmissor, pDiferenciadorNumero, pSerie, pNumero, pSequenciaItem, pSequenciaExterior);
      }      
      catch (Exception exGeneralErr)
      {
        // Logged, then rethrown as a plain Exception with only the message, so callers lose the
        // original type and stack trace.
        Util.GravaMensagem(exGeneralErr.Message);
        throw new Exception(exGeneralErr.Message);
      }
    }
  }
}
