/*
 * Named list of Conhecimento_NotaFiscal items; it adds no members beyond List<T>.
 */
using System.Collections.Generic;

namespace DrateVio.Virtual.Types
{
    public class Conhecimento_NotaFiscalList : List<Conhecimento_NotaFiscal>
    {
    }
}
