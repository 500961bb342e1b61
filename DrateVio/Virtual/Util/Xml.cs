/*
 * Static helpers that convert between objects and XmlDocument through XmlSerializer and sign
 * documents through AssinaturaDigital. The five-argument Sign chains Serializer and the
 * four-argument Sign, so an object can be serialized and signed in one call.
 */
namespace DrateVio.Virtual.Util
{
    using System;
    using System.IO;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;

    using DrateVio.Virtual.BLL.Common.XML;

    public static class Xml
    {
        public static object Deserialize(Type tipo, string mensagem)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8))
                {
                    XmlDocument xmlDocumentResposta = new XmlDocument();
                    // With no resolver, LoadXml does not fetch external DTDs or entities
                    // referenced by the message.
                    xmlDocumentResposta.XmlResolver = null;
                    // Parses first, so malformed text fails here with an XmlException before any
                    // deserialization starts.
                    xmlDocumentResposta.LoadXml(mensagem);
                    xmlDocumentResposta.WriteContentTo(xmlTextWriter);
                    
                    xmlTextWriter.Flush();
                    
                    memoryStream.Flush();
                    // Rewinds the stream so the reader sees the written content from the
                    // beginning.
                    memoryStream.Position = 0;

                    using (StreamReader stream = new StreamReader(memoryStream))
                    {
                        XmlSerializer xmlSerializer = new XmlSerializer(tipo);

                        return xmlSerializer.Deserialize(stream);
                    }
                }
            }
        }

        //Realiza a serialização do documento
        public static XmlDocument Serializer(Type tipo, object objetoXML)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(tipo);

            XmlDocument xmlDocument = new XmlDocument();

            using (MemoryStream memoryStream = new MemoryStream())
            {
                // Writes UTF-8 without a byte-order mark with tab indentation, as
                // Serializacao.GetMemoryXML does. No namespaces are passed, so XmlSerializer
                // writes its default namespace declarations.
                XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, new UTF8Encoding(false));

                xmlTextWriter.Formatting = Formatting.Indented;
                xmlTextWriter.IndentChar = char.Parse("\t");
                xmlTextWriter.Indentation = 1;

                xmlSerializer.Serialize(xmlTextWriter, objetoXML);

                xmlTextWriter.Flush();

                memoryStream.Flush();
                // Rewinds before Load; otherwise Load would start at the end of the stream and
                // read nothing.
                memoryStream.Position = 0;

                xmlDocument.Load(memoryStream);
                xmlTextWriter.Close();

                return xmlDocument;
            }
        }

        //Assina o documento informado
        public static XmlDocument Sign(string serialCertificadoDigital, string URI, TipoAssinatura tipoAssinatura, XmlDocument mensagem)
        {
            AssinaturaDigital assinaturaDigital = new AssinaturaDigital();

            System.Security.Cryptography.X509Certificates.X509Certificate2
                x509Certificate2 = assinaturaDigital.GetCertificado(serialCertificadoDigital);

            XmlDocument xmlDoc = assinaturaDigital.AssinaDocumento(x509Certificate2, URI, mensagem, tipoAssinatura);

            return xmlDoc;
        }

        //Chama o método de serialização, em seguida o de assinatura 
        public static XmlDocument Sign(string serialCertificadoDigital, string URI, TipoAssinatura tipoAssinatura, Type tipo, object objetoXML)
        {
            XmlDocument mensagem = Serializer(tipo, objetoXML);

            return Sign(serialCertificadoDigital, URI, tipoAssinatura, mensagem);
        }
    }
}
