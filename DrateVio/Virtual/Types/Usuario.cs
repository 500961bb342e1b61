/*
 * Carries one system user's code, login, password text, active flag, full name, e-mail and
 * CnpjCpfCodigoExterno text, with pass-through properties and no validation.
 */
namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// System user.
    /// </summary>
    public class Usuario
    {
        #region Atributos Privados

        private int codigo;
        private string loginUsuario;
        /// <summary>
        /// Held and returned exactly as given; this class does no hashing or comparison.
        /// </summary>
        private string senha;
        /// <summary>
        /// Defaults to false, so a Usuario built without setting Ativo reads as inactive.
        /// </summary>
        private bool ativo;
        private string nomeCompleto;
        private string email;
        /// <summary>
        /// A string, so leading zeros and punctuation are kept as given.
        /// </summary>
        private string cnpjCpfCodigoExterno;

        #endregion Atributos Privados

        #region Propriedades Publicas

        public int Codigo
        {
            get { return codigo; }
            set { codigo = value; }
        }

        public string LoginUsuario
        {
            get { return loginUsuario; }
            set { loginUsuario = value; }
        }

        public string Senha
        {
            get { return senha; }
            set { senha = value; }
        }

        public bool Ativo
        {
            get { return ativo; }
            set { ativo = value; }
        }

        public string NomeCompleto
        {
            get { return nomeCompleto; }
            set { nomeCompleto = value; }
        }

        public string Email
        {
            get { return email; }
            set { email = value; }
        }

        public string CnpjCpfCodigoExterno
        {
            get { return cnpjCpfCodigoExterno; }
            set { cnpjCpfCodigoExterno = value; }
        }

        #endregion Propriedades Publicas
    }
}
