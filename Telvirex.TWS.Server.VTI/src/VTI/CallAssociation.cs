/*
 * Holds per-call records. CallGuid keeps a call's guid text, a counter, sorted lists of its
 * devices and connections, and its creation time. CallsGuid keeps a table of such records, a
 * removal queue and a generator flag, and builds lookup keys from a device and a call id. Its
 * lookup methods read none of that state.
 */
using System;
using System.Collections;
using System.Net.Sockets;
using Telvirex.TWS.GenericClass;
using RaldaNo;
using DorsaLix;
using TWS_Logger;

namespace Telvirex.TWS.Server.VTI
{
	/// <summary>
	/// Association VTIObjectID de l'appel <-> GuidCall
	/// Association VTIObjectID de la connexion <-> GuidCall
	/// 
	/// spécificité par groupe de call
	/// devicePointer <-> GuidCall <-> time
	/// deviceCid <-> GuidCall
	/// connectionPointer <-> GuidCall
	/// 
	/// </summary>
	public class CallGuid
    {
        public CallGuid()
        {
			this.m_devices = new SortedList();
            this.m_connexions = new SortedList();
            // Stamped with local time when the record is created.
            this.m_dt = DateTime.Now;
        }
        public string m_callGuid;
        public int m_n;
        public SortedList m_devices;
        public SortedList m_connexions;
        public DateTime m_dt;
    }
    public class CallsGuid
    {
        public CallsGuid(bool bCallGuidGenerator)
        {
			this.m_CallsGuid = new Hashtable();
            this.m_removeQueue = new Queue();
            this.m_bCallGuidGenerator = bCallGuidGenerator;
        }
        /// <summary>
        /// Joins device and cid with a fixed configured separator, so the same pair always gives
        /// the same key.
        /// </summary>
        public string Key(string device, string cid)
        {
            return device + global::oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(23014) + cid;
        }
        public void removeThread()
        {
            while (true)
            {
            }
        }
        
        public void RemoveCallGuid(ref CGenericConnection pCon)
        {
        }
       
        /// <summary>
        /// Returns false for every connection, whatever the table holds.
        /// </summary>
        public bool IsPresentCallGuid(ref CGenericConnection pCon)
        {
            return false;
        }
        
        public string GetCallGuid(ref Device pDev, ref CGenericConnection pCon)
        {
            return null;
        }
        public Queue m_removeQueue;
        public Hashtable m_CallsGuid;
        public bool m_bCallGuidGenerator;
    }
}
