using Telvirex.TWS.Server.SocketsEx;

namespace Telvirex.TWS.Server.TWS_EventServer.Helpers
{
    /// <summary>
    /// Provides the prototype of the worker method that calls the correct methods according to the eventMessage.
    /// </summary>
    /// <param name="userguid">The GUID of the user making the request.</param>
    /// <param name="evt">The event to be executed.</param>
    /// <param name="isEvtMsgInBytes">If true, the event message will be interpreted as being in bytes.</param>
    /// <param name="conn">The connection from which the event is handled.</param>
    public delegate void CallMethodDelegate(string userguid, CEventMessage evt, bool isEvtMsgInBytes, ISocketConnection conn);

    /// <summary>
    /// Provides the prototype of the worker method that calls the correct methods according to the eventMessage.
    /// </summary>
    /// <param name="refererId">Typically the user GUID of the person initiating the event.</param>
    /// <param name="userguids">User guids to send the event to</param>
    /// <param name="evt">The event to be sent</param>
    /// <param name="isEvtMsgInBytes">If true, the event message will be interpreted as being in bytes</param>
    public delegate void CallMethodDelegate2(string refererId, string[] userguids, CEventMessage evt, bool isEvtMsgInBytes);
}
