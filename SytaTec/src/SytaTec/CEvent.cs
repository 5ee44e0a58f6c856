using System;
using System.Collections.Generic;
using System.Threading;
using Telvirex.TWS.GenericClass;
using TWS_Logger;


namespace SytaTec
{


	#region CClient

	//---------------------------------------------------------------------
	// CClient
	//---------------------------------------------------------------------
	//
	//=====================================================================
	public class CClient
	{
		//=================================================================
		public string eventTokenGuid;				//il est l'unique pour TBA le termnial et POPup
		public Queue<CTLKGenericEvent> evtlist; 
		public DateTime lastRequest;				//il serait la meme pour TBA et POPup
		public AutoResetEvent evtEvent;			//signal il y a nouvelle message pour TBA et POPup

		//=================================================================
		//Le constructeur du class 
		/// <summary>
		/// constructeur du class 
		/// </summary> 
		public CClient(string idGuid)
		{
			eventTokenGuid = idGuid;
			evtlist = new Queue<CTLKGenericEvent>();
			evtEvent = new AutoResetEvent(false);		
		} //end of constructeur
	}//end of class CClient
	#endregion

	#region SipUserEvent

	//---------------------------------------------------------------------
	// CUserEvent
	//---------------------------------------------------------------------
	//
	// En cas d'utilisateur connecté en mode Popup SIp et mode Terminal les deux 
	// listes exist.
	//
	//=====================================================================
	public class CUserEvent
	{
		//=================================================================
		private DateTime requestTime;
		private DateTime lastTime;

		public string userGuid;
		public int clientLength = 0;
		public Dictionary<string, CClient> clientList;	// liste de clients en cours d'utilisation

		public bool canRemove = false;

		//=================================================================
		//Le constructeur du class 
		/// <summary>
		/// Le constructeur du class 
		/// </summary> 
		public CUserEvent( string _userGuid)
		{
			clientList = new Dictionary<string, CClient>();
		}

		//=================================================================
		/// <summary>
		/// AddClient
		/// </summary>
		public CClient AddClient( string eventTokenGuid )
		{
			CClient result = null;
			lock(clientList)
			{
				lastTime = requestTime = DateTime.Now;
				if (!clientList.ContainsKey(eventTokenGuid ))
				{
					result = new CClient(eventTokenGuid);
					clientList.Add(eventTokenGuid, result);
				}else
				{
					//le client est connnu
					result = clientList[ eventTokenGuid ];
				}
			}
			return result;
		}//end of AddClient

		//=================================================================
		/// <summary>
		/// RemoveClient
		/// </summary>
		public void RemoveClient( string eventTokenGuid )
		{
			lock(clientList)
			{
				if (clientList.ContainsKey(eventTokenGuid ))
				{
					lastTime = DateTime.Now;
					TimeSpan dtDiff = lastTime - requestTime;
					if (dtDiff.TotalSeconds>60  )
					{
						//le client met envoyé une requête 
						clientList.Remove( eventTokenGuid);
					}
				}
			}
		}//end of RemoveClient
		/// <summary>
		/// AddEvent
		/// </summary> 
		public int AddEvent( CTLKGenericEvent evt )
		{
			int result = -1;
			lock(clientList)
			{
				//pour tous les clients
				if (clientList.Count>0)
				{
					foreach( CClient cl in clientList.Values)
					{
						//ajout de l'event dans la liste de client
						cl.evtlist.Enqueue( evt );
					    //le signal
						cl.evtEvent.Set();									
					}
					result = 0;
				}else
				{
					lastTime = DateTime.Now;
				}
			}
			return result;
		}//end of AddEvent
	}//end of class  CUserEvent
	#endregion

	#region CEvent

	//---------------------------------------------------------------------
	// CEvent
	//---------------------------------------------------------------------
	//
	//=====================================================================
	public class CEvent
	{
		//=================================================================
		public CGenericSocketClient _genericRecvEventProvider;
		private CGenericEventSerializer serializer = null;
		private Dictionary<string, CUserEvent> userEventList;

		/// <summary> 
		/// ConnectToEventService
		/// </summary> 
		public void ConnectToEventService(string ip)
		{
			ClTrace.WriteLine("START");
			//Connexion au serveur d'évènements
			_genericRecvEventProvider = new CGenericSocketClient(  "",   new OnEventDelegate(onGenericCallEvent),   true, true, RaldaNo.ESocketServerType.SOCKET_STREAM, new System.Net.IPEndPoint(System.Net.IPAddress.Parse(ip), TWS_Context.CContext.Ports[TWS_Context.EPortsName.TradingPort.ToString()]), 0);

			//objet qui deserialize en CGenericEvent
			serializer = new CGenericEventSerializer();
			//liste des utilisateurs reçu par les evenements
			userEventList = new Dictionary<string, CUserEvent>();
		}

		//=================================================================
		/// <summary>
		/// Lecture des evenement du serveur d'evenements
		/// </summary> 
		void onGenericCallEvent(object o)
		{
			lock(this)
			{
				try
				{
					//l'evenemnt du serveur d'evenements est un xml serializé
					CGenericEvent evt = null;
					if (o is string)
					{
						evt = serializer.deserializeXmlToGenericEvent((string)o);
					}else if (o is CGenericEvent)
					{
						evt = (CGenericEvent) o;
					}
					
					if (evt!=null && evt.objectName!=null)
					{
						//ajout dans la liste utilisateur
						string userGuid= evt.userGuid;
						CUserEvent user = null;
						lock(userEventList)
						{
							if (userEventList.ContainsKey( userGuid ))
							{
								user = userEventList[ userGuid];
							}
						}
						if (user != null)
						{
							if (evt.genericCallEvent!=null)
							{
								CGenericCCo[] ccos=  evt.genericCallEvent;
								CTLKCallEvent tlkEvent = new CTLKCallEvent();
								((CTLKGenericEvent) tlkEvent).objectGuid=evt.objectGuid;
								((CTLKGenericEvent) tlkEvent).objectName=evt.objectName;
								((CTLKGenericEvent) tlkEvent).userGuid=evt.userGuid;
								((CTLKGenericEvent) tlkEvent).eventType=evt.eventType;
								tlkEvent.genericCCOs=ccos;
								user.AddEvent( tlkEvent );
								if (user.canRemove)
								{
									//plus d'event à cacher on peut detruire le userevnet
									lock(userEventList)
									{
										userEventList.Remove(userGuid);
									}
								}
							}else if (evt.genericCallSupervisionEvent!=null)
							{
								CTLKConnectionSupervisionEvent tlkEvent = new CTLKConnectionSupervisionEvent();
								CGenericConnectionSupervision gccs = evt.genericCallSupervisionEvent;
								((CTLKGenericEvent) tlkEvent).objectGuid=evt.objectGuid;
								((CTLKGenericEvent) tlkEvent).objectName=evt.objectName;
								((CTLKGenericEvent) tlkEvent).userGuid=evt.userGuid;
								((CTLKGenericEvent) tlkEvent).eventType=evt.eventType;
								tlkEvent.genericConnectionSupervision = gccs;
								user.AddEvent( tlkEvent );
								if (user.canRemove)
								{
									//plus d'event à cacher on peut detruire le userevnet
									lock(userEventList)
									{
										userEventList.Remove(userGuid);
									}
								}
							}else if (evt.genericPresenceEvent!=null)
							{
								CGenericPresence[] gps = evt.genericPresenceEvent;
								CTLKPresenceEvent tlkEvent = new CTLKPresenceEvent();
								((CTLKGenericEvent) tlkEvent).objectGuid=evt.objectGuid;
								((CTLKGenericEvent) tlkEvent).objectName=evt.objectName;
								((CTLKGenericEvent) tlkEvent).userGuid=evt.userGuid;
								((CTLKGenericEvent) tlkEvent).eventType=evt.eventType;
								tlkEvent.genericPresences = gps;
								user.AddEvent( tlkEvent );
								if (user.canRemove)
								{
									//plus d'event à cacher on peut detruire le userevnet
									lock(userEventList)
									{
										userEventList.Remove(userGuid);
									}
								}
							}
						}
					}
				}catch( Exception ex )
				{
					CLogger.Error(ex);
				}
			}
		}//end of  onGenericCallEvent


		/// <summary>
		/// Connect
		/// </summary>
		public string Connect( string userGuid)
		{
			lock( userEventList )
			{
				if (!userEventList.ContainsKey( userGuid))
				{
					//ajout de ce user: la lecture des events pourrait rajouter la liste pour chaque appel
					userEventList.Add( userGuid, new CUserEvent(userGuid) );
				}
			}
			//si l'utilisateur connecte en deux mode : SIP TBA et en mode normal TBA
			//il y aura deux listes des clients pour chaque mode TBA
			return ( Guid.NewGuid().ToString() + "#" + userGuid);
		}//end of Connect

		/// <summary>
		/// Disconnect
		/// </summary>
		public int Disconnect( string idEventGuid )
		{
			char[] tabi = {'#'};
			string[] evtGuids = idEventGuid.Split(tabi );
			if (evtGuids.Length<2)
			{
				return -1;
			}
			string eventTokenGuid = evtGuids[0];
			string userGuid = evtGuids[1];

			lock( userEventList )
			{
				if ( userEventList.ContainsKey( userGuid) )
				{
					CUserEvent usrEv = userEventList[userGuid];
					if (usrEv.clientList.ContainsKey( eventTokenGuid ))
					{
						usrEv.clientList[ eventTokenGuid ].evtEvent.Set();
					}
					lock(usrEv.clientList)
					{
						usrEv.clientList.Remove( eventTokenGuid );
					}
					if (usrEv.clientList.Count==0)
					{
						//plus d'event à cacher on peut detruire le userevnet
						userEventList.Remove(userGuid);
					}
				}
			}
			return 0;
		}//end of Disconnect

		/// <summary>
		/// GetEvent
		/// </summary> 
		public CTLKGenericEvent GetEvent( string idEventGuid )
		{
			CTLKGenericEvent evt = null;
			
			string[] evtGuids =  idEventGuid.Split( '#');	//evtGuids[0] sera eventTokenGuid et evtGuids[1] le userGuid
			if (evtGuids.Length<2)
			{
				return null;
			}
			string eventTokenGuid = evtGuids[0];
			string userGuid = evtGuids[1];
			CUserEvent usrEvt = null;
			lock(userEventList)
			{
				if (userEventList.ContainsKey(userGuid ))
				{
					usrEvt =userEventList[userGuid];
				}
			}
			if (usrEvt != null)
			{
				CClient cl =  usrEvt.AddClient( eventTokenGuid );
				lock(usrEvt.clientList)
				{
					if (cl.evtlist.Count>0)
					{
						//le client a eu le temps de recuperer avant qu'on ecrit lui dans la liste
						evt = cl.evtlist.Dequeue( );
					}
				}
				if (evt == null)
				{
					//OK attend iqu'autre thread envoi le signal
					if (cl.evtEvent.WaitOne( 30000, true )) 
					{
						lock(usrEvt.clientList)
						{
							if ( cl.evtlist.Count > 0)
							{
								//ok le event !!
								evt = cl.evtlist.Dequeue( );
							}
						}
                    }
				}
						
				lock(usrEvt.clientList)
				{
					if (cl.evtlist.Count==0)
					{
						//on peut fermer l'evnt pour ce client
						usrEvt.RemoveClient( cl.eventTokenGuid );
					}
				}
			}
			return evt;
		}//end of GetEvent
	}//end of class CEvent
	#endregion
}
