/*
 * Tracks caller connections and switches a queue's PBX forward on when every concerned user of
 * that queue has disconnected, and off again when the first of them reconnects.
 * FillQueueForwardConcernedUserStatusList reads each queue's forward parameter and builds
 * CQueueForwardUsers objects. Their constructor fills the three shared static maps: user to
 * queues, group to queues, and queue to its status holder. Identify and disconnect events queue
 * OnIdentifiedTask on the thread pool, which walks the user's queues and asks each status holder
 * whether the queue has just changed state. Received call and supervision events are handed to the
 * SIP filters.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using Telvirex.TWS.GenericClass;
using Telvirex.TWS.Server.SocketsEx;
using Telvirex.TWS.Server.TWS_EventServer.Helpers;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Logger;

namespace Telvirex.TWS.Server.TWS_EventServer.Connections
{
    public class CTWSConnectionCaller : CTWSConnection
    {
		/// <summary>
		/// Maps a user GUID to the GUIDs of the forwarded queues that user belongs to. The inner
		/// lists are plain lists, so the code here that reads or edits them holds a lock on this
		/// dictionary.
		/// </summary>
		public static ConcurrentDictionary<string, List<string>> UserAndQueueList;
		/// <summary>
		/// Maps a group GUID to the queue GUIDs whose forward parameter targets that group.
		/// </summary>
		public static ConcurrentDictionary<string, List<string>> GroupAndQueueList;
		/// <summary>
		/// Maps a queue GUID to the holder of that queue's forward number, queue number and
		/// per-user connection flags.
		/// </summary>
		public static ConcurrentDictionary<string, CQueueForwardUsers> QueueForwardConcernedUserStatusList;

		public CTWSConnectionCaller(OnEventClientHandler eventDelegate, ISocketConnection conn, ESocketServerType type) : base(eventDelegate, conn, type)
		{
		}

		public CTWSConnectionCaller(CTWSConnection conn) : base(conn)
		{
		}

		public override void OnIdentifiedEvent()
		{
			base.OnIdentifiedEvent();
            // Each subscriber allowed to see this user's presence is appended after the remote IP,
            // prefixed with '|'. With no subscribers, only the IP is sent.
            string[] guids = CTWSConnection.GetPresenceTracker().GetAuthorizedUsersForPresence(User.Guid);
            string strSubscribers = (guids.Length > 0 ? "|" + string.Join("|", guids) : "");
            CGenericMessageEvent oPresenceMessageCaller = new CGenericMessageEvent("Disconnect", "Caller", GetSocket().RemoteEndPoint.Address.ToString() + strSubscribers);
            CEventMessage oEventMessage = new CEventMessage(new CGenericEvent(_userGuid: User.Guid, _objectGuid: string.Empty, _objectName: string.Empty, _objectEvent: oPresenceMessageCaller),
                                                    serverType : ESocketServerType.L_EVENT_SERVER,
                                                    eventActionType: ESocketEventActionType.NOTIFY,
                                                    conn: GetSocket());
            // The Disconnect notice is built here, while the socket and its remote address are
            // available. It is stored with the presence tracker under this connection's id.
            CTWSConnection.GetPresenceTracker().SetPresence(User.Guid, oEventMessage, ConnectionId);


			// Forward state is updated off the socket thread. The argument means "disconnected",
			// so false marks the user as connected.
			ThreadPool.QueueUserWorkItem(new WaitCallback(OnIdentifiedTask), false); //false pour connected
		}

		/// <summary>
		/// A state of true means the user disconnected and false means the user connected. The
		/// status holder receives the inverse as its connected flag.
		/// </summary>
		private void OnIdentifiedTask(object state)
		{
			lock (UserAndQueueList)
			{
				if (UserAndQueueList.ContainsKey(User.Guid))
				{

					foreach (var queue in UserAndQueueList[User.Guid])
					{
						var queueInfo = QueueForwardConcernedUserStatusList[queue];
						// A true result means the queue has just changed state. On a disconnect,
						// every user is now offline, so the forward is switched on. On a connect,
						// this user is the first one online, so the forward is switched off.
						if (queueInfo.AllUserOfQueueDisconnected(User.Guid, !(bool)state))
							lock (this) if ((bool)state) _ = CToolkitSetForward.Instance.SetPBXForwardON(User.DomainGuid, User.Guid, queueInfo.QueueNumber, queueInfo.ForwardNumber, EForwardType.QUEUE_FORWARD);
							else _ = CToolkitSetForward.Instance.SetPBXForwardOFF(User.DomainGuid, User.Guid, queueInfo.QueueNumber, EForwardType.QUEUE_FORWARD);

					}
				}
			}
		}
		public override void OnReceivedEvent(CEventMessage eventMessage)
		{
			base.OnReceivedEvent(eventMessage);

			//Filter calls
			if (eventMessage.EventMessageGeneric != null && eventMessage.EventMessageGeneric.genericCallEvent != null)
			{
				CallSIPFilter.Instance.Enqueue(eventMessage, this);
			}

			//Filter supervisions
			if (CContext.Controllers.Parameters.GetValue<bool>("ACTIVE_SUPERVISION_WATCH", true, eventMessage.UserGuid) && eventMessage.EventMessageGeneric != null && eventMessage.EventMessageGeneric.genericCallSupervisionEvent != null)
			{
				// Supervision events are filtered only when the ACTIVE_SUPERVISION_WATCH
				// parameter, read for the event's user, is true.
				CallSIPSupervisionFilter.Instance.Enqueue(eventMessage, this);
			}
		}
		public override void OnDisconnectedEvent()
		{
			base.OnDisconnectedEvent();
			// Runs the same task as on identify, with true so that the user is marked as
			// disconnected.
			ThreadPool.QueueUserWorkItem(new WaitCallback(OnIdentifiedTask), true);
		}

		/// <summary>
		/// Rebuilds forward tracking per queue. With no arguments, it recomputes every queue that
		/// has a parameter and leaves queues without one untouched. A parameter name limits the
		/// work to the queue whose built name matches it, and a GUID array limits it to those
		/// queues; in both of these cases, queues with no parameter are removed.
		/// </summary>
		public static void FillQueueForwardConcernedUserStatusList(string parameterName = "", string[] queueGuidsToCheck = null)
		{
			var queues = CContext.Database.Queryable<CPhoneQueue>().ToList();
			bool bCleanOnly = string.IsNullOrWhiteSpace(parameterName) && queueGuidsToCheck == null;
			foreach (var queue in queues)
			{
				if (queueGuidsToCheck == null || queueGuidsToCheck.Contains(queue.Guid))
				{
					try
					{
						var usersGuids = CContext.Controllers.Authorizations.GetAuthorizedUsersGuidsBySomething(queue.Guid, EGuidType.QUEUE);
						// For a queue named "Sales Team" with GUID G, the name is
						// QUEUE_FORWARD_ON_ALL_SESSIONS_DISCONNECTED_Sales_Team_G.
						string ParameterName = "QUEUE_FORWARD_ON_ALL_SESSIONS_DISCONNECTED_" + queue.Name.Replace(' ', '_') + "_" + queue.Guid;

						if (string.IsNullOrEmpty(parameterName) || ParameterName == parameterName)
						{
							var parameter =
								CContext.Database.Queryable<CParameter>().FirstOrDefault(p => p.Name == ParameterName);
							if (parameter != null)
							{
								var targetedParameters =
									CContext.Controllers.Parameters.GetTargetedParametersByParameter(
										parameter.Guid,
										queue.DomainGuid);
								if (targetedParameters != null)
								{
									var targetedGroups = targetedParameters.ToList().Where(t => t.GuidWhoType == EGuidType.GROUP).ToList();
									if (targetedGroups.Count > 0)
									{
										foreach (var targetedGroup in targetedGroups)
										{
											var usersListOfGroup =
												CContext.Controllers.Admin.GetUsersGuidsByGroup(targetedGroup.GuidWho);
											GroupAndQueueList.AddOrUpdate(targetedGroup.GuidWho, new List<string> {queue.Guid},
												(key, val) =>
												{
													if (!val.Contains(queue.Guid))
														val.Add(queue.Guid);
													return val;
												});
											// The constructor itself stores the new holder in
											// QueueForwardConcernedUserStatusList and updates the
											// user lists.
											var forward = new CQueueForwardUsers(queue, usersGuids, usersListOfGroup,
												targetedGroup);
											// Only the first group target is used; the break
											// leaves the loop after it.
											break;
										}
									}
								}
							}
							else
							{
								// This queue has no parameter. Unless the method was called with
								// no filters, the queue is removed from every group and user list
								// and its status holder is dropped.
								if (!bCleanOnly)
								{
									//CleanMode
									CQueueForwardUsers oldForwardUsers = null;

									foreach (var cgq in GroupAndQueueList)
									{
										if (cgq.Value != null && cgq.Value.Contains(queue.Guid))
										{
											cgq.Value.Remove(queue.Guid);
										}
									}

									lock (UserAndQueueList)
									{
									foreach (var cgq in UserAndQueueList)
									{
										if (cgq.Value != null && cgq.Value.Contains(queue.Guid))
										{
											cgq.Value.Remove(queue.Guid);
										}
									}

									QueueForwardConcernedUserStatusList.TryRemove(queue.Guid, out oldForwardUsers);
									}
								}
							}
						}
					}
					catch (Exception e)
					{
						// A failure on one queue is logged, and the loop goes on with the next
						// queue.
						CLogger.Error(e);
					}
				}
			}
		}

		private static void FillQueueForwardConcernedUserStatusList_Forward(string parameterName)
		{
			// Only names that carry the forward prefix trigger a rebuild, which is limited to the
			// queue whose built name equals this name.
			if (!string.IsNullOrWhiteSpace(parameterName) && parameterName.IndexOf("QUEUE_FORWARD_ON_ALL_SESSIONS_DISCONNECTED_") >= 0)
				FillQueueForwardConcernedUserStatusList(parameterName);
		}

		private static void FillQueueForwardConcernedUserStatusList_Group(string groupGuid)
		{
			// Rebuilds just the queues recorded for this group.
			if (!string.IsNullOrWhiteSpace(groupGuid) && GroupAndQueueList.ContainsKey(groupGuid))
				FillQueueForwardConcernedUserStatusList("", GroupAndQueueList[groupGuid].ToArray());
		}

		static CTWSConnectionCaller()
		{
			UserAndQueueList = new ConcurrentDictionary<string, List<string>>();
			GroupAndQueueList = new ConcurrentDictionary<string, List<string>>();
			QueueForwardConcernedUserStatusList = new ConcurrentDictionary<string, CQueueForwardUsers>();
		}

	}

	/// <summary>
	/// Holds one queue's forward and queue numbers, plus the connected flag of each user concerned
	/// by its forward.
	/// </summary>
	public class CQueueForwardUsers
	{
		private ConcurrentDictionary<string, bool> _dic;
		private string _forwardNumber;
		private string _queueNumber;

		public ConcurrentDictionary<string, bool> UserStatuses
		{
			get { return _dic ?? (_dic = new ConcurrentDictionary<string, bool>()); }
		}

		public string ForwardNumber
		{
			get { return _forwardNumber; }
		}

		public string QueueNumber
		{
			get { return _queueNumber; }
		}

		public CQueueForwardUsers(CPhoneQueue queue, string[] usersOfQueue, string[] usersOfGroup, CTargetedParameter parameter)
		{
			// Concerned users are the queue's users who are also in the targeted group. For
			// example, queue users A, B, C and group users B, C, D give B and C. An empty queue
			// user list stays empty.
			var uq = new List<String>(usersOfQueue);
			if (uq.Count > 0)
				uq = uq.Intersect(usersOfGroup).ToList();
			lock (CTWSConnectionCaller.UserAndQueueList)
			{
				// Users who are no longer concerned lose this queue from their lists, so their
				// connections stop affecting it.
				foreach (var pair in CTWSConnectionCaller.UserAndQueueList)
				{
					if (!uq.Contains(pair.Key))
					{
						if (pair.Value != null && pair.Value.Count > 0 && pair.Value.Contains(queue.Guid))
						{
							pair.Value.Remove(queue.Guid);
						}

					}
				}
				if (uq.Count > 0)
				{
					_forwardNumber = parameter.Value;
					_queueNumber = queue.Device?.Number;
					foreach (var userOfQueue in uq)
					{

						CTWSConnectionCaller.UserAndQueueList.AddOrUpdate(userOfQueue, new List<string> { queue.Guid }, (key, val) => {
							if (!val.Contains(queue.Guid))
								val.Add(queue.Guid);
							return val;
						}
							);
						// Every concerned user starts as not connected, whatever their current
						// session state.
						UserStatuses.TryAdd(userOfQueue, false);
						// Replaces any holder already stored for this queue.
						CTWSConnectionCaller.QueueForwardConcernedUserStatusList.AddOrUpdate(queue.Guid, this, (key, oldValue) => { return this; });
					}
				}
				else
				{
					// With no concerned users, the queue is no longer tracked.
					CQueueForwardUsers oldForwardUsers = null;
					CTWSConnectionCaller.QueueForwardConcernedUserStatusList.TryRemove(queue.Guid, out oldForwardUsers);
				}
			}
		}


		/// <summary>
		/// Records the user's new state and reports whether the queue crossed the all-offline line.
		/// On a connect, the check runs before the update, so it returns true only if nobody was
		/// online before. On a disconnect, it runs after the update, so it returns true whenever
		/// nobody is online now, including on a repeated disconnect. Example: with A false and B
		/// true, A connecting returns false.
		/// </summary>
		public bool AllUserOfQueueDisconnected(string userGuid, bool connected)
		{
			bool v = false;
			if (connected)
				v = !UserStatuses.Values.Any(c => c);
			UserStatuses.AddOrUpdate(userGuid, connected, (key, oldValue) => { return connected; });

			if (!connected)
				v = !UserStatuses.Values.Any(c => c);
			return v;
		}
	}
}
