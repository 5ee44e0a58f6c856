// Stand-in for the SignalR 2 server (Microsoft.AspNet.SignalR.Core), which is not served: the hub
// base classes and the members of the hub context that the chat hub (047) calls.
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNet.SignalR.Hubs;

namespace Microsoft.AspNet.SignalR
{
    /// <summary>
    /// A hub: one instance is built for each call of a client and for each connection event.
    /// </summary>
    public abstract class Hub : IHub
    {
        public IHubCallerConnectionContext<dynamic> Clients { get; set; }

        public HubCallerContext Context { get; set; }

        public IGroupManager Groups { get; set; }

        /// <summary>
        /// Called when a client connects to the hub.
        /// </summary>
        public virtual Task OnConnected()
        {
            return Task.FromResult(0);
        }

        /// <summary>
        /// Called when a client reconnects after its transport was lost for a while.
        /// </summary>
        public virtual Task OnReconnected()
        {
            return Task.FromResult(0);
        }

        /// <summary>
        /// Called when a client goes: stopCalled is true when it stopped the connection, false when
        /// it timed out.
        /// </summary>
        public virtual Task OnDisconnected(bool stopCalled)
        {
            return Task.FromResult(0);
        }

        // The host sets the contexts through this, for the typed hub as for the plain one.
        internal virtual void SetClients(Hosting.CClientsFactory factory)
        {
            Clients = factory.Build<object>(true);
        }
    }

    /// <summary>
    /// A hub whose clients are called through the interface T.
    /// </summary>
    public abstract class Hub<T> : Hub where T : class
    {
        public new IHubCallerConnectionContext<T> Clients { get; set; }

        internal override void SetClients(Hosting.CClientsFactory factory)
        {
            base.SetClients(factory);
            Clients = factory.Build<T>(false);
        }
    }

    /// <summary>
    /// The groups of the hub's connections.
    /// </summary>
    public interface IGroupManager
    {
        Task Add(string connectionId, string groupName);

        Task Remove(string connectionId, string groupName);
    }

    /// <summary>
    /// Read-only header or query values of the request.
    /// </summary>
    public interface INameValueCollection : IEnumerable<KeyValuePair<string, string>>
    {
        string this[string key] { get; }
    }
}

namespace Microsoft.AspNet.SignalR.Hubs
{
    public interface IHub
    {
        HubCallerContext Context { get; set; }

        IGroupManager Groups { get; set; }

        Task OnConnected();

        Task OnReconnected();

        Task OnDisconnected(bool stopCalled);
    }

    /// <summary>
    /// The connection that made the current call, and the headers of its request.
    /// </summary>
    public class HubCallerContext
    {
        public HubCallerContext(string connectionId, INameValueCollection headers)
        {
            ConnectionId = connectionId;
            Headers = headers;
        }

        public string ConnectionId { get; private set; }

        public INameValueCollection Headers { get; private set; }
    }

    /// <summary>
    /// The clients a hub can call: each member gives a proxy (dynamic, or T) whose method calls are
    /// sent to the clients it names.
    /// </summary>
    public interface IHubCallerConnectionContext<T>
    {
        T All { get; }

        T Client(string connectionId);

        T Clients(IList<string> connectionIds);

        T Group(string groupName, params string[] excludeConnectionIds);

        T OthersInGroup(string groupName);
    }
}
