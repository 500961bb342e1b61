/*
 * Builds the II tax group for an NFe item. It does so only when the operation nature text starts
 * with "Item3"; otherwise it returns null. The four amounts are formatted with invariant culture
 * and "0.00", so 1234.5m becomes "1234.50", with a dot as separator whatever the machine's locale.
 */
using System;
using System.Globalization;
using DrateVio.Virtual.BLL.NFe.XML;

namespace DrateVio.Virtual.BLL.NFe.Impostos
{
    public class II
    {
        readonly string naturezaOperacao;
        readonly decimal valorBaseII;
        readonly decimal valorDespesaAduaneira;
        readonly decimal valorII;
        readonly decimal valorIOF;

        public II(string pNaturezaOperacao, decimal pValorBaseII, decimal pValorDespesaAduaneira, decimal pValorII, decimal pValorIOF )
        {
            this.naturezaOperacao = pNaturezaOperacao;
            this.valorBaseII = pValorBaseII;
            this.valorDespesaAduaneira = pValorDespesaAduaneira;
            this.valorII = pValorII;
            this.valorIOF = pValorIOF;
        }

        public TNFeInfNFeDetImpostoII RetornaII()
        {
            // A null nature is checked first, so it yields null instead of throwing.
            if (this.naturezaOperacao != null && this.naturezaOperacao.StartsWith("Item3"))
            {
                return new TNFeInfNFeDetImpostoII
                {
                    vBC = this.valorBaseII.ToString("0.00", CultureInfo.InvariantCulture),
                    vDespAdu = this.valorDespesaAduaneira.ToString("0.00", CultureInfo.InvariantCulture),
                    vII = this.valorII.ToString("0.00", CultureInfo.InvariantCulture),
                    vIOF = this.valorIOF.ToString("0.00", CultureInfo.InvariantCulture),
                };
            }
            else
            {
                // Callers receive null for any other nature and must handle the missing group.
                return null;
            }
        }
    }
}
