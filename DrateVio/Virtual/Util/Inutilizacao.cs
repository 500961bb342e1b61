/*
 * Builds and signs the XML request for the INUTILIZAR service over a range of CT-e or NF-e
 * numbers. InutilizaDocumento picks the document type, derives the environment and series, and
 * hands off to a builder for that model. The builder composes the Id string and calls a second
 * method that fills the infInut block. Serializacao then serializes and signs the result with the
 * certificate serial from Empresa_Configuracao. Issuer data such as the CNPJ, IBGE state code and
 * environment flag is read from the static Unidade_Parametro.
 */
using System;
using System.Linq;
using System.Text;
using DrateVio.Virtual.BLL;
using DrateVio.Virtual.DAL;
using DrateVio.Virtual.Types;
using DrateVio.Virtual.BLL.Common.XML;
using System.Xml.Serialization;
using DrateVio.Virtual.BLL.NFe;
using DrateVio.Virtual.BLL.NFe.XML;
using System.Xml.Schema;
using System.Xml;
using DrateVio.Virtual.BLL.CTe;
using DrateVio.Virtual.BLL.CTe.XML;
using Unidade_Parametro = DrateVio.Virtual.Types.Unidade_Parametro;
using Empresa_Configuracao = DrateVio.Virtual.Types.Empresa_Configuracao;
using Estado_ParametroDocumentoEletronico = DrateVio.Virtual.Types.Estado_ParametroDocumentoEletronico;
using Enum = DrateVio.Virtual.BLL.Enum;

namespace DrateVio.Virtual.Util
{
    public class Inutilizacao
    {
        /// <summary>
        /// Returns the signed XmlDocument for a number range of the given model; pSerie must be
        /// numeric, because it is converted to an int to look up the series.
        /// </summary>
        public XmlDocument InutilizaDocumento(String pChaveAcessoWebService, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, String pSerie, int pNumeroInicial, int pNumeroFinal, String pAno, String pJustificativa, Estado_ParametroDocumentoEletronico estadoParametroDocumentoEletronico)
        {
            Serializacao serializacao = new Serializacao();
            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            // Only a flag value of exactly 1 selects TAmb.Item1; any other value, including 0,
            // selects TAmb.Item2.
            TAmb ambiente = Unidade_Parametro.Emitirdocumentoeletronico == 1 ? TAmb.Item1 : TAmb.Item2;
            // The series' Nome, not pSerie itself, goes into the request, left-padded to three
            // characters, e.g. "1" becomes "001"; a Nome longer than three characters is kept
            // whole.
            String serie = new BLL.Serie().Select(pGrupo, pEmpresa, Convert.ToInt32(pSerie)).Nome.PadLeft(3, '0');
            switch (pTipoDocumento)
            {
                // The ordinary and OS CT-e cases build the same TInutCTe with the same cte
                // namespace and "inutCTe" root.
                case (int)DocumentosEletronicos.ConhecimentoTransporteEletronico: // CTE
                    namespaces.Add("", "http://www.portalfiscal.inf.br/cte");
                    TInutCTe tinutCTe = ConhecimentoInutilizacao(ambiente, pAno, Unidade_Parametro.CnpjEmitente, serie, pNumeroInicial, pNumeroFinal, pJustificativa, Unidade_Parametro.UFEmissor, Empresa_Configuracao.NumeroSerialCertificadoDigital, estadoParametroDocumentoEletronico.VersaoLayout);
                    return serializacao.SerializaDocumento(typeof(TInutCTe), tinutCTe, Empresa_Configuracao.NumeroSerialCertificadoDigital, "inutCTe", TipoAssinatura.URI,namespaces);
                case (int)DocumentosEletronicos.ConhecimentoTransporteEletronicoOS: // CTE especial - OS
                    namespaces.Add("", "http://www.portalfiscal.inf.br/cte");
                    TInutCTe tinutCTeOS = ConhecimentoInutilizacao(ambiente, pAno, Unidade_Parametro.CnpjEmitente, serie, pNumeroInicial, pNumeroFinal, pJustificativa, Unidade_Parametro.UFEmissor, Empresa_Configuracao.NumeroSerialCertificadoDigital, estadoParametroDocumentoEletronico.VersaoLayout);
                    return serializacao.SerializaDocumento(typeof(TInutCTe), tinutCTeOS, Empresa_Configuracao.NumeroSerialCertificadoDigital, "inutCTe", TipoAssinatura.URI,namespaces);
                case (int)DocumentosEletronicos.NotaFiscalEletronica:
                    namespaces.Add("", "http://www.portalfiscal.inf.br/nfe");
                    TInutNFe tinutNFe = NotaFiscalInutilizacao(ambiente, pAno, Unidade_Parametro.CnpjEmitente, serie, pNumeroInicial, pNumeroFinal, pJustificativa, Unidade_Parametro.UFEmissor, Empresa_Configuracao.NumeroSerialCertificadoDigital, estadoParametroDocumentoEletronico.VersaoLayout);
                    return serializacao.SerializaDocumento(typeof(TInutNFe), tinutNFe, Empresa_Configuracao.NumeroSerialCertificadoDigital, "inutNFe", TipoAssinatura.URI, namespaces);
                // Any other document type is logged through GravaMensagem and then thrown, so the
                // caller gets no XmlDocument.
                default: // Outros
                    BLL.Util.GravaMensagem("Documento não permite inutilização");
                    throw new Exception("Documento não permite inutilização");
            }
        }

        /// <summary>
        /// Composes the CT-e Id as "ID" + IBGE state code + CNPJ + "57" + series + initial and
        /// final numbers, each padded to nine digits; unlike the NF-e Id it has no year. For series
        /// "001" and numbers 15 to 20, the tail after the CNPJ reads "57001000000015000000020".
        /// </summary>
        private TInutCTe ConhecimentoInutilizacao(TAmb pAmbiente, String pAno, String pCnpj, String pSerie, int pNumeroInicial, int pNumeroFinal, String pJustificativa, String UFEmissor, String serialCertificadoDigital,String versaoLayout)
        {
            try
            {
                var stringId = new StringBuilder();
                stringId.Append("ID");
                stringId.Append(Unidade_Parametro.CodigoIBGEEstado);
                stringId.Append(pCnpj);
                stringId.Append("57");
                stringId.Append(pSerie);
                // PadLeft only widens, so a number above 999999999 keeps all its digits and makes
                // the Id longer.
                stringId.Append(pNumeroInicial.ToString().PadLeft(9, '0'));
                stringId.Append(pNumeroFinal.ToString().PadLeft(9, '0'));

                var tInutCTe = new TInutCTe
                {
                    versao = versaoLayout,
                    infInut = InformacoesCTe(stringId.ToString(), pAmbiente, pAno, pCnpj, pSerie, pNumeroInicial, pNumeroFinal, pJustificativa)
                };
                return tInutCTe;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private TInutCTeInfInut InformacoesCTe(string id, TAmb ambiente, String pAno, String cnpj, string serie, int numeroInicial, int numeroFinal, string justificativa)
        {
            try
            {
                // cUF is looked up by the name "Item" plus the state code, so code 35 gives
                // "Item35". ano is parsed as Int16, so a non-numeric year throws. serie goes
                // through int, so "001" is written as "1" while the Id keeps the padded form. CR
                // and LF characters are removed from the justification, and other whitespace is
                // kept.
                var inutilizacaoCTe = new TInutCTeInfInut
                {
                    Id = id,
                    tpAmb = ambiente,
                    xServ = "INUTILIZAR",
                    cUF = (TCodUfIBGE)Enum.Parse(typeof(TCodUfIBGE), string.Format("Item{0}", Unidade_Parametro.CodigoIBGEEstado)),
                    ano = Int16.Parse(pAno),
                    CNPJ = cnpj,
                    mod = TModCT.Item57,
                    serie = Convert.ToString(int.Parse(serie)),
                    nCTIni = Convert.ToString(numeroInicial),
                    nCTFin = Convert.ToString(numeroFinal),
                    xJust = justificativa.Replace("\n", "").Replace("\r", "")
                };
                return inutilizacaoCTe;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        
        /// <summary>
        /// Composes the NF-e Id like the CT-e one, but with the year right after the state code and
        /// "55" as the model, e.g. state 35, series "001" and numbers 1 to 5 give "ID35" + year +
        /// CNPJ + "55001000000001000000005".
        /// </summary>
        private TInutNFe NotaFiscalInutilizacao(TAmb pAmbiente, String pAno, String pCnpj, String pSerie, int pNumeroInicial, int pNumeroFinal, String pJustificativa, String UFEmissor, String serialCertificadoDigital, string versaoLayout)
        {
            try
            {
                var stringId = new StringBuilder();
                stringId.Append("ID");
                stringId.Append(Unidade_Parametro.CodigoIBGEEstado);
                stringId.Append(pAno);
                stringId.Append(pCnpj);
                stringId.Append("55");
                // The series is padded again here, which leaves a value already padded to three
                // characters by InutilizaDocumento unchanged.
                stringId.Append(pSerie.PadLeft(3, '0'));
                stringId.Append(pNumeroInicial.ToString().PadLeft(9, '0'));
                stringId.Append(pNumeroFinal.ToString().PadLeft(9, '0'));

                var tInutNFe = new TInutNFe
                {
                    versao = versaoLayout,
                    infInut = InformacoesNFe(stringId.ToString(), pAmbiente, pAno, pCnpj, pSerie, pNumeroInicial, pNumeroFinal, pJustificativa)
                };

                return tInutNFe;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private TInutNFeInfInut InformacoesNFe(string id, TAmb ambiente, String pAno, String cnpj, string serie, int numeroInicial, int numeroFinal, string justificativa)
        {
            try
            {
                // Follows the CT-e rules, except that ano stays text: it is parsed as Int16 and
                // written back, so leading zeros are dropped ("07" becomes "7"), and the model is
                // TMod.Item55.
                var inutilizacaoNFe = new TInutNFeInfInut
                {
                    Id = id,
                    tpAmb = ambiente,
                    xServ = "INUTILIZAR",
                    cUF = (TCodUfIBGE)Enum.Parse(typeof(TCodUfIBGE), string.Format("Item{0}", Unidade_Parametro.CodigoIBGEEstado)),
                    ano = Convert.ToString(Int16.Parse(pAno)),
                    CNPJ = cnpj,
                    mod = TMod.Item55,
                    serie = Convert.ToString(int.Parse(serie)),
                    nNFIni = Convert.ToString(numeroInicial),
                    nNFFin = Convert.ToString(numeroFinal),
                    xJust = justificativa.Replace("\n", "").Replace("\r", "")
                };
                return inutilizacaoNFe;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
