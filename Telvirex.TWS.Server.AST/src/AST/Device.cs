/*
 * Keeps the call state of one monitored telephony device by turning CSTA event reports into
 * generic connections and call-control objects (CCos) and publishing them. Event reports arrive at
 * onCSTAp3Ed3XmlEventReportArgument, which passes cleared and delivered events to their handlers.
 * Each handler maps the CSTA ConnectionID to a local connection through m_CSTAConnectionIDs and
 * p_genericConnections, finds or creates the owning CCo in p_genericCCos, and lets updateCCo
 * rebuild that CCo's connection array, type and state before events are sent. Forward settings are
 * written into m_forwardInfo by SetForward, which SetAllForwards drives kind by kind before it
 * calls QueryDevice.
 */
using System;
using System.Net.Sockets;
using System.Collections;
using Telvirex.TWS.GenericClass;
using RaldaNo;
using CSTAp3XMLEd3.Ed3;
using TWS_Logger;
using System.Linq;
using AsterNET.ARI.Models;
using System.Collections.Generic;
using AsterNET.ARI;
using AsterNET.ARI.Middleware;

namespace Telvirex.TWS.Server.AST
{
    [Serializable]
    public partial class Device : CGenericDevice, IDevice, IGenericDevice
    {
        #region IDevice Members

        /// <summary>
        /// QueryDevice hands this value back to callers as the request Id.
        /// </summary>
        [NonSerialized]
        public long m_currentInvId;

        [NonSerialized]
        public string m_szIpVoice;

        [NonSerialized]
        public int m_iPortVoice;

        [NonSerialized]
        public int m_currentQueryForwardSeq;

        //with current implementaion, false neans subscription has returned an error
        [NonSerialized]
        public bool m_lcsDispatch;

        [NonSerialized]
        public string m_pbxDomain;

        [NonSerialized]
        public string m_ctiAccount;

        [NonSerialized]
        public string m_currentPhoneSet;

        /// <summary>
        /// Maps each local connection ID, which is the CSTA CallID string, to the ConnectionID
        /// object stored for it. The getConnection(ConnectionID) overloads create the table on
        /// first use and also lock on it. Entries leave the table when their connection is removed
        /// from a CCo.
        /// </summary>
        [NonSerialized]
        public Hashtable m_CSTAConnectionIDs;

        /// <summary>
        /// Searches every CCo's connection array for a slot whose connection ID matches, at a cost
        /// of CCos times slots. On a miss it creates a CCo keyed by the connection's own ID and
        /// stores it, even if it must overwrite an older CCo under that key. The new CCo lists no
        /// connections yet; callers such as deliveredEvent pass it to updateCCo to fill it. Any
        /// exception is logged and turns into a null result.
        /// </summary>
        public CGenericCCo getCco(CGenericConnection connection)
        {
            try
            {
                
                // Recherche d'une CCo à partir d'une Connection
                foreach (CGenericCCo cco in p_genericCCos.Values)
                {
                    // Slots can hold null, because removeCCoConnection allocates a one-slot array
                    // that stays empty if the partner connection is not found.
                    for (int i = 0; i < cco.m_Connections.Length; i++)
                    {
                        if (cco.m_Connections[i] != null && cco.m_Connections[i].m_connectionId == connection.m_connectionId)
                        {
                            return cco;
                        }
                    }
                }

                // Affectation de la connectionId de cstaConnectionID comme identifiant de la CCo
                CGenericCCo ccoChangeKey = new CGenericCCo();
                ccoChangeKey.m_ccoId = connection.m_connectionId;

                // Hashtable.Add throws on a duplicate key, so an existing entry that no longer
                // lists this connection is replaced through the indexer.
                if (!p_genericCCos.Contains(connection.m_connectionId))
                {
                    p_genericCCos.Add(connection.m_connectionId, ccoChangeKey);
                }
                else
                {
                    p_genericCCos[connection.m_connectionId] = ccoChangeKey;
                }

                return ccoChangeKey;
            }
            catch (Exception e)
            {
                writeException(e, "getCco(CGenericConnection connection)");
                return null;
            }
        }

        // Pour le requètes ConnectionClearEvent
        // Permet de ne pas créer de CCo si elle n'existe pas.
        // isCreateAllow à false permet de non créer une CCo
        public CGenericCCo getCco(CGenericConnection connection, bool isCreateAllow)
        {
            // Runs the same lookup as the one-argument overload. When isCreateAllow is false, a
            // miss returns null and p_genericCCos is left untouched, so connectionClearedEvent can
            // ignore clears for calls it never tracked.
            try
            {
                // Recherche d'une CCo à partir d'une Connection
                foreach (CGenericCCo cco in p_genericCCos.Values)
                {
                    for (int i = 0; i < cco.m_Connections.Length; i++)
                    {
                        if (cco.m_Connections[i] != null && cco.m_Connections[i].m_connectionId == connection.m_connectionId)
                        {
                            return cco;
                        }
                    }
                }
                // A Connection n'est pas sur l'ensemble des CCos
                // Cas ConnectionClearEvent : fin d'une connexion sans historique du case des connexions
                // Permet d'éviter l'affectation d'une CCo restant sans connectioN
                if (!isCreateAllow)
                {
                    return null;
                }

                // Affectation de la connectionId de cstaConnectionID comme identifiant de la CCo
                CGenericCCo ccoChangeKey = new CGenericCCo();
                ccoChangeKey.m_ccoId = connection.m_connectionId;

                if (!p_genericCCos.Contains(connection.m_connectionId))
                {
                    p_genericCCos.Add(connection.m_connectionId, ccoChangeKey);
                }
                else
                {
                    p_genericCCos[connection.m_connectionId] = ccoChangeKey;
                }

                return ccoChangeKey;
            }
            catch (Exception e)
            {
                writeException(e, "getCco(CGenericConnection connection)");
                return null;
            }
        }

        /// <summary>
        /// Takes one connection out of a CCo and drops it from both ID tables. In a Conversation or
        /// Join CCo, the partner named by the root link, or by the child link if there is no root,
        /// has its back-link cleared and is run through updateCCo as a single connection. For
        /// example, if B (root = A) is removed from [A, B], A.connectionChild becomes null and
        /// updateCCo turns the CCo into [A]. Any other CCo type is left with an empty array.
        /// </summary>
        private void removeCCoConnection(ref CGenericCCo cco, ref CGenericConnection connection)
        {
            // The length guards let the trace print NULL for an empty or one-slot array instead of
            // throwing on the index.
            ClTrace.WriteLine("{0} removeCCoConnection cco={1} c1={2} c2={3}", m_Device,
               cco.m_ccoId,
               cco.m_Connections.Length >= 1 && cco.m_Connections[0] != null ? cco.m_Connections[0].m_connectionId : "NULL",
               cco.m_Connections.Length == 2 && cco.m_Connections[1] != null ? cco.m_Connections[1].m_connectionId : "NULL");

            

            if (cco.m_ccoType == ECCoType.Conversation || cco.m_ccoType == ECCoType.Join)
            {
                // Il y aura encore une connexion
                cco.m_Connections = new CGenericConnection[1];
                // Both links are cleared before updateCCo runs, so updateCCo sees a partner with
                // no root or child and takes its single-connection branch.
                if (connection.connectionRoot != null)
                {
                    CGenericConnection c2 = getConnection(connection.connectionRoot);
                    if (c2!=null)
                    {
                        c2.connectionChild = null;
                        connection.connectionRoot = null;
                        updateCCo(ref c2, ref cco);
                        cco.m_lastActiveConnexionId = c2.m_connectionId;
                    }
                }
                else
                {
                    // The child link is looked at only when there is no root link.
                    if (connection.connectionChild != null)
                    {
                        CGenericConnection c2 = getConnection(connection.connectionChild);
                        if (c2 != null)
                        {
                            c2.connectionRoot = null;
                            connection.connectionChild = null;
                            updateCCo(ref c2, ref cco);
                            cco.m_lastActiveConnexionId = c2.m_connectionId;
                        }
                    }
                }
            }
            else
            {
                cco.m_Connections = new CGenericConnection[0];
            }

            // The connection leaves the tables only after its partner has been rebuilt, so
            // getConnection can still resolve the partner's links while updateCCo runs.
            p_genericConnections.Remove(connection.m_connectionId);

            removeCSTAConnectionID(connection.m_connectionId);
        }

        /// <summary>
        /// Removes the connection from m_Delivered or m_Held if its current state no longer matches
        /// that list, so the state must be set before this is called. A non-null remoteUser becomes
        /// speaker 0. Speaker 1 takes remoteUser2 or is cleared; deliveredEvent always passes null,
        /// so a delivered call keeps only one speaker here.
        /// </summary>
        private void updateConnectionInfo(ref CGenericConnection connection, string remoteUser, string remoteUser2)
        {
            if (connection.m_currentState != EConnectionState.Delivered)
            {
                if (m_Delivered.Contains(connection))
                {
                   m_Delivered.Remove(connection);
                }   
            }
            if (connection.m_currentState != EConnectionState.Held)
            {
                if (m_Held.Contains(connection))
                {
                    m_Held.Remove(connection);
                }
            }

            if (remoteUser != null)
            {
                connection.setSpeaker(0, m_domainGuid, connection.m_connectionDirection, remoteUser);
            }
            if (remoteUser2 != null)
            {
                connection.setSpeaker(1, m_domainGuid, connection.m_connectionDirection, remoteUser2);
            }
            else
            {
                connection.setSpeakerNull(1);
            }
        }

        /// <summary>
        /// Makes the connection the CCo's last active connection and makes the CCo the device's
        /// active CCo.
        /// </summary>
        private void updateActiveInfo(ref CGenericCCo cco, ref CGenericConnection connection)
        {
            cco.m_lastActiveConnexionId = connection.m_connectionId;
            p_activeCCoId = cco.m_ccoId;
            p_genericActiveConnection = connection;
        }

        /// <summary>
        /// Clears the device's active pointers only when this CCo is the active one, so removing
        /// some other CCo does not reset them.
        /// </summary>
        private void clearActiveInfo(CGenericCCo cco)
        {
            if (p_activeCCoId == cco.m_ccoId)
            {
                p_activeCCoId = null;
                p_genericActiveConnection = null;
            }
        }

        /// <summary>
        /// Sets the CCo state from a lone connection's state. Delivered or Queued means Supervision
        /// on an Outgoing connection and Conversation on an Incomming one. Established, Dialing,
        /// Orginiatedd, Alerting and Multisited mean Conversation, Held means Local and Cleared
        /// means Terminal. A state not listed, such as Disconnected, leaves the CCo state as it
        /// was.
        /// </summary>
        private void updateCCoState(ref CGenericConnection connection, ref CGenericCCo cco)
        {
            try
            {
                if ((connection.m_currentState == EConnectionState.Delivered || connection.m_currentState == EConnectionState.Queued) &&
                   connection.m_connectionDirection == EConnectionDirection.Outgoing)
                {
                    cco.m_ccoState = ECCoState.Supervision;
                }
                else if ((connection.m_currentState == EConnectionState.Delivered || connection.m_currentState == EConnectionState.Queued) && connection.m_connectionDirection == EConnectionDirection.Incomming)
                {
                    cco.m_ccoState = ECCoState.Conversation;
                }
                else if (connection.m_currentState == EConnectionState.Established)
                {
                    cco.m_ccoState = ECCoState.Conversation;
                }
                else if (connection.m_currentState == EConnectionState.Dialing || connection.m_currentState == EConnectionState.Orginiatedd || connection.m_currentState == EConnectionState.Alerting)
                {
                    cco.m_ccoState = ECCoState.Conversation;
                }
                else if (connection.m_currentState == EConnectionState.Multisited)
                {
                    cco.m_ccoState = ECCoState.Conversation;
                }
                else if (connection.m_currentState == EConnectionState.Held)
                {
                    cco.m_ccoState = ECCoState.Local;
                }
                else if (connection.m_currentState == EConnectionState.Cleared)
                {
                    cco.m_ccoState = ECCoState.Terminal;
                }
            }
            catch (Exception e)
            {
                writeException(e, "updateCCoState");
            }
        }

        /// <summary>
        /// Sets the CCo state from a pair of connections, and the first rule that matches wins. If
        /// either side is Established the state is Conversation, and a Held side paired with a
        /// ringing or dialing side is also Conversation. A Held side paired with a Held or Cleared
        /// side gives Local, and two Cleared sides give Terminal. For example, Held with Cleared
        /// gives Local, while Disconnected with Delivered matches nothing and keeps the old state.
        /// </summary>
        private void updateCCoState(ref CGenericConnection connection1, ref CGenericConnection connection2, ref CGenericCCo cco)
        {
            try
            {
                if (connection1.m_currentState == EConnectionState.Established || connection2.m_currentState == EConnectionState.Established)
                {
                    cco.m_ccoState = ECCoState.Conversation;
                }
                else if (connection1.m_currentState == EConnectionState.Held &&
                   (connection2.m_currentState == EConnectionState.Delivered || connection2.m_currentState == EConnectionState.Queued ||
                   connection2.m_currentState == EConnectionState.Orginiatedd || connection2.m_currentState == EConnectionState.Alerting ||
                   connection2.m_currentState == EConnectionState.Dialing))
                {
                    cco.m_ccoState = ECCoState.Conversation;
                }
                else if (connection2.m_currentState == EConnectionState.Held &&
                   (connection1.m_currentState == EConnectionState.Delivered || connection1.m_currentState == EConnectionState.Queued ||
                   connection1.m_currentState == EConnectionState.Orginiatedd || connection1.m_currentState == EConnectionState.Alerting ||
                   connection1.m_currentState == EConnectionState.Dialing))
                {
                    cco.m_ccoState = ECCoState.Conversation;
                }
                else if (connection1.m_currentState == EConnectionState.Held && (connection2.m_currentState == EConnectionState.Held || connection2.m_currentState == EConnectionState.Cleared))
                {
                    cco.m_ccoState = ECCoState.Local;
                }
                else if (connection2.m_currentState == EConnectionState.Held && (connection1.m_currentState == EConnectionState.Held || connection1.m_currentState == EConnectionState.Cleared))
                {
                    cco.m_ccoState = ECCoState.Local;
                }
                else if (connection1.m_currentState == EConnectionState.Cleared && connection2.m_currentState == EConnectionState.Cleared)
                {
                    cco.m_ccoState = ECCoState.Terminal;
                }
            }
            catch (Exception e)
            {
                writeException(e, "updateCCoState");
            }
        }

        /// <summary>
        /// Rebuilds the CCo's connection array from the connection's root and child links. With no
        /// link, the CCo holds one slot and is typed Join if the connection is Multisited or has
        /// more than one speaker, Terminal if it is Cleared, and Local otherwise. With a link, the
        /// root always goes in slot 0, and the CCo is Terminal only when both sides are Cleared and
        /// Conversation otherwise. An exception is logged and swallowed, which can leave the CCo
        /// half rebuilt.
        /// </summary>
        private void updateCCo(ref CGenericConnection connection, ref CGenericCCo cco)
        {
            try
            {

                // IsNullOrWhiteSpace counts both null (set by removeCCoConnection) and empty (set
                // by removeConnectionOnCCo) as no link.
                if (string.IsNullOrWhiteSpace(connection.connectionChild) && string.IsNullOrWhiteSpace(connection.connectionRoot))
                {
                    // On l'ajoute s'il y a qu'une seule connexion
                    // CCo monoconnexion
                    cco.m_Connections = new CGenericConnection[1];
                    cco.m_Connections[0] = connection;

                    if (connection.m_currentState == EConnectionState.Multisited || connection.getSpeakersLength() > 1)
                    {
                        cco.m_ccoType = ECCoType.Join;
                    }
                    else if (connection.m_currentState == EConnectionState.Cleared)
                    {
                        cco.m_ccoType = ECCoType.Terminal;
                    }
                    else
                    {
                        cco.m_ccoType = ECCoType.Local;
                    }

                    updateCCoState(ref connection, ref cco);
                }
                else
                {
                    // CCo à deux connexions
                    if (!string.IsNullOrWhiteSpace(connection.connectionChild))
                    {
                        // getConnection(string) creates a connection when the ID is unknown, so a
                        // partner that is missing from the table comes back as a new, empty
                        // connection rather than null.
                        CGenericConnection connectionChild = getConnection(connection.connectionChild);
                        cco.m_Connections = new CGenericConnection[2];
                        cco.m_Connections[0] = connection;
                        cco.m_Connections[1] = connectionChild;

                        if ((connection.m_currentState == EConnectionState.Cleared) &&
                           (connectionChild.m_currentState == EConnectionState.Cleared))
                        {
                            cco.m_ccoType = ECCoType.Terminal;
                        }
                        else
                        {
                            cco.m_ccoType = ECCoType.Conversation;
                        }

                        updateCCoState(ref connection, ref connectionChild, ref cco);
                    }
                    else if (!string.IsNullOrWhiteSpace(connection.connectionRoot))
                    {
                        CGenericConnection connectionRoot = getConnection(connection.connectionRoot);
                        cco.m_Connections = new CGenericConnection[2];
                        cco.m_Connections[0] = connectionRoot;
                        cco.m_Connections[1] = connection;

                        if ((connection.m_currentState == EConnectionState.Cleared) &&
                           (connectionRoot.m_currentState == EConnectionState.Cleared))
                        {
                            cco.m_ccoType = ECCoType.Terminal;
                        }
                        else
                        {
                            cco.m_ccoType = ECCoType.Conversation;
                        }

                        updateCCoState(ref connectionRoot, ref connection, ref cco);
                    }
                }
            }
            catch (Exception e)
            {
                writeException(e, "updateCCo( CGenericCCo cco)");
            }
        }

        /// <summary>
        /// Scans from the last slot backwards for the first connection whose speaker 0 raw number
        /// equals user. It then copies the other slots into a shorter array, also walking
        /// backwards, so their order is reversed: removing B from [A, B, C] gives [C, A]. Links
        /// that point at the removed connection are cleared to empty, and its ID leaves both
        /// tables. If no slot matches, nothing changes. Every slot must be non-null because
        /// getSpeaker is called on each one.
        /// </summary>
        private void removeConnectionOnCCo(CGenericCCo cco, string user)
        {
            int i;
            int index = -1;
            string connectionRemoved = string.Empty;

            for (i = cco.m_Connections.Length - 1; i >= 0; i--)
            {
                if (cco.m_Connections[i].getSpeaker(0).m_rawUserNumber == user)
                {
                    index = i;
                    connectionRemoved = cco.m_Connections[i].m_connectionId;
                    break;
                }
            }

            if (index >= 0)
            {
                int k = 0;
                // A match guarantees at least one slot, so this length is zero or more.
                CGenericConnection[] temp_connections = new CGenericConnection[(cco.m_Connections.Length - 1)];
                for (i = cco.m_Connections.Length - 1; i >= 0; i--)
                {
                    if (i != index)
                    {
                        temp_connections[k++] = cco.m_Connections[i];
                        if (!string.IsNullOrWhiteSpace(cco.m_Connections[i].connectionRoot) &&
                           (connectionRemoved == cco.m_Connections[i].connectionRoot))
                        {
                            cco.m_Connections[i].connectionRoot = string.Empty;
                        }
                        if (!string.IsNullOrWhiteSpace(cco.m_Connections[i].connectionChild) &&
                           (connectionRemoved == cco.m_Connections[i].connectionChild))
                        {
                            cco.m_Connections[i].connectionChild = string.Empty;
                        }
                    }
                }
                // For the two-slot case handled by connectionClearedEvent, [X, Y] minus Y gives
                // [X], so the survivor sits in slot 0, where that caller expects it.
                cco.m_Connections = temp_connections;

                p_genericConnections.Remove(connectionRemoved);
                
                m_CSTAConnectionIDs.Remove(connectionRemoved);
            }
        }

        public Device()
        {
        }

        /// <summary>
        /// Creates both tables on first use, then returns the stored connection for a known ID.
        /// Otherwise, if allowCreate is true, it builds a connection stamped with this device's
        /// number and domain and registers it. If allowCreate is false, it returns null. The
        /// cleared path relies on this: an unknown call reaches here with a null ID and allowCreate
        /// false, and gets null back.
        /// </summary>
        public CGenericConnection getConnection(string connectionId, bool allowCreate)
        {
            CGenericConnection connection = null;

            if (p_genericConnections == null)
            {
                p_genericConnections = new Hashtable();
            }

            if (p_genericCCos == null)
            {
                p_genericCCos = new Hashtable();
            }

            if (connectionId != null && p_genericConnections.ContainsKey(connectionId))
            {
                /* we already msybe sw this connection, we return the local object we know */
                return (CGenericConnection)p_genericConnections[connectionId];
            }

            /* we need to create a local object to store information about this new connection */
            if (allowCreate)
            {
                connection = new CGenericConnection(m_domainGuid, m_UserGuid, connectionId);
                connection.m_connectionId = connectionId;
                connection.m_deviceNumber = m_Device;
                connection.m_domainGuid = m_domainGuid;
                connection.m_domainName = m_domainName;

                p_genericConnections.Add(connectionId, connection);
            }

            return connection;
        }

        /// <summary>
        /// Uses allowCreate true, so callers always get a connection back, either the stored one or
        /// a new one.
        /// </summary>
        public CGenericConnection getConnection(string connectionId)
        {
            return getConnection(connectionId, true);
        }

        /// <summary>
        /// Returns the key of the entry whose stored ConnectionID has the same CallID; only the
        /// CallID is compared, not the device part. Callers already hold this lock, and Monitor
        /// locks are re-entrant, so the nested lock does not block.
        /// </summary>
        private string getConnectionId(ConnectionID cstaConnectionID)
        {
            if (m_CSTAConnectionIDs == null || cstaConnectionID == null)
            {
                return null;
            }

            lock (m_CSTAConnectionIDs)
            {
                foreach (DictionaryEntry de in m_CSTAConnectionIDs)
                {
                    if (cstaConnectionID.Choice.Sequence.CallID.Equals(((ConnectionID)de.Value).Choice.Sequence.CallID))
                    {
                        return (string)(de.Key);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the ConnectionID object last stored for a local ID; the Hashtable indexer yields
        /// null for a key it does not hold.
        /// </summary>
        public object getCSTAConnectionID(string connectionId)
        {
            if (m_CSTAConnectionIDs == null)
            {
                return null;
            }

            return m_CSTAConnectionIDs[connectionId];
        }

        /// <summary>
        /// Ignores null arguments and unknown IDs, so removeCCoConnection can call it for any
        /// connection.
        /// </summary>
        private void removeCSTAConnectionID(string connectionId)
        {
            if (m_CSTAConnectionIDs == null || connectionId == null)
            {
                return;
            }
            if (m_CSTAConnectionIDs.ContainsKey(connectionId))
            {
                m_CSTAConnectionIDs.Remove(connectionId);
            }
        }

        /// <summary>
        /// Resolves a CSTA ConnectionID to a local connection, and allowCreate controls whether
        /// both the mapping and the connection may be created. With allowCreate false and an
        /// unknown CallID, connectionId stays null and the string overload returns null. An
        /// existing mapping is left as it was. Every call first sets m_lcsDispatch to true, and
        /// deliveredEvent may set it back to false later.
        /// </summary>
        private CGenericConnection getConnection(ConnectionID cstaConnectionID, bool allowCreate)
        {
            m_lcsDispatch = true;
            String connectionId = null;

            if (m_CSTAConnectionIDs == null)
            {
                m_CSTAConnectionIDs = new Hashtable();
            }

            lock (m_CSTAConnectionIDs)
            {
                if (cstaConnectionID == null)
                {
                    return null;
                }

                connectionId = getConnectionId(cstaConnectionID);
                if (connectionId == null)
                {
                    if (allowCreate)
                    {
                        connectionId = cstaConnectionID.Choice.Sequence.CallID;
                        ClTrace.WriteLine("{0} getConnection new id={1}", m_Device, connectionId);
                        m_CSTAConnectionIDs.Add(connectionId, cstaConnectionID);
                    }
                }

                string enterpriseNumber = ((LocalDeviceID)cstaConnectionID.Choice.Sequence.DeviceID).Number;
                ((LocalDeviceID)cstaConnectionID.Choice.Sequence.DeviceID).Number = enterpriseNumber;

            }

            return getConnection(connectionId, allowCreate);
        }

        /// <summary>
        /// Local connection IDs are the CSTA CallID strings, so this method and
        /// getConnectionIdToString return the same value.
        /// </summary>
        private string getCSTAp3ConnectionIdToString(ConnectionID cstaConnectionID)
        {
            return cstaConnectionID.Choice.Sequence.CallID;
        }

        private string getConnectionIdToString(ConnectionID cstaConnectionID)
        {
            return cstaConnectionID.Choice.Sequence.CallID;
        }

        private string getDeviceIdentifier(DeviceID di)
        {
            return di.Number;
        }

        /// <summary>
        /// May return null; deliveredEvent replaces a null calling device with an empty string.
        /// </summary>
        private string getCallingDevice(DeviceID di)
        {
            return di.Number;
        }

        /// <summary>
        /// A null number becomes empty, which is what deliveredEvent's IsNullOrEmpty and comparison
        /// checks expect.
        /// </summary>
        private string getCalledDevice(DeviceID di)
        {
            if (di.Number != null)
            {
                return di.Number;
            }
            return string.Empty;
        }

        /// <summary>
        /// Only the NumberDialed choice yields a number; any other form gives an empty string. So
        /// deliveredEvent's null checks on the redirection device pass only when the dialed
        /// DeviceID's Number is itself null.
        /// </summary>
        private string getRedirectionDevice(RedirectionDeviceID di)
        {
            if (di.Choice.IsNumberDialed())
            {
                return ((DeviceID)di.Choice.NumberDialed).Number;
            }
            return string.Empty;
        }

        /// <summary>
        /// Turns a CSTA event cause into the generic state reason that the cleared and delivered
        /// handlers store on the connection. Any code not listed here maps to Information.
        /// </summary>
        private RaldaNo.EStateReason CSTAp3XMLEd3_getStateReason(int cstaEventCause)
        {
            // Seul les cas normaux et de transfert ont été intégrés
            switch (cstaEventCause)
            {
                case 19: // noAnswer
                case 20: // busy
                case 21: // invalidNumber
                case 22: // routeBusy
                case 95: // adminIntervention
                    return EStateReason.Forward;

                // Each remaining code maps on its own; 14 and 25 share normalCleared, and 77, 78,
                // 103 and 109 share forced.
                case 37:
                    return EStateReason.NotAcceptedCall;
                case 14:
                    return EStateReason.normalCleared;
                case 25:
                    return EStateReason.normalCleared;
                case 78:
                    return EStateReason.forced;
                case 77:
                    return EStateReason.forced;
                case 103:
                    return EStateReason.forced;
                case 109:
                    return EStateReason.forced;
                case 30:
                    return EStateReason.Invalid;
                case 70:
                    return EStateReason.Pushed;
                case 86:
                    return EStateReason.Pickup;
                default:
                    return EStateReason.Information;
            }
        }

        /// <summary>
        /// Works like the allowCreate overload with creation always on, but for a known call it
        /// also stores the newly received ConnectionID object, so getCSTAConnectionID returns the
        /// latest one. Only the delivered path uses it.
        /// </summary>
        private CGenericConnection getConnection(ConnectionID cstaConnectionID)
        {
            m_lcsDispatch = true;
            String connectionId = null;

            if (m_CSTAConnectionIDs == null)
            {
                m_CSTAConnectionIDs = new Hashtable();
            }
            
            lock (m_CSTAConnectionIDs)
            {
                if (cstaConnectionID == null)
                {
                    return null;
                }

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
                
                string enterpriseNumber = ((LocalDeviceID)cstaConnectionID.Choice.Sequence.DeviceID).Number;
                ((LocalDeviceID)cstaConnectionID.Choice.Sequence.DeviceID).Number = enterpriseNumber;
            }

            return getConnection(connectionId);
        }

        #region connectionClearedEvent

        /// <summary>
        /// Looks up the dropped connection without creating it, so a clear for a call this device
        /// never tracked is ignored. A known connection is passed on with the releasing device's
        /// number and the mapped cause.
        /// </summary>
        public void onCSTAp3connectionClearedEvent(ConnectionClearedEvent e)
        {
            string connectionId = getCSTAp3ConnectionIdToString(e.DroppedConnection);

            ClTrace.WriteLine("{0} onCSTAp3connectionClearedEvent connectionId={1}", m_Device, connectionId);

            // Ajout de la valeur false pour éviter au CCO d'être recrée s'il n'existe pas
            CGenericConnection connection = getConnection(e.DroppedConnection, false /* Allow Create */);

            if (connection != null)
            {
                connectionClearedEvent(connection, getDeviceIdentifier(((SubjectDeviceID)e.ReleasingDevice).Choice.DeviceIdentifier), CSTAp3XMLEd3_getStateReason(e.Cause));
            }
        }

        /// <summary>
        /// Handles the end of a connection under the lock on p_genericConnections, the same lock
        /// deliveredEvent takes, so events for this device are applied one at a time. A release by
        /// this device clears the connection, or every connection of a Join, and removes it. A
        /// release by another party either trims a conference or marks the connection Disconnected.
        /// A Terminal CCo is removed from the table, and an empty CCo table clears OnDeviceEvent.
        /// </summary>
        private void connectionClearedEvent(CGenericConnection connection, string releasingDevice, RaldaNo.EStateReason reason)
        {
            lock (p_genericConnections)
            {
                // Ajout de la valeur false pour éviter au CCO d'être recrée s'il n'existe pas
                CGenericCCo cco = getCco(connection, false /* Allow Create */);
                // Uses getCco without creation, so a connection that no CCo lists does not produce
                // a new, empty CCo.
                if (cco == null)
                {
                    return;
                }

                ClTrace.WriteLine("{0} connectionClearedEvent releasingDevice={1}", m_Device, releasingDevice);

                /* 13-09-2013 correction bug: si la valeur de releasingDevice est null ou vide et le serveur 
                 *                         est un serveur Aleria
                 */

                if (m_pbxType == EPbxType.Aleria && String.IsNullOrEmpty(releasingDevice))
                {
                    // An empty releasing device on an Aleria PBX is treated as a release by this
                    // device.
                    releasingDevice = m_Device;
                }
                /* mise à jfour jusqu'ici*/

                if (releasingDevice == m_Device)
                {
                    // Every connection of the Join is marked Cleared with reason forced and
                    // reported in its own supervision event. The CCo is then published as
                    // Terminal, emptied and dropped. The connections are removed only after the
                    // publish, so listeners see the Terminal CCo with its connections still in it.
                    if (cco.m_ccoType == ECCoType.Join)
                    {
                        CGenericConnection connectionToRemove;
                        /* return state to READY */
                        foreach (CGenericConnection joinConnection in cco.m_Connections)
                        {
                            joinConnection.m_currentState = EConnectionState.Cleared;
                            joinConnection.m_currentReason = RaldaNo.EStateReason.forced;
                            connectionToRemove = joinConnection;
                            // updateCCo assigns a new array to cco.m_Connections, but a C# foreach
                            // over an array reads that array once at the start, so the loop still
                            // visits every original connection.
                            updateCCo(ref connectionToRemove, ref cco);
                            sendGenericSupervisionEvent(connectionToRemove, cco.m_ccoState);
                        }
                        // Set after the loop because updateCCo on the last connection may have
                        // chosen another state.
                        cco.m_ccoState = ECCoState.Terminal;
                        sendGenericEvent(genericCCos);
                        // Walks the array as the first loop left it; each removeCCoConnection
                        // replaces the array, but the loop keeps the one it read at the start.
                        foreach (CGenericConnection joinConnection in cco.m_Connections)
                        {
                            connectionToRemove = joinConnection;
                            removeCCoConnection(ref cco, ref connectionToRemove);
                        }
                        p_genericCCos.Remove(cco.m_ccoId);
                        clearActiveInfo(cco);
                    }
                    else
                    {
                        // For a lone connection, updateCCo now yields Terminal; in a pair, the CCo
                        // becomes Terminal only if the partner is already Cleared and otherwise
                        // stays Conversation.
                        connection.m_cstaId = connection.m_connectionId;
                        connection.m_currentState = EConnectionState.Cleared;
                        connection.m_currentSubState = EConnectionState.Cleared;
                        updateCCo(ref connection, ref cco);
                        connection.m_currentReason = reason;

                        sendGenericEvent(genericCCos);

                        // Ringing SoundEvent
                        if (m_DeviceType == EServiceDeviceType.Phone)
                        {
                            CGenericSoundEvent soundEvent = new CGenericSoundEvent(m_currentRingTone);
                            sendGenericEvent(soundEvent);
                        }

                        // The last state is recorded before the queue and supervision events are
                        // sent.
                        connection.m_lastState = connection.m_currentState;

                        if (queueGuid != null)
                        {
                            sendGenericQueueEvent(connection);
                        }

                        sendGenericSupervisionEvent(connection, cco.m_ccoState);
                        updateConverssationCallLog(connection);

                        if (connection.m_currentState == EConnectionState.Cleared)
                        {
                            // After the removal, a surviving partner has been rebuilt as a single
                            // connection, which can make the CCo Local, so that CCo is published
                            // once more.
                            removeCCoConnection(ref cco, ref connection);
                            if (cco.m_ccoType == ECCoType.Local)
                            {
                                sendGenericEvent(genericCCos);
                            }

                            if (this != null)
                                WebClientSendConnectionEvent(connection);

                            // Only a Terminal CCo leaves the table; a CCo whose partner is still
                            // live stays in it.
                            if (cco.m_ccoState == ECCoState.Terminal)
                            {
                                p_genericCCos.Remove(cco.m_ccoId);
                                clearActiveInfo(cco);
                            }
                        }
                    }
                }
                else
                {
                    // A remote release with reason Pickup leaves the connection and its CCo
                    // untouched.
                    if (reason == EStateReason.Pickup)
                    {
                        /* dans le cas d'un cco externe : ne pas le supprimer*/
                        return;
                    }
                    
                    if (cco.m_ccoType == ECCoType.Join)
                    {
                        // In a two-slot Join, both slots are first published as Cleared with
                        // reason RemoteUnanswered in a Terminal CCo. Then the slot whose speaker 0
                        // is the releasing device is removed, and slot 0 is revived as an
                        // Established, Local, active conversation. For example, if B leaves [A,
                        // B], the CCo becomes [A] in conversation. The early return skips the
                        // shared tail below.
                        if (cco.m_Connections.Length == 2)
                        {
                            foreach (CGenericConnection joinConnection in cco.m_Connections)
                            {
                                joinConnection.m_currentState = EConnectionState.Cleared;
                                joinConnection.m_currentReason = EStateReason.RemoteUnanswered;
                            }
                            cco.m_ccoState = ECCoState.Terminal;
                            cco.m_ccoType = ECCoType.Join;
                            sendGenericEvent(genericCCos);
                            removeConnectionOnCCo(cco, releasingDevice);
                            if ((cco.m_Connections.Length == 1) || (cco.m_Connections.Length == 2))
                            {
                                cco.m_Connections[0].m_currentState = EConnectionState.Established;
                                cco.m_Connections[0].m_currentReason = EStateReason.ResumedCall;
                                cco.m_Connections[0].m_eventReason = EEventReason.termCallOn;
                                cco.m_Connections[0].m_cstaId = cco.m_Connections[0].m_connectionId;

                                cco.m_ccoType = ECCoType.Local;
                                cco.m_ccoState = ECCoState.Conversation;
                                updateActiveInfo(ref cco, ref cco.m_Connections[0]);
                                sendGenericEvent(genericCCos);
                                return;
                            }
                        }
                        else
                        {
                            // In a Join that does not have two slots, the releasing party is
                            // removed from this connection's speakers. When one speaker is left,
                            // the state becomes Established, so updateCCo types the CCo Local
                            // instead of Join. For example, 3 speakers losing 1 stay a Join with 2
                            // speakers.
                            if (connection.getSpeakersLength() > 1)
                            {
                                connection.removeSpeaker(releasingDevice);
                                if (connection.getSpeakersLength() == 1)
                                {
                                    connection.m_currentState = EConnectionState.Established;
                                }
                                connection.m_cstaId = connection.m_connectionId;
                                updateCCo(ref connection, ref cco);
                                updateConversationSpeakers(connection);
                                connection.updateGenericUser();
                            }
                            sendGenericEvent(genericCCos);
                            return;
                        }
                    }
                    else
                    {
                        // This checks slot 0 of the CCo rather than the cleared connection itself,
                        // and then trims speakers the same way as the Join case.
                        if (cco.m_Connections[0].m_currentState == EConnectionState.Multisited)
                        {
                            if (connection.getSpeakersLength() > 1)
                            {
                                connection.removeSpeaker(releasingDevice);
                                if (connection.getSpeakersLength() == 1)
                                {
                                    connection.m_currentState = EConnectionState.Established;
                                }
                                connection.m_cstaId = connection.m_connectionId;
                                updateCCo(ref connection, ref cco);
                                updateConversationSpeakers(connection);
                                connection.updateGenericUser();
                            }
                            sendGenericEvent(genericCCos);
                            return;
                        }
                        else
                        {
                            // Any other remote release marks the connection Disconnected. The PBX
                            // types named below, the auto-clear flag and queue devices promote it
                            // to Cleared and rebuild the CCo.
                            connection.m_currentState = EConnectionState.Disconnected;
                            connection.m_currentSubState = EConnectionState.Disconnected;
                            if ((m_pbxType == EPbxType.AvayaCCM) || (m_pbxType == EPbxType.CCM) || m_autoClearedOnDisconnect)
                            {
                                connection.m_currentState = EConnectionState.Cleared;
                                connection.m_currentSubState = EConnectionState.Disconnected;
                                updateCCo(ref connection, ref cco); // with cleared state it is not updated in main loop
                            }
                            if (m_DeviceType == EServiceDeviceType.Queue)
                            {
                                connection.m_currentState = EConnectionState.Cleared;
                                connection.m_currentSubState = EConnectionState.Disconnected;
                                updateCCo(ref connection, ref cco); // with cleared state it is not updated in main loop
                            }

                            if (queueGuid != null)
                            {
                                sendGenericQueueEvent(connection);
                            }

                            sendGenericSupervisionEvent(connection, cco.m_ccoState);

                            // The call log is updated only when the connection ended up Cleared
                            // rather than Disconnected.
                            if (connection.m_currentState == EConnectionState.Cleared)
                            {
                                updateConverssationCallLog(connection);
                            }
                        }
                    }

                    // The reason is stored before setCurrentState so that the state derived from
                    // it sees the new reason.
                    connection.m_currentReason = reason;
                    connection.setCurrentState();

                    sendGenericEvent(genericCCos);
                    connection.m_lastState = connection.m_currentState;

                    // Only a Terminal CCo is dropped here; a CCo holding a Disconnected connection
                    // stays.
                    if (cco.m_ccoState == ECCoState.Terminal)
                    {
                        p_genericCCos.Remove(cco.m_ccoId);
                        clearActiveInfo(cco);
                    }
                }

                // Once no connection is left, a connection event is sent with a null connection.
                if (p_genericConnections.Count == 0)
                {
                    WebClientSendConnectionEvent(null);
                }

                // Dans ce cas d'un Queue Server p_genericCCos n'est jamais vidé donc il faut le vider dans ce cas suivant le rapport d'incident SD-6589
                if (m_pbxType == EPbxType.AvayaCvp)
                {
                    // Terminal CCo IDs are gathered during the enumeration and removed afterwards,
                    // because changing a Hashtable while enumerating it throws. At most 10 are
                    // removed per event; with 13 Terminal CCos, 10 go now and 3 on a later clear.
                    // Any exception here is swallowed.
                    try
                    {
                        // Remove des cco en mode terminal (maximum 10 en une seule passe)
                        // évitera de bloquer trop longtemps le traitement
                        int p = 0, i;
                        string[] ccoIdsTermines = new string[10];

                        // Lever les ccos finis
                        foreach (CGenericCCo ccoFinis in p_genericCCos.Values)
                        {
                            if (ccoFinis.m_ccoState == ECCoState.Terminal && p < 10)
                            {
                                ccoIdsTermines[p++] = ccoFinis.m_ccoId;
                            }
                        }

                        // Effacer les ccos finis
                        for (i = 0; i < p; i++)
                        {
                            ClTrace.WriteLine("{0} CVP cco Device maintenance={1}",m_Device, ccoIdsTermines[i]);
                            p_genericCCos.Remove(ccoIdsTermines[i]);
                        }

                    }
                    catch (Exception)
                    {

                    }
                }

                // With no CCo left, the OnDeviceEvent handler is dropped, so the event-report
                // dispatcher no longer calls it.
                if (p_genericCCos.Count == 0)
                {
                    this.OnDeviceEvent = null;
                }
            }

        }
        #endregion connectionClearedEvent

        #region DeliveredEvent
        /// <summary>
        /// Resolves the connection with creation allowed and refreshes its stored ConnectionID. It
        /// then sets m_cstaId to the CallID and, while holding the connection's lock, passes the
        /// alerting, calling, called and last-redirection numbers and the mapped cause to
        /// deliveredEvent. The casts expect each device field to carry the identifier shown.
        /// </summary>
        public void onCSTAp3deliveredEvent(DeliveredEvent e)
        {

            // Determination des cause
            // En attente de compléter la validation correcte des states.

            string connectionId = getCSTAp3ConnectionIdToString(e.Connection);

            ClTrace.WriteLine("{0} onCSTAp3deliveredEvent connectionId={1}", m_Device, connectionId);

            CGenericConnection connection = getConnection(e.Connection);

            connection.m_cstaId = getConnectionIdToString(e.Connection);

            lock (connection)
            {
                deliveredEvent(connection, getDeviceIdentifier(((SubjectDeviceID)e.AlertingDevice).Choice.DeviceIdentifier),
                   getCallingDevice(((CallingDeviceID)e.CallingDevice).Choice.DeviceIdentifier),
                   getCalledDevice(((CalledDeviceID)e.CalledDevice).Choice.DeviceIdentifier),
                   getRedirectionDevice(e.LastRedirectionDevice), CSTAp3XMLEd3_getStateReason(e.Cause));
            }
        }

        /// <summary>
        /// Marks the connection Delivered, sets its direction and speakers, rebuilds its CCo and
        /// publishes it. When this device is the alerting device, the direction is Outgoing and
        /// speaker 0 is the calling device. Otherwise the direction is Incomming and speaker 0 is
        /// the alerting device. Afterwards the connection becomes the active one and its state is
        /// stored as the last state.
        /// </summary>
        private void deliveredEvent(CGenericConnection connection, string alertingDevice, string callingDevice,
           string calledDevice, string lastRedirectionDevice, EStateReason reason)
        {
            lock (p_genericConnections)
            {
                /* firt step we update all connection object with new information */
                if (callingDevice == null)
                {
                    callingDevice = string.Empty;
                }

                // Creates a CCo keyed by the connection ID when no CCo lists this connection yet.
                CGenericCCo cco = getCco(connection);

                // The check runs before the state is overwritten, so only a repeated Delivered on
                // an Lcs PBX clears m_lcsDispatch.
                if (m_pbxType == EPbxType.Lcs && connection.m_currentState == EConnectionState.Delivered)
                {
                    m_lcsDispatch = false;
                }

                // The state is set before updateConnectionInfo runs, so the connection stays in
                // m_Delivered and leaves m_Held.
                connection.m_currentState = EConnectionState.Delivered;
                connection.m_currentSubState = EConnectionState.Delivered;

                if (queueGuid != null)
                {
                    connection.m_queueGuid = queueGuid;
                }

                ClTrace.WriteLine("{0} deliveredEvent alertingDevice={1}", m_Device, alertingDevice);

                if (m_Device == alertingDevice)
                {
                    connection.m_connectionDirection = EConnectionDirection.Outgoing;

                    updateConnectionInfo(ref connection, callingDevice, null);
                    connection.setAltertingSpeakerCallLog(m_domainGuid, connection.m_connectionDirection, alertingDevice);
                    connection.setCallingSpeakerCallLog(m_domainGuid, connection.m_connectionDirection, callingDevice);
                    connection.setCalledSpeakerCallLog(m_domainGuid, connection.m_connectionDirection, calledDevice);
                    connection.setLastRedirectedSpeakerCallLog(m_domainGuid, connection.m_connectionDirection, lastRedirectionDevice);

                    // On an Outgoing connection, a non-empty redirection device is recorded as the
                    // last redirected speaker; the Incomming branch records it as the forwarded
                    // speaker instead.
                    if ((lastRedirectionDevice != null) && (lastRedirectionDevice != String.Empty))
                    {
                        connection.setLastRedirectedSpeaker(m_domainGuid, connection.m_connectionDirection, lastRedirectionDevice);
                    }

                    //ASTARI_CCM
                    //when convergence mode (avaya cmm) is enabled we have a redirect tag set in extension configuration
                    //when there is no redirect device on avaya, this in not cool with queue and other special usage
                    //in practice some need to be forwarded_to eventhougt a redirect was not settled
                    //two possibilites :
                    // remove the 'redirect' tag in extension configuration. force a redirect when extension created at run time
                    // in deliveredEvent test if this is a forwarded_to configuration
                    if (lastRedirectionDevice == null && alertingDevice != calledDevice)
                    {
                        connection.setForwardedSpeaker(m_domainGuid, connection.m_connectionDirection, calledDevice);
                    }

                    // The CCo is rebuilt after the speakers are set, because updateCCo's Join test
                    // counts speakers.
                    updateCCo(ref connection, ref cco);
                }
                else
                {
                    connection.m_connectionDirection = EConnectionDirection.Incomming;

                    updateConnectionInfo(ref connection, alertingDevice, null);
                    connection.setAltertingSpeakerCallLog(m_domainGuid, connection.m_connectionDirection, alertingDevice);
                    connection.setCallingSpeakerCallLog(m_domainGuid, connection.m_connectionDirection, callingDevice);
                    connection.setCalledSpeakerCallLog(m_domainGuid, connection.m_connectionDirection, calledDevice);
                    connection.setLastRedirectedSpeakerCallLog(m_domainGuid, connection.m_connectionDirection, lastRedirectionDevice);

                    if ((lastRedirectionDevice != null) && (lastRedirectionDevice != String.Empty))
                    {
                        connection.setForwardedSpeaker(m_domainGuid, connection.m_connectionDirection, lastRedirectionDevice);
                    }

                    //ASTARI_CCM
                    //when convergence mode (avaya cmm) is enabled we have a redirect tag set in extension configuration
                    //when there is no redirect device on avaya, this in not cool with queue and other special usage
                    //in practice some need to be forwarded_to eventhougt a redirect was not settled
                    //two possibilites :
                    // remove the 'redirect' tag in extension configuration. force a redirect when extension created at run time
                    // in deliveredEvent test if this is a forwarded_to configuration
                    if (lastRedirectionDevice == null && alertingDevice != calledDevice)
                    {
                        connection.setForwardedSpeaker(m_domainGuid, connection.m_connectionDirection, calledDevice);
                    }

                    updateCCo(ref connection, ref cco);
                }

                // For example, with alerting 2001 and called 2000, the connection gets 2000 as its
                // called speaker; when the two are equal, nothing is set.
                if (!String.IsNullOrEmpty(calledDevice) && (calledDevice != alertingDevice))
                {
                    connection.setCalledSpeaker(m_domainGuid, connection.m_connectionDirection, calledDevice);
                }

                // A connection that was Alerting before is not added to m_Delivered again.
                if (connection.m_lastState != EConnectionState.Alerting)
                {
                    m_Delivered.Add(connection);
                }

                connection.m_currentReason = reason;
                // A non-empty redirection overrides the cause with
                // Forward.
                if (!String.IsNullOrEmpty(lastRedirectionDevice))
                {
                    connection.m_currentReason = RaldaNo.EStateReason.Forward;
                }

                // The state is applied after the reason is final, including the Forward override
                // above.
                connection.setCurrentState();
                updateConversationSpeakers(connection);
                connection.updateGenericUser();

                getGenericActiveCco();
                sendGenericEvent(genericCCos);

                // Ringing SoundEvent
                if (m_DeviceType == EServiceDeviceType.Phone)
                {
                    CGenericSoundEvent soundEvent = new CGenericSoundEvent(m_currentRingTone);
                    sendGenericEvent(soundEvent);
                }

                if (queueGuid != null)
                {
                    sendGenericQueueEvent(connection);
                }

                // The supervision event carries the CCo state that updateCCo worked out above.
                sendGenericSupervisionEvent(connection, cco.m_ccoState);

                // Makes this delivered call's CCo the device's active CCo.
                updateActiveInfo(ref cco, ref connection);

                if (this != null)
                {
                    WebClientSendConnectionEvent(connection);
                }

                // Stored at the end so that the next event, for example the m_lastState !=
                // Alerting check, compares against this Delivered state.
                connection.m_lastState = connection.m_currentState;
                CLogger.Info(String.Format("{0} autoAnswerFrom {1} {2}", m_Device, m_autoAnswerFrom, cco.m_ccoState));
            }
        }
        #endregion DeliveredEvent




        /// <summary>
        /// Entry point for an event report. An out-of-service event always sends a TransportFailed
        /// error to the web client. Cause 99 also records it as the last error, and cause 77 stops
        /// monitoring. A back-in-service event with an empty cross-reference ID restarts monitoring
        /// on XMCP. A cleared or a delivered event, whichever is present, goes to its handler, and
        /// then OnDeviceEvent fires if it is still set. Any exception is traced and swallowed, so
        /// one bad report does not stop later ones.
        /// </summary>
        public void onCSTAp3Ed3XmlEventReportArgument(CSTAp3XMLEd3.PDUS.EventPDU a)
        {
            ClTrace.WriteLine("{0} ASTARIEventReportArgument begin MonitorCrossRefID={1}", m_Device, m_CrossId);
            // The counts fall back to 0 while either table has not been created yet.
            ClTrace.WriteLine("{0} stats CSTAConnectionIDs={1} generic ccos={2}",m_Device, m_CSTAConnectionIDs!=null?m_CSTAConnectionIDs.Count:0,p_genericCCos!=null?p_genericCCos.Count:0);

            try
            {
                if (a.IsOutOfServiceEvent())
                {
                    WebClientSendServerErrorEvent(RaldaNo.EServerError.TransportFailed);
                    if (((OutOfServiceEvent)a.OutOfServiceEvent).Cause == 99) // invalidCrossRefIdentifier
                    {
                        m_LastError = RaldaNo.EServerError.TransportFailed;
                    }
                    else if (((OutOfServiceEvent)a.OutOfServiceEvent).Cause == 77) // adminIntervention
                    {
                        StopMonitor();
                    }
                }

                if (a.IsBackInServiceEvent())
                {
                    // restart monitoring to be able to receive events
                    if (((BackInServiceEvent)a.BackInServiceEvent).MonitorCrossRefID == String.Empty)
                    {
                        if (m_pbxType == EPbxType.XMCP)
                        {
                            StartMonitor(true);
                        }
                    }
                }

                if (a.IsConnectionClearedEvent())
                {
                    onCSTAp3connectionClearedEvent(a.ConnectionClearedEvent);
                }
                else if (a.IsDeliveredEvent())
                {
                    onCSTAp3deliveredEvent(a.DeliveredEvent);
                }

                // Checked after the handlers run, because connectionClearedEvent sets
                // OnDeviceEvent to null when the last CCo goes; in that case this report does not
                // fire it.
                if (OnDeviceEvent != null)
                {
                    OnDeviceEvent(null);
                }
            }
            catch (Exception e)
            {
                ClTrace.WriteLine("{0} Exception onCSTAp3Ed3XmlEventReportArgument{1}",m_Device,e.Message);
                ClTrace.WriteLine(e.StackTrace);
            }
        }

        public RaldaNo.EError DivertCall(ref CGenericConnection connection, string szTo)
        {
            RaldaNo.EError eError = RaldaNo.EError.Success;

            // A null connection is rejected with ConnectionNotFound before the provider is
            // touched.
            if (connection == null)
            {
                ClTrace.WriteLine("{0} connexion doesn't exist", m_Device);
                return RaldaNo.EError.ConnectionNotFound;
            }

            try
            {
                lock (m_provider)
                {

                }

            }
            catch (Exception e)
            {
                CLogger.Error(e, true);
                eError = RaldaNo.EError.Unknown;
            }

            return eError;
        }

        /// <summary>
        /// Finds the connection for szCall and records szTo as its forwarded user, flagged for
        /// update, before the provider is asked to divert. So the forwarded user is set even if the
        /// divert fails. The provider call runs under the provider lock, and its result replaces
        /// the initial CallNumberIsNotValid; an exception gives Unknown.
        /// </summary>
        public override RaldaNo.EError DivertCallFromQueue(string szCall, string szTo)
        {
            RaldaNo.EError eError = RaldaNo.EError.CallNumberIsNotValid;
            ClTrace.WriteLine("{0} DivertCallFromQueue szTo={1}", m_Device, szTo);

            CGenericConnection connection = getGenericConnection(szCall);
            /* we initiate the generic update of destination that may have been updated*/
            connection.genericForwardedUser = new CGenericUser(m_domainGuid, connection.m_connectionDirection, szTo);
            connection.genericForwardedUser.m_needUpdate = true;

            try
            {
                lock (m_provider)
                {
                    eError = ((CProvider)m_provider).ASTARIQueueDivertCall( connection.m_connectionId, m_Device, szTo);
                }

            }
            catch (Exception e)
            {
                CLogger.Error(e, true);
                eError = RaldaNo.EError.Unknown;
            }

            return eError;
        }

        /// <summary>
        /// For immediate, no-answer and busy forwards, each in its all, internal and external
        /// variant, clears the forward when fwdToDelete has that field and then sets it when
        /// fwdToSet has it. Deletes use the odd type codes with an empty number, and creates use
        /// the even codes with the new number. The lock is re-entrant, so the nested locks in
        /// SetForward and QueryDevice do not block. Any exception is logged, and the current
        /// m_forwardInfo is still returned.
        /// </summary>
        public override DorsaLix.CForwardInfo SetAllForwards(DorsaLix.CForwardInfo fwdToDelete, DorsaLix.CForwardInfo fwdToSet)
        {
            long Id = 0;
            short refreshFeature = -1;

            CLogger.Info("{0} CDevice::SetAllForwards", m_Device);

            lock (this)
            {
                try
                {
                    // Delete IMM
                    if (fwdToDelete != null && !String.IsNullOrEmpty(fwdToDelete.Imm))
                    {
                        SetForward(2, 1, String.Empty, ref Id);
                    }

                    // Create IMM
                    if (fwdToSet != null && !String.IsNullOrEmpty(fwdToSet.Imm))
                    {
                        SetForward(2, 0, fwdToSet.Imm, ref Id);
                    }

                    // Delete IMM INT
                    if (fwdToDelete != null && !String.IsNullOrEmpty(fwdToDelete.ImmInt))
                    {
                        SetForward(2, 15, String.Empty, ref Id);
                    }
                    // Create IMM INT
                    if (fwdToSet != null && !String.IsNullOrEmpty(fwdToSet.ImmInt))
                    {
                        SetForward(2, 14, fwdToSet.ImmInt, ref Id);
                    }

                    // Delete IMM EXT
                    if (fwdToDelete != null && !String.IsNullOrEmpty(fwdToDelete.ImmExt))
                    {
                        SetForward(2, 17, String.Empty, ref Id);
                    }
                    // Create IMM EXT
                    if (fwdToSet != null && !String.IsNullOrEmpty(fwdToSet.ImmExt))
                    {
                        SetForward(2, 16, fwdToSet.ImmExt, ref Id);
                    }

                    // refreshFeature is set only while it is still -1, so the first group with a
                    // deletion decides it. For example, deleting NoAnsInt and Busy gives 4, not 2;
                    // with no deletions it stays -1.
                    if (refreshFeature == -1)
                    {
                        if (fwdToDelete != null && (!String.IsNullOrEmpty(fwdToDelete.Imm) || !String.IsNullOrEmpty(fwdToDelete.ImmInt) || !String.IsNullOrEmpty(fwdToDelete.ImmExt)))
                        {
                            refreshFeature = 0;
                        }
                    }

                    // Delete ON TIME OUT
                    if (fwdToDelete != null && !String.IsNullOrEmpty(fwdToDelete.NoAns))
                    {
                        SetForward(2, 5, String.Empty, ref Id);
                    }
                    // Create ON TIME OUT
                    if (fwdToSet != null && !String.IsNullOrEmpty(fwdToSet.NoAns))
                    {
                        SetForward(2, 4, fwdToSet.NoAns, ref Id);
                    }

                    // Delete ON TIME OUT INT
                    if (fwdToDelete != null && !String.IsNullOrEmpty(fwdToDelete.NoAnsInt))
                    {
                        SetForward(2, 11, String.Empty, ref Id);
                    }
                    // Create ON TIME OUT INT
                    if (fwdToSet != null && !String.IsNullOrEmpty(fwdToSet.NoAnsInt))
                    {
                        SetForward(2, 10, fwdToSet.NoAnsInt, ref Id);
                    }

                    // Delete ON TIME OUT EXT
                    if (fwdToDelete != null && !String.IsNullOrEmpty(fwdToDelete.NoAnsExt))
                    {
                        SetForward(2, 13, String.Empty, ref Id);
                    }
                    // Create ON TIME OUT EXT
                    if (fwdToSet != null && !String.IsNullOrEmpty(fwdToSet.NoAnsExt))
                    {
                        SetForward(2, 12, fwdToSet.NoAnsExt, ref Id);
                    }

                    // refreshForwardState
                    if (refreshFeature == -1)
                    {
                        if (fwdToDelete != null && (!String.IsNullOrEmpty(fwdToDelete.NoAns) || !String.IsNullOrEmpty(fwdToDelete.NoAnsInt) || !String.IsNullOrEmpty(fwdToDelete.NoAnsExt)))
                        {
                            refreshFeature = 4;
                        }
                    }

                    // Delete ON BUSY
                    if (fwdToDelete != null && !String.IsNullOrEmpty(fwdToDelete.Busy))
                    {
                        SetForward(2, 3, String.Empty, ref Id);
                    }
                    // Create ON BUSY
                    if (fwdToSet != null && !String.IsNullOrEmpty(fwdToSet.Busy))
                    {
                        SetForward(2, 2, fwdToSet.Busy, ref Id);
                    }

                    // Delete ON BUSY INT
                    if (fwdToDelete != null && !String.IsNullOrEmpty(fwdToDelete.BusyInt))
                    {
                        SetForward(2, 7, String.Empty, ref Id);
                    }
                    // Create ON BUSY INT
                    if (fwdToSet != null && !String.IsNullOrEmpty(fwdToSet.BusyInt))
                    {
                        SetForward(2, 6, fwdToSet.BusyInt, ref Id);
                    }

                    // Delete ON BUSY EXT
                    if (fwdToDelete != null && !String.IsNullOrEmpty(fwdToDelete.BusyExt))
                    {
                        SetForward(2, 9, String.Empty, ref Id);
                    }
                    // Create ON BUSY EXT
                    if (fwdToSet != null && !String.IsNullOrEmpty(fwdToSet.BusyExt))
                    {
                        SetForward(2, 8, fwdToSet.BusyExt, ref Id);
                    }

                    // Refresh forward state
                    if (refreshFeature == -1)
                    {
                        if (fwdToDelete != null && (!String.IsNullOrEmpty(fwdToDelete.Busy) || !String.IsNullOrEmpty(fwdToDelete.BusyInt) || !String.IsNullOrEmpty(fwdToDelete.BusyExt)))
                        {
                            refreshFeature = 2;
                        }
                    }


                    // Update forward state
                    QueryDevice(refreshFeature, ref Id);


                }
                catch (Exception e)
                {
                    CLogger.Error(e, true);
                }
            }

            // Returns the forward record as changed by the SetForward calls above.
            return m_forwardInfo;
        }

        /// <summary>
        /// Turns a forward type code into a CSTA forwarding type and stores szForwardNum in the
        /// matching m_forwardInfo field. The even and odd codes of each pair update the same field.
        /// For example, type 11 with an empty number selects NO_ANSWER and empties NoAnsInt. A code
        /// that is not listed keeps UNCONDITIONAL and updates no field. intFeature is only logged.
        /// An exception gives Unknown.
        /// </summary>
        public override RaldaNo.EError SetForward(short intFeature, short intForwardType, string szForwardNum, ref long Id)
        {
            RaldaNo.EError eError = RaldaNo.EError.Success;

            lock (this)
            {
                try
                {
                    // Created on first use so that the field assignments below have an object to
                    // write to.
                    if (m_forwardInfo == null)
                    {
                        m_forwardInfo = new DorsaLix.CForwardInfo();
                    }

                    String strForwardType = CSTAConstant.CSTAForwardingType.UNCONDITIONAL;

                    switch (intForwardType)
                    {
                        case 0:
                        case 1:
                            strForwardType = CSTAConstant.CSTAForwardingType.UNCONDITIONAL;
                            // Deletes pass an empty number, so the stored value for that forward
                            // becomes empty; the internal and external variants have their own fields.
                            m_forwardInfo.Imm = szForwardNum;
                            break;
                        case 14:
                        case 15:
                            strForwardType = CSTAConstant.CSTAForwardingType.UNCONDITIONAL;
                            m_forwardInfo.ImmInt = szForwardNum;
                            break;
                        case 16:
                        case 17:
                            strForwardType = CSTAConstant.CSTAForwardingType.UNCONDITIONAL;
                            m_forwardInfo.ImmExt = szForwardNum;
                            break;
                        case 2:
                        case 3:
                            strForwardType = CSTAConstant.CSTAForwardingType.BUSY;
                            m_forwardInfo.Busy = szForwardNum;
                            break;
                        case 6:
                        case 7:
                            strForwardType = CSTAConstant.CSTAForwardingType.BUSY;
                            m_forwardInfo.BusyInt = szForwardNum;
                            break;
                        case 8:
                        case 9:
                            strForwardType = CSTAConstant.CSTAForwardingType.BUSY;
                            m_forwardInfo.BusyExt = szForwardNum;
                            break;
                        case 4:
                        case 5:
                            strForwardType = CSTAConstant.CSTAForwardingType.NO_ANSWER;
                            m_forwardInfo.NoAns = szForwardNum;
                            break;
                        case 10:
                        case 11:
                            strForwardType = CSTAConstant.CSTAForwardingType.NO_ANSWER;
                            m_forwardInfo.NoAnsInt = szForwardNum;
                            break;
                        case 12:
                        case 13:
                            strForwardType = CSTAConstant.CSTAForwardingType.NO_ANSWER;
                            m_forwardInfo.NoAnsExt = szForwardNum;
                            break;
                    }

                    CLogger.Info("{0} CDevice.SetForward intFeature={1} strForwardType={2} szForwardNum={3}", m_Device, intFeature, strForwardType, szForwardNum);


                    Id = ASTSetForward(strForwardType, szForwardNum);

                }
                catch (Exception e)
                {
                    CLogger.Error(e, true);
                    eError = RaldaNo.EError.Unknown;
                }
            }

            return eError;
        }
        private long ASTSetForward(string intForwardType, string szForwardNum)
        {
            long queryId = 0;

            return queryId;
        }

        /// <summary>
        /// intFeature is only logged; Id receives m_currentInvId under the same lock that
        /// SetForward uses.
        /// </summary>
        public override RaldaNo.EError QueryDevice(short intFeature, ref long Id)
        {
            RaldaNo.EError eError = RaldaNo.EError.Success;

            CLogger.Info("{0} CDevice.QueryDevice intFeature={1}", m_Device, intFeature);

            lock (this)
            {
                try
                {
                    Id = m_currentInvId;
                }
                catch (Exception e)
                {
                    CLogger.Error(e, true);
                    eError = RaldaNo.EError.Unknown;
                }
            }

            return eError;
        }
        #endregion

    }
}
