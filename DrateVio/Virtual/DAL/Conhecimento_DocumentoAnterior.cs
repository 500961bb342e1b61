/*
 * Loads the earlier-document records of one document from the conhecimento_documentoanterior
 * table. Select checks the document type and, only for type 6, hands the seven key values to
 * SelectRodo. SelectRodo builds the query, reads every matching row into a
 * Types.Conhecimento_DocumentoAnterior and returns the list. The connection is either built from a
 * connection string and opened and closed around each query, or borrowed from a caller, whose open
 * state is left as it is. Errors leave as an InvalidCastException or as a plain Exception carrying
 * the inner details.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Devart.Data.PostgreSql;


namespace DrateVio.Virtual.DAL
{

    public class Conhecimento_DocumentoAnterior
    {
        PgSqlConnection connection;

        /// <summary>
        /// True only for a borrowed connection; it stops CreateConnection and CloseConnection from
        /// opening or closing it.
        /// </summary>
        private bool inTransaction = false;
      

        /// <summary>
        /// Sets no connection; Select relies on one of the other two constructors to have a
        /// connection to open.
        /// </summary>
        public Conhecimento_DocumentoAnterior() { ; }

        public Conhecimento_DocumentoAnterior(PgSqlConnection TransactionConnection)
        {
            connection = TransactionConnection;

            inTransaction = true;
        }

        public Conhecimento_DocumentoAnterior(string connStr)
        {
            connection = new PgSqlConnection(connStr);
        }


        void CreateConnection()
        {
            // A borrowed connection that is already closed is refused. Clearing the flag first
            // means a later call on this instance tries to open the connection itself.
            if (inTransaction && connection.State == ConnectionState.Closed)
            {
                inTransaction = false;
                throw new Exception("Falha na conexão");
            }

            if (!inTransaction)
                connection.Open();
        }

        void CloseConnection()
        {
            if (!inTransaction)
                connection.Close();
        }

        public List<Types.Conhecimento_DocumentoAnterior> Select(int pGrupo, int pEmpresa, int pFilial, int pUnidade,
                                                                   int pDiferenciadorNumero, int pSerie, int pNumero,
                                                                   int pTipoDocumento)
        {
            // Only type 6 is supported: Select(..., 6) goes to SelectRodo, while any other value,
            // such as 1, throws before a query is built or the connection is touched.
            switch (pTipoDocumento)
            {
                case 6:
                    return SelectRodo(pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero);
                default:
                    throw new Exception("Documento não permite exportação");
            }

        }

        private List<DrateVio.Virtual.Types.Conhecimento_DocumentoAnterior> SelectRodo(int pGrupo, int pEmpresa, int pFilial, int pUnidade,
                                                                   int pDiferenciadorNumero, int pSerie, int pNumero)
        {

            List<Types.Conhecimento_DocumentoAnterior> Movimentos = new List<Types.Conhecimento_DocumentoAnterior>();

            StringBuilder sqlCommand = new StringBuilder();

            sqlCommand.Append("SELECT ");
            sqlCommand.Append(" conhecimento_documentoanterior.grupo, ");
            sqlCommand.Append(" conhecimento_documentoanterior.empresa, ");
            sqlCommand.Append(" conhecimento_documentoanterior.filial, ");
            sqlCommand.Append(" conhecimento_documentoanterior.unidade, ");
            sqlCommand.Append(" conhecimento_documentoanterior.diferenciadornumero, ");
            sqlCommand.Append(" conhecimento_documentoanterior.serie, ");
            sqlCommand.Append(" conhecimento_documentoanterior.numero, ");
            sqlCommand.Append(" conhecimento_documentoanterior.sequencia, ");
            sqlCommand.Append(" conhecimento_documentoanterior.cnpjcpfcodigoemissor, ");
            sqlCommand.Append(" conhecimento_documentoanterior.vinculoemissor, ");
            sqlCommand.Append(" conhecimento_documentoanterior.tipoemissao, ");
            sqlCommand.Append(" conhecimento_documentoanterior.modelo, ");
            sqlCommand.Append(" conhecimento_documentoanterior.seriedocumento, ");
            sqlCommand.Append(" conhecimento_documentoanterior.subseriedocumento, ");
            sqlCommand.Append(" conhecimento_documentoanterior.numerodocumento, ");
            sqlCommand.Append(" conhecimento_documentoanterior.dtemissao, ");
            sqlCommand.Append(" conhecimento_documentoanterior.chaveacesso, ");
            sqlCommand.Append(" conhecimento_documentoanterior.dtinc, ");
            sqlCommand.Append(" conhecimento_documentoanterior.dtalt ");
            sqlCommand.Append("FROM conhecimento_documentoanterior ");

            // The integer keys are formatted straight into the SQL text. With pGrupo 1 and
            // pEmpresa 2 this begins WHERE conhecimento_documentoanterior.grupo = 1 AND
            // conhecimento_documentoanterior.empresa = 2. The trailing space in each fragment
            // keeps the clauses apart.
            sqlCommand.AppendFormat("WHERE conhecimento_documentoanterior.grupo = {0} ", pGrupo);
            sqlCommand.AppendFormat("AND conhecimento_documentoanterior.empresa = {0} ", pEmpresa);
            sqlCommand.AppendFormat("AND conhecimento_documentoanterior.filial = {0} ", pFilial);
            sqlCommand.AppendFormat("AND conhecimento_documentoanterior.unidade = {0} ", pUnidade);
            sqlCommand.AppendFormat("AND conhecimento_documentoanterior.diferenciadornumero = {0} ", pDiferenciadorNumero);
            sqlCommand.AppendFormat("AND conhecimento_documentoanterior.serie = {0} ", pSerie);
            sqlCommand.AppendFormat("AND conhecimento_documentoanterior.numero = {0} ", pNumero);


            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(sqlCommand.ToString(), connection))
                {

                    // Zero removes the time limit on the command.
                    cmd.CommandTimeout = 0;

                    try
                    {

                        CreateConnection();

                        using (PgSqlDataReader reader = cmd.ExecuteReader())
                        {
                            // With no matching rows nothing is added, so the caller gets an empty
                            // list rather than null.
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    // There is no ORDER BY, so the list follows the order the
                                    // server returns. The sequencia column is read but not used to
                                    // sort.
                                    Types.Conhecimento_DocumentoAnterior Movimento = 
                                        new Types.Conhecimento_DocumentoAnterior()
                                        {
                                            grupo = BancoDados.Cast.ToInt32(reader["grupo"]),
                                            empresa = BancoDados.Cast.ToInt32(reader["empresa"]),
                                            filial = BancoDados.Cast.ToInt32(reader["filial"]),
                                            unidade = BancoDados.Cast.ToInt32(reader["unidade"]),
                                            diferenciadornumero = BancoDados.Cast.ToInt32(reader["diferenciadornumero"]),
                                            serie = BancoDados.Cast.ToInt32(reader["serie"]),
                                            numero = BancoDados.Cast.ToInt32(reader["numero"]),
                                            sequencia = BancoDados.Cast.ToInt32(reader["sequencia"]),
                                            cnpjcpfcodigoemissor = BancoDados.Cast.ToString(reader["cnpjcpfcodigoemissor"]),
                                            vinculoemissor = BancoDados.Cast.ToInt32(reader["vinculoemissor"]),
                                            tipoemissao = BancoDados.Cast.ToInt32(reader["tipoemissao"]),
                                            modelo = BancoDados.Cast.ToString(reader["modelo"]),
                                            seriedocumento = BancoDados.Cast.ToString(reader["seriedocumento"]),
                                            subseriedocumento = BancoDados.Cast.ToString(reader["subseriedocumento"]),
                                            numerodocumento = BancoDados.Cast.ToString(reader["numerodocumento"]),
                                            dtemissao = BancoDados.Cast.ToDateTime(reader["dtemissao"]),
                                            chaveacesso = BancoDados.Cast.ToString(reader["chaveacesso"]),
                                            dtinc = BancoDados.Cast.ToDateTime(reader["dtinc"]),
                                            dtalt = BancoDados.Cast.ToDateTime(reader["dtalt"])
                                        };

                                    Movimentos.Add(Movimento);
                                }
                            }
                        } // using reader

                    }
                    catch (InvalidCastException ex)
                    {
                        // The cast error is rebuilt with only its message, which drops its stack
                        // and inner exception. It then reaches the outer InvalidCastException
                        // handler, which rebuilds it again the same way.
                        throw new InvalidCastException(ex.Message);
                    }
                    finally
                    {
                        // This runs after the reader is disposed and on every exit path, so a
                        // connection this instance opened is closed even when mapping a row fails.
                        CloseConnection();
                    }
                } // using cmd
            }
            catch (InvalidCastException ex)
            {
                throw new InvalidCastException(ex.Message);
            }
            catch (Exception ex)
            {
                // Any other failure becomes a plain Exception. Its message joins, on separate
                // lines, the original message, the inner exception text and, when there is an
                // inner exception, its stack trace.
                throw new Exception(string.Format("{0}\n{1}\n{2}", ex.Message, ex.InnerException, ex.InnerException != null ? ex.InnerException.StackTrace : null));
            }
            return Movimentos;
        }

    }

}
