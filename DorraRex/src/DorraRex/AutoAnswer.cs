/*
 * Holds a queue name, set once by the constructor.
 */
namespace DorraRex
{
    public class AutoAnswer
    {
        string queue;
        string from;
        string to;

        public AutoAnswer(string _queue)
        {
            this.queue = _queue;
        }
    }
}
