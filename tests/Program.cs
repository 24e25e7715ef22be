using System.Threading;
using Xunit.Runner.InProc.SystemConsole;

namespace SYVELIN.Tests
{
    // The xunit console runner, as xunit's generated entry point starts it (its --server path for
    // the testing platform is not used here), then a short wait before returning: the runner leaves
    // a thread-pool check of leftover threads starting behind it, and Mono can abort while shutting
    // down if that check is still starting its timer.
    static class Program
    {
        static int Main(string[] args)
        {
            int result = ConsoleRunner.Run(args).GetAwaiter().GetResult();
            Thread.Sleep(500);
            return result;
        }
    }
}
