/*
 * Looks up one electronic document by its access key and returns its parties, protocol, batch,
 * issuing state and e-mail settings in a single Cadastro_Vinculo_ParametroTipoDocumento. Select
 * picks one of three private queries by document type: road bills, NFe or air bills. Each query
 * builds its SQL, binds the key, opens the connection through CreateConnection, reads at most one
 * row, and closes through CloseConnection in a finally block. The connection and the inTransaction
 * flag are shared by every call, so the constructor chosen decides whether this class opens and
 * closes the connection or leaves that to the caller. Every database failure reaches the caller as
 * a plain Exception.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Text;
using DrateVio.Virtual.DAL.BancoDados;
using DrateVio.Virtual.Types;
using Devart.Data.PostgreSql;

namespace DrateVio.Virtual.DAL
{
    /// <summary>
    /// Reads, by access key, a document's parties, protocol, batch number, issuing state and the
    /// payer's e-mail notification settings. It uses the same owned-or-borrowed connection scheme
    /// as Conhecimento_Origem.
    /// </summary>
    public class Cadastro_Vinculo_Parametrotipodocumento
    {
        #region "Construtores"
        /// <summary>
        /// Leaves connection null, so any Select call fails when CreateConnection touches it. That
        /// failure comes back wrapped like every other query error.
        /// </summary>
        public Cadastro_Vinculo_Parametrotipodocumento()
        {
        }

        /// <summary>
        /// The connection is only created here, not opened. Each query opens it and closes it
        /// again, so no connection stays open between calls.
        /// </summary>
        public Cadastro_Vinculo_Parametrotipodocumento(string connStr)
        {
            this.connection = new PgSqlConnection(connStr);
        }

        /// <summary>
        /// The caller's connection must already be open. With inTransaction set, this class never
        /// opens or closes it, so the caller's transaction stays under the caller's control.
        /// </summary>
        public Cadastro_Vinculo_Parametrotipodocumento(PgSqlConnection TransactionConnection)
        {
            connection = TransactionConnection;
            inTransaction = true;
        }

        #endregion

        #region "Variaveis Privadas"

        /// <summary>
        /// Shared by all three queries. It stays null when the parameterless constructor was used.
        /// </summary>
        private PgSqlConnection connection;
        /// <summary>
        /// True only while a borrowed connection is in use. CreateConnection can reset it to false,
        /// and after that the instance treats the connection as its own.
        /// </summary>
        private bool inTransaction = false;

        #endregion

        #region "Funções Privadas"
        /// <summary>
        /// Must run before ExecuteReader. For an owned connection it opens it. For a borrowed one
        /// it only checks that the connection is still open.
        /// </summary>
        private void CreateConnection()
        {
            // A borrowed connection found closed means the caller's transaction is gone. The flag
            // is cleared so later calls open and close the connection themselves, but this call
            // still fails.
            if (inTransaction && connection.State == ConnectionState.Closed)
            {
                inTransaction = false;
                throw new Exception("Falha na conexão");
            }

            // Only an owned connection is opened here. A borrowed one is used in whatever open
            // state the caller left it.
            if (!inTransaction)
                connection.Open();
        }

        /// <summary>
        /// Closes only an owned connection, so a borrowed connection stays open for the rest of the
        /// caller's transaction.
        /// </summary>
        private void CloseConnection()
        {
            if (!inTransaction)
                connection.Close();
        }
        #endregion

        #region "Métodos Publicos"

        /// <summary>
        /// Sends the request to the query for the given document type. Any type other than road
        /// transport, NFe or air transport throws.
        /// </summary>
        public Cadastro_Vinculo_ParametroTipoDocumento Select(int pTipoDocumento, String pChaveAcesso)
        {
            // pTipoDocumento is a plain int compared against enum values cast to int, so a value
            // outside the three cases falls through to the default.
            switch (pTipoDocumento) 
            {
                case (int)EnumTipoDocumento.Conhecimento:
                    return SelectRodo(pChaveAcesso);

                case (int)EnumTipoDocumento.NFe:
                    return SelectNFe(pChaveAcesso);

                case (int)EnumTipoDocumento.ConhecimentoAereoProprio:
                    return SelectAereo(pChaveAcesso);

                // This throw happens outside any try block, so the message reaches the caller
                // unwrapped, and no connection has been opened yet.
                default:
                    throw new Exception("documento não implementado");
            }
        }

        /// <summary>
        /// Reads a road transport document by its access key. The inner joins to the payer,
        /// recipient, sender and branch mean that a document without any one of these returns no
        /// row.
        /// </summary>
        private Cadastro_Vinculo_ParametroTipoDocumento SelectRodo(String pChaveAcesso)
        {
            // Each fragment ends with a space or a comma and a space, so the appended pieces never
            // run together into one word.
            var vComando = new StringBuilder();

            vComando.Append("SELECT conhecimento.grupo, ");

            vComando.Append("       conhecimento.empresa, ");

            vComando.Append("       conhecimento.cnpjcpfcodigopagadorfrete, ");

            // The aliases ufemissor, numerolote and numeroprotocolo give all three queries the
            // same column names, so their row-reading code can use the same keys.
            vComando.Append("       conhecimento.ufemissorcte AS ufemissor, ");

            vComando.Append("       conhecimento.tipodocumento, ");

            vComando.Append("       conhecimento.numerolotecte AS numerolote, ");

            vComando.Append("       conhecimento.numeroprotocolocte AS numeroprotocolo, ");

            vComando.Append("       conhecimento.numero, ");

            vComando.Append("       filial.cnpj, ");

            vComando.Append("       cadastro.nomefantasia, ");

            vComando.Append("       cadastro.razaosocial, ");

            vComando.Append("       cadastro_destinatario.razaosocial AS razaosocialdestinatario, ");

            vComando.Append("       cadastro_remetente.razaosocial AS razaosocialremetente, ");

            // When the payer has no settings row, the LEFT JOIN yields null and the value 2 is
            // used instead. Only 1 becomes true when the row is read, so having no settings means
            // no e-mail after authorisation.
            vComando.Append("       COALESCE(cadastro_vinculo_parametrotipodocumento.enviarEmailAposAutorizacao, 2) AS enviarEmailAposAutorizacao, ");

            vComando.Append("       TRIM(REPLACE(COALESCE(cadastro.emailintegracaodocumentoeletronico, cadastro_vinculo_parametrotipodocumento.emailIntegracaoDocumentoEletronico), ' ', ''))::VARCHAR AS emailIntegracaoDocumentoEletronico, ");

            // Without a settings row, this flag falls back to 1.
            vComando.Append("       COALESCE(cadastro_vinculo_parametrotipodocumento.enviarobservacaodigitadaxml, 1) AS enviarobservacaodigitadaxml ");

            vComando.Append("FROM   conhecimento ");

            // Inner joins: a bill whose payer, recipient, sender or branch has no matching row
            // produces no row at all, and the method then returns the empty object.
            vComando.Append("JOIN cadastro ");

            vComando.Append("    ON cadastro.codigo = conhecimento.cnpjcpfcodigopagadorfrete ");

            vComando.Append("JOIN cadastro cadastro_destinatario ");

            vComando.Append("    ON cadastro_destinatario.codigo = conhecimento.destinatario ");

            vComando.Append("JOIN cadastro cadastro_remetente ");

            vComando.Append("    ON cadastro_remetente.codigo = conhecimento.remetente ");

            // The branch is found by group, company and branch code, and its cnpj column becomes
            // the result's CNPJ.
            vComando.Append("JOIN filial ");

            vComando.Append("    ON filial.grupo = conhecimento.grupo ");

            vComando.Append("    AND filial.empresa = conhecimento.empresa ");

            vComando.Append("    AND filial.codigo = conhecimento.filial ");

            vComando.Append("LEFT JOIN cadastro_vinculo_parametrotipodocumento ");

            vComando.Append("    ON  cadastro_vinculo_parametrotipodocumento.grupo         = conhecimento.grupo ");

            vComando.Append("    AND cadastro_vinculo_parametrotipodocumento.empresa       = conhecimento.empresa ");

            // The settings row is matched on the freight payer's code, so the flags belong to the
            // payer and not to the sender or recipient.
            vComando.Append("    AND cadastro_vinculo_parametrotipodocumento.cnpjcpfcodigo = conhecimento.cnpjcpfcodigopagadorfrete ");

            // Only settings rows with vinculo 1 and the same document type as the document are
            // matched.
            vComando.Append("    AND cadastro_vinculo_parametrotipodocumento.vinculo       = 1 ");

            vComando.Append("    AND cadastro_vinculo_parametrotipodocumento.tipodocumento = conhecimento.tipodocumento ");

            // If more than one bill had the same key, only the first row returned would be read.
            vComando.Append("WHERE  conhecimento.chaveacessocte = @ChaveAcesso ");

            try
            {
                // Only the road query trims its SQL text. The other two pass it as built.
                using (PgSqlCommand comando = new PgSqlCommand(vComando.ToString().Trim(), connection))
                {
                    // The access key is sent as a bound varchar parameter sized to 44 characters.
                    // It is not formatted into the SQL text.
                    comando.Parameters.Add("@ChaveAcesso", PgSqlType.VarChar, 44).Value = pChaveAcesso;
                    // A timeout of 0 lets the query run without a time limit.
                    comando.CommandTimeout = 0;

                    try
                    {
                        // Opening happens inside the inner try, so the finally block's close runs
                        // whether the open, the execute or the row read fails.
                        CreateConnection();

                        // The reader is disposed when this using block ends, before the finally
                        // block closes an owned connection.
                        using (PgSqlDataReader vReader = comando.ExecuteReader())
                        {
                            // The object is created before Read, so with no row it goes back with
                            // all fields at their defaults.
                            var vDados = new Cadastro_Vinculo_ParametroTipoDocumento();

                            // If no row matches, an empty object is returned instead of an
                            // exception. Callers must check the fields, for example ChaveAcesso
                            // staying unset.
                            if (vReader.Read())
                            {
                                vDados.ChaveAcesso = pChaveAcesso;
                                vDados.Grupo = Convert.ToInt32(vReader["grupo"]);
                                vDados.Empresa = Convert.ToInt32(vReader["empresa"]);
                                // A null protocol becomes 0.
                                vDados.NumeroProtocoloDocumentoEletronico = !Convert.IsDBNull(vReader["numeroprotocolo"]) ? Convert.ToInt64(vReader["numeroprotocolo"]) : 0;
                                vDados.CnpjCpfCodigo = Convert.ToString(vReader["cnpjcpfcodigopagadorfrete"]);
                                vDados.NomeFantasia = Convert.ToString(vReader["nomefantasia"]);
                                vDados.RazaoSocial = Convert.ToString(vReader["razaosocial"]);
                                vDados.RazaoSocialDestinatario = Convert.ToString(vReader["razaosocialdestinatario"]);
                                vDados.RazaoSocialRemetente = Convert.ToString(vReader["razaosocialremetente"]);
                                // The SQL always supplies a value here. A stored 1 gives true,
                                // while the fallback 2 or any other value gives false.
                                vDados.EnviarEmailAposAutorizacao = Cast.ToInt32(vReader["enviaremailaposautorizacao"]) == 1; 
                                vDados.EmailIntegracaoDocumentoEletronico = Cast.ToString(vReader["emailintegracaodocumentoeletronico"]);
                                vDados.UFEmissorDocumentoEletronico = Convert.ToString(vReader["ufemissor"]);
                                // numerolote is read without a null check, so a null batch number
                                // throws here.
                                vDados.NumeroLote = Convert.ToInt64(vReader["numerolote"]);
                                // For an authorised bill with a null tipodocumento this conversion
                                // would throw, but the LEFT JOIN condition on tipodocumento would
                                // already have failed to match any settings.
                                vDados.TipoDocumento = Convert.ToInt32(vReader["tipodocumento"]);
                                // numero is converted to int, so a stored value above
                                // Int32.MaxValue throws OverflowException and the whole call
                                // fails.
                                vDados.NumeroDocumentoEletronico = Convert.ToInt32(vReader["numero"]);
                                vDados.CNPJ = Convert.ToString(vReader["cnpj"]);
                                // Only the road query reads this column. The NFe and air results
                                // keep the field's default.
                                vDados.EnviarObservacaoDigitadaXml = Convert.ToInt32(vReader["enviarobservacaodigitadaxml"]);
                            }

                            return vDados;
                        }
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                    finally
                    {
                        // Runs after a read failure as well as after a successful read, so an
                        // owned connection is never left open by this method.
                        CloseConnection();
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure is wrapped as a new Exception whose message is the original
                // message, a tab, then the inner exception text. The original exception type is
                // not kept.
                throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }
        }

        /// <summary>
        /// Reads an air transport document by its access key. Only the payer and the branch are
        /// joined, so no recipient or sender name comes from the query.
        /// </summary>
        private Cadastro_Vinculo_ParametroTipoDocumento SelectAereo(String pChaveAcesso)
        {
            // Same column list as the road query, so the field mapping below matches it column for
            // column.
            var vComando = new StringBuilder();

            vComando.Append("SELECT conhecimentoaereoproprio.grupo, ");

            vComando.Append("       conhecimentoaereoproprio.empresa, ");

            vComando.Append("       conhecimentoaereoproprio.cnpjcpfcodigopagadorfrete, ");

            vComando.Append("       conhecimentoaereoproprio.ufemissorcte AS ufemissor, ");

            vComando.Append("       conhecimentoaereoproprio.tipodocumento, ");

            vComando.Append("       conhecimentoaereoproprio.numerolotecte AS numerolote, ");

            vComando.Append("       conhecimentoaereoproprio.numeroprotocolocte AS numeroprotocolo, ");

            vComando.Append("       conhecimentoaereoproprio.numero, ");

            vComando.Append("       filial.cnpj, ");

            vComando.Append("       cadastro.nomefantasia, ");

            vComando.Append("       cadastro.razaosocial, ");

            // Typed NULLs keep the column names of the road query. Convert.ToString turns these
            // DBNull values into empty strings, so both names come back empty.
            vComando.Append("       NULL::VARCHAR AS razaosocialdestinatario, ");

            vComando.Append("       NULL::VARCHAR AS razaosocialremetente, ");

            // Uses the same fallback as the road query: no settings row gives 2, which is read as
            // no e-mail.
            vComando.Append("       COALESCE(cadastro_vinculo_parametrotipodocumento.enviarEmailAposAutorizacao, 2) AS enviarEmailAposAutorizacao, ");

            // No enviarobservacaodigitadaxml column is selected here, so that field keeps its
            // default in air results.
            vComando.Append("       TRIM(REPLACE(COALESCE(cadastro.emailintegracaodocumentoeletronico, cadastro_vinculo_parametrotipodocumento.emailIntegracaoDocumentoEletronico), ' ', ''))::VARCHAR AS emailIntegracaoDocumentoEletronico ");

            vComando.Append("FROM   conhecimentoaereoproprio ");

            vComando.Append("JOIN cadastro ");

            vComando.Append("    ON     cadastro.codigo = conhecimentoaereoproprio.cnpjcpfcodigopagadorfrete ");

            // LEFT JOIN here, unlike the road query: a missing branch still returns a row, and
            // CNPJ becomes an empty string.
            vComando.Append("LEFT JOIN filial ");

            vComando.Append("    ON filial.grupo = conhecimentoaereoproprio.grupo ");

            vComando.Append("    AND filial.empresa = conhecimentoaereoproprio.empresa ");

            vComando.Append("    AND filial.codigo = conhecimentoaereoproprio.filial ");

            vComando.Append("LEFT JOIN cadastro_vinculo_parametrotipodocumento ");

            vComando.Append("    ON  cadastro_vinculo_parametrotipodocumento.grupo         = conhecimentoaereoproprio.grupo ");

            vComando.Append("    AND cadastro_vinculo_parametrotipodocumento.empresa       = conhecimentoaereoproprio.empresa ");

            vComando.Append("    AND cadastro_vinculo_parametrotipodocumento.cnpjcpfcodigo = conhecimentoaereoproprio.cnpjcpfcodigopagadorfrete ");

            vComando.Append("    AND cadastro_vinculo_parametrotipodocumento.vinculo       = 1 ");

            vComando.Append("    AND cadastro_vinculo_parametrotipodocumento.tipodocumento = conhecimentoaereoproprio.tipodocumento ");

            // Air bills store their key in chaveacessocte, the same column name the road table
            // uses.
            vComando.Append("WHERE  conhecimentoaereoproprio.chaveacessocte = @ChaveAcesso ");

            try
            {
                // The connection field is shared with the other queries, so a borrowed connection
                // is used here without being opened.
                using (PgSqlCommand comando = new PgSqlCommand(vComando.ToString(), this.connection))
                {
                    comando.Parameters.Add("@ChaveAcesso", PgSqlType.VarChar, 44).Value = pChaveAcesso;
                    comando.CommandTimeout = 0;

                    try
                    {
                        CreateConnection();

                        using (PgSqlDataReader vReader = comando.ExecuteReader())
                        {
                            var vDados = new Cadastro_Vinculo_ParametroTipoDocumento();

                            // The result of Read is not checked. With no matching row, the field
                            // reads that follow throw, and the wrapper at the end rethrows that
                            // failure.
                            vReader.Read();

                            vDados.ChaveAcesso = pChaveAcesso;
                            vDados.Grupo = Convert.ToInt32(vReader["grupo"]);
                            vDados.Empresa = Convert.ToInt32(vReader["empresa"]);
                            // A null protocol becomes 0, as in the road query.
                            vDados.NumeroProtocoloDocumentoEletronico = !Convert.IsDBNull(vReader["numeroprotocolo"]) ? Convert.ToInt64(vReader["numeroprotocolo"]) : 0;
                            vDados.CnpjCpfCodigo = Convert.ToString(vReader["cnpjcpfcodigopagadorfrete"]);
                            vDados.NomeFantasia = Convert.ToString(vReader["nomefantasia"]);
                            vDados.RazaoSocial = Convert.ToString(vReader["razaosocial"]);
                            vDados.RazaoSocialDestinatario = Convert.ToString(vReader["razaosocialdestinatario"]);
                            vDados.RazaoSocialRemetente = Convert.ToString(vReader["razaosocialremetente"]);
                            // Uses Convert rather than Cast, but the value is never null because
                            // of the COALESCE, so 1 gives true and anything else gives false.
                            vDados.EnviarEmailAposAutorizacao = Convert.ToInt32(vReader["enviaremailaposautorizacao"]) == 1;
                            vDados.EmailIntegracaoDocumentoEletronico = Cast.ToString(vReader["emailintegracaodocumentoeletronico"]);
                            vDados.UFEmissorDocumentoEletronico = Convert.ToString(vReader["ufemissor"]);
                            // A null batch number throws here and fails the whole lookup.
                            vDados.NumeroLote = Convert.ToInt64(vReader["numerolote"]);
                            vDados.TipoDocumento = Convert.ToInt32(vReader["tipodocumento"]);
                            vDados.NumeroDocumentoEletronico = Convert.ToInt32(vReader["numero"]);
                            // Empty string when the LEFT JOIN found no branch, because
                            // Convert.ToString maps DBNull to an empty string.
                            vDados.CNPJ = Convert.ToString(vReader["cnpj"]);

                            return vDados;
                        }
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                    finally
                    {
                        // Closes only an owned connection, as in the other queries.
                        CloseConnection();
                    }
                }
            }
            catch (Exception ex)
            {
                // The message becomes the original text, a tab, then the inner exception's text.
                // The original exception type is lost.
                throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }
        }

        /// <summary>
        /// Reads an NFe by its access key. Here the settings and the e-mail are taken from the
        /// recipient (cnpjcpfcodigo), not from a freight payer.
        /// </summary>
        private Cadastro_Vinculo_ParametroTipoDocumento SelectNFe(String pChaveAcesso)
        {
            // The NFe query selects issuer and recipient codes separately because the result
            // fields are filled from different parties.
            var vComando = new StringBuilder();

            vComando.Append("SELECT notafiscalsaida.grupo, ");

            vComando.Append("       notafiscalsaida.empresa, ");

            // The issuer's code is later stored in CNPJ, since no branch is joined for an NFe.
            vComando.Append("       notafiscalsaida.cnpjcpfcodigoemissor, ");

            vComando.Append("       notafiscalsaida.cnpjcpfcodigo AS cnpjcpfdestinatario, ");

            vComando.Append("       notafiscalsaida.ufemissornfe AS ufemissor, ");

            vComando.Append("       notafiscalsaida.tipodocumento, ");

            // Batch and protocol come from the NFe-specific columns but use the shared aliases.
            vComando.Append("       notafiscalsaida.numerolotenfe AS numerolote, ");  

            vComando.Append("       notafiscalsaida.numeroprotocolonfe AS numeroprotocolo, ");

            vComando.Append("       notafiscalsaida.numero, ");

            vComando.Append("       remetente.razaosocial AS razaosocialremetente, ");

            vComando.Append("       destinatario.nomefantasia AS nomefantasiadestinatario, ");

            vComando.Append("       destinatario.razaosocial AS razaosocialdestinatario, ");

            vComando.Append("       COALESCE(cadastro_vinculo_parametrotipodocumento.enviarEmailAposAutorizacao, 2) AS enviarEmailAposAutorizacao, ");

            // The recipient's registration e-mail wins over the one in the settings, and all
            // spaces are removed.
            vComando.Append("       TRIM(REPLACE(COALESCE(destinatario.emailintegracaodocumentoeletronico, cadastro_vinculo_parametrotipodocumento.emailIntegracaoDocumentoEletronico), ' ', ''))::VARCHAR AS emailIntegracaoDocumentoEletronico, ");

            // The carrier e-mail is selected, but the code below never reads it.
            vComando.Append("       TRIM(REPLACE(transportadora.email, ' ', ''))::VARCHAR AS emailTransportadora ");

            vComando.Append("FROM   notafiscalsaida ");

            // Inner joins on recipient and issuer: if either registration row is missing there is
            // no row, and the unchecked Read below leads to a failing field read.
            vComando.Append("JOIN cadastro destinatario ");

            vComando.Append("    ON destinatario.codigo = notafiscalsaida.cnpjcpfcodigo ");

            vComando.Append("JOIN cadastro remetente ");

            vComando.Append("    ON remetente.codigo = notafiscalsaida.cnpjcpfcodigoemissor ");

            vComando.Append("LEFT JOIN cadastro_vinculo_parametrotipodocumento ");

            vComando.Append("    ON cadastro_vinculo_parametrotipodocumento.grupo          = notafiscalsaida.grupo ");

            vComando.Append("    AND cadastro_vinculo_parametrotipodocumento.empresa       = notafiscalsaida.empresa ");

            // The settings row is matched on the recipient's code, so the e-mail flags are the
            // recipient's.
            vComando.Append("    AND cadastro_vinculo_parametrotipodocumento.cnpjcpfcodigo = notafiscalsaida.cnpjcpfcodigo ");

            vComando.Append("    AND cadastro_vinculo_parametrotipodocumento.vinculo       = 1 ");

            vComando.Append("    AND cadastro_vinculo_parametrotipodocumento.tipodocumento = notafiscalsaida.tipodocumento ");


            // The carrier is left-joined, so an NFe with no carrier still returns a row.
            vComando.Append("LEFT JOIN cadastro transportadora ");

            vComando.Append("    ON transportadora.codigo = notafiscalsaida.cnpjcpfcodigotransportadora ");

            // PostgreSQL folds unquoted identifiers to lowercase, so chaveacessoNFe refers to the
            // column chaveacessonfe.
            vComando.Append("WHERE  notafiscalsaida.chaveacessoNFe = @ChaveAcesso ");

            try
            {
                using (PgSqlCommand comando = new PgSqlCommand(vComando.ToString(), this.connection))
                {
                    comando.Parameters.Add("@ChaveAcesso", PgSqlType.VarChar, 44).Value = pChaveAcesso;
                    comando.CommandTimeout = 0;

                    try
                    {
                        CreateConnection();

                        using (PgSqlDataReader vReader = comando.ExecuteReader())
                        {
                            var vDados = new Cadastro_Vinculo_ParametroTipoDocumento();

                            // As in the air query, an unmatched key makes the next field read fail
                            // instead of returning an empty object.
                            vReader.Read();

                            vDados.ChaveAcesso = pChaveAcesso;
                            vDados.Grupo = Convert.ToInt32(vReader["grupo"]);
                            vDados.Empresa = Convert.ToInt32(vReader["empresa"]);
                            vDados.NumeroProtocoloDocumentoEletronico = !Convert.IsDBNull(vReader["numeroprotocolo"]) ? Convert.ToInt64(vReader["numeroprotocolo"]) : 0;
                            // CnpjCpfCodigo and NomeFantasia hold the recipient, RazaoSocial holds
                            // the issuer's name, and CNPJ holds the issuer's code.
                            vDados.CnpjCpfCodigo = Convert.ToString(vReader["cnpjcpfdestinatario"]);
                            vDados.NomeFantasia = Convert.ToString(vReader["nomefantasiadestinatario"]);
                            vDados.RazaoSocial = Convert.ToString(vReader["razaosocialremetente"]);
                            // RazaoSocial and RazaoSocialRemetente both end up holding the
                            // issuer's name.
                            vDados.RazaoSocialDestinatario = Convert.ToString(vReader["razaosocialdestinatario"]);
                            vDados.RazaoSocialRemetente = Convert.ToString(vReader["razaosocialremetente"]);
                            vDados.EnviarEmailAposAutorizacao = Cast.ToInt32(vReader["enviaremailaposautorizacao"]) == 1;
                            vDados.EmailIntegracaoDocumentoEletronico = Cast.ToString(vReader["emailintegracaodocumentoeletronico"]);
                            vDados.UFEmissorDocumentoEletronico = Convert.ToString(vReader["ufemissor"]);
                            // A null NFe batch number throws here, as it does for the other two
                            // document types.
                            vDados.NumeroLote = Convert.ToInt64(vReader["numerolote"]);
                            vDados.TipoDocumento = Convert.ToInt32(vReader["tipodocumento"]);
                            vDados.NumeroDocumentoEletronico = Convert.ToInt32(vReader["numero"]);
                            // CNPJ gets the issuer's registration code, not a branch CNPJ as in
                            // the road and air queries.
                            vDados.CNPJ = Convert.ToString(vReader["cnpjcpfcodigoemissor"]);

                            return vDados;
                        }
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                    finally
                    {
                        CloseConnection();
                    }
                }
            }
            catch (Exception ex)
            {
                // Same wrapping as the other queries, so callers can tell failures apart only by
                // the message text.
                throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }
        }
        #endregion
    }
}
