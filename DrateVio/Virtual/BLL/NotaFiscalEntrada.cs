/*
 * Reads one NotaFiscalEntrada record by the six given keys. Each call builds a new DAL object
 * bound either to the open transaction connection or to the connection string, then logs and
 * rethrows any failure.
 */
using System;
using System.Collections.Generic;
using DrateVio.Virtual.DAL;
using DrateVio.Virtual.Types;

namespace DrateVio.Virtual.BLL
{
    /// <summary>
    /// Thin wrapper over DAL.NotaFiscalEntrada, following the transaction connection rule.
    /// </summary>
    public class NotaFiscalEntrada
    {
        public NotaFiscalEntrada()
        {
        }

        /// <summary>
        /// The choice is made on every call, so a DAL object created inside a transaction joins it
        /// instead of opening a separate connection.
        /// </summary>
        private DAL.NotaFiscalEntrada DAL_NotaFiscalEntradaFactory()
        {
            return DALConnections.InTransaction ? new DAL.NotaFiscalEntrada(DALConnections.TransactionConnection) : new DAL.NotaFiscalEntrada(DALConnections.ConnectionString);
        }

        public Types.NotaFiscalEntrada Select(int pGrupo, int pEmpresa, string pCnpjCpfCodigo, DateTime pDtEmissao, int pSerie, int pNumero)
        {
            try
            {
                return DAL_NotaFiscalEntradaFactory().Select(pGrupo, pEmpresa, pCnpjCpfCodigo, pDtEmissao, pSerie, pNumero);
            }
            catch (Exception e)
            {
                // The message is logged before rethrowing; callers receive a new plain Exception
                // that carries only that message.
                Util.GravaMensagem(e.Message);
                throw new Exception(e.Message);
            }
        }
    }
}
