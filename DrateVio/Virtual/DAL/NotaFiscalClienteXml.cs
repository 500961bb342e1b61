/*
 * Lists notafiscalclientexml rows that still lack an imported XML, then passes one row at a time
 * to a database function. SelectXmlPendente filters by grupo, empresa, filial and unidade, takes
 * rows with situacaoxml 2 and a 44-digit access key, and drops any row that already has a matching
 * xmldocumentoeletronico row. ImportarXML sends such a row to
 * fnc_notafiscalclientexml_importarxml_nota and returns that function's result as text.
 * Connections are handled as in the other data classes, but failures are not rewrapped.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Devart.Data.PostgreSql;
using DrateVio.Virtual.Types;

namespace DrateVio.Virtual.DAL
{
    public class NotaFiscalClienteXml
    {
        private PgSqlConnection connection;

        /// <summary>
        /// If a shared connection is closed, this clears inTransaction and throws, so later calls
        /// open and close that connection as an owned one.
        /// </summary>
        void CreateConnection()
        {
            if ((this.inTransaction) && (this.connection.State == ConnectionState.Closed))
            {
                this.inTransaction = false;
                throw new Exception("Falha na conexão");
            }
            else if (!this.inTransaction)
                this.connection.Open();
        }

        void CloseConnection()
        {
            if (!this.inTransaction)
                this.connection.Close();
        }

        /// <summary>
        /// This flag is true only when the object was built on a caller's connection, and
        /// CreateConnection can reset it.
        /// </summary>
        private bool inTransaction = false;
                
        public NotaFiscalClienteXml(PgSqlConnection TransactionConnection)
        {
            connection = TransactionConnection;
            this.inTransaction = true;
        }
               
        public NotaFiscalClienteXml(string connStr)
        {
            connection = new PgSqlConnection(connStr);
        }

        /// <summary>
        /// The result is an empty list, not null, when no row qualifies.
        /// </summary>
        public List<Types.NotaFiscalClienteXml> SelectXmlPendente(int pGrupo, int pEmpresa, int pFilial, int pUnidade)
        {
            List<Types.NotaFiscalClienteXml> NotaFiscalClienteXmlCol = new List<Types.NotaFiscalClienteXml>();
            StringBuilder sb = new StringBuilder();           
            sb.AppendLine("SELECT ");
            sb.AppendLine("   grupo,");
            sb.AppendLine("   empresa,");
            sb.AppendLine("   filial,");
            sb.AppendLine("   unidade,");
            sb.AppendLine("   sequencia,");
            sb.AppendLine("   chaveacessonfe");
            sb.AppendLine("FROM notafiscalclientexml nf");
            // The regex has no anchors, so any key containing 44 consecutive digits matches, even
            // a longer string. A key of 43 digits does not match.
            sb.AppendLine("WHERE situacaoxml = 2 AND chaveacessonfe ~'[0-9]{44}'"); 
            sb.AppendLine("   AND grupo = @grupo");
            sb.AppendLine("   AND empresa = @empresa");
            sb.AppendLine("   AND filial = @filial");
            sb.AppendLine("   AND unidade = @unidade");
            sb.AppendLine("   AND NOT EXISTS");
            sb.AppendLine("   (SELECT 1 FROM xmldocumentoeletronico x");
            sb.AppendLine("    WHERE  ");
            sb.AppendLine("       x.grupo = nf.grupo");
            sb.AppendLine("       AND x.empresa = nf.empresa");
            // The existing-XML check compares x.filial with nf.filialxmldocumentoeletronico, while
            // the pFilial filter applies to nf.filial.
            sb.AppendLine("       AND x.filial = nf.filialxmldocumentoeletronico");
            sb.AppendLine("       AND x.chaveacesso = nf.chaveacessonfe)");
            // There is no catch, so the provider's own exception reaches the caller after the
            // finally block has closed an owned connection.
            using (PgSqlCommand comando = new PgSqlCommand(sb.ToString(), connection))
            {
                comando.Parameters.Add("@grupo", PgSqlType.Integer).Value = pGrupo;
                comando.Parameters.Add("@empresa", PgSqlType.Integer).Value = pEmpresa;
                comando.Parameters.Add("@filial", PgSqlType.Integer).Value = pFilial;
                comando.Parameters.Add("@unidade", PgSqlType.Integer).Value = pUnidade;
                comando.CommandTimeout = 0;
                try
                {
                    this.CreateConnection();
                    using (PgSqlDataReader Sdr = comando.ExecuteReader())
                    {
                        while (Sdr.Read())
                        {
                            Types.NotaFiscalClienteXml nf = new Types.NotaFiscalClienteXml
                            {
                                Grupo = Convert.ToInt32(Sdr["grupo"]),
                                Empresa = Convert.ToInt32(Sdr["empresa"]),
                                Filial = Convert.ToInt32(Sdr["filial"]),
                                Unidade = Convert.ToInt32(Sdr["unidade"]),
                                Sequencia = Convert.ToInt64(Sdr["sequencia"]),
                                ChaveAcessoNFe = Convert.ToString(Sdr["chaveacessonfe"])
                            };
                            NotaFiscalClienteXmlCol.Add(nf);
                        }
                    }
                }
                finally
                {
                    this.CloseConnection();
                }
            }
            return NotaFiscalClienteXmlCol;
        }


        /// <summary>
        /// The row is expected in the form SelectXmlPendente returns. The 1, the three TRUE flags
        /// and 'IMPORTACAO' are fixed in the call text.
        /// </summary>
        public string ImportarXML(Types.NotaFiscalClienteXml pNota)
        {
            string retorno = string.Empty;
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("SELECT fnc_notafiscalclientexml_importarxml_nota(");
            sb.AppendLine("   @grupo");
            sb.AppendLine("   ,@empresa");
            sb.AppendLine("   ,@filial");
            sb.AppendLine("   ,@unidade");
            sb.AppendLine("   ,@sequencia");
            sb.AppendLine("   ,1");
            sb.AppendLine("   ,@chaveacessonfe");            
            sb.AppendLine("   ,TRUE");
            sb.AppendLine("   ,TRUE");
            sb.AppendLine("   ,TRUE");            
            sb.AppendLine("   ,'IMPORTACAO');");

            using (PgSqlCommand comando = new PgSqlCommand(sb.ToString(), connection))
            {
                comando.Parameters.Add("@grupo", PgSqlType.Integer).Value = pNota.Grupo;
                comando.Parameters.Add("@empresa", PgSqlType.Integer).Value = pNota.Empresa;
                comando.Parameters.Add("@filial", PgSqlType.Integer).Value = pNota.Filial;
                comando.Parameters.Add("@unidade", PgSqlType.Integer).Value = pNota.Unidade;
                comando.Parameters.Add("@sequencia", PgSqlType.BigInt).Value = pNota.Sequencia;
                comando.Parameters.Add("@chaveacessonfe", PgSqlType.VarChar).Value = pNota.ChaveAcessoNFe;
                comando.CommandTimeout = 0;                
                try
                {
                    this.CreateConnection();
                    // Convert.ToString turns a null or database NULL result into an empty string.
                    retorno = Convert.ToString(comando.ExecuteScalar());
                }
                finally
                {
                    this.CloseConnection();
                }
            }
            return retorno;
        }
        
    }
}
