/*
 * Holds a vehicle: plate, RENAVAM, tare, load capacity by weight and by volume, fleet, traction,
 * wheel and body types, and plating UF. It also holds the owner's CNPJ or CPF, RNTRC, name, state
 * registration, UF and type. Every string setter trims its input, so stored text never has outer
 * whitespace, and assigning null to any of them throws NullReferenceException. The three int
 * measures are stored as given.
 */
using System;

namespace DrateVio.Virtual.Types
{
    public class Veiculo
    {
        private string placa;
        private string renavam;
        /// <summary>
        /// Tara, CapacidadeCarga and CapacidadeM3 are int, so fractional amounts cannot be held. A
        /// caller holding 12.5 must convert explicitly, which rounds or truncates before
        /// assignment.
        /// </summary>
        private int tara;
        private int capacidadeCarga;
        private int capacidadeM3;
        private string tipoFrota;
        private string tracao;
        private string tipoRodado;
        private string tipoCarroceria;
        private string ufEmplacamento;
        /// <summary>
        /// The owner fields are independent of each other and of the vehicle fields. Nothing here
        /// requires them to be set together, so an owner name without a CNPJ or CPF is accepted.
        /// </summary>
        private string proprietarioVeiculoCnpjCpf;
        private string proprietarioVeiculoRNTRC;
        private string proprietarioVeiculoNome;
        private string proprietarioVeiculoInscricaoEstadual;
        private string proprietarioVeiculoUF;
        private string proprietarioVeiculoTipo;
        
        /// <summary>
        /// For example, assigning " ABC1234 " stores "ABC1234".
        /// </summary>
        public string Placa
        {
            get { return placa; }
            set { placa = value.Trim(); }
        }
        public string Renavam
        {
            get { return renavam; }
            set { renavam = value.Trim(); }
        }
        public int Tara
        {
            get { return tara; }
            set { tara = value; }
        }
        public int CapacidadeCarga
        {
            get { return capacidadeCarga; }
            set { capacidadeCarga = value; }
        }
        public int CapacidadeM3
        {
            get { return capacidadeM3; }
            set { capacidadeM3 = value; }
        }
        public string TipoFrota
        {
            get { return tipoFrota; }
            set { tipoFrota = value.Trim(); }
        }
        public string Tracao
        {
            get { return tracao; }
            set { tracao = value.Trim(); }
        }
        public string TipoRodado
        {
            get { return tipoRodado; }
            set { tipoRodado = value.Trim(); }
        }
        public string TipoCarroceria
        {
            get { return tipoCarroceria; }
            set { tipoCarroceria = value.Trim(); }
        }
        public string UfEmplacamento
        {
            get { return ufEmplacamento; }
            set { ufEmplacamento = value.Trim(); }
        }
        public string ProprietarioVeiculoCnpjCpf
        {
            get { return proprietarioVeiculoCnpjCpf; }
            set { proprietarioVeiculoCnpjCpf = value.Trim(); }
        }
        public string ProprietarioVeiculoRNTRC
        {
            get { return proprietarioVeiculoRNTRC; }
            set { proprietarioVeiculoRNTRC = value.Trim(); }
        }
        public string ProprietarioVeiculoNome
        {
            get { return proprietarioVeiculoNome; }
            set { proprietarioVeiculoNome = value.Trim(); }
        }
        public string ProprietarioVeiculoInscricaoEstadual
        {
            get { return proprietarioVeiculoInscricaoEstadual; }
            set { proprietarioVeiculoInscricaoEstadual = value.Trim(); }
        }
        public string ProprietarioVeiculoUF
        {
            get { return proprietarioVeiculoUF; }
            set { proprietarioVeiculoUF = value.Trim(); }
        }
        public string ProprietarioVeiculoTipo
        {
            get { return proprietarioVeiculoTipo; }
            set { proprietarioVeiculoTipo = value.Trim(); }
        }
    }
}
