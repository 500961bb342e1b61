/*
 * Describes one earlier transport document tied to a CT-e. It holds the int key fields that locate
 * the CT-e the document belongs to, the issuer identification, the earlier document's model,
 * series, subseries, number, issue date and access key, and the record's own insert and change
 * dates. Each property passes its field straight through with no checks.
 */
using System;

namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// Previous transport document referenced by a CT-e. The property names are lower case, as the
    /// callers spell them.
    /// </summary>
    public class Conhecimento_DocumentoAnterior
    {
        #region Atributos Privados

        /// <summary>
        /// grupo through sequencia are all ints that default to 0, so a key field the caller forgot
        /// to set cannot be told apart from a real 0.
        /// </summary>
        private int _grupo;
        private int _empresa;
        private int _filial;
        private int _unidade;
        private int _diferenciadornumero;
        private int _serie;
        private int _numero;
        private int _sequencia;
        /// <summary>
        /// Text, so the issuer's CNPJ, CPF or code keeps its leading zeros and any formatting the
        /// caller supplied.
        /// </summary>
        private string _cnpjcpfcodigoemissor;
        private int _vinculoemissor;
        private int _tipoemissao;
        private string _modelo;
        /// <summary>
        /// seriedocumento, subseriedocumento and numerodocumento are strings, unlike the int serie
        /// and numero above, so the earlier document's values keep their leading zeros and may
        /// contain letters.
        /// </summary>
        private string _seriedocumento;
        private string _subseriedocumento;
        private string _numerodocumento;
        /// <summary>
        /// An unset emission date reads as DateTime.MinValue rather than null.
        /// </summary>
        private DateTime _dtemissao;
        /// <summary>
        /// Stored as given; its length and check digit are not verified here.
        /// </summary>
        private string _chaveacesso;
        private DateTime _dtinc;
        private DateTime _dtalt;

        #endregion Atributos Privados

        #region Propriedades Publicas

        /// <summary>
        /// These lower-case property names differ from the PascalCase used by the other types here,
        /// so code that copies values between them must map the names one by one.
        /// </summary>
        public int grupo
        {
            get { return _grupo; }
            set { _grupo = value; }
        }

        public int empresa
        {
            get { return _empresa; }
            set { _empresa = value; }
        }

        public int filial
        {
            get { return _filial; }
            set { _filial = value; }
        }

        public int unidade
        {
            get { return _unidade; }
            set { _unidade = value; }
        }

        public int diferenciadornumero
        {
            get { return _diferenciadornumero; }
            set { _diferenciadornumero = value; }
        }

        public int serie
        {
            get { return _serie; }
            set { _serie = value; }
        }

        public int numero
        {
            get { return _numero; }
            set { _numero = value; }
        }

        public int sequencia
        {
            get { return _sequencia; }
            set { _sequencia = value; }
        }

        public string cnpjcpfcodigoemissor
        {
            get { return _cnpjcpfcodigoemissor; }
            set { _cnpjcpfcodigoemissor = value; }
        }

        public int vinculoemissor
        {
            get { return _vinculoemissor; }
            set { _vinculoemissor = value; }
        }

        public int tipoemissao
        {
            get { return _tipoemissao; }
            set { _tipoemissao = value; }
        }

        public string modelo
        {
            get { return _modelo; }
            set { _modelo = value; }
        }

        public string seriedocumento
        {
            get { return _seriedocumento; }
            set { _seriedocumento = value; }
        }

        public string subseriedocumento
        {
            get { return _subseriedocumento; }
            set { _subseriedocumento = value; }
        }

        public string numerodocumento
        {
            get { return _numerodocumento; }
            set { _numerodocumento = value; }
        }

        public DateTime dtemissao
        {
            get { return _dtemissao; }
            set { _dtemissao = value; }
        }

        public string chaveacesso
        {
            get { return _chaveacesso; }
            set { _chaveacesso = value; }
        }

        public DateTime dtinc
        {
            get { return _dtinc; }
            set { _dtinc = value; }
        }

        public DateTime dtalt
        {
            get { return _dtalt; }
            set { _dtalt = value; }
        }

        #endregion Propriedades Publicas
    }
}
