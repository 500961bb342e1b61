using System;
using Devart.Data.PostgreSql;
using DrateVio.Virtual.Types;
using DrateVio.Virtual.DAL.ComandoSql;
using DrateVio.Virtual.DAL.BancoDados;

namespace DrateVio.Virtual.DAL
{
    /// <summary>
    /// The connStr constructor owns a new connection that is opened and closed per call. The
    /// transactionConnection constructor shares the caller's connection and leaves it open.
    /// </summary>
    public class EdiExportacao : BaseDAL
    {
        #region Construtores

        /// <summary>
        /// Criar um objeto EdiExportacao, utilizando como parâmetro o valor da string de conexão;
        /// </summary>
        /// <param name="connStr">String de conexão</param>
        public EdiExportacao(string connStr)
        {
            Tabela = "ediExportacao";

            Connection = new PgSqlConnection(connStr);            
        }

        /// <summary>
        /// Criar um objeto EdiExportacao, utilizando como parâmetro a conexão da transação;
        /// </summary>
        /// <param name="transactionConnection">Conexão da transação</param>
        public EdiExportacao(PgSqlConnection transactionConnection)
        {
            Tabela = "ediExportacao";

            Connection = transactionConnection;
            InTransaction = true;
        }
        #endregion

        #region Metodos Publicos
        /// <summary>
        /// Returns the highest sequencia plus one, or 1 on an empty table because of COALESCE.
        /// Example: a maximum of 41 gives 42. The unquoted table name folds to lower case in
        /// PostgreSQL, matching Tabela.
        /// </summary>
        public long GeraSequencia()
        {
            long retorno = 0;

            using (PgSqlCommand pcmd = new PgSqlCommand())
            {
                pcmd.CommandText ="SELECT COALESCE(MAX(sequencia),0) AS sequencia FROM ediexportacao";
       
                pcmd.Connection = Connection;
                pcmd.CommandTimeout = 0;

                try
                {
                    this.CreateConnection();
                    retorno = Convert.ToInt64(pcmd.ExecuteScalar()) + 1;
                }
                finally
                {
                    this.CloseConnection();
                }
            }

            return retorno;
        }
        #endregion
    }
}
