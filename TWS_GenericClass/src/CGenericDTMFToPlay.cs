/*
 * Serializable DTMF request with a success flag and text, starting empty.
 */
using System;

namespace Telvirex.TWS.GenericClass
{
	[Serializable]
	public class CGenericDTMFToPlay
	{
		public CGenericDTMFToPlay()
		{
			this.dtmfEvent = string.Empty;
		}

		public bool success;

		public string dtmfEvent;
	}
}
