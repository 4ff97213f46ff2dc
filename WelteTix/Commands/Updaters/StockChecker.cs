/*
 * Runs one availability check on its own low-priority background thread, handing the
 * StockCheckerThread work item to the static Check entry point.
 */
using System.Threading;
using WelteTix.Menu;

namespace WelteTix.Commands.Updaters
{
    class StockChecker
    {
        private Thread _checkerThread = new Thread(Check);

        public StockChecker()
        {
            _checkerThread.IsBackground = true;
            _checkerThread.Priority = ThreadPriority.BelowNormal;
        }

        public void Run(string infopaneid, string value, HyperwordMenuItem menuItem)
        {
            var task = new StockCheckerThread(infopaneid, value, menuItem);
            // A Thread can be started only once, so each instance supports a single Run call; a
            // second call throws ThreadStateException.
            _checkerThread.Start(task);
        }

        static void Check(object data)
        {
            StockCheckerThread thread = data as StockCheckerThread;
            thread.Run();
        }
    }
}
