/*
 * Validates XML against an XSD file and checks a batch's size against a fixed limit. XML returns
 * the collected error text, which is empty when the document passed, while Tamanho throws instead
 * of returning. The type-based XML overload builds the schema path from
 * Serializacao.CaminhoSchema, so that static path has to be set first.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.IO;
using System.Collections;
using System.Text;

namespace DrateVio.Virtual.Util
{
    public class ValidaDocumento
    {
        /// <summary>
        /// Codes 6 and 97 both map to the CTe schema folder.
        /// </summary>
        private Hashtable tipoDocumentoSchemaHash = new Hashtable();
        /// <summary>
        /// Cleared at the start of each XML call, so the result holds only errors of the current
        /// document.
        /// </summary>
        private string cErro = string.Empty;

        public ValidaDocumento()
        {
        }

        private void FillHashTipoDocumentoSchema()
        {            
                tipoDocumentoSchemaHash[6] = @"CTe" + '\\';
                tipoDocumentoSchemaHash[12] = @"NFe" + '\\';
                tipoDocumentoSchemaHash[97] = @"CTe" + '\\';
        }

        public string XML(int tipoDocumento, XmlNode xmlNode, string schemaXSD)
        {
            FillHashTipoDocumentoSchema();

            // For example, CaminhoSchema C:\Sch\, type 12 and schema x.xsd give C:\Sch\NFe\x.xsd,
            // so the base path must end in a separator.
            return XML(xmlNode, string.Format("{0}{1}{2}", Serializacao.CaminhoSchema, tipoDocumentoSchemaHash[tipoDocumento],schemaXSD));
        }

        public string XML(XmlNode xmlNode, string caminhoXsd)
        {
            cErro = string.Empty;
            try
            {
                XmlSchemaSet schemaSet = new XmlSchemaSet();
                // Reads the schema's target namespace from the xmlns attribute of the node's last
                // child. If that attribute is missing, the null dereference lands in the general
                // catch and its message is returned.
                schemaSet.Add(xmlNode.LastChild.Attributes.GetNamedItem("xmlns").Value, caminhoXsd);

                XmlReaderSettings settings = new XmlReaderSettings();
                settings.Schemas = schemaSet;
                settings.ValidationType = ValidationType.Schema;
                settings.ValidationEventHandler += new ValidationEventHandler(reader_ValidationEventHandler);

                // Validates InnerXml, which is the node's content without the node itself. The
                // empty while loop reads to the end so that validation events fire for the whole
                // content.
                XmlReader reader = XmlReader.Create(new StringReader(xmlNode.InnerXml), settings);
                while (reader.Read()) ;
                // An empty cErro here means validation passed.
                if (cErro != string.Empty)
                {
                    BLL.Util.GravaMensagem(string.Format("Erro no layout XML\n{0}", cErro));
                    cErro = string.Format("\nErro no layout XML\n{0}", cErro);
                }
            }
            catch (XmlException xmlEx)
            {
                BLL.Util.GravaMensagem(string.Format("Documento não é bem formado!\n{0}", xmlEx.Message));
                cErro = string.Format("\nDocumento não é bem formado!\n{0}", xmlEx.Message);
            }
            catch (XmlSchemaException xmlSchemaEx)
            {
                BLL.Util.GravaMensagem(string.Format("Documento não é válido!\n{0}", xmlSchemaEx.Message));
                cErro = string.Format("\nDocumento não é valido!\n{0}", xmlSchemaEx.Message);
            }
            catch (Exception ex)
            {
                BLL.Util.GravaMensagem(ex.Message);
                cErro = ex.Message;
            }

            return cErro;
        }

        void reader_ValidationEventHandler(object sender, System.Xml.Schema.ValidationEventArgs e)
        {
            // Replaces the text rather than appending to it, so only the last validation message
            // is reported.
            cErro = string.Format("Linha: {0} Coluna: {1} Erro: {2}\r\n", e.Exception.LineNumber, e.Exception.LinePosition, e.Exception.Message);
        }

        /// <summary>
        /// The limit is 512000 characters of InnerXml (500 × 1024), and reaching it exactly already
        /// throws. For codes 6 and 12 a hint is appended, worded one way for multi-document batches
        /// and another for a single document.
        /// </summary>
        internal void Tamanho(int tipoDocumento, int tamanhoXML, int quantidade) 
        {
            if (tamanhoXML >= 512000)
            {
                StringBuilder stringBuilder = new StringBuilder();

                stringBuilder.Append("Documento ultrapassou o limite de 500Kb estabelecido pela SEFAZ.");
                stringBuilder.Append(Environment.NewLine);

                if (tipoDocumento == 6)
                {
                    if (quantidade > 1)
	                {
                        stringBuilder.Append("Favor remover um ou mais conhecimentos do lote.");
	                }
                    else
                    {
                        stringBuilder.Append("Favor remover algumas notas do conhecimento.");
                    }
                }
                
                if (tipoDocumento == 12)
                {
                    if (quantidade > 1)
                    {
                        stringBuilder.Append("Favor remover uma ou mais notas do lote.");
                    }
                    else
                    {
                        stringBuilder.Append("Favor remover alguns itens da nota.");
                    }
                }

                throw new XmlException(stringBuilder.ToString());
            }
        }
    }
}
