/*
 * Reads branch configuration, either one record by group, company and branch or a list filtered by
 * a where text.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using DrateVio.Virtual.BLL.CTe.XML;
using DrateVio.Virtual.DAL;
using DrateVio.Virtual.Types;

namespace DrateVio.Virtual.BLL
{
  public class Filial_Configuracao
  {
    private DrateVio.Virtual.DAL.ColdCTe DAL_Cidade_ParamtroFactory()
    {
      return DALConnections.InTransaction
               ? new DrateVio.Virtual.DAL.ColdCTe(DALConnections.TransactionConnection)
               : new DrateVio.Virtual.DAL.ColdCTe(DALConnections.ConnectionString);
    }

    public DrateVio.Virtual.Types.Filial_Configuracao Select(int pGrupo, int pEmpresa, int pFilial)
    {
      // Both reads open the DAL with the plain connection string, so they do not join an open
      // transaction the way the other wrappers do.
      DrateVio.Virtual.DAL.Filial_Configuracao dal = new DrateVio.Virtual.DAL.Filial_Configuracao(DALConnections.ConnectionString);
      return dal.Select(pGrupo, pEmpresa, pFilial);
    }

    public List<DrateVio.Virtual.Types.Filial_Configuracao> SelectMultiLine(string pWhere)
    {
      DrateVio.Virtual.DAL.Filial_Configuracao dal = new DrateVio.Virtual.DAL.Filial_Configuracao(DALConnections.ConnectionString);
      // pWhere reaches SelectMultiline unchanged.
      return dal.SelectMultiline(pWhere);
    }
  }
}
