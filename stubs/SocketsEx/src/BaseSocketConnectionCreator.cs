// Stand-in for the outside SocketsEx library, written from its callers (036, 038, 046, 020, 007).
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Telvirex.TWS.Server.SocketsEx
{
    /// <summary>
    /// What makes connections for a host: a listener (server) or a connector (client).
    /// </summary>
    public abstract class BaseSocketConnectionCreator
    {
        internal BaseSocketConnectionCreator(BaseSocketConnectionHost host, string name, EncryptType encryptType, CompressionType compressionType, ICryptoService cryptoService)
        {
            this.Host = host;
            this.Name = name;
            this.EncryptType = encryptType;
            this.CompressionType = compressionType;
            this.CryptoService = cryptoService;
        }

        public BaseSocketConnectionHost Host { get; private set; }

        public string Name { get; private set; }

        public EncryptType EncryptType { get; private set; }

        public CompressionType CompressionType { get; private set; }

        internal ICryptoService CryptoService { get; private set; }

        internal abstract void Start();

        internal abstract void Stop();
    }

    /// <summary>
    /// Accepts connections on one local end point, on a background thread.
    /// </summary>
    internal class SocketListener : BaseSocketConnectionCreator
    {
        private readonly IPEndPoint localEndPoint;
        private Socket listenSocket;
        private volatile bool listening;

        public SocketListener(BaseSocketConnectionHost host, string name, IPEndPoint localEndPoint, EncryptType encryptType, CompressionType compressionType, ICryptoService cryptoService)
            : base(host, name, encryptType, compressionType, cryptoService)
        {
            this.localEndPoint = localEndPoint;
        }

        /// <summary>
        /// Binds and listens at once, so a port already in use throws from SocketServer.Start.
        /// </summary>
        internal override void Start()
        {
            this.listenSocket = new Socket(this.localEndPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            this.listenSocket.Bind(this.localEndPoint);
            this.listenSocket.Listen(100);
            this.listening = true;

            Thread acceptThread = new Thread(this.AcceptLoop);
            acceptThread.IsBackground = true;
            acceptThread.Name = "SocketListener " + this.Name;
            acceptThread.Start();
        }

        internal override void Stop()
        {
            this.listening = false;
            if (this.listenSocket != null)
            {
                this.listenSocket.Close();
            }
        }

        private void AcceptLoop()
        {
            while (this.listening)
            {
                Socket socket;
                try
                {
                    socket = this.listenSocket.Accept();
                }
                catch (Exception ex)
                {
                    // Closing the listening socket in Stop ends the loop here.
                    if (this.listening)
                    {
                        this.Host.FireException(null, ex);
                    }
                    continue;
                }

                BaseSocketConnection connection = new BaseSocketConnection(this.Host, this, socket, BaseSocketConnectionHost.NewId(), null);
                ThreadPool.QueueUserWorkItem(_ => this.Host.Open(connection));
            }
        }
    }

    /// <summary>
    /// Connects to one remote end point; BeginReconnect of its connections comes back here.
    /// </summary>
    internal class SocketConnector : BaseSocketConnectionCreator
    {
        private readonly IPEndPoint remoteEndPoint;
        private readonly int ioConnectionTimeOut;
        private readonly int noDataTimeOut;
        private readonly int ioNetworkTosValue;

        public SocketConnector(BaseSocketConnectionHost host, string name, IPEndPoint remoteEndPoint, EncryptType encryptType, CompressionType compressionType, ICryptoService cryptoService,
            int ioConnectionTimeOut, int noDataTimeOut, int ioNetworkTosValue)
            : base(host, name, encryptType, compressionType, cryptoService)
        {
            this.remoteEndPoint = remoteEndPoint;
            this.ioConnectionTimeOut = ioConnectionTimeOut;
            this.noDataTimeOut = noDataTimeOut;
            this.ioNetworkTosValue = ioNetworkTosValue;
        }

        internal override void Start()
        {
            this.BeginConnect(BaseSocketConnectionHost.NewId());
        }

        internal override void Stop()
        {
        }

        /// <summary>
        /// Connects on a pool thread, under the given connection id. Does nothing once the host
        /// is stopped.
        /// </summary>
        internal void BeginConnect(long connectionId)
        {
            if (!this.Host.Active)
            {
                return;
            }
            ThreadPool.QueueUserWorkItem(_ => this.Connect(connectionId));
        }

        private void Connect(long connectionId)
        {
            Socket socket = new Socket(this.remoteEndPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                if (this.ioNetworkTosValue != 0)
                {
                    socket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.TypeOfService, this.ioNetworkTosValue);
                }

                IAsyncResult ar = socket.BeginConnect(this.remoteEndPoint, null, null);
                if (this.ioConnectionTimeOut > 0 && !ar.AsyncWaitHandle.WaitOne(this.ioConnectionTimeOut))
                {
                    socket.Close();
                    throw new TimeoutException("Connection to " + this.remoteEndPoint + " timed out.");
                }
                socket.EndConnect(ar);
            }
            catch (Exception ex)
            {
                socket.Close();
                // A refused connect fails at once here, where Windows retries it for about a
                // second; the callers reconnect as soon as they hear of it, so wait that second.
                Thread.Sleep(1000);
                // A closed connection, so the service's BeginDisconnect raises OnDisconnected and
                // its BeginReconnect tries again.
                BaseSocketConnection failed = new ClientSocketConnection(this.Host, this, null, connectionId, this.remoteEndPoint);
                this.Host.FireException(failed, ex);
                return;
            }

            this.Host.Open(new ClientSocketConnection(this.Host, this, socket, connectionId, this.remoteEndPoint));
        }
    }
}
