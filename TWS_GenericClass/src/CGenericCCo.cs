/*
 * Models a call as a CCo that holds a small array of connection slots, with static helpers that
 * pick slots by state. GetIndexOfActiveConnection and GetIndexOfHeldConnection are the main
 * selectors, and the id, state, connection and number getters all go through them, so changing
 * their rules changes every getter. GetActiveConnectionForSupervisionEvent ranks connections
 * across several CCos by effective state, in which outbound alerting counts as connected.
 * NormalizeCallEvent and NormalizeCCo rewrite public user numbers in place through the dialing
 * plan for one domain and return the object they were given.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using RaldaNo;
using TWS_Context;

namespace Telvirex.TWS.GenericClass
{
	/// <summary>
	/// KnownType registers the connection array type with the data contract serializer, for the
	/// m_Connections member.
	/// </summary>
	[KnownType(typeof(CGenericConnection[]))]
	[Serializable]
	[DataContract]
	public class CGenericCCo
	{
		public CGenericCCo()
		{
			// A new CCo starts with two null slots, so CountConnections reports 0 until they are
			// filled.
			this.m_Connections = new CGenericConnection[2];
			this.m_conferenceBridgeId = 0;
		}

		/// <summary>
		/// Counts non-null slots rather than the array length, so [conn, null] gives 1; a null CCo
		/// or a null array gives 0.
		/// </summary>
		public static int CountConnections(CGenericCCo cco)
		{
			int count = 0;
			if (cco != null && cco.m_Connections != null && cco.m_Connections.Length != 0)
			{
				for (int i = 0; i < cco.m_Connections.Length; i++)
				{
					if (cco.m_Connections[i] != null)
					{
						count++;
					}
				}
			}
			return count;
		}

		/// <summary>
		/// Returns the index of the first non-null slot whose raw state equals state, or -1;
		/// outbound alerting is not mapped to connected here.
		/// </summary>
		public static int GetIndexOfConnectionOfState(CGenericCCo cco, EConnectionState state)
		{
			int result = -1;
			if (cco != null && cco.m_Connections != null && cco.m_Connections.Length != 0)
			{
				for (int i = 0; i < cco.m_Connections.Length; i++)
				{
					if (cco.m_Connections[i] != null && cco.m_Connections[i].m_currentState == state)
					{
						result = i;
						break;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Returns -1 for a null CCo or a null or empty array. A one-slot array yields 0 without
		/// the slot being read, so that slot may be null or held.
		/// </summary>
		public static int GetIndexOfActiveConnection(CGenericCCo cco)
		{
			int result = -1;
			if (cco != null && cco.m_Connections != null && cco.m_Connections.Length != 0)
			{
				if (cco.m_Connections.Length == 1)
				{
					result = 0;
				}
				else if (cco.m_Connections.Length > 1)
				{
					// With exactly two filled slots where one is alerting and the other connected,
					// the connected one is active: [alerting, connected] gives 1 and [connected,
					// alerting] gives 0.
					if (cco.m_Connections.Length == 2 && cco.m_Connections[0] != null && cco.m_Connections[1] != null)
					{
						if (cco.m_Connections[0].m_currentState == EConnectionState.alerting && cco.m_Connections[1].m_currentState == EConnectionState.connected)
						{
							result = 1;
						}
						if (cco.m_Connections[0].m_currentState == EConnectionState.connected && cco.m_Connections[1].m_currentState == EConnectionState.alerting)
						{
							result = 0;
						}
					}
					// When nothing is chosen above, the first non-held slot is taken, then any
					// later slot that is neither held nor none wins.
					if (result == -1)
					for (int i = 0; i < cco.m_Connections.Length; i++)
					{
						if (cco.m_Connections[i] != null && cco.m_Connections[i].m_currentState != EConnectionState.held && result == -1)
						{
							result = i;
						}
						// Traced examples: [connected, connected] ends at 1, [held, none] ends at
						// 1 through the first test alone, [none, held] stays at 0, and [held,
						// held] stays -1.
						if (cco.m_Connections.Length > 1 && cco.m_Connections[i] != null && cco.m_Connections[i].m_currentState != EConnectionState.held && cco.m_Connections[i].m_currentState != EConnectionState.none)
						{
							result = i;
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Scans every CCo in order, then every slot in order, and keeps one candidate connection
		/// that is compared against each later one through GetConnState and the ranking helper.
		/// Returns null when no CCo has a non-null connection.
		/// </summary>
		public static CGenericConnection GetActiveConnectionForSupervisionEvent(CGenericCCo[] ccos)
		{
			CGenericConnection result = null;
			if (ccos != null && ccos.Length != 0)
			{
				for (int i = 0; i < ccos.Length; i++)
				{
					if (ccos[i] != null && ccos[i].m_Connections != null && ccos[i].m_Connections.Length != 0)
					{
						for (int j = 0; j < ccos[i].m_Connections.Length; j++)
						{
							// The first non-null connection found seeds the candidate.
							if (ccos[i].m_Connections[j] != null && result == null)
							{
								result = ccos[i].m_Connections[j];
							}
							else if (ccos[i].m_Connections[j] != null && CGenericCCo.GetTopPriorityActiveConnectionStateForSupervisionEvent(CGenericCCo.GetConnState(result.m_currentState, result.m_connectionDirection), CGenericCCo.GetConnState(ccos[i].m_Connections[j].m_currentState, ccos[i].m_Connections[j].m_connectionDirection)) != CGenericCCo.GetConnState(result.m_currentState, result.m_connectionDirection))
							{
								// A later connection replaces the candidate only when the ranking
								// picks its effective state. A connected candidate loses to an
								// inbound alerting one, but an alerting candidate stays ahead of a
								// connected one.
								result = ccos[i].m_Connections[j];
							}
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// An outbound alerting connection counts as connected, and every other state passes
		/// through unchanged. The supervision snapshot constructor applies the same mapping.
		/// </summary>
		private static EConnectionState GetConnState(EConnectionState connState, EConnectionDirection dir)
		{
			EConnectionState result = connState;
			if (dir == EConnectionDirection.outbound && result == EConnectionState.alerting)
			{
				result = EConnectionState.connected;
			}
			return result;
		}

		/// <summary>
		/// Returns conn2 when it differs from conn1 and either conn2 is alerting or conn1 is none
		/// or idle; otherwise returns conn1. Equal states keep conn1, so on a tie the earlier
		/// connection stays chosen.
		/// </summary>
		private static EConnectionState GetTopPriorityActiveConnectionStateForSupervisionEvent(EConnectionState conn1, EConnectionState conn2)
		{
			EConnectionState result = conn1;
			if (conn1 != conn2)
			{
				if (conn2 == EConnectionState.alerting)
				{
					result = conn2;
				}
				else if (conn1 == EConnectionState.none || conn1 == EConnectionState.idle)
				{
					result = conn2;
				}
			}
			return result;
		}

		/// <summary>
		/// Returns -1 for a null CCo or a null or empty array, and 0 for a single slot whatever it
		/// holds. Otherwise returns the first held slot, or -1 if no slot is held.
		/// </summary>
		public static int GetIndexOfHeldConnection(CGenericCCo cco)
		{
			int result = -1;
			if (cco != null && cco.m_Connections != null && cco.m_Connections.Length != 0)
			{
				if (cco.m_Connections.Length == 1)
				{
					result = 0;
				}
				else if (cco.m_Connections.Length > 1)
				{
					for (int i = 0; i < cco.m_Connections.Length; i++)
					{
						if (cco.m_Connections[i] != null && cco.m_Connections[i].m_currentState == EConnectionState.held)
						{
							result = i;
							break;
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Returns an empty string, not null, when there is no active index or the chosen slot is
		/// null.
		/// </summary>
		public static string GetActiveConnectionId(CGenericCCo cco)
		{
			int activeIndex = CGenericCCo.GetIndexOfActiveConnection(cco);
			if (activeIndex > -1 && cco.m_Connections[activeIndex] != null)
			{
				return cco.m_Connections[activeIndex].m_connectionId;
			}
			return string.Empty;
		}

		public static EConnectionState GetActiveConnectionState(CGenericCCo cco)
		{
			// unknown comes back only when no active index is found.
			EConnectionState result = EConnectionState.unknown;
			int activeIndex = CGenericCCo.GetIndexOfActiveConnection(cco);
			if (activeIndex > -1)
			{
				result = cco.m_Connections[activeIndex].m_currentState;
			}
			return result;
		}

		/// <summary>
		/// Can return null for a single null slot, since index 0 is chosen without that slot being
		/// read.
		/// </summary>
		public static CGenericConnection GetActiveConnection(CGenericCCo cco)
		{
			int indexOfActiveConnection = CGenericCCo.GetIndexOfActiveConnection(cco);
			if (indexOfActiveConnection > -1)
			{
				return cco.m_Connections[indexOfActiveConnection];
			}
			return null;
		}

		public static CGenericConnection GetHeldConnection(CGenericCCo cco)
		{
			int indexOfHeldConnection = CGenericCCo.GetIndexOfHeldConnection(cco);
			if (indexOfHeldConnection > -1)
			{
				return cco.m_Connections[indexOfHeldConnection];
			}
			return null;
		}

		/// <summary>
		/// Takes only the first entry of the active connection's user list. Returns an empty string
		/// when there is no active slot or the user list is empty.
		/// </summary>
		public static string GetContactNumberFromActiveConnection(CGenericCCo cco)
		{
			string result = string.Empty;
			int indexOfActiveConnection = CGenericCCo.GetIndexOfActiveConnection(cco);
			if (indexOfActiveConnection >= 0 && cco.m_Connections[indexOfActiveConnection] != null && cco.m_Connections[indexOfActiveConnection].m_Users != null && cco.m_Connections[indexOfActiveConnection].m_Users.Length != 0)
			{
				result = cco.m_Connections[indexOfActiveConnection].m_Users[0].m_publicUserNumber;
			}
			return result;
		}

		/// <summary>
		/// Reads the last-redirected user's public number instead of the user list.
		/// </summary>
		public static string GetContact2NumberFromActiveConnection(CGenericCCo cco)
		{
			string result = string.Empty;
			int indexOfActiveConnection = CGenericCCo.GetIndexOfActiveConnection(cco);
			if (indexOfActiveConnection >= 0 && cco.m_Connections[indexOfActiveConnection] != null && cco.m_Connections[indexOfActiveConnection].genericLastRedirectedUser != null)
			{
				result = cco.m_Connections[indexOfActiveConnection].genericLastRedirectedUser.m_publicUserNumber;
			}
			return result;
		}

		public static string GetDeviceNumberFromCCo(CGenericCCo cco)
		{
			string result = string.Empty;
			int indexOfActiveConnection = CGenericCCo.GetIndexOfActiveConnection(cco);
			if (indexOfActiveConnection >= 0 && cco.m_Connections[indexOfActiveConnection] != null)
			{
				result = cco.m_Connections[indexOfActiveConnection].m_deviceNumber;
			}
			return result;
		}

		/// <summary>
		/// Prefers the first held slot. Failing that, it falls back to a connected slot only when
		/// connectedFallbackAllowed survives the loop.
		/// </summary>
		public static int GetIndexOfLikelyHeldConnection(CGenericCCo cco)
		{
			int result = -1;
			int connectedCount = 0;
			int lastConnectedIndex = -1;
			bool connectedFallbackAllowed = true;
			if (cco != null && cco.m_Connections != null && cco.m_Connections.Length != 0)
			{
				if (cco.m_Connections.Length == 1)
				{
					result = 0;
				}
				else if (cco.m_Connections.Length > 1)
				{
					// Traced examples: [connected, none] gives 0 through the fallback, [connected,
					// connected] gives 1, and [connected, alerting] and [none, connected] give -1.
					// [alerting, held] gives 1, because the held slot breaks out of the loop
					// before the flag matters.
					for (int i = 0; i < cco.m_Connections.Length; i++)
					{
						if (cco.m_Connections[i] != null && cco.m_Connections[i].m_currentState == EConnectionState.held)
						{
							result = i;
							break;
						}
						if (cco.m_Connections[i] != null && cco.m_Connections[i].m_currentState == EConnectionState.connected)
						{
							lastConnectedIndex = i;
							connectedCount++;
						}
						// connectedFallbackAllowed stays true only while every slot checked so far is the connected one
						// itself or none after it, so a connected slot that is not followed only by
						// none-state slots clears it.
						connectedFallbackAllowed &= (lastConnectedIndex == i || (connectedCount > 0 && cco.m_Connections[i] != null && cco.m_Connections[i].m_currentState == EConnectionState.none));
					}
					if (connectedFallbackAllowed && lastConnectedIndex != -1 && result == -1)
					{
						result = lastConnectedIndex;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// True when at most one slot is held or connected and every other slot is a non-null none,
		/// in an array of two or more. So [held, none] is true, [connected, held] and [held, null]
		/// are false, and [none, none] is also true. A single slot must itself be held or
		/// connected, and a null CCo or empty array gives false.
		/// </summary>
		public static bool IsOnLikelyHeldState(CGenericCCo cco)
		{
			bool result = true;
			int heldOrConnectedCount = 0;
			if (cco != null && cco.m_Connections != null && cco.m_Connections.Length != 0)
			{
				for (int i = 0; i < cco.m_Connections.Length; i++)
				{
					if (cco.m_Connections[i] == null || (cco.m_Connections[i].m_currentState != EConnectionState.held && cco.m_Connections[i].m_currentState != EConnectionState.connected))
					{
						result &= (cco.m_Connections[i] != null && cco.m_Connections.Length > 1 && cco.m_Connections[i].m_currentState == EConnectionState.none);
					}
					else
					{
						heldOrConnectedCount++;
					}
					// This runs on every pass, so a second held or connected slot clears the
					// result for the rest of the loop.
					result &= (heldOrConnectedCount <= 1);
				}
			}
			else
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// For each connection in each non-null entry of genericCallEvent, rewrites the called,
		/// forwarded and last-redirected numbers and every listed user's public number, through the
		/// dialing plan for domainGuid. Null or empty numbers are skipped. The same event object is
		/// returned, so a second run sends already rewritten numbers through the dialing plan
		/// again.
		/// </summary>
		public static CGenericEvent NormalizeCallEvent(string domainGuid, CGenericEvent obj)
		{
			CGenericEvent cgenericEvent = obj;
			if (cgenericEvent != null && cgenericEvent.genericCallEvent != null && cgenericEvent.genericCallEvent.Length != 0)
			{
				for (int i = 0; i < cgenericEvent.genericCallEvent.Length; i++)
				{
					if (cgenericEvent.genericCallEvent[i] != null && cgenericEvent.genericCallEvent[i].m_Connections != null && cgenericEvent.genericCallEvent[i].m_Connections.Length != 0)
					{
						for (int j = 0; j < cgenericEvent.genericCallEvent[i].m_Connections.Length; j++)
						{
							if (cgenericEvent.genericCallEvent[i].m_Connections[j] != null)
							{
								if (cgenericEvent.genericCallEvent[i].m_Connections[j].genericCalledUser != null && !string.IsNullOrEmpty(cgenericEvent.genericCallEvent[i].m_Connections[j].genericCalledUser.m_publicUserNumber))
								{
									cgenericEvent.genericCallEvent[i].m_Connections[j].genericCalledUser.m_publicUserNumber = CContext.Controllers.DialingPlan.NormalizeNumberFromPbxToCaller(domainGuid, cgenericEvent.genericCallEvent[i].m_Connections[j].genericCalledUser.m_publicUserNumber);
								}
								if (cgenericEvent.genericCallEvent[i].m_Connections[j].genericForwardedUser != null && !string.IsNullOrEmpty(cgenericEvent.genericCallEvent[i].m_Connections[j].genericForwardedUser.m_publicUserNumber))
								{
									cgenericEvent.genericCallEvent[i].m_Connections[j].genericForwardedUser.m_publicUserNumber = CContext.Controllers.DialingPlan.NormalizeNumberFromPbxToCaller(domainGuid, cgenericEvent.genericCallEvent[i].m_Connections[j].genericForwardedUser.m_publicUserNumber);
								}
								if (cgenericEvent.genericCallEvent[i].m_Connections[j].genericLastRedirectedUser != null && !string.IsNullOrEmpty(cgenericEvent.genericCallEvent[i].m_Connections[j].genericLastRedirectedUser.m_publicUserNumber))
								{
									cgenericEvent.genericCallEvent[i].m_Connections[j].genericLastRedirectedUser.m_publicUserNumber = CContext.Controllers.DialingPlan.NormalizeNumberFromPbxToCaller(domainGuid, cgenericEvent.genericCallEvent[i].m_Connections[j].genericLastRedirectedUser.m_publicUserNumber);
								}
								if (cgenericEvent.genericCallEvent[i].m_Connections[j].m_Users != null && cgenericEvent.genericCallEvent[i].m_Connections[j].m_Users.Length != 0)
								{
									for (int k = 0; k < cgenericEvent.genericCallEvent[i].m_Connections[j].m_Users.Length; k++)
									{
										if (cgenericEvent.genericCallEvent[i].m_Connections[j].m_Users[k] != null && !string.IsNullOrEmpty(cgenericEvent.genericCallEvent[i].m_Connections[j].m_Users[k].m_publicUserNumber))
										{
											cgenericEvent.genericCallEvent[i].m_Connections[j].m_Users[k].m_publicUserNumber = CContext.Controllers.DialingPlan.NormalizeNumberFromPbxToCaller(domainGuid, cgenericEvent.genericCallEvent[i].m_Connections[j].m_Users[k].m_publicUserNumber);
										}
									}
								}
							}
						}
					}
				}
			}
			return cgenericEvent;
		}

		/// <summary>
		/// Applies the same in-place rewrite as NormalizeCallEvent to one CCo's connections and
		/// returns obj.
		/// </summary>
		public static CGenericCCo NormalizeCCo(string domainGuid, CGenericCCo obj)
		{
			CGenericCCo cgenericCCo = obj;
			if (cgenericCCo != null && cgenericCCo.m_Connections != null && cgenericCCo.m_Connections.Length != 0)
			{
				for (int i = 0; i < cgenericCCo.m_Connections.Length; i++)
				{
					if (cgenericCCo.m_Connections[i] != null)
					{
						if (cgenericCCo.m_Connections[i].genericCalledUser != null && !string.IsNullOrEmpty(cgenericCCo.m_Connections[i].genericCalledUser.m_publicUserNumber))
						{
							cgenericCCo.m_Connections[i].genericCalledUser.m_publicUserNumber = CContext.Controllers.DialingPlan.NormalizeNumberFromPbxToCaller(domainGuid, cgenericCCo.m_Connections[i].genericCalledUser.m_publicUserNumber);
						}
						if (cgenericCCo.m_Connections[i].genericForwardedUser != null && !string.IsNullOrEmpty(cgenericCCo.m_Connections[i].genericForwardedUser.m_publicUserNumber))
						{
							cgenericCCo.m_Connections[i].genericForwardedUser.m_publicUserNumber = CContext.Controllers.DialingPlan.NormalizeNumberFromPbxToCaller(domainGuid, cgenericCCo.m_Connections[i].genericForwardedUser.m_publicUserNumber);
						}
						if (cgenericCCo.m_Connections[i].genericLastRedirectedUser != null && !string.IsNullOrEmpty(cgenericCCo.m_Connections[i].genericLastRedirectedUser.m_publicUserNumber))
						{
							cgenericCCo.m_Connections[i].genericLastRedirectedUser.m_publicUserNumber = CContext.Controllers.DialingPlan.NormalizeNumberFromPbxToCaller(domainGuid, cgenericCCo.m_Connections[i].genericLastRedirectedUser.m_publicUserNumber);
						}
						if (cgenericCCo.m_Connections[i].m_Users != null && cgenericCCo.m_Connections[i].m_Users.Length != 0)
						{
							for (int j = 0; j < cgenericCCo.m_Connections[i].m_Users.Length; j++)
							{
								if (cgenericCCo.m_Connections[i].m_Users[j] != null && !string.IsNullOrEmpty(cgenericCCo.m_Connections[i].m_Users[j].m_publicUserNumber))
								{
									cgenericCCo.m_Connections[i].m_Users[j].m_publicUserNumber = CContext.Controllers.DialingPlan.NormalizeNumberFromPbxToCaller(domainGuid, cgenericCCo.m_Connections[i].m_Users[j].m_publicUserNumber);
								}
							}
						}
					}
				}
			}
			return cgenericCCo;
		}

		[DataMember]
		public string m_ccoId;

		[DataMember]
		public ECCoState m_ccoState;

		[DataMember]
		public ECCoType m_ccoType;

		/// <summary>
		/// Action grouped per CCo e.g. if a CCO merges or diverges from a conference (the client copy's m_callAction).
		/// </summary>
		[DataMember]
		public CCallAction m_callAction;

		/// <summary>
		/// Has no DataMember attribute, so the data contract does not carry it; the constructor
		/// sets it to 0.
		/// </summary>
		public int m_conferenceBridgeId;

		/// <summary>
		/// Also outside the data contract, and not set by anything here.
		/// </summary>
		public int m_Id;

		/// <summary>
		/// EmitDefaultValue false means a null array is left out of serialized output instead of
		/// being written as null.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public CGenericConnection[] m_Connections;

		/// <summary>
		/// Excluded from XML serialization, and not read or written by any method here.
		/// </summary>
		[XmlIgnore]
		public string m_lastActiveConnexionId;
	}
}
