/*
 * Read-only query layer exposed to data binding through DataObject and DataObjectMethod marks.
 * Each method builds a new DAL.ColdWeb through the factory, which takes the transaction connection
 * while DALConnections.InTransaction is set and the connection string otherwise. The DAL result is
 * returned unchanged. On failure, the message is logged with Util.GravaMensagem and a new
 * Exception with the same message is thrown, so callers see neither the original exception type
 * nor its stack trace.
 */
using DrateVio.Virtual.DAL;
using DrateVio.Virtual.Types;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace DrateVio.Virtual.BLL
{
    [DataObject]
    public class ColdWeb
    {
        public ColdWeb()
        {
        }

        /// <summary>
        /// Sharing the open transaction's connection keeps these queries on the same connection as
        /// other DAL work done while DALConnections.InTransaction is set.
        /// </summary>
        private DAL.ColdWeb DAL_ColdWebFactory()
        {
            return DALConnections.InTransaction ? new DAL.ColdWeb(DALConnections.TransactionConnection) : new DAL.ColdWeb(DALConnections.ConnectionString);
        }

        [DataObjectMethod(DataObjectMethodType.Select, true)]
        public List<Types.ColdWeb> Select(int grupo, int empresa, int tipoDocumento, string cnpjCpfCodigo, DateTime dataInicial, DateTime dataFinal)
        {
            try
            {
                var coldWeb = DAL_ColdWebFactory();
                return coldWeb.Select(grupo, empresa, tipoDocumento, cnpjCpfCodigo.ToString(), dataInicial, dataFinal);
            }
            catch (Exception ex)
            {
                Util.GravaMensagem(ex.Message);
                throw new Exception(ex.Message);
            }
        }
        

        [DataObjectMethod(DataObjectMethodType.Select, true)]
        public List<Types.ColdWeb> SelectNFe(int grupo, int empresa, int tipoDocumento, string cnpjCpfCodigo, DateTime dataInicial, DateTime dataFinal)
        {
            try
            {
                var coldWeb = DAL_ColdWebFactory();
                return coldWeb.SelectNFe(grupo, empresa, tipoDocumento, cnpjCpfCodigo.ToString(), dataInicial, dataFinal);
            }
            catch (Exception ex)
            {
                Util.GravaMensagem(ex.Message);
                throw new Exception(ex.Message);
            }
        }

        [DataObjectMethod(DataObjectMethodType.Select, true)]
        public List<Types.ColdWeb> SelectNFeMaster(int grupo, int empresa, int tipoDocumento, DateTime dataInicial, DateTime dataFinal)
        {
            try
            {
                var coldWeb = DAL_ColdWebFactory();
                return coldWeb.SelectNFeMaster(grupo, empresa, tipoDocumento, dataInicial, dataFinal);
            }
            catch (Exception ex)
            {
                Util.GravaMensagem(ex.Message);
                throw new Exception(ex.Message);
            }
        }

        [DataObjectMethod(DataObjectMethodType.Select, true)]
        public List<Types.ColdWeb> Select(string pChaveAcesso)
        {
            try
            {
                var coldWeb = DAL_ColdWebFactory();
                return coldWeb.Select(pChaveAcesso);

            }
            catch (Exception ex)
            {
                Util.GravaMensagem(ex.Message);
                throw new Exception(ex.Message);
            }
        }

        [DataObjectMethod(DataObjectMethodType.Select, false)]
        public string SelectByFatura(int grupo, int empresa, int filial, int unidade, int sequencia)
        {
            try
            {
                var coldWeb = DAL_ColdWebFactory();
                return coldWeb.SelectByFatura(grupo, empresa, filial, unidade, sequencia);
            }
            catch (Exception ex)
            {
                Util.GravaMensagem(ex.Message);
                throw new Exception(ex.Message);
            }
        }
    }
}
