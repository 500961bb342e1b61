/*
 * Business-layer wrapper that stores and reads XML records of electronic-document lots, each
 * identified by group, company, UF, document type and lot number. Most methods create a fresh DAL
 * object through a factory, forward their arguments and return the DAL result. On any exception
 * they log the message with Util.GravaMensagem and throw a new Exception carrying only that
 * message. Instance fields are set by the constructors and read only by SelectXmlNode and
 * InsertWS. GravaXmlEnvio combines Select with Insert or Update, and one Insert overload builds
 * its SQL text here instead of in the DAL.
 */
using System;
using System.Text;
using System.ComponentModel;
using DrateVio.Virtual.DAL;
using DrateVio.Virtual.Types;

namespace DrateVio.Virtual.BLL
{
    /// <summary>
    /// DataObjectAttribute and the DataObjectMethod marks let design-time data-binding tools list
    /// this class and pick its select, insert, update and delete methods.
    /// </summary>
    [System.ComponentModel.DataObjectAttribute()]
    public class XmlDocumentoEletronicoLote
    {
        /// <summary>
        /// Lot key and XML texts captured by the constructors. The parameterized methods ignore
        /// these and use their own arguments.
        /// </summary>
        private int grupo { get; set; }
        private int empresa { get; set; }
        private string uf { get; set; }
        private int tipoDocumento { get; set; }
        private long numeroLote { get; set; }
        private string xmlEnvio { get; set; }
        private string xmlRetornoEnvio { get; set; }
        private string xmlRetornoProcessamento { get; set; }

        /// <summary>
        /// Leaves the key at 0 and the strings null, and SelectXmlNode and InsertWS would then use
        /// those values as they are.
        /// </summary>
        public XmlDocumentoEletronicoLote() { }

        /// <summary>
        /// Copies every field except DtInc, which InsertWS later sets to the current local time. A
        /// null argument throws a NullReferenceException straight from the constructor.
        /// </summary>
        public XmlDocumentoEletronicoLote(Types.XmlDocumentoEletronicoLote xmlDocumentoEletronicoLote) {
            grupo = xmlDocumentoEletronicoLote.Grupo;
            empresa = xmlDocumentoEletronicoLote.Empresa;
            uf = xmlDocumentoEletronicoLote.UF;
            tipoDocumento = xmlDocumentoEletronicoLote.TipoDocumento;
            numeroLote = xmlDocumentoEletronicoLote.NumeroLote;
            xmlEnvio = xmlDocumentoEletronicoLote.XmlEnvio;
            xmlRetornoEnvio = xmlDocumentoEletronicoLote.XmlRetornoEnvio;
            xmlRetornoProcessamento = xmlDocumentoEletronicoLote.XmlRetornoProcessamento;
        }

        /// <summary>
        /// Sets the key only. The three XML fields stay null, and InsertWS passes those nulls on.
        /// </summary>
        public XmlDocumentoEletronicoLote(int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroLote) {
            grupo = pGrupo;
            empresa = pEmpresa;
            uf = pUF;
            tipoDocumento = pTipoDocumento;
            numeroLote = pNumeroLote;
        }

        public XmlDocumentoEletronicoLote(int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroLote, string pXmlEnvio, string pXmlRetornoEnvio, string pXmlRetornoProcessamento) {
            grupo = pGrupo;
            empresa = pEmpresa;
            uf = pUF;
            tipoDocumento = pTipoDocumento;
            numeroLote = pNumeroLote;
            xmlEnvio = pXmlEnvio;
            xmlRetornoEnvio = pXmlRetornoEnvio;
            xmlRetornoProcessamento = pXmlRetornoProcessamento;    
        }

        #region Métodos para retornar objetos relacionados com a entidade

        /// <summary>
        /// Factory do Objeto DAL_XmlDocumentoEletronicoLote
        /// </summary>
        private DAL.XmlDocumentoEletronicoLote DAL_XmlDocumentoEletronicoLoteFactory() {
            // A new DAL object is built on each call, using the connection string read at that
            // moment, so nothing is kept between calls.
            return new DAL.XmlDocumentoEletronicoLote(DALConnections.ConnectionString);
        }

        /// <summary>
        /// Factory do Objeto DAL_DocumentoEletronicoLote
        /// </summary>
        private DAL.DocumentoEletronicoLote DAL_DocumentoEletronicoLoteFactory()
        {
            // Same per-call pattern for the DAL class that only SelectNumeroLote uses.
            return new DAL.DocumentoEletronicoLote(DALConnections.ConnectionString);
        }

        #endregion

        #region Métodos não estáticos

        /// <summary>
        /// Metodo Select para o objeto SQlXmlDocumentoEletronicoLote.
        /// </summary>
        /// <param name="pGrupo">Parâmetro Grupo</param>
        /// <param name="pEmpresa">Parâmetro Empresa</param>
        /// <param name="pUF">Parâmetro Unidade Federal</param>
        /// <param name="pTipoDocumento">Parâmetro Tipo de Documento</param>
        /// <param name="pNumeroLote">Parâmetro Número do Lote</param>
        /// <returns>XmlDocumentoEletronicoLote</returns>
        [DataObjectMethod(DataObjectMethodType.Select, true)]
        public Types.XmlDocumentoEletronicoLote Select(int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroLote) {
            // Each catch in this class logs the message and throws a plain Exception with the same
            // text. As a result, the original exception type, stack trace and inner exception
            // never reach the caller.
            try {
                DAL.XmlDocumentoEletronicoLote sqlXmlDocumentoEletronicoLote = DAL_XmlDocumentoEletronicoLoteFactory();
                return sqlXmlDocumentoEletronicoLote.Select(pGrupo, pEmpresa, pUF, pTipoDocumento, pNumeroLote);
            } catch (Exception ex) {
                Util.GravaMensagem(ex.Message);
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Metodo PossuiXML para o objeto SQlXmlDocumentoEletronicoLote.
        /// </summary>
        /// <param name="pGrupo">Parâmetro Grupo</param>
        /// <param name="pEmpresa">Parâmetro Empresa</param>
        /// <param name="pUF">Parâmetro Unidade Federal</param>
        /// <param name="pTipoDocumento">Parâmetro Tipo de Documento</param>
        /// <param name="pNumeroLote">Parâmetro Número do Lote</param>
        /// <returns>bool</returns>
        public bool PossuiXML(int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroLote, bool pRetornoProcessamento) {
            try {
                DAL.XmlDocumentoEletronicoLote sqlXmlDocumentoEletronicoLote = DAL_XmlDocumentoEletronicoLoteFactory();
                // pRetornoProcessamento is forwarded unchanged, and this layer gives it no meaning
                // of its own.
                return sqlXmlDocumentoEletronicoLote.PossuiXml(pGrupo, pEmpresa, pUF, pTipoDocumento, pNumeroLote, pRetornoProcessamento);
            }
            catch (Exception ex) {
                Util.GravaMensagem(ex.Message);
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Metodo SelectXmlNode para o objeto SQlXmlDocumentoEletronicoLote.
        /// </summary>
        /// <returns>XmlDocumentoEletronicoLote</returns>
        [DataObjectMethod(DataObjectMethodType.Select, true)]
        public Types.XmlDocumentoEletronicoLote SelectXmlNode() {
            try {
                DAL.XmlDocumentoEletronicoLote sqlXmlDocumentoEletronicoLote = DAL_XmlDocumentoEletronicoLoteFactory();
                // Reads the key from the instance fields, not from parameters, so the object must
                // have been built with a key. After the default constructor, the lookup uses zeros
                // and a null UF.
                return sqlXmlDocumentoEletronicoLote.SelectXmlNode(grupo, empresa, uf, tipoDocumento, numeroLote);
            }
            catch (Exception ex) {
                Util.GravaMensagem(ex.Message);
                throw new Exception(ex.Message);
            }
        }

        [DataObjectMethod(DataObjectMethodType.Select, true)]
        public long SelectNumeroLote(int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroRecibo, int pAmbienteEmissao) {
            try {
                DAL.DocumentoEletronicoLote sqlDEL = DAL_DocumentoEletronicoLoteFactory();
                // Looks up through DocumentoEletronicoLote, keyed by receipt number and emission
                // environment rather than by lot number, and returns whatever long that DAL
                // yields.
                return sqlDEL.SelectNumeroLote(pGrupo, pEmpresa, pUF, pTipoDocumento, pNumeroRecibo, pAmbienteEmissao);
            }
            catch (Exception ex) {
                Util.GravaMensagem(ex.Message);
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Metodo Insert para o objeto SQlXmlDocumentoEletronicoLote.
        /// </summary>
        /// <param name="xmlDocumentoEletronicoLote">Objeto XmlDocumentoEletronicoLote</param>
        [DataObjectMethod(DataObjectMethodType.Insert, true)]
        public void Insert(Types.XmlDocumentoEletronicoLote xmlDocumentoEletronicoLote) {
            try {
                DAL.XmlDocumentoEletronicoLote sqlXmlDocumentoEletronicoLote = DAL_XmlDocumentoEletronicoLoteFactory();
                sqlXmlDocumentoEletronicoLote.Insert(xmlDocumentoEletronicoLote);
            } catch (Exception ex) {
                Util.GravaMensagem(ex.Message);
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Metodo Insert para o objeto SQlXmlDocumentoEletronicoLote.
        /// </summary>
        /// <param name="grupo">Parâmetro Grupo</param>
        /// <param name="empresa">Parâmetro Empresa</param>
        /// <param name="uf">Parâmetro Unidade Federal</param>
        /// <param name="tipoDocumento">Parâmetro Tipo de Documento</param>
        /// <param name="numeroLote">Parâmetro Número do Lote</param>
        /// <param name="xmlEnvio">String com o XML de Envio</param>
        [DataObjectMethod(DataObjectMethodType.Insert, false)]
        public void Insert(int grupo, int empresa, string uf, int tipoDocumento, long numeroLote, string xmlEnvio) {
            // Declared outside the try so the catch can log the statement text, even when it is
            // only partly built.
            StringBuilder sql = new StringBuilder();
            try {
                // Example: group 1, company 2, UF "SP", type 3, lot 100 and XML <a b='x'/> give
                // INSERT INTO xmldocumentoeletronicolote (grupo, empresa, uf, tipodocumento,
                // numerolote, dtinc, xmlenvio) VALUES (1, 2, 'SP', 3, 100, localtimestamp(0), '<a
                // b=''x''/>').
                sql.Append("INSERT INTO xmldocumentoeletronicolote ");
                sql.Append("(grupo, empresa, uf, tipodocumento, numerolote, dtinc, xmlenvio");
                sql.Append(") VALUES (");
                sql.AppendFormat("{0}, ", grupo);
                sql.AppendFormat("{0}, ", empresa);
                // EscapaTextoSql returns null for a null UF, and AppendFormat writes null as
                // nothing. The column therefore gets an empty string '' rather than SQL NULL, and
                // the same holds for a null xmlEnvio.
                sql.AppendFormat("'{0}', ", EscapaTextoSql(uf));
                sql.AppendFormat("{0}, ", tipoDocumento);
                sql.AppendFormat("{0}, ", numeroLote);
                // dtinc comes from the database clock at zero fractional-second precision.
                // InsertWS and GravaXmlEnvio instead stamp DtInc with the application's
                // DateTime.Now.
                sql.Append("localtimestamp(0)");
                sql.AppendFormat(", '{0}')", EscapaTextoSql(xmlEnvio));

                DAL.XmlDocumentoEletronicoLote sqlXmlDocumentoEletronicoLote = DAL_XmlDocumentoEletronicoLoteFactory();
                sqlXmlDocumentoEletronicoLote.Insert(sql.ToString());
                
            } catch (Exception ex) {
                Util.GravaMensagem(ex.Message);
                // Besides the message, logs the inner exception and then the full SQL text, which
                // includes the whole XML document.
                if (ex.InnerException != null) Util.GravaMensagem(Convert.ToString(ex.InnerException));
                Util.GravaMensagem(sql.ToString());
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Doubles every single quote so the value stays inside its SQL literal, e.g. O'Neil
        /// becomes O''Neil. Null is returned as null.
        /// </summary>
        private static string EscapaTextoSql(string valor) {
            return valor == null ? null : valor.Replace("'", "''");
        }

        /// <summary>
        /// Builds a Types object from the instance fields and inserts it. A failure is logged once
        /// in Insert's catch and again here before being rethrown.
        /// </summary>
        public void InsertWS() {
            try {
                Types.XmlDocumentoEletronicoLote xmlDocumentoEletronicoLote = new Types.XmlDocumentoEletronicoLote {
                    Grupo = grupo,
                    Empresa = empresa,
                    UF = uf,
                    TipoDocumento = tipoDocumento,
                    NumeroLote = numeroLote,
                    DtInc = DateTime.Now,
                    XmlEnvio = xmlEnvio,
                    XmlRetornoEnvio = xmlRetornoEnvio,
                    XmlRetornoProcessamento = xmlRetornoProcessamento
                };

                Insert(xmlDocumentoEletronicoLote);

            } catch (Exception ex) {
                Util.GravaMensagem(ex.Message);
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// Metodo Update para o objeto SQlXmlDocumentoEletronicoLote.
        /// </summary>
        /// <param name="pGrupo">Parâmetro Grupo</param>
        /// <param name="pEmpresa">Parâmetro Empresa</param>
        /// <param name="pUF">Parâmetro Unidade Federal</param>
        /// <param name="pTipoDocumento">Parâmetro Tipo de Documento</param>
        /// <param name="pNumeroLote">Parâmetro Número do Lote</param>
        /// <param name="pRetornoProcessamento">Parâmetro Retorno do Processamento</param>
        [DataObjectMethod(DataObjectMethodType.Update, true)]
        public void UpdateRetornoProcessamento(int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroLote, string pRetornoProcessamento) {
            try {
                DAL.XmlDocumentoEletronicoLote sqlXmlDocumentoEletronicoLote = DAL_XmlDocumentoEletronicoLoteFactory();
                // Forwards the key and the processing-return string, and the DAL performs the
                // column update itself.
                sqlXmlDocumentoEletronicoLote.UpdateRetornoProcessamento(pGrupo, pEmpresa, pUF, pTipoDocumento, pNumeroLote, pRetornoProcessamento);
            } catch (Exception ex) {
                Util.GravaMensagem(ex.Message);
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Metodo Update para o objeto SQlXmlDocumentoEletronicoLote.
        /// </summary>
        /// <param name="xmlDocumentoEletronicoLote">Objeto XmlDocumentoEletronicoLote</param>
        [DataObjectMethod(DataObjectMethodType.Update, true)]
        public void Update(Types.XmlDocumentoEletronicoLote xmlDocumentoEletronicoLote) {
            try {
                DAL.XmlDocumentoEletronicoLote sqlXmlDocumentoEletronicoLote = DAL_XmlDocumentoEletronicoLoteFactory();
                // The whole object is passed, and the DAL Update decides which columns are
                // changed.
                sqlXmlDocumentoEletronicoLote.Update(xmlDocumentoEletronicoLote);
            } catch (Exception ex) {
                Util.GravaMensagem(ex.Message);
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Metodo Delete  para o objeto SQlXmlDocumentoEletronicoLote.
        /// </summary>
        /// <param name="pGrupo">Parâmetro do Grupo</param>
        /// <param name="pEmpresa">Parâmetro da Empresa</param>
        /// <param name="pUF">Parâmetro da UF</param>
        /// <param name="pTipoDocumento">Parâmetro Tipo de Documento</param>
        /// <param name="pNumeroLote">Parâmetro do Número do Lote</param>
        [DataObjectMethod(DataObjectMethodType.Delete, true)]
        public void Delete(int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroLote) {
            try {
                DAL.XmlDocumentoEletronicoLote sqlXmlDocumentoEletronicoLote = DAL_XmlDocumentoEletronicoLoteFactory();
                // Removes the record for the given key. Nothing in this layer checks that the
                // record exists.
                sqlXmlDocumentoEletronicoLote.Delete(pGrupo, pEmpresa, pUF, pTipoDocumento, pNumeroLote);
            }
            catch (Exception ex) {
                Util.GravaMensagem(ex.Message);
                throw new Exception(ex.Message); 
            }
        }

        public Types.XmlDocumentoEletronicoLote SelectXmlEnvio(string chaveAcesso) {
            try {
                DAL.XmlDocumentoEletronicoLote sqlXmlDocumentoEletronicoLote = DAL_XmlDocumentoEletronicoLoteFactory();
                // chaveAcesso is passed as is, and its length or format is not checked in this
                // layer.
                return sqlXmlDocumentoEletronicoLote.SelectXmlEnvio(chaveAcesso);
            }
            catch (Exception ex) {
                Util.GravaMensagem(ex.Message);
                throw new Exception(ex.Message);   
            }
        }

        /// <summary>
        /// Metodo que grava a XML de envio do lote na base de dados.
        /// </summary>
        /// <param name="pNumeroLote">Número do Lote</param>
        /// <param name="pXmlEnvio">String com o XML de Envio</param>
        public void GravaXmlEnvio(int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroLote, string pXmlEnvio)
        {
            try
            {
                // Only the key, XmlEnvio and DtInc are set. The two return XML fields stay null in
                // the object sent to Insert or Update.
                Types.XmlDocumentoEletronicoLote xmlDocumentoEletronicoLote = new Types.XmlDocumentoEletronicoLote {
                    Grupo = pGrupo,
                    Empresa = pEmpresa,
                    UF = pUF,
                    TipoDocumento = pTipoDocumento,
                    NumeroLote = pNumeroLote,
                    XmlEnvio = pXmlEnvio,
                    DtInc = DateTime.Now
                };

                // The check below reads DtInc directly, so a null from Select would throw a
                // NullReferenceException, which the catch reports like any other error.
                Types.XmlDocumentoEletronicoLote XmlDocEL = Select(pGrupo, pEmpresa, pUF, pTipoDocumento, pNumeroLote);

                // Select fills dtinc only from an existing row, so Insert runs only when there is
                // none; an existing row, even with an empty xmlenvio, is updated.
                if (XmlDocEL.DtInc == DateTime.MinValue)
                    Insert(xmlDocumentoEletronicoLote);
                else
                    Update(xmlDocumentoEletronicoLote);

            }
            catch (Exception ex) {
                // Errors from Select, Insert or Update were already logged by their own catch
                // blocks, so the message is logged twice before the new Exception is thrown.
                Util.GravaMensagem(ex.Message);
                throw new Exception(ex.Message);    
            }
        }

        /// <summary>
        /// Método para verificar se o XML de retorno do processamento possui
        /// o Digest Value dentro do protCTe
        /// </summary>
        /// <param name="pXmlRetornoProcessamento">XML de retorno do processamento</param>
        /// <returns>true/false</returns>
        public bool XmlRetornoProcessamentoPossuiDigVal(string pXmlRetornoProcessamento) {
            // Null or empty input returns false without building the regex.
            if (string.IsNullOrEmpty(pXmlRetornoProcessamento))
                return false;
            else {
                // The pattern needs an opening protCTe tag, where \b rejects longer names such as
                // protCTeX. It then needs the whole word digVal anywhere after that tag, followed
                // by a closing </protCTe>. Singleline lets . cross line breaks, and IgnoreCase
                // accepts any letter case. digVal only has to appear as a word, not necessarily as
                // an element.
                System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex(@"<protCTe\b.*?\bdigVal\b.*?</protCTe>", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);
                // Example: <protCTe><infProt><digVal>x</digVal></infProt></protCTe> returns true.
                // <protCTe><infProt/></protCTe> returns false, as does input that has digVal but
                // no closing </protCTe>.
                return rx.IsMatch(pXmlRetornoProcessamento);
            }
        }
        #endregion
    }
}
