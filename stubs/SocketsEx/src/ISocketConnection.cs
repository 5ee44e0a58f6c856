// Stand-in for the outside SocketsEx library, written from its callers (036, 038, 046, 020, 007).
using System.Net;

namespace Telvirex.TWS.Server.SocketsEx
{
    /// <summary>
    /// One TCP connection of a SocketServer or SocketClient.
    /// </summary>
    public interface ISocketConnection
    {
        /// <summary>
        /// Unique in the process; a client connection keeps its id across BeginReconnect.
        /// </summary>
        long ConnectionId { get; }

        BaseSocketConnectionHost Host { get; }

        /// <summary>
        /// The listener or connector that made the connection.
        /// </summary>
        BaseSocketConnectionCreator Creator { get; }

        IPEndPoint LocalEndPoint { get; }

        IPEndPoint RemoteEndPoint { get; }

        /// <summary>
        /// True once the connection is closed (or never opened).
        /// </summary>
        bool CompletelyDisconnected { get; }

        /// <summary>
        /// Queues one message; messages go out in call order and each raises OnSent.
        /// </summary>
        void BeginSend(byte[] buffer);

        /// <summary>
        /// Writes one message before returning, then raises OnSent.
        /// </summary>
        void Send(byte[] buffer);

        /// <summary>
        /// Asks for the next message: OnReceived is raised once, with one message.
        /// </summary>
        void BeginReceive();

        /// <summary>
        /// Closes the connection; OnDisconnected is raised once.
        /// </summary>
        void BeginDisconnect();

        /// <summary>
        /// The connection as a client connection, or null for a server connection.
        /// </summary>
        IClientSocketConnection AsClientConnection();
    }

    /// <summary>
    /// A connection made by a SocketClient connector.
    /// </summary>
    public interface IClientSocketConnection : ISocketConnection
    {
        /// <summary>
        /// Connects again to the same end point, under the same connection id: OnConnected on
        /// success, OnException on failure.
        /// </summary>
        void BeginReconnect();
    }
}
