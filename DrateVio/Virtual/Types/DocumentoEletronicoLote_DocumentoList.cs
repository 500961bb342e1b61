/*
 * Named list of DocumentoEletronicoLote_Documento items; it adds no members beyond List<T>.
 */
using System.Collections.Generic;

namespace DrateVio.Virtual.Types
{
    public class DocumentoEletronicoLote_DocumentoList : List<DocumentoEletronicoLote_Documento>
    {
    }
}
