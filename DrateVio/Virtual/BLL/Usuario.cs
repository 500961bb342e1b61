/*
 * Looks up one user either by numeric code or by login, through a DAL bound to the open
 * transaction when there is one.
 */
using System;
using System.ComponentModel;
using DrateVio.Virtual.DAL;

namespace DrateVio.Virtual.BLL
{
  [DataObject]
  public class Usuario
  {
    public Usuario()
    {
    }

    DrateVio.Virtual.DAL.Usuario DAL_UsuarioFactory()
    {
      return DALConnections.InTransaction
               ? new DrateVio.Virtual.DAL.Usuario(DALConnections.TransactionConnection)
               : new DrateVio.Virtual.DAL.Usuario(DALConnections.ConnectionString);
    }

    [DataObjectMethod(DataObjectMethodType.Select, true)]
    public DrateVio.Virtual.Types.Usuario Select(int pCodigoUsuario)
    {
      try
      {
        DrateVio.Virtual.DAL.Usuario dal = DAL_UsuarioFactory();
        return dal.Select(pCodigoUsuario);
      }
      catch (Exception exGeneralErr)
      {
        Util.GravaMensagem(exGeneralErr.Message);
        // A second log line records the tab-separated code that failed, so the log shows which
        // user was requested.
        Util.GravaMensagem(string.Format("Parametros\t Usuario:{0}", pCodigoUsuario));
        throw new Exception(exGeneralErr.Message);
      }

    }

    [DataObjectMethod(DataObjectMethodType.Select, true)]
    public DrateVio.Virtual.Types.Usuario Select(string pLoginUsuario)
    {
      try
      {
        DrateVio.Virtual.DAL.Usuario dal = DAL_UsuarioFactory();
        return dal.Select(pLoginUsuario);
      }
      catch (Exception exGeneralErr)
      {
        Util.GravaMensagem(exGeneralErr.Message);
        // Same pattern for the login lookup: the message first, then the login that failed; the
        // rethrown Exception keeps only the message.
        Util.GravaMensagem(string.Format("Parametros\t Login:{0}", pLoginUsuario));
        throw new Exception(exGeneralErr.Message);
      }

    }
  }
}
