/*
 * Named list of Fatura items; it adds no members beyond List<T>.
 */
using System.Collections.Generic;

namespace DrateVio.Virtual.Types
{
    public class FaturaList: List<Fatura>
    {
    }
}
