// Stand-in for the outside SocketsEx library, written from its callers (036, 038, 046, 020, 007).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Threading;

namespace Telvirex.TWS.Server.SocketsEx
{
    /// <summary>
    /// One TCP connection. Reads start only when the service calls BeginReceive, and each call
    /// gets one message; messages already cut wait in a queue. Sends go out one at a time, in
    /// call order.
    /// </summary>
    internal class BaseSocketConnection : ISocketConnection
    {
        private readonly BaseSocketConnectionHost host;
        private readonly BaseSocketConnectionCreator creator;
        private readonly Socket socket;
        private Stream stream;
        private CMessageFramer framer;
        private byte[] readBuffer;
        // 1 once closed.
        private int closed;

        private readonly object receiveLock = new object();
        private readonly Queue<byte[]> received = new Queue<byte[]>();
        private bool reading;

        private readonly object sendLock = new object();
        // Message, and whether its send raises OnSent (the idle check's audit buffer does not).
        private readonly Queue<KeyValuePair<byte[], bool>> toSend = new Queue<KeyValuePair<byte[], bool>>();
        private bool sending;
        private readonly object writeLock = new object();

        /// <param name="socket">Null for a connect that failed: the connection is then closed from the start.</param>
        public BaseSocketConnection(BaseSocketConnectionHost host, BaseSocketConnectionCreator creator, Socket socket, long connectionId, IPEndPoint remoteEndPoint)
        {
            this.host = host;
            this.creator = creator;
            this.socket = socket;
            this.ConnectionId = connectionId;
            if (socket != null)
            {
                this.LocalEndPoint = (IPEndPoint)socket.LocalEndPoint;
                this.RemoteEndPoint = (IPEndPoint)socket.RemoteEndPoint;
            }
            else
            {
                this.LocalEndPoint = new IPEndPoint(IPAddress.Any, 0);
                this.RemoteEndPoint = remoteEndPoint;
            }
            this.LastReceived = DateTime.UtcNow;
        }

        public long ConnectionId { get; private set; }

        public BaseSocketConnectionHost Host { get { return this.host; } }

        public BaseSocketConnectionCreator Creator { get { return this.creator; } }

        public IPEndPoint LocalEndPoint { get; private set; }

        public IPEndPoint RemoteEndPoint { get; private set; }

        public bool CompletelyDisconnected { get { return this.stream == null || this.closed != 0; } }

        /// <summary>
        /// Time of the last read (or of the connect), for the host's idle check.
        /// </summary>
        internal DateTime LastReceived { get; private set; }

        public virtual IClientSocketConnection AsClientConnection()
        {
            return null;
        }

        /// <summary>
        /// Sets up the stream: TLS for a server connection of a listener with
        /// EncryptType.CryptServiceNoCompression (certificate from its ICryptoService). No caller
        /// asks for TLS on a client connector, so connectors stay plain.
        /// </summary>
        internal void OpenStream()
        {
            Stream s = new NetworkStream(this.socket, true);
            if (this.creator.EncryptType == EncryptType.CryptServiceNoCompression && this.host.HostType == HostType.Server)
            {
                X509Certificate2 certificate;
                bool clientAuthenticate;
                bool checkRevocation = false;
                this.creator.CryptoService.OnSSLServerAuthenticate(this.host, this.creator, out certificate, out clientAuthenticate, ref checkRevocation);

                SslStream ssl = new SslStream(s, false);
                ssl.AuthenticateAsServer(certificate, clientAuthenticate, SslProtocols.Tls12, checkRevocation);
                s = ssl;
            }

            this.framer = new CMessageFramer(this.host.DelimiterType, this.host.Delimiter, this.host.MessageBufferSize, this.creator.CompressionType);
            this.readBuffer = new byte[this.host.SocketBufferSize > 0 ? this.host.SocketBufferSize : 8192];
            this.stream = s;
        }

        public void BeginReceive()
        {
            byte[] message = null;
            bool startRead = false;

            lock (this.receiveLock)
            {
                if (this.CompletelyDisconnected)
                {
                    return;
                }
                if (this.received.Count > 0)
                {
                    message = this.received.Dequeue();
                }
                else if (!this.reading)
                {
                    this.reading = true;
                    startRead = true;
                }
            }

            if (message != null)
            {
                // On a pool thread, so a service calling BeginReceive from OnReceived does not
                // recurse.
                ThreadPool.QueueUserWorkItem(_ => this.FireReceived(message));
            }
            else if (startRead)
            {
                this.ReadNext();
            }
        }

        private void ReadNext()
        {
            try
            {
                this.stream.BeginRead(this.readBuffer, 0, this.readBuffer.Length, this.OnRead, null);
            }
            catch (Exception ex)
            {
                this.Fail(ex);
            }
        }

        private void OnRead(IAsyncResult ar)
        {
            int count;
            try
            {
                count = this.stream.EndRead(ar);
            }
            catch (Exception ex)
            {
                this.Fail(ex);
                return;
            }

            if (count <= 0)
            {
                // The peer closed the connection.
                this.Close(true);
                return;
            }
            this.LastReceived = DateTime.UtcNow;

            List<byte[]> messages = new List<byte[]>();
            Exception framingError = this.framer.Add(this.readBuffer, count, messages);

            byte[] message = null;
            lock (this.receiveLock)
            {
                foreach (byte[] m in messages)
                {
                    this.received.Enqueue(m);
                }
                if (this.received.Count > 0)
                {
                    message = this.received.Dequeue();
                    this.reading = false;
                }
            }

            if (message != null)
            {
                this.FireReceived(message);
            }
            if (framingError != null)
            {
                this.host.FireException(this, framingError);
            }
            if (message == null)
            {
                // No whole message yet: the pending BeginReceive still waits, so read on.
                this.ReadNext();
            }
        }

        private void FireReceived(byte[] message)
        {
            this.host.Fire(this, () => this.host.SocketService.OnReceived(new MessageEventArgs(this, message)));
        }

        public void BeginSend(byte[] buffer)
        {
            this.QueueSend(buffer, true);
        }

        /// <summary>
        /// A null buffer sends nothing.
        /// </summary>
        internal void QueueSend(byte[] buffer, bool raiseSent)
        {
            if (buffer == null)
            {
                return;
            }
            lock (this.sendLock)
            {
                if (this.CompletelyDisconnected)
                {
                    return;
                }
                this.toSend.Enqueue(new KeyValuePair<byte[], bool>(buffer, raiseSent));
                if (this.sending)
                {
                    return;
                }
                this.sending = true;
            }
            ThreadPool.QueueUserWorkItem(_ => this.SendQueued());
        }

        private void SendQueued()
        {
            while (true)
            {
                KeyValuePair<byte[], bool> item;
                lock (this.sendLock)
                {
                    if (this.toSend.Count == 0 || this.closed != 0)
                    {
                        this.toSend.Clear();
                        this.sending = false;
                        return;
                    }
                    item = this.toSend.Dequeue();
                }

                if (this.Write(item.Key) && item.Value)
                {
                    this.host.Fire(this, () => this.host.SocketService.OnSent(new MessageEventArgs(this, item.Key)));
                }
            }
        }

        public void Send(byte[] buffer)
        {
            if (buffer == null || this.CompletelyDisconnected)
            {
                return;
            }
            if (this.Write(buffer))
            {
                this.host.Fire(this, () => this.host.SocketService.OnSent(new MessageEventArgs(this, buffer)));
            }
        }

        private bool Write(byte[] message)
        {
            try
            {
                byte[] packet = this.framer.Pack(message);
                lock (this.writeLock)
                {
                    this.stream.Write(packet, 0, packet.Length);
                    this.stream.Flush();
                }
                return true;
            }
            catch (Exception ex)
            {
                this.Fail(ex);
                return false;
            }
        }

        public void BeginDisconnect()
        {
            ThreadPool.QueueUserWorkItem(_ => this.Close(true));
        }

        /// <summary>
        /// A socket error: OnException, then the connection is closed (OnDisconnected). Errors of
        /// reads still pending when the connection was closed are not reported.
        /// </summary>
        private void Fail(Exception ex)
        {
            if (this.closed != 0)
            {
                return;
            }
            this.host.FireException(this, ex);
            this.Close(true);
        }

        /// <summary>
        /// Closes once; raises OnDisconnected when notify is set.
        /// </summary>
        internal void Close(bool notify)
        {
            if (Interlocked.Exchange(ref this.closed, 1) != 0)
            {
                return;
            }

            try
            {
                if (this.socket != null && this.socket.Connected)
                {
                    this.socket.Shutdown(SocketShutdown.Both);
                }
            }
            catch (Exception)
            {
                // Already reset by the peer.
            }
            try
            {
                if (this.stream != null)
                {
                    this.stream.Close();
                }
                else if (this.socket != null)
                {
                    this.socket.Close();
                }
            }
            catch (Exception)
            {
                // Closing a broken TLS stream can throw; the socket is closed either way.
            }

            this.host.Remove(this);
            if (notify)
            {
                this.host.FireDisconnected(this);
            }
        }
    }

    /// <summary>
    /// A connection made by a connector; BeginReconnect connects again under the same id.
    /// </summary>
    internal class ClientSocketConnection : BaseSocketConnection, IClientSocketConnection
    {
        public ClientSocketConnection(BaseSocketConnectionHost host, SocketConnector connector, Socket socket, long connectionId, IPEndPoint remoteEndPoint)
            : base(host, connector, socket, connectionId, remoteEndPoint)
        {
        }

        public override IClientSocketConnection AsClientConnection()
        {
            return this;
        }

        public void BeginReconnect()
        {
            ((SocketConnector)this.Creator).BeginConnect(this.ConnectionId);
        }
    }
}
