/*
 * Provides two front ends over the same unit data-access class. UnidadeUI is an instance data
 * object whose methods return unit records, and the static Unidade class offers a Select that runs
 * the data-layer query and returns nothing. Both create a new data-access object per call,
 * choosing the transaction connection when DALConnections reports one and the connection string
 * otherwise. Both log a failure's message before rethrowing it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace DrateVio.Virtual.BLL
{
    [DataObject]
    public class UnidadeUI
    {
        #region Propriedades privadas
        /// <summary>
        /// Static and holding no state. It reads DALConnections at each call, so a transaction
        /// opened between calls is picked up by the next one.
        /// </summary>
        private static DrateVio.Virtual.DAL.Unidade DAL_Unidade_Factory()
        {
            if (DALConnections.InTransaction)
            {
                return new DrateVio.Virtual.DAL.Unidade(DALConnections.TransactionConnection);
            }
            else
            {
                return new DrateVio.Virtual.DAL.Unidade(DALConnections.ConnectionString);
            }
        }
        #endregion

        #region Métodos de Pesquisa
        [DataObjectMethod(DataObjectMethodType.Select, true)]
        public Types.UnidadeUI SelectUI(int pGrupo, int pEmpresa, int pFilial)
        {
            try
            {
                DrateVio.Virtual.DAL.Unidade DAL_Unidade = DAL_Unidade_Factory();
                return (DAL_Unidade.SelectUI(pGrupo, pEmpresa, pFilial));
            }
            catch (Exception Ex)
            {
                Util.GravaMensagem(Ex.Message);
                throw new Exception(Ex.Message);
            }
        }

        public List<Types.UnidadeUI> SelectUIAll()
        {
            try
            {
                DrateVio.Virtual.DAL.Unidade DAL_Unidade = DAL_Unidade_Factory();
                return (DAL_Unidade.SelectUIAll());
            }
            catch (Exception Ex)
            {
                Util.GravaMensagem(Ex.Message);
                throw new Exception(Ex.Message);
            }
        }
        #endregion
    }

    public static class Unidade
    {
        private static DrateVio.Virtual.DAL.Unidade DAL_Unidade_Factory()
        {
            if (DALConnections.InTransaction)
            {
                return new DrateVio.Virtual.DAL.Unidade(DALConnections.TransactionConnection);
            }
            else
            {
                return new DrateVio.Virtual.DAL.Unidade(DALConnections.ConnectionString);
            }
        }

        [DataObjectMethod(DataObjectMethodType.Select, true)]
        public static void Select(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pTipoDocumento)
        {
            try
            {
                DrateVio.Virtual.DAL.Unidade DAL_Unidade = DAL_Unidade_Factory();
                DAL_Unidade.Select(pGrupo, pEmpresa, pFilial, pUnidade, pTipoDocumento);
            }
            catch (Exception Ex)
            {
                Util.GravaMensagem(Ex.Message);
                // Only this method logs the parameters, as a second message, so the failing key
                // appears next to the error.
                Util.GravaMensagem(String.Format("Parametros\t Grupo:{0} - Empresa:{1} - Filial:{2} - Unidade:{3} - TipoDocumento:{4}", pGrupo, pEmpresa, pFilial, pUnidade, pTipoDocumento));
                throw new Exception(Ex.Message);
            }
        }
    }
}
