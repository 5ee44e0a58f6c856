/*
 * Pairs a message with a reason; the one-argument constructor sets reason to an empty string,
 * while the parameterless one leaves both fields null.
 */
namespace Telvirex.TWS.GenericClass
{
    public class CGenericServerEvent
    {
        public string message;
        public string reason;

        public CGenericServerEvent(string _message, string _reason)
        {
            this.message = _message;
            this.reason = _reason;
        }

        public CGenericServerEvent(string _message)
        {
            this.message = _message;
            this.reason = "";
        }

        public CGenericServerEvent()
        {
        }
    }
}
