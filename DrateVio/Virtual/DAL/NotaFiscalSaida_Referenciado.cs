/*
 * Reads the documents referenced by one document from notafiscalsaida_referenciado and maps each
 * row into an NFeEnvioNFRef. The query left-joins cadastro on the referenced issuer code to get
 * the state registration. Through the issuer's country and state abbreviation it also joins Estado
 * to get the IBGE code. The connection is either built from a connection string and opened and
 * closed around the query, or borrowed from a caller and left as it is.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using DrateVio.Virtual.Types;
using Devart.Data.PostgreSql;

namespace DrateVio.Virtual.DAL
{
    public class NotaFiscalSaida_Referenciado
    {
        PgSqlConnection connection;

        /// <summary>
        /// True for a borrowed connection, which CreateConnection and CloseConnection then leave
        /// open.
        /// </summary>
        private bool inTransaction = false;


        public NotaFiscalSaida_Referenciado(string connStr)
        {
            connection = new PgSqlConnection(connStr);
        }

        public NotaFiscalSaida_Referenciado(PgSqlConnection TransactionConnection)
        {
            connection = TransactionConnection;

            inTransaction = true;
        }

        void CreateConnection()
        {
            // A borrowed connection must be open on arrival. The flag is cleared before the throw,
            // so later calls treat the connection as owned.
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

        public List<NFeEnvioNFRef> Select(
            int pGrupo,
            int pEmpresa,
            int pFilial,
            int pUnidade,
            string pCnpjCpfCodigoEmissor,
            int pDiferenciadorNumero,
            int pSerie,
            int pNumero
            )
        {
            List<NFeEnvioNFRef> NFeRef = new List<NFeEnvioNFRef>();

            StringBuilder sqlCommand = new StringBuilder();

            sqlCommand.AppendLine("SELECT Ref.tipo,");
            sqlCommand.AppendLine("  Ref.CnpjCpfCodigoEmitenteReferenciado,");
            sqlCommand.AppendLine("  Ref.SerieReferenciado,");
            // Both the model and the IBGE code get an 'Item' prefix in SQL, so a model of 1 comes
            // back as Item1. Concatenating with NULL yields NULL, so a referenced issuer with no
            // matching Estado row gives a null CodigoIBGE.
            sqlCommand.AppendLine("  'Item'||Ref.ModeloReferenciado As ModeloReferenciado,");
            sqlCommand.AppendLine("  Ref.NumeroReferenciado,");
            sqlCommand.AppendLine("  Ref.DtemissaoReferenciado,");
            sqlCommand.AppendLine("  Ref.numerocoo,");
            sqlCommand.AppendLine("  Cadastro.InscricaoEstadual,");
            sqlCommand.AppendLine("  'Item' || Estado.CodigoIbge::text As CodigoIBGE");
            sqlCommand.AppendLine("FROM notafiscalsaida_referenciado Ref");
            // LEFT JOINs keep referenced rows that have no cadastro or Estado match; the joined
            // columns then come back NULL.
            sqlCommand.AppendLine("LEFT JOIN cadastro");
            sqlCommand.AppendLine("  ON cadastro.codigo = Ref.CnpjCpfCodigoEmitenteReferenciado");                            // Para retornar Inscrição Estadual
            sqlCommand.AppendLine("LEFT JOIN Estado");
            sqlCommand.AppendLine("  ON  Estado.pais = Cadastro.Pais");                                                      // Para retornar CodigoIBGE de Emitente
            sqlCommand.AppendLine("  AND Estado.Sigla = Cadastro.UF");
            // The integer keys are formatted into the text, and only the issuer code is bound as a
            // parameter. WHERE starts on a new line after the last AppendLine, and each later
            // clause begins with a space because these fragments add no line breaks.
            sqlCommand.AppendFormat("WHERE Ref.Grupo = {0}", pGrupo);
            sqlCommand.AppendFormat(" AND Ref.Empresa = {0}", pEmpresa);
            sqlCommand.AppendFormat(" AND Ref.Filial = {0}", pFilial);
            sqlCommand.AppendFormat(" AND Ref.Unidade = {0}", pUnidade);
            sqlCommand.Append(" AND Ref.CnpjCpfCodigoEmissor = @CnpjCpfCodigoEmissor");
            sqlCommand.AppendFormat(" AND Ref.Diferenciadornumero = {0}", pDiferenciadorNumero);
            sqlCommand.AppendFormat(" AND Ref.Serie = {0}", pSerie);
            sqlCommand.AppendFormat(" AND Ref.Numero = {0}", pNumero);

            // --
            using (PgSqlCommand cmd = new PgSqlCommand(sqlCommand.ToString(), connection))
            {
                // A null issuer code is sent as an empty string, so the query then matches only
                // rows whose issuer code is empty.
                cmd.Parameters.Add("@CnpjCpfCodigoEmissor", PgSqlType.VarChar).Value = pCnpjCpfCodigoEmissor ?? string.Empty;
                cmd.CommandTimeout = 0;

                try
                {
                    CreateConnection();

                    using (PgSqlDataReader reader = cmd.ExecuteReader())
                    {
                        // No matching rows give an empty list, not null.
                        while (reader.Read())
                        {
                            NFeEnvioNFRef aux = new NFeEnvioNFRef();

                            aux.CnpjCpfEmitente = BancoDados.Cast.ToString(reader["CnpjCpfCodigoEmitenteReferenciado"]);
                            aux.DtEmissao = BancoDados.Cast.ToDateTime(reader["DtemissaoReferenciado"]);
                            aux.InscricaoEstadual = BancoDados.Cast.ToString(reader["InscricaoEstadual"]);
                            aux.Modelo = BancoDados.Cast.ToString(reader["ModeloReferenciado"]);
                            aux.Numero = BancoDados.Cast.ToInt32(reader["NumeroReferenciado"]);
                            aux.Serie = BancoDados.Cast.ToString(reader["SerieReferenciado"]);
                            aux.Tipo = BancoDados.Cast.ToInt32(reader["Tipo"]);
                            aux.CodigoIBGE = BancoDados.Cast.ToString(reader["CodigoIBGE"]);
                            aux.NumeroCCo = BancoDados.Cast.ToInt32(reader["NumeroCoo"]);

                            NFeRef.Add(aux);
                        }
                    } // using reader
                }
                catch (Exception)
                {
                    throw;
                }
                finally
                {
                    CloseConnection();
                }
            } // using cmd

            return NFeRef;
        }
    }
}
