/*
 * Reads the per-branch settings for receiving electronic-document XML by email from the PostgreSQL
 * table filial_configuracao and maps each row onto a DrateVio.Virtual.Types.Filial_Configuracao
 * object. These settings are the POP3 server, port, account name and password, SSL flag, keep-copy
 * flag and automatic-receive interval. An instance wraps one PgSqlConnection in one of two modes.
 * Built from a connection string, it owns the connection and opens and closes it around every
 * query. Built from an existing connection, it shares the caller's connection and leaves it open.
 * Select fetches one row by its key using bound parameters, while SelectMultiline appends a
 * caller-written WHERE condition and returns every matching row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Devart.Data.PostgreSql;
using DrateVio.Virtual.DAL.BancoDados;

namespace DrateVio.Virtual.DAL
{
    public class Filial_Configuracao
    {
        /// <summary>
        /// Either created and owned by this instance (string constructor) or supplied by the caller
        /// (connection constructor). CreateConnection and CloseConnection decide from inTransaction
        /// which of the two it is.
        /// </summary>
        private PgSqlConnection connection;
        /// <summary>
        /// Set to true only by the constructor that receives an existing connection. It stops
        /// CloseConnection from closing a connection the caller still needs for later commands.
        /// </summary>
        private bool inTransaction = false;

        #region métodos privados para conexão
        /// <summary>
        /// Métodos privados para conexão com o servidor
        /// </summary>
        private void CreateConnection()
        {
            // In shared mode the connection is expected to be open already, so it is reopened only
            // when it is found closed. An open shared connection is used as it is.
            if (this.inTransaction && this.connection.State == System.Data.ConnectionState.Closed)
                this.connection.Open();

            // In owned mode the connection is opened on every call. Each call must therefore be
            // matched by a CloseConnection in a finally block, as both query methods do, before
            // the next query runs.
            if (!this.inTransaction)
                this.connection.Open();
        }
        /// <summary>
        /// Método privado para fechar a conexão com o servidor
        /// </summary>
        private void CloseConnection()
        {
            // Only an owned connection is closed. A shared connection stays open so the caller can
            // keep issuing commands on it.
            if (!this.inTransaction)
                this.connection.Close();
        }
        #endregion

        #region construtor

        /// <summary>
        /// The connection is only created here, not opened. The first query opens it through
        /// CreateConnection.
        /// </summary>
        public Filial_Configuracao(string connStr)
        {
            this.connection = new PgSqlConnection(connStr);
        }
        /// <summary>
        /// Shared mode: the given connection is used as is, and this class never closes it.
        /// </summary>
        public Filial_Configuracao(PgSqlConnection transactionConnection)
        {
            this.connection = transactionConnection;
            this.inTransaction = true;
        }


		#endregion

        #region select
        /// <summary>
        /// Método responsável por recuperar informações do filial_configuracao através da chave primária.
        /// </summary>
        /// <param name="pGrupo">Código do grupo</param>
        /// <param name="pEmpresa">Código da empresa</param>
        /// <param name="pFilial">Código da filial</param>
        public DrateVio.Virtual.Types.Filial_Configuracao Select(int pGrupo, int pEmpresa, int pFilial)
        {
            // Created before the query runs, so when no row matches the key the method returns
            // this object with default property values instead of null.
            DrateVio.Virtual.Types.Filial_Configuracao item = new DrateVio.Virtual.Types.Filial_Configuracao();
            
            StringBuilder sbText = new StringBuilder();

            sbText.Append("SELECT filial_configuracao.grupo                                , ");
            sbText.Append("       filial_configuracao.empresa                              , ");
            sbText.Append("       filial_configuracao.filial                               , ");
            sbText.Append("       filial_configuracao.receberXmlDocumentoEletronico        , ");
            sbText.Append("       filial_configuracao.nomeContaEmailReceberXml             , ");
            sbText.Append("       filial_configuracao.servidorPop3ReceberXml               , ");
            sbText.Append("       filial_configuracao.SenhaContaEmailReceberXml            , ");
            sbText.Append("       filial_configuracao.utilizarSSLReceberXml                , ");
            sbText.Append("       filial_configuracao.portaPop3ReceberXml                  , ");
            sbText.Append("       filial_configuracao.manterCopiaCaixaEmailReceberXml      , ");
            sbText.Append("       filial_configuracao.temporecebimentoautomaticoxml        ");
            sbText.Append("FROM   filial_configuracao ");
            sbText.Append("WHERE  filial_configuracao.grupo       = @grupo ");
            sbText.Append("\tAND filial_configuracao.empresa    = @empresa ");
            sbText.Append("\tAND filial_configuracao.filial     = @filial ");

            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(sbText.ToString(), this.connection))
                {
                    // The three key values are bound as integer parameters rather than written
                    // into the SQL text.
                    cmd.Parameters.Add("@grupo", PgSqlType.Int).Value = pGrupo;
                    cmd.Parameters.Add("@empresa", PgSqlType.Int).Value = pEmpresa;
                    cmd.Parameters.Add("@filial", PgSqlType.Int).Value = pFilial;
                    // A CommandTimeout of 0 means the command waits with no time limit.
                    cmd.CommandTimeout = 0;

                    try
                    {
                        // Opened inside the try so that the finally block closes an owned
                        // connection even when ExecuteReader or a conversion below throws.
                        CreateConnection();

                        using (PgSqlDataReader reader = cmd.ExecuteReader())
                        {
                            // Only the first row is read, since grupo, empresa and filial together
                            // select a single configuration.
                            if (reader.Read())
                            {
                                // The key fields are copied from the arguments rather than read
                                // from the row.
                                item.Grupo                              = pGrupo;
                                item.Empresa                            = pEmpresa;
                                item.Filial                             = pFilial;
                                // Convert.ToInt16 throws InvalidCastException on a NULL column and
                                // OverflowException on a value outside -32768..32767, for example
                                // a port of 40000. Convert.ToString turns a NULL column into an
                                // empty string.
                                item.ReceberXmlDocumentoEletronico      = Convert.ToInt16(reader["receberXmlDocumentoEletronico"]);
                                item.NomeContaEmailReceberXml           = Convert.ToString(reader["nomeContaEmailReceberXml"]);
                                item.ServidorPop3ReceberXml             = Convert.ToString(reader["servidorPop3ReceberXml"]);
                                item.UtilizarSslReceberXml              = Convert.ToInt16(reader["utilizarSSLReceberXml"]);
                                item.PortaPop3ReceberXml                = Convert.ToInt16(reader["portaPop3ReceberXml"]);
                                item.SenhaContaEmailReceberXml          = Convert.ToString(reader["SenhaContaEmailReceberXml"]);
                                item.ManterCopiaCaixaEmailReceberXml    = Convert.ToInt16(reader["manterCopiaCaixaEmailReceberXml"]);
                                item.TempoRecebimentoAutomaticoXml      = Convert.ToInt16(reader["temporecebimentoautomaticoxml"]);
                            }
                        }
                    }
                    finally
                    {
                        // Runs whether the read succeeded or failed, and closes the connection
                        // only in owned mode.
                        CloseConnection();
                    }
                }
            }
            catch (Exception e)
            {
                // Every failure, including the conversion errors above, reaches the caller as a
                // plain System.Exception whose message is the original message, a tab, then the
                // inner exception text.
                throw new System.Exception(string.Format("{0}\t{1}", e.Message, e.InnerException));
            }

            return item;
        }
        /// <summary>
        /// Método responsável por recuperar informações do filial_configuracao com base em uma cláusula de espessificaçao "WHERE"
        /// montada pelo objeto de négocio.
        /// </summary>
        /// <param name="pWhere">Clásula sql "where"</param>
        public List<DrateVio.Virtual.Types.Filial_Configuracao> SelectMultiline(string pWhere)
        {
            // Stays empty when no row matches, so callers get an empty list rather than null.
            List<DrateVio.Virtual.Types.Filial_Configuracao> list = new List<DrateVio.Virtual.Types.Filial_Configuracao>();
            StringBuilder sbText = new StringBuilder();

            sbText.Append("SELECT filial_configuracao.grupo                                , ");
            sbText.Append("       filial_configuracao.empresa                              , ");
            sbText.Append("       filial_configuracao.filial                               , ");
            sbText.Append("       filial_configuracao.receberXmlDocumentoEletronico        , ");
            sbText.Append("       filial_configuracao.nomeContaEmailReceberXml             , ");
            sbText.Append("       filial_configuracao.servidorPop3ReceberXml               , ");
            sbText.Append("       filial_configuracao.SenhaContaEmailReceberXml            , ");
            sbText.Append("       filial_configuracao.utilizarSSLReceberXml                , ");
            sbText.Append("       filial_configuracao.portaPop3ReceberXml                  , ");
            sbText.Append("       filial_configuracao.manterCopiaCaixaEmailReceberXml      , ");
            sbText.Append("       filial_configuracao.temporecebimentoautomaticoxml   ");
            sbText.Append("FROM   filial_configuracao ");
            // pWhere is inserted verbatim after WHERE, so it must be a complete condition on
            // filial_configuracao columns. An empty string leaves a bare WHERE, and the query then
            // fails.
            sbText.Append("WHERE  ").Append(pWhere);

            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(sbText.ToString(), this.connection))
                {
                    cmd.CommandTimeout = 0;

                    try
                    {
                        CreateConnection();

                        using (PgSqlDataReader reader = cmd.ExecuteReader())
                        {
                            // Every matching row produces its own new object.
                            while (reader.Read())
                            {
                                DrateVio.Virtual.Types.Filial_Configuracao item = new DrateVio.Virtual.Types.Filial_Configuracao();
                                
                                // Unlike in Select, the key is read from the row, because the
                                // condition may match several groups, companies or branches. Each
                                // key value is narrowed to Int16.
                                item.Grupo                      = Convert.ToInt16(reader["grupo"]);
                                item.Empresa                    = Convert.ToInt16(reader["empresa"]);
                                item.Filial                     = Convert.ToInt16(reader["filial"]);
                                item.ReceberXmlDocumentoEletronico           = Convert.ToInt16(reader["ReceberXmlDocumentoEletronico"]);
                                item.NomeContaEmailReceberXml      = Convert.ToString(reader["NomeContaEmailReceberXml"]);
                                item.ServidorPop3ReceberXml         = Convert.ToString(reader["ServidorPop3ReceberXml"]);
                                item.SenhaContaEmailReceberXml   = Convert.ToString(reader["SenhaContaEmailReceberXml"]);
                                item.UtilizarSslReceberXml          = Convert.ToInt16(reader["UtilizarSslReceberXml"]);
                                item.PortaPop3ReceberXml        = Convert.ToInt16(reader["PortaPop3ReceberXml"]);
                                item.ManterCopiaCaixaEmailReceberXml      = Convert.ToInt16(reader["ManterCopiaCaixaEmailReceberXml"]);
                                item.TempoRecebimentoAutomaticoXml     = Convert.ToInt16(reader["temporecebimentoautomaticoxml"]);

                                // Rows are added in the order the reader returns them. No ORDER BY
                                // is applied.
                                list.Add(item);
                            }
                        }
                    }
                    finally
                    {
                        CloseConnection();
                    }
                }
            }
            catch (Exception e)
            {
                // Failures are wrapped the same way as in Select, as a plain Exception carrying
                // the message and the inner exception text.
                throw new System.Exception(string.Format("{0}\t{1}", e.Message, e.InnerException));
            }

            return list;
        }
        #endregion
    }
}
