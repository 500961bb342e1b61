/*
 * Pairs a contact's name and e-mail as two strings with plain get/set. Neither value is validated
 * or trimmed, so an address without "@" is accepted, and both start null.
 */
namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// Contact name and e-mail.
    /// </summary>
    public class Contato
    {
        #region Atributos Privados

        private string nome;
        private string email;

        #endregion Atributos Privados

        #region Propriedades Publicas

        public string Nome
        {
            get { return nome; }
            set { nome = value; }
        }

        public string Email
        {
            get { return email; }
            set { email = value; }
        }

        #endregion Propriedades Publicas
    }
}
