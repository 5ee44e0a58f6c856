using System;
using System.Linq;
using Telvirex.SELDAREX.Server.Json;
using Telvirex.SELDAREX.Server.SocketsEx;

namespace Telvirex.SELDAREX.Server.SELDAREX_EventServer
{
    /// <summary>
    /// Delegate allowing a custom programmable hook to be executed whenever a client event arrives.
    /// </summary>
    /// <param name="conn">The socket connection from which the event originated.</param>
    /// <param name="eventMessage">The event message received from the client.</param>
    public delegate void OnEventClientHandler(Telvirex.SELDAREX.Server.SocketsEx.ISocketConnection conn, CEventMessage eventMessage);

    /// <summary>
    /// Delegate allowing a custom programmable hook to be executed whenever a server event arrives.
    /// </summary>
    /// <param name="conn">The socket connection that will receive the event.</param>
    /// <param name="eventMessage">The event message to send to the client.</param>
    public delegate void OnEventServerHandler(Telvirex.SELDAREX.Server.SocketsEx.ISocketConnection conn, CEventMessage eventMessage);
}
