/*
 * Exposes company configuration loading and certificate updates as static calls over the data
 * access class. Each call builds a new data object through DALFactory and passes its arguments
 * straight through. Any failure is logged, then rethrown as a plain Exception that keeps only the
 * message.
 */
using System;
using DrateVio.Virtual.DAL;
using DrateVio.Virtual.Types;

namespace DrateVio.Virtual.BLL
{
    /// <summary>
    /// Static wrapper over the company configuration data access class; the values read land in
    /// the static Types.Empresa_Configuracao.
    /// </summary>
    public static class Empresa_Configuracao
    {
        private static DAL.Empresa_Configuracao DALFactory()
        {
            // While InTransaction is true, the shared TransactionConnection is used, so these
            // reads and the certificate update take part in the caller's open transaction.
            if (DALConnections.InTransaction)
                return new DAL.Empresa_Configuracao(DALConnections.TransactionConnection);
            return new DAL.Empresa_Configuracao(DALConnections.ConnectionString);
        }

        /// <summary>
        /// Returns nothing, so callers must read the loaded configuration after this call
        /// completes.
        /// </summary>
        public static void Select(int pGrupo, int pEmpresa)
        {
            try
            {
                DALFactory().Select(pGrupo, pEmpresa);
            }
            catch (Exception ex)
            {
                Util.GravaMensagem(ex.Message);
                // The new Exception drops the original type and stack trace.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Loads the configuration of the first company that has a digital certificate.
        /// </summary>
        public static void SelectByCertificadoDigital()
        {
            try
            {
                DALFactory().SelectByCertificadoDigital();
            }
            catch (Exception ex)
            {
                Util.GravaMensagem(ex.Message);
                throw new Exception(ex.Message);
            }
        }

        public static bool UpdateCertificadoDigital(int pGrupo, int pEmpresa, string pSerial, DateTime pValidade)
        {
            try
            {
                // The boolean is the data layer's own result, returned unchanged.
                return DALFactory().UpdateCertificadoDigital(pGrupo, pEmpresa, pSerial, pValidade);
            }
            catch (Exception ex)
            {
                Util.GravaMensagem(ex.Message);
                throw new Exception(ex.Message);
            }
        }
    }
}
