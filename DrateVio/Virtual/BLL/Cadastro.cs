/*
 * Gives business-layer access to registration records. Each call builds a fresh data-access
 * object, bound to the transaction connection when one is active or to the connection string
 * otherwise, and delegates to it.
 */
using System;

namespace DrateVio.Virtual.BLL
{
    public class Cadastro
    {
        #region Métodos Privados
        private DrateVio.Virtual.DAL.Cadastro DALFactory()
        {
            if (DALConnections.InTransaction)
            {
                return new DrateVio.Virtual.DAL.Cadastro(DALConnections.TransactionConnection);
            }
            else
            {
                return new DrateVio.Virtual.DAL.Cadastro(DALConnections.ConnectionString);
            }
        }
        #endregion


        #region Métodos Públicos

        public bool ProdutorRural(string pCnpjCpfCodigo)
        {
            return (DALFactory().ProdutorRural(pCnpjCpfCodigo));
        }

        public bool ContribuinteICMS(string pCnpjCpfCodigo)
        {
            // Short-circuits: a null code returns false with no query, and a code of 14 or more
            // characters returns true with no lookup. A shorter code, for example 11 characters,
            // triggers the ProdutorRural query and takes its answer.
            return ((pCnpjCpfCodigo != null) && (pCnpjCpfCodigo.Length >= 14 || ProdutorRural(pCnpjCpfCodigo)));
        }
        #endregion

        #region Métodos de Pesquisa
        public Types.Cadastro Select(string pCnpjCpfCodigo)
        {
            try
            {
                DrateVio.Virtual.DAL.Cadastro DAL = DALFactory();
                return (DAL.Select(pCnpjCpfCodigo));
            }
            catch (Exception Ex)
            {
                Util.GravaMensagem(Ex.Message);
                throw new Exception(Ex.Message);
            }
        }

        #endregion
    }
}
