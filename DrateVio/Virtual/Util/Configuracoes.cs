/*
 * Holds process-wide settings for electronic document emission in static fields, shared by every
 * caller. GetParametros runs the BLL Select calls for the company and the unit, then two
 * environment checks. The checks throw when production emission is attempted inside the DrateVio
 * environment, or when forced homologation is set outside it. TestaEnvioDocumento validates an
 * access key and records the certificate serial number as a side effect.
 */
using System;
using DrateVio.Virtual.Types;
using DrateVio.Virtual.BLL.Common.XML;
using System.Configuration;
using Microsoft.Win32;
using System.Net.NetworkInformation;
using System.Data;

namespace DrateVio.Virtual.Util
{
    public static class Configuracoes
    {
        #region Atributos

        /// <summary>
        /// Set by VerificaChaveAcesso as well as through the SerialCertificadoDigital property.
        /// </summary>
        private static string serialCertificadoDigital;
        private static TAmb ambienteEmissao;
        private static string webSiteConsulta;
        private static string webSiteConsultaCTe;
        private static string webSiteConsultaXML;

        private static string webServiceScanProdNfeConsulta2;
        private static string webServiceScanHomNfeConsulta2;

        private static string webServiceDPECProdNfeConsulta2;
        private static string webServiceDPECHomNfeConsulta2;

        private static string emailRetorno;
        private static string emailCopia;
        #endregion

        #region Propriedades

        public static bool ExcluirXmlEnvio
        {
            get;
            set;
        }

        public static bool ExcluirXmlRetornoEnvio
        {
            get;
            set;
        }

        public static string UrlEDIWS
        {
            get;
            set;
        }

        public static bool ValidarDigValExportacaoXML
        {
            get;
            set;
        }

        public static string WebSiteConsulta
        {
            get { return webSiteConsulta; }
            set { webSiteConsulta = value; }
        }

        public static string WebSiteConsultaCTe
        {
            get { return webSiteConsultaCTe; }
            set { webSiteConsultaCTe = value; }
        }

        public static string WebSiteConsultaXML
        {
            get { return webSiteConsultaXML; }
            set { webSiteConsultaXML = value; }
        }

        public static string WebServiceScanProdNfeConsulta2
        {
            get { return webServiceScanProdNfeConsulta2; }
            set { webServiceScanProdNfeConsulta2 = value; }
        }

        public static string WebServiceScanHomNfeConsulta2
        {
            get { return webServiceScanHomNfeConsulta2; }
            set { webServiceScanHomNfeConsulta2 = value; }
        }

        public static string WebServiceDPECProdNfeConsulta2
        {
            get { return webServiceDPECProdNfeConsulta2; }
            set { webServiceDPECProdNfeConsulta2 = value; }
        }

        public static string WebServiceDPECHomNfeConsulta2
        {
            get { return webServiceDPECHomNfeConsulta2; }
            set { webServiceDPECHomNfeConsulta2 = value; }
        }

        public static string EmailRetorno
        {
            get { return emailRetorno; }
            set { emailRetorno = value; }
        }

        public static string EmailCopia
        {
            get { return emailCopia; }
            set { emailCopia = value; }
        }

        public static string SerialCertificadoDigital
        {
            get { return serialCertificadoDigital; }
            set { serialCertificadoDigital = value; }
        }

        public static TAmb AmbienteEmissao
        {
            get { return ambienteEmissao; }
            set { ambienteEmissao = value; }
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Never returns false. A matching key stores the configured certificate serial and returns
        /// true, and any other key throws. The comparison with == is ordinal and case-sensitive.
        /// </summary>
        static bool VerificaChaveAcesso(int pGrupo, int pEmpresa, string pChaveAcesso)
        {
            if (Virtual.Types.Empresa_Configuracao.ChaveAcessoWebServiceDocumentoEletronico == pChaveAcesso)
            {
                serialCertificadoDigital = Virtual.Types.Empresa_Configuracao.NumeroSerialCertificadoDigital;
                return true;
            }
            else
            throw new Exception("Chave de acesso inválida");
        }

        public static void GetParametros(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pTipoDocumento)
        {
            try
            {
                Virtual.BLL.Empresa_Configuracao.Select(pGrupo, pEmpresa);
                Virtual.BLL.Empresa_Parametro.Select(pGrupo, pEmpresa, pTipoDocumento);
                Virtual.BLL.Unidade_Parametro.Select(pGrupo, pEmpresa, pFilial, pUnidade, pTipoDocumento);
                // The checks run after the Select calls. Either one throws to reject the current
                // configuration.
                BloquearEmissaoProducaoDrateVio();
                BloquearAmbienteHomologacaoForacaoNoCliente();

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static bool TestaEnvioDocumento(
            int pGrupo,
            int pEmpresa,
            string pChaveAcessoWebService)
        {

            try
            {
                // A wrong key throws from VerificaChaveAcesso instead of returning false. False
                // comes only when Emitirdocumentoeletronico is 4, and that value is read only
                // after the key matched.
                if ((VerificaChaveAcesso(pGrupo, pEmpresa, pChaveAcessoWebService)) &&
                     (Virtual.Types.Unidade_Parametro.Emitirdocumentoeletronico != 4))
                    return true;
                else
                    return false;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Unlike Ambiente.RunInDrateVio, the registry value RunInDrateVio under HKLM can also
        /// force a true result. A missing key or value counts as false.
        /// </summary>
        static bool RunInDrateVio()
        {
            bool retorno = Environment.UserDomainName.Equals("DRATEVIO", StringComparison.InvariantCultureIgnoreCase);
            Microsoft.Win32.RegistryKey objRegistry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\DrateVio\DrateVioVirtual");
            // Convert.ToBoolean accepts a "True" or "False" string or a number, where non-zero
            // means true. Any other text throws FormatException.
            bool forcar = ((objRegistry != null) && (Convert.ToBoolean(objRegistry.GetValue("RunInDrateVio"))));
            return (retorno || forcar);
        }

        static void BloquearEmissaoProducaoDrateVio()
        {
            if (RunInDrateVio())
            {
                // The exception text ties value 1 to production. Every other value passes.
                if (Virtual.Types.Unidade_Parametro.Emitirdocumentoeletronico == 1)
                {
                    throw new Exception("Não é permitida a utilização do Web Service em ambiente de Produção");
                }
            }
        }

        static void BloquearAmbienteHomologacaoForacaoNoCliente()
        {
            if (!RunInDrateVio())
            {
                // A missing setting converts to false, so only an explicit true is rejected. Text
                // other than true or false throws FormatException.
                if (Convert.ToBoolean(ConfigurationManager.AppSettings["ForcarAmbienteHomologacao"]))
                {
                    throw new Exception("A utilização do ambiente de homologação forçado só é permitida na DrateVio. Altere o valor do parametro \"ForcarAmbienteHomologacao\" do Web.Config para \"false\" ");
                }
            }
        }

        #endregion

    }
}
