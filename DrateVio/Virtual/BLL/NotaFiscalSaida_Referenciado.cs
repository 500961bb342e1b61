/*
 * Fetches the list of documents referenced by one outgoing nota fiscal, identified by its
 * composite key. The lookup goes through a transaction-aware DAL factory. A failure is logged and
 * then rethrown unchanged.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Security.Cryptography;
using CONSTS = DrateVio.Virtual.Util;

namespace DrateVio.Virtual.BLL
{
    public class NotaFiscalSaida_Referenciado
    {
        private DAL.NotaFiscalSaida_Referenciado DALFactory()
        {

            // Chooses the transaction connection whenever one is open, so this read stays inside
            // the caller's transaction.
            return DALConnections.InTransaction ? new DAL.NotaFiscalSaida_Referenciado(DALConnections.TransactionConnection) : new DAL.NotaFiscalSaida_Referenciado(DALConnections.ConnectionString);
        }

        public List<Types.NFeEnvioNFRef> Select(int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCnpjCpfCodigoEmissor, int pDiferenciadorNumero, int pSerie, int pNumero)
        {
            try
            {
                DAL.NotaFiscalSaida_Referenciado ds = DALFactory();
                return ds.Select(pGrupo, pEmpresa, pFilial, pUnidade, pCnpjCpfCodigoEmissor, pDiferenciadorNumero, pSerie, pNumero);
            }

            catch (Exception ex)
            {
                Util.GravaMensagem(ex.Message);
                // The bare throw rethrows the original exception with its type and stack trace,
                // unlike the other BLL classes that wrap it in a new Exception.
                throw;
            }
        }
    
    }
}
