/*
 * Holds the current company's electronic-document settings per thread: web service addresses,
 * access key, database names and credentials, certificate serial, freight formula names, two
 * switches and proxy data. Every field is ThreadStatic and every property reads or writes it
 * directly, so the code that fills the values and the code that reads them must run on the same
 * thread. A thread keeps its values until it overwrites them. Grupo and Empresa here are separate
 * from those in Empresa_Parametro and Unidade_Parametro, and setting one class does not change the
 * others.
 */
using System;

namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// Configuration of the current company: electronic-document web service, certificate, freight
    /// formula names and proxy. Each field is ThreadStatic, so every thread sees its own copy and
    /// must load the values itself.
    /// </summary>
    public static class Empresa_Configuracao
    {
        #region Atributos Privados

        /// <summary>
        /// ThreadStatic fields must not get initialisers; an initialiser would run only once, on
        /// the first thread.
        /// </summary>
        [ThreadStatic]
        private static int grupo;
        /// <summary>
        /// Each [ThreadStatic] applies only to the field directly below it; a field added without
        /// its own attribute would be shared by all threads.
        /// </summary>
        [ThreadStatic]
        private static int empresa;
        [ThreadStatic]
        private static string nome;
        [ThreadStatic]
        private static string cnpj;
        /// <summary>
        /// Production and homologation addresses are kept in separate fields; nothing here chooses
        /// between them, so the caller picks one.
        /// </summary>
        [ThreadStatic]
        private static string urlWebServiceDocumentoEletronicoProducao;
        [ThreadStatic]
        private static string urlWebServiceDocumentoEletronicoHomologacao;
        [ThreadStatic]
        private static string chaveAcessoWebServiceDocumentoEletronico;
        [ThreadStatic]
        private static string nomeODBCDocumentoEletronico;
        [ThreadStatic]
        private static string nomeBancoDocumentoEletronico;
        /// <summary>
        /// Credentials stay in memory as plain strings on the thread until they are overwritten.
        /// </summary>
        [ThreadStatic]
        private static string usuarioDocumentoEletronico;
        [ThreadStatic]
        private static string senhaDocumentoEletronico;
        [ThreadStatic]
        private static string numeroSerialCertificadoDigital;
        /// <summary>
        /// Formula names A to D are four independent strings; one that was never set reads back as
        /// null.
        /// </summary>
        [ThreadStatic]
        private static string nomeValorFreteFormulaA;
        [ThreadStatic]
        private static string nomeValorFreteFormulaB;
        [ThreadStatic]
        private static string nomeValorFreteFormulaC;
        [ThreadStatic]
        private static string nomeValorFreteFormulaD;
        /// <summary>
        /// Both switches start false on every new thread, so what they enable stays off until the
        /// thread sets them.
        /// </summary>
        [ThreadStatic]
        private static bool inutilizarDocumentoEletronicoAposRejeicao;
        [ThreadStatic]
        private static bool consultarStatusServicoDocumentoEletronico;
        [ThreadStatic]
        private static string enderecoServidorProxy;
        /// <summary>
        /// Reads 0 on a thread that has not set it.
        /// </summary>
        [ThreadStatic]
        private static int portaServidorProxy;
        [ThreadStatic]
        private static string usuarioServidorProxy;
        [ThreadStatic]
        private static string senhaServidorProxy;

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

        /// <summary>
        /// Unlike the setters in Unidade_Parametro, these setters neither trim nor reject null, so
        /// values are stored exactly as given.
        /// </summary>
        public static string Nome
        {
            get { return nome; }
            set { nome = value; }
        }

        public static string Cnpj
        {
            get { return cnpj; }
            set { cnpj = value; }
        }

        /// <summary>
        /// These fields share names with Estado_ParametroDocumentoEletronico. Here there is one
        /// company-wide pair per thread, while that class holds a pair for each state, document
        /// type and service.
        /// </summary>
        public static string UrlWebServiceDocumentoEletronicoProducao
        {
            get { return urlWebServiceDocumentoEletronicoProducao; }
            set { urlWebServiceDocumentoEletronicoProducao = value; }
        }

        public static string UrlWebServiceDocumentoEletronicoHomologacao
        {
            get { return urlWebServiceDocumentoEletronicoHomologacao; }
            set { urlWebServiceDocumentoEletronicoHomologacao = value; }
        }

        public static string ChaveAcessoWebServiceDocumentoEletronico
        {
            get { return chaveAcessoWebServiceDocumentoEletronico; }
            set { chaveAcessoWebServiceDocumentoEletronico = value; }
        }

        public static string NomeODBCDocumentoEletronico
        {
            get { return nomeODBCDocumentoEletronico; }
            set { nomeODBCDocumentoEletronico = value; }
        }

        public static string NomeBancoDocumentoEletronico
        {
            get { return nomeBancoDocumentoEletronico; }
            set { nomeBancoDocumentoEletronico = value; }
        }

        public static string UsuarioDocumentoEletronico
        {
            get { return usuarioDocumentoEletronico; }
            set { usuarioDocumentoEletronico = value; }
        }

        public static string SenhaDocumentoEletronico
        {
            get { return senhaDocumentoEletronico; }
            set { senhaDocumentoEletronico = value; }
        }

        public static string NumeroSerialCertificadoDigital
        {
            get { return numeroSerialCertificadoDigital; }
            set { numeroSerialCertificadoDigital = value; }
        }

        public static string NomeValorFreteFormulaA
        {
            get { return nomeValorFreteFormulaA; }
            set { nomeValorFreteFormulaA = value; }
        }

        public static string NomeValorFreteFormulaB
        {
            get { return nomeValorFreteFormulaB; }
            set { nomeValorFreteFormulaB = value; }
        }

        public static string NomeValorFreteFormulaC
        {
            get { return nomeValorFreteFormulaC; }
            set { nomeValorFreteFormulaC = value; }
        }

        public static string NomeValorFreteFormulaD
        {
            get { return nomeValorFreteFormulaD; }
            set { nomeValorFreteFormulaD = value; }
        }

        /// <summary>
        /// The getter and setter have no side effects, so changing this switch does not reload or
        /// reset any other field.
        /// </summary>
        public static bool InutilizarDocumentoEletronicoAposRejeicao
        {
            get { return inutilizarDocumentoEletronicoAposRejeicao; }
            set { inutilizarDocumentoEletronicoAposRejeicao = value; }
        }

        public static bool ConsultarStatusServicoDocumentoEletronico
        {
            get { return consultarStatusServicoDocumentoEletronico; }
            set { consultarStatusServicoDocumentoEletronico = value; }
        }

        public static string EnderecoServidorProxy
        {
            get { return enderecoServidorProxy; }
            set { enderecoServidorProxy = value; }
        }

        /// <summary>
        /// No range check is made, so a negative or out-of-range port is stored unchanged.
        /// </summary>
        public static int PortaServidorProxy
        {
            get { return portaServidorProxy; }
            set { portaServidorProxy = value; }
        }

        public static string UsuarioServidorProxy
        {
            get { return usuarioServidorProxy; }
            set { usuarioServidorProxy = value; }
        }

        public static string SenhaServidorProxy
        {
            get { return senhaServidorProxy; }
            set { senhaServidorProxy = value; }
        }

        #endregion Propriedades Publicas
    }
}
