/*
 * Keeps web clients in a SortedList keyed by their "app|ip|port" key. Add stores a client only
 * under a new key and otherwise marks it as not new. Delete rebuilds the key to remove an entry,
 * and FindByApp returns the first client in key order with that app, or null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Telvirex.TWS.GenericClass
{
	/// <summary>
	/// Summary description for CGenericWebClientList.
	/// </summary>
	[Serializable]
	public class CGenericWebClientList : SortedList
	{
		public CGenericWebClientList() : base()
		{
		}

		public CGenericWebClientList (SerializationInfo info, StreamingContext context) : base ()
		{
		}
		
		// new webclient
		public void Add (CGenericWebClient wc)
		{
			if (this[wc.m_IPKey] == null)
			{
				this.Add (wc.m_IPKey, wc);
			}
			else
			{
				wc.m_New = false;
			}
		}

		public void Delete (string szApp, string szIP, int iPort)
		{
			string szIPKey = CGenericWebClient.Key (szApp, szIP, iPort);
			this.Remove (szIPKey);
		}

		public CGenericWebClient FindByApp (string App)
		{
			int i;
			CGenericWebClient wc = null;

			for (i = 0; i < this.Count; i++)
			{
				wc = (CGenericWebClient) this.GetByIndex (i);
				if (wc.m_App == App)
					return wc;
			}

			return null;
		}
	}
}
