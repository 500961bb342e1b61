/*
 * Carries the description of a digital certificate as plain values: the validity window, version,
 * issuer and subject strings, thumbprint, serial number, signature algorithm and the separate
 * parts of the subject. Every property simply returns or stores its field, and nothing parses
 * Subject into the Subject* parts, so the caller must fill both forms itself.
 */
using System;
using System.Collections.Generic;

namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// Description of a digital certificate: validity, issuer, serial number and the parts of its
    /// subject.
    /// </summary>
    public class CertificadoDigital
    {
        #region Atributos Privados

        /// <summary>
        /// ValidFrom and ValidTo are independent; nothing here checks that ValidFrom &lt;= ValidTo
        /// or compares either with the current time, and an unset one reads as DateTime.MinValue.
        /// </summary>
        private DateTime validTo;
        private DateTime validFrom;
        private int version;
        private string issuer;
        private string subject;
        /// <summary>
        /// Thumbprint and SerialNumber are kept in whatever case and spacing the caller gives, so
        /// under ordinal equality "AB CD" and "abcd" do not match.
        /// </summary>
        private string thumbprint;
        private string serialNumber;
        private string signatureAlgorithm;
        private string subjectCommonName;
        private string subjectState;
        private string subjectLocal;
        /// <summary>
        /// A subject can list several OU entries, which is why this is a list. It starts null, and
        /// the getter hands back the same list instance, so adding to that list changes this
        /// object.
        /// </summary>
        private List<string> subjectOrganizationalUnit;
        private string subjectOrganization;
        private string subjectCountry;

        #endregion Atributos Privados

        #region Propriedades Publicas

        public DateTime ValidTo
        {
            get { return validTo; }
            set { validTo = value; }
        }

        public DateTime ValidFrom
        {
            get { return validFrom; }
            set { validFrom = value; }
        }

        public int Version
        {
            get { return version; }
            set { version = value; }
        }

        public string Issuer
        {
            get { return issuer; }
            set { issuer = value; }
        }

        public string Subject
        {
            get { return subject; }
            set { subject = value; }
        }

        public string Thumbprint
        {
            get { return thumbprint; }
            set { thumbprint = value; }
        }

        public string SerialNumber
        {
            get { return serialNumber; }
            set { serialNumber = value; }
        }

        public string SignatureAlgorithm
        {
            get { return signatureAlgorithm; }
            set { signatureAlgorithm = value; }
        }

        public string SubjectCommonName
        {
            get { return subjectCommonName; }
            set { subjectCommonName = value; }
        }

        public string SubjectState
        {
            get { return subjectState; }
            set { subjectState = value; }
        }

        public string SubjectLocal
        {
            get { return subjectLocal; }
            set { subjectLocal = value; }
        }

        public List<string> SubjectOrganizationalUnit
        {
            get { return subjectOrganizationalUnit; }
            set { subjectOrganizationalUnit = value; }
        }

        public string SubjectOrganization
        {
            get { return subjectOrganization; }
            set { subjectOrganization = value; }
        }

        public string SubjectCountry
        {
            get { return subjectCountry; }
            set { subjectCountry = value; }
        }

        #endregion Propriedades Publicas
    }
}
