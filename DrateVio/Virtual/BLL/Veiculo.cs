/*
 * Reads vehicles matching one text parameter, through a static factory that binds the DAL to the
 * open transaction when there is one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Data.SqlClient;
using DrateVio.Virtual.Types;
using DrateVio.Virtual.DAL;
using System.Data;

namespace DrateVio.Virtual.BLL
{
  [DataObject]
  public class Veiculo
  {
    public Veiculo()
    {
    }

    static DrateVio.Virtual.DAL.Veiculo dalFactory()
    {
      return DALConnections.InTransaction
               ? new DrateVio.Virtual.DAL.Veiculo(DALConnections.TransactionConnection)
               : new DrateVio.Virtual.DAL.Veiculo(DALConnections.ConnectionString);
    }

    [DataObjectMethod(DataObjectMethodType.Select, true)]
    public List<DrateVio.Virtual.Types.Veiculo> Select(string pVeiculos)
    {
      try
      {
        DrateVio.Virtual.DAL.Veiculo dal = dalFactory();
        // pVeiculos reaches the DAL unchanged.
        return dal.Select(pVeiculos);
      }
      catch (InvalidCastException exCastErr)
      {
        // Every failure is logged. Cast and invalid-operation errors are rethrown with their own
        // type and anything else as a plain Exception, each keeping only the message.
        Util.GravaMensagem(exCastErr.Message);
        throw new InvalidCastException(exCastErr.Message);
      }
      catch (InvalidOperationException exInvOpErr)
      {
        Util.GravaMensagem(exInvOpErr.Message);
        throw new InvalidOperationException(exInvOpErr.Message);
      }
      catch (Exception exGeneralErr)
      {
        Util.GravaMensagem(exGeneralErr.Message);
        throw new Exception(exGeneralErr.Message);
      }
    }
  }
}
