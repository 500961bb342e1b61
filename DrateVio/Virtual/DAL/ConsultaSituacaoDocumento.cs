/*
 * Looks up the CTe access key and an emission environment label for one document inside an
 * electronic document lot. SelectCTe finds the lot entry by group, company, UF, document type, lot
 * number and sequence. It joins that entry to the conhecimento it refers to and to that unit's
 * parameters, then copies the first row into a new result object. A connection built from a
 * connection string is opened and closed per call, and a caller's transaction connection is used
 * as is.
 */
using System;
using System.Text;
using Devart.Data.PostgreSql;

using DrateVio.Virtual.DAL.BancoDados;

using DrateVio.Virtual.Types;
using System.Data;


namespace DrateVio.Virtual.DAL
{
    public class ConsultaSituacaoDocumento
    {
        /// <summary>
        /// There is no parameterless constructor here, so one of the two constructors always sets
        /// this field.
        /// </summary>
        private PgSqlConnection connection;
        private bool inTransaction = false;

        public ConsultaSituacaoDocumento(String connStr)
        {
            connection = new PgSqlConnection(connStr);
        }

        /// <summary>
        /// Shares a connection from the caller's transaction; CloseConnection leaves it open after
        /// each call.
        /// </summary>
        public ConsultaSituacaoDocumento(PgSqlConnection TransactionConnection)
        {
            connection = TransactionConnection;
            inTransaction = true;
        }

        /// <summary>
        /// Cria Conexão com Banco de Dados
        /// </summary>
        private void CreateConnection()
        {
            // A borrowed connection found closed is an error. Clearing the flag makes later calls
            // on this instance open and close the connection themselves.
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
            // Only a connection opened by this instance is closed here.
            if (!inTransaction)
            {
                connection.Close();
            }
        }

        public Types.ConsultaSituacaoDocumento SelectCTe(Types.ConsultaSituacaoDocumento consultaSituacaoDocumento)
        {
            // A fresh object is returned; the argument only supplies the lookup values and is not
            // changed.
            Types.ConsultaSituacaoDocumento destinoSaida = new Types.ConsultaSituacaoDocumento();

            #region SQL
            StringBuilder sq = new StringBuilder();

            sq.Append("SELECT conhecimento.chaveacessocte, ");
            // COALESCE uses the conhecimento's own environment and falls back to the unit
            // parameter when that is NULL. The text 'Item' is then prefixed, so a value of 1 comes
            // out as 'Item1'.
            sq.Append("'Item' || COALESCE(conhecimento.ambienteemissaocte,unidade_parametro.emitirdocumentoeletronico) AS ambienteemissaocte ");
            sq.Append("FROM documentoeletronicolote_documento ");
            sq.Append("JOIN conhecimento ");
            sq.Append("ON conhecimento.grupo = documentoeletronicolote_documento.grupo ");
            sq.Append("AND conhecimento.empresa = documentoeletronicolote_documento .empresa ");
            // The lot entry names its document through its own *documento columns, while
            // conhecimento uses plain filial, unidade, diferenciadornumero, serie and numero. Note
            // that numero pairs with numerosequenciadocumento.
            sq.Append("AND conhecimento.filial = documentoeletronicolote_documento.filialdocumento ");
            sq.Append("AND conhecimento.unidade = documentoeletronicolote_documento.unidadedocumento ");
            sq.Append("AND conhecimento.diferenciadornumero = documentoeletronicolote_documento.diferenciadornumerodocumento ");
            sq.Append("AND conhecimento.serie = documentoeletronicolote_documento.seriedocumento ");
            sq.Append("AND conhecimento.numero = documentoeletronicolote_documento.numerosequenciadocumento ");
            sq.Append("JOIN unidade_parametro ");
            sq.Append("ON unidade_parametro.grupo = conhecimento.grupo  ");
            sq.Append("AND unidade_parametro.empresa = conhecimento.empresa ");
            sq.Append("AND unidade_parametro.filial = conhecimento.filial  ");
            sq.Append("AND unidade_parametro.unidade = conhecimento.unidade  ");
            // Matching on tipodocumento as well picks the parameter row for this conhecimento's
            // document type within its unit.
            sq.Append("AND unidade_parametro.tipodocumento = conhecimento.tipodocumento ");
            sq.Append("WHERE ");
            sq.Append("documentoeletronicolote_documento.grupo=@Grupo ");
            sq.Append("AND documentoeletronicolote_documento.empresa=@Empresa ");
            sq.Append("AND documentoeletronicolote_documento.uf=@UF ");
            sq.Append("AND documentoeletronicolote_documento.tipodocumento=@TipoDocumento ");
            sq.Append("AND documentoeletronicolote_documento.numerolote=@NumeroLote ");
            sq.Append("AND documentoeletronicolote_documento.sequencia=@Sequencia ");
            #endregion

            try
            {
                using (PgSqlCommand sqlCommand = new PgSqlCommand(sq.ToString(), connection))
                {
                    sqlCommand.Parameters.Add("@Grupo", PgSqlType.Int).Value = consultaSituacaoDocumento.Grupo;
                    sqlCommand.Parameters.Add("@Empresa", PgSqlType.Int).Value = consultaSituacaoDocumento.Empresa;
                    sqlCommand.Parameters.Add("@UF", PgSqlType.VarChar).Value = consultaSituacaoDocumento.UF;
                    sqlCommand.Parameters.Add("@TipoDocumento", PgSqlType.Int).Value = consultaSituacaoDocumento.TipoDocumento;
                    // The lot number is bound as a 64-bit BigInt, and the other numeric keys as
                    // Int.
                    sqlCommand.Parameters.Add("@NumeroLote", PgSqlType.BigInt).Value = consultaSituacaoDocumento.NumeroLote;
                    sqlCommand.Parameters.Add("@Sequencia", PgSqlType.Int).Value = consultaSituacaoDocumento.Sequencia;
                    sqlCommand.CommandTimeout = 0;

                    try
                    {
                        CreateConnection();
                        using (PgSqlDataReader dataReader = sqlCommand.ExecuteReader())
                        {
                            // Only the first row of the result is copied into destinoSaida.
                            dataReader.Read();

                            destinoSaida.ChaveAcesso = Convert.ToString(dataReader["chaveacessocte"]);
                            destinoSaida.TipoAmbiente = Convert.ToString(dataReader["ambienteemissaocte"]);                            
                        }
                    }
                    finally
                    {
                        // Runs whether or not the query succeeded, so an owned connection is
                        // always closed here.
                        CloseConnection();
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures reach the caller as a plain Exception whose message is the original
                // message and inner exception joined by a tab.
                throw new Exception(string.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }

            return destinoSaida;
        }
    }
}
