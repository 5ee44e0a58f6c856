/*
 * Holds an object together with a timer and a date of caller-chosen types. Each value is set at
 * construction and can be reassigned through its property.
 */
namespace Telvirex.TWS.Server.TWS_EventServer.Helpers
{
    public class TItem<T1, T2, T3>
    {
        private T1 _obj;
        private T2 _timer;
        private T3 _date;

        public TItem(T1 t1, T2 t2, T3 t3)
        {
            Obj = t1;
            Timer = t2;
            Date = t3;
        }

        public T1 Obj { get => _obj; set => _obj = value; }
        public T2 Timer { get => _timer; set => _timer = value; }
        public T3 Date { get => _date; set => _date = value; }
    }
}
