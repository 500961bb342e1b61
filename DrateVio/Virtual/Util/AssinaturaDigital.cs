/*
 * Finds an X.509 certificate by serial number in the local machine's TrustedPeople store,
 * summarises it, and signs XML with it as enveloped XML-DSig signatures. Certificado calls
 * GetCertificado and splits the certificate subject into its named parts with regular expressions.
 * The two signing methods take a tag name. For each element with that name, they sign the
 * element's first child by its Id attribute and append the Signature inside the element. Both
 * change PreserveWhitespace and return the same document they were given. Errors are logged
 * through BLL.Util.GravaMensagem before being thrown, except those raised inside
 * AssinaDocumentoCancelamento's signing loop.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text.RegularExpressions;
using DrateVio.Virtual.Types;
using DrateVio.Virtual.BLL;

namespace DrateVio.Virtual.Util
{
    public class AssinaturaDigital
    {
        
        public AssinaturaDigital()
        {
        }

        #region "Método responsáveis pela assintura do XML do Documento Eletrônico"

        public X509Certificate2 GetCertificado(string serialNumber)
        {
            try
            {
                // The TrustedPeople store on LocalMachine is opened without creating it. Opening
                // it needs read access to that store.
                X509Store store = new X509Store(StoreName.TrustedPeople, StoreLocation.LocalMachine);
                store.Open(OpenFlags.OpenExistingOnly);
                // validOnly is false, so expired or untrusted certificates are returned too. Only
                // an empty result is treated as an error.
                X509Certificate2Collection collection = store.Certificates.Find(X509FindType.FindBySerialNumber, serialNumber, false);
                if (collection.Count == 0)
                {
                    BLL.Util.GravaMensagem("Erro: Nenhum certificado digital foi encontrado ou certificado vencido");
                    throw new Exception("Nenhum certificado digital foi encontrado ou certificado vencido ");
                }
                // When several certificates match, the first one in the collection is used.
                return collection[0];
            }
            catch (Exception ex)
            {
                // The not-found case also passes through here, so it is logged twice: once with
                // its own text and once with the method name prefixed.
                BLL.Util.GravaMensagem(string.Format("Method GetCertificado: {0}", ex.Message));
                throw ex;
            }
        }

        /// <summary>
        /// Copies the certificate's header fields into a CertificadoDigital. A part missing from
        /// the subject leaves its property unset.
        /// </summary>
        public CertificadoDigital Certificado(string serialNumber)
        {
            X509Certificate2 result = GetCertificado(serialNumber);
            CertificadoDigital resultado = new CertificadoDigital();

            resultado.ValidTo = result.NotAfter;
            resultado.ValidFrom = result.NotBefore;
            resultado.Version = result.Version;
            resultado.Issuer = result.Issuer;
            resultado.Subject = result.Subject;
            resultado.Thumbprint = result.Thumbprint;
            resultado.SerialNumber = result.SerialNumber;
            resultado.SignatureAlgorithm = Convert.ToString(result.SignatureAlgorithm.Value);

            Regex rgx;
            // Each pattern is case-sensitive and unanchored. A value stops at the first character
            // that is not a letter, digit, space, ':', '-' or '.', so a comma ends it and accented
            // letters cut it short. For example, the subject "CN=LOJA EXEMPLO:123, OU=A, OU=B,
            // C=BR" gives the common name "LOJA EXEMPLO:123".
            rgx = new Regex("CN=[a-zA-Z0-9 :\\-\\.]*");
            if (!string.IsNullOrEmpty(rgx.Match(result.Subject).Value))
            {
                // Remove(0, 3) strips "CN=". The two-letter prefixes below are stripped with
                // Remove(0, 2).
                resultado.SubjectCommonName = rgx.Match(result.Subject).Value.Remove(0, 3);
            }

            // Every part except OU keeps only its first match.
            rgx = new Regex("S=[a-zA-Z0-9 :\\-\\.]*");
            if (!string.IsNullOrEmpty(rgx.Match(result.Subject).Value))
            {
                resultado.SubjectState = rgx.Match(result.Subject).Value.Remove(0, 2);
            }

            rgx = new Regex("L=[a-zA-Z0-9 :\\-\\.]*");
            if (!string.IsNullOrEmpty(rgx.Match(result.Subject).Value))
            {
                resultado.SubjectLocal = rgx.Match(result.Subject).Value.Remove(0, 2);
            }

            rgx = new Regex("OU=[a-zA-Z0-9 :\\-\\.]*");
            if (!string.IsNullOrEmpty(rgx.Match(result.Subject).Value))
            {
                // OU can repeat, so all matches are collected. In the example above the list is
                // ["A", "B"].
                List<string> lstOrgUnits = new List<string>();
                MatchCollection mch = rgx.Matches(result.Subject);
                for (int i = 0; i != mch.Count; i++)
                {
                    string unidade = mch[i].Value.Remove(0, 3);
                    lstOrgUnits.Add(unidade);
                }
                resultado.SubjectOrganizationalUnit = lstOrgUnits;
            }

            // 'O=' cannot match inside 'OU=' because the 'U' sits before the '='. Likewise, 'C='
            // cannot match inside 'CN='.
            rgx = new Regex("O=[a-zA-Z0-9 :\\-\\.]*");
            if (!string.IsNullOrEmpty(rgx.Match(result.Subject).Value))
            {
                resultado.SubjectOrganization = rgx.Match(result.Subject).Value.Remove(0, 2);
            }

            rgx = new Regex("C=[a-zA-Z0-9 :\\-\\.]*");
            if (!string.IsNullOrEmpty(rgx.Match(result.Subject).Value))
            {
                resultado.SubjectCountry = rgx.Match(result.Subject).Value.Remove(0, 2);
            }

            return resultado;
        }

        /// <summary>
        /// Uri is an element tag name, not a URI reference. tipoAssinatura decides whether the
        /// signature is computed over a copy of the element's content or over the whole document.
        /// </summary>
        public XmlDocument AssinaDocumento(X509Certificate2 certificadoDigital, string Uri, XmlDocument xmlDocument, Virtual.BLL.Common.XML.TipoAssinatura tipoAssinatura)
        {
            try
            {
                if (xmlDocument.GetElementsByTagName(Uri).Count == 0)
                {
                    BLL.Util.GravaMensagem(string.Format("Erro: URI {0} não encontrada no XML", Uri));
                    throw new Exception(string.Format("URI {0} não encontrada no XML", Uri));
                }
                // PreserveWhitespace is false while each signature is computed and is set to true
                // after it is appended, and it stays true on return.
                xmlDocument.PreserveWhitespace = false;

                foreach (XmlNode node in xmlDocument.GetElementsByTagName(Uri))
                {
                    XmlDocument doc = new System.Xml.XmlDocument();
                    // LoadXml requires the element's inner XML to have a single root element. The
                    // copy is used only in Referencia mode.
                    doc.LoadXml(node.InnerXml);
                    SignedXml signedXml = null;

                    if (tipoAssinatura == Virtual.BLL.Common.XML.TipoAssinatura.Referencia)
                    {
                        // In Referencia mode the '#Id' reference resolves inside the copy, whose
                        // root is the child that carries that Id.
                        signedXml = new SignedXml(doc);
                    }
                    else
                    {
                        signedXml = new SignedXml(xmlDocument);
                    }

                    KeyInfo keyInfo = new KeyInfo();
                    keyInfo.AddClause(new KeyInfoX509Data(certificadoDigital));

                    // The element's first child must carry an Id attribute. Without one, the
                    // indexer returns null and building the reference throws, and the catch logs
                    // that error.
                    XmlAttributeCollection attributeZero = node.FirstChild.Attributes;
                    XmlDsigEnvelopedSignatureTransform envelopedSignature = new XmlDsigEnvelopedSignatureTransform();
                    XmlDsigC14NTransform canonicalizedXml = new XmlDsigC14NTransform();
                            
                    Reference reference = new System.Security.Cryptography.Xml.Reference();
                    reference.Uri = string.Format("#{0}", attributeZero["Id"].InnerText);
                    // The enveloped transform leaves the Signature itself out of the digest, and
                    // C14N then canonicalises the result. Verifiers apply the transforms in this
                    // order.
                    reference.AddTransform(envelopedSignature);
                    reference.AddTransform(canonicalizedXml);
                    // The layouts sign with RSA-SHA1 and SHA1, which net48's SignedXml no longer takes by default.
                    reference.DigestMethod = SignedXml.XmlDsigSHA1Url;
                    signedXml.SignedInfo.SignatureMethod = SignedXml.XmlDsigRSASHA1Url;

                    // PrivateKey is null when the certificate has no accessible private key, and
                    // ComputeSignature then fails.
                    signedXml.SigningKey = certificadoDigital.PrivateKey;                   
                    signedXml.AddReference(reference);
                    signedXml.KeyInfo = keyInfo;
                    signedXml.ComputeSignature();

                    XmlElement sig = signedXml.GetXml();

                    // The signature is imported so that it belongs to xmlDocument. It is then
                    // appended after the signed child as the element's last child.
                    XmlNode signNode = xmlDocument.ImportNode(sig, true);
                    node.AppendChild(signNode);
                    xmlDocument.PreserveWhitespace = true;
                }
                return xmlDocument;
            }
            catch (System.Exception ex)
            {
                BLL.Util.GravaMensagem(string.Format("Method AssinaDocumento: {0}", ex.Message));
                throw ex;
            }
        }

        /// <summary>
        /// Same signing steps as AssinaDocumento outside Referencia mode, so the reference always
        /// resolves against the whole document. Only a missing tag is logged here, and all other
        /// errors propagate unlogged.
        /// </summary>
        public XmlDocument AssinaDocumentoCancelamento(X509Certificate2 certificadoDigital, string Uri, XmlDocument xmlDocument)
        {
            if (xmlDocument.GetElementsByTagName(Uri).Count == 0)
            {
                BLL.Util.GravaMensagem(string.Format("URI {0} não encontrada no XML", Uri));
                throw new Exception(string.Format("URI {0} não encontrada no XML", Uri));
            }
            xmlDocument.PreserveWhitespace = false;

            foreach (XmlNode node in xmlDocument.GetElementsByTagName(Uri))
            {
                XmlDocument doc = new System.Xml.XmlDocument();
                doc.LoadXml(node.InnerXml);

                SignedXml signedXml = new SignedXml(xmlDocument);
                signedXml.SigningKey = certificadoDigital.PrivateKey;

                Reference reference = new System.Security.Cryptography.Xml.Reference();
                XmlAttributeCollection attributeZero = node.FirstChild.Attributes;
                reference.Uri = string.Format("#{0}", attributeZero["Id"].InnerText);

                XmlDsigEnvelopedSignatureTransform envelopedSignature = new XmlDsigEnvelopedSignatureTransform();
                XmlDsigC14NTransform canonicalizedXml = new XmlDsigC14NTransform();

                KeyInfo keyInfo = new KeyInfo();

                reference.AddTransform(envelopedSignature);
                reference.AddTransform(canonicalizedXml);
                reference.DigestMethod = SignedXml.XmlDsigSHA1Url;
                signedXml.SignedInfo.SignatureMethod = SignedXml.XmlDsigRSASHA1Url;

                signedXml.AddReference(reference);
                keyInfo.AddClause(new KeyInfoX509Data(certificadoDigital));
                signedXml.KeyInfo = keyInfo;
                signedXml.ComputeSignature();

                XmlElement sig = signedXml.GetXml();

                XmlNode signNode = xmlDocument.ImportNode(sig, true);
                node.AppendChild(signNode);
                xmlDocument.PreserveWhitespace = true;
            }
            return xmlDocument;
        }
        #endregion
    }
}
