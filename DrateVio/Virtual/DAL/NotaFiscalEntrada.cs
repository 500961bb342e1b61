/*
 * Looks up one incoming invoice by its full key and returns it as a Types.NotaFiscalEntrada.
 * Select binds the six key values as parameters and joins the invoice to its series row to read
 * the series text. It copies the key fields from its arguments and reads only the series, model,
 * total and access key from the row. An instance built from a connection string opens and closes
 * its own connection around the query. An instance given a caller's connection expects that
 * connection to be open and leaves it open.
 */
using System;
using System.Data;
using System.Text;
using DrateVio.Virtual.Types;
using Devart.Data.PostgreSql;
using System.Resources;

namespace DrateVio.Virtual.DAL
{
    public class NotaFiscalEntrada
    {
        /// <summary>
        /// Either owned by this instance or borrowed from the caller.
        /// </summary>
        PgSqlConnection connection;
        /// <summary>
        /// Set by the borrowing constructor; it stops the helpers from opening or closing the
        /// connection.
        /// </summary>
        private bool inTransaction=false;

        private void CreateConnection()
        {
            // A borrowed connection must already be open. If it is closed, the flag is cleared
            // before throwing, so later calls manage the connection themselves.
            if(inTransaction && connection.State== ConnectionState.Closed)
            {
                inTransaction = false;
                throw new Exception("Falha na conexão");
            }
                

                if (!inTransaction)
                    connection.Open();
            
        }

        private void CloseConnection()
        {
            // Only an owned connection is closed here.
            if (!inTransaction)
                connection.Close();


        }

        public NotaFiscalEntrada(PgSqlConnection TransactionConnection)
        {
            this.connection = TransactionConnection;
            inTransaction = true;
        }

        public NotaFiscalEntrada(string connStr)
        {
            connection = new PgSqlConnection(connStr);
        }

        /// <summary>
        /// Metodo usado somente de consulta
        /// </summary>
        public  Types.NotaFiscalEntrada Select(int pGrupo, int pEmpresa, string pCnpjCpfCodigo, DateTime pDtEmissao,  int pSerie, int pNumero)
        {
            DrateVio.Virtual.Types.NotaFiscalEntrada notaFiscalEntrada = new DrateVio.Virtual.Types.NotaFiscalEntrada();
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT ");
            sql.Append(" notafiscalentrada.grupo ");
            sql.Append(",notafiscalentrada.empresa ");
            sql.Append(",notafiscalentrada.cnpjcpfcodigo ");
            sql.Append(",notafiscalentrada.dtemissao ");
            sql.Append(",notafiscalentrada.serie ");
            // The series text comes from the joined serie row, and '0' replaces it only when that
            // column is NULL.
            sql.Append(",COALESCE(serie.serie,'0') AS serienotafiscal ");
            sql.Append(",notafiscalentrada.numero ");
            // The model is left-padded with zeros to two characters before 'Item' is put in front,
            // so '1' gives 'Item01'. PostgreSQL's LPAD also cuts longer values to two characters,
            // so '123' gives 'Item12'.
            sql.Append(",'Item' || LPAD(notafiscalentrada.modelo,2,'0') AS modelo ");
            sql.Append(",notafiscalentrada.valortotalnotafiscal ");
            sql.Append(",notafiscalentrada.chaveacessonfe ");
            sql.Append("FROM notafiscalentrada ");
            // This is an inner join. An invoice whose series has no row in serie for the same
            // group and company is not found.
            sql.Append("JOIN serie ");
            sql.Append("    ON serie.grupo = notafiscalentrada.grupo ");
            sql.Append("    AND serie.empresa = notafiscalentrada.empresa ");
            sql.Append("    AND serie.codigo = notafiscalentrada.serie ");
            sql.Append("WHERE notafiscalentrada.grupo = @Grupo ");
            sql.Append("AND notafiscalentrada.empresa = @Empresa ");
            sql.Append("AND notafiscalentrada.cnpjcpfcodigo = @CnpjCpfCodigo ");
            sql.Append("AND notafiscalentrada.dtemissao = @DtEmissao ");
            sql.Append("AND notafiscalentrada.serie = @Serie ");
            sql.Append("AND notafiscalentrada.numero = @Numero ");

            try
            {
                using (PgSqlCommand command = new PgSqlCommand(sql.ToString(), connection))
                {
                    // All six key values are bound as typed parameters rather than written into
                    // the SQL text.
                    command.Parameters.Add("@Grupo", PgSqlType.Int).Value = pGrupo;
                    command.Parameters.Add("@Empresa", PgSqlType.Int).Value = pEmpresa;
                    command.Parameters.Add("@CnpjCpfCodigo", PgSqlType.VarChar).Value = pCnpjCpfCodigo;
                    command.Parameters.Add("@DtEmissao", PgSqlType.Date).Value = pDtEmissao;
                    command.Parameters.Add("@Serie", PgSqlType.Int).Value = pSerie;
                    command.Parameters.Add("@Numero", PgSqlType.Int).Value = pNumero;

                    command.CommandTimeout=0;

                    try
                    {
                        CreateConnection();
                        using (PgSqlDataReader reader = command.ExecuteReader())
                        {
                            // With no matching row, the method still returns a new, unfilled
                            // object rather than null, so callers must inspect its fields to
                            // detect a miss. If several rows match, only the first is read.
                            if (reader.HasRows)
                            {
                                reader.Read();

                                // The key fields are copied from the arguments rather than read
                                // from the row.
                                notaFiscalEntrada.Grupo = pGrupo;
                                notaFiscalEntrada.Empresa = pEmpresa;
                                notaFiscalEntrada.CnpjCpfCodigo = pCnpjCpfCodigo;
                                notaFiscalEntrada.DataEmissao = pDtEmissao;
                                notaFiscalEntrada.Serie = pSerie;
                                notaFiscalEntrada.SerieNotaFiscal = Convert.ToString(reader["serienotafiscal"]);
                                notaFiscalEntrada.Numero = pNumero;
                                notaFiscalEntrada.Modelo = Convert.ToString(reader["modelo"]);
                                // valortotalnotafiscal has no COALESCE, so a NULL makes
                                // Convert.ToDecimal throw. The catch below turns that into a plain
                                // Exception.
                                notaFiscalEntrada.ValorTotalNotaFiscal = Convert.ToDecimal(reader["valortotalnotafiscal"]);
                                notaFiscalEntrada.ChaveAcessoNFe = Convert.ToString(reader["chaveacessonfe"]);

                            }
                        }
                    }
                    finally
                    {
                       CloseConnection();
                    }

                    // The return sits inside the try, and the finally block above has already
                    // closed an owned connection by the time it runs.
                    return notaFiscalEntrada;
                }
            }
            catch (Exception ex)
            {
                // Every failure, including a connection failure or a conversion error, reaches the
                // caller as a plain Exception. Its message is the original message and the inner
                // exception joined by a tab.
                throw new Exception(string.Format("{0}\t{1}",ex.Message, ex.InnerException));
            }


        }


     

    }
}
