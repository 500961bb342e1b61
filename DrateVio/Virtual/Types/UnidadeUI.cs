using System;

namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// Esta Classe Representa a Classe Unidade que esta no Common.
    /// </summary>
    public class UnidadeUI
    {
        #region Atributos private
        /// <summary>
        /// Per-instance copy of the business-unit settings, unlike the static Unidade, so several
        /// units can be held at once.
        /// </summary>
        private int grupo;
        private int empresa;
        private int filial;
        private int codigo;
        private string descricao;
        private string emailEmpresa;
        private string emailCopiaDocumentoEletronico;
        private string emailName;
        private string emailPassword;
        private string hostSMTP;
        private int hostSMTPPort;
        private string hostPOP3;
        private int hostPOP3Port;
        private bool enableSSL;
        #endregion

        #region Propriedades Public
        /// <summary>
        /// Seta ou Retorna o Grupo
        /// </summary>
        public int Grupo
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

        /// <summary>
        /// Seta ou Retorna a Empresa
        /// </summary>
        public int Empresa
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

        /// <summary>
        /// Seta ou Retorna a Filial
        /// </summary>
        public int Filial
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

        /// <summary>
        /// Seta ou Retorna o Código
        /// </summary>
        public int Codigo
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

        /// <summary>
        /// Seta ou Retorna a Descrição
        /// </summary>
        public string Descricao
        {
            get
            {
                return descricao;
            }
            set
            {   
                // Trim throws on null, so callers must pass an empty string for a missing value,
                // not null.
                descricao = value.Trim();
            }
        }

        /// <summary>
        /// Seta ou Retorna o Email da Empresa
        /// </summary>
        public string EmailEmpresa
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

        /// <summary>
        /// Seta ou Retorna os Emails de Copia de Documento Eletronico separado por ";"
        /// </summary>
        public string EmailCopiaDocumentoEletronico
        {
            get
            {
                return emailCopiaDocumentoEletronico;
            }
            set
            {
                // Stored as one string of addresses separated by ";". Only the outer whitespace is
                // trimmed, and spaces around the separators remain.
                emailCopiaDocumentoEletronico = value.Trim();
            }
        }

        /// <summary>
        /// Seta ou Retorna o Nome do Email que ira Enviar
        /// </summary>
        public string EmailName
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

        /// <summary>
        /// Seta ou Retorna o Password do Email que ira Enviar
        /// </summary>
        public string EmailPassword
        {
            get
            {
                return emailPassword;
            }
            set
            {
                // Trimming also strips spaces that are meant to be part of the password.
                emailPassword = value.Trim();
            }
        }

        /// <summary>
        /// Seta ou Retorna o Host do SMTP
        /// </summary>
        public string HostSMTP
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

        /// <summary>
        /// Seta ou Retorna o Host da porta do SMTP
        /// </summary>
        public int HostSMTPPort
        {
            get
            {
                return hostSMTPPort;
            }
            set
            {   
                // Stored as given with no range check. Zero or a negative value is kept and only
                // fails where the port is used.
                hostSMTPPort = value;
            }
        }

        /// <summary>
        /// Seta ou Retorna o Host do POP3
        /// </summary>
        public string HostPOP3
        {
            get
            {
                return hostPOP3;
            }
            set
            {
                // Unlike the SMTP host, this value is stored untrimmed and may be null.
                hostPOP3 = value;
            }
        }

        /// <summary>
        /// Seta ou Retorna o Host da porta do POP3
        /// </summary>
        public int HostPOP3Port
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

        /// <summary>
        /// Seta ou Retorna se o Email usa SSL
        /// </summary>
        public bool EnableSSL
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
        #endregion

    }
}
