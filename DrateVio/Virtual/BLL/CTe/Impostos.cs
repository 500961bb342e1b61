/*
 * Turns tax values the caller has already computed into the ICMS part of the tax XML structure.
 * The constructor stores the values. RetornoImpostos then picks one ICMS group object from the
 * situation code and two flags, and MontaEstrutura wraps that group in either a normal or a
 * complementary tax element. The chosen group is held in the retorno field, and Imposto reads it
 * from there, so Imposto only sees a group after RetornoImpostos has set it. No tax is calculated
 * here: each decimal is only formatted with two decimals and a dot separator, and each catch block
 * rethrows a new exception of its kind with the original message.
 */
using System;
using System.Globalization;
using DrateVio.Virtual.BLL.CTe.XML;

namespace DrateVio.Virtual.BLL.CTe
{
    public class Impostos
    {
        /// <summary>
        /// Starts at 1. Only the overload that takes pAmbienteEmissao changes it: "Item1" gives 1,
        /// and any other text, null included, gives 2.
        /// </summary>
        private readonly int ambienteEmissao = 1;
        /// <summary>
        /// Only the value 7 is tested. In RetornoImpostos it replaces whatever group the situation
        /// code picked with the CST81 group.
        /// </summary>
        private readonly int tipoICMS;
        /// <summary>
        /// Only the text "1" is tested. It beats every other choice and makes the result the group
        /// built by ImpICMSSN.
        /// </summary>
        private readonly string indSN;

        private readonly TipoImposto tipoImposto;
        /// <summary>
        /// CST20 writes 100 minus this value into pRedBC, and CST90 and CST81 do the same when it
        /// is not exactly 100.
        /// </summary>
        private readonly decimal percBaseCalculoICMS;
        private readonly decimal valorBaseCalculoICMS;
        private readonly decimal percAliquotaICMS;
        private readonly decimal valorICMS;
        private readonly decimal valorICMSIsento;
        private readonly decimal ICMSDiferido;
        private readonly decimal valorBaseCalculoICMSSubstituicaoTributaria;
        private readonly decimal percAliquotaICMSSubstituicaotributaria;
        private readonly decimal valorICMSSubstituicaoTributaria;
        private readonly decimal valorICMSOutros;
        private readonly decimal vCred;
        private readonly string observacaoICMS = string.Empty;
        private readonly string situacaoTributariaICMS = string.Empty;
        /// <summary>
        /// Goes into vTotTrib in both structures, and in the normal structure it also fills
        /// infAdFisco.
        /// </summary>
        private readonly decimal totImpostos;

        // campo acrescentado para retorno do metodo, pois o tipo de classe 
        // pode variar de acordo com o cst
        private object retorno;

        /// <summary>
        /// Chains to the main constructor first, so every other field is stored before
        /// ambienteEmissao is chosen.
        /// </summary>
        public Impostos(string pAmbienteEmissao, TipoImposto pTipoImposto, decimal pPercBaseCalculoICMS,
            decimal pValorBaseCalculoICMS, decimal pPercAliquotaICMS, decimal pValorICMS,
            decimal pValorICMSIsento, decimal pICMSDiferido, decimal pValorBaseCalculoICMSSubstituicaoTributaria,
            decimal pPercAliquotaICMSSubstituicaotributaria, decimal pValorICMSSubstituicaoTributaria,
            decimal pValorICMSOutros, decimal pVCred, string pObservacaoICMS, int pTipoICMS,
            string pSituacaoTributariaICMS, decimal ptotImpostos, string pindSN) : this(pTipoImposto,
                pPercBaseCalculoICMS,
                pValorBaseCalculoICMS, pPercAliquotaICMS, pValorICMS, pValorICMSIsento, pICMSDiferido,
                pValorBaseCalculoICMSSubstituicaoTributaria, pPercAliquotaICMSSubstituicaotributaria,
                pValorICMSSubstituicaoTributaria, pValorICMSOutros, pVCred, pObservacaoICMS,
                pTipoICMS, pSituacaoTributariaICMS, ptotImpostos, pindSN)
        {
            if(pAmbienteEmissao == "Item1")
                ambienteEmissao = 1;
            else
                ambienteEmissao = 2;
        }

        /// <summary>
        /// Stores the values as given, with no check on range or sign. Only the observation text is
        /// altered.
        /// </summary>
        public Impostos(TipoImposto pTipoImposto, decimal pPercBaseCalculoICMS, decimal pValorBaseCalculoICMS,
            decimal pPercAliquotaICMS, decimal pValorICMS, decimal pValorICMSIsento, decimal pICMSDiferido,
            decimal pValorBaseCalculoICMSSubstituicaoTributaria, decimal pPercAliquotaICMSSubstituicaotributaria,
            decimal pValorICMSSubstituicaoTributaria, decimal pValorICMSOutros, decimal pVCred, string pObservacaoICMS, int pTipoICMS,
            string pSituacaoTributariaICMS, decimal ptotImpostos, string pindSN)
        {
            tipoImposto = pTipoImposto;
            percBaseCalculoICMS = pPercBaseCalculoICMS;
            valorBaseCalculoICMS = pValorBaseCalculoICMS;
            percAliquotaICMS = pPercAliquotaICMS;
            valorICMS = pValorICMS;
            valorICMSIsento = pValorICMSIsento;
            ICMSDiferido = pICMSDiferido;
            valorBaseCalculoICMSSubstituicaoTributaria = pValorBaseCalculoICMSSubstituicaoTributaria;
            percAliquotaICMSSubstituicaotributaria = pPercAliquotaICMSSubstituicaotributaria;
            valorICMSSubstituicaoTributaria = pValorICMSSubstituicaoTributaria;
            valorICMSOutros = pValorICMSOutros;
            vCred = pVCred;

            // Carriage returns become spaces before Unicode normalization (form C by default), so
            // "a\r\nb" is stored as "a \nb" and line feeds are kept. Null or empty input is stored
            // unchanged, so the field can end up null despite its initializer.
            if (!string.IsNullOrEmpty(pObservacaoICMS))
            {
                pObservacaoICMS = pObservacaoICMS.Replace('\r', ' ');
                observacaoICMS = pObservacaoICMS.Normalize();
            }
            else
                observacaoICMS = pObservacaoICMS;
            tipoICMS = pTipoICMS;
            situacaoTributariaICMS = pSituacaoTributariaICMS;
            totImpostos = ptotImpostos;
            indSN = pindSN;
        }

        /// <summary>
        /// The checks are separate ifs, not an else chain, so a later match overrides an earlier
        /// one. For example, code "20" with tipoICMS 7 and indSN "0" returns the CST81 group. A
        /// code outside 00, 20, 40, 41, 51, 60 and 90, with neither flag set, leaves retorno null.
        /// </summary>
        public object RetornoImpostos()
        {
            try
            {
                if (situacaoTributariaICMS == "00")
                {
                    retorno = CST00();
                }
                if (situacaoTributariaICMS == "20")
                {
                    retorno = CST20();
                }
                if (situacaoTributariaICMS == "40")
                {
                    retorno = CST40();
                }
                if (situacaoTributariaICMS == "41")
                {
                    retorno = CST41();
                }
                if (situacaoTributariaICMS == "51")
                {
                    retorno = CST51();
                }
                if (situacaoTributariaICMS == "60")
                {
                    retorno = CST60();
                }
                if (situacaoTributariaICMS == "90")
                {
                    retorno = CST90();
                }

                // Runs after the code checks so that the other-state group replaces what they
                // picked. CST81 is reached only through this flag, never through a code "81".
                if (tipoICMS == 7)
                {
                    retorno = CST81();
                }

                // Checked last, so indSN "1" overrides both the situation code and tipoICMS 7.
                if (indSN == "1")
                {
                    retorno = ImpICMSSN();
                }

                // retorno must already be set above, because Imposto reads it from the field and
                // does not take it as an argument.
                return MontaEstrutura(tipoImposto);
            }
            catch (InvalidCastException ex)
            {
                throw new InvalidCastException(ex.Message);
            }
            catch (Exception ex)
            {
                // Any exception other than InvalidCastException reaches the caller as a plain
                // Exception with the same message, so callers cannot catch a narrower type here.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Normal and Complementar are the only kinds handled. Any other value throws "Imposto não
        /// implementado", which the catch below rethrows as a new Exception with that text.
        /// </summary>
        private object MontaEstrutura(TipoImposto tipoImposto)
        {
            try
            {
                switch (tipoImposto)
                {
                    case TipoImposto.Normal:
                        return MontaEstruturaImpostoNormal();
                    case TipoImposto.Complementar:
                        return MontaEstruturaImpostoComplementar();
                    default:
                        throw new Exception("Imposto não implementado");
                }
            }
            catch (InvalidCastException ex)
            {
                throw new InvalidCastException(ex.Message);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// The chosen group goes into ICMS. infAdFisco receives the tax total, not observacaoICMS.
        /// </summary>
        private object MontaEstruturaImpostoNormal()
        {
            try
            {
                TCTeInfCteImp strImposto = new TCTeInfCteImp();
                strImposto.ICMS = Imposto();
                // Invariant culture keeps a dot separator whatever the thread culture, so 1234.5m
                // becomes "1234.50", never "1234,50".
                strImposto.infAdFisco = totImpostos.ToString("0.00", CultureInfo.InvariantCulture);
                //NotaTecnica_2013.004 - Inicio
                if (NotaTecnicaCTE.ImplementarNT2013004())
                    strImposto.vTotTrib = totImpostos.ToString("0.00", CultureInfo.InvariantCulture);
                //NotaTecnica_2013.004 - Fim
                return strImposto;
            }
            catch (InvalidCastException ex)
            {
                throw new InvalidCastException(ex.Message);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Unlike the normal structure, infAdFisco here takes the cleaned observation text, which
        /// may be null or empty.
        /// </summary>
        private object MontaEstruturaImpostoComplementar()
        {
            try
            {
                TCTeInfCteInfCteCompImpComp strImposto = new TCTeInfCteInfCteCompImpComp();
                strImposto.ICMSComp = Imposto();
                strImposto.infAdFisco = observacaoICMS;
                //Nota Tecnica_2013.004 - Inicio
                if (NotaTecnicaCTE.ImplementarNT2013004())
                    strImposto.vTotTrib = totImpostos.ToString("0.00", CultureInfo.InvariantCulture);
                //Nota Tecnica_2013.004 - Fim
                return strImposto;
            }
            catch (InvalidCastException ex)
            {
                throw new InvalidCastException(ex.Message);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Wraps retorno as the Item of a TImp. A null retorno gives a TImp whose Item is null.
        /// </summary>
        private TImp Imposto()
        {
            try
            {
                return new TImp { Item = retorno };
            }
            catch (InvalidCastException ex)
            {
                throw new InvalidCastException(ex.Message);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Copies base, rate and tax value as two-decimal text, with no check that vICMS equals vBC
        /// times pICMS.
        /// </summary>
        private TImpICMS00 CST00()
        {
            try
            {
                return new TImpICMS00
                       {
                           CST = TImpICMS00CST.Item00,
                           vBC = valorBaseCalculoICMS.ToString("0.00", CultureInfo.InvariantCulture),
                           pICMS = percAliquotaICMS.ToString("0.00", CultureInfo.InvariantCulture),
                           vICMS = valorICMS.ToString("0.00", CultureInfo.InvariantCulture)
                       };
            }
            catch (InvalidCastException ex)
            {
                throw new InvalidCastException(ex.Message);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Unlike CST90 and CST81, this group always writes pRedBC: percBaseCalculoICMS 80 gives
        /// "20.00", and 100 gives "0.00".
        /// </summary>
        private TImpICMS20 CST20()
        {
            try
            {
                return new TImpICMS20
                       {
                           CST = TImpICMS20CST.Item20,
                           pRedBC = (100 - percBaseCalculoICMS).ToString("0.00", CultureInfo.InvariantCulture),
                           vBC = valorBaseCalculoICMS.ToString("0.00", CultureInfo.InvariantCulture),
                           pICMS = percAliquotaICMS.ToString("0.00", CultureInfo.InvariantCulture),
                           vICMS = valorICMS.ToString("0.00", CultureInfo.InvariantCulture)
                       };
            }
            catch (InvalidCastException ex)
            {
                throw new InvalidCastException(ex.Message);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// CST40, CST41 and CST51 all build TImpICMS45 and set only its CST, so these codes send no
        /// amounts.
        /// </summary>
        private TImpICMS45 CST40()
        {
            //CST 40 - Isenta
            //CST 41 - Nao tributada
            return new TImpICMS45 { CST = TImpICMS45CST.Item40 };
        }

        private TImpICMS45 CST41()
        {
            return new TImpICMS45 { CST = TImpICMS45CST.Item41 };
        }

        private TImpICMS45 CST51()
        {
            return new TImpICMS45 { CST = TImpICMS45CST.Item51 };
        }

        /// <summary>
        /// Fills only the substituição tributária values and vCred. valorICMS and the normal base
        /// are not used for code 60.
        /// </summary>
        private TImpICMS60 CST60()
        {
            try
            {
                return new TImpICMS60
                       {
                           CST = TImpICMS60CST.Item60,
                           vBCSTRet =
                               valorBaseCalculoICMSSubstituicaoTributaria.ToString("0.00", CultureInfo.InvariantCulture),
                           pICMSSTRet =
                               percAliquotaICMSSubstituicaotributaria.ToString("0.00", CultureInfo.InvariantCulture),
                           vICMSSTRet = valorICMSSubstituicaoTributaria.ToString("0.00", CultureInfo.InvariantCulture),
                           vCred = vCred.ToString("0.00", CultureInfo.InvariantCulture)
                       };
            }
            catch (InvalidCastException ex)
            {
                throw new InvalidCastException(ex.Message);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// percBaseCalculoICMS of exactly 100 leaves pRedBC null, and 70 gives "30.00". Decimal
        /// equality ignores scale, so 100.00m also counts as 100.
        /// </summary>
        private TImpICMS90 CST90()
        {
            try
            {
                TImpICMS90 strCST90 = new TImpICMS90();
                strCST90.CST = TImpICMS90CST.Item90;
                //4. OBE05 – PORCENTAGEM DO ICMS
                strCST90.pRedBC = percBaseCalculoICMS == Convert.ToDecimal(100) ? null : (100 - percBaseCalculoICMS).ToString("0.00", CultureInfo.InvariantCulture);
                strCST90.vBC = valorBaseCalculoICMS.ToString("0.00", CultureInfo.InvariantCulture);
                strCST90.pICMS = percAliquotaICMS.ToString("0.00", CultureInfo.InvariantCulture);
                strCST90.vICMS = valorICMS.ToString("0.00", CultureInfo.InvariantCulture);
                return strCST90;
            }
            catch (InvalidCastException ex)
            {
                throw new InvalidCastException(ex.Message);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Chosen only through tipoICMS 7. It writes the same four values as CST90 into the OutraUF
        /// fields, with CST Item90 and the same null pRedBC rule at 100.
        /// </summary>
        private TImpICMSOutraUF CST81()
        {
            try
            {
                return new TImpICMSOutraUF
                       {
                           CST = TImpICMSOutraUFCST.Item90,
                           pRedBCOutraUF = percBaseCalculoICMS == Convert.ToDecimal(100) ? null : (100 - percBaseCalculoICMS).ToString("0.00", CultureInfo.InvariantCulture), 
                           vBCOutraUF = valorBaseCalculoICMS.ToString("0.00", CultureInfo.InvariantCulture),
                           pICMSOutraUF = percAliquotaICMS.ToString("0.00", CultureInfo.InvariantCulture),
                           vICMSOutraUF = valorICMS.ToString("0.00", CultureInfo.InvariantCulture)
                       };
            }
            catch (InvalidCastException ex)
            {
                throw new InvalidCastException(ex.Message);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Sets only indSN to Item1, so this group carries no amounts.
        /// </summary>
        private TImpICMSSN ImpICMSSN()
        {
            try
            {
                return new TImpICMSSN
                       {
                           indSN = TImpICMSSNIndSN.Item1
                       };
            }
            catch (InvalidCastException ex)
            {
                throw new InvalidCastException(ex.Message);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
    }
}
