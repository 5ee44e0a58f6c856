// Stand-in for the SignalR 2 server, which is not served: one client connection of the
// long-polling transport, with the client-method calls queued for it. Each message has a number;
// a poll names the last number the client got, and takes those after it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Microsoft.AspNet.SignalR.Hosting
{
    internal class CConnection
    {
        private readonly List<KeyValuePair<long, JToken>> _messages = new List<KeyValuePair<long, JToken>>();
        private long _last;
        private TaskCompletionSource<bool> _signal = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        private int _polls;
        private DateTime _lastSeen = DateTime.UtcNow;

        public CConnection(string id, List<string> hubs, INameValueCollection headers)
        {
            Id = id;
            Hubs = hubs;
            Headers = headers;
        }

        public string Id { get; private set; }

        public List<string> Hubs { get; private set; }

        public INameValueCollection Headers { get; set; }

        public bool Closed { get; private set; }

        /// <summary>
        /// How long the client has had no poll open.
        /// </summary>
        public TimeSpan IdleFor
        {
            get
            {
                lock (_messages)
                {
                    return _polls > 0 ? TimeSpan.Zero : DateTime.UtcNow - _lastSeen;
                }
            }
        }

        public void BeginPoll()
        {
            lock (_messages)
            {
                _polls++;
            }
        }

        public void EndPoll()
        {
            lock (_messages)
            {
                _polls--;
                _lastSeen = DateTime.UtcNow;
            }
        }

        public void Send(JToken message)
        {
            TaskCompletionSource<bool> signal;
            lock (_messages)
            {
                _last++;
                _messages.Add(new KeyValuePair<long, JToken>(_last, message));
                signal = _signal;
                _signal = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            }
            signal.TrySetResult(true);
        }

        public void Close()
        {
            TaskCompletionSource<bool> signal;
            lock (_messages)
            {
                Closed = true;
                signal = _signal;
            }
            signal.TrySetResult(true);
        }

        /// <summary>
        /// The messages after the number the client got, waiting up to timeout for one to come:
        /// the number of the last one and the messages.
        /// </summary>
        public async Task<Tuple<long, JArray>> Take(long after, TimeSpan timeout, CancellationToken cancel)
        {
            DateTime end = DateTime.UtcNow + timeout;
            while (true)
            {
                Task wait;
                lock (_messages)
                {
                    _messages.RemoveAll(m => m.Key <= after);
                    if (_messages.Count > 0 || Closed)
                    {
                        long last = _messages.Count > 0 ? _messages[_messages.Count - 1].Key : after;
                        return Tuple.Create(last, new JArray(_messages.Select(m => m.Value)));
                    }
                    wait = _signal.Task;
                }
                TimeSpan left = end - DateTime.UtcNow;
                if (left <= TimeSpan.Zero || cancel.IsCancellationRequested)
                {
                    return Tuple.Create(after, new JArray());
                }
                await Task.WhenAny(wait, Task.Delay(left, cancel));
            }
        }
    }
}
