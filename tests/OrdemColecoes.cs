using System.Collections.Generic;
using System.Linq;
using Xunit;
using Xunit.Abstractions;

[assembly: TestCollectionOrderer("DrateVio.Virtual.Tests.OrdemColecoes", "DrateVio.Virtual.Tests")]

namespace DrateVio.Virtual.Tests
{
    /// <summary>
    /// Runs the collection that builds the ExportXML proxy last: under the Mono test host, reading
    /// its Settings makes ConfigurationManager lose this assembly's config (the web host is not
    /// affected), and the in-process tests read the config when they build the service.
    /// </summary>
    public class OrdemColecoes : ITestCollectionOrderer
    {
        public const string ProxyExportXML = "Proxy ExportXML";

        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> colecoes)
        {
            return colecoes.OrderBy(c => c.DisplayName == ProxyExportXML ? 1 : 0).ThenBy(c => c.DisplayName);
        }
    }
}
