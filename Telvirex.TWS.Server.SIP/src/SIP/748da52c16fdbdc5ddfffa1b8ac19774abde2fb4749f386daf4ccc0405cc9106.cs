/*
 * Declares delegate types for handlers of generic connection events and of event-message strings
 * from socket connections.
 */
using Telvirex.TWS.GenericClass;
using System;


namespace Telvirex.TWS.Server.SIP
{
    public delegate void OnConnectionEventDelegate(CGenericConnection gc);
    public delegate void OnEventServerHandler(SocketsEx.ISocketConnection conn, String eventMessage);
}
