/*
 * Reads the observation rows stored for one document and turns each into an obsCont object holding
 * a field name and its text. Select goes through a DAL bound to the ambient transaction when one
 * is open, and RetornaObservacoesDocumento builds on it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DrateVio.Virtual.BLL.CTe.XML;
using DrateVio.Virtual.DAL;
using DrateVio.Virtual.Types;

namespace DrateVio.Virtual.BLL
{
  [DataObject]
  public class Conhecimento_ObsXML : DrateVio.Virtual.Types.Conhecimento_ObsXML
  {
    /// <summary>
    /// A new DAL per call; inside a transaction it shares that connection, so the read runs in the
    /// same transaction.
    /// </summary>
    private DrateVio.Virtual.DAL.Conhecimento_ObsXML DAL()
    {
      return DALConnections.InTransaction
               ? new DrateVio.Virtual.DAL.Conhecimento_ObsXML(DALConnections.TransactionConnection)
               : new DrateVio.Virtual.DAL.Conhecimento_ObsXML(DALConnections.ConnectionString);
    }

    [DataObjectMethod(DataObjectMethodType.Select, true)]
    public List<DrateVio.Virtual.Types.Conhecimento_ObsXML> Select(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, int pSerie, int pNumero, int pTipoDocumento, int pOndeInformar)
    {
      try
      {
        return DAL().Select(pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero, pTipoDocumento, pOndeInformar);
      }
      catch (InvalidCastException exCastErr)
      {
        // The new exception keeps only the message; the stack trace and inner exception are not
        // carried over.
        throw new InvalidCastException(exCastErr.Message);
      }
      catch (Exception exGeneralErr)
      {
        Util.GravaMensagem(exGeneralErr.Message);
        throw new Exception(exGeneralErr.Message);
      }
    }

    public List<object> RetornaObservacoesDocumento(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, int pSerie, int pNumero, int pTipoDocumento, int pOndeInformar)
    {
      try
      {
        List<object> existeICMS = new List<object>();

        foreach (DrateVio.Virtual.Types.Conhecimento_ObsXML obsxml in this.Select(pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero, pTipoDocumento, pOndeInformar))
        {
          // One obsCont per row, in the order Select returns them: DescricaoCampo becomes xCampo
          // and ConteudoCampo becomes xTexto. No rows give an empty list.
          TCTeInfCteComplObsCont obsCont = new TCTeInfCteComplObsCont
            {
              xCampo = obsxml.DescricaoCampo,
              xTexto = obsxml.ConteudoCampo
            };

          existeICMS.Add(obsCont);
        }
        return existeICMS;
      }
      catch (InvalidCastException exCastErr)
      {
        throw new InvalidCastException(exCastErr.Message);
      }
      catch (InvalidOperationException exInvOpErr)
      {
        throw new InvalidOperationException(exInvOpErr.Message);
      }
      catch (Exception exGeneralErr)
      {
        // Errors from Select were already logged there; this method adds no log of its own.
        throw new Exception(exGeneralErr.Message) ;
      }      
    }
  }
}
