/*
 * Reports whether two technical-note rule sets are active, using one fixed environment value and
 * today's date; both methods apply the same test.
 */
using System;

namespace DrateVio.Virtual.BLL.CTe
{
  public static class NotaTecnicaCTE
  {
    private static readonly int ambienteEmissao = 1; //1 = Homologação 2= Produção
    /// <summary>
    /// Implementa NT 2013.004
    /// </summary>   
    public static bool ImplementarNT2013004()
    {
      // With the field fixed at 1, only the local date decides the result.
      return ambienteEmissao == 2 || (ambienteEmissao == 1 && DateTime.Now.Date >= DateTime.ParseExact("2013-05-20", "yyyy-MM-dd", null));
    }

    /// <summary>
    /// NT 2013-005
    /// </summary>    
    public static bool ImplementarNT2013005()
    {
      return ambienteEmissao == 2 || (ambienteEmissao == 1 && DateTime.Now.Date >= DateTime.ParseExact("2013-05-20", "yyyy-MM-dd", null));
    }
  }
}
