/*
 * Named list of XmlDocumentoEletronicoLote_Documento items; it adds no members beyond List<T>.
 */
using System.Collections.Generic;

namespace DrateVio.Virtual.Types
{
    public class XmlDocumentoEletronicoLote_DocumentoList : List<XmlDocumentoEletronicoLote_Documento>
    {
    }
}
