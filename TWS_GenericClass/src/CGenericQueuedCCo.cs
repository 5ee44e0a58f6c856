/*
 * Serializable queued call holding a CCo id, state and type, plus one queue connection created
 * empty.
 */
using System;
using RaldaNo;

namespace Telvirex.TWS.GenericClass
{
	[Serializable]
	public class CGenericQueuedCCo
	{
		public CGenericQueuedCCo()
		{
			this.m_QueueConnections = new CGenericQueueConnection();
		}

		public string m_ccoId;

		public ECCoState m_ccoState;

		public ECCoType m_ccoType;

		public CGenericQueueConnection m_QueueConnections;
	}
}
