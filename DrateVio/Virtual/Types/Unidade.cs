/*
 * Holds one set of unit and mail-server settings in static properties whose backing fields are
 * marked ThreadStatic, so each thread has its own copy. A value set on one thread is invisible on
 * any other, and a new or pooled thread reads 0, null or false until it assigns. Most string
 * setters call Trim, so passing null to them throws NullReferenceException, while HostPOP3 stores
 * its value as given. UnidadeUI exposes the same members as instance properties, so settings can
 * also be held per object rather than per thread.
 */
using System;

namespace DrateVio.Virtual.Types
{
    public static class Unidade
    {
        #region Atributos Private
        /// <summary>
        /// ThreadStatic with no initializer means the default value applies on every thread, and
        /// code that resumes on a different thread, such as after an await, reads that thread's
        /// values instead.
        /// </summary>
        [ThreadStatic]
        private static int grupo;
        [ThreadStatic]
        private static int empresa;
        [ThreadStatic]
        private static int filial;
        [ThreadStatic]
        private static int codigo;
        [ThreadStatic]
        private static string descricao;
        [ThreadStatic]
        private static string emailEmpresa;
        [ThreadStatic]
        private static string emailCopiaDocumentoEletronico;
        [ThreadStatic]
        private static string emailName;
        /// <summary>
        /// The password is kept as plain text in a per-thread field, and its setter trims it, so
        /// any leading or trailing spaces in the supplied value are removed.
        /// </summary>
        [ThreadStatic]
        private static string emailPassword;
        [ThreadStatic]
        private static string hostSMTP;
        [ThreadStatic]
        private static int hostSMTPPort;
        [ThreadStatic]
        private static string hostPOP3;
        [ThreadStatic]
        private static int hostPOP3Port;
        [ThreadStatic]
        private static bool enableSSL;
        #endregion

        #region Propriedades Public Static
        public static int Grupo
        {
            get
            {
                return grupo;
            }
            set
            {
                grupo = value;
            }
        }

        public static int Empresa
        {
            get
            {
                return empresa;
            }
            set
            {
                empresa = value;
            }
        }

        public static int Filial
        {
            get
            {
                return filial;
            }
            set
            {
                filial = value;
            }
        }

        public static int Codigo
        {
            get
            {
                return codigo;
            }
            set
            {
                codigo = value;
            }
        }

        public static string Descricao
        {
            get
            {
                return descricao;
            }
            set
            {   
                // Trim runs on the incoming value, so "  X  " becomes "X", and null throws before
                // the field is changed.
                descricao = value.Trim();
            }
        }

        public static string EmailEmpresa
        {
            get
            {
                return emailEmpresa;
            }
            set
            {   
                emailEmpresa = value.Trim();
            }
        }

        public static string EmailCopiaDocumentoEletronico
        {
            get
            {
                return emailCopiaDocumentoEletronico;
            }
            set
            {
                emailCopiaDocumentoEletronico = value.Trim();
            }
        }

        public static string EmailName
        {
            get
            {
                return emailName;
            }
            set
            {
                emailName = value.Trim();
            }
        }

        public static string EmailPassword
        {
            get
            {
                return emailPassword;
            }
            set
            {
                emailPassword = value.Trim();
            }
        }

        public static string HostSMTP
        {
            get
            {
                return hostSMTP;
            }
            set
            {
                hostSMTP = value.Trim();
            }
        }

        public static bool EnableSSL
        {
            get
            {
                return enableSSL;
            }
            set
            {
                enableSSL = value;
            }
        }

        public static int HostSMTPPort
        {
            get
            {
                return hostSMTPPort;
            }
            set
            {   
                // The port is stored as given, with no range check, and reads 0 on a thread that
                // has not set it.
                hostSMTPPort = value;
            }
        }

        public static string HostPOP3
        {
            get
            {
                return hostPOP3;
            }
            set
            {
                // No Trim here, unlike HostSMTP, so spaces around the host name are kept and null
                // is accepted without an exception.
                hostPOP3 = value;
            }
        }

        public static int HostPOP3Port
        {
            get
            {
                return hostPOP3Port;
            }
            set
            {
                hostPOP3Port = value;
            }
        }
        #endregion

    }
}
