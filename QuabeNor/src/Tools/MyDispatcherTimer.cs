using System.Windows.Threading;

namespace QuabeNor.Tools
{
    /// <summary>
    /// A DispatcherTimer that carries a value for its Tick handler (e.g. the guid of the entry a
    /// one-shot timer stands for).
    /// </summary>
    public class MyDispatcherTimer : DispatcherTimer
    {
        public object UserData { get; set; }
    }
}
