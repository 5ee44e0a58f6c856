/*
 * Turns PoPC telephony events into the device's state changes and outgoing events.
 * onPreOfferingTelCom picks, for an offered call, whether to forward it (using the m_forwardInfo
 * rules), answer it or reject it. The supervision, supervisor and voice-order handlers rebuild
 * connections from the event and fan them out through sendGenericEvent and the WebClient senders.
 * The service and server handlers track voicemail, monitoring set, agent state and m_LastError.
 * The private helpers keep p_genericConnections and p_genericCCos in step: connections are keyed
 * by connection number plus CCO reference, and a CCO with no live connection is dropped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Telvirex.TWS.GenericClass;
using RaldaNo;
using DorsaLix;
using TWS_Logger;
using PopcV3.MODULEPOPC;
using TWS_Context;

/// \file      Device.cs
/// \brief     Device class for VTI Service.
/// \details   TWS Device.

namespace Telvirex.TWS.Server.VTI
{
    /// <summary>
    /// Generic device class and associated actions.
    /// </summary>
    public partial class Device : CGenericDevice, IDevice, IGenericDevice
    {
        /// <summary>
        /// Treatment of pre offering tel com event sent by PoPC.
        /// </summary>
        /// <param name="telCom">TelComArgument to handle.</param>
        public void onPreOfferingTelCom(TelComArgument telCom)
        {
            // Fallback delay passed with the NoAns forward. It changes only when the device is in
            // a queue and the queue's no-answer parameter is set.
            int noAnswerDelay = 1500;

            // A queue-specific no-answer target, read per device and domain, replaces
            // m_forwardInfo.NoAns before the forward rules below are checked.
            if (queueGuid != null)
            {
                string noAnsTmp = CContext.Controllers.Parameters.GetValue<string>(Configuration.PARAM_CC_NO_ANS + m_Device, "", m_domainGuid, "PV_");
                if (!String.IsNullOrWhiteSpace(noAnsTmp) && m_forwardInfo != null)
                {
                    // This assignment runs before the null check on m_forwardInfo further down, so
                    // it is made only when m_forwardInfo is held.
                    m_forwardInfo.NoAns = noAnsTmp;
                    noAnswerDelay = CContext.Controllers.Parameters.GetValue<int>(Configuration.PARAM_CC_NO_ANS_DELAY + m_Device, 15, m_domainGuid, "PV_");
                    // The stored delay parameter is multiplied by 100. The default of 15 becomes
                    // 1500, the same value the NoAnsInt and NoAnsExt branches pass as a fixed
                    // number.
                    noAnswerDelay = noAnswerDelay * 100;
                }
            }
            // Forward rules are tried in a fixed priority order, and the first one that matches
            // wins. The order is immediate (any, internal, external), then busy (any, internal,
            // external), then no-answer (any, internal, external). The last argument is a distinct
            // code per rule, from 1 to 9.
            if (m_forwardInfo != null)
            {
                // A non-empty Imm forwards every call at once with code 3, whatever the caller or
                // line state.
                if (m_forwardInfo.Imm != null && m_forwardInfo.Imm != string.Empty)
                {
                    AcceptOfferingCallWithForwardInfo(ref telCom, this.m_forwardInfo.Imm, 0, 3);
                }
                else if (m_forwardInfo.ImmInt != null && m_forwardInfo.ImmInt != string.Empty && getRemoteUserNumber(((PopcV3.MODULEPOPC.Call)telCom.Com1.ComCall).RemoteUser).Length <= this.m_Device.Length)
                {
                    AcceptOfferingCallWithForwardInfo(ref telCom, this.m_forwardInfo.ImmInt, 0, 1);
                }
                else if (m_forwardInfo.ImmExt != null && m_forwardInfo.ImmExt != string.Empty && getRemoteUserNumber(((PopcV3.MODULEPOPC.Call)telCom.Com1.ComCall).RemoteUser).Length > this.m_Device.Length)
                {
                    AcceptOfferingCallWithForwardInfo(ref telCom, this.m_forwardInfo.ImmExt, 0, 2);
                }
                else if (m_forwardInfo.Busy != null && m_forwardInfo.Busy != string.Empty && p_genericConnections.Count > 0)
                {
                    AcceptOfferingCallWithForwardInfo(ref telCom, this.m_forwardInfo.Busy, 0, 6);
                }
                else if (m_forwardInfo.BusyInt != null && m_forwardInfo.BusyInt != string.Empty && p_genericConnections.Count > 0 && getRemoteUserNumber(((PopcV3.MODULEPOPC.Call)telCom.Com1.ComCall).RemoteUser).Length <= this.m_Device.Length)
                {
                    AcceptOfferingCallWithForwardInfo(ref telCom, this.m_forwardInfo.BusyInt, 0, 4);
                }
                else if (m_forwardInfo.BusyExt != null && m_forwardInfo.BusyExt != string.Empty && p_genericConnections.Count > 0 && getRemoteUserNumber(((PopcV3.MODULEPOPC.Call)telCom.Com1.ComCall).RemoteUser).Length > this.m_Device.Length)
                {
                    AcceptOfferingCallWithForwardInfo(ref telCom, this.m_forwardInfo.BusyExt, 0, 5);
                }
                else if (m_forwardInfo.NoAns != null && m_forwardInfo.NoAns != string.Empty)
                {
                    AcceptOfferingCallWithForwardInfo(ref telCom, this.m_forwardInfo.NoAns, noAnswerDelay, 9);
                }
                else if (m_forwardInfo.NoAnsInt != null && m_forwardInfo.NoAnsInt != string.Empty && getRemoteUserNumber(((PopcV3.MODULEPOPC.Call)telCom.Com1.ComCall).RemoteUser).Length <= this.m_Device.Length)
                {
                    AcceptOfferingCallWithForwardInfo(ref telCom, this.m_forwardInfo.NoAnsInt, 1500, 7);
                }
                else if (m_forwardInfo.NoAnsExt != null && m_forwardInfo.NoAnsExt != string.Empty && getRemoteUserNumber(((PopcV3.MODULEPOPC.Call)telCom.Com1.ComCall).RemoteUser).Length > this.m_Device.Length)
                {
                    AcceptOfferingCallWithForwardInfo(ref telCom, this.m_forwardInfo.NoAnsExt, 1500, 8);
                }
                else
                {
                    // Reached when no forward rule matches, and also when there is no
                    // m_forwardInfo at all (the else branch below). With no CCO in progress the
                    // call is answered.
                    if (p_genericCCos.Count == 0)
                    {
                        AnswerOfferingCall(ref telCom);
                    }
                    else
                    {
                        // m_ccoNumber acts as the limit on simultaneous CCOs. With m_ccoNumber 2
                        // and one CCO held, the call is answered. With two CCOs held, it is
                        // rejected.
                        if (this.m_ccoNumber > p_genericCCos.Count)
                        {
                            AnswerOfferingCall(ref telCom);
                        }
                        else
                        {
                            RejectOfferingCall(ref telCom);
                        }
                    }
                }

            }
            else
            {
                if (p_genericCCos.Count == 0)
                {
                    AnswerOfferingCall(ref telCom);
                }
                else
                {
                    if (this.m_ccoNumber > p_genericCCos.Count)
                    {
                        AnswerOfferingCall(ref telCom);
                    }
                    else
                    {
                        RejectOfferingCall(ref telCom);
                    }
                }
            }
        }

        /// <summary>
        /// Treatment of supervision tel com event sent by PoPC.
        /// </summary>
        /// <param name="telCom">TelComArgument to handle.</param>
        public void onSupervisionTelCom(TelComArgument telCom)
        {
            ClTrace.WriteLine("Device:: supervision Loop [ time : {0} ] for device [] for telCom type [{1}]", new object[] { m_Device, telCom.telComType().IntValue });
            string refCCO = telCom.refCCO().PrintableValue;
            int telComType = telCom.telComType().IntValue;
            // Only telCom types 128 and 129 are handled. Every other type is traced and then
            // ignored.
            switch (telComType)
            {
                case 128:
                case 129:
                    if (telCom.Com1 != null)
                    {
                        // The id is the c1 connection name joined to the CCO reference, the same
                        // key updateCCoConnections looks up.
                        string connectionId = EConnectionNumber.c1.ToString() + refCCO;

                        CGenericConnectionSupervision connectionS = updateSupervisionConnection(connectionId, telCom);
                        // The web client is always told. The generic event goes to the supervisor
                        // when one is set. Otherwise it is sent only when supervision is not
                        // limited to intercom calls.
                        WebClientSendSupervisionEvent(ref connectionS);
                        if (!String.IsNullOrEmpty(this.supervisorGuid))
                        {
                            sendGenericSupervisionEvent(connectionS);
                        }
                        else if (!VTIXMLCallSupervisionOfIntercomOnly)
                        {
                            sendGenericEvent(connectionS);
                        }
                    }
                    break;
            }

        }

        /// <summary>
        /// Treatment of supervisor tel com event sent by PoPC.
        /// </summary>
        /// <param name="telCom">TelComArgument to handle.</param>
        public void onSupervisorTelCom(TelComArgument telCom)
        {
            ClTrace.WriteLine("Device:: supervisor Loop [ time : {0} ] for device [] for telCom type [{1}]", new object[] { m_Device, telCom.telComType().IntValue });
            string refCCO = telCom.refCCO().PrintableValue;
            int telComType = telCom.telComType().IntValue;
            // Handles the same two telCom types as onSupervisionTelCom, but fans the event out to
            // intercom users instead of a supervisor.
            switch (telComType)
            {
                case 128:                    
                case 129:
                    if (telCom.Com1 != null)
                    {
                        string connectionId = EConnectionNumber.c1.ToString() + refCCO;

                        CGenericConnectionSupervision connectionS = updateSupervisionConnection(connectionId, telCom);

                        // Each pass sets m_UserGuid to one intercom user's key before sending. The
                        // saved value is put back after the loop so later code sees the device's
                        // own user again. An empty m_intercomUsers sends no generic event, but the
                        // web client event still goes out.
                        string bkGuid = m_UserGuid;
                        foreach (DictionaryEntry entry in m_intercomUsers)
                        {
                            m_UserGuid = (string)entry.Key;
                            sendGenericEvent(connectionS);
                        }
                        m_UserGuid = bkGuid;
                        WebClientSendSupervisionEvent(ref connectionS);
                    }
                    break;
            }

        }

        /// <summary>
        /// Treatment of voice order event sent by PoPC.
        /// </summary>
        /// <param name="voiceOrder">VoiceOrdersArgument to handle.</param>
        public void onVoiceOrder(VoiceOrdersArgument voiceOrder)
        {
            // Serialised on the device instance, like onServiceCx, onServiceLib and
            // onServerArgument. Any exception is logged and swallowed, so PoPC's event loop keeps
            // running.
            lock (this)
            {
                ClTrace.WriteLine("Device:: voiceOrder Loop [ time : {0} ]", new object[] { m_Device });
                try
                {
                    // An order with no operation type is dropped silently.
                    if (voiceOrder.OperationType != null)
                    {
                        if (m_voiceOrders != null)
                        {
                            m_voiceOrders.SetValue(voiceOrder);
                            // m_lastEvent is set to 7 for every voice order with a type, before it
                            // is known which branch applies.
                            m_lastEvent = 7;
                            OperationType operationType = voiceOrder.operationType();
                            if (operationType.IsVOCommand())
                            {
                                CGenericRTPEvent rtpEvent = new CGenericRTPEvent();
                                // The RTP event is built from the device's m_vo and m_distant
                                // fields rather than read from voiceOrder, after SetValue has
                                // stored the order.
                                rtpEvent.setFromVTIVoiceOrder(m_voCommand, m_distantNetwork, m_distantRTPTsapId, m_distantRTCPTsapId, m_distantcodageType, m_distantcodageSubType, m_distantframesNumber, m_rtpPayloadType);
                                sendGenericEvent(rtpEvent);
                                WebClientSendVoiceOrderEvent();
                            }
                            else if (operationType.IsVODTMFtoPlay())
                            {
                                // DTMF-to-play and DTMF events are sent with success always true.
                                // Their digits come from m_voDTMFToPlay and m_voDTMFEvent.
                                CGenericDTMFToPlay dtmfToPlay = new CGenericDTMFToPlay();
                                dtmfToPlay.dtmfEvent = m_voDTMFToPlay;
                                dtmfToPlay.success = true;
                                sendGenericEvent(dtmfToPlay);
                            }
                            else if (operationType.IsVOEventDTMF())
                            {
                                CGenericDTMFEvent dtmfEvent = new CGenericDTMFEvent();
                                dtmfEvent.dtmfEvent = m_voDTMFEvent;
                                dtmfEvent.success = true;
                                sendGenericEvent(dtmfEvent);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    writeException(e, TWS_SERVER_TYPE.VTI);
                }
            }
        }

        /// <summary>
        /// Treatment of user agent service result event sent by PoPC.
        /// </summary>
        /// <param name="serviceCx">ServiceCxArgument to handle.</param>
        public void onServiceCx(PopcV3.MODULEPOPC.ServiceCxArgument serviceCx)
        {
            byte[] bOctets;
            // Logged before taking the lock as well as inside it, so the two lines bracket any
            // wait for the lock.
            CLogger.Debug("Device--Cx:: [" + m_Device + "] -- " + DateTime.Now.ToString() + "  -- " + m_LastError);
            lock (this)
            {
                CLogger.Debug("Device--Cx:: [" + m_Device + "] -- " + DateTime.Now.ToString());
                try
                {
                    if (serviceCx.HasSupplementaryDatas())
                    {
                        // The voicemail number is cleared whenever supplementary data arrives, so
                        // an event without a number leaves it null. It is not kept from an earlier
                        // event.
                        m_vmNumber = null;
                        if (serviceCx.supplementaryDatas().VmNumber != null)
                        {
                            if (serviceCx.supplementaryDatas().vmNumber().IsInternalNumber())
                            {
                                // An internal number is taken from its raw bytes. An external
                                // number is taken from its digits field. Both are turned into text
                                // by ToolsBox.ByteToString.
                                bOctets = serviceCx.supplementaryDatas().vmNumber().internalNumber().ByteArrayValue;
                                String vmNumberFromOctetStr;
                                ToolsBox.ByteToString(out vmNumberFromOctetStr, ref bOctets);
                                m_vmNumber = vmNumberFromOctetStr;

                            }
                            else if (serviceCx.supplementaryDatas().vmNumber().IsExternalNumber())
                            {
                                bOctets = serviceCx.supplementaryDatas().vmNumber().externalNumber().digits().ByteArrayValue;
                                String vmNumberFromOctetStr;
                                ToolsBox.ByteToString(out vmNumberFromOctetStr, ref bOctets);
                                m_vmNumber = vmNumberFromOctetStr;
                            }
                        }

                        if (serviceCx.supplementaryDatas().HasMonitoringData())
                        {
                            // The monitored set is shifted by 100 when the monitor uses the SIP
                            // display layout, so set 3 becomes 103. m_DeviceTypeName then holds
                            // that number as text.
                            m_monitorSet = serviceCx.supplementaryDatas().monitoringData().monitoredSet().IntValue;
                            if ((m_genericApplication.m_genericMonitor as CMonitor).m_sipDisplayLayout)
                            {
                                m_monitorSet = m_monitorSet + 100;
                            }
                            m_DeviceTypeName = m_monitorSet.ToString();
                        }
                    }

                    // ERROR_CONNECTION_6 is recorded by onServiceLib on status 8. After that
                    // status the contact's Init flag is left untouched.
                    if(m_LastError != EServerError.ERROR_CONNECTION_6)
                    {
                        // The inner try keeps a database failure from skipping the
                        // SERVER_ERROR_NONE event sent after it.
                        try
                        {
                            CContact ct = CContext.Database.Queryable<CContact>().FirstOrDefault(c => c.Guid == m_UserGuid);
                            if (ct != null && ct.UserInfos.Init == true)
                            {
                                CLogger.Debug("Device--Cx:: [" + m_Device + "] -- Init detected " + ct.UserInfos.Init);
                                ct.UserInfos.Init = false;
                            }
                        }
                        catch (Exception e)
                        {
                            writeException(e, TWS_SERVER_TYPE.VTI);
                        }

                    }

                    // A successful service connection reports no server error to the web client,
                    // whatever m_LastError holds.
                    WebClientSendServerErrorEvent(EServerError.SERVER_ERROR_NONE);
                }
                catch (Exception e)
                {
                    writeException(e, TWS_SERVER_TYPE.VTI);
                }
            }
        }

        /// <summary>
        /// Treatment of service lib status event sent by PoPC.
        /// </summary>
        /// <param name="serviceLib">
        /// ServiceLibArgument having the serviceLib status
        /// </param>
        public void onServiceLib(ServiceLibArgument serviceLib)
        {
            lock (this)
            {
                ClTrace.WriteLine("Device:: ServiceLibArgument [{0}] -- {1}", new object[] { m_Device, serviceLib.serviceLibStatus().IntValue });
                try
                {
                    // Status 6 only notifies the web client, with ERROR_CONNECTION_3. m_LastError
                    // is left unchanged and OnDeviceEvent is not raised.
                    if(serviceLib.serviceLibStatus().IntValue == 6)
                    {
                        WebClientSendServerErrorEvent(EServerError.ERROR_CONNECTION_3);
                    }
                    else if(serviceLib.serviceLibStatus().IntValue == 8)
                    {
                        ClTrace.WriteLine("Device:: ServiceLibArgument [{0}] -- {1}", new object[] { m_Device, 8.ToString() });
                        WebClientSendServerErrorEvent(EServerError.ERROR_CONNECTION_1);//Setting to 1 to avoid refreshing resources 
                        m_LastError = EServerError.ERROR_CONNECTION_6;
                    }
                    else if (serviceLib.serviceLibStatus().IntValue == 0 && m_DeviceType == EServiceDeviceType.E_Service_SipLiteUA)
                    {
                        ClTrace.WriteLine("Device:: ServiceLibArgument [{0}] -- {1}", new object[] { m_Device, serviceLib.serviceLibStatus().IntValue });
                        if (m_DeviceType == EServiceDeviceType.E_Service_SipLiteUA && (m_CDevice == null || m_CDevice.SipConfiguration == null || !m_CDevice.SipConfiguration.IsMonitoredByServer))
                        {
                            WebClientSendServerErrorEvent(EServerError.ERROR_CONNECTION_1);
                            m_LastError = EServerError.ERROR_CONNECTION_1;                            
                        }
                    }
                    else
                    {
                        // Every other status records ERROR_CONNECTION_1 and raises OnDeviceEvent
                        // with null, which is the only branch that notifies listeners.
                        WebClientSendServerErrorEvent(EServerError.ERROR_CONNECTION_1);
                        m_LastError = EServerError.ERROR_CONNECTION_1;
                        if (OnDeviceEvent != null)
                        {
                            OnDeviceEvent(null);
                        }
                    }

                }
                catch (Exception e)
                {
                    writeException(e, TWS_SERVER_TYPE.VTI);
                }
            }
        }

        /// <summary>
        /// Treatment of server status event sent by PoPC.
        /// </summary>
        /// <param name="server">
        /// ServerArgument having the server status
        /// </param>
        public void onServerArgument(ServerArgument server)
        {
            ClTrace.WriteLine("Device-- SA:: [{0}] -- {1}", new object[] { m_Device, DateTime.Now.ToString() });
            lock (this)
            {
                ClTrace.WriteLine("Device-- SA:: [{0}] -- {1}", new object[] { m_Device, DateTime.Now.ToString() });
                try
                {
                    if (server.ServerFacilityList != null)
                    {
                        // Only the first facility in the list is read. Any further entries are
                        // ignored.
                        ServerFacility pServerFacJ = ((ServerFacilityList)server.serverFacilityList()).Get(0);
                        if (pServerFacJ.Facility != null)
                        {
                            if (pServerFacJ.Facility.MWIInfo != null && pServerFacJ.Facility.MWIInfo.ControllingUserNr != null)
                            {
                                // The voicemail count is acted on only when it differs from the
                                // stored one, so a repeated count sends no second notification.
                                if (m_vmNumberOfMessage != pServerFacJ.facility().mWIInfo().numberOfMessages().IntValue)
                                {
                                    m_vmNumberOfMessage = pServerFacJ.facility().mWIInfo().numberOfMessages().IntValue;
                                    // While m_VMTWSFIRST is set, the new count is stored but no
                                    // notification is sent.
                                    if (!m_VMTWSFIRST)
                                    {
                                        CNotification notif = new CNotification();
                                        notif.Acls = new List<string>();
                                        notif.Acls.Add(m_UserGuid);
                                        notif.ActionType = EActionType.NEW_NOTIF_VOICE_MAIL;
                                        notif.CreatedAt = DateTime.Now;
                                        // The notification id is fixed per user, so each voicemail
                                        // notification for a user reuses the same id. The summary
                                        // is a fixed sentence for exactly one message and the bare
                                        // count otherwise.
                                        notif.NotifGuid = "notif-vm-" + m_UserGuid;
                                        notif.OwnerGuid = m_UserGuid;
                                        notif.Parameter = String.Empty;
                                        if (m_vmNumberOfMessage == 1)
                                            notif.Summary = "Vous avez un nouveau message sur votre messagerie vocale.";
                                        else
                                            notif.Summary = m_vmNumberOfMessage.ToString();
                                        CContext.Controllers.Notifications.SendNotification(notif, true);
                                    }
                                }
                            }
                            if (pServerFacJ.Facility.ForwardInfo != null)
                            {
                                // Any ForwardInfo in the facility produces a forward event with a
                                // fixed Imm value, not one read from the facility.
                                CGenericForwardEvent fEvent = new CGenericForwardEvent();
                                fEvent.ForwardInfo = new CForwardInfo();
                                fEvent.ForwardInfo.Imm = "205";
                                sendGenericEvent(fEvent);
                            }

                            if (pServerFacJ.Facility.GroupInfo != null)
                            {
                                // The group status is stored as the agent state before the web
                                // client is told, so WebClientSendAgentEvent sees the new value.
                                m_agentState = pServerFacJ.facility().groupInfo().groupStatus().IntValue;
                                WebClientSendAgentEvent();
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    writeException(e, TWS_SERVER_TYPE.VTI);
                }
            }
        }
        #region Private Methods

        /// <summary>
        /// Return CCO state from the telCom event.
        /// </summary>
        /// <param name="telCom">telCom from a telCom event</param>
        /// <returns>A CCO state</returns>
        private ECCoState getCCoState(ref TelComArgument telCom)
        {
            // Maps the PoPC telCom status onto a CCO state. Status 8 is connected, 2 and 3 are
            // incoming, 4 and 6 are held, 1 and 7 are originating. Status 0 and any unlisted value
            // fall back to alerting.
            switch (telCom.telComStatus().IntValue)
            {
                case 8:
                    return ECCoState.E_CALL_CONNECTED;
                case 2:
                case 3:
                    return ECCoState.E_CALL_INCOMMING;
                case 4:
                case 6:
                    return ECCoState.E_CALL_HELD;
                case 0:
                    return ECCoState.E_CALL_ALERTING;
                case 1:
                case 7:
                    return ECCoState.E_CALL_ORIGINATING;
                default:
                    return ECCoState.E_CALL_ALERTING;
            }

        }

        /// <summary>
        /// Return CCO type from the telCom event.
        /// </summary>
        /// <param name="telCom">telCom from a telCom event</param>
        /// <returns>A CCO type</returns>
        private ECCoType getCCoType(ref TelComArgument telCom)
        {
            // Types 1 to 3 map to distinct CCO types. Type 0 and any other value, including the
            // supervision types 128 and 129, give E_CALL_NORMAL.
            switch (telCom.telComType().IntValue)
            {
                case 1:
                    return ECCoType.E_CALL_ORIGINATING_INTER;
                case 2:
                    return ECCoType.E_CALL_INTERCOMMING;
                case 3:
                    return ECCoType.E_CALL_OT;
                case 0:
                    return ECCoType.E_CALL_NORMAL;
                default:
                    return ECCoType.E_CALL_NORMAL;
            }
        }

        /// <summary>
        /// Update a CCO.
        /// </summary>
        /// <param name="telCom">telCom for source infos</param>
        /// <param name="cco">CCO to update</param>
        private void updateCCo(ref TelComArgument telCom, ref CGenericCCo cco)
        {
            // All three fields are written under the CCO's own lock, so a reader holding that lock
            // sees id, state and type from the same event.
            lock (cco)
            {
                cco.m_ccoId = telCom.refCCO().PrintableValue;
                cco.m_ccoState = getCCoState(ref telCom);
                cco.m_ccoType = getCCoType(ref telCom);
            }
        }

        /// <summary>
        /// Update the status of CCO connections.
        /// </summary>
        /// <param name="cco">CCO of Connections</param>
        private void updateCCoConnections(ref CGenericCCo cco)
        {
            lock (cco)
            {
                // Rebuilds m_Connections from at most two entries, c1 and c2, keyed by connection
                // number plus CCO id. Tracing the cases: live c1 and c2 give [c1, c2]. A released
                // c1 with c2 gives [c2], because c2 overwrites slot 0. A released or missing c1
                // with no c2 gives an empty array.
                int arrayCount = 0;
                CGenericConnection[] tmpList = new CGenericConnection[2];

                // Fill the temp list 
                // c1
                tmpList[0] = (CGenericConnection)p_genericConnections[EConnectionNumber.c1.ToString() + cco.m_ccoId];
                // A released c1 is not counted, and c2 then takes the first slot not held by a
                // live c1, since the count decides what is copied.
                if (tmpList[0] != null)
                    if (tmpList[0].m_currentState != EConnectionState.E_CONNECT_RELEASE)
                        arrayCount++;
                //c2 is a priori optional
                if (p_genericConnections.ContainsKey(EConnectionNumber.c2.ToString() + cco.m_ccoId))
                {
                    tmpList[arrayCount] = (CGenericConnection)p_genericConnections[EConnectionNumber.c2.ToString() + cco.m_ccoId];
                    if (tmpList[arrayCount] != null)
                        arrayCount++;
                }

                // A fresh array sized to the live count replaces the old one, so stale entries
                // from an earlier update never remain.
                cco.m_Connections = new CGenericConnection[arrayCount];

                //fill the CCO with existing connections
                for (int i = 0; i < arrayCount; i++)
                {
                    cco.m_Connections[i] = tmpList[i];
                }

                // A CCO left with no connection is removed from p_genericCCos by its id. This
                // lowers the count that onPreOfferingTelCom compares against m_ccoNumber.
                if (arrayCount == 0)
                    p_genericCCos.Remove(cco.m_ccoId);
            }
        }

        /// <summary>
        /// Retrieve the generic connection based on connection id in the list of connections.
        /// </summary>
        /// <param name="connectionId">ID of a connection</param>
        /// <returns>
        /// Connection Corresponding to the identifier.
        /// </returns>
        private CGenericConnection getConnection(string connectionId)
        {
            // Returns null when the id is unknown, so callers must check the result.
            CGenericConnection conn = null;
            if (p_genericConnections.ContainsKey(connectionId))
                conn = (CGenericConnection)p_genericConnections[connectionId];
            return conn;
        }

        /// <summary>
        /// Creates a connection based on the parameters PoPC.
        /// Updates an existing connection if it exists in the list of connections.
        /// </summary>
        /// <param name="connectionId">Connection ID</param>
        /// <param name="com">Card entered / source PoPC</param>
        /// <param name="com2">Card exit / destination PoPC</param>
        /// <returns>
        /// CGenericConnection Corresponding to ID
        /// </returns>
        private CGenericConnection updateConnection(string connectionId, Com com, Com com2)
        {
            // Creates the connection on first sight with the device's domain, user, number and
            // current monitored set, all copied at creation. Later calls reuse the stored
            // instance.
            CGenericConnection genericConn = null;
            if (!p_genericConnections.ContainsKey(connectionId))
            {
                genericConn = new CGenericConnection(m_domainGuid, m_UserGuid, connectionId);
                genericConn.m_connectionId = connectionId;
                genericConn.m_deviceNumber = m_Device;
                genericConn.m_domainGuid = m_domainGuid;
                genericConn.m_domainName = m_domainName;
                genericConn.m_monitorSet = m_monitorSet;
                p_genericConnections.Add(connectionId, genericConn);
            }
            else
            {
                genericConn = (CGenericConnection)p_genericConnections[connectionId];
            }

            // Runs on both new and existing connections, so a newly created entry is filled from
            // the PoPC cards before it is returned.
            updateConnectionInfo(com, com2, ref genericConn, false);
            CLogger.Debug("Device [{0}] reset last device action  from [{1}] to [E_UNKNOWN_ACTION]", new object[] { m_Device, m_lastDeviceAction.ToString() });
            // Every call clears the last device action, whether the connection was created or
            // found.
            m_lastDeviceAction = EDeviceAction.E_UNKNOWN_ACTION;
            return genericConn;
        }

        /// <summary>
        /// Creates a connection based on the parameters PoPC.
        /// Updates an existing connection if it exists in the list of connections.
        /// </summary>
        /// <param name="connectionId">Connection ID</param>
        /// <param name="com">
        /// Card entered / source PoPC
        /// </param>
        /// <param name="com2">
        /// Card exit / destination PoPC
        /// </param>
        /// <param name="canCreate">
        /// To indicate if connection can be created or just updated
        /// </param>
        /// <returns>
        /// CGenericConnection Corresponding to ID
        /// </returns>
        private CGenericConnection updateConnection(string connectionId, Com com, Com com2, bool canCreate)
        {
            // Unlike the three-argument overload, a missing connection is created only when
            // canCreate is true. Otherwise the result is null.
            CGenericConnection genericConn = null;
            if (!p_genericConnections.ContainsKey(connectionId))
            {
                if (canCreate)
                {
                    // A connection created here is added and returned without going through
                    // updateConnectionInfo. Only an existing connection gets its info updated from
                    // com and com2.
                    genericConn = new CGenericConnection(m_domainGuid, m_UserGuid, connectionId);
                    genericConn.m_connectionId = connectionId;
                    genericConn.m_deviceNumber = m_Device;
                    genericConn.m_domainGuid = m_domainGuid;
                    genericConn.m_domainName = m_domainName;
                    genericConn.m_monitorSet = m_monitorSet;
                    p_genericConnections.Add(connectionId, genericConn);
                }
            }
            else
            {
                genericConn = (CGenericConnection)p_genericConnections[connectionId];
                updateConnectionInfo(com, com2, ref genericConn, false);
            }

            // The last device action is cleared even when no connection was found or created.
            CLogger.Debug("Device [{0}] reset last device action  from [{1}] to [E_UNKNOWN_ACTION]", new object[] { m_Device, m_lastDeviceAction.ToString() });
            m_lastDeviceAction = EDeviceAction.E_UNKNOWN_ACTION;
            return genericConn;
        }

        #endregion
    }
}
