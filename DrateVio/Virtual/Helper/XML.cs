using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;


namespace DrateVio.Virtual.Helper
{
    public class XML
    {
        /// <summary>
        /// Seleciona a porção da mensagem completa recebida e transforma em objeto
        /// </summary>
        /// <param name="tipo">Tipo do objeto que será retornado</param>
        /// <param name="mensagem">string ou Texto do XML</param>
        public static object Deserialize(Type tipo, string mensagem)
        {
            // The text is parsed into an XmlDocument and re-written to a UTF-8 stream so the
            // serializer reads it from the start; malformed input throws XmlException from LoadXml
            // before any deserialization.
            using (MemoryStream ms = new MemoryStream())
            {
                using (XmlTextWriter writer = new XmlTextWriter(ms, Encoding.UTF8))
                {
                    XmlDocument xmlDoc;
                    xmlDoc = new XmlDocument();
                    // Clearing the resolver keeps LoadXml from fetching external DTDs or entities
                    // referenced by the message.
                    xmlDoc.XmlResolver = null;
                    xmlDoc.LoadXml(mensagem);
                    xmlDoc.WriteContentTo(writer);
                    writer.Flush();
                    ms.Flush();
                    // Rewind after writing; without this the reader starts at the end and
                    // Deserialize sees no content.
                    ms.Position = 0;
                    using (StreamReader reader = new StreamReader(ms))
                    {
                        var serializer = new XmlSerializer(tipo);
                        return serializer.Deserialize(reader);
                    }
                }
            }
        }

        /// <summary>
        /// Serializa (transforma) um objeto em XML
        /// </summary>
        /// <param name="tipo">Tipo do objeto</param>
        /// <param name="objetoXML">Objeto para serialização</param>
        /// <returns>XML com a representação do objeto</returns>
        public static XmlDocument Serializer(Type tipo, object objetoXML, XmlSerializerNamespaces namespaces)
        {
            XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(tipo);

            XmlDocument msgXml = new XmlDocument();
            using (MemoryStream ms = new MemoryStream())
            {
                // UTF8Encoding(false) omits the byte-order mark, so the document loads back
                // without a leading BOM.
                using (var writer = new XmlTextWriter(ms, new UTF8Encoding(false))
                {
                    Formatting = Formatting.Indented,
                    IndentChar = char.Parse("\t"),
                    Indentation = 1
                })
                {
                    serializer.Serialize(writer, objetoXML, namespaces);
                    writer.Flush();
                    ms.Flush();
                    // Rewind so Load reads the serialized bytes from the first one.
                    ms.Position = 0;
                    msgXml.Load(ms);
                    
                    writer.Close();

                    return msgXml;
                }
            }

        }

        /// <summary>
        /// Passing null namespaces leaves the serializer's default namespace declarations in place.
        /// </summary>
        public static XmlDocument Serializer(Type tipo, object objetoXML)
        {
            return Serializer(tipo, objetoXML, null);
        }

        /// <summary>
        /// Salva o conteúdo em um arquivo XML
        /// </summary>
        /// <param name="path">Caminho</param>
        /// <param name="file">Nome do arquivo</param>
        /// <param name="content">Conteúdo</param>
        public static void Save(string path, string file, string content)
        {
            try
            {
                // The backslash separator is fixed; a path ending in a backslash yields a doubled
                // separator.
                Save(string.Format("{0}\\{1}", path, file), content);
            }
            catch (Exception ex)
            {
                // Only the message is kept; the original exception type and stack trace are lost.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Salva o conteúdo em um arquivo XML
        /// </summary>
        /// <param name="filePath">Caminho</param>
        /// <param name="content">Conteúdo</param>
        public static void Save(string filePath, string content)
        {
            try
            {
                // Content is written verbatim with WriteRaw, so it is neither checked nor escaped,
                // and an existing file is overwritten.
                using (XmlTextWriter myXmlTextWriter = new XmlTextWriter(filePath, new UTF8Encoding(false)))
                {
                    myXmlTextWriter.WriteRaw(content);
                    myXmlTextWriter.Close();
                }

                
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
    }
}
