/*
 * Looks up the origin access key and issue date of a conhecimento for an incoming record, picking
 * the source table by document type. GetSelect returns the SQL for type 6 (conhecimento) or 97
 * (conhecimentoaereoproprio) and throws for any other type. Select binds the record's origin
 * fields as parameters, runs the query and writes the first row back into the same object. The
 * connection either comes from a connection string and is opened and closed around each query, or
 * comes from a caller's transaction and is left open. CreateConnection and CloseConnection apply
 * that rule through the inTransaction flag.
 */
using System;
using System.Text;
using Devart.Data.PostgreSql;

using DrateVio.Virtual.DAL.BancoDados;

using DrateVio.Virtual.Types;

using System.Data;

namespace DrateVio.Virtual.DAL
{
    public class Conhecimento_Entrada
    {
        /// <summary>
        /// Null when the parameterless constructor is used; the other two constructors set it.
        /// </summary>
        private PgSqlConnection connection;
        /// <summary>
        /// True while the connection belongs to a caller's transaction; this class then neither
        /// opens nor closes it.
        /// </summary>
        private bool inTransaction = false;

        public Conhecimento_Entrada()
        {

        }

        public Conhecimento_Entrada(String connStr)
        {
            connection = new PgSqlConnection(connStr);
        }

        /// <summary>
        /// Shares a connection the caller already holds, so queries run inside that caller's
        /// transaction and the connection stays open after each call.
        /// </summary>
        public Conhecimento_Entrada(PgSqlConnection TransactionConnection)
        {
            connection = TransactionConnection;
            inTransaction = true;
        }

        /// <summary>
        /// Cria Conexão com Banco de Dados
        /// </summary>
        private void CreateConnection()
        {
            // A borrowed connection that is found closed is an error. The flag is cleared first,
            // so any later call on this instance opens and closes the connection itself, as if it
            // had been built from a connection string.
            if (inTransaction && connection.State == ConnectionState.Closed)
            {
                inTransaction = false;
                throw new Exception("Falha na conexão");
            }

            if (!inTransaction)
            {
                connection.Open();
            }
        }

        /// <summary>
        /// Fecha Conexão com Banco de Dados
        /// </summary>
        private void CloseConnection()
        {
            // Closes only a connection this instance opens itself; a borrowed transaction
            // connection stays open for the caller.
            if (!inTransaction)
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Both queries return the same two columns, chaveacessoorigem and a year-month-day
        /// dtemissao string, filtered by the same seven origin parameters and tipo = 2, so Select
        /// reads either result the same way.
        /// </summary>
        private string GetSelect(int pTipoDocumento)
        {
            switch (pTipoDocumento)
            {
                case 6:
                    StringBuilder s = new StringBuilder();

                    s.Append("SELECT chaveacessocte AS chaveacessoorigem ");
                    s.Append(", to_char(conhecimento.dtemissao,'yyyy-mm-dd')::varchar AS dtemissao ");
                    s.Append("FROM conhecimento ");
                    s.Append("WHERE conhecimento.grupo = @Grupo ");
                    s.Append("AND conhecimento.empresa  = @Empresa ");
                    s.Append("AND conhecimento.filialctrcorigem = @FilialCTRCOrigem ");
                    s.Append("AND conhecimento.unidadectrcorigem = @UnidadeCTRCOrigem ");
                    s.Append("AND conhecimento.diferenciadornumeroctrcorigem = @DiferenciadorNumeroCTRCOrigem ");
                    s.Append("AND conhecimento.seriectrcorigem = @SerieCTRCOrigem ");
                    s.Append("AND conhecimento.numeroctrcorigem = @NumeroCTRCOrigem ");
                    s.Append("AND conhecimento.tipo = 2 ");
                    return s.ToString();

                case 97:
                    StringBuilder z = new StringBuilder();

                    z.Append("SELECT chaveacessocte AS chaveacessoorigem ");
                    z.Append(", to_char(conhecimentoaereoproprio.dtemissao,'yyyy-mm-dd')::varchar AS dtemissao ");
                    z.Append("FROM conhecimentoaereoproprio ");
                    z.Append("WHERE conhecimentoaereoproprio.grupo = @Grupo ");
                    z.Append("AND conhecimentoaereoproprio.empresa  = @Empresa ");
                    z.Append("AND conhecimentoaereoproprio.filialctrcorigem = @FilialCTRCOrigem ");
                    z.Append("AND conhecimentoaereoproprio.unidadectrcorigem = @UnidadeCTRCOrigem ");
                    z.Append("AND conhecimentoaereoproprio.diferenciadornumeroctrcorigem = @DiferenciadorNumeroCTRCOrigem ");
                    z.Append("AND conhecimentoaereoproprio.seriectrcorigem = @SerieCTRCOrigem ");
                    z.Append("AND conhecimentoaereoproprio.numeroctrcorigem = @NumeroCTRCOrigem ");
                    z.Append("AND conhecimentoaereoproprio.tipo = 2 ");
                    return z.ToString();

                // Reached for any type code other than 6 or 97. Select calls this inside its try,
                // so the caller gets the message wrapped.
                default:
                    throw new Exception("Documento não implementado");
            }
        }

        /// <summary>
        /// Mutates and returns the same instance that is passed in; only ChaveAcessoOrigem and
        /// DtEmissaoOrigem are changed.
        /// </summary>
        public Types.Conhecimento_Entrada Select(Types.Conhecimento_Entrada conhecimentoEntrada)
        {
            try
            {
                using (PgSqlCommand cmdSelect = new PgSqlCommand(GetSelect(conhecimentoEntrada.TipoDocumento), connection))
                {
                    cmdSelect.Parameters.Add("@Grupo", PgSqlType.Int).Value = conhecimentoEntrada.Grupo;
                    cmdSelect.Parameters.Add("@Empresa", PgSqlType.Int).Value = conhecimentoEntrada.Empresa;
                    cmdSelect.Parameters.Add("@FilialCTRCOrigem", PgSqlType.Int).Value = conhecimentoEntrada.FilialCTRCOrigem;
                    cmdSelect.Parameters.Add("@UnidadeCTRCOrigem", PgSqlType.Int).Value = conhecimentoEntrada.UnidadeCTRCOrigem;
                    cmdSelect.Parameters.Add("@DiferenciadorNumeroCTRCOrigem", PgSqlType.Int).Value = conhecimentoEntrada.DiferenciadorNumeroCTRCOrigem;
                    cmdSelect.Parameters.Add("@SerieCTRCOrigem", PgSqlType.Int).Value = conhecimentoEntrada.SerieCTRCOrigem;
                    cmdSelect.Parameters.Add("@NumeroCTRCOrigem", PgSqlType.Int).Value = conhecimentoEntrada.NumeroCTRCOrigem;
                    cmdSelect.Parameters.Add("@TipoDocumento", PgSqlType.VarChar).Value = conhecimentoEntrada.TipoDocumento;
                    // A timeout of 0 lifts the command time limit, so a slow query waits instead
                    // of failing.
                    cmdSelect.CommandTimeout = 0;

                    try
                    {
                        CreateConnection();

                        using (PgSqlDataReader dataReader = cmdSelect.ExecuteReader())
                        {
                            // No match is an error rather than an empty result; with several
                            // matches only the first row is read.
                            if (!dataReader.HasRows)
                                throw new Exception("Não foi encontrado o conhecimento original");

                            dataReader.Read();

                            conhecimentoEntrada.ChaveAcessoOrigem = Convert.ToString(dataReader["chaveacessoorigem"]);
                            conhecimentoEntrada.DtEmissaoOrigem = Convert.ToString(dataReader["dtemissao"]);
                        }
                    }
                    finally
                    {
                        // Runs whether or not the query succeeded, so an owned connection is not
                        // left open after an exception.
                        CloseConnection();
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure becomes a plain Exception, including the not-found and
                // unknown-type errors. Its message is the original message and the inner exception
                // joined by a tab; the original exception type and stack trace are not carried
                // over.
                throw new Exception(string.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }

            return conhecimentoEntrada;
        }
    }
}
