/*
 * Stores and looks up records of XML files received by email in the PostgreSQL table xmlRecebido.
 * Each record holds the message id, sender account, file name, inclusion, change and message
 * dates, and a number linking it to an electronic document. Records are keyed by grupo, empresa,
 * filial and sequencia. Connections use the same owned or shared modes as the branch-configuration
 * class, except that a closed shared connection makes CreateConnection drop shared mode and throw.
 * The typed Select and Exists overloads turn their key values into WHERE text and delegate to the
 * string versions. Insert, Update, Delete and GeraSequencia use bound parameters, and
 * GeraSequencia obtains a new sequencia from the database function fnc_sequence.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using Devart.Data.PostgreSql;
using DrateVio.Virtual.DAL.BancoDados;

namespace DrateVio.Virtual.DAL
{
    public class XmlRecebido
    {
        /// <summary>
        /// Owned when built from a connection string, supplied by the caller when built from an
        /// existing connection. The inTransaction flag tells the helpers which mode applies.
        /// </summary>
        private PgSqlConnection connection;
        /// <summary>
        /// True only after the connection constructor. CreateConnection resets it to false when the
        /// shared connection turns out to be closed.
        /// </summary>
        private bool inTransaction = false;

        #region métodos privados para conexão
        /// <summary>
        /// Métodos privados para conexão com o servidor
        /// </summary>
        private void CreateConnection()
        {
            // A closed shared connection is treated as an error. The flag is cleared first, so
            // from then on this instance behaves as owner: the next call opens the connection
            // itself, and CloseConnection will close it.
            if (this.inTransaction && this.connection.State == System.Data.ConnectionState.Closed)
            {
                this.inTransaction = false;
                throw new Exception("Falha na conexão");
            }

            // In owned mode the connection is opened on every call. Every method pairs this with
            // CloseConnection in a finally block.
            if (!this.inTransaction)
                this.connection.Open();
        }
        /// <summary>
        /// Método privado para fechar a conexão com o servidor
        /// </summary>
        private void CloseConnection()
        {
            // A shared connection is left open for the caller's further commands.
            if (!this.inTransaction)
                this.connection.Close();
        }
        #endregion

        #region construtor

        /// <summary>
        /// The connection is created here but not opened. It is opened by the first operation.
        /// </summary>
        public XmlRecebido(string connStr)
        {
            this.connection = new PgSqlConnection(connStr);
        }
        /// <summary>
        /// Shared mode: the connection stays open across calls and is never closed by this class.
        /// </summary>
        public XmlRecebido(PgSqlConnection transactionConnection)
        {
            this.connection = transactionConnection;
            this.inTransaction = true;
        }


        #endregion

        #region métodos

        #region Select
        /// <summary>
        /// Método responsável por recuperar uma informação no formato xmlRecebido através da chave primária.
        /// </summary>
        /// <param name="pGrupo">Código do grupo</param>
        /// <param name="pEmpresa">Código da empresa</param>
        /// <param name="pFilial">Código da filial</param>
        /// <param name="pIdMensagem">identificador da mensagem do email</param>
        public DrateVio.Virtual.Types.XmlRecebido Select(int pGrupo, int pEmpresa, int pFilial, string pIdMensagem)
        {
            StringBuilder sbWhere = new StringBuilder();

            // The integer keys are written straight into the text. With grupo 1, empresa 2, filial
            // 3 and id abc, the lines read grupo = 1, AND empresa = 2, AND filial = 3, AND
            // IdMensagem = 'abc', separated by line breaks.
            sbWhere.AppendLine(string.Format("grupo = {0}", pGrupo.ToString()));
            sbWhere.AppendLine(string.Format("AND empresa = {0}", pEmpresa.ToString()));
            sbWhere.AppendLine(string.Format("AND filial = {0}", pFilial.ToString()));
            // Single quotes are doubled so the id stays a single SQL string literal, for example
            // a'b becomes 'a''b'. A null pIdMensagem throws NullReferenceException here, before
            // any query runs.
            sbWhere.AppendLine(string.Format("AND IdMensagem = '{0}'", pIdMensagem.ToString().Replace("'", "''")));

            return this.Select(sbWhere.ToString());
        }
        /// <summary>
        /// Método responsável por recuperar uma informação no formato xmlRecebido através da chave primária.
        /// </summary>
        /// <param name="pGrupo">Código do grupo</param>
        /// <param name="pEmpresa">Código da empresa</param>
        /// <param name="pFilial">Código da filial</param>
        /// <param name="pSequencia">Sequencia do registro</param>
        public DrateVio.Virtual.Types.XmlRecebido Select(int pGrupo, int pEmpresa, int pFilial, long pSequencia)
        {
            StringBuilder sbWhere = new StringBuilder();

            sbWhere.AppendLine(string.Format("grupo = {0}", pGrupo.ToString()));
            sbWhere.AppendLine(string.Format("AND empresa = {0}", pEmpresa.ToString()));
            sbWhere.AppendLine(string.Format("AND filial = {0}", pFilial.ToString()));
            // sequencia is numeric, so it is written without quotes.
            sbWhere.AppendLine(string.Format("AND sequencia = {0}", pSequencia.ToString()));

            return this.Select(sbWhere.ToString());
        }
        /// <summary>
        /// Método responsável por recuperar informações do xml recebido com base em uma cláusula de espessificaçao "WHERE"
        /// montada pelo objeto de négocio.
        /// </summary>
        /// <param name="pWhere">Clásula sql "where"</param>
        public DrateVio.Virtual.Types.XmlRecebido Select(string pWhere)
        {
            // Returned with default values when no row matches. Callers that need to tell a
            // missing record apart can use Exists.
            DrateVio.Virtual.Types.XmlRecebido item = new DrateVio.Virtual.Types.XmlRecebido();

            StringBuilder sbText = new StringBuilder();

            sbText.Append("SELECT xmlRecebido.grupo              , ");
            sbText.Append("       xmlRecebido.empresa            , ");
            sbText.Append("       xmlRecebido.filial             , ");
            sbText.Append("       xmlRecebido.sequencia          , ");
            sbText.Append("       xmlRecebido.dtinc              , ");
            sbText.Append("       xmlRecebido.dtalt              , ");
            sbText.Append("       xmlRecebido.idmensagem         , ");
            sbText.Append("       xmlRecebido.dtmensagem         , ");
            sbText.Append("       xmlRecebido.contaemailremetente, ");
            sbText.Append("       xmlRecebido.nomearquivo        , ");
            sbText.Append("       xmlRecebido.xmldocumentoeletronico ");
            sbText.Append("FROM   xmlRecebido ");
            // pWhere is appended verbatim after WHERE and must form a complete condition on
            // xmlRecebido columns.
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
                            // Only the first row is read. If the condition matches several rows,
                            // which one is returned is not fixed, because there is no ORDER BY.
                            if (reader.Read()){

                                item.Grupo                   = Convert.ToInt32(reader["grupo"]);
                                item.Empresa                 = Convert.ToInt32(reader["empresa"]);
                                item.Filial                  = Convert.ToInt32(reader["filial"]);
                                item.IdMensagem              = Convert.ToString(reader["idmensagem"]);
                                item.ContaEmailRemetente     = Convert.ToString(reader["ContaEmailRemetente"]);

                                // dtalt is the only column read as optional. When it is NULL,
                                // DtAlt keeps the value the new object started with.
                                if (!Convert.IsDBNull(reader["dtalt"]))
                                { item.DtAlt = Convert.ToDateTime(reader["dtalt"]); }

                                // dtinc and dtmensagem are converted directly, so a NULL in either
                                // throws InvalidCastException, which the final catch below wraps.
                                item.DtInc                         = Convert.ToDateTime(reader["dtinc"]);
                                item.DtMensagem              = Convert.ToDateTime(reader["dtmensagem"]);
                                item.NomeArquivo             = Convert.ToString(reader["nomearquivo"]);
                                item.Sequencia               = Convert.ToInt64(reader["sequencia"]);
                                item.XmlDocumentoEletronico  = Convert.ToInt64(reader["xmlDocumentoEletronico"]);
                            }
                        }
                    }
                    finally
                    {
                        CloseConnection();
                    }
                }
            }
            catch (InsufficientMemoryException e)
            {
                // These handlers rethrow the same exception type with a prefix, the message and
                // the original stack trace in the new message. The general Exception handler has
                // to stay last, because C# rejects a catch for a derived type placed after its
                // base type.
                throw new InsufficientMemoryException(string.Format("Insufficient Memory {0}\t{1}", e.Message, e.StackTrace));
            }
            catch (ObjectDisposedException e)
            {
                throw new ObjectDisposedException(string.Format("Object Disposed {0}\t{1}", e.Message, e.StackTrace));
            }
            catch (InvalidOperationException e)
            {
                throw new InvalidOperationException(string.Format("Invalid Operation {0}\t{1}", e.Message, e.StackTrace));
            }
            catch (OutOfMemoryException e)
            {
                throw new OutOfMemoryException(string.Format("Out of Memory {0}\t{1}", e.Message, e.StackTrace));
            }
            catch (OperationAbortedException e)
            {
                // OperationAbortedException is not kept as its own type. It becomes a plain
                // Exception with a prefix and the stack trace.
                throw new System.Exception(string.Format("Operation Aborted {0}\t{1}", e.Message, e.StackTrace));
            }
            catch (Exception e)
            {
                // Everything else, including the Falha na conexão error from CreateConnection,
                // reaches the caller as a plain Exception with the message and the inner exception
                // text.
                throw new Exception(string.Format("{0}\t{1}", e.Message, e.InnerException));
            }

            return item;
        }
        #endregion

        #region Exists
        /// <summary>
        /// Método responsável por verificar informações do xml recebido com base em uma cláusula de espessificaçao "WHERE"
        /// montada pelo objeto de négocio.
        /// </summary>
        /// <param name="pGrupo">Código do Grupo</param>
        /// <param name="pEmpresa">Código da Empresa</param>
        /// <param name="pFilial">Código da Filial</param>
        /// <param name="pIdMensagem">Id da Mensagem do e-mail</param>
        public bool Exists(int pGrupo, int pEmpresa, int pFilial, string pIdMensagem)
        {
            StringBuilder sbWhere = new StringBuilder();

            // Builds the same key condition as the matching Select overload, without spaces around
            // the equals signs.
            sbWhere.AppendLine(string.Format("grupo={0}", pGrupo.ToString()));
            sbWhere.AppendLine(string.Format("AND empresa={0}", pEmpresa.ToString()));
            sbWhere.AppendLine(string.Format("AND filial={0}", pFilial.ToString()));
            // Quotes in the message id are doubled, as in Select. A null id throws before the
            // query.
            sbWhere.AppendLine(string.Format("AND idmensagem='{0}'", pIdMensagem.ToString().Replace("'", "''")));

            return this.Exists(sbWhere.ToString());
        }
        /// <summary>
        /// Método responsável por verificar informações do xml recebido com base em uma cláusula de espessificaçao "WHERE"
        /// montada pelo objeto de négocio.
        /// </summary>
        /// <param name="pGrupo">Código do Grupo</param>
        /// <param name="pEmpresa">Código da Empresa</param>
        /// <param name="pFilial">Código da Filial</param>
        /// <param name="pSequencia">Sequencia</param>
        public bool Exists(int pGrupo, int pEmpresa, int pFilial, long pSequencia)
        {
            StringBuilder sbWhere = new StringBuilder();

            sbWhere.AppendLine(string.Format("grupo={0}", pGrupo.ToString()));
            sbWhere.AppendLine(string.Format("AND empresa={0}", pEmpresa.ToString()));
            sbWhere.AppendLine(string.Format("AND filial={0}", pFilial.ToString()));
            sbWhere.AppendLine(string.Format("AND sequencia={0}", pSequencia.ToString()));

            return this.Exists(sbWhere.ToString());
        }
        /// <summary>
        /// Método responsável por verificar informações do xml recebido com base em uma cláusula de espessificaçao "WHERE"
        /// montada pelo objeto de négocio.
        /// </summary>
        /// <param name="pWhere">Clásula sql "where"</param>
        public bool Exists(string pWhere)
        {
            bool exists = false;
            StringBuilder sbText = new StringBuilder();
            sbText.AppendLine("SELECT COUNT(1) ");
            sbText.AppendLine("FROM xmlRecebido ");
            // The condition follows WHERE on a new line, and the query counts the matching rows.
            sbText.AppendLine("WHERE ").Append(pWhere);

            // Unlike the other operations, Exists has no catch, so failures reach the caller with
            // their original exception type.
            using (PgSqlCommand cmd = new PgSqlCommand(sbText.ToString(), this.connection))
            {
                cmd.CommandTimeout = 0;
                try
                {
                    CreateConnection();
                    // COUNT always returns one row, so ExecuteScalar yields a number. Any count
                    // above zero, for example 2 duplicate rows, gives true.
                    exists = Convert.ToBoolean((Convert.ToInt64(cmd.ExecuteScalar()) > 0));
                }
                finally
                {
                    CloseConnection();
                }
            }

            return exists;
        }
        #endregion

        #region Insert
        /// <summary>
        /// Método responsável por inserir uma nova informação xml Recebido.
        /// </summary>
        /// <param name="xmlRecebido">xmlrecebido</param>
        public void Insert(DrateVio.Virtual.Types.XmlRecebido xmlRecebido)
        {
            StringBuilder sbText = new StringBuilder();

            // dtalt is not in the column list, so a new row takes the table's default for that
            // column.
            sbText.AppendLine("INSERT INTO XmlRecebido ");
            sbText.AppendLine("(grupo, empresa, filial, sequencia, idmensagem, dtinc, dtmensagem, contaemailremetente, nomearquivo, xmldocumentoeletronico)");
            sbText.AppendLine("VALUES");
            // Each value is bound as a typed parameter. The record must already carry its
            // sequencia, which GeraSequencia can supply.
            sbText.AppendLine("(@grupo, @empresa, @filial, @sequencia, @idmensagem, @dtinc, @dtmensagem, @contaemailremetente, @nomearquivo, @xmldocumentoeletronico)");

            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(sbText.ToString(), this.connection))
                {

                    cmd.Parameters.Add("@grupo", PgSqlType.Int).Value = xmlRecebido.Grupo;
                    cmd.Parameters.Add("@empresa", PgSqlType.Int).Value = xmlRecebido.Empresa;
                    cmd.Parameters.Add("@filial", PgSqlType.Int).Value = xmlRecebido.Filial;
                    cmd.Parameters.Add("@sequencia", PgSqlType.BigInt).Value = xmlRecebido.Sequencia;
                    cmd.Parameters.Add("@idmensagem", PgSqlType.VarChar).Value = xmlRecebido.IdMensagem;
                    cmd.Parameters.Add("@dtinc", PgSqlType.TimeStampTZ).Value = xmlRecebido.DtInc;
                    cmd.Parameters.Add("@dtmensagem", PgSqlType.TimeStampTZ).Value = xmlRecebido.DtMensagem;
                    cmd.Parameters.Add("@contaemailremetente", PgSqlType.VarChar).Value = xmlRecebido.ContaEmailRemetente;
                    cmd.Parameters.Add("@nomearquivo", PgSqlType.VarChar).Value = xmlRecebido.NomeArquivo;
                    cmd.Parameters.Add("@xmldocumentoeletronico", PgSqlType.BigInt).Value = xmlRecebido.XmlDocumentoEletronico;

                    // A value of 0 removes the command time limit.
                    cmd.CommandTimeout = 0;

                    try
                    {
                        // The insert runs inside the try so the finally block still closes an
                        // owned connection when the insert fails.
                        this.CreateConnection();
                        cmd.ExecuteNonQuery();
                    }
                    finally
                    {
                        this.CloseConnection();
                    }
                }
            }
            catch (Exception e)
            {
                // Insert failures reach the caller as a plain Exception with the message and the
                // inner exception text.
                throw new System.Exception(string.Format("{0}\t{1}", e.Message, e.InnerException));
            }
        }
        /// <summary>
        /// Método responsável por atualizar uma informação do xml Recebido.
        /// </summary>
        /// <param name="xmlRecebido">xmlRecebido</param>
        public void Update(DrateVio.Virtual.Types.XmlRecebido xmlRecebido)
        {
            StringBuilder sbText = new StringBuilder();

            // Every non-key column, dtinc and dtalt included, is overwritten, so the object passed
            // in must carry all current values, not only the changed ones. When no row has the
            // key, nothing changes and no error is raised.
            sbText.Append("UPDATE xmlrecebido ");
            sbText.Append("SET dtinc                  = @dtInc              , ");
            sbText.Append("    dtalt                  = @dtAlt              , ");
            sbText.Append("    idmensagem             = @idMensagem         , ");
            sbText.Append("    dtmensagem             = @dtMensagem         , ");
            sbText.Append("    contaemailremetente    = @contaEmailRemetente, ");
            sbText.Append("    nomearquivo            = @nomeArquivo        , ");
            sbText.Append("    xmldocumentoeletronico = @xmlDocumentoEletronico ");
            sbText.Append("WHERE  grupo               = @grupo ");
            sbText.Append("    AND empresa            = @empresa ");
            sbText.Append("    AND filial             = @filial ");
            sbText.Append("    AND sequencia          = @sequencia;");

            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(sbText.ToString(), this.connection))
                {
                    cmd.Parameters.Add("@grupo", PgSqlType.Int).Value = xmlRecebido.Grupo;
                    cmd.Parameters.Add("@empresa", PgSqlType.Int).Value = xmlRecebido.Empresa;
                    cmd.Parameters.Add("@filial", PgSqlType.Int).Value = xmlRecebido.Filial;
                    cmd.Parameters.Add("@sequencia", PgSqlType.Int).Value = xmlRecebido.Sequencia;
                    cmd.Parameters.Add("@dtInc", PgSqlType.TimeStampTZ).Value = xmlRecebido.DtInc;
                    cmd.Parameters.Add("@dtAlt", PgSqlType.TimeStampTZ).Value = xmlRecebido.DtAlt;
                    cmd.Parameters.Add("@idMensagem", PgSqlType.VarChar).Value = xmlRecebido.IdMensagem;
                    cmd.Parameters.Add("@dtMensagem", PgSqlType.TimeStampTZ).Value = xmlRecebido.DtMensagem;
                    cmd.Parameters.Add("@contaEmailRemetente", PgSqlType.VarChar).Value = xmlRecebido.ContaEmailRemetente;
                    cmd.Parameters.Add("@nomeArquivo", PgSqlType.VarChar).Value = xmlRecebido.NomeArquivo;
                    cmd.Parameters.Add("@xmlDocumentoEletronico", PgSqlType.BigInt).Value = xmlRecebido.XmlDocumentoEletronico;

                    // A value of 0 removes the command time limit.
                    cmd.CommandTimeout = 0;

                    try
                    {
                        this.CreateConnection();
                        cmd.ExecuteNonQuery();
                    }
                    finally
                    {
                        this.CloseConnection();
                    }
                }
            }
            catch (Exception e)
            {
                // Update failures are wrapped the same way as Insert failures.
                throw new System.Exception(string.Format("{0}\t{1}", e.Message, e.InnerException));
            }
        }
        /// <summary>
        /// Método responsável por excluir uma informação do xml Recebido.
        /// </summary>
        /// <param name="pGrupo">Código do grupo</param>
        /// <param name="pEmpresa">Código da empresa</param>
        /// <param name="pFilial">Código da filial</param>
        /// <param name="pSequencia">Sequencia do registro</param>
        public void Delete(int pGrupo, int pEmpresa, int pFilial, int pSequencia)
        {
            StringBuilder sbText = new StringBuilder();

            // Removes the row with this four-part key. If no row has the key, the statement
            // affects nothing, and since the affected-row count is discarded, no error is raised.
            sbText.Append("DELETE FROM xmlRecebido ");
            sbText.Append("WHERE   grupo       = @grupo ");
            sbText.Append("    AND empresa     = @empresa ");
            sbText.Append("    AND filial      = @filial ");
            sbText.Append("    AND sequencia   = @sequencia;");

            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(sbText.ToString(), this.connection))
                {
                    cmd.Parameters.Add("@grupo", PgSqlType.Int).Value = pGrupo;
                    cmd.Parameters.Add("@empresa", PgSqlType.Int).Value = pEmpresa;
                    cmd.Parameters.Add("@filial", PgSqlType.Int).Value = pFilial;
                    cmd.Parameters.Add("@sequencia", PgSqlType.Int).Value = pSequencia;

                    // A value of 0 removes the command time limit.
                    cmd.CommandTimeout = 0;

                    try
                    {
                        this.CreateConnection();
                        cmd.ExecuteNonQuery();
                    }
                    finally
                    {
                        this.CloseConnection();
                    }
                }
            }
            catch (Exception e)
            {
                // Delete failures are wrapped the same way as Insert failures.
                throw new System.Exception(string.Format("{0}\t{1}", e.Message, e.InnerException));
            }
        }
        #endregion

        /// <summary>
        /// Asks the database function fnc_sequence for a sequencia, passing the table name, the
        /// three keys and three NULL arguments. How the number is produced is decided inside the
        /// database.
        /// </summary>
        public long GeraSequencia(int pGrupo, int pEmpresa, int pFilial)
        {
            long sequencia = 0;

            using (PgSqlCommand cmd = new PgSqlCommand())
            {
                cmd.CommandText = "SELECT fnc_sequence('xmlrecebido', @grupo, @empresa, @filial, NULL, NULL, NULL)";
                cmd.Parameters.Add("@grupo", PgSqlType.Int).Value = pGrupo;
                cmd.Parameters.Add("@empresa", PgSqlType.Int).Value = pEmpresa;
                cmd.Parameters.Add("@filial", PgSqlType.Int).Value = pFilial;
                // The connection is attached after the parameters. It is opened only inside the
                // try below.
                cmd.Connection = this.connection;

                cmd.CommandTimeout = 0;

                try
                {
                    CreateConnection();
                    // If the function returns NULL, Convert.ToInt64 throws InvalidCastException,
                    // and the catch below wraps it. A null result from ExecuteScalar would give 0
                    // instead.
                    sequencia = Convert.ToInt64(cmd.ExecuteScalar());
                }
                catch (Exception ex)
                {
                    throw new Exception(string.Format("{0}\t{1}", ex.Message, ex.InnerException));
                }
                finally
                {
                    // Runs after the catch has rethrown, so an owned connection is closed on
                    // failure too.
                    CloseConnection();
                }
            }

            return sequencia;

        }

        #endregion

    }
}
