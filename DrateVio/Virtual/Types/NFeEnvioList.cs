using System.Collections.Generic;

namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// Named list type for NFeEnvio, adding nothing to List.
    /// </summary>
    public class NFeEnvioList : List<NFeEnvio>
    {
    }
}
