/*
 * Converts between XML and objects of XmlSerializer-compatible types through an in-memory UTF-8
 * stream. Deserializer reads a node into an object of the given type, while Serializer and
 * WriteContentToXml write an object as tab-indented XML and reload it into a new XmlDocument.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using DrateVio.Virtual.BLL.NFe.XML;

namespace DrateVio
{
	public class XmlExport
	{
		public object Deserializer(Type tipo, XmlNode xmlNode)
		{
			XmlDocument xmlDoc = new XmlDocument { XmlResolver = null };
			object objRetorno;

			using (MemoryStream stream = new MemoryStream())
			{
				XmlTextWriter w = new XmlTextWriter(stream, Encoding.UTF8);
				// The node is re-parsed from OuterXml into a fresh document, so a node that sits
				// inside a larger document is read on its own.
				xmlDoc.LoadXml(xmlNode.OuterXml);
				xmlDoc.WriteContentTo(w);
				w.Flush();
				stream.Flush();
				// Rewinding is required; without it the reader would start at the end of the
				// written data and deserialize nothing.
				stream.Position = 0;

				using (StreamReader sr = new StreamReader(stream))
				{
					try
					{
						XmlSerializer desserializa = new XmlSerializer(tipo);
						objRetorno = desserializa.Deserialize(sr);
					}
					catch (Exception exx)
					{
						// Only the message survives; the original exception type, inner exception
						// and stack trace are dropped.
						throw new Exception(exx.Message);
					}
				}
			}

			return objRetorno;
		}

		public XmlDocument Serializer(Type type, object objetoXML)
		{
			XmlDocument Doc = new XmlDocument();

			using (MemoryStream memory = new MemoryStream())
			{
				using (XmlTextWriter w = new XmlTextWriter(memory, Encoding.UTF8))
				{
					// Output is indented with one tab per nesting level.
					w.Formatting = System.Xml.Formatting.Indented;
					w.IndentChar = Char.Parse("\t");
					w.Indentation = 1;
					try
					{
						XmlSerializer serial = new System.Xml.Serialization.XmlSerializer(type);
						serial.Serialize(w, objetoXML);

						w.Flush();
						memory.Flush();
						// Flushing the writer and rewinding before Load are both needed, or the
						// document would be read from a partial or already consumed stream.
						memory.Position = 0;
						Doc.Load(memory);

						w.Close();
					}
					catch (Exception exx)
					{
						throw new Exception(exx.Message);
					}
				}
			}

			return Doc;
		}

		/// <summary>
		/// Same as Serializer. On any failure a plain Exception holding only the message is thrown.
		/// </summary>
		public XmlDocument WriteContentToXml(Type type, object objetoXML)
		{
			XmlDocument Doc = new XmlDocument();

			using (MemoryStream memory = new MemoryStream())
			{
				using (XmlTextWriter w = new XmlTextWriter(memory, Encoding.UTF8))
				{
					w.Formatting = System.Xml.Formatting.Indented;
					w.IndentChar = Char.Parse("\t");
					w.Indentation = 1;
					try
					{
						XmlSerializer serial = new System.Xml.Serialization.XmlSerializer(type);
						serial.Serialize(w, objetoXML);

						w.Flush();
						memory.Flush();
						memory.Position = 0;
						Doc.Load(memory);

						w.Close();
					}
					catch (Exception exx)
					{
						throw new Exception(exx.Message);
					}
				}
			}

			return Doc;
		}

	}
}
