// Stand-in for the SignalR 2 server (Microsoft.AspNet.SignalR.Core and its OWIN self-host), which is
// not served: an HttpListener that speaks the SignalR 2 long-polling transport the served client
// Microsoft.AspNet.SignalR.Client 2.4.2 falls back to (negotiate, connect, poll, reconnect, start,
// send, abort, ping). Negotiate offers no WebSockets, and the server-sent events transport is
// refused, so the client takes long polling. Hubs are the Hub types of the loaded assemblies, found
// by their class name; one hub object is built per call.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNet.SignalR.Hubs;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Microsoft.AspNet.SignalR.Hosting
{
    internal class CHubHost : IDisposable
    {
        // SignalR 2's default timeouts, told to the client by negotiate.
        private static readonly TimeSpan ConnectionTimeout = TimeSpan.FromSeconds(110);
        private static readonly TimeSpan DisconnectTimeout = TimeSpan.FromSeconds(30);
        private const string LongPolling = "longPolling";

        internal static readonly JsonSerializer Serializer = JsonSerializer.CreateDefault();

        private readonly HttpListener _listener = new HttpListener();
        private readonly List<string> _paths;
        private readonly CancellationTokenSource _stop = new CancellationTokenSource();
        private readonly ConcurrentDictionary<string, CConnection> _connections = new ConcurrentDictionary<string, CConnection>(StringComparer.Ordinal);
        private readonly Dictionary<string, HashSet<string>> _groups = new Dictionary<string, HashSet<string>>(StringComparer.Ordinal);
        private readonly ConcurrentDictionary<string, Type> _hubTypes = new ConcurrentDictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
        private Timer _sweeper;

        public CHubHost(string url, List<string> paths)
        {
            _paths = paths.Select(p => "/" + p.Trim('/')).ToList();
            _listener.Prefixes.Add(url.TrimEnd('/') + "/");
        }

        public void Start()
        {
            _listener.Start();
            _sweeper = new Timer(sweep, null, 1000, 1000);
            Task.Run(acceptLoop);
        }

        public void Dispose()
        {
            _stop.Cancel();
            _sweeper?.Dispose();
            try
            {
                _listener.Close();
            }
            catch (Exception)
            {
            }
        }

        private async Task acceptLoop()
        {
            while (!_stop.IsCancellationRequested)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception)
                {
                    if (_stop.IsCancellationRequested || !_listener.IsListening)
                        break;
                    continue;
                }
                var _ = Task.Run(() => handle(context));
            }
        }

        #region Requests

        private async Task handle(HttpListenerContext context)
        {
            try
            {
                string path = context.Request.Url.AbsolutePath;
                // As SignalR, the request is told by the end of its path, under the mapped path.
                if (!_paths.Any(p => path.StartsWith(p + "/", StringComparison.OrdinalIgnoreCase)))
                {
                    reply(context, 404, null);
                    return;
                }

                NameValueCollection query = context.Request.QueryString;
                string action = path.Substring(path.LastIndexOf('/') + 1).ToLowerInvariant();
                string id = query["connectionToken"] ?? query["connectionId"];
                CHeaders headers = new CHeaders(context.Request.Headers);

                switch (action)
                {
                    case "negotiate":
                        reply(context, 200, negotiate(query, path));
                        break;
                    case "connect":
                        if (query["transport"] != LongPolling)
                        {
                            reply(context, 400, null);
                            break;
                        }
                        CConnection connection = new CConnection(id, hubNames(query["connectionData"]), headers);
                        _connections[id] = connection;
                        await raise(connection, headers, hub => hub.OnConnected());
                        reply(context, 200, new JObject { ["C"] = "0", ["S"] = 1, ["M"] = new JArray() });
                        break;
                    case "reconnect":
                    case "poll":
                        await poll(context, id, query, headers, action == "reconnect");
                        break;
                    case "start":
                        reply(context, 200, new JObject { ["Response"] = "started" });
                        break;
                    case "ping":
                        reply(context, 200, new JObject { ["Response"] = "pong" });
                        break;
                    case "send":
                        reply(context, 200, await send(context, id, headers));
                        break;
                    case "abort":
                        await disconnect(id, true);
                        reply(context, 200, null);
                        break;
                    default:
                        reply(context, 400, null);
                        break;
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError("SignalR host: {0}", ex);
                try
                {
                    reply(context, 500, null);
                }
                catch (Exception)
                {
                }
            }
        }

        private JObject negotiate(NameValueCollection query, string path)
        {
            string id = Guid.NewGuid().ToString();
            return new JObject
            {
                ["Url"] = path.Substring(0, path.LastIndexOf('/')),
                ["ConnectionToken"] = id,
                ["ConnectionId"] = id,
                ["KeepAliveTimeout"] = 20.0,
                ["DisconnectTimeout"] = DisconnectTimeout.TotalSeconds,
                ["ConnectionTimeout"] = ConnectionTimeout.TotalSeconds,
                ["TryWebSockets"] = false,
                ["ProtocolVersion"] = query["clientProtocol"] ?? "1.5",
                ["TransportConnectTimeout"] = 5.0,
                ["LongPollDelay"] = 0.0
            };
        }

        private async Task poll(HttpListenerContext context, string id, NameValueCollection query, CHeaders headers, bool reconnect)
        {
            CConnection connection;
            if (!_connections.TryGetValue(id, out connection))
            {
                // A connection the host no longer knows (it timed out, or the host restarted) comes back.
                connection = new CConnection(id, hubNames(query["connectionData"]), headers);
                _connections[id] = connection;
                reconnect = true;
            }
            connection.Headers = headers;
            if (reconnect)
            {
                await raise(connection, headers, hub => hub.OnReconnected());
            }

            long after;
            long.TryParse(query["messageId"], out after);
            connection.BeginPoll();
            try
            {
                Tuple<long, JArray> taken = await connection.Take(after, ConnectionTimeout, _stop.Token);
                if (connection.Closed)
                {
                    reply(context, 200, new JObject { ["D"] = 1 });
                }
                else
                {
                    reply(context, 200, new JObject { ["C"] = taken.Item1.ToString(), ["M"] = taken.Item2 });
                }
            }
            finally
            {
                connection.EndPoll();
            }
        }

        private async Task<JObject> send(HttpListenerContext context, string id, CHeaders headers)
        {
            string body;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            string data = formValue(body, "data");
            JObject invocation = JObject.Parse(data);
            JObject response = new JObject { ["I"] = invocation["I"] };
            try
            {
                string hubName = (string)invocation["H"];
                string methodName = (string)invocation["M"];
                JArray args = invocation["A"] as JArray ?? new JArray();

                Type hubType = findHub(hubName);
                if (hubType == null)
                    throw new InvalidOperationException("'" + hubName + "' Hub could not be resolved.");
                MethodInfo method = hubType.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                    .FirstOrDefault(m => string.Equals(m.Name, methodName, StringComparison.OrdinalIgnoreCase)
                                         && !m.IsSpecialName
                                         && m.GetParameters().Length == args.Count
                                         && isHubMethod(m));
                if (method == null)
                    throw new InvalidOperationException("'" + methodName + "' method could not be resolved on hub '" + hubName + "'.");

                ParameterInfo[] parameters = method.GetParameters();
                object[] values = new object[parameters.Length];
                for (int i = 0; i < parameters.Length; i++)
                {
                    values[i] = args[i].ToObject(parameters[i].ParameterType, Serializer);
                }

                Hub hub = build(hubType, id, headers);
                object result;
                try
                {
                    result = method.Invoke(hub, values);
                }
                catch (TargetInvocationException ex)
                {
                    throw ex.InnerException;
                }
                if (result is Task task)
                {
                    await task;
                    result = method.ReturnType.IsGenericType ? task.GetType().GetProperty("Result").GetValue(task) : null;
                }
                if (method.ReturnType != typeof(void) && method.ReturnType != typeof(Task))
                {
                    response["R"] = result == null ? JValue.CreateNull() : JToken.FromObject(result, Serializer);
                }
            }
            catch (Exception ex)
            {
                response["E"] = ex.Message;
            }
            return response;
        }

        private static void reply(HttpListenerContext context, int status, JToken body)
        {
            HttpListenerResponse response = context.Response;
            response.StatusCode = status;
            byte[] bytes = body == null ? new byte[0] : Encoding.UTF8.GetBytes(body.ToString(Formatting.None));
            response.ContentType = "application/json; charset=UTF-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.OutputStream.Close();
        }

        private static string formValue(string body, string name)
        {
            foreach (string pair in body.Split('&'))
            {
                int equal = pair.IndexOf('=');
                string key = equal < 0 ? pair : pair.Substring(0, equal);
                if (unescape(key) == name)
                    return equal < 0 ? "" : unescape(pair.Substring(equal + 1));
            }
            return null;
        }

        private static string unescape(string value)
        {
            return Uri.UnescapeDataString(value.Replace('+', ' '));
        }

        #endregion

        #region Hubs

        private List<string> hubNames(string connectionData)
        {
            List<string> names = new List<string>();
            if (!string.IsNullOrEmpty(connectionData))
            {
                foreach (JToken hub in JArray.Parse(connectionData))
                {
                    JProperty name = ((JObject)hub).Properties().FirstOrDefault(p => string.Equals(p.Name, "name", StringComparison.OrdinalIgnoreCase));
                    Type type = name == null ? null : findHub((string)name.Value);
                    if (type != null)
                        names.Add(type.Name);
                }
            }
            return names;
        }

        private Type findHub(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            return _hubTypes.GetOrAdd(name, n =>
            {
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] types;
                    try
                    {
                        types = assembly.GetTypes();
                    }
                    catch (ReflectionTypeLoadException ex)
                    {
                        types = ex.Types.Where(t => t != null).ToArray();
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                    // A type whose base class can't be loaded (a WPF control under Mono) throws here: its assembly is skipped.
                    Type found;
                    try
                    {
                        found = types.FirstOrDefault(t => typeof(Hub).IsAssignableFrom(t) && !t.IsAbstract && string.Equals(t.Name, n, StringComparison.OrdinalIgnoreCase));
                    }
                    catch (TypeLoadException)
                    {
                        continue;
                    }
                    if (found != null)
                        return found;
                }
                return null;
            });
        }

        // Methods the hub itself declares: not those of Hub (OnConnected...) nor of object.
        private static bool isHubMethod(MethodInfo method)
        {
            Type declaring = method.GetBaseDefinition().DeclaringType;
            return declaring != typeof(object) && declaring.Assembly != typeof(Hub).Assembly;
        }

        private Hub build(Type hubType, string connectionId, INameValueCollection headers)
        {
            Hub hub = (Hub)Activator.CreateInstance(hubType);
            hub.Context = new HubCallerContext(connectionId, headers);
            hub.Groups = new CGroupManager(this, hubType.Name);
            hub.SetClients(new CClientsFactory(this, hubType.Name, connectionId));
            return hub;
        }

        private async Task raise(CConnection connection, INameValueCollection headers, Func<Hub, Task> call)
        {
            foreach (string hubName in connection.Hubs)
            {
                try
                {
                    await call(build(findHub(hubName), connection.Id, headers));
                }
                catch (Exception ex)
                {
                    Trace.TraceError("SignalR host: {0}", ex);
                }
            }
        }

        private async Task disconnect(string id, bool stopCalled)
        {
            CConnection connection;
            if (id != null && _connections.TryRemove(id, out connection))
            {
                connection.Close();
                await raise(connection, connection.Headers, hub => hub.OnDisconnected(stopCalled));
                lock (_groups)
                {
                    foreach (HashSet<string> members in _groups.Values)
                        members.Remove(id);
                }
            }
        }

        // Connections whose client has not polled for DisconnectTimeout are gone.
        private void sweep(object state)
        {
            foreach (CConnection connection in _connections.Values.Where(c => c.IdleFor > DisconnectTimeout).ToList())
            {
                disconnect(connection.Id, false).Wait();
            }
        }

        #endregion

        #region Clients and groups

        internal IEnumerable<string> HubConnections(string hubName)
        {
            return _connections.Values.Where(c => c.Hubs.Contains(hubName, StringComparer.OrdinalIgnoreCase)).Select(c => c.Id).ToList();
        }

        internal IEnumerable<string> GroupMembers(string hubName, string groupName)
        {
            lock (_groups)
            {
                HashSet<string> members;
                return _groups.TryGetValue(groupKey(hubName, groupName), out members) ? members.ToList() : new List<string>();
            }
        }

        internal void AddToGroup(string hubName, string connectionId, string groupName)
        {
            lock (_groups)
            {
                string key = groupKey(hubName, groupName);
                HashSet<string> members;
                if (!_groups.TryGetValue(key, out members))
                {
                    members = new HashSet<string>(StringComparer.Ordinal);
                    _groups[key] = members;
                }
                members.Add(connectionId);
            }
        }

        internal void RemoveFromGroup(string hubName, string connectionId, string groupName)
        {
            lock (_groups)
            {
                HashSet<string> members;
                if (_groups.TryGetValue(groupKey(hubName, groupName), out members))
                    members.Remove(connectionId);
            }
        }

        private static string groupKey(string hubName, string groupName)
        {
            return hubName.ToLowerInvariant() + "." + groupName;
        }

        /// <summary>
        /// Queues the call of a client method for each of the connections; they get it on their
        /// next poll.
        /// </summary>
        internal Task Invoke(string hubName, IEnumerable<string> connectionIds, string method, object[] args)
        {
            JArray values = new JArray();
            foreach (object arg in args ?? new object[0])
            {
                values.Add(arg == null ? JValue.CreateNull() : JToken.FromObject(arg, Serializer));
            }
            JObject message = new JObject { ["H"] = hubName, ["M"] = method, ["A"] = values };
            foreach (string id in connectionIds.Where(i => i != null).Distinct())
            {
                CConnection connection;
                if (_connections.TryGetValue(id, out connection))
                    connection.Send(message);
            }
            return Task.FromResult(0);
        }

        #endregion
    }
}
