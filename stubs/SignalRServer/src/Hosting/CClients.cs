// Stand-in for the SignalR 2 server, which is not served: the hub's Clients and Groups. A client
// proxy (dynamic, or a transparent proxy of the hub's client interface) turns each method call into
// a message queued for the connections it names, resolved when the call is made.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Dynamic;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading.Tasks;
using Microsoft.AspNet.SignalR.Hubs;

namespace Microsoft.AspNet.SignalR.Hosting
{
    internal class CClientsFactory
    {
        private readonly CHubHost _host;
        private readonly string _hubName;
        private readonly string _callerId;

        public CClientsFactory(CHubHost host, string hubName, string callerId)
        {
            _host = host;
            _hubName = hubName;
            _callerId = callerId;
        }

        public IHubCallerConnectionContext<T> Build<T>(bool dynamic)
        {
            return new CCallerConnectionContext<T>(this, dynamic);
        }

        private class CCallerConnectionContext<T> : IHubCallerConnectionContext<T>
        {
            private readonly CClientsFactory _factory;
            private readonly bool _dynamic;

            public CCallerConnectionContext(CClientsFactory factory, bool dynamic)
            {
                _factory = factory;
                _dynamic = dynamic;
            }

            public T All
            {
                get { return proxy(() => _factory._host.HubConnections(_factory._hubName)); }
            }

            public T Client(string connectionId)
            {
                return proxy(() => new[] { connectionId });
            }

            public T Clients(IList<string> connectionIds)
            {
                List<string> ids = connectionIds.ToList();
                return proxy(() => ids);
            }

            public T Group(string groupName, params string[] excludeConnectionIds)
            {
                return proxy(() => _factory._host.GroupMembers(_factory._hubName, groupName).Except(excludeConnectionIds ?? new string[0]));
            }

            public T OthersInGroup(string groupName)
            {
                return proxy(() => _factory._host.GroupMembers(_factory._hubName, groupName).Where(id => id != _factory._callerId));
            }

            private T proxy(Func<IEnumerable<string>> targets)
            {
                Func<string, object[], Task> send = (method, args) => _factory._host.Invoke(_factory._hubName, targets(), method, args);
                if (_dynamic)
                    return (T)(object)new CDynamicClient(send);
                return (T)new CTypedClient(typeof(T), send).GetTransparentProxy();
            }
        }
    }

    internal class CDynamicClient : DynamicObject
    {
        private readonly Func<string, object[], Task> _send;

        public CDynamicClient(Func<string, object[], Task> send)
        {
            _send = send;
        }

        public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
        {
            result = _send(binder.Name, args);
            return true;
        }
    }

    internal class CTypedClient : RealProxy
    {
        private readonly Func<string, object[], Task> _send;

        public CTypedClient(Type type, Func<string, object[], Task> send) : base(type)
        {
            _send = send;
        }

        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage call = (IMethodCallMessage)msg;
            Task task = _send(call.MethodName, call.InArgs);
            return new ReturnMessage(task, null, 0, call.LogicalCallContext, call);
        }
    }

    internal class CGroupManager : IGroupManager
    {
        private readonly CHubHost _host;
        private readonly string _hubName;

        public CGroupManager(CHubHost host, string hubName)
        {
            _host = host;
            _hubName = hubName;
        }

        public Task Add(string connectionId, string groupName)
        {
            _host.AddToGroup(_hubName, connectionId, groupName);
            return Task.FromResult(0);
        }

        public Task Remove(string connectionId, string groupName)
        {
            _host.RemoveFromGroup(_hubName, connectionId, groupName);
            return Task.FromResult(0);
        }
    }

    internal class CHeaders : INameValueCollection
    {
        private readonly NameValueCollection _values;

        public CHeaders(NameValueCollection values)
        {
            _values = new NameValueCollection(values);
        }

        public string this[string key]
        {
            get { return _values[key]; }
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return _values.AllKeys.Select(k => new KeyValuePair<string, string>(k, _values[k])).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
