/*
 * Business access to series records: all series of a group and company, one series by number, or
 * one by its abbreviation. Each call builds a new DAL through the static factory, bound to the
 * open transaction when there is one. Every failure is logged and rethrown as a plain Exception
 * carrying only the message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DrateVio.Virtual.DAL;
using DrateVio.Virtual.Types;

namespace DrateVio.Virtual.BLL
{
  [DataObject]
  public class Serie
  {
    public Serie()
    {
    }

    static DrateVio.Virtual.DAL.Serie DAL_SerieFactory()
    {
      return DALConnections.InTransaction
               ? new DrateVio.Virtual.DAL.Serie(DALConnections.TransactionConnection)
               : new DrateVio.Virtual.DAL.Serie(DALConnections.ConnectionString);
    }

    /// <summary>
    /// Both Select overloads are flagged as default select methods for design-time data binding.
    /// </summary>
    [DataObjectMethod(DataObjectMethodType.Select, true)]
    public List<DrateVio.Virtual.Types.Serie> Select(int pGrupo, int pEmpresa)
    {
      try
      {
        DrateVio.Virtual.DAL.Serie dalSerie = DAL_SerieFactory();
        return dalSerie.Select(pGrupo, pEmpresa);
      }
      catch (Exception exGeneralErr)
      {
        Util.GravaMensagem(exGeneralErr.Message);
        throw new Exception(exGeneralErr.Message);
      }
    }

    [DataObjectMethod(DataObjectMethodType.Select, true)]
    public DrateVio.Virtual.Types.Serie Select(int pGrupo, int pEmpresa, int pSerie)
    {
      try
      {
        DrateVio.Virtual.DAL.Serie dalSerie = DAL_SerieFactory();
        return dalSerie.Select(pGrupo, pEmpresa, pSerie);
      }
      catch (Exception exGeneralErr)
      {
        Util.GravaMensagem(exGeneralErr.Message);
        throw new Exception(exGeneralErr.Message);
      }
    }

    /// <summary>
    /// Same lookup as the numbered Select, but keyed by abbreviation, which is passed unchanged to
    /// the DAL.
    /// </summary>
    public DrateVio.Virtual.Types.Serie SelectBySigla(int pGrupo, int pEmpresa, string pSiglaSerie)
    {
      try
      {
        DrateVio.Virtual.DAL.Serie dalSerie = DAL_SerieFactory();
        return dalSerie.SelectBySigla(pGrupo, pEmpresa, pSiglaSerie);
      }
      catch (Exception exGeneralErr)
      {
        Util.GravaMensagem(exGeneralErr.Message);
        throw new Exception(exGeneralErr.Message);
      }
    }
  }
}
