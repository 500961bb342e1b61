/*
 * Holds the parameters of one document status query as a mutable set of properties: grupo,
 * empresa, filial and unidade numbers, document type, batch number, document number, access key,
 * series, UF and sequence. Every property stores and returns its field unchanged except
 * TipoAmbiente, whose getter can override the stored value from application configuration.
 */
using System;
using System.Configuration;

namespace DrateVio.Virtual.Types
{
    public class ConsultaSituacaoDocumento
    {
        private int grupo;
        private int empresa;
        private int filial;
        private int unidade;
        private int tipoDocumento;
        private long numeroLote;
        private int numero;
        private string chaveAcesso;
        private string tipoAmbiente;
        private int diferenciadorNumero;
        private int serie;
        private string uf;
        private int sequencia;
        
        public int Grupo
        {
            get { return grupo; }
            set { grupo = value; }
        }
        public int Empresa
        {
            get { return empresa; }
            set { empresa = value; }
        }
        public int Filial
        {
            get { return filial; }
            set { filial = value; }
        }
        public int Unidade
        {
            get { return unidade; }
            set { unidade = value; }
        }
        public int TipoDocumento
        {
            get { return tipoDocumento; }
            set { tipoDocumento = value; }
        }
        public long NumeroLote
        {
            get { return numeroLote; }
            set { numeroLote = value; }
        }
        public int Numero
        {
            get { return numero; }
            set { numero = value; }
        }
        public string ChaveAcesso
        {
            get { return chaveAcesso; }
            set { chaveAcesso = value; }
        }
        public string TipoAmbiente
        {
            get
            {
                // The ForcarAmbienteHomologacao setting is looked up on every get. A missing key
                // reaches Convert.ToBoolean as null, which gives false, so the stored value is
                // returned. Text other than true or false (any letter case) throws
                // FormatException. When the setting is true, the fixed string "Item2" is returned
                // whatever was set.
                if (Convert.ToBoolean(ConfigurationManager.AppSettings["ForcarAmbienteHomologacao"]))
                    return "Item2";
                else
                    return tipoAmbiente;
            }
            // The setter always writes the field, even while the override is active, so turning
            // the setting off makes the previously stored value visible again.
            set { tipoAmbiente = value; }
        }
        public int DiferenciadorNumero
        {
            get { return diferenciadorNumero; }
            set { diferenciadorNumero = value; }
        }
        public int Serie
        {
            get { return serie; }
            set { serie = value; }
        }
        public string UF
        {
            get { return uf; }
            set { uf = value; }
        }
        public int Sequencia
        {
            get { return sequencia; }
            set { sequencia = value; }
        }
    }
}
