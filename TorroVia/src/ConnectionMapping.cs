using System.Collections.Generic;
using System.Linq;

namespace TorroVia
{
    /// <summary>
    /// The SignalR connections of each key (the connected user): a key may hold several
    /// connections. Keys are compared as objects, so each one added is its own key.
    /// </summary>
    public class ConnectionMapping<T> where T : class
    {
        private readonly Dictionary<T, HashSet<string>> _connections = new Dictionary<T, HashSet<string>>();

        public int Count
        {
            get
            {
                lock (_connections)
                {
                    return _connections.Count;
                }
            }
        }

        public void Add(T key, string connectionId)
        {
            lock (_connections)
            {
                HashSet<string> connections;
                if (!_connections.TryGetValue(key, out connections))
                {
                    connections = new HashSet<string>();
                    _connections.Add(key, connections);
                }
                connections.Add(connectionId);
            }
        }

        /// <summary>
        /// The key that holds the connection, else null.
        /// </summary>
        public T Get(string connectionId)
        {
            lock (_connections)
            {
                return _connections.FirstOrDefault(c => c.Value.Contains(connectionId)).Key;
            }
        }

        /// <summary>
        /// The first key whose property propertyName has the value, else null.
        /// </summary>
        public T GetBy(string propertyName, object value)
        {
            var property = typeof(T).GetProperty(propertyName);
            lock (_connections)
            {
                return _connections.Keys.FirstOrDefault(k => Equals(property.GetValue(k), value));
            }
        }

        /// <summary>
        /// The connections of every key whose property propertyName has the value.
        /// </summary>
        public IEnumerable<string> GetConnectionsBy(string propertyName, object value)
        {
            var property = typeof(T).GetProperty(propertyName);
            lock (_connections)
            {
                return _connections.Where(c => Equals(property.GetValue(c.Key), value)).SelectMany(c => c.Value).ToList();
            }
        }

        public IEnumerable<string> GetConnections(T key)
        {
            lock (_connections)
            {
                HashSet<string> connections;
                if (key != null && _connections.TryGetValue(key, out connections))
                {
                    return connections.ToList();
                }
            }
            return Enumerable.Empty<string>();
        }

        public void Remove(T key, string connectionId)
        {
            lock (_connections)
            {
                HashSet<string> connections;
                if (!_connections.TryGetValue(key, out connections))
                {
                    return;
                }
                connections.Remove(connectionId);
                if (connections.Count == 0)
                {
                    _connections.Remove(key);
                }
            }
        }
    }
}
