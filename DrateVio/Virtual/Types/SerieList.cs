/*
 * Named list of Serie items; it adds no members beyond List<T>.
 */
using System.Collections.Generic;

namespace DrateVio.Virtual.Types
{
    public class SerieList: List<Serie>
    {
    }
}
