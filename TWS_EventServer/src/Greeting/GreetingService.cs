/*
 * Greets each new connection by sending one fixed ASCII text, built from seven
 * CEventMessage.GetSocketEventName lookups, and then starts receiving. Received data is ignored,
 * but every receive starts the next one, so the connection keeps a read pending until it closes.
 * Disconnects are logged with the connection id, and the sent and exception events do nothing.
 */
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Telvirex.TWS.Server.SocketsEx;
using Telvirex.TWS.Server.TWS_EventServer;
using Telvirex.TWS.Server.TWS_EventServer.Connections;
using RaldaNo;
using TWS_Logger;
using System.Net.Sockets;
using System.Security.Cryptography;
using DorsaLix;

namespace Greeting
{
    internal class GreetingService : Telvirex.TWS.Server.SocketsEx.BaseSocketService
    {

        public override void OnConnected(ConnectionEventArgs args)
        {
            CLogger.Info("Receive OnConnected by connectionId: {0}", args.Connection.ConnectionId);

            var buffer = new StringBuilder();
            buffer.Append(CEventMessage.GetSocketEventName(10300));
            buffer.Append(CEventMessage.GetSocketEventName(10346));
            buffer.Append(CEventMessage.GetSocketEventName(10496));
            buffer.Append(CEventMessage.GetSocketEventName(10608));
            buffer.Append(CEventMessage.GetSocketEventName(10654));
            buffer.Append(CEventMessage.GetSocketEventName(10780));
            buffer.Append(CEventMessage.GetSocketEventName(10916));
            // Encoding.ASCII replaces any non-ASCII character in the assembled text with '?'
            // instead of throwing.
            byte[] arrTransmit = UTF8Encoding.ASCII.GetBytes(buffer.ToString());
            args.Connection.BeginSend(arrTransmit);
            // OnReceived starts a new receive each time, so this first call is the only one made
            // outside that chain.
            args.Connection.BeginReceive();
        }

        public override void OnReceived(
            MessageEventArgs args)
        {
            // Nothing is read from args.Buffer; re-arming the receive is what keeps the connection
            // readable.
            args.Connection.BeginReceive();
        }

        public override void OnSent(MessageEventArgs args)
        {
        }

        public override void OnDisconnected(ConnectionEventArgs args)
        {
            CLogger.Info("Receive OnDisconnected by connectionId: {0}", args.Connection.ConnectionId);
        }

        public override void OnException(ExceptionEventArgs args)
        {
        }
    }

}
