using System;
using System.Windows.Threading;

namespace QuabeNor.Tools
{
    /// <summary>
    /// Runs an action once on the UI dispatcher after calls to Exec have stopped for a short
    /// time, so a burst of calls (e.g. size changes) gives one run.
    /// </summary>
    public class MyDispatcherWaiter
    {
        private readonly Action _action;
        private readonly DispatcherTimer _timer;

        public MyDispatcherWaiter(Action action, int delayMilliseconds = 100)
        {
            _action = action;
            _timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(delayMilliseconds) };
            _timer.Tick += timer_Tick;
        }

        /// <summary>Asks for a run: restarts the wait.</summary>
        public void Exec()
        {
            _timer.Stop();
            _timer.Start();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            _timer.Stop();
            _action?.Invoke();
        }
    }
}
