using System;

namespace DrateVio.Virtual.BLL
{
	/// <summary>
	/// Thin wrappers over DAL.PelvivioError; each call opens its own DAL object on the plain connection
	/// string, never the transaction connection.
	/// </summary>
	public class LogSistema
	{
		public LogSistema()
		{
		}


        #region "Log de Utilização dos Serviços"
        /// <summary>
        /// Static, so callers can log service use without creating a LogSistema.
        /// </summary>
        public static void LogUtilizacaoServicos(int pUsuario, string pRotina, string pMensagem, string pContexto)
        {
            DAL.PelvivioError error = new DAL.PelvivioError(DALConnections.ConnectionString);
            error.LogUtilizacaoServicos(pUsuario, pRotina, pMensagem, pContexto);
        }
        #endregion
        #region "Log do Sistema"
        public String ConsultaLogSistema(String pContexto)
        {
            DAL.PelvivioError error = new DAL.PelvivioError(DALConnections.ConnectionString);
            return error.ConsultaLogSistema(pContexto);
        }
        #endregion

    }
}
