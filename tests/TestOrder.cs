using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using Xunit.Abstractions;

[assembly: TestCollectionOrderer("EldaNix.Tests.LinkTestsLast", "EldaNix.Tests")]

namespace EldaNix.Tests
{
    /// <summary>
    /// Classes run in name order, the web clients' first and those that sign in through the PBX link last: a link without
    /// a main window runs a window message loop on its own thread, and under Mono other windows can hang while it runs.
    /// </summary>
    public class LinkTestsLast : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
        {
            return testCollections.OrderBy(Rank).ThenBy(c => c.DisplayName, StringComparer.Ordinal);
        }

        // Web clients first: after the window tests their requests were seen not to complete.
        private static int Rank(ITestCollection c)
        {
            if (new[] { "ICSOTTests", "IcsOtThroughOxeTests", "ExtensionsTests" }.Any(c.DisplayName.EndsWith)) return 0;
            return c.DisplayName.Contains("LormevanOXEJobsTests") || c.DisplayName.Contains("LormevanOXELinkTests") ? 2 : 1;
        }
    }
}
