// Stand-in for the outside AsterNET.ARI library, written from its callers in 017.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace AsterNET.ARI.Middleware
{
    /// <summary>
    /// Sends ARI REST calls (http://host:port/ari/...) with the endpoint's user in basic
    /// authentication; parameters go in the query string. A status outside 2xx throws
    /// AriException.
    /// </summary>
    public class RestActionConsumer
    {
        private readonly StasisEndpoint _endPoint;
        private readonly HttpClient _http;

        public RestActionConsumer(StasisEndpoint endPoint)
        {
            _endPoint = endPoint;
            _http = new HttpClient();
            _http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic",
                Convert.ToBase64String(Encoding.UTF8.GetBytes(endPoint.Username + ":" + endPoint.Password)));
        }

        private string BuildUrl(string path, Dictionary<string, object> parameters)
        {
            StringBuilder url = new StringBuilder(_endPoint.AriEndPoint + path);
            char sep = '?';
            if (parameters != null)
            {
                foreach (KeyValuePair<string, object> p in parameters)
                {
                    // Parameters left null are not sent, so Asterisk applies its own default.
                    if (p.Value == null)
                        continue;
                    url.Append(sep).Append(p.Key).Append('=').Append(Uri.EscapeDataString(Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture)));
                    sep = '&';
                }
            }
            return url.ToString();
        }

        public async Task<string> SendAsync(string method, string path, Dictionary<string, object> parameters)
        {
            using (HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(method), BuildUrl(path, parameters)))
            using (HttpResponseMessage response = await _http.SendAsync(request).ConfigureAwait(false))
            {
                string body = response.Content == null ? "" : await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                if ((int)response.StatusCode < 200 || (int)response.StatusCode > 299)
                    throw new AriException(method + " " + path + ": " + (int)response.StatusCode + " " + body, (int)response.StatusCode);
                return body;
            }
        }

        public async Task<T> SendAsync<T>(string method, string path, Dictionary<string, object> parameters)
        {
            string body = await SendAsync(method, path, parameters).ConfigureAwait(false);
            return string.IsNullOrEmpty(body) ? default(T) : JsonConvert.DeserializeObject<T>(body);
        }
    }

    /// <summary>
    /// The ARI events WebSocket of one Stasis application: every text message is handed to
    /// OnMessageReceived.
    /// </summary>
    public class WebSocketEventProducer
    {
        private readonly StasisEndpoint _endPoint;
        private readonly string _application;
        private readonly bool _subscribeAllEvents;
        private readonly bool _ssl;

        private ClientWebSocket _socket;
        private CancellationTokenSource _cts;
        private bool _autoReconnect;
        private int _autoReconnectDelay;
        private volatile bool _stopped;

        public event EventHandler<string> OnMessageReceived;

        public WebSocketEventProducer(StasisEndpoint endPoint, string application, bool subscribeAllEvents, bool ssl)
        {
            _endPoint = endPoint;
            _application = application;
            _subscribeAllEvents = subscribeAllEvents;
            _ssl = ssl;
        }

        public bool Connected
        {
            get { ClientWebSocket s = _socket; return s != null && s.State == WebSocketState.Open; }
        }

        private Uri EventsUri()
        {
            string url = ((_ssl || _endPoint.Ssl) ? "wss" : "ws") + "://" + _endPoint.Host + ":" + _endPoint.Port + "/ari/events"
                + "?app=" + Uri.EscapeDataString(_application ?? "")
                + "&api_key=" + Uri.EscapeDataString(_endPoint.Username + ":" + _endPoint.Password);
            if (_subscribeAllEvents)
                url += "&subscribeAll=true";
            return new Uri(url);
        }

        public void Connect(bool autoReconnect, int autoReconnectDelay)
        {
            _autoReconnect = autoReconnect;
            _autoReconnectDelay = autoReconnectDelay;
            _stopped = false;
            Open().GetAwaiter().GetResult();
        }

        private async Task Open()
        {
            ClientWebSocket socket = new ClientWebSocket();
            CancellationTokenSource cts = new CancellationTokenSource();
            try
            {
                await socket.ConnectAsync(EventsUri(), cts.Token).ConfigureAwait(false);
            }
            catch
            {
                socket.Dispose();
                throw;
            }
            _socket = socket;
            _cts = cts;
            Task.Run(() => ReceiveLoop(socket, cts.Token));
        }

        private async Task ReceiveLoop(ClientWebSocket socket, CancellationToken token)
        {
            byte[] buffer = new byte[8192];
            try
            {
                while (socket.State == WebSocketState.Open && !token.IsCancellationRequested)
                {
                    using (MemoryStream message = new MemoryStream())
                    {
                        WebSocketReceiveResult result;
                        do
                        {
                            result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), token).ConfigureAwait(false);
                            if (result.MessageType == WebSocketMessageType.Close)
                                break;
                            message.Write(buffer, 0, result.Count);
                        } while (!result.EndOfMessage);
                        if (result.MessageType == WebSocketMessageType.Close)
                            break;
                        if (result.MessageType == WebSocketMessageType.Text)
                        {
                            string text = Encoding.UTF8.GetString(message.ToArray());
                            try
                            {
                                OnMessageReceived?.Invoke(this, text);
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine("ARI event not read: " + ex.Message);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            if (!_stopped && _autoReconnect)
                await Reconnect().ConfigureAwait(false);
        }

        /// <summary>
        /// Opens the socket again every autoReconnectDelay seconds until it opens or Disconnect; no
        /// thread is held while it waits, so it keeps no stopping program alive.
        /// </summary>
        private async Task Reconnect()
        {
            while (!_stopped)
            {
                await Task.Delay(Math.Max(_autoReconnectDelay, 0) * 1000).ConfigureAwait(false);
                if (_stopped)
                    return;
                try
                {
                    await Open().ConfigureAwait(false);
                    return;
                }
                catch (Exception)
                {
                }
            }
        }

        public void Disconnect()
        {
            _stopped = true;
            ClientWebSocket socket = _socket;
            _socket = null;
            if (socket == null)
                return;
            try
            {
                if (socket.State == WebSocketState.Open)
                    socket.CloseAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None).Wait(2000);
            }
            catch (Exception)
            {
            }
            try { _cts?.Cancel(); } catch (Exception) { }
            socket.Dispose();
        }
    }
}
