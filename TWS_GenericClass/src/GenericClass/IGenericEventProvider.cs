/*
 * One-method contract for sending a CGenericEvent, waiting synchronously by default.
 */
namespace Telvirex.TWS.GenericClass {
    public interface IGenericEventProvider {
        void sendGenericEvent(CGenericEvent genericEvent, bool waitEventsSync = true);
    }
}
