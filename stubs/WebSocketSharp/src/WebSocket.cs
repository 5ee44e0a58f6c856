// Stand-in for websocket-sharp (not served): a WebSocket client with the library's event model
// (OnOpen, OnMessage, OnError, OnClose; Connect and Close block until done), over
// System.Net.WebSockets.ClientWebSocket. Text messages only.
using System;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace WebSocketSharp
{
    public class MessageEventArgs : EventArgs
    {
        internal MessageEventArgs(string data) { Data = data; }
        public string Data { get; private set; }
    }

    public class ErrorEventArgs : EventArgs
    {
        internal ErrorEventArgs(string message, Exception exception) { Message = message; Exception = exception; }
        public string Message { get; private set; }
        public Exception Exception { get; private set; }
    }

    public class CloseEventArgs : EventArgs
    {
        internal CloseEventArgs(ushort code, string reason) { Code = code; Reason = reason; }
        public ushort Code { get; private set; }
        public string Reason { get; private set; }
    }

    public class WebSocket : IDisposable
    {
        private readonly Uri _url;
        private ClientWebSocket _socket;
        private readonly SemaphoreSlim _sendLock = new SemaphoreSlim(1, 1);

        public event EventHandler OnOpen;
        public event EventHandler<MessageEventArgs> OnMessage;
        public event EventHandler<ErrorEventArgs> OnError;
        public event EventHandler<CloseEventArgs> OnClose;

        public WebSocket(string url, params string[] protocols)
        {
            _url = new Uri(url);
        }

        public bool IsAlive => _socket != null && _socket.State == WebSocketState.Open;

        public void Connect()
        {
            _socket = new ClientWebSocket();
            try
            {
                _socket.ConnectAsync(_url, CancellationToken.None).GetAwaiter().GetResult();
            }
            catch (Exception exception)
            {
                OnError?.Invoke(this, new ErrorEventArgs(exception.Message, exception));
                OnClose?.Invoke(this, new CloseEventArgs(1006, exception.Message));
                return;
            }
            OnOpen?.Invoke(this, EventArgs.Empty);
            Task.Run(receiveLoop);
        }

        public void Send(string data)
        {
            if (!IsAlive)
            {
                OnError?.Invoke(this, new ErrorEventArgs("The current state of the connection is not Open.", null));
                return;
            }
            var bytes = Encoding.UTF8.GetBytes(data);
            _sendLock.Wait();
            try
            {
                _socket.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None).GetAwaiter().GetResult();
            }
            catch (Exception exception)
            {
                OnError?.Invoke(this, new ErrorEventArgs(exception.Message, exception));
            }
            finally
            {
                _sendLock.Release();
            }
        }

        public void Close()
        {
            if (!IsAlive)
                return;
            try
            {
                _socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None).GetAwaiter().GetResult();
            }
            catch (Exception exception)
            {
                OnError?.Invoke(this, new ErrorEventArgs(exception.Message, exception));
            }
        }

        private async Task receiveLoop()
        {
            var buffer = new byte[8192];
            try
            {
                while (_socket.State == WebSocketState.Open || _socket.State == WebSocketState.CloseSent)
                {
                    using (var message = new MemoryStream())
                    {
                        WebSocketReceiveResult result;
                        do
                        {
                            result = await _socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                            message.Write(buffer, 0, result.Count);
                        }
                        while (!result.EndOfMessage);
                        if (result.MessageType == WebSocketMessageType.Close)
                        {
                            if (_socket.State == WebSocketState.CloseReceived)
                                await _socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None);
                            OnClose?.Invoke(this, new CloseEventArgs((ushort)(result.CloseStatus ?? WebSocketCloseStatus.NormalClosure), result.CloseStatusDescription));
                            return;
                        }
                        OnMessage?.Invoke(this, new MessageEventArgs(Encoding.UTF8.GetString(message.ToArray())));
                    }
                }
            }
            catch (Exception exception)
            {
                OnError?.Invoke(this, new ErrorEventArgs(exception.Message, exception));
                OnClose?.Invoke(this, new CloseEventArgs(1006, exception.Message));
            }
        }

        public void Dispose()
        {
            Close();
            _socket?.Dispose();
        }
    }
}
