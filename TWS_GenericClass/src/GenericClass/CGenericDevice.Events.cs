/*
 * Sends a device's events along two paths. The first path builds XML envelopes and sends them over
 * UDP to the web clients stored in m_WebClients. The second wraps event objects in CGenericEvent
 * and passes them to the application's event provider. Each UDP sender makes its own UdpClient,
 * walks the client table, encodes the XML as ASCII and logs before each send; a per-client try
 * lets the loop carry on after a failed send. Supervision events work out a connection state from
 * the device's CCos, then go to every intercom group and can queue a presence update. The speaker
 * methods fill a connection's speaker list, send masking events and save the call log, and the
 * trailing virtual members are no-op or error defaults for device subclasses.
 */
using System;
using System.Collections;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Threading;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Logger;

namespace Telvirex.TWS.GenericClass
{
    public partial class CGenericDevice : IGenericDevice
    {
        //Update web clients
        public void WebClientSendUdpMessage(string szSender, string szMessage, string App)
        {
        // One unbound UdpClient is created per call and reused for every client in the loop. The
        // destination is given on each Send, so the socket never needs to be connected.
        UdpClient WebClientsUdpClient = new UdpClient();
            try
            {
                // If m_WebClients is null, the exception from the foreach lands in the outer catch
                // below and nothing is sent. Each entry's Value must be a CGenericWebClient, or
                // the cast throws and ends the loop.
                foreach (DictionaryEntry entry in m_WebClients)
                {
                CGenericWebClient client = (CGenericWebClient)entry.Value;
                    // Only clients whose m_IP address does not equal 0L get the event. The send
                    // itself goes to m_EP, while m_IP and m_Port are used only for the log line.
                    if (!client.m_IP.Address.Equals(0L))
                    {
                    // App is the receiving client's m_App, while AppRcv is the App argument from
                    // the caller. Only Sender and Message go through SecurityElement.Escape, so a
                    // sender "A&B" becomes Sender="A&amp;B". m_Device and both App values are
                    // inserted as they are.
                    String xml = @"<Envelope xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"">";
                        xml += @"<Header ";
                        xml += @"App=""" + client.m_App + @""" ";
                        xml += @"AppRcv=""" + App + @""" ";
                        xml += @"Mode=""Event"" ";
                        xml += @"Device=""" + m_Device + @""" >";
                        xml += @"<Body EventType=""ReceiveMessage"" EventName=""Device_" + m_Device + @""" Standard=""TAPI"" Version=""1.0"" ";
                        xml += @"Sender=""" + SecurityElement.Escape(szSender) + @""" ";
                        xml += @"Message=""" + SecurityElement.Escape(szMessage) + @""" ";
                        xml += @"></Body></Header></Envelope>";
                    // ASCII encoding turns every character outside 0–127 into '?', so accented
                    // names in Sender or Message arrive changed.
                    var bytes = Encoding.ASCII.GetBytes(xml);
                        CLogger.Info("CGenericDevice(" + m_countId + ").WebClientSendUdpMessage():", m_Device, client.m_IP, client.m_Port);
                        try
                        {
                            // A failure for one client is caught here and logged through
                            // writeException, and the loop moves on to the next client.
                            WebClientsUdpClient.Send(bytes, bytes.Length, client.m_EP);
                        }
                        catch (Exception e)
                        {
                            writeException(e, "CGenericDevice.WebClientSendUdpMessage()");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Catches failures outside the per-client send, such as a null table or a bad
                // cast. Such a failure stops the remaining clients from being reached.
                writeException(e, "CGenericDevice.WebClientSendUdpMessage()");
            }
        }

        /// <summary>
        /// The ref parameter is only read, never reassigned. App is the client's application,
        /// AppRcv is the device's m_domainName, and Login carries m_agentState as text. None of
        /// these values is escaped.
        /// </summary>
        public string getXMLAgentEvent(ref CGenericWebClient wc)
        {
            return @"<Envelope xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"">"
                       + @"<Header App=""" + wc.m_App + @""" AppRcv=""" + m_domainName + @""" Mode=""Event"" Device=""" + m_Device + @""" >"
                       + @"<Body EventType=""AgentEvent"" EventName=""Device_" + m_Device + @""" Standard=""TAPI"" Version=""1.0"" "
                       + @"Login=""" + m_agentState + @"""></Body></Header></Envelope>";
        }

        /// <summary>
        /// Unlike the message sender above, this one checks m_WebClients for null first, so a
        /// device with no client table returns quietly without logging an exception.
        /// </summary>
        public void WebClientSendAgentEvent()
        {
        UdpClient WebClientsUdpClient = new UdpClient();
            try
            {
                if (m_WebClients != null)
                {
                    foreach (DictionaryEntry entry in m_WebClients)
                    {
                    CGenericWebClient client = (CGenericWebClient)entry.Value;

                        if (!client.m_IP.Address.Equals(0L))
                        {
                        // The envelope is rebuilt for each client because the Header's App
                        // attribute differs per client.
                        String xml = getXMLAgentEvent(ref client);
                        var bytes = Encoding.ASCII.GetBytes(xml);

                            CLogger.Info("CGenericDevice(" + m_countId + ").WebClientSendAgentEvent():", m_Device, client.m_IP, client.m_Port);
                            try
                            {
                                WebClientsUdpClient.Send(bytes, bytes.Length, client.m_EP);
                            }
                            catch (Exception e)
                            {
                                writeException(e, "CGenericDevice.WebClientSendAgentEvent()");
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                this.writeException(e, "CGenericDevice.WebClientSendAgentEvent()");
            }
        }

        /// <summary>
        /// Returns null when connection is null. Otherwise it returns one envelope whose Device and
        /// EventName both come from the supervised connection's m_deviceNumber, not from this
        /// device.
        /// </summary>
        public string getXMLSupervisionEvent(ref CGenericConnectionSupervision connection, string App)
        {
            String connectionXML = null;

            if (connection != null)
            {
                connectionXML = @"<Envelope xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"">";
                connectionXML += @"<Header ";
                connectionXML += @"App=""" + App + @""" ";
                connectionXML += @"Mode=""Event"" ";
                connectionXML += @"Device=""" + connection.m_deviceNumber + @""" >";
                connectionXML += @"<Body ";
                connectionXML += @"EventType=""ConnectionEvent"" ";
                connectionXML += @"EventName=""Device_" + connection.m_deviceNumber + @""" ";
                connectionXML += @"Standard=""TAPI"" ";
                connectionXML += @"Version=""1.0"" ";

                // Only '&' is escaped in the part built so far, before the caller is added. The
                // template itself holds no '&', so only the inserted values are changed.
                connectionXML = connectionXML.Replace("&", "&amp;");
                // The first user of the supervised connection must not be null, or building the
                // event throws. The caller name is escaped on its own.
                connectionXML += @"Caller=""" + SecurityElement.Escape(connection.m_Users[0].m_UserDisplay) + @""" ";
                // State is the enum name of m_currentState, for example State="Established".
                connectionXML += @"State=""" + connection.m_currentState.ToString() + @""" >";
                connectionXML += @"</Body></Header></Envelope>";
            }

            return connectionXML;
        }

        /// <summary>
        /// Unlike the other UDP senders, this one does no zero-address check, and it logs errors
        /// through CLogger.Error instead of writeException.
        /// </summary>
        public void WebClientSendSupervisionEvent(ref CGenericConnectionSupervision connection)
        {
        UdpClient WebClientsUdpClient = new UdpClient();
            try
            {
                foreach (DictionaryEntry entry in m_WebClients)
                {
                CGenericWebClient client = (CGenericWebClient)entry.Value;
                    // A client gets the event when its m_Device differs from the supervised device
                    // number, or when it is "*". With device "201" and clients "201", "202" and
                    // "*", only "202" and "*" receive it.
                    if (connection.m_deviceNumber != client.m_Device || client.m_Device == "*")
                    {
                    // The XML is rebuilt per client so that the Header App matches that client's
                    // m_App.
                    String xml = getXMLSupervisionEvent(ref connection, client.m_App);
                    var bytes = Encoding.ASCII.GetBytes(xml);
                        CLogger.Info("CGenericDevice(" + m_countId + ").WebClientSendSupervisionEvent():", connection.m_deviceNumber, client.m_IP, client.m_Port);
                        try
                        {
                            WebClientsUdpClient.Send(bytes, bytes.Length, client.m_EP);
                        }
                        catch (Exception e)
                        {
                            CLogger.Error(e, true);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e, true);
            }
        }

        /// <summary>
        /// Nothing is sent when there is no application or provider, or while m_autoAnswerFrom is
        /// set. The event is tagged with this device's user GUID, device GUID and number.
        /// </summary>
        public void sendGenericEvent(object objectEvent)
        {
            if (m_genericApplication != null && m_autoAnswerFrom == null)
            {
                if (m_genericApplication.m_genericEventProvider != null)
                {
                    // When this device's user GUID is the queue GUID, arrays of CGenericCCo are
                    // dropped. The queue's CCo state goes out through the queue event methods
                    // instead.
                    if (!string.IsNullOrWhiteSpace(queueGuid) && m_UserGuid == queueGuid && objectEvent is CGenericCCo[])
                        return;

                CGenericEvent genericEvent = new CGenericEvent(m_UserGuid, m_DeviceGuid, m_Device, objectEvent);
                    m_genericApplication.m_genericEventProvider.sendGenericEvent(genericEvent, true);
                }
            }
        }

        /// <summary>
        /// Wraps a single CCo in a one-element array and sends it. It keeps the auto-answer check
        /// but skips the queue-GUID filter of sendGenericEvent(object).
        /// </summary>
        public void sendOneGenericEvent(CGenericCCo objectEvent)
        {
            if (m_genericApplication != null && m_autoAnswerFrom == null)
            {
                if (m_genericApplication.m_genericEventProvider != null)
                {
                CGenericCCo[] t_cco = new CGenericCCo[1];
                    t_cco[0] = objectEvent;

                CGenericEvent genericEvent = new CGenericEvent(m_UserGuid, m_DeviceGuid, m_Device, t_cco);
                    m_genericApplication.m_genericEventProvider.sendGenericEvent(genericEvent, true);
                }
            }
        }

        /// <summary>
        /// Sends the initial snapshot, ignoring m_autoAnswerFrom. The event is sent only when
        /// p_genericConnections is non-null.
        /// </summary>
        public void sendGenericEventWhenStarting(object objectEvent)
        {
            if (m_genericApplication != null)
            {
                if (m_genericApplication.m_genericEventProvider != null)
                {
                    // Marking, sending and resetting all happen under lock(this). Other code that
                    // locks the device therefore never sees connections still marked InitialEvent
                    // from this call.
                    lock (this)
                    {
                        if (p_genericConnections != null)
                        {
                            foreach (CGenericConnection conn in p_genericConnections.Values)
                            {
                                // Every connection is flagged InitialEvent before the send, so
                                // consumers of this event see the startup reason. The loop at the
                                // end puts each back to NormalEvent.
                                conn.m_eventReason = EEventReason.InitialEvent;
                            }

                        CGenericEvent genericEvent = new CGenericEvent(m_UserGuid, m_DeviceGuid, m_Device, objectEvent);
                            m_genericApplication.m_genericEventProvider.sendGenericEvent(genericEvent, true);

                            foreach (CGenericConnection conn in p_genericConnections.Values)
                            {
                                conn.m_eventReason = EEventReason.NormalEvent;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same as the plain send, except that the object GUID is supplied by the caller in place
        /// of m_DeviceGuid. It applies neither the auto-answer check nor the queue filter.
        /// </summary>
        public void sendGenericEvent(string objectGuid, object objectEvent)
        {
            if (m_genericApplication != null)
            {
                if (m_genericApplication.m_genericEventProvider != null)
                {
                CGenericEvent genericEvent = new CGenericEvent(m_UserGuid, objectGuid, m_Device, objectEvent);
                    m_genericApplication.m_genericEventProvider.sendGenericEvent(genericEvent, true);
                }
            }
        }

        /// <summary>
        /// Both the user GUID and the object GUID come from the caller; only the device number
        /// comes from this device.
        /// </summary>
        public void sendGenericEvent(string userGuid, string objectGuid, object objectEvent)
        {
            if (m_genericApplication != null)
            {
                if (m_genericApplication.m_genericEventProvider != null)
                {
                CGenericEvent genericEvent = new CGenericEvent(userGuid, objectGuid, m_Device, objectEvent);
                    m_genericApplication.m_genericEventProvider.sendGenericEvent(genericEvent, true);
                }
            }
        }

        /// <summary>
        /// Sends the full queued-CCo list from getQueuedCcos(), with queueGuid as the object GUID.
        /// </summary>
        public void sendGenericQueueEvent()
        {
            if (m_genericApplication != null)
            {
                if (m_genericApplication.m_genericEventProvider != null)
                {
                CGenericQueuedCCo[] queuedCcos = getQueuedCcos();

                CGenericEvent genericEvent = new CGenericEvent(m_UserGuid, queueGuid, m_Device, queuedCcos);
                    m_genericApplication.m_genericEventProvider.sendGenericEvent(genericEvent, true);
                }
            }
        }

        /// <summary>
        /// The userguid argument goes in the object GUID slot, while the event's user GUID stays
        /// m_UserGuid.
        /// </summary>
        public void sendGenericQueueEvent(string userguid)
        {
            if (m_genericApplication != null)
            {
                if (m_genericApplication.m_genericEventProvider != null)
                {
                CGenericQueuedCCo[] queuedCcos = getQueuedCcos();

                CGenericEvent genericEvent = new CGenericEvent(m_UserGuid, userguid, m_Device, queuedCcos);
                    m_genericApplication.m_genericEventProvider.sendGenericEvent(genericEvent, true);
                }
            }
        }

        /// <summary>
        /// Sends only when getQueuedCcos(connection) returns at least one entry and the first entry
        /// has m_QueueConnections set. A null or empty result sends nothing.
        /// </summary>
        public void sendGenericQueueCCoEvent(CGenericConnection connection)
        {
            if (m_genericApplication != null)
            {
                if (m_genericApplication.m_genericEventProvider != null)
                {
                CGenericQueuedCCo[] queuedCcos = getQueuedCcos(connection);
                    if (queuedCcos != null && queuedCcos.Length != 0)
                    {
                        if (queuedCcos[0].m_QueueConnections != null)
                        {
                        CGenericEvent genericEvent = new CGenericEvent(m_UserGuid, queueGuid, m_Device, queuedCcos);
                            m_genericApplication.m_genericEventProvider.sendGenericEvent(genericEvent, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calls the CCo queue sender only when the device has a queueGuid.
        /// </summary>
        public void sendGenericQueueEvent(CGenericConnection connection)
        {
            if (queueGuid != null)
            {
                this.sendGenericQueueCCoEvent(connection);
            }
        }

        /// <summary>
        /// Addressed to supervisorGuid. m_genericApplication is read here without the null check
        /// that the other senders make.
        /// </summary>
        public void sendGenericSupervisionEvent(object objectEvent)
        {
            if (m_genericApplication.m_genericEventProvider != null)
            {
            CGenericEvent genericEvent = new CGenericEvent(m_UserGuid, supervisorGuid, m_Device, objectEvent);
                m_genericApplication.m_genericEventProvider.sendGenericEvent(genericEvent, true);
            }
        }

        /// <summary>
        /// One supervision wrapper is built and the same object is sent to each GUID in
        /// m_intercomGroups. Nothing happens when the groups are null.
        /// </summary>
        public void sendGenericSupervisionEvent(CGenericConnection connection)
        {
            if (m_intercomGroups != null)
            {
            CGenericConnectionSupervision supervisedConnection = new CGenericConnectionSupervision(ref connection);

                for (int i = 0; i < m_intercomGroups.Length; i++)
                {
                    this.sendGenericEvent(m_intercomGroups[i], supervisedConnection);
                }
            }
        }

        /// <summary>
        /// The state reported to the intercom groups is worked out from the device's CCos and
        /// connections rather than taken from the caller. The result is also pushed as presence.
        /// </summary>
        public void sendGenericSupervisionEvent(CGenericConnection connection, ECCoState state)   //on not uses state parameter
        {
            CGenericConnectionSupervision supervisedConnection = null;
            CPresenceInfo presenceInfo = null;
            try
            {
                // Built before the intercom check, so the presence update below still runs when
                // m_intercomGroups is null.
                supervisedConnection = new CGenericConnectionSupervision(ref connection);

            if (m_intercomGroups != null)
            {

                    // With exactly one CCo, its state decides the outcome. Offering and Dialling
                    // map across directly; any other state reports Established, with the user
                    // taken from the established connection.
                    if (p_genericCCos.Count == 1)
                    {
                    IEnumerator iDictionary = p_genericCCos.Values.GetEnumerator();
                        iDictionary.MoveNext();

                    CGenericCCo cco = iDictionary.Current as CGenericCCo;
                        if (cco.m_ccoState == ECCoState.Offering)
                        {
                            supervisedConnection.m_currentState = EConnectionState.Offering;
                        }
                        else if (cco.m_ccoState == ECCoState.Dialling)
                        {
                            supervisedConnection.m_currentState = EConnectionState.Dialling;
                        }
                        else
                        {
                        CGenericConnection genericConnection = this.getGenericEstablishedConnection();
                            if (genericConnection == null)
                            {
                                // With no established connection, the supervised caller becomes an
                                // empty CGenericUser, so the later Caller and Summary reads find a
                                // user.
                                supervisedConnection.m_Users[0] = new CGenericUser();
                            }
                            else
                            {
                            // A missing first user on the established connection gives an empty
                            // raw number rather than an exception.
                            string rawUserNumber = (genericConnection.m_Users[0] == null) ? String.Empty : genericConnection.m_Users[0].m_rawUserNumber;
                                supervisedConnection.m_Users[0] = new CGenericUser(genericConnection.m_domainGuid, genericConnection.m_connectionDirection, rawUserNumber);
                            }
                            supervisedConnection.m_currentState = EConnectionState.Established;
                        }
                    }
                    else if (p_genericCCos.Count > 1)
                    {
                    // With several CCos and no established call, the state is Dialling unless an
                    // outgoing delivered connection exists, in which case it is Established.
                    CGenericConnection establishedConnection = getGenericEstablishedConnection();

                        if (establishedConnection == null)
                        {
                            if (getGenericDeliveredOutConnection() == null)
                            {
                                supervisedConnection.m_currentState = EConnectionState.Dialling;
                            }
                            else
                            {
                                supervisedConnection.m_currentState = EConnectionState.Established;
                            }

                            // If this connection is an incoming delivered one, the method returns
                            // before anything is sent to the groups or to presence.
                            if (this.getGenericDeliveredInConnection(connection.m_connectionId) != null)
                            {
                                return;
                            }
                        }
                        else
                        {
                            // The supervised state here is whatever the wrapper was built with.
                            // Unless it is Offering, the established peer replaces the caller,
                            // except for an outgoing connection still Dialling on a PBX type other
                            // than PBX_GRP.
                            if (supervisedConnection.m_currentState != EConnectionState.Offering)
                            {
                                if (m_pbxType == EPbxType.PBX_GRP || connection.m_currentState != EConnectionState.Dialling || connection.m_connectionDirection != EConnectionDirection.Outgoing)
                                {
                                string rawUserNumber = (establishedConnection.m_Users[0] == null) ? String.Empty : establishedConnection.m_Users[0].m_rawUserNumber;
                                    supervisedConnection.m_Users[0] = new CGenericUser(establishedConnection.m_domainGuid, establishedConnection.m_connectionDirection, rawUserNumber);

                                    supervisedConnection.m_currentState = EConnectionState.Established;
                                }
                            }
                            else
                            {
                                // When the wrapped connection is Offering while another call is
                                // established, the method reports instead by calling itself for
                                // the delivered incoming connection, or for the established one.
                                // It then returns without sending its own event.
                                CGenericConnection talkingConnection = this.getGenericDeliveredInConnection(String.Empty);
                                if ((talkingConnection != null) && (m_pbxType != EPbxType.PBX_GRP))   // with PBX_GRP (D-version) only not call ever the SendTalkingEvent
                                {
                                    this.sendGenericSupervisionEvent(talkingConnection, ECCoState.Talking);
                                }
                                else
                                {
                                    this.sendGenericSupervisionEvent(establishedConnection, ECCoState.Talking);
                                }
                                return;
                            }
                        }
                    }
                    else
                    {
                        // With no CCos at all, the connection is reported as Offering.
                        supervisedConnection.m_currentState = EConnectionState.Offering;
                    }

                    for (int i = 0; i < m_intercomGroups.Length; i++)
                    {
                        this.sendGenericEvent(m_intercomGroups[i], supervisedConnection);
                    }
                }
                // Presence is queued only when TelephonyPresenceEnabled is set. Summary is the
                // first user's public number, or "" when there is no user.
                if (supervisedConnection != null && TelephonyPresenceEnabled)
                {
                    presenceInfo = new CPresenceInfo
                    {
                        Type = EPresenceType.Call,
                        UserPresenceGuid = m_UserGuid,
                        StatusBusy = supervisedConnection.m_currentState.ToString(),
                        Summary = supervisedConnection.m_Users != null && supervisedConnection.m_Users[0] != null ? supervisedConnection.m_Users[0].m_publicUserNumber : "",
                        Start = DateTime.Now
                    };
                    // SetPresenceCallback runs on a thread-pool thread, so this method does not
                    // wait for the presence update.
                    ThreadPool.QueueUserWorkItem(new WaitCallback(SetPresenceCallback), presenceInfo);
                }
            }
            catch (Exception e)
            {
                // Any exception, including from the wrapper constructor or from indexing
                // m_Users[0], is logged and swallowed.
                CLogger.Error(e);
            }
        }

        /// <summary>
        /// Rebuilds the connection's speaker list, sends a masking call-progress event when needed,
        /// and saves the call log. A null connection, or one with no speaker to update, returns at
        /// once.
        /// </summary>
        public void updateConversationSpeakers(CGenericConnection genericConnexion)
        {
            if (genericConnexion == null)
                return;
            CLogger.Info("CGenericDevice(" + m_countId + ").UpdateConversationSpeakers():");
            CLogger.Info("CGenericDevice(" + m_countId + ").UpdateConversationSpeakers(): DeviceNumber=" + genericConnexion.m_deviceNumber + " hasSpearkerToUpdate=" + genericConnexion.hasSpearkerToUpdate());
            CLogger.Info("CGenericDevice(" + m_countId + ").UpdateConversationSpeakers():");

            if (!genericConnexion.hasSpearkerToUpdate())
                return;
            // The flag is cleared just before it is tested, so within this method the synchronous
            // branch runs.
            isNameServiceAsync = false;
            if (genericConnexion.m_userGuid != null && genericConnexion.m_userGuid != String.Empty)
            {

            var genericDevice = this;
                // The async branch hands the device and connection to the monitor's speaker update
                // queue instead of resolving speakers here.
                if (isNameServiceAsync)
                {
                    m_genericApplication.m_genericMonitor.addConversationInSpeakerUpdateQueue(ref genericDevice, ref genericConnexion);
                }
                else
                {
                    if (genericConnexion.m_Users[0]?.m_publicUserNumber == "3200000000000")
                    {
                        CLogger.Info("");
                    }
                    // After speaker info is updated, the main speaker, the forwarded user and the
                    // last redirected user are each turned into a CSpeaker. They are appended in
                    // that order, each only when the conversion returns non-null.
                    CGenericConnection.updateSpeakerInfo(genericConnexion);

                    if (genericConnexion.getGenericSpeaker(0) != null)
                    {
                    CSpeaker speaker = CGenericConnection.getSpeakerFromContact(genericConnexion.getGenericSpeaker(0), genericConnexion);
                        if (speaker != null)
                        {
                            genericConnexion.m_speakers.Add(speaker);
                        }
                    }

                    if (genericConnexion.genericForwardedUser != null)
                    {
                    CSpeaker speaker = CGenericConnection.getSpeakerFromContact(genericConnexion.genericForwardedUser, genericConnexion);
                        if (speaker != null)
                        {
                            speaker.Cause = ESpeakerCause.Forwarded;
                            genericConnexion.m_speakers.Add(speaker);
                        }
                    }

                    if (genericConnexion.genericLastRedirectedUser != null)
                    {
                        // When the forwarded and last-redirected users are the same object, the
                        // redirected user is cleared and no second speaker is added. The forwarded
                        // entry added above stays the only one.
                        if (genericConnexion.genericForwardedUser != null && genericConnexion.genericLastRedirectedUser != null &&
                            genericConnexion.genericForwardedUser == genericConnexion.genericLastRedirectedUser)
                        {
                            genericConnexion.genericLastRedirectedUser = null;
                        }
                        else
                        {
                        CSpeaker speaker = CGenericConnection.getSpeakerFromContact(genericConnexion.genericLastRedirectedUser, genericConnexion);
                            if (speaker != null)
                            {
                                speaker.Cause = ESpeakerCause.Redirected;
                                genericConnexion.m_speakers.Add(speaker);
                            }
                        }
                    }

                    // The conversation for this call is known - the call progress event can be sent
                    if (genericConnexion.m_speakers.Count >= 1)
                    {
                        // With a known conversation, the reason stays MaskingCTIEvent after the
                        // send, unlike the outgoing branch below, which resets it to NormalEvent.
                        genericConnexion.m_eventReason = EEventReason.MaskingCTIEvent;

                    // sendGenericEvent(object) is used, so its auto-answer and queue-GUID checks
                    // apply to this masking event too.
                    CGenericCCo[] ccos = this.genericCCos;

                        if (ccos.Length > 0)
                        {
                            this.sendGenericEvent(ccos);
                        }
                    }
                    //An outgoing call to no one
                    // The conversation for this call isn't known
                    // A call progress event is sent anyway to mask the CTI event (but without a conversation GUID)
                    else if (genericConnexion.m_connectionDirection == EConnectionDirection.Outgoing)
                    {
                        genericConnexion.m_eventReason = EEventReason.MaskingCTIEvent;

                    CGenericCCo[] ccos = this.genericCCos;

                        if (ccos.Length > 0)
                        {
                            this.sendGenericEvent(ccos);
                        }

                        genericConnexion.m_eventReason = EEventReason.NormalEvent;
                    }
                }
            }

            // Runs whether or not the connection has a user GUID. On a state change, or on every
            // call for PBX_XIVO, the main speaker is appended unless it matches the last entry.
            if (genericConnexion.m_currentState != genericConnexion.m_lastState || m_pbxType == EPbxType.PBX_XIVO)
            {
            CSpeaker speaker = CGenericConnection.getSpeakerFromContact(genericConnexion.getGenericSpeaker(0), genericConnexion);
                if (speaker != null)
                {
                    // An entry is skipped only when both Cause and PersonGuid equal the last
                    // speaker's. A list ending with the same person and cause gets no duplicate,
                    // while the same person with a new cause is added.
                    if (genericConnexion.m_speakers.Count == 0 ||
                    genericConnexion.m_speakers[genericConnexion.m_speakers.Count - 1].Cause != speaker.Cause ||
                    genericConnexion.m_speakers[genericConnexion.m_speakers.Count - 1].PersonGuid != speaker.PersonGuid)
                    {
                        genericConnexion.m_speakers.Add(speaker);
                    }
                }
            }

            CLogger.Debug("CGenericDevice(" + m_countId + ").UpdateConversationSpeakers(): DeviceNumber=" + (genericConnexion?.m_deviceNumber ?? "") + " genericConnexion.m_connectionId=" + (genericConnexion?.m_connectionId ?? "") + " state=" + (genericConnexion?.m_currentState.ToString() ?? "") + " callLogSaved=" + (genericConnexion?.m_IsSaved ?? false));

            // The call log is written once when m_IsSaved is false. If it is already true and the
            // call is Established, only the team call queue intercept is saved.
            if (genericConnexion.m_speakers.Count >= 1)
            {
                if (genericConnexion.m_speakers[0] != null)
                {
                    if (genericConnexion.m_IsSaved == false)
                    {
                      CGenericConnection.save(genericConnexion, false);
                    }
                    else if (genericConnexion.m_currentState == EConnectionState.Established)
                    {
                        //Save team call queue
                      CGenericConnection.SaveInterceptCallQueue(genericConnexion);
                    }
                }
            }
        }

        /// <summary>
        /// The queue version resolves nothing itself. It only queues the device and connection on
        /// the monitor when the connection has a non-empty m_queueGuid, and its log line carries
        /// the UpdateConversationSpeakers tag.
        /// </summary>
        public void updateQueueConversationSpeakers(CGenericConnection genericConnexion)
        {
            if (genericConnexion == null)
                return;
            CLogger.Debug("CGenericDevice(" + m_countId + ").UpdateConversationSpeakers(): DeviceNumber=" + (genericConnexion?.m_deviceNumber ?? "") +
                                                                " genericConnexion.m_connectionId=" + (genericConnexion?.m_connectionId ?? "") +
                                                                " state=" + (genericConnexion?.m_currentState.ToString() ?? "") +
                                                                " hasSpeakerToUpdate=" + (genericConnexion?.hasSpearkerToUpdate() ?? false));

            if (!genericConnexion.hasSpearkerToUpdate())
                return;

            if (genericConnexion.m_queueGuid != null && genericConnexion.m_queueGuid != String.Empty)
            {

            var genericDevice = this;
                m_genericApplication.m_genericMonitor.addQueueConversationInSpeakerUpdateQueue(ref genericDevice, ref genericConnexion);
            }
        }

        /// <summary>
        /// Queues the connection for call-log handling only when it has a user GUID. The connection
        /// itself must not be null.
        /// </summary>
        public void updateConverssationCallLog(CGenericConnection genericConnexion)
        {
            if (genericConnexion.m_userGuid != null && genericConnexion.m_userGuid != String.Empty)
                m_genericApplication.m_genericMonitor.addConversationInCallLogQueue(genericConnexion);
        }

        /// <summary>
        /// Sends voice orders only to clients of the four voice types that have an m_EPVoice
        /// endpoint. The send goes to m_EPVoice rather than m_EP, and the log line is written
        /// before the type check.
        /// </summary>
        public void WebClientSendVoiceOrderEvent()
        {
        UdpClient WebClientsUdpClient = new UdpClient();
            try
            {
                foreach (DictionaryEntry entry in m_WebClients)
                {
                CGenericWebClient client = (CGenericWebClient)entry.Value;
                    if (!client.m_IP.Address.Equals(0L))
                    {
                        CLogger.Info("CGenericDevice(" + m_countId + ").WebClientSendVoiceOrderEvent():", m_Device, client.m_IP, client.m_Port);
                        if (client.m_ClientType == EClientType.Voice ||
                            client.m_ClientType == EClientType.VoiceText ||
                            client.m_ClientType == EClientType.MasterVoice ||
                            client.m_ClientType == EClientType.MasterVoiceText)
                        {
                        // The XML comes from the overridable getXMLVoiceOrderEvent, and the base
                        // version returns null.
                        String xml = getXMLVoiceOrderEvent(client.m_App);
                            if (client.m_EPVoice != null)
                            {
                            var bytes = Encoding.ASCII.GetBytes(xml);
                                try
                                {
                                    WebClientsUdpClient.Send(bytes, bytes.Length, client.m_EPVoice);
                                }
                                catch (Exception e)
                                {
                                    writeException(e, "CGenericDevice.WebClientSendVoiceOrderEvent()");
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                this.writeException(e, "CGenericDevice.WebClientSendVoiceOrderEvent()");
            }
        }

        /// <summary>
        /// Unlike the voice order sender, this one does not filter by client type. Any client with
        /// a non-zero address and an m_EPVoice endpoint gets the DTMF event.
        /// </summary>
        public void WebClientSendVoiceOrderDTMFEvent()
        {
        UdpClient WebClientsUdpClient = new UdpClient();
            try
            {
                foreach (DictionaryEntry entry in m_WebClients)
                {
                CGenericWebClient client = (CGenericWebClient)entry.Value;
                    if (!client.m_IP.Address.Equals(0L) && client.m_EPVoice != null)
                    {
                    String xml = getXMLVoiceOrderDTMFEvent(client.m_App);
                    var bytes = Encoding.ASCII.GetBytes(xml);
                        CLogger.Info("CGenericDevice(" + m_countId + ").WebClientSendVoiceOrderDTMFEvent():", m_Device, client.m_EPVoice.Address, client.m_EPVoice.Port);
                        try
                        {
                            WebClientsUdpClient.Send(bytes, bytes.Length, client.m_EPVoice);
                        }
                        catch (Exception e)
                        {
                            writeException(e, "CGenericDevice.WebClientSendVoiceOrderDTMFEvent()");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                writeException(e, "CGenericDevice.WebClientSendVoiceOrderDTMFEvent()");
            }
        }

        /// <summary>
        /// Base hook for voice order XML; device subclasses override it to return the envelope that
        /// the senders encode.
        /// </summary>
        public virtual string getXMLVoiceOrderEvent(string App)
        {
            return null;
        }

        /// <summary>
        /// Base hook for the DTMF voice order XML, used by WebClientSendVoiceOrderDTMFEvent.
        /// </summary>
        public virtual string getXMLVoiceOrderDTMFEvent(string App)
        {
            return null;
        }

        /// <summary>
        /// Monitoring hooks are empty here. Calling them on a device that does not override them
        /// has no effect.
        /// </summary>
        public virtual void StartMonitor(bool allwaysSend)
        {

        }

        public virtual void StartMonitorOnly(bool allwaysSend)
        {

        }

        public virtual void StartVoipMonitor(bool allwaysSend)
        {

        }

        public virtual void StopMonitor()
        {

        }

        public virtual void ChangeProviderMonitor()
        {

        }
        public virtual void ResetMonitor()
        {

        }

        /// <summary>
        /// Call-control operations default to EError.Error. Callers get Error unless the device
        /// subclass overrides the operation.
        /// </summary>
        public virtual EError AlternateCall(string szActiveCall, string szHeldCall)
        {
            return EError.Error;
        }

        public virtual EError AlternateCallActive()
        {
            return EError.Error;
        }

        public virtual EError RejectOfferingCall(string szCall)
        {
            return EError.Error;
        }

        public virtual EError AcceptOfferingCall(string szCall)
        {
            return EError.Error;
        }

        public virtual EError AcceptOfferingCallWithForwardInfo(string szCall, string szForwardNumber, int delay)
        {
            return EError.Error;
        }

        /// <summary>
        /// Both AnswerCall overloads report Error by default, including the one with the video
        /// flag.
        /// </summary>
        public virtual EError AnswerCall(string szCall)
        {
            return EError.Error;
        }

        public virtual EError AnswerCall(string szCall, bool enablevideo)
        {
            return EError.Error;
        }

        public virtual EError AnswerCallQueued()
        {
            return EError.Error;
        }

        /// <summary>
        /// The auto-answer entry points also report Error unless overridden.
        /// </summary>
        public virtual EError AutoAnswerCallFrom(string szFrom)
        {
            return EError.Error;
        }

        public virtual EError AutoAnswerCallFrom2(string szFrom, string szCaller)
        {
            return EError.Error;
        }

        /// <summary>
        /// Like the other call-control defaults, it returns EError.Error and does nothing else.
        /// </summary>
        public virtual EError ClearConnectionActive()
        {
            return EError.Error;
        }
    }
}
