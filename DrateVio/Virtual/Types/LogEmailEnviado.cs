/*
 * Stores the values of one email record (addresses, title, text, attachment, priority, user and
 * timestamps) as fifteen private fields behind public get/set properties that keep each value
 * exactly as given. No setter trims, checks an address or limits a range, so text fields keep
 * their surrounding spaces and accept null. Nothing here fills any field automatically, so the
 * caller must assign each one, including the Int64 sequence and both DateTime values.
 */
using System;

namespace DrateVio.Virtual.Types
{
    public class LogEmailEnviado
    {
        #region Atributos Private
        /// <summary>
        /// Int64 rather than int, so values above int.MaxValue (2,147,483,647) fit without
        /// overflow.
        /// </summary>
        private Int64 sequencia;
        /// <summary>
        /// DateTime is a value type, so these fields start at DateTime.MinValue rather than null;
        /// an unassigned DataEnvio reads back as MinValue, which is the only sign here that it was
        /// never set.
        /// </summary>
        private DateTime dataInclusao;
        private int grupo;
        private int empresa;
        private string cnpjcpfcodigo;
        /// <summary>
        /// Each address field is a single string, and no splitting or parsing happens here, so
        /// several addresses packed into one value are stored as one unchanged string.
        /// </summary>
        private string emailDestinatario;
        private string emailRetorno;
        private string titulo;
        private string texto;
        /// <summary>
        /// Prioridade accepts any int, with no range check and no default other than 0.
        /// </summary>
        private int prioridade;
        private string anexo;
        private int usuarioInclusao;
        private DateTime dataEnvio;
        private string emailsCopiaOculta;
        private string emailsCopia;
        #endregion

        #region Propriedades Public
        public Int64 Sequencia
        {
            get
            {
                return sequencia;
            }
            set
            {
                sequencia = value;
            }
        }

        public DateTime DataInclusao
        {
            get
            {
                return dataInclusao;
            }
            set
            {
                dataInclusao = value;
            }
        }
        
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

        public string Cnpjcpfcodigo
        {
            get
            {
                return cnpjcpfcodigo;
            }
            set
            {
                cnpjcpfcodigo = value;
            }
        }

        public string EmailDestinatario
        {
            get
            {
                return emailDestinatario;
            }
            set
            {
                // Stored without Trim, unlike Unidade.EmailEmpresa, so a value with leading or
                // trailing spaces keeps them when read back.
                emailDestinatario = value;
            }
        }

        public string EmailRetorno
        {
            get
            {
                return emailRetorno;
            }
            set
            {
                emailRetorno = value;
            }
        }

        public string Titulo
        {
            get
            {
                return titulo;
            }
            set
            {
                titulo = value;
            }
        }

        public string Texto
        {
            get
            {
                return texto;
            }
            set
            {
                texto = value;
            }
        }

        public int Prioridade
        {
            get
            {
                return prioridade;
            }
            set
            {
                prioridade = value;
            }
        }

        public string Anexo
        {
            get
            {
                return anexo;
            }
            set
            {
                anexo = value;
            }
        }

        public int UsuarioInclusao
        {
            get
            {
                return usuarioInclusao;
            }
            set
            {
                usuarioInclusao = value;
            }
        }

        public DateTime DataEnvio
        {
            get
            {
                return dataEnvio;
            }
            set
            {
                dataEnvio = value;
            }
        }

        public string EmailsCopiaOculta
        {
            get
            {
                return emailsCopiaOculta;
            }
            set
            {
                emailsCopiaOculta = value;
            }
        }

        public string EmailsCopia
        {
            get
            {
                return emailsCopia;
            }
            set
            {
                emailsCopia = value;
            }
        }
        #endregion
    }
}
