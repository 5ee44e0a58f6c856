using System;
using System.Linq;
using Telvirex.TWS.Server.SocketsEx;

namespace Telvirex.TWS.Server.TWS_EventServer
{
    // OnEventClientHandler, a client event hook of the same signature, stands in CEventClient.cs.

    /// <summary>
    /// Delegate allowing a custom programmable hook to be executed whenever a server event arrives.
    /// </summary>
    /// <param name="conn">The socket connection that will receive the event.</param>
    /// <param name="eventMessage">The event message to send to the client.</param>
    public delegate void OnEventServerHandler(Telvirex.TWS.Server.SocketsEx.ISocketConnection conn, CEventMessage eventMessage);
}
