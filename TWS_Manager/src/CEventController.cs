/*
 * Keeps a client connection to an event service over a plain socket, optionally wrapped in TLS,
 * and turns the incoming bytes into string events raised through OnEvent. Init stores the target
 * and the identification, and Connect records a token and schedules connectAsync. connectAsync
 * opens the socket, starts one keep-alive loop and a background receiver, then announces every
 * token recorded so far. The wire format depends on the port: on 9002 each packet is the
 * delimiter, a three-byte length and the payload; on other ports outgoing text ends with the
 * delimiter and a NUL, and incoming text is split on NUL. Receive or keep-alive failures call
 * disconnect then connect, so the controller keeps reconnecting itself.
 */
using Telvirex.TWS.GenericClass;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using Sharpnado.Tasks;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using RaldaNo;
using TWS_Event;
using TWS_Logger;
using ZenvoTec.Messenger;
using ZenvoTec.Tools;

namespace TWS_Manager
{
    public class CEventController : IEventController
    {
        private CGenericApplicationEvent _genericApplicationEvent;
        /// <summary>
        /// Splits incoming events on ports other than 9002; getPacketToSend also appends it after
        /// the delimiter.
        /// </summary>
        private const string EVENT_SEPARATOR = "\0";
        /// <summary>
        /// On port 9002 every packet starts with the UTF-8 bytes of this text and the receiver
        /// checks them. Its byte length plus three is the header size: 18 ASCII bytes give a
        /// 21-byte header.
        /// </summary>
        private readonly string _delimiter = "82E51812-45C9-4733";

        /// <summary>
        /// Raised with each received event text and with status strings such as
        /// SERVER_EVENT_CONNECTING. Handlers may run on the receiver task or on thread-pool tasks.
        /// </summary>
        public event Action<string> OnEvent;

        private bool _isTWSInInactivity = false;

        /// <summary>
        /// Identification request used on port 9002: {0} receives the token and {1} the application
        /// value.
        /// </summary>
        private string _connection_message = "<TWS_WaitForGenericEvent><tokenGuid>{0}</tokenGuid><type>{1}</type></TWS_WaitForGenericEvent>";

        private readonly string _looping_message = "<TWS_KeepAliveGenericEvent></TWS_KeepAliveGenericEvent>";

        /// <summary>
        /// SendMessage fills {0} with the caller's text and {1} with the reason.
        /// </summary>
        private readonly string _event_message = "<CGenericEvent xmlns=\"http://schemas.datacontract.org/2004/07/Telvirex.TWS.GenericClass\" xmlns:i=\"http://www.w3.org/2001/XMLSchema-instance\"><eventType>ServerEvent</eventType><genericServerEvent><message>{0}</message><reason>{1}</reason></genericServerEvent></CGenericEvent>";

        public bool TcpIsConnected { get { return _tcpIsConnected; } }
        public string LocalIp { get => _localIp; }

        private string _servername, _localIp;
        private int _port;

        private RaldaNo.EApplication _application;

        /// <summary>
        /// Static, so it is shared by every instance: only one connectAsync runs at a time in the
        /// process, whichever controller started it.
        /// </summary>
        private static readonly SemaphoreSlim _semaphoreSlim = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Static. disconnect and keepAliveEventServices use it as a lock object, and the
        /// keep-alive loop awaits it as a semaphore.
        /// </summary>
        private static readonly SemaphoreSlim _semaphoreSlimKeepAlive = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Largest 9002 packet accepted. The receive buffer is also reset to this size after a
        /// complete packet.
        /// </summary>
        private readonly int _messageBufferSize = 1024 * 16;
        private int _messageBufferRemaining = 1024 * 16;
        private Task _receiverTask;
        /// <summary>
        /// Count of valid bytes at the start of _buffer on port 9002. Other ports always read into
        /// index 0.
        /// </summary>
        private int _dataOffset = 0;
        /// <summary>
        /// Receive buffer. On port 9002 it can grow, and getRawBuffer replaces it after each
        /// extracted packet.
        /// </summary>
        private byte[] _buffer = new byte[1024 * 16];
        /// <summary>
        /// Passed to StartNew for the receiver. Cancelling it only stops a task that has not
        /// started yet; a blocked read ends when disconnect closes the stream and socket.
        /// </summary>
        private CancellationTokenSource _tokenSource = new CancellationTokenSource();

        private Socket _tcpClient;

        private SslStream _sslStream;

        public bool IsTls { get; set; }
        private bool _tcpIsConnected = false;

        /// <summary>
        /// Text received on ports other than 9002 that no separator has ended yet; it carries a
        /// partial event across reads.
        /// </summary>
        private string _nextEvent = string.Empty;
        /// <summary>
        /// Set when the keep-alive loop starts and never cleared in this class, so each instance
        /// runs at most one loop, which survives reconnects.
        /// </summary>
        private bool _keepaliveIsActivated = false;

        /// <summary>
        /// Every token passed to Connect, without duplicates. All of them are announced again after
        /// each new socket connection.
        /// </summary>
        private List<string> _tokenGuid_Keeper = new List<string>();

        public CEventController()
        {
            // Registers for inactivity notifications, which update _isTWSInInactivity.
            CMessengerManager.INACTIVITY_TIME_UPDATED.Receive(this, onInactivityTimeUpdated);
        }

        /// <summary>
        /// Keeps the server and port to reach and the identification sent once connected (application,
        /// version, environment and connection message; the token is set by Connect).
        /// </summary>
        public void Init(string servernameOrIp, int port = 9004, EApplication application = EApplication.TWS_CALLER, string connectionMessage = null, string appVersion = null, CAppEnvironment environment = null)
        {
            _servername = servernameOrIp;
            _port = port;
            _application = application;
            // A single identification object is reused for all tokens; Connect and connectAsync
            // overwrite its TokenGuid. Init must run before Connect, which writes to this object.
            _genericApplicationEvent = new CGenericApplicationEvent
            {
                App = application,
                AppVersion = appVersion,
                Environment = environment,
                Message = connectionMessage
            };
        }

        /// <summary>
        /// Returns at once; the outcome arrives through OnEvent as CONNECTING, then CONNECTED or
        /// DISCONNECTED.
        /// </summary>
        public void Connect(string tokenGuid)
        {
            if (!_tokenGuid_Keeper.Contains(tokenGuid))
            {
                _tokenGuid_Keeper.Add(tokenGuid);
            }

            _genericApplicationEvent.TokenGuid = tokenGuid;
            connect();
        }

        public bool SendMessage(string message)
        {
            // Returns false when the send throws, for example before any connection exists.
            string messageToSend = string.Format(_event_message, message, "EVENT_SERVICE");
            return sendToEventServices(messageToSend);
        }

        /// <summary>
        /// Sent as given; sendToEventServices adds the framing for the port.
        /// </summary>
        public bool SendJsonMesage(string message)
        {
            return sendToEventServices(message);
        }

        void connect()
        {
            // Runs connectAsync as a monitored fire-and-forget task, so callers (the receiver and
            // keep-alive loops included) never wait for the connection.
            TaskMonitor.Create(connectAsync);
        }

        /// <summary>
        /// Try to connect to the server, and manager keep alive and receive event are started on a task.
        /// If connection fails, the app event "SERVER_EVENT_DISCONNECTED" is fired after 1 second.
        /// 
        /// App event "SERVER_EVENT_CONNECTING" is fired at start of the task.
        /// App event "SERVER_EVENT_CONNECTED" is fired 1 second after the connection.
        /// </summary>
        async Task connectAsync()
        {
            try
            {
                await _semaphoreSlim.WaitAsync();
                // important event app
                // --> Fire CW connecting to TWS server
                sendNewEventToApp("SERVER_EVENT_CONNECTING");

                // When already connected, only the current token is announced (XML on 9002, JSON
                // otherwise), and CONNECTED is raised at once rather than after a second.
                if (_tcpIsConnected)
                {
                    // already connected!
                    sendToEventServices(_port == 9002 ? string.Format(_connection_message, _genericApplicationEvent.TokenGuid, _application) : JsonConvert.SerializeObject(new CGenericEvent { genericApplicationEvent = _genericApplicationEvent }));
                    sendNewEventToApp("SERVER_EVENT_CONNECTED");
                    return;
                }

                if (!_tcpIsConnected)
                    _tcpIsConnected = connectToEventService();

                if (_tcpIsConnected)
                {
                    // Started before the receiver; later calls find the loop already running and
                    // do nothing.
                    keepAliveEventServices();

                    #region IO

                    // A previous receiver means this is a reconnection. The token source is
                    // renewed because the old one may be cancelled, and the buffer and offsets are
                    // reset so leftover partial data from the dead socket is not parsed together
                    // with new bytes.
                    if (_receiverTask != null)
                    {
                        _tokenSource = new CancellationTokenSource();
                        _buffer = new byte[_messageBufferSize];
                        _dataOffset = 0;
                        _nextEvent = string.Empty;
                    }
                    // The receiver blocks on reads on its own task; connectAsync does not wait for
                    // it.
                    _receiverTask = Task.Factory.StartNew(() => { receiveFromEventServices(); }, _tokenSource.Token);

                    // envoi des requetes d'initialisation aprés ouverture de la connexion.
                    foreach (string id in _tokenGuid_Keeper)
                    {
                        // Each stored token is announced in turn, so the shared identification
                        // object ends up holding the last token in the list.
                        _genericApplicationEvent.TokenGuid = id;
                        CGenericEvent et = new CGenericEvent
                        {
                            genericApplicationEvent = _genericApplicationEvent
                        };

                        // sérialisation
                        string str = _port == 9002 ? string.Format(_connection_message, id, _application) : JsonConvert.SerializeObject(et);
                        // envoi au serveur
                        sendToEventServices(str);
                    }

                    #endregion

                    // important event app
                    // --> Fire CW connected to TWS server
                    sendNewEventToApp("SERVER_EVENT_CONNECTED", 1000);
                }
                else
                {
                    // Failure reports DISCONNECTED after one second; nothing here schedules a
                    // retry.
                    sendNewEventToApp("SERVER_EVENT_DISCONNECTED", 1000);
                }
            }
            finally
            {
                // In finally, so an exception or the early return above never blocks later
                // connection attempts.
                _semaphoreSlim.Release();
            }
        }

        /// <summary>
        /// Tears down only while marked connected, but raises DISCONNECTED on every call, including
        /// repeated ones.
        /// </summary>
        private void disconnect()
        {
            lock (_semaphoreSlimKeepAlive)
            {
                if (_tcpIsConnected)
                {
                    _tcpIsConnected = false;

                    // Closing the stream and socket makes a blocked Read or Receive in the
                    // receiver throw, which drives it into its reconnect path.
                    _tokenSource.Cancel();
                    _sslStream?.Close();
                    _tcpClient?.Close();
                }

                // important event app
                // --> Fire CW disconnected to TWS server
                sendNewEventToApp("SERVER_EVENT_DISCONNECTED");
            }
        }

        private bool connectToEventService()
        {
            bool connection = false;

            try
            {
                // A new IPv4 socket is created on each attempt and replaces the previous socket
                // object.
                _tcpClient = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                // Waits up to 15 seconds. On timeout the result stays false. If ConnectAsync
                // faults, Wait throws an AggregateException, which the outer catch logs before
                // returning false.
                bool isConnected = _tcpClient.ConnectAsync(_servername, _port).Wait(System.TimeSpan.FromSeconds(15));

                if (isConnected)
                {
                    _localIp = _tcpClient.LocalEndPoint.ToString().Split(':')[0];

                    connection = true;
                }

                // TLS wraps the already connected socket, and the server name given to Init is the
                // name the certificate is checked against.
                if (connection && IsTls)
                {
                    _sslStream = new SslStream(
                        new NetworkStream(_tcpClient),
                        false,
                        new RemoteCertificateValidationCallback(ValidateServerCertificate),
                        null);

                    try
                    {
                        _sslStream.AuthenticateAsClient(_servername);
                    }
                    catch (AuthenticationException e)
                    {
                        CLogger.Error(e);
                        if (e.InnerException != null)
                            CLogger.Error("Inner exception: {0}", e.InnerException.Message);

                        CLogger.Error("Authentication failed - closing the connection.");
                        // Returning false here keeps _tcpIsConnected false, so connectAsync
                        // reports DISCONNECTED.
                        _tcpClient.Close();
                        return false;
                    }
                }

                return connection;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

            return connection;
        }

        /// <summary>
        /// A certificate is accepted only when there are no policy errors; any chain or name error
        /// is logged and ends the handshake with an AuthenticationException.
        /// </summary>
        private bool ValidateServerCertificate(
              object sender,
              X509Certificate certificate,
              X509Chain chain,
              SslPolicyErrors sslPolicyErrors)
        {
            if (sslPolicyErrors == SslPolicyErrors.None)
                return true;

            CLogger.Warn("Certificate errors: {0}", sslPolicyErrors);

            // Do not allow this client to communicate with unauthenticated servers.
            return false;
        }

        private void receiveFromEventServices()
        {
            try
            {
                int n_error = 0;

                while (true)
                {
                    // The port 9002 path appends at _dataOffset so partial packets accumulate, and
                    // it reads from the socket directly rather than from _sslStream.
                    if (_port == 9002)
                    {
                        int byteReceivedCount = _tcpClient.Receive(_buffer, _dataOffset, _buffer.Length - _dataOffset, SocketFlags.None);

                        // Zero bytes means the peer closed the connection. The loop ends, and the
                        // throw below triggers a reconnect.
                        if (byteReceivedCount == 0)
                        {
                            break;
                        }

                        _dataOffset += byteReceivedCount;

                        getPacketToReceiveTo9002();
                    }
                    else
                    {
                        int byteReceivedCount = 0;

                        if (IsTls)
                        {
                            // Other ports read into the start of the buffer; getPacketToReceive
                            // decodes each chunk and appends it to _nextEvent.
                            byteReceivedCount = _sslStream.Read(_buffer, 0, _buffer.Length);
                        }
                        else
                        {
                            byteReceivedCount = _tcpClient.Receive(_buffer, _buffer.Length, SocketFlags.None);
                        }

                        if (byteReceivedCount > 0)
                        {
                            getPacketToReceive(byteReceivedCount);
                        }
                        else
                        {
                            // An empty read does not end the loop at once; it ends only when
                            // n_error reaches a multiple of 10000, that is, on the 10000th empty
                            // read.
                            if (++n_error % 10000 == 0)
                            {
                                break;
                            }
                        }
                    }
                }

                CLogger.Warn(string.Format("({0}) byteReceivedCount can not be 0", n_error));
                // Every exit from the loop ends in this throw, so the catch below always runs.
                throw new Exception("byteReceivedCount can not be 0");
            }

            catch
            {
                // disconnect must come first: it clears _tcpIsConnected, so connectAsync opens a
                // new socket instead of taking the already-connected branch.
                disconnect();
                connect();
            }
        }

        #region PROTOCOLE

        private void getPacketToReceive(int byteReceivedCount)
        {
            _nextEvent += Encoding.UTF8.GetString(_buffer, 0, byteReceivedCount);

            while (_nextEvent.Contains(EVENT_SEPARATOR))
            {
                // With "A\0B\0C" pending, the loop raises "A" and then "B"; "C" waits for a later
                // separator.
                string nextEvent = _nextEvent.Split(EVENT_SEPARATOR.ToCharArray())[0];

                sendNewEventToApp(nextEvent);
                // Drops the event just raised plus its one-character separator.
                _nextEvent = _nextEvent.Remove(0, nextEvent.Length + 1);
            }
        }

        /// <summary>
        /// Parses port 9002 packets. The header is the delimiter bytes followed by a big-endian
        /// three-byte length that counts the whole packet, header included.
        /// </summary>
        private void getPacketToReceiveTo9002()
        {
            byte[] delimiterBytes = Encoding.UTF8.GetBytes(_delimiter);

            try
            {
                byte[] rawBuffer = null;

                bool keepLooping = false;
                bool waitForMore = false;

                int maxSize = delimiterBytes.Length + 3;

                do
                {
                    rawBuffer = null;

                    // Needs more bytes than the header alone; with exactly 21 bytes buffered the
                    // method waits for more data.
                    if (_dataOffset > maxSize)
                    {
                        for (int i = 0; i < delimiterBytes.Length; i++)
                        {
                            if (delimiterBytes[i] != _buffer[i])
                            {
                                throw new Exception("Message delimiter is different from Host delimiter.");
                            }
                        }

                        // Header bytes 0x00 0x01 0x2C give 300: a 300-byte packet carrying 279
                        // payload bytes.
                        int messageSize = (_buffer[delimiterBytes.Length] << 16) + (_buffer[delimiterBytes.Length + 1] << 8) + _buffer[delimiterBytes.Length + 2];

                        // Over 16 KB throws; the catch below logs and rethrows, and the receiver
                        // then reconnects.
                        if (messageSize > _messageBufferSize)
                        {
                            throw new Exception("Message length is greater than Host maximum message length.");
                        }

                        // Exactly one packet is buffered. It is extracted now and raised after the
                        // loop, and the buffer is then reset.
                        if (messageSize == _dataOffset)
                        {
                            rawBuffer = getRawBuffer(messageSize, maxSize);

                            keepLooping = false;

                            waitForMore = false;
                        }

                        else if (messageSize < _dataOffset)
                        {
                            // More than one packet is buffered. The first is raised now, and the
                            // loop repeats on the remaining bytes, which getRawBuffer moved to the
                            // front.
                            rawBuffer = getRawBuffer(messageSize, maxSize);

                            keepLooping = true;

                            waitForMore = false;

                            fireOnReceived(rawBuffer);
                        }

                        else if (messageSize > _dataOffset)
                        {
                            // Only part of a packet has arrived. The buffer grows to the full
                            // packet size if needed, and the next Receive continues at
                            // _dataOffset.
                            if (messageSize > _buffer.Length)
                            {
                                Array.Resize(ref _buffer, messageSize);
                            }

                            keepLooping = false;

                            waitForMore = true;
                        }
                    }

                    else
                    {
                        // Fewer bytes than a header have arrived; the buffer keeps room for at
                        // least one more header.
                        if (_buffer.Length - _dataOffset < maxSize)
                        {
                            Array.Resize(ref _buffer, _buffer.Length + maxSize);
                        }

                        keepLooping = false;

                        waitForMore = true;
                    }
                }
                while (keepLooping);

                // Raises only the packet from the last iteration. Earlier packets were raised
                // inside the loop, and each iteration resets rawBuffer, so nothing is raised
                // twice.
                if (rawBuffer != null)
                {
                    fireOnReceived(rawBuffer);
                }

                if (rawBuffer != null && !waitForMore)
                {
                    // A full reset happens only when the buffered data ended exactly on a packet
                    // boundary.
                    _buffer = new byte[_messageBufferSize];
                    _dataOffset = 0;
                    _messageBufferRemaining = _messageBufferSize;
                }

                else if

                    (waitForMore)
                {
                    _messageBufferRemaining = _buffer.Length;
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                throw;
            }
        }

        /// <summary>
        /// The event is raised on a thread-pool task after the delay, so it can arrive after events
        /// raised directly in the meantime.
        /// </summary>
        private void sendNewEventToApp(string newEvent, int delay)
        {
            TaskMonitor.Create(() => sendNewEventToAppAsync(newEvent, delay));
        }

        private async Task sendNewEventToAppAsync(string newEvent, int delay)
        {
            await Task.Delay(delay);
            sendNewEventToApp(newEvent);
        }

        private void sendNewEventToApp(string newEvent)
        {
            // important event
            OnEvent?.Invoke(newEvent);
        }

        #endregion

        #region TRAME

        private byte[] getPacketToSend(string message)
        {
            byte[] pack = null;

            try
            {
                // Framing for ports other than 9002: the text, then the delimiter, then one NUL
                // character.
                message += _delimiter + EVENT_SEPARATOR;

                pack = Encoding.UTF8.GetBytes(message);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }

            return pack;
        }

        /// <summary>
        /// Builds a 9002 packet: delimiter bytes, then the total length in big-endian order, then
        /// the payload. A 100-byte payload gives 121, written as 0x00 0x00 0x79. The masks select
        /// the high, middle and low byte.
        /// </summary>
        private byte[] getPacketToSendTo9002(string message)
        {
            byte[] delimiterBytes = Encoding.UTF8.GetBytes(_delimiter);

            int delimiterLength = delimiterBytes.Length + 3;

            byte[] JBytes = Encoding.UTF8.GetBytes(message);

            byte[] rawBuffer = new byte[JBytes.Length + delimiterLength];

            for (int i = 0; i < delimiterBytes.Length; i++)
            {
                rawBuffer[i] = delimiterBytes[i];
            }

            rawBuffer[delimiterBytes.Length] = Convert.ToByte((rawBuffer.Length & 16711680) >> 16);
            rawBuffer[delimiterBytes.Length + 1] = Convert.ToByte((rawBuffer.Length & 65280) >> 8);
            rawBuffer[delimiterBytes.Length + 2] = Convert.ToByte(rawBuffer.Length & 255);

            Array.Copy(JBytes, 0, rawBuffer, delimiterLength, JBytes.Length);

            return rawBuffer;
        }


        /// <summary>
        /// Frames the message for the port and writes it to the TLS stream or the socket. Any
        /// exception, such as a missing stream or a closed socket, returns false without
        /// disconnecting; the keep-alive loop acts on that result.
        /// </summary>
        private bool sendToEventServices(string message)
        {
            try
            {
                byte[] pack = null;

                if (_port == 9002)
                {
                    pack = getPacketToSendTo9002(message);
                }
                else
                {
                    pack = getPacketToSend(message);
                }

                if (IsTls)
                {
                    _sslStream.Write(pack);
                }
                else
                {
                    _tcpClient.Send(pack);
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Start keepalive monitor to prevent client going to sleep.
        /// Launch a task that send to event service the "looping message".
        /// </summary>
        private void keepAliveEventServices()
        {
            try
            {
                lock (_semaphoreSlimKeepAlive)
                {
                    if (!_keepaliveIsActivated)
                    {
                        _keepaliveIsActivated = true;

                        // Each iteration holds the semaphore, waits 30 seconds, then sends the
                        // keep-alive message. A failed send triggers disconnect and then connect.
                        Task.Run(async () =>
                        {
                            while (_keepaliveIsActivated)
                            {
                                try
                                {
                                    await _semaphoreSlimKeepAlive.WaitAsync();

                                    await System.Threading.Tasks.Task.Delay(1000 * 30);

                                    if (!sendToEventServices(_looping_message))
                                    {
                                        disconnect();
                                        connect();
                                    }
                                }
                                finally
                                {
                                    _semaphoreSlimKeepAlive.Release();
                                }
                            }
                        });
                    }
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }

        private void stopKeepAliveEventServices()
        {
        }

        /// <summary>
        /// Copies the payload after the header into a new array, moves the bytes after the packet
        /// into a fresh buffer and lowers _dataOffset. With 500 bytes buffered and a 300-byte
        /// packet, it returns 279 bytes and leaves _dataOffset at 200.
        /// </summary>
        private byte[] getRawBuffer(int messageLength, int delimiterSize)
        {
            byte[] rawBuffer = null;

            rawBuffer = new byte[messageLength - delimiterSize];

            Array.Copy(_buffer, delimiterSize, rawBuffer, 0, rawBuffer.Length);

            // The new buffer is the old capacity minus the packet length, so capacity shrinks with
            // each extraction; the partial-packet branch enlarges it again when needed.
            byte[] tmpArrayBuffer = new byte[_buffer.Length - messageLength];

            Array.Copy(_buffer, messageLength, tmpArrayBuffer, 0, tmpArrayBuffer.Length);

            _buffer = tmpArrayBuffer;

            _dataOffset -= messageLength;

            return rawBuffer;
        }

        private void fireOnReceived(byte[] rawBuffer)
        {
            string message = Encoding.UTF8.GetString(rawBuffer, 0, rawBuffer.Length);

            sendNewEventToApp(message);
        }
        #endregion

        #region EVENT
        private void onInactivityTimeUpdated(NotificationMessage<bool> obj)
        {
            // A null message leaves the flag false.
            _isTWSInInactivity = ((GenericMessage<bool>)obj)?.Content ?? false;
        }

        /// <summary>
        /// A replacement template must keep the {0} and {1} placeholders, because connectAsync
        /// formats it with the token and the application.
        /// </summary>
        public string Connection_message { get => _connection_message; set => _connection_message = value; }
        #endregion
    }
}
