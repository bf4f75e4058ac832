// Stands in for WPF's System.Windows.Application under Mono, for the tests: there is an
// application only once one is created (as in WPF, Current is null in a test run), and it runs
// no message loop.
using System.Windows.Threading;

namespace System.Windows
{
    public class Application : DispatcherObject
    {
        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }
    }
}
