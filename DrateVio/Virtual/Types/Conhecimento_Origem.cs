/*
 * Holds one record of plain values as a mutable bag: fifteen private fields, each read and written
 * through a matching public property with no checks, conversion or side effects. The fields fall
 * into eight integers, five integers whose names end in CTRCOrigem, and two strings. Callers may
 * fill the properties in any order, and nothing here ties the two integer sets together or checks
 * one against the other.
 */
namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// Esta Classe Representa a o Conhecimento de Origem.
    /// </summary>
    public class Conhecimento_Origem
    {
        #region Atributos Private
        /// <summary>
        /// Integer fields start at 0, so a property that was never assigned reads back as 0 and
        /// cannot be told apart from an explicit 0.
        /// </summary>
        private int grupo;
        private int empresa;
        private int filial;
        private int unidade;
        private int diferenciadorNumero;
        private int serie;
        private int numero;
        private int tipoDocumento;
        /// <summary>
        /// These five repeat the names of Filial, Unidade, DiferenciadorNumero, Serie and Numero
        /// with a CTRCOrigem suffix, but each is stored on its own, so setting one set never copies
        /// into or changes the other.
        /// </summary>
        private int filialCTRCOrigem;
        private int unidadeCTRCOrigem;
        private int diferenciadorNumeroCTRCOrigem;
        private int serieCTRCOrigem;
        private int numeroCTRCOrigem;
        /// <summary>
        /// String fields start as null, so reading DtEmissaoOrigem or ChaveAcessoOrigem before any
        /// assignment returns null rather than an empty string.
        /// </summary>
        private string dtEmissaoOrigem;
        private string chaveAcessoOrigem;
        #endregion

        #region Propriedades Public
        /// <summary>
        /// Seta ou retorna Grupo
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
        /// Seta ou retorna Empresa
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
        /// Seta ou retorna Filial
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
        /// Seta ou retorna Unidade
        /// </summary>
        public int Unidade
        {
            get
            {
                return unidade;
            }
            set
            {
                unidade = value;
            }
        }

        /// <summary>
        /// Seta ou retorna DiferenciadorNumero
        /// </summary>
        public int DiferenciadorNumero
        {
            get
            {
                return diferenciadorNumero;
            }
            set
            {
                diferenciadorNumero = value;
            }
        }

        /// <summary>
        /// Seta ou retorna Serie
        /// </summary>
        public int Serie
        {
            get
            {
                return serie;
            }
            set
            {
                serie = value;
            }
        }

        /// <summary>
        /// Seta ou retorna Numero
        /// </summary>
        public int Numero
        {
            get
            {
                return numero;
            }
            set
            {
                numero = value;
            }
        }

        /// <summary>
        /// Seta ou retorna TipoDocumento
        /// </summary>
        public int TipoDocumento
        {
            // Any int is accepted, with no range or known-value check, so an unexpected value is
            // stored and returned unchanged.
            get
            {
                return tipoDocumento;
            }
            set
            {
                tipoDocumento = value;
            }
        }

        /// <summary>
        /// Seta ou retorna FilialCTRCOrigem
        /// </summary>
        public int FilialCTRCOrigem
        {
            get
            {
                return filialCTRCOrigem;
            }
            set
            {
                filialCTRCOrigem = value;
            }
        }

        /// <summary>
        /// Seta ou retorna UnidadeCTRCOrigem
        /// </summary>
        public int UnidadeCTRCOrigem
        {
            get
            {
                return unidadeCTRCOrigem;
            }
            set
            {
                unidadeCTRCOrigem = value;
            }
        }

        /// <summary>
        /// Seta ou retorna DiferenciadorNumeroCTRCOrigem
        /// </summary>
        public int DiferenciadorNumeroCTRCOrigem
        {
            get
            {
                return diferenciadorNumeroCTRCOrigem;
            }
            set
            {
                diferenciadorNumeroCTRCOrigem = value;
            }
        }

        /// <summary>
        /// Seta ou retorna SerieCTRCOrigem
        /// </summary>
        public int SerieCTRCOrigem
        {
            get
            {
                return serieCTRCOrigem;
            }
            set
            {
                serieCTRCOrigem = value;
            }
        }

        /// <summary>
        /// Seta ou retorna NumeroCTRCOrigem
        /// </summary>
        public int NumeroCTRCOrigem
        {
            get
            {
                return numeroCTRCOrigem;
            }
            set
            {
                numeroCTRCOrigem = value;
            }
        }

        /// <summary>
        /// Seta ou retorna DtEmissaoOrigem
        /// </summary>
        public string DtEmissaoOrigem
        {
            // The value is kept as text rather than DateTime, so whatever format the caller
            // supplies comes back unchanged, and no parsing or date check happens here.
            get
            {
                return dtEmissaoOrigem;
            }
            set
            {
                dtEmissaoOrigem = value;
            }
        }

        /// <summary>
        /// Unlike the string setters in Unidade and XmlDocumentoEletronicoLote, this one does not
        /// trim, so surrounding spaces are kept and null is accepted; for example " 123 " is
        /// returned as " 123 ".
        /// </summary>
        public string ChaveAcessoOrigem
        {
            get
            {
                return chaveAcessoOrigem;
            }
            set
            {
                chaveAcessoOrigem = value;
            }
        }
        #endregion
    }
}
