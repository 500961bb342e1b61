/*
 * Builds the IPI group of one NFe item from values fixed at construction. RetornaIPI copies the
 * class and code of the enquadramento and takes its Item from DetalhesIPI, which picks a variant
 * by the situation code: 00, 49, 50 and 99 give a taxed group with amounts, the other listed codes
 * give a group holding only the code, and any unlisted code gives null. Amounts become strings
 * with invariant culture, so the decimal separator is always a dot.
 */
using System.Globalization;
using DrateVio.Virtual.BLL.NFe.XML;

namespace DrateVio.Virtual.BLL.NFe.Impostos
{
  public class IPI
  {
    /// <summary>
    /// Set once by the full constructor and only read afterwards, so every call to RetornaIPI on an
    /// instance builds an equal result.
    /// </summary>
    readonly string classeEnquadramentoIPI;
    readonly string codigoEnquadramentoIPI;
    readonly string situacaoTributariaIPI;
    readonly decimal valorIPI;
    readonly decimal valorBaseIPI;
    readonly decimal percAliquotaIPI;
    readonly decimal quantidadeTotalUnidadeTributacaoIPI;
    readonly decimal valorUnidadeTributavelIPI;

    /// <summary>
    /// Leaves strings null and amounts zero; the situation code is then null, so DetalhesIPI
    /// returns null.
    /// </summary>
    public IPI()
    {
    }

    public IPI(string classeEnquadramento, string codigoEnquadramento, string situacaoTributaria, decimal valor, decimal valorBase, decimal percAliquota, decimal quantidadeTotalUnidadeTributacao, decimal valorUnidadeTributavel)
    {
      classeEnquadramentoIPI = classeEnquadramento;
      codigoEnquadramentoIPI = codigoEnquadramento;
      situacaoTributariaIPI = situacaoTributaria;
      valorIPI = valor;
      valorBaseIPI = valorBase;
      percAliquotaIPI = percAliquota;
      quantidadeTotalUnidadeTributacaoIPI = quantidadeTotalUnidadeTributacao;
      valorUnidadeTributavelIPI = valorUnidadeTributavel;
    }

    public TNFeInfNFeDetImpostoIPI RetornaIPI()
    {
      // A new object on each call; when the code matches no variant its Item is null, and the item
      // builder then leaves the whole group out.
      var ipi = new TNFeInfNFeDetImpostoIPI
      {
        clEnq = classeEnquadramentoIPI != string.Empty ? classeEnquadramentoIPI : null,
        cEnq = codigoEnquadramentoIPI != string.Empty ? codigoEnquadramentoIPI : null,
        Item = DetalhesIPI()
      };

      return ipi;
    }

    public object DetalhesIPI()
    {
      // Fourteen codes are matched; null or any other string falls to the default and yields null.
      switch (situacaoTributariaIPI)
      {
        case "00":
          return ipiCST00();
        case "49":
          return ipiCST49();
        case "50":
          return ipiCST50();
        case "99":
          return ipiCST99();
        case "01":
          return ipiCST01();
        case "02":
          return ipiCST02();
        case "03":
          return ipiCST03();
        case "04":
          return ipiCST04();
        case "05":
          return ipiCST05();
        case "51":
          return ipiCST51();
        case "52":
          return ipiCST52();
        case "53":
          return ipiCST53();
        case "54":
          return ipiCST54();
        case "55":
          return ipiCST55();
        default:
          return null;
      }
    }

    /// <summary>
    /// Taxed variant: a base above zero picks base and rate, otherwise quantity and unit value.
    /// Items and ItemsElementName use the same test, so both arrays come from the same branch.
    /// Example: base 100 and rate 10 give Items {100.00, 10.00}; base 0 with quantity 3 and unit
    /// value 1.5 gives {3.00, 1.5000}.
    /// </summary>
    TNFeInfNFeDetImpostoIPIIPITrib ipiCST00()
    {
      return new TNFeInfNFeDetImpostoIPIIPITrib
      {
        CST = TNFeInfNFeDetImpostoIPIIPITribCST.Item00,
        Items = valorBaseIPI > 0 ? ValorBaseCalculoPercentual() : QuantidadeVendidaValorAliquota(),
        ItemsElementName = valorBaseIPI > 0 ? ValorBaseCalculoPercentualEstrutura() : QuantidadeVendidaValorAliquotaEstrutura(),
        vIPI = valorIPI.ToString("0.00", CultureInfo.InvariantCulture)
      };
    }

    /// <summary>
    /// Same structure as ipiCST00; only the CST member differs, as in ipiCST50 and ipiCST99.
    /// </summary>
    TNFeInfNFeDetImpostoIPIIPITrib ipiCST49()
    {
      return new TNFeInfNFeDetImpostoIPIIPITrib
      {
        CST = TNFeInfNFeDetImpostoIPIIPITribCST.Item49,
        Items = valorBaseIPI > 0 ? ValorBaseCalculoPercentual() : QuantidadeVendidaValorAliquota(),
        ItemsElementName = valorBaseIPI > 0 ? ValorBaseCalculoPercentualEstrutura() : QuantidadeVendidaValorAliquotaEstrutura(),
        vIPI = valorIPI.ToString("0.00", CultureInfo.InvariantCulture)
      };
    }

    TNFeInfNFeDetImpostoIPIIPITrib ipiCST50()
    {
      return new TNFeInfNFeDetImpostoIPIIPITrib
      {
        CST = TNFeInfNFeDetImpostoIPIIPITribCST.Item50,
        Items = valorBaseIPI > 0 ? ValorBaseCalculoPercentual() : QuantidadeVendidaValorAliquota(),
        ItemsElementName = valorBaseIPI > 0 ? ValorBaseCalculoPercentualEstrutura() : QuantidadeVendidaValorAliquotaEstrutura(),
        vIPI = valorIPI.ToString("0.00", CultureInfo.InvariantCulture)
      };
    }

    TNFeInfNFeDetImpostoIPIIPITrib ipiCST99()
    {
      return new TNFeInfNFeDetImpostoIPIIPITrib
      {
        CST = TNFeInfNFeDetImpostoIPIIPITribCST.Item99,
        Items = valorBaseIPI > 0 ? ValorBaseCalculoPercentual() : QuantidadeVendidaValorAliquota(),
        ItemsElementName = valorBaseIPI > 0 ? ValorBaseCalculoPercentualEstrutura() : QuantidadeVendidaValorAliquotaEstrutura(),
        vIPI = valorIPI.ToString("0.00", CultureInfo.InvariantCulture)
      };
    }

    /// <summary>
    /// Non-taxed variant: only the CST is written, with no amounts; codes 02 to 55 below follow the
    /// same form.
    /// </summary>
    TNFeInfNFeDetImpostoIPIIPINT ipiCST01()
    {
      return new TNFeInfNFeDetImpostoIPIIPINT
      {
        CST = TNFeInfNFeDetImpostoIPIIPINTCST.Item01
      };
    }

    TNFeInfNFeDetImpostoIPIIPINT ipiCST02()
    {
      return new TNFeInfNFeDetImpostoIPIIPINT
      {
        CST = TNFeInfNFeDetImpostoIPIIPINTCST.Item02
      };
    }

    TNFeInfNFeDetImpostoIPIIPINT ipiCST03()
    {
      return new TNFeInfNFeDetImpostoIPIIPINT
      {
        CST = TNFeInfNFeDetImpostoIPIIPINTCST.Item03
      };
    }

    TNFeInfNFeDetImpostoIPIIPINT ipiCST04()
    {
      return new TNFeInfNFeDetImpostoIPIIPINT
      {
        CST = TNFeInfNFeDetImpostoIPIIPINTCST.Item04
      };
    }

    TNFeInfNFeDetImpostoIPIIPINT ipiCST05()
    {
      return new TNFeInfNFeDetImpostoIPIIPINT
      {
        CST = TNFeInfNFeDetImpostoIPIIPINTCST.Item05
      };
    }

    TNFeInfNFeDetImpostoIPIIPINT ipiCST51()
    {
      return new TNFeInfNFeDetImpostoIPIIPINT
      {
        CST = TNFeInfNFeDetImpostoIPIIPINTCST.Item51
      };
    }

    TNFeInfNFeDetImpostoIPIIPINT ipiCST52()
    {
      return new TNFeInfNFeDetImpostoIPIIPINT
      {
        CST = TNFeInfNFeDetImpostoIPIIPINTCST.Item52
      };
    }

    TNFeInfNFeDetImpostoIPIIPINT ipiCST53()
    {
      return new TNFeInfNFeDetImpostoIPIIPINT
      {
        CST = TNFeInfNFeDetImpostoIPIIPINTCST.Item53
      };
    }

    TNFeInfNFeDetImpostoIPIIPINT ipiCST54()
    {
      return new TNFeInfNFeDetImpostoIPIIPINT
      {
        CST = TNFeInfNFeDetImpostoIPIIPINTCST.Item54
      };
    }

    TNFeInfNFeDetImpostoIPIIPINT ipiCST55()
    {
      return new TNFeInfNFeDetImpostoIPIIPINT
      {
        CST = TNFeInfNFeDetImpostoIPIIPINTCST.Item55
      };
    }

    /// <summary>
    /// Base and rate, two decimals each and no thousands separator: 1234.5 gives 1234.50.
    /// </summary>
    string[] ValorBaseCalculoPercentual()
    {
      return new[]
      {
		    this.valorBaseIPI.ToString("0.00", CultureInfo.InvariantCulture),
		    this.percAliquotaIPI.ToString("0.00", CultureInfo.InvariantCulture)
	    };
    }

    static ItemsChoiceType[] ValorBaseCalculoPercentualEstrutura()
    {
      return new ItemsChoiceType[2]
      {
        ItemsChoiceType.vBC,
        default(ItemsChoiceType)
      };
    }

    /// <summary>
    /// Quantity with two decimals and unit value with four, in the same order in which qUnid and
    /// vUnid name them.
    /// </summary>
    string[] QuantidadeVendidaValorAliquota()
    {
      return new[]
      {
		    this.quantidadeTotalUnidadeTributacaoIPI.ToString("0.00", CultureInfo.InvariantCulture),
		    this.valorUnidadeTributavelIPI.ToString("0.0000", CultureInfo.InvariantCulture)
	    };
    }

    static ItemsChoiceType[] QuantidadeVendidaValorAliquotaEstrutura()
    {
      return new[]
      {        
		ItemsChoiceType.qUnid,
        ItemsChoiceType.vUnid
      };
    }
  }
}
