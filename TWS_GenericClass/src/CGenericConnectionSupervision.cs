/*
 * Snapshots a connection for supervision, with user numbers normalized through the dialing plan. A
 * composite key built from the snapshot is stored in the shared default MemoryCache for
 * TIMERINTERVALL milliseconds. The same event for the same custom id is therefore reported as
 * sendable once per window.
 */
using System;
using System.Runtime.Caching;
using RaldaNo;
using TWS_Context;
using TWS_Logger;

namespace Telvirex.TWS.GenericClass
{
	[Serializable]
	public class CGenericConnectionSupervision
	{
		/// <summary>
		/// Outbound alerting is stored as connected. The user array is resized to match the source,
		/// and null source users stay null. With no source users, the two empty slots remain.
		/// </summary>
		public CGenericConnectionSupervision(ref CGenericConnection genericConnection)
		{
			this.m_Users = new CGenericUser[2];
			this.m_connectionId = genericConnection.m_connectionId;
			this.m_currentState = ((genericConnection.m_connectionDirection == EConnectionDirection.outbound && genericConnection.m_currentState == EConnectionState.alerting) ? EConnectionState.connected : genericConnection.m_currentState);
			this.m_currentReason = genericConnection.m_currentReason;
			this.m_deviceNumber = genericConnection.m_deviceNumber;
			this.m_deviceType = EDirectoryPhoneType.unknown;
			if (genericConnection.m_Users != null && genericConnection.m_Users.Length != 0)
			{
				this.m_Users = new CGenericUser[genericConnection.m_Users.Length];
				for (int i = 0; i < genericConnection.m_Users.Length; i++)
				{
					if (genericConnection.m_Users[i] != null)
					{
						string userNumber = genericConnection.m_Users[i].m_rawUserNumber;
						// Uses the connection's domain guid when it is non-empty, otherwise the
						// user's own.
						string domainGuid = string.IsNullOrEmpty((genericConnection.m_domainGuid != null) ? genericConnection.m_domainGuid : null) ? genericConnection.m_Users[i].DomainGuid : genericConnection.m_domainGuid;
						userNumber = CContext.Controllers.DialingPlan.NormalizeNumberFromPbxToCaller(domainGuid, userNumber);
						this.m_Users[i] = new CGenericUser(domainGuid, genericConnection.m_Users[i].m_connectionDirection, userNumber);
					}
				}
				return;
			}
		}

		public CGenericConnectionSupervision()
		{
			this.m_Users = new CGenericUser[2];
		}

		/// <summary>
		/// MemoryCache.Default is process-wide, so every instance shares the same keys.
		/// </summary>
		private static ObjectCache Cache
		{
			get
			{
				if (CGenericConnectionSupervision.cache == null)
				{
					CGenericConnectionSupervision.cache = MemoryCache.Default;
				}
				return CGenericConnectionSupervision.cache;
			}
		}

		/// <summary>
		/// Example: custom id A, connection c1, state connected, device 100 and first user 200 give
		/// callsup-A-c1-connected-100-200. A missing first user leaves a trailing dash.
		/// </summary>
		public string GetCallSupFilterId(string customId)
		{
			string connectionId = "";
			string stateName = "";
			string deviceNumber = "";
			string firstUserNumber = "";
			connectionId = this.m_connectionId;
			stateName = this.m_currentState.ToString();
			deviceNumber = this.m_deviceNumber;
			if (this.m_Users != null && this.m_Users.Length != 0 && this.m_Users[0] != null && !string.IsNullOrEmpty(this.m_Users[0].m_publicUserNumber))
			{
				firstUserNumber = this.m_Users[0].m_publicUserNumber;
			}
			return "callsup-" + customId + "-" + connectionId + "-" + stateName + "-" + deviceNumber + "-" + firstUserNumber;
		}

		public bool CanISendCallSupervisionEventTo(string customId, bool trace = false)
		{
			bool canSend = false;
			string callSupFilterId = this.GetCallSupFilterId(customId);
			// A none event evicts the alerting and connected keys for this connection. An alerting
			// or connected event evicts the none key. This lets a state change be reported again
			// inside the window.
			if (this.m_currentState == EConnectionState.none)
			{
				CGenericConnectionSupervision.Cache.Remove(callSupFilterId.Replace(EConnectionState.none.ToString(), EConnectionState.alerting.ToString()), null);
				CGenericConnectionSupervision.Cache.Remove(callSupFilterId.Replace(EConnectionState.none.ToString(), EConnectionState.connected.ToString()), null);
			}
			else
			{
				if (callSupFilterId.IndexOf(EConnectionState.alerting.ToString()) >= 0)
				{
					CGenericConnectionSupervision.Cache.Remove(callSupFilterId.Replace(EConnectionState.alerting.ToString(), EConnectionState.none.ToString()), null);
				}
				if (callSupFilterId.IndexOf(EConnectionState.connected.ToString()) >= 0)
				{
					CGenericConnectionSupervision.Cache.Remove(callSupFilterId.Replace(EConnectionState.connected.ToString(), EConnectionState.none.ToString()), null);
				}
			}
			if (!CGenericConnectionSupervision.Cache.Contains(callSupFilterId, null))
			{
				// The entry expires at an absolute time TIMERINTERVALL milliseconds from now;
				// until then, the same key returns false.
				CGenericConnectionSupervision.Cache.Add(callSupFilterId, callSupFilterId, new DateTimeOffset(DateTime.Now.AddMilliseconds(CGenericConnectionSupervision.TIMERINTERVALL)), null);
				canSend = true;
			}
			if (trace)
			{
				CLogger.Info(callSupFilterId + " - send: " + canSend.ToString() + " - cache size: " + CGenericConnectionSupervision.Cache.GetCount(null), Array.Empty<object>());
			}
			return canSend;
		}

		public string m_connectionId;

		public EConnectionState m_currentState;

		public EStateReason m_currentReason;

		public string m_deviceNumber;

		public EDirectoryPhoneType m_deviceType;

		public CGenericUser[] m_Users;

		/// <summary>
		/// Milliseconds each key is kept; it is public and static, so changing it affects every
		/// later call.
		/// </summary>
		[NonSerialized]
		public static int TIMERINTERVALL = 2000;

		[NonSerialized]
		private static ObjectCache cache;
	}
}
