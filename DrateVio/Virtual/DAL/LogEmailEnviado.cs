/*
 * Writes one row per sent e-mail into the logemailenviado table. A connection string gives an
 * owned connection that is opened and closed on each call, while a passed connection is borrowed
 * and left open. Insert writes most values directly into the SQL text, binds only the message body
 * as a parameter, and runs the command between CreateConnection and CloseConnection.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;
using DrateVio.Virtual.Types;
using DrateVio.Virtual.DAL.BancoDados;
using Devart.Data.PostgreSql;

namespace DrateVio.Virtual.DAL
{
    ///<summary>
    /// classe que manipula a tabela LogEmailEnviado 	
    ///</summary>
    public class LogEmailEnviado
    {
        private PgSqlConnection connection;

        #region [openConnection]

        /// <summary>
        /// If a borrowed connection is found closed, inTransaction is cleared and an exception is
        /// thrown. Later calls on this instance then open and close the connection themselves.
        /// </summary>
        private void CreateConnection()
        {
            if (inTransaction && connection.State == ConnectionState.Closed)
            {
                inTransaction = false;
                throw new Exception("Falha na conexão");
            }
            else if (!inTransaction)
                connection.Open();

        }

        private void CloseConnection()
        {
            if (!inTransaction)
                connection.Close();
        }
        #endregion

        private bool inTransaction = false;

        ///<summary>
        /// Construtor para instanciar a class
        ///</summary>
        ///<param name="connStr">parametro de conexão com o bd</param>
        public LogEmailEnviado(string connStr)
        {
            connection = new PgSqlConnection(connStr);
        }

        public LogEmailEnviado(PgSqlConnection transactionConnection)
        {
            connection = transactionConnection;
            inTransaction = true;
        }

        ///<summary>
        /// Insert
        ///</summary>
        public void Insert(DrateVio.Virtual.Types.LogEmailEnviado log)
        {
            #region Parametros

            StringBuilder sb = new StringBuilder();
            sb.Append("INSERT INTO logemailenviado (");
            sb.Append(" sequencia ");
            sb.Append(" ,dtinc ");
            sb.Append(" ,dtalt ");
            sb.Append(" ,grupo ");
            sb.Append(" ,empresa ");
            sb.Append(" ,cnpjcpfcodigo ");
            sb.Append(" ,contatos ");
            sb.Append(" ,emailsdestinatarios ");
            sb.Append(" ,emailretorno ");
            sb.Append(" ,titulo ");
            sb.Append(" ,texto");
            sb.Append(" ,prioridade");
            sb.Append(" ,anexos");
            sb.Append(" ,usuarioinclusao");
            sb.Append(" ,dtenvio");
            sb.Append(" ,tipoemail");
            sb.Append(" ,emailscopia");
            sb.Append(" ,emailscopiaoculta)");

            // The database produces sequencia by calling fnc_sequence with the table name, so the
            // caller never supplies it.
            sb.Append(" VALUES (fnc_sequence('logemailenviado',NULL,NULL,NULL,NULL,NULL,NULL), ");
            // DataInclusao is written as quoted timestamp text to whole seconds, so any fraction
            // of a second is dropped.
            sb.AppendFormat("'{0}', ", log.DataInclusao.ToString("yyyy-MM-dd HH:mm:ss"));
            sb.Append("NULL, ");//dtalt
            sb.AppendFormat("{0}, ", log.Grupo);
            sb.AppendFormat("{0}, ", log.Empresa);
            sb.AppendFormat("{0}, ", log.Cnpjcpfcodigo.ToSqlValue());
            sb.AppendFormat("{0}, ", log.EmailDestinatario.ToSqlValue());
            sb.AppendFormat("{0}, ", log.EmailDestinatario.ToSqlValue());
            sb.AppendFormat("{0}, ", log.EmailRetorno.ToSqlValue());
            sb.AppendFormat("{0}, ", log.Titulo.ToSqlValue());
            // The body is bound through the @Texto parameter below instead of being written into
            // the SQL text, so its quotes and line breaks are sent apart from the statement.
            sb.Append("@Texto, "); //texto
            sb.AppendFormat("{0}, ", log.Prioridade);
            sb.Append("NULL, "); //anexos
            sb.AppendFormat("{0}, ", log.UsuarioInclusao);
            sb.Append("NULL, "); //dtenvio
            sb.Append("2, "); //tipo do email
            sb.AppendFormat("{0}, ", log.EmailsCopia.ToSqlValue());
            sb.AppendFormat("{0})", log.EmailsCopiaOculta.ToSqlValue());

            #endregion

            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(sb.ToString(), connection))
                {
                    cmd.Parameters.Add("@Texto", PgSqlType.VarChar).Value = log.Texto; //parametro do tipo varchar
                    // Zero removes the command time limit for this insert.
                    cmd.CommandTimeout = 0;

                    try
                    {
                        CreateConnection();
                        cmd.ExecuteNonQuery();
                    }
                    finally
                    {
                        this.CloseConnection();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure reaches the caller as a plain Exception whose message joins the
                // original message and the inner exception's text with a tab.
                throw new Exception(string.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }

        }
    }
}
