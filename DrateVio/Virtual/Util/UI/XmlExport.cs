/*
 * Converts between objects and XML through in-memory UTF-8 streams with XmlSerializer.
 * Deserializer copies a node's markup into a fresh XmlDocument, writes it to a stream, rewinds and
 * deserializes it into the given type. Serializer and WriteContentToXml go the other way:
 * serialize the object as tab-indented XML, rewind, and load it as an XmlDocument. Calls share no
 * state.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Text;

namespace DrateVio.Virtual.Util.UI
{
	public class XmlExport
	{
		public object Deserializer(Type tipo, XmlNode xmlNode)
		{
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;

            using (MemoryStream mis = new MemoryStream())
            {
                XmlTextWriter xmlWriter = new XmlTextWriter(mis, Encoding.UTF8);
                // Reparsing the node's outer XML gives a document holding only that node, so only
                // its markup is written to the stream.
                xmlDoc.LoadXml(xmlNode.OuterXml);

                xmlDoc.WriteContentTo(xmlWriter);
                xmlWriter.Flush();
                mis.Flush();

                // Without rewinding, the reader would start at the end and find no XML.
                mis.Position = 0;

                // re-read the stream  
                using (StreamReader sr = new StreamReader(mis))
                {
                    try
                    {
                        XmlSerializer xs = new XmlSerializer(tipo);

                        return xs.Deserialize(sr);
                    }
                    catch (Exception ex)
                    {
                        // Only the message is carried over; the original exception type and stack
                        // are not kept.
                        throw new Exception(ex.Message);
                    }
                }
            }
		}

        public XmlDocument Serializer(Type type, object objetoXML)
        {
            XmlDocument xmlDoc;
            using (MemoryStream stream = new MemoryStream())
            using (XmlTextWriter writer = new XmlTextWriter(stream, Encoding.UTF8))
            {
                // Each nesting level gets one tab character.
                writer.Formatting = Formatting.Indented;
                writer.IndentChar = char.Parse("\t"); ;
                writer.Indentation = 1;

                XmlSerializer serializer = new XmlSerializer(type);
                serializer.Serialize(writer, objetoXML);

                writer.Flush();
                stream.Flush();
                // Rewinding after flushing lets Load read the whole serialized text from the
                // start.
                stream.Position = 0;
                xmlDoc = new XmlDocument();

                xmlDoc.Load(stream);
                writer.Close();

                return xmlDoc;
            }
        }

        /// <summary>
        /// Runs the same steps as Serializer, returning the same indented document.
        /// </summary>
        public XmlDocument WriteContentToXml(Type type, object objetoXML)
        {
            XmlDocument xmlDoc;
            using (MemoryStream stream = new MemoryStream())
            using (XmlTextWriter writer = new XmlTextWriter(stream, Encoding.UTF8))
            {
                writer.Formatting = Formatting.Indented;
                writer.IndentChar = char.Parse("\t"); ;
                writer.Indentation = 1;

                XmlSerializer serializer = new XmlSerializer(type);
                serializer.Serialize(writer, objetoXML);

                writer.Flush();
                stream.Flush();
                stream.Position = 0;
                xmlDoc = new XmlDocument();

                xmlDoc.Load(stream);
                writer.Close();

                return xmlDoc;
            }
        }
	}
}
