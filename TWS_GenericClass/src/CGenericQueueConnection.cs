/*
 * Queue-side copy of a connection: ids, state, reason, device, call log, CSTA and correlator
 * values, plus a single user and the redirect and forward users.
 */
using System;
using System.Runtime.Serialization;
using RaldaNo;

namespace Telvirex.TWS.GenericClass
{
	[Serializable]
	public class CGenericQueueConnection
	{
		public CGenericQueueConnection(ref CGenericConnection genericConnection)
		{
			this.m_Users = new CGenericUser();
			this.m_connectionId = genericConnection.m_connectionId;
			this.m_currentState = genericConnection.m_currentState;
			this.m_currentReason = genericConnection.m_currentReason;
			this.m_deviceNumber = genericConnection.m_deviceNumber;
			this.m_callLogId = genericConnection.m_callLogId;
			this.m_cstaId = genericConnection.m_cstaId;
			this.m_correlatorId = genericConnection.m_correlatorId;
			// The source's m_Users must be non-null and non-empty, because its first slot is read
			// directly. When that slot is non-null, it is written back to the source as
			// m_QueueUsers. Otherwise the source's earlier m_QueueUsers, which may be null,
			// replaces the empty user created above.
			if (genericConnection.m_Users[0] != null)
			{
				genericConnection.m_QueueUsers = genericConnection.m_Users[0];
			}
			this.m_Users = genericConnection.m_QueueUsers;
			this.genericLastRedirectedUser = genericConnection.genericLastRedirectedUser;
			this.genericForwardedUser = genericConnection.genericForwardedUser;
		}

		public CGenericQueueConnection()
		{
			this.m_Users = new CGenericUser();
		}

		public string m_connectionId;

		public EConnectionState m_currentState;

		public EStateReason m_currentReason;

		public string m_deviceNumber;

		public string m_callLogId;

		[DataMember]
		public string m_cstaId;

		[DataMember]
		public string m_correlatorId;

		public CGenericUser m_Users;

		public CGenericUser genericLastRedirectedUser;

		public CGenericUser genericForwardedUser;
	}
}
