/*
 * Tracks the calls of one device and runs the SIP side of a softphone device. CSTA event reports
 * enter through onCSTAp3Ed3XmlEventReportArgument, which passes delivered and connection-cleared
 * events to handlers. Those handlers resolve the CSTA ConnectionID to a CGenericConnection keyed
 * by its call id, find or create the CGenericCCo that groups it, and rebuild that CCo's connection
 * array, type and state from the connection's state and root/child links. They then push CCo,
 * supervision, queue and web-client events, sharing p_genericConnections, p_genericCCos,
 * m_CSTAConnectionIDs and the active CCo/connection pair. All devices share one static SIPSorcery
 * transport and a static dictionary of SIP client pools keyed by SIP user name:
 * StartVirtualSipDevice fills a pool and starts a registration agent, the static request handler
 * routes incoming requests to pool clients, and StopVirtualSipDevice tears both down.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Telvirex.TWS.GenericClass;
using CSTAp3XMLEd3.Ed3;
using PJSIP;
using PlugIn;

namespace Telvirex.TWS.Server.SIP
{
    [Serializable]
    public partial class Device : CGenericDevice, IDevice, IGenericDevice
    {
        #region CONSTRUCTORS

        /// <summary>
        /// Constructor of the PJSTA device class 
        /// </summary>
        public Device()
        {
        }

        #endregion

        #region ATTRIBUTES

        /// <summary>
        /// Value that QueryDevice copies into its caller's Id; SetAllForwards ends with that query,
        /// so this is the id it reports back.
        /// </summary>
        [NonSerialized] public long                   m_currentInvId;
        [NonSerialized] public string                 m_pbxDomain         = null;
        [NonSerialized] public string                 m_ctiAccount        = null;
        [NonSerialized] public string                 m_currentPhoneSet;

        [NonSerialized] public string                 m_szIpVoice         = null;

        [NonSerialized] public int                     m_iPortVoice        = 0;

        [NonSerialized] public int                    m_currentQueryForwardSeq = 0;

        // For all PBX, boolean to detect if events from server have been focused on this device
        [NonSerialized] public bool                     m_lcsDispatch = false;

        [NonSerialized] public MyAccount sipDaltatia_account = null;

        /// <summary>
        /// Registration agent for this device. StartVirtualSipDevice creates it only while it is
        /// null, and StopVirtualSipDevice stops it, detaches its handlers and sets it back to null,
        /// so a new start builds a fresh agent.
        /// </summary>
        [NonSerialized] public SIPSorcery.SIP.App.SIPRegistrationUserAgent sipSorcery_reg = null;

        [NonSerialized] public PlugIn.InitAccount initAccount = null;

        /// <summary>
        /// Maps a connection id (the CSTA call id string) to the CSTA ConnectionID it came from.
        /// The getConnection(ConnectionID) overloads create it on first use, and the same Hashtable
        /// instance is the lock object for lookups and inserts.
        /// </summary>
        [NonSerialized] public Hashtable m_CSTAConnectionIDs;

        #endregion


        #region CCO TOOLS
        /// <summary>
        /// Finds the CCo whose connection array holds a connection with the same id, scanning every
        /// CCo and slot. If none matches, a new CCo is created and registered under the
        /// connection's own id, so a single call's CCo id equals its connection id. Any exception
        /// is logged and null is returned.
        /// </summary>
        public CGenericCCo getCco(CGenericConnection connection)
        {
            try{
                foreach (CGenericCCo cco in p_genericCCos.Values)
                {
                    // Slots can be null, for example in the one-element array that
                    // removeCCoConnection allocates before updateCCo fills it, so empty slots are
                    // skipped.
                    for(int i = 0; i < cco.m_Connections.Length; i++)
                    {
                        if(cco.m_Connections[i] != null)
                            if(cco.m_Connections[i].m_connectionId == connection.m_connectionId)
                            {
                                return cco;
                            }
                    }
                }
                /* not found so create */
                CGenericCCo ncco = new CGenericCCo();
                ncco.m_ccoId = connection.m_connectionId;
                // Hashtable.Add throws on a duplicate key. If a CCo is already stored under this
                // id but no longer lists the connection, for example after its array was emptied,
                // the indexer replaces it with the fresh CCo instead.
                if(!p_genericCCos.Contains(connection.m_connectionId))
                    p_genericCCos.Add(connection.m_connectionId, ncco);
                else
                    p_genericCCos[connection.m_connectionId] = ncco;
                return ncco;
            }
            catch(Exception e)
            {
                // Returns null rather than rethrowing, so every caller has to be ready for a
                // missing CCo.
                writeException(e, "getCco generic");
                return null;
            }
        }

        /// <summary>
        /// Same search as the single-argument overload, but the caller decides whether a missing
        /// CCo may be created. connectionClearedEvent passes false, so clearing a call that has no
        /// CCo creates nothing and the handler simply returns.
        /// </summary>
        public CGenericCCo getCco(CGenericConnection connection, bool isCreateAllow)
        {
            try{
                foreach (CGenericCCo cco in p_genericCCos.Values)
                {
                    for(int i = 0; i < cco.m_Connections.Length; i++)
                    {
                        if(cco.m_Connections[i] != null)
                            if(cco.m_Connections[i].m_connectionId == connection.m_connectionId)
                            {
                                return cco;
                            }
                    }
                }
                // Without permission to create, an unmatched connection yields null and the CCo
                // map is left unchanged.
                if(!isCreateAllow)
                    return null;
                /* not found so create */
                CGenericCCo ncco = new CGenericCCo();
                ncco.m_ccoId = connection.m_connectionId;
                if(!p_genericCCos.Contains(connection.m_connectionId))
                    p_genericCCos.Add(connection.m_connectionId, ncco);
                else
                    p_genericCCos[connection.m_connectionId] = ncco;
                return ncco;
            }
            catch(Exception e)
            {
                writeException(e, "getCco generic");
                return null;
            }
        }

        #endregion
        #region COMMON TWS OBJECT TOOLS

        /// <summary>
        /// Detaches a connection from its CCo and forgets it. For a transfer or conference CCo, the
        /// surviving linked partner keeps the CCo: the root/child link is broken on both sides and
        /// updateCCo rebuilds the array, type and state from the partner alone. For any other CCo
        /// type, the array is emptied. In both cases the connection leaves p_genericConnections and
        /// m_CSTAConnectionIDs.
        /// </summary>
        private void removeCCoConnection(ref CGenericCCo cco, ref CGenericConnection connection)
        {
            // Logs at most the first two connection ids and prints "null" for a missing slot, so a
            // CCo with an empty array logs two "null" values.
            TWS_Logger.CLogger.Info(" #" + m_countId.ToString() + " removeCCoConnection : cco / connections",
                m_Device,
                cco.m_ccoId,
                ((cco.m_Connections.Length >= 1 && cco.m_Connections[0] != null) ? cco.m_Connections[0].m_connectionId : "null"),
                ((cco.m_Connections.Length == 2 && cco.m_Connections[1] != null) ? cco.m_Connections[1].m_connectionId : "null")
            );

            // Only transfer and conference CCos can still hold a second, linked connection worth
            // keeping.
            if (cco.m_ccoType == RaldaNo.ECCoType.twsTRANSFERT || cco.m_ccoType == RaldaNo.ECCoType.twsCONFERENCE)
            {
                // The one-slot array is a placeholder; updateCCo overwrites m_Connections once a
                // partner is found. If no partner is linked, the CCo is left with one null slot.
                cco.m_Connections = new CGenericConnection[1];

                // A root link is checked before a child link, so a connection that has both is
                // unlinked only from its root.
                if (connection.connectionRoot != null)
                {
                    // getConnection(string) creates and registers a connection when the id is
                    // unknown, so the partner lookup yields an object even for an id that was
                    // never seen.
                    CGenericConnection rootConnection = getConnection(connection.connectionRoot);
                    if (rootConnection != null)
                    {
                        rootConnection.connectionChild = null;
                        connection.connectionRoot = null;
                        // Rebuilding from the partner gives its own state and, now that it has no
                        // links, a single-call or conference type. For example, a partner in HELD
                        // becomes a CALL CCo in HELD state.
                        updateCCo(ref rootConnection, ref cco);
                        cco.m_lastActiveConnexionId = rootConnection.m_connectionId;
                    }
                }
                else if (connection.connectionChild != null)
                {
                    CGenericConnection childConnection = getConnection(connection.connectionChild);
                    if (childConnection != null)
                    {
                        childConnection.connectionRoot = null;
                        connection.connectionChild = null;
                        updateCCo(ref childConnection, ref cco);
                        cco.m_lastActiveConnexionId = childConnection.m_connectionId;
                    }
                }
            }
            else
            {
                // With no connections left, the CCo keeps whatever state it had. Callers decide
                // whether to drop it from p_genericCCos.
                cco.m_Connections = new CGenericConnection[0];
            }

            // The connection is removed only after the partner was re-linked, because the partner
            // was found through the links held by this connection.
            p_genericConnections.Remove(connection.m_connectionId);
            removeCSTAConnectionID(connection.m_connectionId);
        }

        /// <summary>
        /// Updates a TWScore connection object
        /// </summary>
        /// <param name="connection"> the TWScore connection </param>
        /// <param name="remoteUser"> the new remote user </param>
        /// <param name="remoteUser2"> the new remote user2 </param>
        private void updateConnectionInfo(ref CGenericConnection connection, string remoteUser, string remoteUser2)
        {
            // The outer if applies only to the nested if below it. A connection that has moved
            // past DELIVERED is taken off the delivered list, and one that is no longer HELD is
            // taken off the held list, so both lists follow the current state.
            if (connection.m_currentState != RaldaNo.EConnectionState.twsTS_DELIVERED)
            if (this.m_Delivered.Contains(connection))
                    this.m_Delivered.Remove(connection);

            if (connection.m_currentState != RaldaNo.EConnectionState.twsTS_HELD)
            if (this.m_Held.Contains(connection))
                this.m_Held.Remove(connection);

            // Speaker slot 0 is the remote party. A null argument leaves it unchanged.
            if (remoteUser != null)
                connection.setSpeaker(0, m_domainGuid, connection.m_connectionDirection, remoteUser);
            // Slot 1 is set only when a second party is given and is cleared otherwise.
            // deliveredEvent passes null, so a delivered event always clears slot 1.
            if (remoteUser2 != null)
                connection.setSpeaker(1, m_domainGuid, connection.m_connectionDirection, remoteUser2);
            else
                connection.setSpeakerNull(1);
        }

        /// <summary>
        /// Updates the info of the last active phone 
        /// </summary>
        /// <param name="cco"> the TWScore CCO </param>
        /// <param name="connection"> the TWScore connection </param>
        private void updateActiveInfo(ref CGenericCCo cco, ref CGenericConnection connection)
        {
            // Records the connection as the CCo's last active one and makes this CCo and
            // connection the device-wide active pair, replacing whatever was active before.
            cco.m_lastActiveConnexionId = connection.m_connectionId;

            p_activeCCoId = cco.m_ccoId;
            p_genericActiveConnection = connection;
        }

        /// <summary>
        /// Clear the active information for a given CCO (not for a given connection if it has 2 connections
        /// in the CCO as in case of transfered/conference calls)
        /// </summary>
        /// <param name="cco"> the cco </param>
        private void clearActiveInfo(CGenericCCo cco)
        {
            // Only clears the active pair when it belongs to this CCo, so ending a background call
            // leaves another active call in place.
            if (p_activeCCoId == cco.m_ccoId)
            {
                p_activeCCoId = null;
                p_genericActiveConnection = null;
            }
        }

        /// <summary>
        /// Updates the state of a TWScore CCO (from the state of a TWScore connection )
        /// </summary>
        /// <param name="connection"> the TWScore conenction </param>
        /// <param name="cco"> the TWScore CCO </param>
        private void updateCCoState(ref CGenericConnection connection, ref CGenericCCo cco)
        {
            // Derives a CCo state from a single connection. DELIVERED or TALKING gives INBOUND for
            // an incoming call and ACTIVE for an outgoing one. ACTIVE, INITIATED, TRANSFERRING,
            // CONNECTION_PENDING and CONFERENCED give ACTIVE, HELD gives HELD, and NORMAL_CLEARING
            // gives ENDED. Any other state, such as REMOTE_CLEARING, leaves the CCo state as it
            // was.
            try
            {
                // AST : Call inbound
                if (connection.m_currentState == RaldaNo.EConnectionState.twsTS_DELIVERED || connection.m_currentState == RaldaNo.EConnectionState.twsTS_TALKING)
                    if (connection.m_connectionDirection == RaldaNo.EConnectionDirection.twsCD_INCOMING)
                    {
                        cco.m_ccoState = RaldaNo.ECCoState.twsCCO_INBOUND;
                        // Returning here stops a DELIVERED/TALKING connection from reaching the
                        // later branches. A DELIVERED or TALKING connection with neither direction
                        // set matches no branch at all and changes nothing.
                        return;
                    }
                // AST : Call outbound
                if (connection.m_currentState == RaldaNo.EConnectionState.twsTS_DELIVERED || connection.m_currentState == RaldaNo.EConnectionState.twsTS_TALKING)
                    if (connection.m_connectionDirection == RaldaNo.EConnectionDirection.twsCD_OUTGOING)
                    {
                        cco.m_ccoState = RaldaNo.ECCoState.twsCCO_ACTIVE;
                        return;
                    }

                if (connection.m_currentState == RaldaNo.EConnectionState.twsTS_ACTIVE)
                {
                    cco.m_ccoState = RaldaNo.ECCoState.twsCCO_ACTIVE;
                }
                else if (connection.m_currentState == RaldaNo.EConnectionState.twsTS_INITIATED
                    || connection.m_currentState == RaldaNo.EConnectionState.twsTS_TRANSFERRING
                    || connection.m_currentState == RaldaNo.EConnectionState.twsTS_CONNECTION_PENDING)
                {
                    cco.m_ccoState = RaldaNo.ECCoState.twsCCO_ACTIVE;
                }
                else if (connection.m_currentState == RaldaNo.EConnectionState.twsTS_CONFERENCED)
                {
                    cco.m_ccoState = RaldaNo.ECCoState.twsCCO_ACTIVE;
                }
                else if (connection.m_currentState == RaldaNo.EConnectionState.twsTS_HELD)
                {
                    cco.m_ccoState = RaldaNo.ECCoState.twsCCO_HELD;
                }
                else if (connection.m_currentState == RaldaNo.EConnectionState.twsTS_NORMAL_CLEARING)
                {
                    cco.m_ccoState = RaldaNo.ECCoState.twsCCO_ENDED;
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged and swallowed, so the CCo keeps its previous state.
                this.writeException(e, "generic : updateCCoState");
            }
        }

        /// <summary>
        /// Updates the state of a TWScore CCO (from the states of two TSWcore connections )
        /// </summary>
        /// <param name="connection1"> the first TWScore conenction </param>
        /// <param name="connection2"> the second TWScore conenction </param>
        /// <param name="cco"> the TWScore CCO </param>
        private void updateCCoState(ref CGenericConnection connection1, ref CGenericConnection connection2, ref CGenericCCo cco)
        {
            // Derives a CCo state from two linked connections. Either one ACTIVE gives ACTIVE. One
            // HELD while the other is ringing, talking, transferring, pending or initiated also
            // gives ACTIVE. HELD with HELD or NORMAL_CLEARING gives HELD, and both clearing gives
            // ENDED. Examples: HELD with TALKING gives ACTIVE, HELD with NORMAL_CLEARING gives
            // HELD, and DELIVERED with DELIVERED matches nothing and keeps the old state.
            try
            {
                if (connection1.m_currentState == RaldaNo.EConnectionState.twsTS_ACTIVE || connection2.m_currentState == RaldaNo.EConnectionState.twsTS_ACTIVE)
                {
                    cco.m_ccoState = RaldaNo.ECCoState.twsCCO_ACTIVE;
                }
                // if one is held and the other is active -> CCO is ACTIVE
                else if ((connection1.m_currentState == RaldaNo.EConnectionState.twsTS_HELD
                     && (connection2.m_currentState == RaldaNo.EConnectionState.twsTS_DELIVERED
                     || connection2.m_currentState == RaldaNo.EConnectionState.twsTS_TALKING
                     || connection2.m_currentState == RaldaNo.EConnectionState.twsTS_TRANSFERRING
                     || connection2.m_currentState == RaldaNo.EConnectionState.twsTS_CONNECTION_PENDING
                     || connection2.m_currentState == RaldaNo.EConnectionState.twsTS_INITIATED)) ||

                   (connection2.m_currentState == RaldaNo.EConnectionState.twsTS_HELD
                   && (connection1.m_currentState == RaldaNo.EConnectionState.twsTS_DELIVERED
                   || connection1.m_currentState == RaldaNo.EConnectionState.twsTS_TALKING
                   || connection1.m_currentState == RaldaNo.EConnectionState.twsTS_TRANSFERRING
                   || connection1.m_currentState == RaldaNo.EConnectionState.twsTS_CONNECTION_PENDING
                   || connection1.m_currentState == RaldaNo.EConnectionState.twsTS_INITIATED)))
                {
                    cco.m_ccoState = RaldaNo.ECCoState.twsCCO_ACTIVE;
                }
                // if both are held -> CCO is HELD
                else if (connection1.m_currentState == RaldaNo.EConnectionState.twsTS_HELD
                     && (connection2.m_currentState == RaldaNo.EConnectionState.twsTS_HELD || connection2.m_currentState == RaldaNo.EConnectionState.twsTS_NORMAL_CLEARING))
                {
                    cco.m_ccoState = RaldaNo.ECCoState.twsCCO_HELD;
                }
                else if(connection2.m_currentState == RaldaNo.EConnectionState.twsTS_HELD
                    && (connection1.m_currentState == RaldaNo.EConnectionState.twsTS_HELD || connection1.m_currentState == RaldaNo.EConnectionState.twsTS_NORMAL_CLEARING))
                {
                    cco.m_ccoState = RaldaNo.ECCoState.twsCCO_HELD;
                }
                else if (connection1.m_currentState == RaldaNo.EConnectionState.twsTS_NORMAL_CLEARING && connection2.m_currentState == RaldaNo.EConnectionState.twsTS_NORMAL_CLEARING)
                {
                    cco.m_ccoState = RaldaNo.ECCoState.twsCCO_ENDED;
                }
            }
            catch (Exception e)
            {
                this.writeException(e, "generic : updateCCoState");
            }
        }

        /// <summary>
        /// Updates the state of a TWScore CCO thanks to its last connection
        /// </summary>
        /// <param name="connection"> the TWScore conenction </param>
        /// <param name="cco"> the TWScore CCO </param>
        private void updateCCo(ref CGenericConnection connection, ref CGenericCCo cco)
        {
            // Rebuilds a CCo around the given connection. An unlinked connection fills a
            // one-element array. A connection with a child gives [connection, child], and one with
            // a root gives [root, connection], so the root is always at index 0. The CCo type and
            // then its state are recomputed from these connections, so callers set connection
            // states before calling this.
            try
            {
                // Links count as absent when null, empty or whitespace. removeConnectionOnCCo
                // clears links by setting them to an empty string, and that also counts as absent
                // here.
                if (string.IsNullOrWhiteSpace(connection.connectionChild) && string.IsNullOrWhiteSpace(connection.connectionRoot))
                {
                    cco.m_Connections = new CGenericConnection[1];
                    cco.m_Connections[0] = connection;

                    // An unlinked connection is a conference when its state is CONFERENCED or it
                    // has more than one speaker. For example, a TALKING connection with two
                    // speakers is typed CONFERENCE even though it is not CONFERENCED.
                    if (connection.m_currentState == RaldaNo.EConnectionState.twsTS_CONFERENCED || connection.getSpeakersLength() > 1)
                    {
                        cco.m_ccoType = RaldaNo.ECCoType.twsCONFERENCE;
                    }
                    else if (connection.m_currentState == RaldaNo.EConnectionState.twsTS_NORMAL_CLEARING)
                    {
                        cco.m_ccoType = RaldaNo.ECCoType.twsCALL_DISC;
                    }
                    else
                    {
                        cco.m_ccoType = RaldaNo.ECCoType.twsCALL;
                    }

                    // For an unlinked DELIVERED incoming connection this yields type CALL and
                    // state INBOUND. For an unlinked NORMAL_CLEARING one it yields CALL_DISC and
                    // ENDED.
                    updateCCoState(ref connection, ref cco);
                }
                else if (!string.IsNullOrWhiteSpace(connection.connectionChild))
                {
                    // The partner comes from the creating lookup, so an unknown child id produces
                    // a fresh connection with default state rather than null.
                    CGenericConnection childConnection = getConnection(connection.connectionChild);
                    cco.m_Connections = new CGenericConnection[2];
                    cco.m_Connections[0] = connection;
                    cco.m_Connections[1] = childConnection;

                    // A linked pair is typed CALL_DISC only when both sides are clearing.
                    // Otherwise it is a transfer, so a linked pair is never typed CONFERENCE here.
                    if (connection.m_currentState == RaldaNo.EConnectionState.twsTS_NORMAL_CLEARING
                        && childConnection.m_currentState == RaldaNo.EConnectionState.twsTS_NORMAL_CLEARING)
                        cco.m_ccoType = RaldaNo.ECCoType.twsCALL_DISC;
                    else
                        cco.m_ccoType = RaldaNo.ECCoType.twsTRANSFERT;

                    updateCCoState(ref connection, ref childConnection, ref cco);
                }
                else if (!string.IsNullOrWhiteSpace(connection.connectionRoot))
                {
                    CGenericConnection rootConnection = getConnection(connection.connectionRoot);
                    cco.m_Connections = new CGenericConnection[2];
                    cco.m_Connections[0] = rootConnection;
                    cco.m_Connections[1] = connection;

                    if (connection.m_currentState == RaldaNo.EConnectionState.twsTS_NORMAL_CLEARING
                        && rootConnection.m_currentState == RaldaNo.EConnectionState.twsTS_NORMAL_CLEARING)
                        cco.m_ccoType = RaldaNo.ECCoType.twsCALL_DISC;
                    else
                        cco.m_ccoType = RaldaNo.ECCoType.twsTRANSFERT;

                    updateCCoState(ref rootConnection, ref connection, ref cco);
                }
            }
            catch (Exception e)
            {
                // On an exception the CCo may keep a new connection array but an old type or
                // state.
                this.writeException(e, "generic : updateCCo");
            }
        }

        /// <summary>
        /// Updates a TWS CCO connecion list
        /// </summary>
        /// <param name="cco"></param>

        private void removeConnectionOnCCo(CGenericCCo cco, string user)
        {
            // Removes the connection whose first speaker's raw number equals user. The search runs
            // from the last slot down and stops at the first match. The remaining connections are
            // copied in reverse order, and any root or child link that pointed at the removed id
            // is cleared to an empty string. For example, [A,B,C] with B matching becomes [C,A].
            // If nothing matches, the CCo and both maps stay as they were.
            int index = cco.m_Connections.Length - 1;
            int indexToDelete = -1;
            string connectionIdToDelete = string.Empty;

            // Find the connection to delete
            for (index = cco.m_Connections.Length - 1; index >= 0; index--)
            {
                if (cco.m_Connections[index].getSpeaker(0).m_rawUserNumber == user)
                {
                    indexToDelete = index;
                    connectionIdToDelete = cco.m_Connections[index].m_connectionId;
                    break;
                }
            }

            if (indexToDelete >= 0)
            {
                int k = 0;
                // The new array is one slot shorter and is filled only with the connections that
                // are kept, so it has no empty slot.
                CGenericConnection[] tmpConnections = new CGenericConnection[cco.m_Connections.Length - 1];

                // Remove connection to delete
                for (index = cco.m_Connections.Length - 1; index >= 0; index--)
                {
                    if (index != indexToDelete)
                    {
                        // k counts up while index counts down, which is what reverses the order of
                        // the kept connections.
                        tmpConnections[k++] = cco.m_Connections[index];

                        // Remove childs and roots connection id if needed
                        if (!string.IsNullOrWhiteSpace(cco.m_Connections[index].connectionRoot) && connectionIdToDelete == cco.m_Connections[index].connectionRoot)
                            cco.m_Connections[index].connectionRoot = string.Empty;
                        if (!string.IsNullOrWhiteSpace(cco.m_Connections[index].connectionChild) && connectionIdToDelete == cco.m_Connections[index].connectionChild)
                            cco.m_Connections[index].connectionChild = string.Empty;
                    }
                }

                // The CCo now holds only the kept connections.
                cco.m_Connections = tmpConnections;

                // The removed connection is dropped from both maps under its connection id, so
                // later lookups by that call id find nothing.
                p_genericConnections.Remove(connectionIdToDelete);
                m_CSTAConnectionIDs.Remove(connectionIdToDelete);
            }
        }
        #endregion

        #region SIP SIPSOrceryMedia
        /// <summary>
        /// One transport is shared by every Device instance because the field is static.
        /// </summary>
        [NonSerialized]
        private static SIPSorcery.SIP.SIPTransport _sipSorceryTransportManager;

        /// <summary>
        /// Creates the shared transport on first access and attaches the request handler and the
        /// four trace loggers at that moment only. Later accesses return the same instance, so the
        /// handlers are attached once.
        /// </summary>
        public static SIPSorcery.SIP.SIPTransport SipTransportManager
        {
            get
            {
                if (_sipSorceryTransportManager == null)
                {
                    _sipSorceryTransportManager = new SIPSorcery.SIP.SIPTransport();
                    _sipSorceryTransportManager.SIPTransportRequestReceived += SIPTransportRequestReceived;
                    _sipSorceryTransportManager.SIPRequestInTraceEvent += SIPRequestInTraceEvent;
                    _sipSorceryTransportManager.SIPRequestOutTraceEvent += SIPRequestOutTraceEvent;
                    _sipSorceryTransportManager.SIPResponseInTraceEvent += SIPResponseInTraceEvent;
                    _sipSorceryTransportManager.SIPResponseOutTraceEvent += SIPResponseOutTraceEvent;
                }

                return _sipSorceryTransportManager;
            }
        }

        /// <summary>
        /// Known SIP clients for the SIP Server.
        /// </summary>
        /// <remarks>
        /// The key is the SIP username
        /// Some application shave more than 2 simultaneous communication (for example with xfer)
        /// We need to have a list for each SIP username because call back could come to the first or the second SIP client
        /// </remarks>
        private static ConcurrentDictionary<string, List<sipsorcery.SIPClient>> _sipClients;
        /// <summary>
        /// Static dictionary of client pools, created on first access and shared by all devices.
        /// StartVirtualSipDevice adds pools, and SIPTransportRequestReceived and
        /// GetSIPClientFromCallId read them by SIP user name.
        /// </summary>
        private static ConcurrentDictionary<string, List<sipsorcery.SIPClient>> AllSipClients
        {
            get
            {
                if (_sipClients == null)
                {
                    _sipClients = new ConcurrentDictionary<string, List<sipsorcery.SIPClient>>();
                }

                return _sipClients;
            }
        }

        /// <summary>
        /// Gets SIP account if specified, otherwise the number
        /// </summary>
        /// <returns>SIP account</returns>
        private string SIPUser
        {
            // Uses the configured SIP Username when it is not empty, otherwise the device number.
            // If m_CDevice or its SipConfiguration is null, the null-conditional chain yields null
            // for the user name.
            get
            {
                string sipUser = this.m_CDevice?.SipConfiguration?.Username;
                sipUser = string.IsNullOrEmpty(sipUser) ? this.m_CDevice?.Number : sipUser;
                return sipUser;
            }
        }

        /// <summary>
        /// Stops the SIP side of a soft device. The registration agent, if any, is stopped, its
        /// handlers are detached and the field is cleared. Then every non-null client in this
        /// user's pool is shut down. The pool list stays in AllSipClients and is reused or cleared
        /// by the next start. Other device types are ignored, and errors are logged, not thrown.
        /// </summary>
        public void StopVirtualSipDevice(object obj)
        {
            TWS_Logger.CLogger.Info("");

            try
            {
                if (this.m_DeviceType == RaldaNo.EServiceDeviceType.twsSVR_DEVICE_TYPE_SOFT)
                {
                    var sipUser = this.SIPUser;
                    var password = TWS_Context.CHelps.Uncrypt(m_CDevice.SipConfiguration.Password);
                    var host = m_CDevice.SipConfiguration.Proxy;
                    // A proxy that already contains a colon past its first character is kept as it
                    // is, otherwise ProxyPort is appended. For example, "proxyhost" with port 5060
                    // becomes "proxyhost:5060", while "proxyhost:5070" is unchanged.
                    host = (host.IndexOf(":") > 0) ? host : host + ":" + m_CDevice.SipConfiguration.ProxyPort.ToString();

                    if (sipSorcery_reg != null)
                    {
                        TWS_Logger.CLogger.Info(" #" + m_countId.ToString() + " StopVirtualSipDevice with sipUser / sipHost=", sipUser, host);
                        Console.WriteLine(DateTime.Now.ToLongTimeString() + " - stop SIPRegistrationUserAgent with sipUser / sipHost= " + sipUser + " " + host);
                        // After Stop the calling thread is blocked for 500 ms and then another
                        // 1500 ms, two seconds in total, before the handlers are detached.
                        sipSorcery_reg.Stop(true);
                        Thread.Sleep(500);
                        Task.Delay(1500).Wait();
                        // Handlers are removed only after the pause, so events raised while the
                        // agent stops still reach this device.
                        sipSorcery_reg.RegistrationFailed -= OnSipSorceryRegistrationFailed;
                        sipSorcery_reg.RegistrationTemporaryFailure -= OnSipSorceryRegistrationTemporaryFailure;
                        sipSorcery_reg.RegistrationRemoved -= OnSipSorceryRegistrationRemoved;
                        sipSorcery_reg.RegistrationSuccessful -= OnSipSorceryRegistrationSuccessful;

                        sipSorcery_reg = null;
                    }

                    if (AllSipClients.ContainsKey(sipUser))
                    {
                        // Null entries are skipped. Clients are shut down but not removed from the
                        // list.
                        AllSipClients[sipUser].ForEach(s => { if (s != null) s.Shutdown();  } );
                    }
                }
            }
            catch (Exception e)
            {
                TWS_Logger.CLogger.Error(e);
            }
        }

        /// <summary>
        /// Starts the SIP side of a soft device and returns true only when registration was
        /// started. Registration happens only when the WebSipHeadsetForwardOnly parameter is set
        /// and the device's softphone is not supervised. Within that, the user must not be
        /// connected by presence, or be connected but in manual-away state with the O365 headset
        /// option off. Success of the registration itself is reported later by the registration
        /// handlers, not by this return value.
        /// </summary>
        public bool StartVirtualSipDevice(object obj)
        {
            bool result = false;

            TWS_Logger.CLogger.Info("");

            // Parameter and presence lookups use the device passed in, not this instance. If obj
            // is not a CGenericDevice, device is null, the first lookup throws, the catch logs it,
            // and false is returned.
            CGenericDevice device = obj as CGenericDevice;

            try
            {
                if (this.m_DeviceType == RaldaNo.EServiceDeviceType.twsSVR_DEVICE_TYPE_SOFT)
                {
                    bool WebSipHeadsetForwardOnly = TWS_Context.CContext.Controllers.Parameters.GetValue("WebSipHeadsetForwardOnly", true, device.m_UserGuid);
                    bool fRegister = false;
                    
                    if (WebSipHeadsetForwardOnly && device.m_CDevice.IsSoftphoneNotSupervised)
                    {
                        // Example: with no presence connection rst.Ok is false, so fRegister
                        // becomes true. With presence Ok and type MANUAL_AWAY, the O365 option
                        // decides: option on means no registration.
                        var rst = TWS_Context.CContext.Controllers.Contacts.UserIsConnectedByPresence(device.m_UserGuid);

                        //fRegsiter = true => not connect by desktop presence
                        fRegister = ! rst.Ok;

                        //check the value which is used by desktop
                        if (rst.Ok && rst.Result?.Type == RaldaNo.EPresenceType.twsPE_MANUAL_AWAY)
                        {
                            fRegister = !TWS_Context.CContext.Controllers.Parameters.GetValue("O365Protocol", true, device.m_UserGuid, RaldaNo.CTwsApplicationsShortNames.O365USEHEADSETWHENON);
                        }
                    }
                    
                    if (fRegister)
                    {
                        // Reset so that ActionOnRegisterOk is sent again after the next successful
                        // registration.
                        m_requestActionOnRegisterOkSent = false;
                        var sipUser = this.SIPUser;
                        var password = TWS_Context.CHelps.Uncrypt(m_CDevice.SipConfiguration.Password);
                        var host = m_CDevice.SipConfiguration.Proxy;
                        host = (host.IndexOf(":") > 0) ? host : host + ":" + m_CDevice.SipConfiguration.ProxyPort.ToString();

                        if (sipSorcery_reg == null)
                        {
                            TWS_Logger.CLogger.Info("Starting SIPRegistrationUserAgent with sipUser / sipHost=/ number of client = ", sipUser, host, 3);
                            Console.WriteLine(DateTime.Now.ToLongTimeString() + " - start SIPRegistrationUserAgent with sipUser / sipHost= " + sipUser + " " + host);

                            // Builds three clients on the shared transport. Before each add, a
                            // pool already holding three or more clients is cleared, so the pool
                            // never holds more than three. For example, a restart with a full pool
                            // clears it on the first pass, and the pool ends with the three new
                            // clients.
                            for (int i = 0; i < 3; i++)
                            {
                                var sipClient = new sipsorcery.SIPClient(SipTransportManager, host, device);

                                if(!AllSipClients.ContainsKey(sipUser))
                                {
                                    AllSipClients.TryAdd(sipUser, new List<sipsorcery.SIPClient>());
                                }

                                if(AllSipClients.ContainsKey(sipUser) && AllSipClients[sipUser].Count >= 3)
                                {
                                    AllSipClients[sipUser].Clear();
                                }

                                if (AllSipClients.ContainsKey(sipUser))
                                {
                                    AllSipClients[sipUser].Add(sipClient);
                                }
                            }

                            // The agent is created only while none exists, so a repeated start
                            // reuses the running agent. It registers sipUser at host with the
                            // password obtained from CHelps.Uncrypt, and the remaining arguments
                            // are passed as written.
                            sipSorcery_reg = new SIPSorcery.SIP.App.SIPRegistrationUserAgent(
                                SipTransportManager,
                                null,
                                new SIPSorcery.SIP.SIPURI(sipUser, host, null),
                                sipUser,
                                password,
                                null,
                                host,
                                new SIPSorcery.SIP.SIPURI(sipUser, sipsorcery.CSipSorceryServer.SIPServerSORCERY, null),
                                CGenericDevice.TimeoutSIPRegister,
                                null,
                                60,
                                300,
                                3,
                                true
                                );
                        }
                        else
                        {
                            // When reusing the agent, the handlers are detached first so the +=
                            // below does not subscribe them twice and each event runs its handler
                            // once.
                            sipSorcery_reg.RegistrationFailed -= OnSipSorceryRegistrationFailed;
                            sipSorcery_reg.RegistrationTemporaryFailure -= OnSipSorceryRegistrationTemporaryFailure;
                            sipSorcery_reg.RegistrationRemoved -= OnSipSorceryRegistrationRemoved;
                            sipSorcery_reg.RegistrationSuccessful -= OnSipSorceryRegistrationSuccessful;
                        }

                        ///https://github.com/sipsorcery/sipsorcery/issues/29
                        sipSorcery_reg.RegistrationFailed += OnSipSorceryRegistrationFailed;
                        sipSorcery_reg.RegistrationTemporaryFailure += OnSipSorceryRegistrationTemporaryFailure;
                        sipSorcery_reg.RegistrationRemoved += OnSipSorceryRegistrationRemoved;
                        sipSorcery_reg.RegistrationSuccessful += OnSipSorceryRegistrationSuccessful;

                        // Start is called for both a new and a reused agent.
                        sipSorcery_reg.Start();
                        result = true;

                        TWS_Logger.CLogger.Info(" #" + m_countId.ToString() + " StartVirtualSipDevice with sipUser / sipHost=", sipUser, host);

                    }
                    else
                    {
                        // Logs why nothing was registered. result stays false.
                        TWS_Logger.CLogger.Debug("Not registered Web SipHeadsetForwardOnly,sipUser ..",WebSipHeadsetForwardOnly, fRegister,device.m_CDevice.IsSoftphoneNotSupervised, this.SIPUser);
                    }
                }
                else
                {
                    // Only soft devices have a SIP side here. Every other device type returns
                    // false.
                    TWS_Logger.CLogger.Debug("StartVirtualSipDevice :: EServiceDeviceType is not 08 for webclient. So, SIP does not work.");
                }
            }
            catch (Exception e)
            {
                TWS_Logger.CLogger.Error(e);
            }

            return result;
        }

        // called when registration fails
        private void OnSipSorceryRegistrationFailed(SIPSorcery.SIP.SIPURI uri, SIPSorcery.SIP.SIPResponse response, string err)
        {
            TWS_Logger.CLogger.Info(" #" + m_countId.ToString() + $" OnSipSorceryRegistrationFailed {uri} , {err}");

            Console.WriteLine($"{DateTime.Now.ToLongTimeString()} - SIPRegistrationUserAgent registration failed for {uri} , {err}");
            // Any failure marks the device as in error until a later successful registration sets
            // it back to running.
            m_LastError = RaldaNo.EServerError.twsERROR;
        }


        // also called when registration fails
        private void OnSipSorceryRegistrationTemporaryFailure(SIPSorcery.SIP.SIPURI uri, SIPSorcery.SIP.SIPResponse response, string msg)
        {
            TWS_Logger.CLogger.Info(" #" + m_countId.ToString() + $" OnSipSorceryRegistrationTemporaryFailure {uri} , {msg}");

            Console.WriteLine($"{DateTime.Now.ToLongTimeString()} - SIPRegistrationUserAgent registration failed for {uri} , {msg}");
            m_LastError = RaldaNo.EServerError.twsERROR;
        }

        // called when contact is removed
        private void OnSipSorceryRegistrationRemoved(SIPSorcery.SIP.SIPURI uri, SIPSorcery.SIP.SIPResponse response)
        {
            TWS_Logger.CLogger.Info(" #" + m_countId.ToString() + $" OnSipSorceryRegistrationRemoved {uri}");

            Console.WriteLine($"{DateTime.Now.ToLongTimeString()} - SIPRegistrationUserAgent registration removed for {uri}");
            // Removal of the contact is treated like a failure for m_LastError.
            m_LastError = RaldaNo.EServerError.twsERROR;
        }

        /// <summary>
        /// Makes ActionOnRegisterOk fire at most once per start, because registration success can
        /// be reported repeatedly by the running agent.
        /// </summary>
        bool m_requestActionOnRegisterOkSent = false;

        // called when OK received
        private void OnSipSorceryRegistrationSuccessful(SIPSorcery.SIP.SIPURI uri, SIPSorcery.SIP.SIPResponse response)
        {
            // The URI's user part selects the pool of clients that will send the configured
            // action.
            string sipUser = uri?.User ?? "";
            TWS_Logger.CLogger.Info(" #" + m_countId.ToString() + " OnSipSorceryRegistrationSuccessful with "+ uri.ToString());

            Console.WriteLine($"{DateTime.Now.ToLongTimeString()} - SIPRegistrationUserAgent registration successful for {uri}");
            // Success overrides any error set by the failure or removal handlers.
            m_LastError = RaldaNo.EServerError.twsRUNNING;

            if (!m_requestActionOnRegisterOkSent)
            {
                // The action is read per user. An empty or whitespace value means nothing is sent.
                var option_actionOnRegisterOk = TWS_Context.CContext.Controllers.Parameters.GetValue<String>("ActionOnRegisterOk", "", m_UserGuid);
                if (!String.IsNullOrWhiteSpace(option_actionOnRegisterOk))
                {
                    TWS_Logger.CLogger.Info("Registration: uri =" + uri.ToString() + "  OK request by Option = " + option_actionOnRegisterOk +" will be sent ... ");

                    // The flag is set only when a client exists to send the request. If the pool
                    // is missing or empty, a later successful registration tries again.
                    if (!String.IsNullOrEmpty(sipUser) && AllSipClients.ContainsKey(sipUser) 
                        && AllSipClients[sipUser].Count > 0)
                    {
                        // When OK sent
                        m_requestActionOnRegisterOkSent = true;

                        // The first client in the pool sends the action to the registered URI.
                        AllSipClients[sipUser].FirstOrDefault().CallFacility(uri, option_actionOnRegisterOk);
                    }
                }
            }
        }

        #region loggers

        /// <summary>
        /// Debug traces for every SIP request and response the shared transport sends or receives.
        /// They are static because they are attached to the static transport.
        /// </summary>
        private static void SIPResponseOutTraceEvent(SIPSorcery.SIP.SIPEndPoint localSIPEndPoint, SIPSorcery.SIP.SIPEndPoint remoteEndPoint, SIPSorcery.SIP.SIPResponse sipResponse)
        {
            TWS_Logger.CLogger.Debug($"Response sent {localSIPEndPoint} -> {remoteEndPoint}: {sipResponse}");
        }

        private static void SIPResponseInTraceEvent(SIPSorcery.SIP.SIPEndPoint localSIPEndPoint, SIPSorcery.SIP.SIPEndPoint remoteEndPoint, SIPSorcery.SIP.SIPResponse sipResponse)
        {
            TWS_Logger.CLogger.Debug($"Response received {localSIPEndPoint}<-{remoteEndPoint}: {sipResponse}");
        }

        private static void SIPRequestOutTraceEvent(SIPSorcery.SIP.SIPEndPoint localSIPEndPoint, SIPSorcery.SIP.SIPEndPoint remoteEndPoint, SIPSorcery.SIP.SIPRequest sipRequest)
        {
            TWS_Logger.CLogger.Debug($"Request sent {localSIPEndPoint} -> {remoteEndPoint}: {sipRequest}");
        }

        private static void SIPRequestInTraceEvent(SIPSorcery.SIP.SIPEndPoint localSIPEndPoint, SIPSorcery.SIP.SIPEndPoint remoteEndPoint, SIPSorcery.SIP.SIPRequest sipRequest)
        {
            TWS_Logger.CLogger.Debug($"Request received {localSIPEndPoint}<-{remoteEndPoint}: {sipRequest}");
        }
        #endregion
        #endregion
        #region SIP SIPSorcery events

        /// <summary>
        /// Handles incoming SIP server requests.
        /// 
        /// https://github.com/sipsorcery/sipsorcery/issues/5
        /// </summary>
        private static Task SIPTransportRequestReceived(SIPSorcery.SIP.SIPEndPoint localSIPEndPoint, SIPSorcery.SIP.SIPEndPoint remoteEndPoint, SIPSorcery.SIP.SIPRequest sipRequest)
        {
            // Routes every request arriving on the shared transport. INFO is answered 405 Method
            // Not Allowed. A request with both From and To tags belongs to an existing dialog and
            // goes to the pool client whose connection id equals the Call-ID, which handles BYE
            // and NOTIFY. A new INVITE goes to the first client not yet in a call, or gets 486
            // Busy Here. Any other request gets 200 OK for NOTIFY, OPTIONS and MESSAGE and 405
            // otherwise.
            if (sipRequest.Method == SIPSorcery.SIP.SIPMethodsEnum.INFO)
            {
                TWS_Logger.CLogger.Info("SIPRequest ignored request the method = "+ sipRequest.Method.ToString()+" ...");

                SIPSorcery.SIP.SIPResponse notSupportedResponse = SIPSorcery.SIP.SIPResponse.GetResponse(sipRequest, SIPSorcery.SIP.SIPResponseStatusCodesEnum.MethodNotAllowed, null);

                return SipTransportManager.SendResponseAsync(notSupportedResponse);
            }
            else if ((sipRequest.Header.From != null && sipRequest.Header.From.FromTag != null) &&
                sipRequest.Header.To != null && sipRequest.Header.To.ToTag != null)
            {
                // Call targeting a specific SIP account

                var toAccountNumber = sipRequest.Header.To?.ToURI?.User ?? "";

                /// https://github.com/sipsorcery/sipsorcery/issues/35
                /// https://tools.ietf.org/html/rfc3891

                if (!String.IsNullOrEmpty(toAccountNumber) && AllSipClients.ContainsKey(toAccountNumber) && AllSipClients[toAccountNumber].Count > 0 &&
                    AllSipClients[toAccountNumber].Any(s => s.genericConnection?.m_connectionId == sipRequest.Header.CallId))
                {
                    var sipClient = AllSipClients[toAccountNumber].FirstOrDefault(s => s.genericConnection?.m_connectionId == sipRequest.Header.CallId);
                    /// BYE - { "AnswermodeReason":  2 / "Cause": 14 "normal call clearing" }
                    if (sipRequest.Method == SIPSorcery.SIP.SIPMethodsEnum.BYE)
                    {
                        SIPSorcery.SIP.SIPResponse response = SIPSorcery.SIP.SIPResponse.GetResponse(sipRequest, SIPSorcery.SIP.SIPResponseStatusCodesEnum.Ok, null);
                        // The 200 OK is sent without being awaited, and the client is told about
                        // the hang-up right away.
                        Task.FromResult(SipTransportManager.SendResponseAsync(response));

                        // Any() above matched a client with this Call-ID, so sipClient is not null
                        // here.
                        sipClient.CallFinished(null);
                    }
                    else if(sipRequest.Method == SIPSorcery.SIP.SIPMethodsEnum.NOTIFY)
                    {
                        SIPSorcery.SIP.SIPResponse response = SIPSorcery.SIP.SIPResponse.GetResponse(sipRequest, SIPSorcery.SIP.SIPResponseStatusCodesEnum.Ok, null);
                        Task.FromResult(SipTransportManager.SendResponseAsync(response));

                        // The NOTIFY body is handed to the client as transfer progress.
                        sipClient?.OnTransferNotify(sipRequest.Body);
                    }
                }
            }
            else if (sipRequest.Method == SIPSorcery.SIP.SIPMethodsEnum.INVITE)
            {
                // Call targeting no specific SIP account
                bool answered = false;
                var toAccountNumber = sipRequest.Header.To?.ToURI?.User ?? "";
                if (!String.IsNullOrEmpty(toAccountNumber) && AllSipClients.ContainsKey(toAccountNumber) && AllSipClients[toAccountNumber].Count > 0)
                {
                    // Example: user "1001" has three clients and two are in calls. The third
                    // accepts the INVITE. If all three are in calls, answered stays false.
                    if (AllSipClients[toAccountNumber].Any(s => s.IsCallAccepted == false))
                    {
                        AllSipClients[toAccountNumber].FirstOrDefault(s => s.IsCallAccepted == false).Accept(sipRequest);
                        answered = true;
                    }

                    TWS_Logger.CLogger.Info("SIPRequest " + sipRequest.Method.ToString() + ", Number of Clients with active call =" + AllSipClients[toAccountNumber].Count(s => s.IsCallAccepted == true).ToString()+" The new call accepted = "+ answered.ToString());
                }

                if (!answered)
                {
                    // The 486 Busy Here is sent through a server INVITE transaction created for
                    // this request.
                    var uas = new SIPSorcery.SIP.UASInviteTransaction(SipTransportManager, sipRequest, null, false);
                    var busy_response = SIPSorcery.SIP.SIPResponse.GetResponse(sipRequest, SIPSorcery.SIP.SIPResponseStatusCodesEnum.BusyHere, null);
                    uas.SendFinalResponse(busy_response);
                }
            }
            else
            {
                // Out-of-dialog requests that are not INFO or INVITE end here. Only NOTIFY,
                // OPTIONS and MESSAGE are accepted, and none of them is passed to a client.
                SIPSorcery.SIP.SIPResponseStatusCodesEnum resultCode;

                if (sipRequest.Method == SIPSorcery.SIP.SIPMethodsEnum.NOTIFY ||
                    sipRequest.Method == SIPSorcery.SIP.SIPMethodsEnum.OPTIONS ||
                    sipRequest.Method == SIPSorcery.SIP.SIPMethodsEnum.MESSAGE)
                {
                    resultCode = SIPSorcery.SIP.SIPResponseStatusCodesEnum.Ok;
                }
                else
                {
                    resultCode = SIPSorcery.SIP.SIPResponseStatusCodesEnum.MethodNotAllowed;
                }

                if (resultCode != SIPSorcery.SIP.SIPResponseStatusCodesEnum.Ok)
                    TWS_Logger.CLogger.Info("SIPRequest ignored request the method = " + sipRequest.Method.ToString() + " ...");

                SIPSorcery.SIP.SIPResponse notSupportedResponse = SIPSorcery.SIP.SIPResponse.GetResponse(sipRequest, resultCode, null);

                return SipTransportManager.SendResponseAsync(notSupportedResponse);
            }

            // Paths that do not return a send task end with an already completed task.
            return Task.FromResult(0);
        }

        /// <summary>
        /// Returns null when the user is empty, has no pool, has an empty pool, or has no client
        /// whose generic connection id equals callId. Clients without a generic connection never
        /// match.
        /// </summary>
        private sipsorcery.SIPClient GetSIPClientFromCallId(string user, string callId)
        {
            sipsorcery.SIPClient found = null;

            if (!String.IsNullOrEmpty(user) && AllSipClients.ContainsKey(user) && AllSipClients[user].Count > 0)
            {
                found = AllSipClients[user].FirstOrDefault(s => s.genericConnection?.m_connectionId == callId);
            }

            return found;
        }
        #endregion


        #region CSTA

        /// <summary>
        /// Divert a Call called DivertCall in CSTA part 1 
        /// </summary>
        /// <param name="szCall"> Connection identified of the calling device </param>
        /// <param name="szTo"> Number to forward the call to </param>
        /// <returns> An RaldaNo.EError with the error if any</returns>
        public override RaldaNo.EError DivertCall(string szCall, string szTo)
        {
            // Diverts a call through this device's SIP client that carries the given call id. If
            // no client matches, nothing is sent and twsNO_ERROR is still returned. Only an
            // exception gives twsPJSIP_DEVICE_DIVERT.
            RaldaNo.EError eResult = RaldaNo.EError.twsNO_ERROR;

            TWS_Logger.CLogger.Info(" #" + m_countId.ToString() + " DivertCall : callId / destination :", m_Device, szCall, szTo);

            try
            {
                var siPClient = GetSIPClientFromCallId(SIPUser, szCall);
                if(siPClient != null)
                {
                    siPClient.DivertCall(szTo);
                }
            }
            catch (Exception e)
            {
                TWS_Logger.CLogger.Error(e);
                eResult = RaldaNo.EError.twsPJSIP_DEVICE_DIVERT;
            }

            return eResult;
        }

        /// <summary>
        /// Gets a technology connection by ID.
        /// This method is used internally by TWS PJSTA CSTA layer to get a
        /// generic representation of a technology connection.
        /// The returned generic connection is registered into the generic connections map.
        /// Any further requests with same id will return this same object.
        /// <param name="connectionId"> the id of the technology connection </param>
        /// Generic connection identified with connectionId.
        /// </summary>
        public CGenericConnection getConnection(string connectionId, bool allowCreate)
        {
            // Both maps are created on first use, so any lookup works before the first event. A
            // known id returns its registered object. An unknown id returns null unless creation
            // is allowed, in which case a new connection is stamped with this device's number and
            // domain and registered. A null id with creation allowed reaches Hashtable.Add, which
            // throws ArgumentNullException.
            CGenericConnection connection = null;

            if (p_genericConnections == null)
                p_genericConnections = new Hashtable();

            if (p_genericCCos == null)
                p_genericCCos = new Hashtable();

            // A null id skips the lookup and, when creation is not allowed, gives null. The
            // non-creating CSTA lookup relies on this for calls it does not know.
            if (connectionId != null && p_genericConnections.ContainsKey(connectionId))
                return (CGenericConnection)p_genericConnections[connectionId];

            if (allowCreate)
            {
                connection = new CGenericConnection(this.m_domainGuid, m_UserGuid, connectionId);
                connection.m_connectionId = connectionId;
                connection.m_deviceNumber = m_Device;
                connection.m_domainGuid = m_domainGuid;
                connection.m_domainName = m_domainName;
                p_genericConnections.Add(connectionId, connection);
            }
            return(connection);
        }

        /// <summary>
        /// Shorthand that always creates on a miss, so it returns null only when the id is null and
        /// the Add throws.
        /// </summary>
        public CGenericConnection getConnection(string connectionId)
        {
            return getConnection(connectionId, true);
        }

        /// <summary>
        /// Gets a connectionId by its CSTA connection identifier.
        /// </summary>
        /// <param name="cstaConnectionID"> the CSTA connection identifier </param>
        /// <returns> the connection id </returns>
        private string getConnectionId(ConnectionID cstaConnectionID)
        {
            // Linear search of the stored CSTA ids for one with the same CallID, returning its
            // key. Callers already hold this lock, and re-entering it is allowed because Monitor
            // locks are re-entrant on the same thread.
            if (m_CSTAConnectionIDs == null || cstaConnectionID == null)
                return(null);

            lock (m_CSTAConnectionIDs) // do not remove this critical section !!!!
            {
                foreach (System.Collections.DictionaryEntry de in m_CSTAConnectionIDs)
                {
                    if (cstaConnectionID.Choice.Sequence.CallID.Equals(((ConnectionID)de.Value).Choice.Sequence.CallID))
                    {
                        return (string)de.Key;
                    }
                }
            }

            return(null);
        }

        /// <summary>
        /// The Hashtable indexer returns null for a key that is not stored, so both a missing map
        /// and an unknown id give null.
        /// </summary>
        public object getCSTAConnectionID(string connectionId)
        {
            if (m_CSTAConnectionIDs == null)
                    return null;

                return m_CSTAConnectionIDs[connectionId];
        }

        /// <summary>
        /// Null-safe removal used by removeCCoConnection. An unknown id is ignored.
        /// </summary>
        private void removeCSTAConnectionID(string connectionId)
        {
            if (m_CSTAConnectionIDs == null || connectionId == null)
                return;

            if (m_CSTAConnectionIDs.ContainsKey(connectionId))
                m_CSTAConnectionIDs.Remove(connectionId);
        }

        /// <summary>
        /// Gets a technology connection by its cstaConnectionId.
        /// This method is used internally by TWS PJSTA CSTA layer to get a
        /// generic representation of a technology connection.
        /// The returned generic connection is registered into the generic connections map.
        /// Any further requests with same id will return this same object.
        /// We no longer use identifiers generated by cstap3 - instead we we use the
        /// callId generated by our CSTA server.
        /// </summary>
        private CGenericConnection getConnection(ConnectionID cstaConnectionID, bool allowCreate)
        {
            // Resolves a CSTA ConnectionID to its generic connection. A stored entry with the same
            // CallID wins. Otherwise, when creation is allowed, the CallID becomes the new key.
            // Without permission, an unknown CallID leaves connectionId null, and
            // getConnection(null, false) then returns null without touching either map.
            m_lcsDispatch = true;
            string connectionId = null;

            if (m_CSTAConnectionIDs == null)
                m_CSTAConnectionIDs = new Hashtable();

            lock (m_CSTAConnectionIDs)	// do not remove this critical section !!!!
            {
                if (cstaConnectionID == null)
                    return null;

                connectionId = getConnectionId(cstaConnectionID);
                if (connectionId == null)
                {
                    if (allowCreate)
                    {
                        // The connection id is the CSTA CallID, so connections and their CSTA ids
                        // share one key.
                        connectionId = cstaConnectionID.Choice.Sequence.CallID;
                        TWS_Logger.CLogger.Info(" #" + m_countId.ToString() + " new connectionId => ", m_Device, connectionId);
                        m_CSTAConnectionIDs.Add(connectionId, cstaConnectionID);
                    }
                }

                string deviceNumber = ((LocalDeviceID)cstaConnectionID.Choice.Sequence.DeviceID).Number;
                ((LocalDeviceID)cstaConnectionID.Choice.Sequence.DeviceID).Number = deviceNumber;
            }

            return getConnection(connectionId, allowCreate);
        }

        /// <summary>
        /// Both id helpers return the raw CSTA CallID, the same string used as the connection key.
        /// </summary>
        private string getCSTAp3ConnectionIdToString(ConnectionID cstaConnectionID)
        {
            return cstaConnectionID.Choice.Sequence.CallID;
        }

        private string getConnectionIdToString(ConnectionID cstaConnectionID)
        {
            return cstaConnectionID.Choice.Sequence.CallID;
        }

        /// <summary>
        /// The device helpers read the device number. Only the called-device helper turns null into
        /// an empty string.
        /// </summary>
        private string getDeviceIdentifier(DeviceID di)
        {
            return di.Number;
        }

        private string getCallingDevice(DeviceID di)
        {
            return di.Number;
        }

        private string getCalledDevice(DeviceID di)
        {
            return (di.Number) != null ? di.Number : string.Empty;
        }

        /// <summary>
        /// Returns the dialed number of the redirection device, or an empty string when the choice
        /// is not a dialed number.
        /// </summary>
        private string getRedirectionDevice(RedirectionDeviceID di)
        {
            return (di.Choice.IsNumberDialed()) ? ((DeviceID)di.Choice.NumberDialed).Number : string.Empty;
        }
        #region CSTA STATE REASON
        /// <summary>
        /// Maps a numeric CSTA event cause to a state reason as listed. Several causes share a
        /// reason, for example 20 and 95 both give BUSY and 14 and 25 both give ABSENT. Any cause
        /// not listed gives UNDEFINED.
        /// </summary>
        private RaldaNo.EStateReason CSTAp3XMLEd3_getStateReason(int cstaEventCause)
        {
            switch (cstaEventCause)
            {
                case 19:
                case 20:
                case 21:
                case 22:
                case 95:
                    return RaldaNo.EStateReason.twsSR_BUSY;
                case 37:
                    return RaldaNo.EStateReason.twsSR_FORWARDED;
                case 14:
                    return RaldaNo.EStateReason.twsSR_ABSENT;
                case 25:
                    return RaldaNo.EStateReason.twsSR_ABSENT;
                case 78:
                    return RaldaNo.EStateReason.twsSR_NORMAL;
                case 77:
                    return RaldaNo.EStateReason.twsSR_NORMAL;
                case 103:
                    return RaldaNo.EStateReason.twsSR_NORMAL;
                case 109:
                    return RaldaNo.EStateReason.twsSR_NORMAL;
                case 30:
                    return RaldaNo.EStateReason.twsSR_OUT_OF_ORDER;
                case 70:
                    return RaldaNo.EStateReason.twsSR_BLOCKED;
                case 86:
                    return RaldaNo.EStateReason.twsSR_INVALID_NUMBER;
                default:
                    return RaldaNo.EStateReason.twsSR_UNDEFINED;
            }
        }
        #endregion

        /// <summary>
        /// Creating variant used by delivered events. Unlike the overload with allowCreate, it
        /// replaces the stored ConnectionID with the one just received when the CallID is already
        /// known, so the map keeps the newest CSTA id for each call.
        /// </summary>
        private CGenericConnection getConnection(ConnectionID cstaConnectionID)
        {
            m_lcsDispatch = true;
            string connectionId = null;

            if (m_CSTAConnectionIDs == null)
                m_CSTAConnectionIDs = new Hashtable();

            lock (m_CSTAConnectionIDs)	// do not remove this critical section !!!!
            {
                if (cstaConnectionID == null)
                    return null;

                connectionId = getConnectionId(cstaConnectionID);
                if (connectionId == null)
                {
                    connectionId = cstaConnectionID.Choice.Sequence.CallID;
                    m_CSTAConnectionIDs.Add(connectionId, cstaConnectionID);
                }
                else
                {
                    m_CSTAConnectionIDs[connectionId] = cstaConnectionID;
                }

                string deviceNumber = ((LocalDeviceID)cstaConnectionID.Choice.Sequence.DeviceID).Number;
                ((LocalDeviceID)cstaConnectionID.Choice.Sequence.DeviceID).Number = deviceNumber;
            }

            return getConnection(connectionId);
        }

        /// <summary>
        /// Deal with a CSTAp3XMLEd3(ConnectionClearedEvent) event.
        /// This is a common function used for CSTA 1 and 3 compliant PABXs.
        /// Calls the generic connectionClearedEvent, translating CSTAp3XMLEd3 arguments into generic arguments.
        /// </summary>
        /// <param name="e"> connectionClearedEvent </param>
        public void onCSTAp3connectionClearedEvent(ConnectionClearedEvent e)
        {
            // Uses the non-creating lookup, so a cleared event for a call this device never saw is
            // ignored instead of creating an empty connection.
            string connectionId = getCSTAp3ConnectionIdToString(e.DroppedConnection);
            TWS_Logger.CLogger.Info(" #" + m_countId.ToString() + " <<< handle CONNECTION_CLEARED callid=>", m_Device, connectionId);

            CGenericConnection connection = getConnection((ConnectionID)e.DroppedConnection, false);
            if (connection != null)
            {
                // The releasing device number decides later whether the clear counts as this
                // device's own hang-up.
                this.connectionClearedEvent(connection, getDeviceIdentifier(((SubjectDeviceID)e.ReleasingDevice).Choice.DeviceIdentifier), CSTAp3XMLEd3_getStateReason(e.Cause));
            }
        }

        /// <summary>
        /// Deal with a connection cleared event.
        /// Windows are notified with a call status event (for example CALL_ENDED).
        /// </summary>
        /// <param name="connection"> the technology connection</param>
        /// <param name="releasingDevice"> the releasing device</param>
        /// <param name="reason"> the state reason</param>
        private void connectionClearedEvent(CGenericConnection connection, string releasingDevice, RaldaNo.EStateReason reason)
        {
            // Handles the end of a connection. An own hang-up of a conference ends and removes
            // every connection. An own hang-up of another CCo marks the connection cleared, sends
            // events and removes it, dropping the CCo when it ended. A release by another party
            // removes that party from a conference or marks the connection remote-cleared, or
            // cleared on some PBX and device types. Every path that gets past the early returns
            // then runs the final clean-up.
            lock (p_genericConnections) // do not remove this critical section !!!!
            {
                // Creation is not allowed, so a connection with no CCo ends the handling with no
                // events sent.
                CGenericCCo cco = getCco(connection, false);

                if (cco == null)
                {
                    return;
                }

                // Post log Connection Clear
                TWS_Logger.CLogger.Info(" #" + m_countId.ToString() + " <<< handle connectionClearedEvent send by :",
                    m_Device, releasingDevice);

                // On Asterisk an empty releasing device is taken as this device hanging up.
                if (m_pbxType == RaldaNo.EPbxType.twsSwtAsterisk && string.IsNullOrEmpty(releasingDevice))
                    releasingDevice = m_Device;

                if (releasingDevice == m_Device) // voluntary hangup
                {
                    // Own hang-up of a conference: every connection is marked cleared, its CCo is
                    // rebuilt and a supervision event is sent for it. The CCo is then forced to
                    // ENDED, announced once, emptied, dropped and cleared from the active pair.
                    if (cco.m_ccoType == RaldaNo.ECCoType.twsCONFERENCE)
                    {
                        foreach (CGenericConnection conn in cco.m_Connections)
                        {
                            conn.m_currentState = RaldaNo.EConnectionState.twsTS_NORMAL_CLEARING;
                            conn.m_currentReason = RaldaNo.EStateReason.twsSR_NORMAL;
                            CGenericConnection connfinal = conn;
                            updateCCo(ref connfinal, ref cco);
                            // The supervision state comes from updateCCo on the connection just
                            // marked cleared, so it can differ between connections of the same
                            // conference.
                            this.sendGenericSupervisionEvent(connfinal, cco.m_ccoState);
                        }

                        // Forced after the loop because the state computed for the last connection
                        // need not be ENDED.
                        cco.m_ccoState = RaldaNo.ECCoState.twsCCO_ENDED;

                        this.sendGenericEvent(this.genericCCos);


                        // foreach evaluates cco.m_Connections once, so removeCCoConnection
                        // replacing the array does not change which connections this loop visits.
                        foreach (CGenericConnection conn in cco.m_Connections)
                        {
                            CGenericConnection connfinal = conn;
                            removeCCoConnection(ref cco, ref connfinal);
                        }

                        p_genericCCos.Remove(cco.m_ccoId);

                        clearActiveInfo(cco);
                    }
                    else
                    {
                        connection.m_cstaId = connection.m_connectionId;//@@@Bug170419
                        connection.m_currentState = RaldaNo.EConnectionState.twsTS_NORMAL_CLEARING;
                        connection.m_currentSubState = RaldaNo.EConnectionState.twsTS_NORMAL_CLEARING;
                        // For an unlinked connection this gives type CALL_DISC and state ENDED.
                        // For a transfer, the partner's state decides; for example, a held partner
                        // gives HELD and the CCo survives.
                        updateCCo(ref connection, ref cco);
                        // The reason is stored after updateCCo, which does not read it, and before
                        // the events go out.
                        connection.m_currentReason = reason;

                        this.sendGenericEvent(this.genericCCos);

                        if (m_DeviceType == RaldaNo.EServiceDeviceType.twsSVR_DEVICE_TYPE_SOUND)
                        {
                            CGenericSoundEvent se = new CGenericSoundEvent(m_currentRingTone);
                            this.sendGenericEvent(se);
                        }

                        // m_lastState is recorded before the queue and supervision events, so
                        // those events already see the cleared state as the last state.
                        connection.m_lastState = connection.m_currentState;

                        if (this.queueGuid != null)
                            this.sendGenericQueueEvent(connection);

                        this.sendGenericSupervisionEvent(connection, cco.m_ccoState);
                        this.updateConverssationCallLog(connection);

                        // remove cstaConnection and connection on connection released
                        if (connection.m_currentState == RaldaNo.EConnectionState.twsTS_NORMAL_CLEARING)
                        {
                            // For a transfer this re-links the surviving partner into the CCo. For
                            // any other type the CCo array is emptied.
                            removeCCoConnection(ref cco, ref connection);

                            // A second CCo event goes out only when the CCo type is still CALL
                            // after removal. A single call that ended is CALL_DISC and skips it.
                            if (cco.m_ccoType == RaldaNo.ECCoType.twsCALL)
                                this.sendGenericEvent(this.genericCCos);

                            if (this != null)
                                this.WebClientSendConnectionEvent(connection);

                            //only transferring has two connections, all others (including held toggle) have single connection.
                            if (cco.m_ccoState == RaldaNo.ECCoState.twsCCO_ENDED)
                            {
                                // A transfer whose partner is still live is not ENDED, so its CCo
                                // stays registered with the partner alone.
                                p_genericCCos.Remove(cco.m_ccoId);
                                clearActiveInfo(cco);
                            }
                        }
                    }
                }
                else // release by other
                {
                    // An invalid-number release leaves the connection, the CCo and every event
                    // untouched.
                    if (reason == RaldaNo.EStateReason.twsSR_INVALID_NUMBER)
                    {
                        return;
                    }

                    if (cco.m_ccoType == RaldaNo.ECCoType.twsCONFERENCE)
                    {
                        // Three cases here :
                        // 1 - Classic conference : remove device participant from the CCO
                        // 2 - Call center conference with two connections remaining : set this last device to alone
                        // 3 - Call center conference with three and more connection remaining : remove participant from the conference
                        if (cco.m_Connections.Length == 2)
                        {
                            foreach (CGenericConnection conn in cco.m_Connections)
                            {
                                conn.m_currentState = RaldaNo.EConnectionState.twsTS_NORMAL_CLEARING;
                                conn.m_currentReason = RaldaNo.EStateReason.twsSR_BANDPHONE_EXIT;
                            }

                            cco.m_ccoState = RaldaNo.ECCoState.twsCCO_ENDED;
                            // The type stays CONFERENCE for the ENDED announcement so receivers
                            // see the conference end before the single call appears.
                            cco.m_ccoType = RaldaNo.ECCoType.twsCONFERENCE;

                            this.sendGenericEvent(this.genericCCos);
                            removeConnectionOnCCo(cco, releasingDevice);

                            // When one connection was removed one remains. When no speaker
                            // matched, both remain and index 0 still becomes the surviving call,
                            // so this branch always returns.
                            if (cco.m_Connections.Length == 1 || cco.m_Connections.Length == 2)
                            {
                                cco.m_Connections[0].m_currentState = RaldaNo.EConnectionState.twsTS_ACTIVE;
                                cco.m_Connections[0].m_currentReason = RaldaNo.EStateReason.twsSR_PRIVATE;
                                cco.m_Connections[0].m_eventReason = RaldaNo.EEventReason.twsER_USER_EXIT;
                                cco.m_Connections[0].m_cstaId = cco.m_Connections[0].m_connectionId;

                                cco.m_ccoType = RaldaNo.ECCoType.twsCALL;
                                cco.m_ccoState = RaldaNo.ECCoState.twsCCO_ACTIVE;

                                // Passing the array element by ref lets updateActiveInfo store
                                // that exact connection as the active one.
                                updateActiveInfo(ref cco, ref cco.m_Connections[0]);

                                this.sendGenericEvent(this.genericCCos);
                                return;
                            }
                        }
                        else
                        {
                            // For other conference sizes, the releasing party is only removed from
                            // this connection's speakers. With one speaker left the connection
                            // returns to ACTIVE, and updateCCo then retypes an unlinked connection
                            // as a single CALL. For example, speakers [1002, 1003] losing 1003
                            // become an ACTIVE CALL.
                            if (connection.getSpeakersLength() > 1)
                            {
                                connection.removeSpeaker(releasingDevice);
                                if (connection.getSpeakersLength() == 1)
                                    connection.m_currentState = RaldaNo.EConnectionState.twsTS_ACTIVE;
                                connection.m_cstaId = connection.m_connectionId;
                                updateCCo(ref connection, ref cco);
                                this.updateConversationSpeakers(connection);
                                connection.updateGenericUser();
                            }

                            this.sendGenericEvent(this.genericCCos);
                            return;
                        }
                    }
                    else
                    {
                        // A CCo not yet typed as a conference whose first connection is
                        // CONFERENCED gets the same speaker removal, so a party leaving a fresh
                        // conference does not clear the whole call.
                        if (cco.m_Connections[0].m_currentState == RaldaNo.EConnectionState.twsTS_CONFERENCED)
                        {
                            if (connection.getSpeakersLength() > 1)
                            {
                                connection.removeSpeaker(releasingDevice);
                                if (connection.getSpeakersLength() == 1)
                                    connection.m_currentState = RaldaNo.EConnectionState.twsTS_ACTIVE;
                                connection.m_cstaId = connection.m_connectionId;
                                updateCCo(ref connection, ref cco);
                                this.updateConversationSpeakers(connection);
                                connection.updateGenericUser();
                            }

                            this.sendGenericEvent(this.genericCCos);
                            return;
                        }

                        // Default for a release by another party: REMOTE_CLEARING, which
                        // updateCCoState does not map, so the CCo keeps its state and the
                        // connection stays registered.
                        connection.m_currentState = RaldaNo.EConnectionState.twsTS_REMOTE_CLEARING;
                        connection.m_currentSubState = RaldaNo.EConnectionState.twsTS_REMOTE_CLEARING;
                        // On Xivo CC manager or CS20, or when m_autoClearedOnDisconnect is set,
                        // the connection is cleared at once. updateCCo then makes an unlinked call
                        // CALL_DISC and ENDED.
                        if (m_pbxType == RaldaNo.EPbxType.twsSwtXivoCCManager || m_pbxType == RaldaNo.EPbxType.twsSwtCS20 || this.m_autoClearedOnDisconnect)
                        {
                            connection.m_currentState = RaldaNo.EConnectionState.twsTS_NORMAL_CLEARING;
                            connection.m_currentSubState = RaldaNo.EConnectionState.twsTS_REMOTE_CLEARING;
                            updateCCo(ref connection, ref cco);
                        }

                        // GSM devices are cleared the same way, whatever the PBX.
                        if (m_DeviceType == RaldaNo.EServiceDeviceType.twsSVR_DEVICE_TYPE_GSM)
                        {
                            connection.m_currentState = RaldaNo.EConnectionState.twsTS_NORMAL_CLEARING;
                            connection.m_currentSubState = RaldaNo.EConnectionState.twsTS_REMOTE_CLEARING;
                            updateCCo(ref connection, ref cco);
                        }

                        if (this.queueGuid != null)
                            this.sendGenericQueueEvent(connection);

                        this.sendGenericSupervisionEvent(connection, cco.m_ccoState);

                        // The call log is written only when the connection was actually cleared,
                        // not when it was only marked remote clearing.
                        if (connection.m_currentState == RaldaNo.EConnectionState.twsTS_NORMAL_CLEARING)
                        {
                            this.updateConverssationCallLog(connection);
                        }
                    }

                    // Common tail for releases by another party: the reason is stored, the derived
                    // state is refreshed and the CCo list is sent. The CCo is dropped only when
                    // its state reached ENDED.
                    connection.m_currentReason = reason;
                    connection.setCurrentState();
                    this.sendGenericEvent(this.genericCCos);

                    // Recorded after the events so they were built with the previous last state.
                    connection.m_lastState = connection.m_currentState;

                    if (cco.m_ccoState == RaldaNo.ECCoState.twsCCO_ENDED)
                    {
                        p_genericCCos.Remove(cco.m_ccoId);
                        clearActiveInfo(cco);
                    }
                }

                // No connections left means no call remains on this device, so a null connection
                // is sent to the web client to empty its form.
                if (p_genericConnections.Count == 0)
                {
                    CGenericConnection nullConnection = null;
                    this.WebClientSendConnectionEvent(nullConnection); // To clear webform
                }

                // Avaya CM only: ended CCos left behind are purged. Ids are collected first and
                // removed in a second pass because removing from a Hashtable while enumerating its
                // Values throws InvalidOperationException. At most ten are removed per event, and
                // the rest wait for the next one.
                if (m_pbxType == RaldaNo.EPbxType.twsSwtAvayaCM)
                {
                    try
                    {
                        int j, k;
                        string[] cco_to_remove = new String[10];
                        k = 0;
                        foreach (CGenericCCo cc in p_genericCCos.Values)
                        {
                            if (cc.m_ccoState == RaldaNo.ECCoState.twsCCO_ENDED && k < 10)
                                cco_to_remove[k++] = cc.m_ccoId;
                        }

                        for (j = 0; j < k; j++)
                        {
                            TWS_Logger.CLogger.Info(" #" + m_countId.ToString() + " ===> remove cco ", m_Device, cco_to_remove[j]);


                            p_genericCCos.Remove(cco_to_remove[j]);
                        }
                    }
                    catch (Exception e)
                    {
                        TWS_Logger.CLogger.Error(e);
                    }
                }

                // With no CCo left, the OnDeviceEvent subscribers are dropped, so the call made
                // after each dispatch in onCSTAp3Ed3XmlEventReportArgument does nothing until
                // something subscribes again.
                if (p_genericCCos.Count == 0)
                    OnDeviceEvent = null;
            }
        }

        /// <summary>
        /// Deal with a CSTAp3XMLEd3 delivered event.
        /// This is a common function used for CSTA 1 and 3 compliant PABXs.
        /// Calls the generic deliveredEvent, translating CSTAp3XMLEd3 arguments into generic arguments.
        /// </summary>
        /// <param name="e"> the CSTAp3XMLEd3 delivered event </param>
        public void onCSTAp3deliveredEvent(DeliveredEvent e)
        {
            // Uses the always-creating lookup, so the first delivered event of a call registers
            // both its CSTA id and its generic connection, and later ones refresh the stored CSTA
            // id.
            string connectionId = getCSTAp3ConnectionIdToString(e.Connection);
            TWS_Logger.CLogger.Info(" #" + m_countId.ToString() + " <<< handle DELIVERED for callId : ", m_Device, connectionId);

            CGenericConnection connection = getConnection((ConnectionID)e.Connection);
            connection.m_cstaId = getConnectionIdToString(e.Connection);//@@@Bug170419

            // The connection object is locked for the whole handling, so two events for the same
            // call are processed one at a time. deliveredEvent also takes the device-wide lock on
            // p_genericConnections.
            lock (connection)	// do not remove this critical section
            {
                deliveredEvent(
                    connection,
                    getDeviceIdentifier(((SubjectDeviceID)e.AlertingDevice).Choice.DeviceIdentifier),
                    getCallingDevice(((CallingDeviceID)e.CallingDevice).Choice.DeviceIdentifier),
                    getCalledDevice(((CalledDeviceID)e.CalledDevice).Choice.DeviceIdentifier),
                    getRedirectionDevice(e.LastRedirectionDevice), // may be null
                    CSTAp3XMLEd3_getStateReason(e.Cause)
                    );
            }
        }

        /// <summary>
        /// Deal with a delivered event.
        /// Windows are notified with a call status event (for example CALL_DELIVERED).
        /// </summary>
        /// <param name="connection"> the technology connection</param>
        /// <param name="alertingDevice"> the alerting device</param>
        /// <param name="callingDevice"> the calling device</param>
        /// <param name="calledDevice"> the called device </param>
        /// <param name="lastRedirectionDevice"> the last redirection device, may be null </param>
        /// <param name="reason"> the state reason </param>
        private void deliveredEvent(CGenericConnection connection, string alertingDevice, string callingDevice, string calledDevice, string lastRedirectionDevice, RaldaNo.EStateReason reason)
        {
            // Moves a connection to DELIVERED and works out its direction and parties. The device
            // is the alerting one for an incoming call, with the calling party as remote.
            // Otherwise the call is outgoing, with the alerting party as remote. The CCo is
            // rebuilt and the CCo, sound, queue, supervision and web-client events are sent, and
            // the connection becomes the device's active one.
            lock (p_genericConnections) // do not remove this critical section !!!!
            {
                // A null calling device becomes an empty string so it can be stored as a speaker
                // and in the call log.
                if (callingDevice == null)
                    callingDevice = string.Empty;

                // The creating getCco is used, so a first delivered event gets a CCo keyed by the
                // connection id.
                CGenericCCo cco = getCco(connection);

                // On Alcatel 4400, a second DELIVERED for a connection that is already delivered
                // resets the dispatch flag that getConnection just set.
                if (m_pbxType == RaldaNo.EPbxType.twsSwtAlcatel4400 && connection.m_currentState == RaldaNo.EConnectionState.twsTS_DELIVERED)
                    m_lcsDispatch = false;

                connection.m_currentState = RaldaNo.EConnectionState.twsTS_DELIVERED;
                connection.m_currentSubState = RaldaNo.EConnectionState.twsTS_DELIVERED;

                if (queueGuid != null)
                    connection.m_queueGuid = queueGuid;

                TWS_Logger.CLogger.Info(" #" + m_countId.ToString() + " <<< handle DELIVERED : ", m_Device, alertingDevice);

                // Example: device 2001 with alerting device 2001 is an incoming call from the
                // calling number. With alerting device 3000 it is an outgoing call whose remote
                // party is 3000.
                if (m_Device == alertingDevice) // call incoming
                {
                    connection.m_connectionDirection = RaldaNo.EConnectionDirection.twsCD_INCOMING;

                    // Passing null as the second party clears speaker slot 1 on every delivered
                    // event.
                    updateConnectionInfo(ref connection, callingDevice, null);
                    connection.setAltertingSpeakerCallLog(m_domainGuid, connection.m_connectionDirection, alertingDevice);
                    connection.setCallingSpeakerCallLog(m_domainGuid, connection.m_connectionDirection, callingDevice);
                    connection.setCalledSpeakerCallLog(m_domainGuid, connection.m_connectionDirection, calledDevice);
                    connection.setLastRedirectedSpeakerCallLog(m_domainGuid, connection.m_connectionDirection, lastRedirectionDevice);
                    if (lastRedirectionDevice != null && lastRedirectionDevice != string.Empty)
                    {
                        // On incoming calls the redirection device is kept as the last-redirected
                        // speaker.
                        connection.setLastRedirectedSpeaker(m_domainGuid, connection.m_connectionDirection, lastRedirectionDevice);
                    }

                    // No redirection device but an alerting device that differs from the called
                    // one marks the call as forwarded from the called number. For example, a call
                    // to 2000 that alerts at 2001 records 2000 as the forwarded speaker.
                    if (lastRedirectionDevice == null && alertingDevice != calledDevice)
                    {
                        // forwarded call
                        connection.setForwardedSpeaker(m_domainGuid, connection.m_connectionDirection, calledDevice);
                    }

                    // With DELIVERED set, an unlinked incoming connection becomes a CALL CCo in
                    // INBOUND state.
                    updateCCo(ref connection, ref cco);
                }
                else // call outgoing
                {
                    connection.m_connectionDirection = RaldaNo.EConnectionDirection.twsCD_OUTGOING;

                    updateConnectionInfo(ref connection, alertingDevice, null);
                    connection.setAltertingSpeakerCallLog(m_domainGuid, connection.m_connectionDirection, alertingDevice);
                    connection.setCallingSpeakerCallLog(m_domainGuid, connection.m_connectionDirection, callingDevice);
                    connection.setCalledSpeakerCallLog(m_domainGuid, connection.m_connectionDirection, calledDevice);
                    connection.setLastRedirectedSpeakerCallLog(m_domainGuid, connection.m_connectionDirection, lastRedirectionDevice);
                    if (lastRedirectionDevice != null && lastRedirectionDevice != string.Empty)
                    {
                        // On outgoing calls the redirection device is recorded as a forwarded
                        // speaker instead.
                        connection.setForwardedSpeaker(m_domainGuid, connection.m_connectionDirection, lastRedirectionDevice);
                    }

                    if (lastRedirectionDevice == null && alertingDevice != calledDevice)
                    {
                        // forwarded call
                        connection.setForwardedSpeaker(m_domainGuid, connection.m_connectionDirection, calledDevice);
                    }

                    // An unlinked outgoing DELIVERED connection gives a CALL CCo in ACTIVE state.
                    updateCCo(ref connection, ref cco);
                }

                // The called party is recorded separately only when it differs from the alerting
                // one.
                if (!string.IsNullOrEmpty(calledDevice) && calledDevice != alertingDevice)
                {
                    connection.setCalledSpeaker(m_domainGuid, connection.m_connectionDirection, calledDevice);
                }

                // A connection that was CONNECTION_PENDING is not added to the delivered list.
                if (connection.m_lastState != RaldaNo.EConnectionState.twsTS_CONNECTION_PENDING)
                    this.m_Delivered.Add(connection);

                connection.m_currentReason = reason;
                // A non-empty redirection device replaces the reason with BUSY.
                if (!string.IsNullOrEmpty(lastRedirectionDevice))
                {
                    connection.m_currentReason = RaldaNo.EStateReason.twsSR_BUSY;
                }
                // setCurrentState runs after the reason is final, so the derived state sees a
                // redirection BUSY reason.
                connection.setCurrentState();
                updateConversationSpeakers(connection);
                connection.updateGenericUser();

                getGenericActiveCco();
                this.sendGenericEvent(this.genericCCos);

                if (m_DeviceType == RaldaNo.EServiceDeviceType.twsSVR_DEVICE_TYPE_SOUND)
                {
                    CGenericSoundEvent se = new CGenericSoundEvent(m_currentRingTone);
                    this.sendGenericEvent(se);
                }

                if (this.queueGuid != null)
                    this.sendGenericQueueEvent(connection);

                // The supervision event uses the CCo state computed by updateCCo above.
                this.sendGenericSupervisionEvent(connection, cco.m_ccoState);

                // The delivered connection becomes the active one even when another call was
                // active.
                updateActiveInfo(ref cco, ref connection);

                if (this != null)
                    this.WebClientSendConnectionEvent(connection);

                // Updated last so every event sent in this call still sees the state from before
                // DELIVERED as the last state.
                connection.m_lastState = connection.m_currentState;

                TWS_Logger.CLogger.Info(String.Format("LIBELLE           connectionId cco - status devices numbers {0} account auto accept {1}.{2}", m_Device, m_autoAnswerFrom, cco.m_ccoState));
            }
        }

        /// <summary>
        /// Formats a CSTAp3XMLEd3 event
        /// </summary>
        /// <param name="a">the event</param>
        public void onCSTAp3Ed3XmlEventReportArgument(CSTAp3XMLEd3.PDUS.EventPDU a)
        {
            // Entry point for one CSTA event report. Out-of-service and back-in-service events are
            // checked first, independently. Then at most one of connection-cleared or delivered is
            // dispatched, and any other event type is ignored. OnDeviceEvent, if set, is invoked
            // with null after every report, and exceptions are logged with their stack trace, not
            // rethrown.
            TWS_Logger.CLogger.Info(" #" + m_countId.ToString() + " onCSTAp3Ed3XmlEventReportArgument :", m_Device, m_CrossId);
            TWS_Logger.CLogger.Info(" #" + m_countId.ToString() + " onCSTAp3Connections with connection list content / ccolist", m_Device, m_CSTAConnectionIDs != null ? m_CSTAConnectionIDs.Count : 0, p_genericCCos != null ? p_genericCCos.Count : 0);
            try
            {
                if (a.IsOutOfServiceEvent())
                {
                    // The web client is told about the error before the cause is examined, so it
                    // is informed for every out-of-service cause.
                    this.WebClientSendServerErrorEvent(RaldaNo.EServerError.twsERROR);

                    if (((OutOfServiceEvent)a.OutOfServiceEvent).Cause == 99)		// unavailable PABX
                    {
                        m_LastError = RaldaNo.EServerError.twsERROR;
                    }
                    else if (((OutOfServiceEvent)a.OutOfServiceEvent).Cause == 77)	// monitor stop
                    {
                        this.StopMonitor();
                    }
                }

                // Only on Alcatel OXE, and only when the back-in-service event carries an empty
                // monitor cross reference, is monitoring restarted.
                if (a.IsBackInServiceEvent() && ((BackInServiceEvent)a.BackInServiceEvent).MonitorCrossRefID == string.Empty && this.m_pbxType == RaldaNo.EPbxType.twsSwtAlcatelOXE)
                {
                    // refresh application monitoring
                    this.StartMonitor(true);
                }

                if (a.IsConnectionClearedEvent())
                {
                    this.onCSTAp3connectionClearedEvent(a.ConnectionClearedEvent);
                }
                else if (a.IsDeliveredEvent())
                {
                    this.onCSTAp3deliveredEvent(a.DeliveredEvent);
                }

                // Runs even when the handler above removed the last CCo; connectionClearedEvent
                // then has already set OnDeviceEvent to null, so nothing is raised.
                if (OnDeviceEvent != null)
                    OnDeviceEvent(null);
            }
            catch (Exception e)
            {
                TWS_Logger.CLogger.Info(" #" + m_countId.ToString() + " >>> onCSTAp3Ed3XmlEventReportArgument exception : ",
                    m_Device, e.Message);
                TWS_Logger.ClTrace.WriteLine(e.StackTrace);
            }
        }

        #endregion

        #region PJSTA 

        /// <summary>
        /// Divert a Call from a connection with PJSIP divert api
        /// </summary>
        /// <param name="connection"> The connection to divert </param>
        /// <param name="szTo"> The destination to divert to </param>
        /// <returns> An RaldaNo.EError with the error if any</returns>
        public RaldaNo.EError DivertCall(ref CGenericConnection connection, string szTo)
        {
            RaldaNo.EError Result = RaldaNo.EError.twsNO_ERROR;

            // default(CGenericConnection) is null, so a missing connection returns
            // twsINVALID_PARAM before any lock is taken.
            if (connection == default(CGenericConnection))
            {
                TWS_Logger.CLogger.Info(" #" + m_countId.ToString() + " DivertCall : Connection not found !", m_Device);

                return RaldaNo.EError.twsINVALID_PARAM;
            }

            try
            {
                lock (m_provider)
                {
                }
            }
            catch (Exception e)
            {
                TWS_Logger.CLogger.Error(e, true);
                Result = RaldaNo.EError.twsERROR;
            }

            return Result;
        }

        /// <summary>
        /// Divert a Call called DivertCallFromQueue in CSTA part 1 
        /// </summary>
        /// <param name="szCall"> Call identifier </param>
        /// <param name="szTo"> Number to forward the call to </param>
        /// <returns> An RaldaNo.EError with the error if any</returns>
        public override RaldaNo.EError DivertCallFromQueue(string szCall, string szTo)
        {
            // Builds a divert notification carrying this device as account, the call id and the
            // target, and passes it to the PJSIPService instance under the m_provider lock. A
            // thrown exception is logged and turns the result into twsERROR.
            RaldaNo.EError Result = RaldaNo.EError.twsPJSIP_DEVICE_DIVERT;

            TWS_Logger.CLogger.Info(" #" + m_countId.ToString() + " DivertCallFromQueue : to destination:", m_Device, szTo);
            try
            {
                lock (m_provider)
                {
                    PlugIn.DivertCall divertCallNotif = new PlugIn.DivertCall();
                    divertCallNotif.AccountId = m_Device;
                    divertCallNotif.Cid = szCall;
                    divertCallNotif.szTo = szTo;
                    
                    PJSIPService.Instance.DivertCallFromQueue(null, divertCallNotif);
                }
            }
            catch (Exception e)
            {
                TWS_Logger.CLogger.Error(e, true);
                Result = RaldaNo.EError.twsERROR;
            }

            return Result;
        }

        #endregion

        /// <summary>
        /// Implementation of the generic method to set and delete a set of forwards.
        /// This method sets all kinds (imm, busy, noanswer) and sub types (normal, internal, external)
        /// of forward.
        /// It may delete some forwards and set others.
        /// It is mainly used to allow forwards to be set in a single transaction.
        /// Note that it sets the forwards somewhat sequentially, so might not be fully transactional.
        /// This avoids performing multiple forwards sets at the client side.
        /// If delete fwd is null, then just performs the set.
        /// If the set fwd data is empty, then just performs the del.
        /// </summary>
        /// <param name="fwdToDelete"> the forward data to delete </param>
        /// <param name="fwdToSet"> the forward data to set </param>
        /// <returns> the forward info stored by the TWS in memory </returns>
        public override DorsaLix.CForwardInfo SetAllForwards(DorsaLix.CForwardInfo fwdToDelete, DorsaLix.CForwardInfo fwdToSet)
        {
            // Applies forward deletions and settings group by group: immediate, then no-answer,
            // then busy, each with its normal, internal and external variants. Within each variant
            // a delete, sent with an empty number, runs before a set, so a variant present in both
            // ends up set. A null argument or an empty field skips that step. The method ends with
            // QueryDevice, and m_forwardInfo is returned whether or not an exception occurred.
            long Id = 0;
            // Stays -1 unless a deletion happens. The first group with any deletion fixes it:
            // immediate gives 0, no-answer gives 4, busy gives 2. For example, deleting both Imm
            // and Busy gives 0.
            short intFeature = -1;

            TWS_Logger.CLogger.Info(" #" + m_countId.ToString() + " SetAllForwards :", m_Device);

            // SetForward and QueryDevice take the same lock again, which is allowed because
            // Monitor locks are re-entrant on the same thread.
            lock (this) // do not remove this critical section !!!!
            {
                try
                {
                    // DELETE IMM FORWARDS
                    if (fwdToDelete != null && !string.IsNullOrEmpty(fwdToDelete.Imm))
                    {
                        // The odd code of each pair is used for deletion and the even code for
                        // setting. SetForward stores the number for either code of a pair into the
                        // same field, so a deletion leaves that field empty.
                        SetForward(2, 1, string.Empty, ref Id);
                    }

                    // SET IMM FORWARD
                    if (fwdToSet != null && !string.IsNullOrEmpty(fwdToSet.Imm))
                    {
                        SetForward(2, 0, fwdToSet.Imm, ref Id);
                    }

                    // DELETE IMM INTERNAL FORWARD
                    if (fwdToDelete != null && !string.IsNullOrEmpty(fwdToDelete.ImmInt))
                    {
                        SetForward(2, 15, string.Empty, ref Id);
                    }

                    // SET IMM INTERNAL FORWARD
                    if (fwdToSet != null && !string.IsNullOrEmpty(fwdToSet.ImmInt))
                    {
                        SetForward(2, 14, fwdToSet.ImmInt, ref Id);
                    }

                    // DELETE IMM EXTERNAL FORWARD
                    if (fwdToDelete != null && !string.IsNullOrEmpty(fwdToDelete.ImmExt))
                    {
                        SetForward(2, 17, string.Empty, ref Id);
                    }

                    // SET IMM EXTERNAL FORWARD
                    if (fwdToSet != null && !string.IsNullOrEmpty(fwdToSet.ImmExt))
                    {
                        SetForward(2, 16, fwdToSet.ImmExt, ref Id);
                    }

                    // Checked only while intFeature is still -1, so a later group cannot override
                    // an earlier one.
                    if (intFeature == -1 && fwdToDelete != null)
                    {
                        if (!string.IsNullOrEmpty(fwdToDelete.Imm) || !string.IsNullOrEmpty(fwdToDelete.ImmInt) || !string.IsNullOrEmpty(fwdToDelete.ImmExt))
                            intFeature = 0;
                    }

                    // DELETE NOANS FORWARDS
                    if (fwdToDelete != null && !string.IsNullOrEmpty(fwdToDelete.NoAns))
                    {
                        SetForward(2, 5, string.Empty, ref Id);
                    }

                    // SET NOANS FORWARD
                    if (fwdToSet != null && !string.IsNullOrEmpty(fwdToSet.NoAns))
                    {
                        SetForward(2, 4, fwdToSet.NoAns, ref Id);
                    }

                    // DELETE NOANS INTERNAL FORWARD
                    if (fwdToDelete != null && !string.IsNullOrEmpty(fwdToDelete.NoAnsInt))
                    {
                        SetForward(2, 11, string.Empty, ref Id);
                    }

                    // SET NOANS INTERNAL FORWARD
                    if (fwdToSet != null && !string.IsNullOrEmpty(fwdToSet.NoAnsInt))
                    {
                        SetForward(2, 10, fwdToSet.NoAnsInt, ref Id);
                    }

                    // DELETE NOANS EXTERNAL FORWARD
                    if (fwdToDelete != null && !string.IsNullOrEmpty(fwdToDelete.NoAnsExt))
                    {
                        SetForward(2, 13, string.Empty, ref Id);
                    }

                    // SET NOANS EXTERNAL FORWARD
                    if (fwdToSet != null && !string.IsNullOrEmpty(fwdToSet.NoAnsExt))
                    {
                        SetForward(2, 12, fwdToSet.NoAnsExt, ref Id);
                    }

                    if (intFeature == -1 && fwdToDelete != null)
                    {
                        if (!string.IsNullOrEmpty(fwdToDelete.NoAns) || !string.IsNullOrEmpty(fwdToDelete.NoAnsInt) || !string.IsNullOrEmpty(fwdToDelete.NoAnsExt))
                            intFeature = 4;
                    }

                    // DELETE BUSY FORWARDS
                    if (fwdToDelete != null && !string.IsNullOrEmpty(fwdToDelete.Busy))
                    {
                        SetForward(2, 3, string.Empty, ref Id);
                    }

                    // SET BUSY FORWARD
                    if (fwdToSet != null && !string.IsNullOrEmpty(fwdToSet.Busy))
                    {
                        SetForward(2, 2, fwdToSet.Busy, ref Id);
                    }

                    // DELETE BUSY INTERNAL FORWARD
                    if (fwdToDelete != null && !string.IsNullOrEmpty(fwdToDelete.BusyInt))
                    {
                        SetForward(2, 7, string.Empty, ref Id);
                    }

                    // SET BUSY INTERNAL FORWARD
                    if (fwdToSet != null && !string.IsNullOrEmpty(fwdToSet.BusyInt))
                    {
                        SetForward(2, 6, fwdToSet.BusyInt, ref Id);
                    }

                    // DELETE BUSY EXTERNAL FORWARD
                    if (fwdToDelete != null && !string.IsNullOrEmpty(fwdToDelete.BusyExt))
                    {
                        SetForward(2, 9, string.Empty, ref Id);
                    }

                    // SET BUSY EXTERNAL FORWARD
                    if (fwdToSet != null && !string.IsNullOrEmpty(fwdToSet.BusyExt))
                    {
                        SetForward(2, 8, fwdToSet.BusyExt, ref Id);
                    }

                    if (intFeature == -1 && fwdToDelete != null)
                    {
                        if (!string.IsNullOrEmpty(fwdToDelete.Busy) || !string.IsNullOrEmpty(fwdToDelete.BusyInt) || !string.IsNullOrEmpty(fwdToDelete.BusyExt))
                            intFeature = 2;
                    }

                    // Query Device to get device info after set forward
                    QueryDevice(intFeature, ref Id);
                }
                catch (Exception e)
                {
                    TWS_Logger.CLogger.Error(e, true);
                }
            }

            // If both arguments are null or every field is empty, no SetForward runs and
            // m_forwardInfo is returned unchanged, which is null unless something created it
            // earlier.
            return m_forwardInfo;
        }

        /// <summary>
        /// Implementation of the generic SetForward method.
        /// Analyzes the forward required to apply and sets it.
        /// </summary>
        /// <param name="intFeature"> the feature </param>
        /// <param name="intForwardType"> the type of forward </param>
        /// <param name="szForwardNum"> the associated extension </param>
        /// <param name="Id"> the invocation Id </param>
        /// <returns> an error if any, else NO_ERROR </returns>
        public override RaldaNo.EError SetForward(short intFeature, short intForwardType, string szForwardNum, ref long Id)
        {

            // Records one forward in m_forwardInfo and asks ASTSetForward to apply it. The type
            // code selects which field receives szForwardNum and which of "IMM", "BUSY" or "NOANS"
            // is passed on. intFeature is only logged. For example, type 12 with "3000" sets
            // NoAnsExt to "3000" and passes "NOANS". Exceptions are logged and give twsERROR.
            RaldaNo.EError Result = RaldaNo.EError.twsNO_ERROR;

            lock (this) // do not remove this critical section !!!!
            {
                try
                {
                    // Created on first use, so the first forward of a device starts from empty
                    // info.
                    if (m_forwardInfo == null)
                        m_forwardInfo = new DorsaLix.CForwardInfo();

                    string szForwardType = "IMM";

                    // Each type code belongs to exactly one group. Any code outside the three
                    // cases keeps "IMM" as its type but leaves the stored forward info unchanged.
                    switch (intForwardType)
                    {
                        case 0:
                        case 1:
                            szForwardType = "IMM";
                            m_forwardInfo.Imm = szForwardNum;
                            break;
                        case 14:
                        case 15:
                            szForwardType = "IMM";
                            m_forwardInfo.ImmInt = szForwardNum;
                            break;
                        case 16:
                        case 17:
                            szForwardType = "IMM";
                            m_forwardInfo.ImmExt = szForwardNum;
                            break;

                        case 2:
                        case 3:
                            szForwardType = "BUSY";
                            m_forwardInfo.Busy = szForwardNum;
                            break;
                        case 6:
                        case 7:
                            szForwardType = "BUSY";
                            m_forwardInfo.BusyInt = szForwardNum;
                            break;
                        case 8:
                        case 9:
                            szForwardType = "BUSY";
                            m_forwardInfo.BusyExt = szForwardNum;
                            break;

                        case 4:
                        case 5:
                            szForwardType = "NOANS";
                            m_forwardInfo.NoAns = szForwardNum;
                            break;
                        case 10:
                        case 11:
                            szForwardType = "NOANS";
                            m_forwardInfo.NoAnsInt = szForwardNum;
                            break;
                        case 12:
                        case 13:
                            szForwardType = "NOANS";
                            m_forwardInfo.NoAnsExt = szForwardNum;
                            break;
                    }

                    TWS_Logger.CLogger.Info(" #" + m_countId.ToString() + " SetForward : feature / type / num", m_Device, intFeature, szForwardType, szForwardNum);

                    // The caller's Id is overwritten with whatever ASTSetForward returns, so in
                    // SetAllForwards each call replaces the previous id.
                    Id = ASTSetForward(szForwardType, szForwardNum);

                }
                catch (Exception e)
                {
                    TWS_Logger.CLogger.Error(e, true);
                    Result = RaldaNo.EError.twsERROR;
                }
            }

            return Result;
        }

        /// <summary>
        /// Forward request on ASTERISK PBX; no request is sent, the returned id is always 0
        /// </summary>
        /// <param name="intForwardType"> the type of forward </param>
        /// <param name="szForwardNum"> the number associated with the forward </param>
        /// <returns></returns>
        private Int64 ASTSetForward(string intForwardType, string szForwardNum)
        {
            Int64 id = 0;

            return id;
        }

        /// <summary>
        /// Queries the state of a device for a given user_feature.
        /// This data is used later when the hook or the forward are retrieved.
        /// </summary>
        /// <param name="intFeature"> the feature </param>
        /// <param name="Id"> the invocationId to be used later </param>
        /// <returns> an error if any, else NO_ERROR </returns>
        public override RaldaNo.EError QueryDevice(short intFeature, ref long Id)
        {
            // Copies m_currentInvId into the caller's Id under the device lock. intFeature is only
            // logged, so every feature value gives the same id.
            RaldaNo.EError eResult = RaldaNo.EError.twsNO_ERROR;

            TWS_Logger.CLogger.Info(" #" + m_countId.ToString() + " QueryDevice : feature", m_Device, intFeature);

            lock (this) // do not remove this critical section !!!!
            {
                try
                {
                    Id = m_currentInvId;
                }
                catch (Exception e)
                {
                    TWS_Logger.CLogger.Error(e, true);
                    eResult = RaldaNo.EError.twsERROR;
                }
            }

            return eResult;
        }
    }
}
