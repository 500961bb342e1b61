/*
 * Reads certificates from the local machine's TrustedPeople store. Lista returns every certificate
 * that allows digital signature, each mapped into a CertificadoDigital by Fill, and IsValid
 * reports whether a given serial number is present. Fill copies the standard certificate
 * properties and pulls subject attributes out of the Subject text with regular expressions.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;

namespace DrateVio.Virtual.BLL
{
    public class Certificado
    {
        /// <summary>
        /// OpenExistingOnly makes a missing store throw instead of being created. The key-usage
        /// search passes validOnly false, so expired or untrusted certificates are listed as well.
        /// </summary>
        public List<Types.CertificadoDigital> Lista()
        {
            List<Types.CertificadoDigital> Retorno = new List<Types.CertificadoDigital>();
            X509Store certificateStore = new X509Store("TrustedPeople", StoreLocation.LocalMachine);
            certificateStore.Open(OpenFlags.OpenExistingOnly);
            X509Certificate2Collection Certificados = new X509Certificate2Collection(certificateStore.Certificates).Find(X509FindType.FindByKeyUsage, X509KeyUsageFlags.DigitalSignature, false);
            // Fill is a private instance method that uses no instance state, so a fresh
            // Certificado is enough to call it.
            Certificado Certificado = new Certificado();
            foreach (X509Certificate2 certificadoDigital in Certificados)
                Retorno.Add(Certificado.Fill(certificadoDigital));
            return Retorno;
        }

        /// <summary>
        /// Only checks that a certificate with this serial number is present, with validOnly false,
        /// so an expired certificate still gives true. Any exception, such as a missing store,
        /// gives false.
        /// </summary>
        public bool IsValid(string serialNumber)
        {
            try
            {
                X509Store certificateStore = new X509Store(StoreName.TrustedPeople, StoreLocation.LocalMachine);
                certificateStore.Open(OpenFlags.OpenExistingOnly);
                X509Certificate2Collection certificates = certificateStore.Certificates;
                X509Certificate2Collection Certificados = certificates.Find(X509FindType.FindBySerialNumber, serialNumber, false);
                return (Certificados.Count > 0);
            }
            catch (Exception)
            {
                return false;
            }
        }

        private Types.CertificadoDigital Fill(X509Certificate2 digitalCertificate)
        {
            Types.CertificadoDigital certificadoDigital = new Types.CertificadoDigital
                                                      {
                                                          ValidTo = digitalCertificate.NotAfter,
                                                          ValidFrom = digitalCertificate.NotBefore,
                                                          Version = digitalCertificate.Version,
                                                          Issuer = digitalCertificate.Issuer,
                                                          Subject = digitalCertificate.Subject,
                                                          Thumbprint = digitalCertificate.Thumbprint,
                                                          SerialNumber = digitalCertificate.SerialNumber,
                                                          SignatureAlgorithm = Convert.ToString(digitalCertificate.SignatureAlgorithm.Value)
                                                      };
            // Each pattern takes the first match in Subject and stops at any character other than
            // an ASCII letter, digit, space, colon, hyphen or dot. A comma therefore ends a value,
            // and so does an accented letter: L=São Paulo yields "S". Remove(0, 3) drops the "CN="
            // prefix, and only this value is trimmed.
            var commonNameRegex = new Regex(@"CN=[a-zA-Z0-9 :\-\.]*");
            if (!string.IsNullOrEmpty(commonNameRegex.Match(digitalCertificate.Subject).Value))
                certificadoDigital.SubjectCommonName = commonNameRegex.Match(digitalCertificate.Subject).Value.Remove(0, 3).Trim();
            commonNameRegex = new Regex(@"S=[a-zA-Z0-9 :\-\.]*");
            if (!string.IsNullOrEmpty(commonNameRegex.Match(digitalCertificate.Subject).Value))
                certificadoDigital.SubjectState = commonNameRegex.Match(digitalCertificate.Subject).Value.Remove(0, 2);
            commonNameRegex = new Regex(@"L=[a-zA-Z0-9 :\-\.]*");
            if (!string.IsNullOrEmpty(commonNameRegex.Match(digitalCertificate.Subject).Value))
                certificadoDigital.SubjectLocal = commonNameRegex.Match(digitalCertificate.Subject).Value.Remove(0, 2);
            // OU can repeat within a subject, so every match is collected in order. For example,
            // OU=A, OU=B gives a list of "A" and "B".
            commonNameRegex = new Regex(@"OU=[a-zA-Z0-9 :\-\.]*");
            if (!string.IsNullOrEmpty(commonNameRegex.Match(digitalCertificate.Subject).Value))
            {
                List<string> ListaOU = new List<string>();
                MatchCollection matchcollection = commonNameRegex.Matches(digitalCertificate.Subject);
                for (int i = 0; i != matchcollection.Count; i++)
                {
                    string OU = matchcollection[i].Value.Remove(0, 3);
                    ListaOU.Add(OU);
                }
                certificadoDigital.SubjectOrganizationalUnit = ListaOU;
            }
            // "O=" cannot match inside "OU=" because the character after O there is U, not =, so
            // the organization and unit searches stay separate.
            commonNameRegex = new Regex(@"O=[a-zA-Z0-9 :\-\.]*");
            if (!string.IsNullOrEmpty(commonNameRegex.Match(digitalCertificate.Subject).Value))
                certificadoDigital.SubjectOrganization = commonNameRegex.Match(digitalCertificate.Subject).Value.Remove(0, 2);
            commonNameRegex = new Regex(@"C=[a-zA-Z0-9 :\-\.]*");
            if (!string.IsNullOrEmpty(commonNameRegex.Match(digitalCertificate.Subject).Value))
                certificadoDigital.SubjectCountry = commonNameRegex.Match(digitalCertificate.Subject).Value.Remove(0, 2);
            return certificadoDigital;
        }
    }
}
