using System;
using System.Threading;
using Xunit;

// Test classes run one at a time: Mono has crashed the test host inside a test's first call to a
// generic Assert.Equal while another test class was compiling its own first calls.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Torvavan.Tests
{
    internal static class TestSupport
    {
        /// <summary>
        /// Under Mono a client built from App.config finds its contract by scanning the loaded
        /// assemblies; the first scan fails once on Torvavan.Common's WPF types, after which clients
        /// build. Each class that builds clients first builds a throwaway one here, one at a time.
        /// </summary>
        internal static void BuildFirstClient()
        {
            lock (typeof(TestSupport))
            {
                try { new Torvavan.Service.HistoryDataServiceRef.HistoryServiceClient().Abort(); } catch (Exception) { }
            }
        }

        /// <summary>A data center whose caches are ready and that the quote feed does not reach.</summary>
        internal static Torvavan.Service.DataCenter NewDataCenter()
        {
            var dc = new Torvavan.Service.DataCenter(new Torvavan.Service.InstantQuotesService());
            dc.Init();
            return dc;
        }

        internal static bool WaitFor(Func<bool> done, int seconds = 20)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                if (DateTime.Now > end) { return false; }
                Thread.Sleep(100);
            }
            return true;
        }
    }
}
