/*
 * Data-contract DTMF result holding a success flag and event text; the text starts as an empty
 * string, not null.
 */
using System;
using System.Runtime.Serialization;

namespace Telvirex.TWS.GenericClass
{
	[Serializable]
	[DataContract]
	public class CGenericDTMFEvent
	{
		public CGenericDTMFEvent()
		{
			this._dtmfEvent = string.Empty;
		}

		[DataMember]
		public bool success
		{
			get
			{
				return this._success;
			}
			set
			{
				this._success = value;
			}
		}

		[DataMember]
		public string dtmfEvent
		{
			get
			{
				return this._dtmfEvent;
			}
			set
			{
				this._dtmfEvent = value;
			}
		}

		private bool _success;

		private string _dtmfEvent;
	}
}
