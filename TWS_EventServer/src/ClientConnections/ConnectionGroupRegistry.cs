using System;
using TWS_ContextSvc;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Concurrent;
using RaldaNo;
using TWS_Sockets;
using TWS_Sockets.Data;
using TWS_Logger;
using System.Security.Cryptography;
using TWS_Context;
using TWS_Security;
using Newtonsoft.Json;
using Telvirex.TWS.Server.SocketsEx;
using Telvirex.TWS.Server.TWS_EventServer;
using Telvirex.TWS.Server.TWS_EventServer.Connections;
using Telvirex.TWS.Server.TWS_EventServer.Helpers;

namespace ClientConnections
{
	/// <summary>
	/// Clase que Agrupa los Sockets en Objetos por Id, los cuales representan lo que denominamos Keys.
	/// Teniendo el parámetro isForBroadcast en true el identificador de conexión se registra como conector para difusión.
	/// </summary>
	internal class ConnectionGroupRegistry
	{
		// variable donde se guardan los sockets ISocketConnection acorde a la Key
		private ConcurrentDictionary<string, List<ISocketConnection>> connectionsByGroup;
		// variable donde se guarda la key en función del identificador del socket 
		private ConcurrentDictionary<long, string> groupByConnectionId;

		// Listado de conectores para difusión
		private List<long> pinnedConnectionIds;

		/// <summary>
		/// Starts with no groups, no linked connections and no broadcast-pinned ids; every map and
		/// list is created so later calls never see null.
		/// </summary>
		public ConnectionGroupRegistry()
		{
			this.connectionsByGroup = new ConcurrentDictionary<string, List<ISocketConnection>>();
			this.groupByConnectionId = new ConcurrentDictionary<long, string>();
			this.pinnedConnectionIds = new List<long>();
		}
		/// <summary>
		/// Registers one socket under the key at once; with isForBroadcast true its connection id
		/// is also pinned, so only broadcast, notification or alert events reach it.
		/// </summary>
		public ConnectionGroupRegistry(string key, ISocketConnection socket, bool isForBroadcast = false)
		{
			this.connectionsByGroup = new ConcurrentDictionary<string, List<ISocketConnection>>();
			this.groupByConnectionId = new ConcurrentDictionary<long, string>();
			this.pinnedConnectionIds = new List<long>();

			// se guarda el socket y la key en las listas correspondientes
			this.connectionsByGroup.TryAdd(key, new List<ISocketConnection> { socket });
			// se enlaza el connection id con la key
			this.LinkConnectionToGroup(socket.ConnectionId, key);

			if (isForBroadcast && !this.pinnedConnectionIds.Contains(socket.ConnectionId))
			{
				// se guarda el identificador de la conexión como conector para difusión
				this.pinnedConnectionIds.Add(socket.ConnectionId);
			}
		}
		/// <summary>
		/// Stores the caller's list as the group itself rather than a copy, so later adds and
		/// removes on this key change that same list.
		/// </summary>
		public ConnectionGroupRegistry(string key, List<ISocketConnection> sockets)
		{
			this.connectionsByGroup = new ConcurrentDictionary<string, List<ISocketConnection>>();
			this.connectionsByGroup.TryAdd(key, sockets);
			this.pinnedConnectionIds = new List<long>();
			this.groupByConnectionId = new ConcurrentDictionary<long, string>();

			// - recorre el listado de sockets y enlaza el id de cada conexión con la key
			for (int idx = 0; idx < sockets.Count; idx++)
			{
				this.LinkConnectionToGroup(sockets[idx].ConnectionId, key);
			}
		}

		/// <summary>
		/// Número de conexiones registradas
		/// </summary>
		public int ConnectionCount()
		{
			// Counts linked connection ids, not list entries; a socket added under a second key is
			// relinked to the newer key, so it counts once.
			return this.groupByConnectionId.Count;
		}

		/// <summary>
		/// 1.- Añade un socket conection a una key existente o crea una nueva añadiendo el socket dentro de la key nueva
		/// 1.A.- Si existe la key se añade el socket a la colección de sockets asociadas a esa key
		/// 1.B.- Si NO Existe la key se añade una nueva al diccionario y contendrá como valor el socket asociado a esta key
		/// </summary> 
		public bool AddConnection(string key, ISocketConnection socket, bool isForBroadcast = false)
		{
			// Stays true unless the socket is already in the group or TryAdd loses to a concurrent
			// add of the same key.
			bool added = true;

			if (this.connectionsByGroup.ContainsKey(key))
			{
				// Duplicates are detected by List.Contains, so one socket instance joins a key at
				// most once.
				lock (this.connectionsByGroup[key])
				{
					if (!this.connectionsByGroup[key].Contains(socket))
					{
						// The shared List is not thread-safe, so every access to it holds the
						// list's lock.
						this.connectionsByGroup[key].Add(socket);
					}
					else
					{
						added = false;
					}
				}
			}
			else
			{
				added = this.connectionsByGroup.TryAdd(key, new List<ISocketConnection> { socket });
			}

			// Only a real add relinks the connection id and may pin it; a duplicate call leaves
			// both maps as they were.
			if (added)
			{
				this.LinkConnectionToGroup(socket.ConnectionId, key);

				if (isForBroadcast)
				{
					// - Registra la conexión como conector para difusión
					lock (this.pinnedConnectionIds)
					{
						if (!this.pinnedConnectionIds.Contains(socket.ConnectionId))
						{
							this.pinnedConnectionIds.Add(socket.ConnectionId);
						}
					}
				}
			}

			return added;
		}

		/// <summary>
		/// Quita los sockets de la colección segun la key que lo genera
		/// </summary>
		/// <param name="socket">Socket a borrar</param>
		public void RemoveConnection(ISocketConnection socket)
		{
			// A null socket is ignored; an unknown connection id throws KeyNotFoundException from
			// the indexer below.
			if (socket == null)
				return;

			// 'sendKey' contiene la clave de conexion
			string sendKey = this.groupByConnectionId[socket.ConnectionId];

			// Removes every entry in the group with this connection id, not only this instance, so
			// copies under the same id go too.
			List<ISocketConnection> items;
			lock (this.connectionsByGroup[sendKey])
			{
				items = this.connectionsByGroup[sendKey].FindAll(x => x.ConnectionId == socket.ConnectionId);
			}

			CLogger.Info("CSocketConnectionManager::RemoveSocket :: Eliminado socket - Numero de sockets registrados para la key {0} - {1} ", sendKey, socket.ConnectionId, items.Count);

			// The group list stays in the map even when it ends up empty, so its key still appears
			// in GroupNames and SendToAll.
			if (items.Count > 0)
			{
				foreach (ISocketConnection item in items)
				{
					// Quita el socket de la lista de sockets asociada a la key
					lock (this.connectionsByGroup[sendKey])
					{
						this.connectionsByGroup[sendKey].Remove(item);
					}

					//Determina si existe la key y la clave de la conexión y si es el caso quita esta clave de conexión del diccionario de claves de conexión
					if (this.groupByConnectionId.ContainsKey(socket.ConnectionId))
					{
						string removedKey = string.Empty;
						this.groupByConnectionId.TryRemove(socket.ConnectionId, out removedKey);
						CLogger.Info("CSocketConnectionManager::RemoveSocket :: Eliminado extremo de la conexión - Key de  {0} - Clave de conexion: {1}", sendKey, socket.ConnectionId);
					}

					//Determina si es un conector para difusión y si es el caso quita la clave de conexión de la lista de conectores para difusión
					lock (this.pinnedConnectionIds)
					{
						if (this.pinnedConnectionIds.Contains(socket.ConnectionId))
						{
							CLogger.Info("CSocketConnectionManager::RemoveSocket :: Eliminado conector para difusión - Key de  {0} - Clave de conexion: {1}", sendKey, socket.ConnectionId);
							this.pinnedConnectionIds.Remove(socket.ConnectionId);
						}
					}
				}
			}

			// Quita también el socket de cualquier otra key en la que se hubiera añadido
			foreach (List<ISocketConnection> group in this.connectionsByGroup.Values)
			{
				lock (group)
				{
					group.RemoveAll(x => x.ConnectionId == socket.ConnectionId);
				}
			}
		}

		/// <summary>
		///Determina si el conector es para difusión 
		/// </summary>
		/// <param name="socketId">Identificador del extremo de la conexión</param>
		public bool IsPinned(long socketId)
		{
			// Linear search over the pinned list; a connection id is only pinned while its socket
			// is registered.
			lock (this.pinnedConnectionIds)
			{
				return this.pinnedConnectionIds.Contains(socketId);
			}
		}

		/// <summary>
		/// A connectionId of -1 targets every socket in the group; any other value sends only to
		/// that connection. An unknown key throws KeyNotFoundException.
		/// </summary>
		public string SendToGroup(string key, CEventMessage eventMessage, bool onlyBroadcastConnections = false, long connectionId = -1)
		{
			string result = string.Empty;
			List<ISocketConnection> lisSockets;
			lock (this.connectionsByGroup[key])
			{
				lisSockets = this.connectionsByGroup[key].ToList();
			}

			// - recorre los sockets asociados a la key
			for (int idx = 0; idx < lisSockets.Count; idx++)
			{
				bool send = false;
				ISocketConnection sendSocket = lisSockets[idx];

				// - socket a enviar
				// - envía un mensaje de texto a los sockets asociados a la clave o key (numérica) existente
				if (connectionId == -1 || sendSocket.ConnectionId == connectionId)
				{
					// A pinned socket only takes broadcast, notification or alert events, whatever
					// onlyBroadcastConnections says; unpinned sockets are skipped only when
					// onlyBroadcastConnections is true.
					if (this.IsPinned(sendSocket.ConnectionId))
					{
						if (eventMessage.EventType == "broadcast" || eventMessage.EventType == "notification" || eventMessage.EventType == "alert")
						{
							result += "Action: EnviarDatos - Key: difusión. " + Environment.NewLine;
							send = true;
						}
					}
					else if (!onlyBroadcastConnections)
					{
						result += "Action: EnviarDatos - Key: Meter en cualquier otra key que no sea de difusión. " + Environment.NewLine;
						send = true;
					}

					if (send)
					{
						// Sockets accepted on either JSON listener port get the JSON bytes; all
						// others get the object encoding.
						byte[] eventMessageByteArray = (this.IsJsonConnection(sendSocket) ? eventMessage.EventMessageJSONBytes : eventMessage.EventMessageObject);
						sendSocket.BeginSend(eventMessageByteArray);
					}
				}

				// - Añade al resultado el identificador de la conexión
				result = result + "Conexion :: " + sendSocket.ConnectionId.ToString() + " :: " + Environment.NewLine;
			}

			return result;
		}

		/// <summary>
		/// Envía un mensaje a todos los sockets de objetos ISocketConnection de diccionario donde están guardados los Sockets
		/// </summary>
		public string SendToAll(CEventMessage eventMessage, bool onlyBroadcastConnections = false)
		{
			string result = string.Empty;
			{
				if (this.connectionsByGroup != null)
				{
					// Walks a snapshot of the keys; a key removed during the loop still reaches
					// SendToGroup and makes it throw.
					var keys = this.connectionsByGroup.Keys.GetEnumerator();

					while (keys.MoveNext())
					{
						// -> Enviar un mensaje de texto a esta key ...
						// - Añade al resultado el nombre de la key y la respuesta del envío
						result += "Key :: " + keys.Current + " :: " + this.SendToGroup(keys.Current, eventMessage, onlyBroadcastConnections) + ";";
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Proporciona el listado de direcciones IP asociados a una Key
		/// </summary>
		/// <param name="keyName">Key de la que se proporciona el listado de direcciones IP</param>
		/// <returns></returns>
		public string[] GetRemoteAddresses(string keyName)
		{
			// An unknown key returns an empty array, never null.
			string[] addresses = new string[] { };
			List<string> addressList = new List<string>();

			if (this.connectionsByGroup.ContainsKey(keyName))
			{
				var sockets = this.connectionsByGroup[keyName];

				for (int idx = 0; idx < sockets.Count; idx++)
				{
					var sendSocket = sockets[idx];
					addressList.Add(sendSocket.RemoteEndPoint.Address.ToString());
				}

			}

			addresses = addressList.ToArray();

			return addresses;
		}
		private void LinkConnectionToGroup(long connectionId, string key)
		{
			//se comprueba si existe en el diccionario que relaciona la id de conexión del socket con la key de la conexión
			if (this.groupByConnectionId.ContainsKey(connectionId))
			{
				//si existe se actualiza el valor que contiene la key
				this.groupByConnectionId[connectionId] = key;
			}
			else
			{
				//si no existe se añade una nueva al diccionario en el que se relacionan la id de conexión del socket con la key de la conexión
				this.groupByConnectionId.TryAdd(connectionId, key);
			}
		}

		// - Devuelve el listado de keys registradas.
		/// <returns>string[]</returns>
		internal string[] GroupNames()
		{
			// Keys added between the Count read and CopyTo can overflow the array and make CopyTo
			// throw.
			string[] names = new string[connectionsByGroup.Keys.Count];
			connectionsByGroup.Keys.CopyTo(names, 0);
			return names;
		}

		private bool IsJsonConnection(ISocketConnection socket)
		{
			// A null socket or null local endpoint counts as a non-JSON connection.
			return socket != null && socket.LocalEndPoint != null && (socket.LocalEndPoint.Port == CEventAppPorts.TcpListenerPortJSON || socket.LocalEndPoint.Port == CEventAppPorts.TcpListenerPortJSONSSL);
		}
	}
}
