// Stand-in for the outside SocketsEx library, written from its callers (036, 038, 046, 020, 007).
using System;

namespace Telvirex.TWS.Server.SocketsEx
{
    /// <summary>
    /// Argument of OnConnected and OnDisconnected.
    /// </summary>
    public class ConnectionEventArgs : EventArgs
    {
        public ConnectionEventArgs(ISocketConnection connection)
        {
            this.Connection = connection;
        }

        public ISocketConnection Connection { get; private set; }
    }

    /// <summary>
    /// Argument of OnReceived and OnSent: Buffer is one message, without its framing.
    /// </summary>
    public class MessageEventArgs : EventArgs
    {
        public MessageEventArgs(ISocketConnection connection, byte[] buffer)
        {
            this.Connection = connection;
            this.Buffer = buffer;
        }

        public ISocketConnection Connection { get; private set; }

        public byte[] Buffer { get; private set; }
    }

    /// <summary>
    /// Argument of OnException. Connection is null for errors outside any connection (accept).
    /// </summary>
    public class ExceptionEventArgs : EventArgs
    {
        public ExceptionEventArgs(ISocketConnection connection, Exception exception)
        {
            this.Connection = connection;
            this.Exception = exception;
        }

        public ISocketConnection Connection { get; private set; }

        public Exception Exception { get; private set; }
    }

    /// <summary>
    /// A message is longer than the host's message buffer size. The connection stays open; the
    /// bytes read so far are dropped.
    /// </summary>
    public class MessageLengthException : Exception
    {
        public MessageLengthException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// A message header does not start with the host's delimiter. The connection stays open; the
    /// bytes read so far are dropped.
    /// </summary>
    public class BadDelimiterException : Exception
    {
        public BadDelimiterException(string message) : base(message)
        {
        }
    }
}
