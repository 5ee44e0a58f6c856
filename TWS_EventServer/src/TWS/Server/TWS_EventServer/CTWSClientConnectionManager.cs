using System;
using System.Collections.Generic;
using Telvirex.TWS.Server.SocketsEx;
using Telvirex.TWS.Server.SocketsEx.Server;
using TWS_Sockets;
using TWS_ContextSvc;
using TWS_Sockets.Data;
using Telvirex.TWS.Server.TWS_EventServer.Helpers;
using Telvirex.TWS.Server.TWS_EventServer.Connections;
using TWS_Logger;
using RaldaNo;
using TWS_Security;
using TWS_Context;
using Newtonsoft.Json;
using System.Runtime.Caching;

namespace Telvirex.TWS.Server.TWS_EventServer
{
	/// <summary>
	/// Entry point for incoming socket events and outgoing event delivery; the shared connection
	/// dictionary is CTWSConnection.DicTWSConn.
	/// </summary>
	public class CTWSClientConnectionManager
	{
		private static object LockObject = new object();

		/// <summary>
		/// En este método se recibe el evento según la conexión que proceda
		/// </summary>
		/// <param name="eventDelegate">Manejador de eventos del cliente</param>
		/// <param name="conn">Socket que ha creado la conexión</param>
		/// <param name="eventMessage">Mensaje del evento</param>
		public static void ReceiveEvents(OnEventClientHandler eventDelegate, ISocketConnection conn, CEventMessage eventMessage)
		{
			ESocketEventActionType eventConnectionActionType = eventMessage.EventConnectionActionType;

			//Comprueba si la conexión pertenece a un servidor dedicado
			if (eventMessage.ServerTypeDedicated == ESocketServerType.Server_General ||
					eventMessage.ServerTypeDedicated == ESocketServerType.Server_Originante)
			{
				CTWSConnection connection = null;
				// The lookup runs before the null check on conn, so CHelper.GetId receives conn
				// even when it is null.
				bool existKeyInTWSConnectionCollection = CTWSConnection.DicTWSConn.TryGetValue(CHelper.GetId(conn), out connection);

				if (conn != null)
				{
					//Se determina la acción que viene en el mensaje
					switch (eventConnectionActionType)
					{
						//SE ESTABLECE LA CONEXIÓN
						case ESocketEventActionType.Connected:
							// A second Connected event for the same id is ignored, so the first
							// connection object and its handler stay registered.
							if (!existKeyInTWSConnectionCollection)
							{
								//Crea una nueva conexión
								connection = new CTWSConnection(eventDelegate, conn, eventMessage.ServerTypeDedicated);

								CTWSConnection.DicTWSConn.TryAdd(connection.ConnectionId, connection); //Guardas la conexion en el diccionario sincronizado 
								connection.OnConnectedEvent();
							}
							break;

						case ESocketEventActionType.Remainder:
							break;
						case ESocketEventActionType.Identification:
							if (existKeyInTWSConnectionCollection)
							{
								//Si la conexión es del CTWSConnection base hay que determinar que tipo de conexión es verdaderamente
								if (connection.Type == EClientConnectionType.None)
								{
									connection.WhoIsIt(eventMessage);

									System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
									sw.Start();

									if (connection.Type != EClientConnectionType.None)
									{
										//En el caso de que sea un móvil o de una operación realizada por el móvil se determina la conexión actual si existe tiene que cerrarla
										// como por ejemplo cerrar la Web abierta cuando el usuario quiere entrar en la aplicación móvil.
										if (connection.Type == EClientConnectionType.Phone || connection.Type == EClientConnectionType.MobileOriginant)
										{
											// Other mobile connections of this user are closed
											// first, and the one-second pause gives them time to
											// go before this one is marked identified.
											connection.DisconnectCurrentMobileConnectionExcept(connection);
											System.Threading.Thread.Sleep(millisecondsTimeout: 1000);
										}

										//Sustituye la conexión por la del subtipo que corresponde
										if (CTWSConnection.DicTWSConn.TryUpdate(connection.ConnectionId, UpdateConnectionSubType(connection),
																												connection))
										{
											//Recuperamos la conexion actualizada
											CTWSConnection.DicTWSConn.TryGetValue(connection.ConnectionId, out connection);
										}

										connection.OnIdentifiedEvent();
									}

									sw.Stop();
									Console.WriteLine("tiempo {0}", sw.Elapsed);

									//Registra el evento
									CEventLog.LogEvent(true, connection.User.Guid, eventMessage.EventType, eventMessage.EventMessageString);
								}

								//LLAMA AL OnReceivedEvent PARA QUE SE TRATEN LOS MENSAJES SEGÚN EL TIPO DE CONEXIÓN
								if (connection.Type != EClientConnectionType.None)
									connection.OnReceivedEvent(eventMessage);
							}
							break;
						case ESocketEventActionType.Disconnected:
							if (existKeyInTWSConnectionCollection)
							{
								if (connection.Type != EClientConnectionType.None)
								{
									connection.OnDisconnectedEvent();
								}
							}

							break;
					}
				}
			}
		}

		private static CTWSConnection UpdateConnectionSubType(CTWSConnection oldValue)
		{
			CTWSConnection newValue = null;

			switch (oldValue.Type)
			{
				case EClientConnectionType.CallerOriginant:
					newValue = new CTWSConnectionCaller(oldValue);
					break;
				case EClientConnectionType.MobileOriginant:
					newValue = new CTWSConnectionMobile(oldValue);
					break;
				case EClientConnectionType.ListenerOriginant:
					newValue = new CTWSConnectionSMT(oldValue);
					break;
				case EClientConnectionType.Caller:
					newValue = new CTWSConnectionCaller(oldValue);
					break;
				case EClientConnectionType.Phone:
					newValue = new CTWSConnectionMobile(oldValue);
					break;
			}
			return newValue;
		}
		/// <param name="userGuidList">Listado de Guid a las que hay que enviar el mensaje</param>
		/// <param name="eventMessage">Mensaje a enviar</param>
		/// <param name="isEvtMsgInBytes">Indica si el tipo de mensaje hay que convertirlo a bytes o no</param>
		public static void SendEvents(string refererId, string[] userGuidList, CEventMessage eventMessage, bool isEvtMsgInBytes)
		{
			try
			{
				// Stops at once if no connections exist; a null list sends nothing.
				for (int i = 0; CTWSConnection.DicTWSConn.Count > 0 && (userGuidList != null && i < userGuidList.Length); i++)
				{
					// A trailing "/" is stripped only for the presence check; the original entry,
					// with its slash, is passed on, so "abc/" takes the per-user path with
					// sendToAll true.
					string guid = (!string.IsNullOrEmpty(userGuidList[i]) &&
												userGuidList[i].LastIndexOf("/") == userGuidList[i].Length - 1)
												? userGuidList[i].Substring(0, userGuidList[i].Length - 1)
												: userGuidList[i];

					if (!string.IsNullOrEmpty(guid))
					{
						// "ALL" is sent to every connection; other guids are sent only when the
						// presence tracker counts at least one connection for them.
						if ((guid == "ALL" || CTWSConnection.GetPresenceTracker().GetConnectionCount(guid) > 0))
						{
							SendEvents(refererId, userGuidList[i], eventMessage, isEvtMsgInBytes);
						}
					}
				}
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
			}
		}
		private static void SendEvents(string refererId, string guid, CEventMessage eventMessage, bool isEvtMsgInBytes)
		{
			string result = string.Empty;

			// One global lock serializes all sends, so a slow socket delays delivery to every
			// user.
			lock (LockObject)
			{
				// A guid ending in "/" is always sent with sendToAll true, without checking
				// isEvtMsgInBytes.
				if (!string.IsNullOrEmpty(guid) && guid.IndexOf("/") == guid.Length - 1)
				{
					try
					{
						string usuguid = guid.Substring(0, guid.Length - 1);
						result += " Tipo 1: Guid: " + usuguid + " Respuesta : " + CTWSConnection.GetPresenceTracker().SendToConnections(usuguid, eventMessage, "", true) + Environment.NewLine;
						CEventLog.LogEvent(true, usuguid, eventMessage.EventType, eventMessage.EventMessageString);
					}
					catch (Exception ex)
					{
						CLogger.Info("SendEvents- (" + ex.Message + ")");
					}
				}
				else if (CTWSConnection.GetPresenceTracker().GetConnectionCount(guid) > 0 & isEvtMsgInBytes)
				{
					try
					{
						result += " Tipo 2: Guid: " + guid + " Respuesta : " + CTWSConnection.GetPresenceTracker().SendToConnections(guid, eventMessage, "", false) + Environment.NewLine;
						CEventLog.LogEvent(true, guid, eventMessage.EventType, eventMessage.EventMessageString);
					}
					catch (Exception ex)
					{
						CLogger.Info("SendEvents- (" + ex.Message + ")");
					}
				}
				else if (guid == "ALL")
				{
					int idx = 0;

					if (CTWSConnection.DicTWSConn.Values.Count > 0)
					{
						result += " Array de sockets" + Environment.NewLine;
					}

					// - crea un bloqueo para el acceso a este diccionario
					lock (CTWSConnection.DicTWSConn)
					{
						foreach (KeyValuePair<string, CTWSConnection> item in CTWSConnection.DicTWSConn)
						{
							try
							{
								// One failing connection is logged and skipped, and the rest still
								// receive the message.
								result =
										result +
										" Envio a todos los sockets.Index: " + (idx++)
										+ " Respuesta : " + item.Value.Send(eventMessage)
										+ Environment.NewLine;

								CEventLog.LogEvent(true, item.Key, eventMessage.EventType, eventMessage.EventMessageString);
							}
							catch (Exception ex)
							{
								CLogger.Info("SendEvents- (" + ex.Message + ")");
							}
						}
					}
				}
			}

			// escribe el mensaje enviado al cliente
			if (!string.IsNullOrEmpty(result) && eventMessage != null && eventMessage.EventMessageGeneric != null && eventMessage.EventMessageGeneric.eventType == "wspmsg")
			{
				CLogger.Debug(guid + " - eventMessage.EventMessageGeneric.eventType : " + eventMessage.EventMessageGeneric.eventType + " - " + result);
			}
			else if (!string.IsNullOrEmpty(result) &&
																eventMessage != null &&
																eventMessage.EventMessageGeneric != null)
			{
				CLogger.Info(guid + " - eventMessage.EventMessageGeneric.eventType : " + eventMessage.EventMessageGeneric.eventType + " - " + result);
			}
			else
			{
				CLogger.Info(guid + " - " + result);
			}
		}
	}
}
