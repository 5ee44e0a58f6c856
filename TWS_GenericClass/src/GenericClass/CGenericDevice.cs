/*
 * Looks up call control objects (CCos) and connections for one device, and keeps the device's
 * settings, queues and state fields. CCos live in the p_genericCCos hashtable keyed by CCo id, and
 * connections live in p_genericConnections keyed by connection id. The finder methods scan the
 * CCos by state and type and pick a connection slot, usually 0 and then 1.
 * getGenericEstablishedCco and the scanning branch of getGenericActiveCco write p_activeCCoId,
 * which the PBX-specific branch of getGenericActiveCco reads back. The next-action setters tag a
 * connection and remember its id for the getters. ResetConnections clears the tables and queues
 * under a lock on the device.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.Data.SqlClient;
using System.Collections;
using RaldaNo;
using DorsaLix;
using System.Net;
using TWS_Context;
using TWS_Logger;
using Telvirex.TWS.GenericClass;
using System.Threading;
using Independentsoft.Sip;
using Header = Independentsoft.Sip.Header;
using System.Net.Sockets;
using System.Diagnostics.CodeAnalysis;
using System.CodeDom;
using System.Reflection.Emit;
using System.Security.Principal;



namespace Telvirex.TWS.GenericClass
{
    [Serializable]
    public partial class CGenericDevice :IGenericDevice
    {
        #region 
        /// <summary>
        /// Returns the first Established CCo in hashtable enumeration order, which is not insertion
        /// order, so with several established CCos the pick is unspecified. As a side effect it
        /// records that CCo's id in p_activeCCoId. Returns null when none is established, and
        /// expects p_genericCCos to be non-null.
        /// </summary>
        public CGenericCCo getGenericEstablishedCco()
        {
            foreach (CGenericCCo cco in this.p_genericCCos.Values)
            {
                if (cco.m_ccoState == ECCoState.Established)
                {
                    // Recording the id here lets getGenericActiveCco return this CCo directly for
                    // the PBX types it handles by id.
                    this.p_activeCCoId = cco.m_ccoId;
                    return cco;
                }
            }

            return null;
        }

        /// <summary>
        /// Picks an established connection per CCo type without touching p_activeCCoId. Only
        /// Established CCos with at least one connection slot are considered. Consult and
        /// ConferenceTransfert CCos are expected to have a second slot, because slot 1 is indexed
        /// directly.
        /// </summary>
        public CGenericConnection getGenericEstablishedConnection() 
        {
            foreach (CGenericCCo cco in this.p_genericCCos.Values)
            {
                if (cco.m_ccoState == ECCoState.Established 
                    && cco.m_Connections.Length > 0)
                {
                    // For an Active CCo, slot 0 is returned as is, without checking that
                    // connection's state or whether it is null.
                    if (cco.m_ccoType == ECCoType.Active)  
                        return cco.m_Connections[0];

                    // For a Consult CCo, an established slot 0 wins over an established slot 1. If
                    // neither is established, the CCo is passed over unless slot 1 is on hold.
                    if (cco.m_ccoType == ECCoType.Consult)
                    {
                        if ((cco.m_Connections[0] != null) && (cco.m_Connections[0].m_currentState == EConnectionState.Established))
                        {
                            return cco.m_Connections[0];
                        }
                        else if ((cco.m_Connections[1] != null) && (cco.m_Connections[1].m_currentState == EConnectionState.Established))
                        {
                            return cco.m_Connections[1];
                        }
                        else if ((cco.m_Connections[1] != null) && (cco.m_Connections[1].m_currentState == EConnectionState.OnHold))
                        {
                            // Returning here ends the whole search, so an established CCo later in
                            // the enumeration is never reached. For example, a consult CCo with
                            // slot 0 queued and slot 1 on hold yields null.
                            return null;
                        }
                    }
                    // In a ConferenceTransfert CCo, a held leg counts as well as an established
                    // one, and slot 0 is tried before slot 1.
                    if (cco.m_ccoType == ECCoType.ConferenceTransfert)  
                    {
                        if ((cco.m_Connections[0] != null) && ((cco.m_Connections[0].m_currentState == EConnectionState.OnHold) || (cco.m_Connections[0].m_currentState == EConnectionState.Established)))
                        {
                            return cco.m_Connections[0];
                        }
                        else if ((cco.m_Connections[1] != null) && ((cco.m_Connections[1].m_currentState == EConnectionState.OnHold) || (cco.m_Connections[1].m_currentState == EConnectionState.Established)))
                        {
                            return cco.m_Connections[1];
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Finds an outbound connection that is still waiting to be answered. In a Queued CCo only
        /// the direction is checked, because the whole CCo is waiting. In an Established CCo, such
        /// as a consult whose second leg is ringing, the connection itself must also be in the
        /// Queued state. CCo types other than Active and Consult are skipped.
        /// </summary>
        public CGenericConnection getGenericDeliveredOutConnection()
        {
            foreach (CGenericCCo cco in this.p_genericCCos.Values)
            {
                if (cco.m_ccoState == ECCoState.Queued)
                {
                    // Slot 0 of an Active CCo is dereferenced without a null check, so queued
                    // Active CCos must have it filled.
                    if ((cco.m_ccoType == ECCoType.Active) && (cco.m_Connections[0].m_connectionDirection == EConnectionDirection.Outbound))
                    {
                        return cco.m_Connections[0];
                    }
                    else if (cco.m_ccoType == ECCoType.Consult)
                    {
                        if ((cco.m_Connections[0] != null) && (cco.m_Connections[0].m_connectionDirection == EConnectionDirection.Outbound))
                        {
                            return cco.m_Connections[0];
                        }
                        else if ((cco.m_Connections[1] != null) && (cco.m_Connections[1].m_connectionDirection == EConnectionDirection.Outbound))
                        {
                            return cco.m_Connections[1];
                        }
                    }
                }
                else if(cco.m_ccoState == ECCoState.Established)
                {
                    // Inside an established call, only a leg whose own state is still Queued
                    // counts as delivered-out.
                    if ((cco.m_ccoType == ECCoType.Active) && (cco.m_Connections[0] != null) && (cco.m_Connections[0].m_currentState == EConnectionState.Queued) && (cco.m_Connections[0].m_connectionDirection == EConnectionDirection.Outbound))
                    {
                        return cco.m_Connections[0];
                    }
                    else if (cco.m_ccoType == ECCoType.Consult)
                    {
                        if ((cco.m_Connections[0] != null) && (cco.m_Connections[0].m_currentState == EConnectionState.Queued) && (cco.m_Connections[0].m_connectionDirection == EConnectionDirection.Outbound))
                        {
                            return cco.m_Connections[0];
                        }
                        else if ((cco.m_Connections[1] != null) && (cco.m_Connections[1].m_currentState == EConnectionState.Queued) && (cco.m_Connections[1].m_connectionDirection == EConnectionDirection.Outbound))
                        {
                            return cco.m_Connections[1];
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first inbound connection of a Queued CCo, skipping the one whose id equals
        /// exceptConnId. An empty or null exceptConnId, which is the default, excludes nothing.
        /// CCos in any other state are ignored.
        /// </summary>
        public CGenericConnection getGenericDeliveredInConnection(string exceptConnId = "") 
        {
            foreach (CGenericCCo cco in this.p_genericCCos.Values)
            {
                if (cco.m_ccoState == ECCoState.Queued)
                {
                    if ((cco.m_ccoType == ECCoType.Active) && (cco.m_Connections[0].m_connectionDirection == EConnectionDirection.Inbound))
                    {
                        // The continue skips the entire CCo, not just slot 0. For example, with
                        // exceptConnId "A", a CCo whose slot 0 is inbound "A" and whose slot 1 is
                        // inbound "B" yields nothing, and the scan moves on.
                        if(!string.IsNullOrEmpty(exceptConnId) && cco.m_Connections[0] != null && cco.m_Connections[0].m_connectionId == exceptConnId)
                        {
                            continue; 
                        }

                        return cco.m_Connections[0];
                    }
                    else if(cco.m_Connections[0] != null && cco.m_Connections[0].m_connectionDirection == EConnectionDirection.Inbound)
                    {
                        if (!string.IsNullOrEmpty(exceptConnId) && cco.m_Connections[0] != null && cco.m_Connections[0].m_connectionId == exceptConnId)
                        {
                            continue;
                        }

                        return cco.m_Connections[0];
                    }
                    else if ((cco.m_Connections[1] != null) && (cco.m_Connections[1].m_connectionDirection == EConnectionDirection.Inbound))
                    {
                        // Slot 1 is returned only when no exclusion is set or its id differs.
                        // Otherwise the scan falls through to the next CCo.
                        if(string.IsNullOrEmpty(exceptConnId) || (cco.m_Connections[1] != null && cco.m_Connections[1].m_connectionId != exceptConnId))
                        {
                            return cco.m_Connections[1];
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// For the PBX types listed, the active CCo is only the one whose id is stored in
        /// p_activeCCoId; no scan is made. For other types it searches for an Established CCo, then
        /// an Initiated Active one, and stores the id of whichever it finds.
        /// </summary>
        public CGenericCCo getGenericActiveCco()
        {

            // The listed cases return from inside the block, so only the other PBX types fall
            // through to the scan below.
            switch (this.m_pbxType)
            {
                case EPbxType.MITEL5000:
                case EPbxType.XML800:
                case EPbxType.MITEL3300:
                case EPbxType.NGN_SYSTEM_V3:
                case EPbxType.NETWIN_V5:
                case EPbxType.MITEL3900:
                case EPbxType.COBLMITEL:
                case EPbxType.NETWIN_V6R7:
                    {
                        if (this.p_activeCCoId == null)
                        {
                            return null;
                        }

                        // p_activeCCoId is not cleared when its CCo has gone, for example after
                        // ResetConnections, so this branch keeps returning null until the id is
                        // set again.
                        if ((this.p_genericCCos != null) && (this.p_genericCCos.ContainsKey((string)this.p_activeCCoId)))
                        {
                            return (CGenericCCo)p_genericCCos[(string)(this.p_activeCCoId)];
                        }

                        return null;
                    }
            }

            if (this.p_genericCCos == null)
            {
                return null;
            }

            foreach (CGenericCCo cco in this.p_genericCCos.Values)
            {
                if (cco.m_ccoState == ECCoState.Established)
                {
                    this.p_activeCCoId = cco.m_ccoId;
                    return cco;
                }
            }

            // A second pass means an Established CCo always beats an Initiated Active one,
            // whatever their enumeration order.
            foreach (CGenericCCo cco in this.p_genericCCos.Values)
            {
                if ((cco.m_ccoState == ECCoState.Initiated) && (cco.m_ccoType == ECCoType.Active))
                {
                    this.p_activeCCoId = cco.m_ccoId;
                    return cco;
                }
            }

            return null;
        }

        #endregion

        #region public methodes : Connection


        /// <summary>
        /// The null check comes before Hashtable.Contains, which throws ArgumentNullException for a
        /// null key.
        /// </summary>
        public CGenericConnection getGenericConnection(string szCall)
        {
            if (szCall == null)
                return null;

            if (!this.p_genericConnections.Contains(szCall))
            {
                return null;
            }

            return (CGenericConnection)p_genericConnections[szCall];
        }

        /// <summary>
        /// Resolves the active CCo's m_lastActiveConnexionId to a connection. Only an Established
        /// or Queued CCo yields a connection; any other state gives null.
        /// </summary>
        public CGenericConnection getGenericActiveConnection()
        {
            CGenericCCo cco = this.getGenericActiveCco();

            if (cco == null)
            {
                return null;
            }

            if ((cco.m_ccoState == ECCoState.Established) || (cco.m_ccoState == ECCoState.Queued))
                return getGenericConnection(cco.m_lastActiveConnexionId);
            else
                return null;
        }

        /// <summary>
        /// Treats m_Delivered as a FIFO queue. Stale entries at the front are dropped, and the
        /// first entry still Queued is returned without being removed. For example, [A established,
        /// B queued, C] becomes [B, C] and returns B. Returns null once the list is empty.
        /// m_Delivered must be non-null.
        /// </summary>
        public CGenericConnection getQueueDeliveredConnection()
        {
            CGenericConnection connection = null;
            while (this.m_Delivered.Count > 0)
            {
                connection = (CGenericConnection)this.m_Delivered[0];

                if (connection.m_currentState != EConnectionState.Queued)  
                    this.m_Delivered.RemoveAt(0);
                else return connection;
            }
            return null;
        }

        /// <summary>
        /// Logs the held list, then treats m_Held as a stack. Entries at the end that are no longer
        /// Held are popped, and the newest still-held connection is returned without being removed.
        /// For example, [A held, B established] becomes [A] and returns A.
        /// </summary>
        public CGenericConnection getLastHeldConnection() 
        {
            CGenericConnection connection = null;
            string s = "";
            int i = 0;

            if (m_Held != null)
            {
                // Iterating a ToArray snapshot builds the log text without enumerating the live
                // list itself.
                foreach (CGenericConnection item in m_Held.ToArray())
                {
                    s += string.Format("Held [{0}] : CallId {1} , UserName {2}\n", i++, item.m_connectionId, (item.m_Users != null && item.m_Users[0] != null) ? item.m_Users[0].m_publicUserNumber : "");
                }
            }
            CLogger.Debug("[CGenericDevice] getLastHeldConnection LIST", s);

            // The loop below dereferences m_Held directly, so the earlier null check only guards
            // the logging.
            while (this.m_Held.Count > 0)
            {
                connection = (CGenericConnection)this.m_Held[this.m_Held.Count - 1];

                if (connection.m_currentState != EConnectionState.Held)
                    this.m_Held.RemoveAt(this.m_Held.Count - 1);
                else return connection;
            }
            return null;
        } 

        /// <summary>
        /// Empties the CCo and connection tables, the delivered and held queues, and m_ConnActive.
        /// p_activeCCoId and m_NextActionCallId are left set, but lookups with them then find
        /// nothing.
        /// </summary>
        public void ResetConnections()   
        {
            try
            {
                CLogger.Info("Device " + this.m_Device + " id : " + this.m_countId.ToString() + " Resetting connections...");

                // Holding the device's own monitor keeps the clears from overlapping with any
                // other code that locks the same device instance.
                lock (this)
                {
                    // remove application connections..
                    if (this.p_genericCCos != null)  
                        this.p_genericCCos.Clear();

                    if (this.p_genericConnections != null)
                        this.p_genericConnections.Clear();

                    // remove queuedCalls..
                    if (this.m_Delivered != null)
                        this.m_Delivered.Clear();

                    if (this.m_Held != null)
                        this.m_Held.Clear();

                    this.m_ConnActive = null;

                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so callers cannot tell whether every
                // collection was cleared.
                CLogger.Error(ex, true);
            }
        }
        #endregion

        #region public methodes : Next action call

        /// <summary>
        /// With a call id, stores the action on that connection and remembers its id for
        /// GetNextActionCallActive. It returns ConnectionNotFound if the id is unknown. With a
        /// blank id, only a "fake-in:&lt;number&gt;" action is kept here; any other action still
        /// returns NoError.
        /// </summary>
        public RaldaNo.EError SetNextActionCall(string szCall, string szAction)   
        {
            CLogger.Info("Device " + this.m_Device +  " id : "+ m_countId.ToString() + " set next Call And Action {0} - {1}", szCall, szAction);
            //cas NetWin v5 : NetWin24;1
            if (!string.IsNullOrWhiteSpace(szCall))
            {
                CLogger.Info("Device " + this.m_Device + " id : " + m_countId.ToString()  + " set next callId : " + szCall + " Action : " + szAction);
                var c = getGenericConnection(szCall);
                if (c != null)
                {
                    // The connection's own id is stored because GetNextActionCallActive later uses
                    // it as the lookup key.
                    this.m_NextActionCallId = c.m_connectionId;
                    c.m_NextActionCall = szAction;
                    return RaldaNo.EError.NoError;
                }
                else
                    return RaldaNo.EError.ConnectionNotFound;
            }
            else
            {
                CLogger.Info("Device " + this.m_Device + " id : " + m_countId.ToString() + " NEXT ACTION ON EACH NEW CONNECTION = " + szAction);
                // szAction must be non-null here. Only the first two parts are used:
                // "FAKE-IN:1234" sets m_fakeNumberIn to "1234", and "fake-in:12:34" keeps only
                // "12".
                var args = szAction.Split(':');
                // The prefix test is case-insensitive through ToLower; an action with no colon is
                // ignored.
                if (args.Length > 1 && args[0].ToLower() == "fake-in")
                {
                    m_fakeNumberIn = args[1];
                }

                return RaldaNo.EError.NoError;
            }

        }

        /// <summary>
        /// Does what SetNextActionCall does for a given id, but targets the connection that
        /// getGenericActiveConnection resolves. So it fails with ConnectionNotFound when no CCo is
        /// Established or Queued, or when the active CCo's last connection id is unknown.
        /// </summary>
        public RaldaNo.EError SetNextActionCallActive(string szAction)   
        {
            CLogger.Info("Device " + this.m_Device + " id : " + m_countId.ToString() + " set next Call And Action {0}", szAction);

            var c = getGenericActiveConnection();
            if (c != null)
            {
                this.m_NextActionCallId = c.m_connectionId;
                c.m_NextActionCall = szAction;
                return RaldaNo.EError.NoError;
            }
            else
                return RaldaNo.EError.ConnectionNotFound;

        }



        /// <summary>
        /// Returns null both for an unknown or null id and for a connection with no action set.
        /// </summary>
        public string GetNextActionCall(string szCall) 
        {
            CLogger.Info("Device " + this.m_Device + " id : " + m_countId.ToString() + " Get Next Action Call {0} ", szCall);

            var c = getGenericConnection(szCall);
            if (c != null)
                return c.m_NextActionCall;
            
            return null;
        }

        /// <summary>
        /// Reads the action of the connection last tagged by either setter. That connection need
        /// not be the one currently active.
        /// </summary>
        public string GetNextActionCallActive()
        {
            CLogger.Info("Device " + this.m_Device + " id : " + m_countId.ToString() + " Get Next Action Call ");
            if (m_NextActionCallId != null)
            {
                var c = getGenericConnection(this.m_NextActionCallId);
                if (c != null)
                    return c.m_NextActionCall;
            }
            return null;
        }
        #endregion

        #region public methodes : connection 

        /// <summary>
        /// Builds one entry for every CCo, so the array length equals the CCo count and has no null
        /// slots. Only Queued CCos keep their real state and type; others report None while still
        /// carrying their id and first connection. For example, three CCos with one queued give
        /// three entries, two of them None. Returns an empty array when the table is null or empty.
        /// </summary>
        public CGenericQueuedCCo[] getQueuedCcos()
        {
            if ((this.p_genericCCos != null) && (this.p_genericCCos.Count > 0))
            {
                CGenericQueuedCCo[] result = new CGenericQueuedCCo[this.p_genericCCos.Count];
                int index = 0;
                foreach (CGenericCCo cco in this.p_genericCCos.Values)
                {
                    if (cco.m_ccoState == ECCoState.Queued)
                    {
                        result[index] = new CGenericQueuedCCo();
                        result[index].m_ccoId = cco.m_ccoId;
                        result[index].m_ccoState = cco.m_ccoState;
                        result[index].m_ccoType = cco.m_ccoType;
                        // The ref argument passes the array slot itself, and the constructor reads
                        // slot 0 of each CCo, so that slot must be filled.
                        result[index].m_QueueConnections = new CGenericQueueConnection(ref cco.m_Connections[0]);
                        index++;
                    }
                    else
                    {
                        result[index] = new CGenericQueuedCCo();
                        result[index].m_ccoId = cco.m_ccoId;
                        result[index].m_ccoState = ECCoState.None;
                        result[index].m_ccoType = ECCoType.None;
                        result[index].m_QueueConnections = new CGenericQueueConnection(ref cco.m_Connections[0]);
                        index++;
                    }

                }

                return result;
            }

            return new CGenericQueuedCCo[] { };
        }

        /// <summary>
        /// Returns a one-element array for the CCo whose slot 0 has the given connection's id. It
        /// returns null, not an empty array, when no CCo matches. Slot 1 is never compared, and
        /// p_genericCCos, the connection, and each CCo's slot 0 must be non-null.
        /// </summary>
        public CGenericQueuedCCo[] getQueuedCcos(CGenericConnection connection)
        {
            CGenericQueuedCCo[] result = new CGenericQueuedCCo[1];

            // browse connections..
            foreach (CGenericCCo cco in this.p_genericCCos.Values)
            {
                if (connection.m_connectionId == cco.m_Connections[0].m_connectionId)
                {
                    if (cco.m_ccoState == ECCoState.Queued)
                    {
                        result[0] = new CGenericQueuedCCo();
                        result[0].m_ccoId = cco.m_ccoId;
                        result[0].m_ccoState = cco.m_ccoState;
                        result[0].m_ccoType = cco.m_ccoType;
                        result[0].m_QueueConnections = new CGenericQueueConnection(ref cco.m_Connections[0]);
                    }
                    else
                    {
                        result[0] = new CGenericQueuedCCo();
                        result[0].m_ccoId = cco.m_ccoId;
                        result[0].m_ccoState = ECCoState.None;
                        result[0].m_ccoType = ECCoType.None;
                        result[0].m_QueueConnections = new CGenericQueueConnection(ref cco.m_Connections[0]);
                    }
                    return result;
                }
            }
            // Callers must test for null here, unlike the parameterless overload, which returns an
            // empty array.
            return null;
        }
        #endregion


        /// <summary>
        /// private properties
        /// </summary>
        #region private properties


        [NonSerialized]
        private IGenericProvider p_provider;
        /// <summary>
        /// NonSerialized fields are skipped by binary serialization, so after deserialization they
        /// hold default values (null, zero, false) until set again.
        /// </summary>
        [NonSerialized]
        private IGenericProvider p_oldPprovider;
        [NonSerialized]
        private EPbxType p_pbxType;
        [NonSerialized]
        private int p_PbxVersion;
        [NonSerialized]
        private EProtocol p_ProtocolType;
        [NonSerialized]
        private String p_DeviceTypeName;
        [NonSerialized]
        private EProcoleSubType p_ProtocolSubType;


        // from CDevice
        private CDevice p_Cdevice;
        /// <summary>
        /// These identity fields, like p_Cdevice above, have no NonSerialized attribute, so they
        /// travel with a serialized device.
        /// </summary>
        private String p_Device;
        private String p_DeviceGuid;
        private String p_DevicePassword;
        private EServiceDeviceType p_DeviceType;
        private String p_UserName;
        private String p_UserGuid;
        private Boolean p_UserEnabled;
        private string p_domainGuid;
        private string p_domainName;

        //// Private properties
        [NonSerialized]
        private string p_cpNumber;

        [NonSerialized]
        public int m_ccoNumber;

        public bool m_bCallDetails;

        /// <summary>
        /// Keyed by connection id; getGenericConnection and the next-action methods look
        /// connections up here.
        /// </summary>
        [NonSerialized]
        protected System.Collections.Hashtable p_genericConnections;
        [NonSerialized]
        public CGenericConnection p_genericActiveConnection;
        /// <summary>
        /// Keyed by CCo id, with CGenericCCo values; every CCo finder in this file enumerates its
        /// values.
        /// </summary>
        [NonSerialized]
        protected System.Collections.Hashtable p_genericCCos;
        [NonSerialized]
        protected CGenericApplication p_genericApplication;
        /// <summary>
        /// Written by getGenericEstablishedCco and by the scanning branch of getGenericActiveCco;
        /// read by the id-based branch of getGenericActiveCco.
        /// </summary>
        [NonSerialized]
        protected string p_activeCCoId;

        private string p_lastCalledNumber;

        /// <summary>
        /// The attribute applies only to _queueGuid, so _supervisorGuid on the next line is still
        /// serialized.
        /// </summary>
        [NonSerialized]
        private string _queueGuid = null;
        private string _supervisorGuid = null;
        #endregion

        #region Public properties
        public IGenericProvider m_provider
        {
            get { return this.p_provider; }
            set { this.p_provider = value; }
        }

        public IGenericProvider m_oldProvider
        {
            get { return this.p_oldPprovider; }
            set { this.p_oldPprovider = value; }
        }

        public EPbxType m_pbxType
        {
            get { return this.p_pbxType; }
            set { this.p_pbxType = value; }
        }

        public int m_PbxVersion
        {
            get { return this.p_PbxVersion;}
            set { this.p_PbxVersion = value;}
        }

        public EProtocol m_ProtocolType
        {
            get { return this.p_ProtocolType; }
            set { this.p_ProtocolType = value; }
        }

        public String m_DeviceTypeName
        {
            get { return this.p_DeviceTypeName; }
            set { this.p_DeviceTypeName = value; }
        }

        public EProcoleSubType m_ProtocolSubType
        {
            get { return this.p_ProtocolSubType; }
            set { this.p_ProtocolSubType = value; }
        }

        // from Cdevice
        public CDevice m_CDevice
        {
            get { return this.p_Cdevice; }
            set { this.p_Cdevice = value; }
        }

        public String m_Device
        {
            get { return this.p_Device; }
            set { this.p_Device = value; }
        }

        public String m_DeviceGuid
        {
            get { return this.p_DeviceGuid; }
            set { this.p_DeviceGuid = value; }
        }

        public String m_DevicePassword
        {
            get { return this.p_DevicePassword; }
            set { this.p_DevicePassword = value; }
        }
        

        public EServiceDeviceType m_DeviceType    
        {
            get { return this.p_DeviceType; }
            set { this.p_DeviceType = value; }
        }

        public String m_UserName
        {
            get { return this.p_UserName; }
            set { this.p_UserName = value; }
        }

        public String m_UserGuid
        {
            get { return this.p_UserGuid; }
            set { this.p_UserGuid = value; }
        }

        public Boolean m_UserEnabled
        {
            get { return this.p_UserEnabled; }
            set { this.p_UserEnabled = value; }
        }

        // from CDevice
        public string m_domainGuid
        {
            get { return this.p_domainGuid; }
            set { this.p_domainGuid = value; }
        }

        public string m_domainName
        {
            get { return this.p_domainName; }
            set { this.p_domainName = value; }
        }

        public string m_cpNumber
        {
            get { return this.p_cpNumber; }
            set { this.p_cpNumber = value; }
        }

        public CGenericApplication m_genericApplication
        {
            get { return this.p_genericApplication; }
            set
            {
                this.p_genericApplication = value;
            }
        }

        public string m_lastCalledNumber
        {
            get
            {
                return this.p_lastCalledNumber;
            }
            set { this.p_lastCalledNumber = value; }
        }

        public string queueGuid
        {
            get { return _queueGuid; }
            set { _queueGuid = value; }
        }


        public string supervisorGuid
        {
            get { return _supervisorGuid; }
            set { _supervisorGuid = value; }
        }

        #endregion


        #region public methodes

        public string m_CrossId;

        [NonSerialized]
        public string m_cpNumberOld;

        [NonSerialized]
        public string[] m_intercomGroups;
        [NonSerialized]
        public CGenericDeviceSet[] m_GenericDeviceSets;

        [NonSerialized]
        public IPEndPoint m_CtiIpEndPoint;
        #region Manage SIP REgistering

        /// <summary>
        /// Used to timeout registering if we did not receive a SIP response in a delay
        /// </summary>
        [NonSerialized]
        public Timer m_TimerSIPRegistering;

        [NonSerialized]
        private int m_SIPRegisteringTimeout;
        /// <summary>
        /// Static, so it is shared by all devices, while m_countId is per instance and appears in
        /// this file's log lines to tell devices apart.
        /// </summary>
        [NonSerialized]
        static private int m_countDeviceInitialized;
        [NonSerialized]
        public int m_countId;
        #endregion
        #endregion

        #region private methodes

        /// <summary>
        /// Loads the "TimeoutSIPRegister" parameter on the first read, while the cached value is
        /// still -1, and keeps it afterwards. A value of zero or less sets
        /// m_detectRegisteringTimeout and uses 30 * 60 = 1800. For example, a parameter of 0 gives
        /// 1800 with the flag true, and 45 gives 45 with the flag false.
        /// </summary>
        public static int TimeoutSIPRegister
        {
            get
            {
                if (m_timeoutSIPRegister == -1)
                {
                    m_timeoutSIPRegister = CContext.Controllers.Parameters.GetValue<int>("TimeoutSIPRegister");

                    // The flag is set only on this first load, so later changes to the parameter
                    // affect neither it nor the timeout.
                    m_detectRegisteringTimeout = m_timeoutSIPRegister <= 0;

                    m_timeoutSIPRegister = m_detectRegisteringTimeout ? 30 * 60 : m_timeoutSIPRegister;
                }
                return m_timeoutSIPRegister;
            }
        }
        [NonSerialized]
        static private bool m_detectRegisteringTimeout = false;
        [NonSerialized]
        static private object m_SIPRegisteringLock = new object();
        /// <summary>
        /// -1 marks the timeout as not yet loaded; TimeoutSIPRegister never stores -1 back.
        /// </summary>
        [NonSerialized]
        static private int m_timeoutSIPRegister = -1;
        #endregion

        [NonSerialized]
        private RaldaNo.EServerError p_LastError;
        /// <summary>
        /// Id of the connection last tagged by SetNextActionCall or SetNextActionCallActive.
        /// </summary>
        [NonSerialized]
        public string m_NextActionCallId = null;
        [NonSerialized]
        public bool m_needToReconnect;
        [NonSerialized]
        public string m_comIndex;
        [NonSerialized]
        protected RaldaNo.ERingTone m_currentRingTone;
        #region Device Event Managment
        ///<summary>
        ///delegate 
        ///</summary> 
        [NonSerialized]
        public OnDeviceEventDelegate OnDeviceEvent;
        [NonSerialized]
        private RaldaNo.EDeviceAction p_currentAction;
        #endregion
        #region SIP Management
        [NonSerialized]
        public bool isNameServiceEnable;
        [NonSerialized]
        public bool isNameServiceAsync;
        [NonSerialized]
        private bool p_isSIPDeviceInitiated;

        #endregion
        #region private
        [NonSerialized]
        private int p_vmNumberOfMessage;
        #endregion
        #region monitor
        /// <summary>
        /// return monitor set idx of the set
        /// </summary>
        [NonSerialized]
        public int m_monitorSet;
        #endregion
        #region ACD agent
        [NonSerialized]
        private int p_agentState;
        [NonSerialized]
        private string p_agentGroup;
        #endregion
        #region forward Management
        [NonSerialized]
        public DorsaLix.CForwardInfo m_forwardInfo;
        [NonSerialized]
        public DorsaLix.CForwardInfo m_currentForwardInfo;
        #endregion
        #region miscellaneous
        [NonSerialized]
        private string p_autoAnswerFrom;
        [NonSerialized]
        private string p_autoAnswerFromCaller;
        [NonSerialized]
        private string p_conferenceBridge;
        [NonSerialized]
        private int p_conferenceBridgeId;
        private CGenericWebClientList p_WebClients;
        [NonSerialized]
        public string m_ConnToUpdate;
        /// <summary>
        /// Cleared to null by ResetConnections.
        /// </summary>
        [NonSerialized]
        public string m_ConnActive;
        [NonSerialized]
        public string m_ConnLastHeld;
        /// <summary>
        /// FIFO of delivered connections; getQueueDeliveredConnection prunes it from the front.
        /// </summary>
        [NonSerialized]
        public ArrayList m_Delivered;
        /// <summary>
        /// Stack of held connections; getLastHeldConnection prunes it from the end.
        /// </summary>
        [NonSerialized]
        public System.Collections.ArrayList m_Held;
        [NonSerialized]
        public Hashtable m_Intercoms;

        [NonSerialized]
        public int m_lastEvent;
        [NonSerialized]
        protected DateTime m_lastActionDate;
        // Keep track of the last action
        protected EDeviceAction m_lastDeviceAction;
        #endregion
        #region CIDMan
        [NonSerialized]
        public bool m_autoAnswserPickupCall;
        [NonSerialized]
        public bool m_autoClearedOnDisconnect;
        [NonSerialized]
        public bool m_fakeSingleStepTrans;
        /// <summary>
        /// Set from a blank-id "fake-in:&lt;number&gt;" action in SetNextActionCall.
        /// </summary>
        [NonSerialized]
        public string m_fakeNumberIn;
        [NonSerialized]
        public string m_fakeNumberOut;
        [NonSerialized]
        public string m_fakeNumberSDA;
        [NonSerialized]
        public bool p_VMTWSFIRST;
        [NonSerialized]
        public bool m_WatchDogCall;
        /// <summary>
        /// Time between end of a call and receipt of auto answer
        /// </summary>
        [NonSerialized]
        public int m_waitBeforeAutoAnswer;
        [NonSerialized]
        public bool m_diverCallQueueAsPickup;
        [NonSerialized]
        public string m_BypassForwardCodeForQueues;
        [NonSerialized]
        public bool m_changeDynamicID;
        #endregion

        #region attributes
        [NonSerialized]
        private Independentsoft.Sip.SipClient sipClient;
        /// <summary>
        /// Null means the parameter has not been read yet.
        /// </summary>
        static private Nullable<bool> m_TelephonyPresenceEnabled;
        /// <summary>
        /// Read from the "TelephonyPresenceEnabled" parameter on first access and then cached in a
        /// static field, so the value is shared by all devices and later parameter changes are not
        /// seen.
        /// </summary>
        public static bool TelephonyPresenceEnabled
        {
            get
            {
                if (!m_TelephonyPresenceEnabled.HasValue)
                {
                    m_TelephonyPresenceEnabled = CContext.Controllers.Parameters.GetValue<bool>("TelephonyPresenceEnabled");
                }
                return m_TelephonyPresenceEnabled.Value;
            }
        }
        [NonSerialized]
        private CContact m_user;
        [NonSerialized]
        private string p_vmNumber;
        [NonSerialized]
        public string m_CCORef;

        #endregion
        [NonSerialized]
        public object m_lastCtiRequest;
        [NonSerialized]
        public bool m_sendOnlyOneCCo;
    }
}
