// Stand-in for the outside SocketsEx library, written from its callers (036, 038, 046, 020, 007).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

namespace Telvirex.TWS.Server.SocketsEx
{
    /// <summary>
    /// What SocketServer and SocketClient share: the service, the framing, the creators (listeners
    /// or connectors), the open connections and the idle check.
    /// </summary>
    public abstract class BaseSocketConnectionHost : IDisposable
    {
        // Source of host and connection ids.
        private static long lastId;

        private readonly List<BaseSocketConnectionCreator> creators = new List<BaseSocketConnectionCreator>();
        private readonly ConcurrentDictionary<long, BaseSocketConnection> connections = new ConcurrentDictionary<long, BaseSocketConnection>();
        private readonly byte[] auditBuffer;
        private readonly int idleCheckInterval;
        private readonly int idleTimeOutValue;
        private Timer idleTimer;
        private volatile bool active;

        internal BaseSocketConnectionHost(HostType hostType, BaseSocketService socketService, DelimiterType delimiterType, byte[] delimiter, byte[] auditBuffer,
            int socketBufferSize, int messageBufferSize, int idleCheckInterval, int idleTimeOutValue)
        {
            this.HostType = hostType;
            this.SocketId = NewId();
            this.SocketService = socketService;
            this.DelimiterType = delimiterType;
            this.Delimiter = delimiter;
            this.auditBuffer = auditBuffer;
            this.SocketBufferSize = socketBufferSize;
            this.MessageBufferSize = messageBufferSize;
            this.idleCheckInterval = idleCheckInterval;
            this.idleTimeOutValue = idleTimeOutValue;
        }

        public HostType HostType { get; private set; }

        /// <summary>
        /// Id of this host.
        /// </summary>
        public long SocketId { get; private set; }

        internal BaseSocketService SocketService { get; private set; }
        internal DelimiterType DelimiterType { get; private set; }
        internal byte[] Delimiter { get; private set; }
        // Size of each socket read.
        internal int SocketBufferSize { get; private set; }
        // Largest message accepted, framing included.
        internal int MessageBufferSize { get; private set; }
        internal bool Active { get { return this.active; } }

        internal static long NewId()
        {
            return Interlocked.Increment(ref lastId);
        }

        internal void AddCreator(BaseSocketConnectionCreator creator)
        {
            this.creators.Add(creator);
        }

        /// <summary>
        /// Starts every listener or connector added so far, and the idle check: every
        /// idleCheckInterval ms, a connection that has received nothing for idleTimeOutValue ms is
        /// disconnected (idleTimeOutValue &lt;= 0: never), and, when the host was given an audit
        /// buffer, one idle for a whole interval is sent that buffer.
        /// </summary>
        public void Start()
        {
            this.active = true;
            foreach (BaseSocketConnectionCreator creator in this.creators)
            {
                creator.Start();
            }
            if (this.idleCheckInterval > 0 && (this.idleTimeOutValue > 0 || this.auditBuffer != null))
            {
                this.idleTimer = new Timer(this.CheckIdle, null, this.idleCheckInterval, this.idleCheckInterval);
            }
        }

        /// <summary>
        /// Stops listening and connecting, and disconnects every connection (OnDisconnected is
        /// raised for each; BeginReconnect does nothing afterwards).
        /// </summary>
        public void Stop()
        {
            this.active = false;
            if (this.idleTimer != null)
            {
                this.idleTimer.Dispose();
                this.idleTimer = null;
            }
            foreach (BaseSocketConnectionCreator creator in this.creators)
            {
                creator.Stop();
            }
            foreach (BaseSocketConnection connection in this.connections.Values)
            {
                connection.Close(true);
            }
        }

        public void Dispose()
        {
            this.Stop();
        }

        /// <summary>
        /// Called on a pool thread for a socket just accepted or connected: sets up its stream,
        /// then raises OnConnected. A failing set-up (TLS handshake) raises OnException and closes
        /// the socket without OnDisconnected, as the connection was never reported connected.
        /// </summary>
        internal void Open(BaseSocketConnection connection)
        {
            try
            {
                connection.OpenStream();
            }
            catch (Exception ex)
            {
                connection.Close(false);
                this.FireException(connection, ex);
                return;
            }

            if (!this.active)
            {
                connection.Close(false);
                return;
            }

            this.connections[connection.ConnectionId] = connection;
            this.Fire(connection, () => this.SocketService.OnConnected(new ConnectionEventArgs(connection)));
        }

        internal void Remove(BaseSocketConnection connection)
        {
            BaseSocketConnection removed;
            if (this.connections.TryGetValue(connection.ConnectionId, out removed) && removed == connection)
            {
                ((ICollection<KeyValuePair<long, BaseSocketConnection>>)this.connections).Remove(new KeyValuePair<long, BaseSocketConnection>(connection.ConnectionId, connection));
            }
        }

        /// <summary>
        /// Runs a service callback; an exception it throws is passed to OnException.
        /// </summary>
        internal void Fire(ISocketConnection connection, Action callback)
        {
            try
            {
                callback();
            }
            catch (Exception ex)
            {
                this.FireException(connection, ex);
            }
        }

        internal void FireException(ISocketConnection connection, Exception exception)
        {
            try
            {
                this.SocketService.OnException(new ExceptionEventArgs(connection, exception));
            }
            catch
            {
                // An exception thrown by OnException itself has nowhere to go.
            }
        }

        internal void FireDisconnected(ISocketConnection connection)
        {
            try
            {
                this.SocketService.OnDisconnected(new ConnectionEventArgs(connection));
            }
            catch (Exception ex)
            {
                this.FireException(connection, ex);
            }
        }

        private void CheckIdle(object state)
        {
            DateTime now = DateTime.UtcNow;
            foreach (BaseSocketConnection connection in this.connections.Values)
            {
                double idle = (now - connection.LastReceived).TotalMilliseconds;
                if (this.idleTimeOutValue > 0 && idle > this.idleTimeOutValue)
                {
                    connection.BeginDisconnect();
                }
                else if (this.auditBuffer != null && idle >= this.idleCheckInterval)
                {
                    connection.QueueSend(this.auditBuffer, false);
                }
            }
        }
    }
}
