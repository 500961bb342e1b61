/*
 * Named list of DocumentoEletronicoInutilizacao items; it adds no members beyond List<T>.
 */
using System.Collections.Generic;

namespace DrateVio.Virtual.Types
{
    public class DocumentoEletronicoInutilizacaoList : List<DocumentoEletronicoInutilizacao>
    {
    }
}
