/*
 * Named list of CTeEnvio items; it adds no members beyond List<T>.
 */
using System.Collections.Generic;

namespace DrateVio.Virtual.Types
{
    public class CTeEnvioList : List<CTeEnvio>
    {
    }
}
