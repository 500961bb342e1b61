/*
 * Holds a driver's CPF and name. Both are trimmed on set, so assigning null to either throws
 * NullReferenceException.
 */
using System;

namespace DrateVio.Virtual.Types
{
    public class Motorista
    {
        private string cpf;
        private string nome;
        public string CPF
        {
            get { return cpf; }
            set { cpf = value.Trim(); }
        }
        public string Nome
        {
            get { return nome; }
            set { nome = value.Trim(); }
        }
    }
}
