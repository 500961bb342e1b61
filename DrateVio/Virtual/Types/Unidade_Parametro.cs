/*
 * Keeps the parameters of the unit being processed as static state: ownership keys, document type,
 * emitter UF and CNPJ, IBGE state code, copy e-mail, form names and the contingency flag. Every
 * backing field is [ThreadStatic], so each thread has its own copy. Values set on one thread are
 * invisible to others, and a thread that never set them reads 0, null or false. Callers must
 * assign the parameters on the same thread that later reads them, and before reading.
 */
using System;
using System.Configuration;

namespace DrateVio.Virtual.Types
{
    public static class Unidade_Parametro
    {
        #region Atributos Privados

        /// <summary>
        /// A field initializer on a [ThreadStatic] field runs only once, on the thread that first
        /// touches the class, so these fields rely on default values instead. A reused thread keeps
        /// whatever earlier work stored until it is overwritten.
        /// </summary>
        [ThreadStatic] private static int grupo;
        [ThreadStatic]
        private static int empresa;
        [ThreadStatic]
        private static int filial;
        [ThreadStatic]
        private static int unidade;
        [ThreadStatic]
        private static int tipoDocumento;
        [ThreadStatic]
        private static int emitirDocumentoEletronico;
        [ThreadStatic]
        private static int orientacaoFormularioDocumentoEletronico;
        [ThreadStatic]
        private static string ufEmissor;
        [ThreadStatic]
        private static string cnpjEmitente;
        [ThreadStatic]
        private static int diferenciadorNumeroPadrao;
        [ThreadStatic]
        private static string codigoIBGEEstado;
        [ThreadStatic]
        private static string emailCopiaDocumentoEletronico;
        [ThreadStatic]
        private static bool contingenciaDocumentoEletronico;
        [ThreadStatic]
        private static int enviarXmlAposAutorizacao;
        [ThreadStatic]
        private static string nomeFormulario;
        [ThreadStatic]
        private static string nomeFormularioCCe;
        [ThreadStatic]
        private static string nomeFormularioDocumentoEletronico;

        #endregion Atributos Privados

        #region Propriedades Publicas

        public static int Grupo
        {
            get { return grupo; }
            set { grupo = value; }
        }
        public static int Empresa
        {
            get { return empresa; }
            set { empresa = value; }
        }
        public static int Filial
        {
            get { return filial; }
            set { filial = value; }
        }
        public static int Unidade
        {
            get { return unidade; }
            set { unidade = value; }
        }
        public static int TipoDocumento
        {
            get { return tipoDocumento; }
            set { tipoDocumento = value; }
        }
        public static int Emitirdocumentoeletronico
        {
            get
            {
                // Reads ForcarAmbienteHomologacao on each get. If it parses as true, the property
                // returns 2 instead of this thread's stored value. A missing key leaves the stored
                // value in effect, and non-boolean text throws FormatException.
                if (Convert.ToBoolean(ConfigurationManager.AppSettings["ForcarAmbienteHomologacao"]))
                    return 2;
                else
                    return emitirDocumentoEletronico;
            }
            set { emitirDocumentoEletronico = value; }
        }
        public static int OrientacaoFormularioDocumentoEletronico
        {
            get { return orientacaoFormularioDocumentoEletronico; }
            set { orientacaoFormularioDocumentoEletronico = value; }
        }
        public static string UFEmissor
        {
            get { return ufEmissor; }
            // The trimming setters here (UFEmissor, CnpjEmitente, CodigoIBGEEstado and
            // EmailCopiaDocumentoEletronico) throw NullReferenceException on null.
            set { ufEmissor = value.Trim(); }
        }
        public static string CnpjEmitente
        {
            get { return cnpjEmitente; }
            set { cnpjEmitente = value.Trim(); }
        }

        public static int DiferenciadorNumeroPadrao
        {
            get { return diferenciadorNumeroPadrao; }
            set { diferenciadorNumeroPadrao = value; }
        }

        public static string CodigoIBGEEstado
        {
            get { return codigoIBGEEstado; }
            set { codigoIBGEEstado = value.Trim(); }
        }
        
        public static string EmailCopiaDocumentoEletronico
        {
            get { return emailCopiaDocumentoEletronico; }
            set { emailCopiaDocumentoEletronico = value.Trim(); }
        }

        public static bool ContingenciaDocumentoEletronico
        {
            get { return contingenciaDocumentoEletronico; }
            set { contingenciaDocumentoEletronico = value; }
        }

        public static int EnviarXmlAposAutorizacao
        {
            get { return enviarXmlAposAutorizacao; }
            set { enviarXmlAposAutorizacao = value; }
        }

        /// <summary>
        /// NomeFormulario, NomeFormularioCCe and NomeFormularioDocumentoEletronico are stored
        /// untrimmed and accept null, so surrounding spaces stay part of the name.
        /// </summary>
        public static string NomeFormulario
        {
            get { return nomeFormulario; }
            set { nomeFormulario = value; }
        }

        public static string NomeFormularioCCe
        {
            get { return nomeFormularioCCe; }
            set { nomeFormularioCCe = value; }
        }

        public static string NomeFormularioDocumentoEletronico
        {
            get { return nomeFormularioDocumentoEletronico; }
            set { nomeFormularioDocumentoEletronico = value; }
        }

        #endregion Propriedades Publicas

    }
}
