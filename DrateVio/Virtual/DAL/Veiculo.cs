/*
 * Reads vehicle and owner data from PostgreSQL for a list of plates and maps each result row into
 * a Types.Veiculo object. The class either owns its connection, opening and closing it around each
 * query, or borrows an open transaction connection that it neither opens nor closes.
 * CreateConnection and CloseConnection bracket the query according to that rule. Select parses the
 * quoted plate list with ExtraiPlacas, binds each plate as a named parameter, and returns one
 * object per matching row.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.Common;
using System.Text.RegularExpressions;

using Devart.Data.PostgreSql;

namespace DrateVio.Virtual.DAL
{
    public class Veiculo
    {
        /// <summary>
        /// When inTransaction is true the connection belongs to the caller, and every open and
        /// close decision checks this flag.
        /// </summary>
        private PgSqlConnection connection;
        private bool inTransaction = false;

        public Veiculo(string connStr)
        {
            connection = new PgSqlConnection(connStr);
        }

        /// <summary>
        /// The connection passed here must already be open, because this class will not open a
        /// borrowed connection.
        /// </summary>
        public Veiculo(PgSqlConnection TransactionConnection)
        {
            connection = TransactionConnection;
            inTransaction = true;
        }

        //Open Connection
        private void CreateConnection()
        {
            // Se está em transação, mas a conexão passada está fechada, não pode continuar
            if (inTransaction && connection.State == System.Data.ConnectionState.Closed)
            {
                // The flag is cleared before throwing, so later calls on this instance treat the
                // connection as their own and open it themselves.
                inTransaction = false;
                throw new Exception("Falha na conexão");
            }

            if (!inTransaction)
            {
                connection.Open();
            }
        }

        //Close Connection
        private void CloseConnection()
        {
            if (!inTransaction)
            {
                connection.Close();
            }
        }

        /// <summary>
        /// pVeiculos must be non-empty and in the form ExtraiPlacas accepts. Both checks throw
        /// InvalidOperationException before the try, so they reach the caller without being
        /// wrapped.
        /// </summary>
        public List<DrateVio.Virtual.Types.Veiculo> Select(string pVeiculos)
        {
            if (String.IsNullOrEmpty(pVeiculos))
                throw new InvalidOperationException("Conhecimento de lotação eletrônica não possui veículo informado.");

            List<string> placas = ExtraiPlacas(pVeiculos);

            List<DrateVio.Virtual.Types.Veiculo> destVeiculo = new List<DrateVio.Virtual.Types.Veiculo>();
            StringBuilder cmdText = new StringBuilder();
            cmdText.Append("SELECT ");
            // Several columns are reshaped in SQL. Dashes are stripped from the Renavam, and
            // missing weights and capacities become 0 and lose their decimals. tipofrota 1 maps to
            // P and anything else to T, and tracao 1 gives Item0 while anything else gives Item1.
            // The other Item values are fixed.
            cmdText.Append(" REPLACE(veiculo.codigorenavam, '-', '') AS codigorenavam, ");
            cmdText.Append(" veiculo.placa, ");
            cmdText.Append(" TRUNC(COALESCE(veiculo.tara, 0)) AS tara, ");
            cmdText.Append(" TRUNC(COALESCE(veiculo.capacidadecarga, 0)) AS capacidadecarga, ");
            cmdText.Append(" TRUNC(COALESCE(veiculo.capacidadem3, 0)) AS capacidadem3, ");
            cmdText.Append(" CASE veiculo.tipofrota WHEN 1 THEN 'P' ELSE 'T' END AS tipofrota, ");
            cmdText.Append(" 'Item' || CASE tipoveiculo.tracao WHEN 1 THEN 0 ELSE 1 END AS tracao, ");
            cmdText.Append(" 'Item00' AS tiporodado, ");
            cmdText.Append(" 'Item00' AS tipocarroceria, ");
            cmdText.Append(" veiculo.ufemplacamento, ");
            cmdText.Append(" cadastro_proprietario_veiculo.codigo AS proprietariocnpjcpf, ");
            cmdText.Append(" cadastro_proprietario_veiculo.numerorntrc, ");
            cmdText.Append(" cadastro_proprietario_veiculo.razaosocial, ");
            cmdText.Append(" cadastro_proprietario_veiculo.inscricaoestadual, ");
            cmdText.Append(" cadastro_proprietario_veiculo.uf, ");
            cmdText.Append(" 'Item0' AS proprietarioveiculotipo ");
            // The inner joins drop any vehicle whose type or owner row is missing, so the list can
            // hold fewer entries than plates, and a plate with no row is simply absent.
            cmdText.Append("FROM veiculo ");
            cmdText.Append("JOIN tipoveiculo ");
            cmdText.Append("    ON tipoveiculo.codigo = veiculo.tipoveiculo ");
            cmdText.Append("JOIN cadastro cadastro_proprietario_veiculo ");
            cmdText.Append("    ON cadastro_proprietario_veiculo.codigo = veiculo.proprietario ");
            // Each plate gets its own parameter, so two plates give IN (:placa0, :placa1 ), and
            // the values are bound below instead of being written into the text.
            cmdText.Append("WHERE placa IN (");
            for (int i = 0; i < placas.Count; i++)
            {
                if (i > 0)
                    cmdText.Append(", ");
                cmdText.Append(":placa" + i);
            }
            cmdText.Append(" ) ");
            
            try
            {
                using (PgSqlCommand sqlquery = new PgSqlCommand(cmdText.ToString(), this.connection))
                {
                    sqlquery.CommandTimeout = 0;
                    for (int i = 0; i < placas.Count; i++)
                        sqlquery.Parameters.AddWithValue("placa" + i, placas[i]);
                    try
                    {
                        // The connection is opened only after the command and its parameters are
                        // prepared. The finally block closes an owned connection after the reader
                        // has been disposed.
                        this.CreateConnection();

                        using (PgSqlDataReader reader = sqlquery.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                DrateVio.Virtual.Types.Veiculo nveiculo = new DrateVio.Virtual.Types.Veiculo();
                                // Convert.ToString turns a database null into an empty string. The
                                // Convert.ToInt32 calls throw if a truncated value falls outside
                                // the Int32 range.
                                nveiculo.Renavam = System.Convert.ToString(reader["codigorenavam"]);
                                nveiculo.Placa = System.Convert.ToString(reader["placa"]);
                                nveiculo.Tara = System.Convert.ToInt32(reader["tara"]);
                                nveiculo.CapacidadeCarga = System.Convert.ToInt32(reader["capacidadecarga"]);
                                nveiculo.CapacidadeM3 = System.Convert.ToInt32(reader["capacidadem3"]);
                                nveiculo.TipoFrota = System.Convert.ToString(reader["tipofrota"]);
                                nveiculo.Tracao = System.Convert.ToString(reader["tracao"]);
                                nveiculo.TipoRodado = System.Convert.ToString(reader["tiporodado"]);
                                nveiculo.TipoCarroceria = System.Convert.ToString(reader["tipocarroceria"]);
                                nveiculo.UfEmplacamento = System.Convert.ToString(reader["ufemplacamento"]);
                                nveiculo.ProprietarioVeiculoCnpjCpf = System.Convert.ToString(reader["proprietariocnpjcpf"]);
                                nveiculo.ProprietarioVeiculoRNTRC = System.Convert.ToString(reader["numerorntrc"]);
                                nveiculo.ProprietarioVeiculoNome = System.Convert.ToString(reader["razaosocial"]);
                                nveiculo.ProprietarioVeiculoInscricaoEstadual = System.Convert.ToString(reader["inscricaoestadual"]);
                                nveiculo.ProprietarioVeiculoUF = System.Convert.ToString(reader["uf"]);
                                nveiculo.ProprietarioVeiculoTipo = System.Convert.ToString(reader["proprietarioveiculotipo"]);

                                destVeiculo.Add(nveiculo);
                            }
                        }
                    }
                    finally
                    {
                        this.CloseConnection();
                    }
                }
            }
            catch (InvalidOperationException ex)
            {
                throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }

            return destVeiculo;

        }

        /// <summary>
        /// Accepts one or more single-quoted items separated by commas, with optional surrounding
        /// whitespace, where a doubled quote stands for a quote inside an item. Group 1 holds the
        /// first item and the Captures of group 2 hold every later one, so 'A', 'B''C' gives A and
        /// B'C. Any other input, such as an unquoted plate, throws InvalidOperationException.
        /// </summary>
        private static List<string> ExtraiPlacas(string pVeiculos)
        {
            Match m = Regex.Match(pVeiculos, @"^\s*'((?:[^']|'')*)'\s*(?:,\s*'((?:[^']|'')*)'\s*)*$");
            if (!m.Success)
                throw new InvalidOperationException("Lista de veículos informada em formato inválido.");

            List<string> placas = new List<string>();
            placas.Add(m.Groups[1].Value.Replace("''", "'"));
            foreach (Capture c in m.Groups[2].Captures)
                placas.Add(c.Value.Replace("''", "'"));
            return placas;
        }

    }

}
