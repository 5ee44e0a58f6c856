using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using Telvirex.TWS.Server.SocketsEx;
using Telvirex.TWS.Server.TWS_EventServer;
using TWS_Logger;

namespace Telvirex.TWS.Server.WebSockets
{
    /// <summary>
    /// The event server's WebSocket listeners (EventServer V4.0 JSON API, ports JSONWebsock and
    /// JSONWebsockSSL): accepts WebSocket clients (RFC 6455) and pushes them the events that
    /// CWsEventManager hands over, as JSON text messages. What clients send is read and dropped
    /// (only close and ping are answered). Written over TcpListener: Mono's HttpListener does not
    /// take WebSocket upgrades.
    /// </summary>
    public class CWebSocketsServer
    {
        private const string WebSocketGuid = "258EAFA5-E914-47DA-95CA-C5AB0DC85B11";

        // Open connections of every server of the process, by id.
        internal static readonly ConcurrentDictionary<long, CWebSocketConnection> Connections = new ConcurrentDictionary<long, CWebSocketConnection>();
        private static long lastId;

        private readonly int port;
        private readonly int portSSL;
        private TcpListener listener;
        private TcpListener listenerSSL;
        private X509Certificate2 certificate;
        private volatile bool listening;

        /// <param name="portSSL">Port of the TLS listener; 0: none.</param>
        public CWebSocketsServer(int port, int portSSL)
        {
            this.port = port;
            this.portSSL = portSSL;
        }

        /// <summary>
        /// Listens on the plain port and, when secure and a TLS port was given, on the TLS port
        /// with the event server's certificate (that of CSimpleCryptService). Without a
        /// certificate the TLS listener is not started.
        /// </summary>
        public void Start(bool secure)
        {
            this.listening = true;
            this.listener = this.Listen(this.port, false);
            if (secure && this.portSSL > 0)
            {
                X509Certificate2 cert;
                bool clientAuthenticate;
                bool checkRevocation = false;
                ((ICryptoService)new CSimpleCryptService()).OnSSLServerAuthenticate(null, null, out cert, out clientAuthenticate, ref checkRevocation);
                this.certificate = cert;
                if (this.certificate != null)
                {
                    this.listenerSSL = this.Listen(this.portSSL, true);
                }
                else
                {
                    CLogger.Warn("WebSocket server: no certificate, port {0} not started", this.portSSL);
                }
            }
        }

        /// <summary>
        /// Stops listening and closes every connection of this server.
        /// </summary>
        public void Stop()
        {
            this.listening = false;
            if (this.listener != null) this.listener.Stop();
            if (this.listenerSSL != null) this.listenerSSL.Stop();
            foreach (CWebSocketConnection connection in Connections.Values)
            {
                if (connection.Server == this) connection.Close();
            }
        }

        private TcpListener Listen(int listenPort, bool tls)
        {
            TcpListener tcpListener = new TcpListener(IPAddress.Any, listenPort);
            tcpListener.Start();
            Thread thread = new Thread(() => this.AcceptLoop(tcpListener, tls));
            thread.IsBackground = true;
            thread.Name = "WebSocket listener " + listenPort;
            thread.Start();
            CLogger.Info("WebSocket server Listening On Port {0}{1}", listenPort, tls ? " (TLS)" : "");
            return tcpListener;
        }

        private void AcceptLoop(TcpListener tcpListener, bool tls)
        {
            while (this.listening)
            {
                TcpClient client;
                try
                {
                    client = tcpListener.AcceptTcpClient();
                }
                catch (ThreadAbortException)
                {
                    // The process is ending.
                    return;
                }
                catch (Exception ex)
                {
                    // Stop closes the listener, which ends the loop here.
                    if (this.listening) CLogger.Error(ex);
                    continue;
                }
                ThreadPool.QueueUserWorkItem(_ => this.Serve(client, tls));
            }
        }

        /// <summary>
        /// TLS, then the opening handshake; then reads the client's frames until it closes.
        /// </summary>
        private void Serve(TcpClient client, bool tls)
        {
            CWebSocketConnection connection = null;
            try
            {
                Stream stream = client.GetStream();
                if (tls)
                {
                    SslStream ssl = new SslStream(stream, false);
                    ssl.AuthenticateAsServer(this.certificate, false, SslProtocols.Tls12, false);
                    stream = ssl;
                }
                if (!Handshake(stream))
                {
                    client.Close();
                    return;
                }
                connection = new CWebSocketConnection(this, Interlocked.Increment(ref lastId), client, stream);
                Connections[connection.Id] = connection;
                CLogger.Info("WebSocket client connected [{0}] [{1}]", client.Client.RemoteEndPoint, connection.Id);
                connection.ReadLoop();
            }
            catch (Exception ex)
            {
                CLogger.Info("WebSocket client dropped: {0}", ex.Message);
            }
            finally
            {
                if (connection != null) connection.Close();
                else client.Close();
            }
        }

        /// <summary>
        /// Reads the HTTP upgrade request and answers 101 with the accept key; a request without
        /// Sec-WebSocket-Key gets 400.
        /// </summary>
        private static bool Handshake(Stream stream)
        {
            StringBuilder request = new StringBuilder();
            byte[] one = new byte[1];
            while (!request.ToString().EndsWith("\r\n\r\n"))
            {
                if (stream.Read(one, 0, 1) <= 0 || request.Length > 16384) return false;
                request.Append((char)one[0]);
            }

            string key = null;
            foreach (string line in request.ToString().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                int colon = line.IndexOf(':');
                if (colon > 0 && line.Substring(0, colon).Trim().Equals("Sec-WebSocket-Key", StringComparison.OrdinalIgnoreCase))
                {
                    key = line.Substring(colon + 1).Trim();
                }
            }

            string response;
            if (key == null)
            {
                response = "HTTP/1.1 400 Bad Request\r\nContent-Length: 0\r\nConnection: close\r\n\r\n";
            }
            else
            {
                string accept;
                using (SHA1 sha1 = SHA1.Create())
                {
                    accept = Convert.ToBase64String(sha1.ComputeHash(Encoding.ASCII.GetBytes(key + WebSocketGuid)));
                }
                response = "HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n";
            }
            byte[] bytes = Encoding.ASCII.GetBytes(response);
            stream.Write(bytes, 0, bytes.Length);
            stream.Flush();
            return key != null;
        }
    }

    /// <summary>
    /// One WebSocket client: frames to it go out one at a time.
    /// </summary>
    internal class CWebSocketConnection
    {
        private readonly TcpClient client;
        private readonly Stream stream;
        private readonly object writeLock = new object();
        private int closed;

        public CWebSocketConnection(CWebSocketsServer server, long id, TcpClient client, Stream stream)
        {
            this.Server = server;
            this.Id = id;
            this.client = client;
            this.stream = stream;
        }

        public CWebSocketsServer Server { get; private set; }

        public long Id { get; private set; }

        public void SendText(byte[] utf8)
        {
            this.SendFrame(0x1, utf8);
        }

        /// <summary>
        /// One unmasked frame with FIN set (a server never masks).
        /// </summary>
        private void SendFrame(int opcode, byte[] payload)
        {
            MemoryStream frame = new MemoryStream();
            frame.WriteByte((byte)(0x80 | opcode));
            if (payload.Length < 126)
            {
                frame.WriteByte((byte)payload.Length);
            }
            else if (payload.Length <= ushort.MaxValue)
            {
                frame.WriteByte(126);
                frame.WriteByte((byte)(payload.Length >> 8));
                frame.WriteByte((byte)payload.Length);
            }
            else
            {
                frame.WriteByte(127);
                for (int shift = 56; shift >= 0; shift -= 8)
                {
                    frame.WriteByte((byte)((long)payload.Length >> shift));
                }
            }
            frame.Write(payload, 0, payload.Length);

            lock (this.writeLock)
            {
                this.stream.Write(frame.GetBuffer(), 0, (int)frame.Length);
                this.stream.Flush();
            }
        }

        /// <summary>
        /// Reads frames until the client closes: answers ping with pong and close with close;
        /// data frames are dropped.
        /// </summary>
        public void ReadLoop()
        {
            byte[] header = new byte[2];
            while (this.closed == 0)
            {
                if (!this.ReadExactly(header, 2)) return;
                int opcode = header[0] & 0x0F;
                bool masked = (header[1] & 0x80) != 0;
                long length = header[1] & 0x7F;
                if (length == 126 || length == 127)
                {
                    byte[] ext = new byte[length == 126 ? 2 : 8];
                    if (!this.ReadExactly(ext, ext.Length)) return;
                    length = 0;
                    foreach (byte b in ext) length = (length << 8) | b;
                }
                byte[] mask = new byte[4];
                if (masked && !this.ReadExactly(mask, 4)) return;
                if (length > 1 << 24) return;
                byte[] payload = new byte[length];
                if (!this.ReadExactly(payload, payload.Length)) return;
                if (masked)
                {
                    for (int i = 0; i < payload.Length; i++) payload[i] ^= mask[i % 4];
                }

                if (opcode == 0x8)
                {
                    this.SendFrame(0x8, payload);
                    return;
                }
                if (opcode == 0x9)
                {
                    this.SendFrame(0xA, payload);
                }
            }
        }

        private bool ReadExactly(byte[] buffer, int count)
        {
            int offset = 0;
            while (offset < count)
            {
                int read = this.stream.Read(buffer, offset, count - offset);
                if (read <= 0) return false;
                offset += read;
            }
            return true;
        }

        public void Close()
        {
            if (Interlocked.Exchange(ref this.closed, 1) != 0) return;
            CWebSocketConnection removed;
            CWebSocketsServer.Connections.TryRemove(this.Id, out removed);
            try
            {
                this.stream.Close();
                this.client.Close();
            }
            catch (Exception)
            {
                // Already reset by the peer.
            }
        }
    }
}
