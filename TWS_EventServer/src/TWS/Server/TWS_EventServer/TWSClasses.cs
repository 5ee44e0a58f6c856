/*
 * Keeps, per channel name, a list of connection ids shared between threads, and uses the static
 * CTWSConnection.DicTWSConn registry to turn those ids into live connections for sending and
 * address lookups. ConnectionMap is a ConcurrentDictionary whose values are ConnectionsList
 * objects. Adds, removes and the send snapshots lock on the list object itself. SetPresence and
 * SendToConnections copy the ids under that lock and send after releasing it.
 * ConnectionsList.IsZeroTo1 is set when an add leaves a list with exactly one id, and it is
 * cleared by other adds and by removes.
 */
using System.Net.Sockets;
using Telvirex.TWS.Server.SocketsEx;
using Telvirex.TWS.Server.TWS_EventServer;
using Telvirex.TWS.Server.TWS_EventServer.Connections;
using RaldaNo;
using TWS_Logger;
using System.Collections.Concurrent;
using System.Collections.Generic;
using TWS_Context;

namespace Telvirex.TWS.Server.TWS_EventServer
{
    public class ConnectionsList : List<string>
    {
        /// <summary>
        /// Example: the first add to a channel, or an add after every id was removed, sets this
        /// true; the next add or any remove sets it false.
        /// </summary>
        public bool IsZeroTo1;
    }
}

namespace ConnectionRegistry
{
    internal class ConnectionMap : ConcurrentDictionary<string, ConnectionsList>
    {
        /// <summary>
        /// Returns 0 for an unknown channel; the count is read without taking the list's lock.
        /// </summary>
        public int GetConnectionCount(string channelName)
        {
            var count = 0;
            if (this.ContainsKey(channelName))
            {
                count = this[channelName].Count;
            }

            return count;
        }

        /// <summary>
        /// Returns false for a duplicate id.
        /// </summary>
        public bool AddConnection(string channelName, string connectionId)
        {
            var sucessAdded = true;

            if (this.ContainsKey(channelName))
            {
                // Locking the list object serializes this with RemoveConnection and the send
                // snapshots, which lock the same object.
                lock (this[channelName])
                {
                    this[channelName].IsZeroTo1 = false;

                    if (!this[channelName].Contains(connectionId))
                    {
                        this[channelName].Add(connectionId);
                        // Example: the list is empty after removals, adding 'a' gives Count 1 and
                        // the flag is true; adding 'b' gives Count 2 and the flag is false.
                        this[channelName].IsZeroTo1 = this[channelName].Count == 1;
                    }
                    else
                    {
                        sucessAdded = false;
                    }
                }
            }
            else
            {
                ConnectionsList list = new ConnectionsList();
                list.Add(connectionId);
                // A concurrent adder that created the channel first wins; this id then joins its list.
                if (!this.TryAdd(channelName, list))
                {
                    return AddConnection(channelName, connectionId);
                }
                // A newly created channel starts with this single id, so the flag is true.
                this[channelName].IsZeroTo1 = true;
            }

            return sucessAdded;
        }

        public bool RemoveConnection(string channelName, string connectionId)
        {
            var sucessDeleted = false;

            // Every call is logged, including calls for unknown channels.
            CLogger.Info("DELCHANNEL CHANNELNAME {0} CONNECTIONID {1}", channelName, connectionId);

            if (this.ContainsKey(channelName))
            {
                this[channelName].IsZeroTo1 = false;

                lock (this[channelName])
                {
                    if (this.GetConnectionCount(channelName) > 0)
                    {
                        // True only when the id was present and removed. An emptied list stays in
                        // the map, so a later add on the channel reaches Count 1 and sets the
                        // flag.
                        sucessDeleted = this[channelName].Remove(connectionId);
                    }
                }
            }

            return sucessDeleted;
        }

        /// <summary>
        /// Users authorized to follow the presence of userGuid (those that receive its presence
        /// events); empty when none.
        /// </summary>
        public string[] GetAuthorizedUsersForPresence(string userGuid)
        {
            var guids = CContext.Controllers.Authorizations.GetAuthorizedUsersGuidsBySomething(userGuid, EGuidType.UtilisateurSurveille, true);
            // A null result from the authorization controller becomes an empty array.
            return guids ?? new string[0];
        }

        /// <summary>
        /// Hands the presence message of the user's connection connectionId to the user's other
        /// connections; returns the ids sent to.
        /// </summary>
        public string SetPresence(string userGuid, CEventMessage eventMessage, string connectionId)
        {
            string resultStr = string.Empty;
            // Here userGuid is the map key, so the user's connection ids are stored as a channel
            // named by the guid.
            if (this.ContainsKey(userGuid))
            {
                string[] ids;
                lock (this[userGuid])
                {
                    // Copying the ids under the lock lets the sends below run without holding it.
                    ids = this[userGuid].ToArray();
                }

                foreach (var id in ids)
                {
                    CTWSConnection connection;
                    // Example: ids c1, c2 and c3 with connectionId c2, where c3 is not in
                    // DicTWSConn, sends only to c1 and returns " CONID=c1".
                    if (id != connectionId && CTWSConnection.DicTWSConn.TryGetValue(id, out connection))
                    {
                        connection.Send(eventMessage);
                        resultStr += " CONID=" + id;
                    }
                }
            }

            return resultStr;
        }

        public string[] GetRemoteAddresses(string channelName)
        {
            ConnectionsList connectionIdList = new ConnectionsList();

            if (this.ContainsKey(channelName))
            {
                ConnectionsList channelConnectionIdList = this[channelName];

                for (var i = 0; i < channelConnectionIdList.Count; i++)
                {
                    // DicTWSConn is indexed directly, so an id missing from the registry throws
                    // KeyNotFoundException to the caller. The result holds one address per id, in
                    // list order.
                    var connection = CTWSConnection.DicTWSConn[channelConnectionIdList[i]];
                    connectionIdList.Add(connection.GetSocket().RemoteEndPoint.Address.ToString());
                }
            }

            return connectionIdList.ToArray();
        }

        public string SendToConnections(string channelName, CEventMessage buffer, string connectionId = "", bool exceptConnectionId = false)
        {
            string resultStr = string.Empty;
            string[] connIdList;
            // The indexer throws KeyNotFoundException when channelName is not in the map.
            lock (this[channelName])
            {
                connIdList = this[channelName].ToArray();
            }

            for (var i = 0; i < connIdList.Length; i++)
            {
                bool isToSend = false;
                var connection = CTWSConnection.DicTWSConn[connIdList[i]];
                // An empty connectionId sends to every connection in the channel; otherwise only
                // the connection whose id matches receives the message.
                if (string.IsNullOrEmpty(connectionId) || connection.ConnectionId == connectionId)
                {
                    resultStr += " ь ";
                    isToSend = true;
                }

                if (isToSend)
                {
                    connection.Send(buffer);
                }

                // Every listed connection is recorded in the result whether or not it was sent to,
                // and a sent one gets an extra marker first. Example: with ids a and b and
                // connectionId b, a is only listed, while b gets the marker and the message.
                resultStr += " CONID=" + connection.GetSocket().ConnectionId.ToString() + " ь ";
            }

            return resultStr;
        }
    }
}
