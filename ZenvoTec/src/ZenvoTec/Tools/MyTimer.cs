using System.Timers;

namespace ZenvoTec.Tools
{
    /// <summary>
    /// A timer that carries the object it runs for (UserData), read back in its Elapsed handler.
    /// Used by CCollabGroup's writer timer and the auto-answer countdown.
    /// </summary>
    public class MyTimer : Timer
    {
        public MyTimer()
        {
        }

        public MyTimer(double interval) : base(interval)
        {
        }

        public object UserData { get; set; }
    }
}
