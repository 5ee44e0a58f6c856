/*
 * Connects a telephony domain to its PBX links and routes CSTA Phase III XML traffic between those
 * links and the monitored devices. Init builds one CProvider per link, ties it to a CASTProvider
 * shared by every monitor through a static map keyed by PBX domain, and subscribes to the
 * provider's event, restart and disconnect notifications. Start then waits for providers that have
 * devices before it launches the call log and speaker update threads. Events reach OnProviderEvent
 * and go to the matching Device, while responses passed to DecodeCSTAp3Ed3Xml update device state
 * and complete the matching entry in a request queue. That queue pairs addDeviceRequest,
 * removeDeviceRequest and waitResponseEvent around a per-request event, so a caller can block up
 * to five seconds for its answer; the IGenericMonitor members forward to the base monitor.
 */
using CSTAp3XMLEd3;

using CSTAp3XMLEd3.PDUS;
using CSTAp3XMLEd3.Ed3;
using System;
using System.Diagnostics;
using System.Threading;
using System.Xml.Serialization;
using System.Collections;
using DorsaLix;
using RaldaNo;
using TWS_Logger;

using System.Security.AccessControl;
using Daltatia.Asn1RT;
using System.Collections.Generic;
using System.Collections.Concurrent;
using Telvirex.TWS.GenericClass;
using System.Net.Sockets;

namespace Telvirex.TWS.Server.AST
{
    public partial class CMonitor : Telvirex.TWS.GenericClass.CGenericMonitor, Telvirex.TWS.ServerServices.IMonitor, Telvirex.TWS.GenericClass.IGenericMonitor
    {
        #region Attributes

        /// <summary>
        /// Decoder for CSTA XML messages, created and configured once per monitor in the
        /// constructor.
        /// </summary>
        ExtendedXerDecoder decoder;
        /// <summary>
        /// Pending requests keyed by request (invoke) id. An entry is added by addDeviceRequest,
        /// signalled by removeDeviceRequest when its response is processed, and waited on by
        /// waitResponseEvent or read by findDeviceRequest. Entries created with waitResponse set
        /// stay in the map after signalling so the waiter can still reach them and their response.
        /// </summary>
        private ConcurrentDictionary<long, CRequestQueue> RequestQueueList = new ConcurrentDictionary<long, CRequestQueue>();

        /// <summary>
        /// Static, so all CMonitor instances share one CASTProvider per trimmed PBX domain name;
        /// Init takes a lock on this map so two monitors cannot both create a provider for the same
        /// domain.
        /// </summary>
        private static ConcurrentDictionary<string, CASTProvider> astProviders = new ConcurrentDictionary<string, CASTProvider>();

        #endregion

        /// <summary>
        /// Creates an empty device list and the decoder. The null check on the static map only has
        /// an effect if something has cleared it, since its field initializer already creates it.
        /// </summary>
        public CMonitor(RaldaNo.EMonitorType monitorType) : base(monitorType)
        {
            Devices = new CDeviceList();
            if (astProviders == null)
            {
                astProviders = new ConcurrentDictionary<string, CASTProvider>();
            }

            // The factory result is cast with as, so the configuration below needs the factory to
            // return an ExtendedXerDecoder.
            decoder = CSTAp3XMLEd3.CSTAp3XMLEd3Factory.CreateDecoder() as ExtendedXerDecoder;
            // Binds the csta3:value and csta3:linedForward properties to the XML Schema instance
            // namespace before any decoding happens.
            decoder.SetProperty("csta3:value", "http://www.w3.org/2001/XMLSchema-instance");
            decoder.SetProperty("csta3:linedForward", "http://www.w3.org/2001/XMLSchema-instance");
            decoder.IsIgnoringNamespace = true;
        }
        /// <summary>
        /// Builds the provider set for this domain and returns the number of PBX links supplied, or
        /// 0 for an empty array or a failure outside the per-link loop. The count is
        /// pbxLinks.Length even when some links fail inside the loop, so it is not the number of
        /// providers actually registered. Example: three links where the second throws returns 3
        /// but leaves only two entries in genericProvider.
        /// </summary>
        public int Init(ref Telvirex.TWS.GenericClass.CGenericEventProvider genericEventProvider, CDomain domain, CPbxLink[] pbxLinks)
        {
            m_domain = domain;
            CLogger.Info("CMonitor.Init  domain.Guid {0} domain.Name {1}", domain.Guid, domain.Name);
            try
            {
                base.Init(genericEventProvider, domain);

                m_ProviderLength = pbxLinks.Length;
                // With an empty array the method returns 0 here, before genericProvider is
                // created.
                if (m_ProviderLength == 0)
                    return m_ProviderLength;

                // Hashtable keyed by PBX link Guid. Hashtable.Add throws on a duplicate Guid, and
                // the inner catch logs that so the remaining links are still processed.
                genericProvider = new Hashtable();
                CProvider provider = null;
                CASTProvider astProvider = null;
                for (int i = 0; i < pbxLinks.Length; i++)
                {
                    // Per-link try: a failure on one link is logged and the loop continues with
                    // the next one.
                    try
                    {
                        CLogger.Info("Adding Provider Admin Ip {0} , Port {1}, DomainNme {2} , audit {3} ....", pbxLinks[i].Ip, pbxLinks[i].Port, pbxLinks[i].PbxDomain, m_AuditTimer);

                        // The lock makes the contains-then-add on the shared static map atomic
                        // across monitors. The whole provider setup sits inside it, so the
                        // CASTProvider's providers map is updated under the same lock.
                        lock (astProviders)
                        {
                            // Domain names are trimmed for both the lookup and the insert, so "
                            // PBX1" and "PBX1" share one CASTProvider.
                            if (!astProviders.ContainsKey(pbxLinks[i].PbxDomain.Trim()))
                            {
                                // The first link seen for a domain creates the CASTProvider with
                                // that link's Guid and settings; later links for the same domain
                                // reuse it.
                                astProvider = new CASTProvider(pbxLinks[i].Guid, pbxLinks[i]);
                                astProviders.TryAdd(pbxLinks[i].PbxDomain.Trim(), astProvider);
                            }
                            else
                            {
                                astProvider = astProviders[pbxLinks[i].PbxDomain.Trim()];
                            }

                            // A new CProvider is created for every link, even when the
                            // CASTProvider already existed.
                            provider = new CProvider(pbxLinks[i].Guid, pbxLinks[i], m_domain);
                            if (provider != null)
                            {
                                // Audit counters start at zero, and m_AuditLost takes the
                                // monitor's auditLost value.
                                provider.m_SendAudit = 0;
                                provider.m_RecvAudit = 0;
                                provider.m_AuditLost = auditLost;
                                // Provider events, restarts and disconnects are routed back to
                                // this monitor; OnProviderEvent is where CSTA events enter.
                                provider.ProviderEvent += new Telvirex.TWS.GenericClass.ProviderEventHandler(OnProviderEvent);
                                provider.m_RestartEvent += new Telvirex.TWS.GenericClass.RestartEvent(OnRestartEvent);
                                provider.m_DisconnectedEvent += new Telvirex.TWS.GenericClass.DisconnectedEvent(Disconnected);
                                provider.m_astProvider = astProvider;
                                // Registered in the shared CASTProvider under
                                // provider.m_domain.Guid. TryAdd leaves an existing entry in
                                // place, so a second provider with the same domain Guid is not
                                // added there.
                                astProvider.providers.TryAdd(provider.m_domain.Guid, provider);
                            }
                        }
                        // Only this step places the provider where Start, getCtiProvider and
                        // GetMyProvider look for it.
                        if (provider != null)
                            genericProvider.Add(pbxLinks[i].Guid, provider);
                    }
                    catch (Exception e)
                    {
                        CLogger.Error(e, true);
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure outside the per-link loop, including a null pbxLinks array at the
                // Length read, ends up here and returns 0.
                CLogger.Error(e, true);
                return 0;
            }
            return m_ProviderLength;

        }

        /// <summary>
        /// Starts the base monitor, then waits for each provider with a nonzero m_maxDevices. The
        /// wait result is not checked, so a provider that never signals only delays startup: three
        /// such providers can add up to 30 seconds. pbxLinkGuid is not used, and the base call
        /// always gets an empty string. Returns false only when an exception is thrown.
        /// </summary>
        public override bool Start(bool RestoreMonitor, string pbxLinkGuid = "")
        {
            CLogger.Info("CMonitor.Start  RestoreMonitor {0}", RestoreMonitor);

            try
            {
                base.Start(RestoreMonitor, "");

                foreach (CProvider provider in genericProvider.Values)
                {
                    if (provider.m_maxDevices != 0)
                    {
                        // The event is reset before each wait so a signal left from an earlier
                        // provider does not satisfy this one. A signal set between the Reset and
                        // the WaitOne still counts, but one set before the Reset is lost.
                        m_evtProviderStarted.Reset();
                        m_evtProviderStarted.WaitOne(10000);
                    }
                }
                // Called between the provider waits and the thread start; it has an empty body.
                TransferDeviceMactoMonitor();

                // The call log and speaker update threads start only after all provider waits have
                // finished or timed out.
                base.startCallLogThread();
                base.startSpeakerUpdateThread();
            }
            catch (Exception e)
            {
                LogError(e, "startMonitor ");

                return false;
            }

            return true;
        }

        /// <summary>
        /// Direct cast: a null from the Devices indexer comes back as null, but a stored object of
        /// another type throws InvalidCastException.
        /// </summary>
        public Device GetDevice(string szDevice)
        {
            return (Device)Devices[szDevice];
        }

        private void TransferDeviceMactoMonitor()
        {
        }

        /// <summary>
        /// Writes the exception to the general log, then writes a TRACE entry with the caller's
        /// context text and the exception message.
        /// </summary>
        private void LogError(Exception e, String ErrorText)
        {
            CLogger.Error(e);
            CLogger.ErrorLog("", e, "TRACE", true, ErrorText, e.Message);
        }

        #region CProviderEventHandler

        /// <summary>
        /// Tries for up to one second to take this monitor's lock. If it cannot, it logs that and
        /// still processes the event without the lock, and the finally releases the lock only when
        /// it was taken. Only EventPDU payloads are handled; any other PDU is dropped. Exceptions
        /// are logged and not passed back to the provider.
        /// </summary>
        void OnProviderEvent(object sender, ProviderEventArgs e)
        {
            // Monitor.TryEnter on this serialises event handling with any other code that locks
            // this instance, but a timeout does not skip the event.
            bool bGotMonitor = Monitor.TryEnter(this, 1000);
            if (bGotMonitor == false)
                CLogger.Info("CMonitor.OnProviderEvent Exit to free case domain {0} gotLock {1}", m_domain.Name, bGotMonitor);
            try
            {
                if (e.objPDU is EventPDU)
                {
                    EventPDU eventPDU = e.objPDU as EventPDU;
                    // DecodeCSTAp3Ed3XmlInvoke passes the PDU to the Device named in the event
                    // arguments.
                    DecodeCSTAp3Ed3XmlInvoke(e.Id, e.Device, ref eventPDU);
                }
                return;
            }
            catch (Exception ex)
            {
                LogError(ex, "CMonitor.OnProviderEvent");
            }
            finally
            {
                if (bGotMonitor == true)
                    Monitor.Exit(this);
            }
        }
        #endregion

        #region Request Queue

        /// <summary>
        /// Registers a request with a fresh unsignalled AutoResetEvent. A call with an id that is
        /// already queued leaves the existing entry untouched. This overload passes no waitResponse
        /// flag, so whether the entry survives removeDeviceRequest depends on the CRequestQueue
        /// constructor's default.
        /// </summary>
        public override void addDeviceRequest(long requestId, CGenericDevice device)
        {
            CLogger.Info("CMonitor.addDeviceRequest  domain {0} id {1} Queue.Count {2}", m_domain.Name, requestId, RequestQueueList.Count);
            if (!RequestQueueList.ContainsKey(requestId))
            {
                CRequestQueue rq = new CRequestQueue(requestId, device, null);
                rq.evt = new AutoResetEvent(false);
                RequestQueueList.TryAdd(requestId, rq);
            }
        }

        /// <summary>
        /// Same as the overload above but sets waitResponse. With true, removeDeviceRequest signals
        /// the event but keeps the entry, so the waiter can still read it afterwards.
        /// </summary>
        public override void addDeviceRequest(long requestId, CGenericDevice device, bool waitResponse)
        {
            CLogger.Info("CMonitor.addDeviceRequest  domain {0} id {1} Queue.Count {2}", m_domain.Name, requestId, RequestQueueList.Count);
            if (!RequestQueueList.ContainsKey(requestId))
            {
                CRequestQueue rq = new CRequestQueue(requestId, device, null, waitResponse);
                rq.evt = new AutoResetEvent(false);
                RequestQueueList.TryAdd(requestId, rq);
            }
        }

        /// <summary>
        /// Takes a prebuilt CRequestQueue passed as object. An event already on it is kept,
        /// otherwise a new AutoResetEvent is attached. Duplicate ids are ignored, as in the other
        /// overloads.
        /// </summary>
        public override void addDeviceRequest(object _rq)
        {
            CRequestQueue rq = _rq as CRequestQueue;
            CLogger.Info("CMonitor.addDeviceRequest  domain {0} id {1} Queue.Count {2}", m_domain.Name, rq.id, RequestQueueList.Count);
            if (!RequestQueueList.ContainsKey(rq.id))
            {
                if (rq.evt == null)
                    rq.evt = new AutoResetEvent(false);
                RequestQueueList.TryAdd(rq.id, rq);
            }
        }

        /// <summary>
        /// Completes a request by setting its event, which makes a pending waitResponseEvent return
        /// success. An id that is not queued does nothing.
        /// </summary>
        public override void removeDeviceRequest(long requestId)
        {
            if (RequestQueueList.ContainsKey(requestId))
            {
                CRequestQueue cRequestQueue = RequestQueueList[requestId] as CRequestQueue;
                // evt is created when the request is queued, so a response that comes before
                // waitResponseEvent starts waiting still leaves it signalled.
                if (cRequestQueue.evt != null)
                    cRequestQueue.evt.Set();
                // Entries flagged waitResponse are kept so the waiter can still find them after
                // the event is set; all others are removed here.
                if (!cRequestQueue.waitResponse)
                {
                    RequestQueueList.TryRemove(requestId, out cRequestQueue);
                }

            }
        }

        /// <summary>
        /// Variant that carries a response object. Entries flagged waitResponse store the object in
        /// response, while other entries are removed and the object is discarded.
        /// </summary>
        public void removeDeviceRequest(long requestId, object response)
        {
            if (RequestQueueList.ContainsKey(requestId))
            {
                CRequestQueue cRequestQueue = RequestQueueList[requestId] as CRequestQueue;
                if (cRequestQueue.evt != null)
                    cRequestQueue.evt.Set();
                if (!cRequestQueue.waitResponse)
                {
                    RequestQueueList.TryRemove(requestId, out cRequestQueue);
                }
                else
                {
                    cRequestQueue.response = response;
                }
            }
        }

        /// <summary>
        /// Returns the pending entry for an id, or null when none is queued; the entry stays in the
        /// map.
        /// </summary>
        public CRequestQueue findDeviceRequest(long requestId)
        {
            CRequestQueue rq = null;
            if (RequestQueueList.ContainsKey(requestId))
            {
                rq = RequestQueueList[requestId] as CRequestQueue;
            }
            return rq;
        }

        /// <summary>
        /// Same lookup as findDeviceRequest, but the result is returned as object.
        /// </summary>
        public object findDeviceRequestObject(long requestId)
        {
            CRequestQueue rq = null;
            if (RequestQueueList.ContainsKey(requestId))
            {
                rq = RequestQueueList[requestId] as CRequestQueue;
            }
            return rq;
        }

        /// <summary>
        /// Blocks up to 5 seconds on the request's event. Returns success when the event is
        /// signalled, device_timeout when the wait expires or the id is no longer queued, and
        /// internal on an exception. The entry is not removed here. When the event is an
        /// AutoResetEvent, a successful wait resets it, so a second wait on the same id blocks
        /// until the event is set again.
        /// </summary>
        public override RaldaNo.EError waitResponseEvent(long requestId)
        {
            EError error = EError.success;
            try
            {
                CLogger.Info("CMonitor.waitResponseEvent  domain {0} id {1} ...", m_domain.Name, requestId);
                if (RequestQueueList.ContainsKey(requestId))
                {
                    CRequestQueue rq = RequestQueueList[requestId] as CRequestQueue;
                    // The event is created when the request is queued, and only here if it is
                    // still missing, so an earlier response is not lost.
                    if (rq.evt == null)
                        rq.evt = new AutoResetEvent(false);
                    // A response processed after the 5000 ms limit still signals the event, but
                    // this call has already returned device_timeout.
                    if (!rq.evt.WaitOne(5000, false))
                    {
                        error = EError.device_timeout;
                    }
                    else
                    {
                        CLogger.Info("CMonitor.waitResponseEvent  domain {0} id {1} success", m_domain.Name, requestId);
                    }
                }
                else
                {
                    CLogger.Info("CMonitor.waitResponseEvent  domain {0} id {1} failed not KEY", m_domain.Name, requestId);
                    error = EError.device_timeout;
                }
            }
            catch (Exception e)
            {
                LogError(e, " waitEvent  ");
                error = EError.@internal;
            }
            return error;
        }

        /// <summary>
        /// Checks the PDU against seventeen event kinds in a fixed order and returns the
        /// MonitorCrossRefID of the first kind it carries. The ref parameter is only read.
        /// </summary>
        public string getCrossRefId(ref EventPDU m_pdu)
        {
            if (m_pdu.IsBackInServiceEvent())
                return ((BackInServiceEvent)m_pdu.BackInServiceEvent).MonitorCrossRefID;
            else if (m_pdu.IsServiceInitiatedEvent())
                return ((ServiceInitiatedEvent)m_pdu.ServiceInitiatedEvent).MonitorCrossRefID;
            else if (m_pdu.IsOriginatedEvent())
                return ((OriginatedEvent)m_pdu.OriginatedEvent).MonitorCrossRefID;
            else if (m_pdu.IsDeliveredEvent())
                return ((DeliveredEvent)m_pdu.DeliveredEvent).MonitorCrossRefID;
            else if (m_pdu.IsEstablishedEvent())
                return ((EstablishedEvent)m_pdu.EstablishedEvent).MonitorCrossRefID;
            else if (m_pdu.IsCallClearedEvent())
                return ((CallClearedEvent)m_pdu.CallClearedEvent).MonitorCrossRefID;
            else if (m_pdu.IsConnectionClearedEvent())
                return ((ConnectionClearedEvent)m_pdu.ConnectionClearedEvent).MonitorCrossRefID;
            else if (m_pdu.IsHeldEvent())
                return ((HeldEvent)m_pdu.HeldEvent).MonitorCrossRefID;
            else if (m_pdu.IsConferencedEvent())
                return ((ConferencedEvent)m_pdu.ConferencedEvent).MonitorCrossRefID;
            else if (m_pdu.IsDivertedEvent())
                return ((DivertedEvent)m_pdu.DivertedEvent).MonitorCrossRefID;
            else if (m_pdu.IsFailedEvent())
                return ((FailedEvent)m_pdu.FailedEvent).MonitorCrossRefID;
            else if (m_pdu.IsOfferedEvent())
                return ((OfferedEvent)m_pdu.OfferedEvent).MonitorCrossRefID;
            else if (m_pdu.IsOutOfServiceEvent())
                return ((OutOfServiceEvent)m_pdu.OutOfServiceEvent).MonitorCrossRefID;
            else if (m_pdu.IsQueuedEvent())
                return ((QueuedEvent)m_pdu.QueuedEvent).MonitorCrossRefID;
            else if (m_pdu.IsRetrievedEvent())
                return ((RetrievedEvent)m_pdu.RetrievedEvent).MonitorCrossRefID;
            else if (m_pdu.IsTransferedEvent())
                return ((TransferedEvent)m_pdu.TransferedEvent).MonitorCrossRefID;
            else if (m_pdu.IsForwardingEvent())
                return ((ForwardingEvent)m_pdu.ForwardingEvent).MonitorCrossRefID;
            // Event kinds not listed above return null, so callers must treat null as having no
            // cross reference.
            return null;
        }

        /// <summary>
        /// Entry point for a decoded PDU. Responses go to DecodeCSTAp3Ed3XmlreturnResult with the
        /// invoke id so the pending request can be completed, and events go to the device's event
        /// handler. A PDU that is neither returns null.
        /// </summary>
        public Device DecodeCSTAp3Ed3Xml(string providerId, string device, long invokeId, ref PDU m_pdu)
        {
            if (m_pdu.IsResponse())
            {
                ServiceResponsePDU resp = m_pdu.Response;
                return DecodeCSTAp3Ed3XmlreturnResult(providerId, device, invokeId, ref resp);
            }
            else if (m_pdu.IsEvent())
            {
                EventPDU objPdu = m_pdu.Event;
                return DecodeCSTAp3Ed3XmlEvent(providerId, device, ref objPdu);
            }
            return null;
        }

        /// <summary>
        /// Used by OnProviderEvent. Looks the device up by name and passes the event to its
        /// onCSTAp3Ed3XmlEventReportArgument; an unknown name makes the call a no-op that returns
        /// null. providerId is not used. Exceptions from the device handler go to the event trace,
        /// and the device is still returned.
        /// </summary>
        public Device DecodeCSTAp3Ed3XmlInvoke(string providerId, string device, ref EventPDU m_pdu)
        {
            Device m_device = null;
            try
            {
                m_device = Devices[device] as Device;
                if (m_device != null && m_device != null)
                {
                    m_device.onCSTAp3Ed3XmlEventReportArgument(m_pdu);
                }
            }
            catch (Exception e)
            {
                ClTraceEvt.WriteEvt("DecodeCSTAp3Ed3XmlEvent", EventLogEntryType.Error, m_domain.Name, e.Message, e.Source, e.StackTrace);
            }
            return m_device;
        }

        /// <summary>
        /// Behaves like DecodeCSTAp3Ed3XmlInvoke; DecodeCSTAp3Ed3Xml calls it for the event branch.
        /// </summary>
        public Device DecodeCSTAp3Ed3XmlEvent(string providerId, string device, ref EventPDU m_pdu)
        {
            Device m_device = null;
            try
            {
                m_device = Devices[device] as Device;

                if (m_device != null)
                {
                    m_device.onCSTAp3Ed3XmlEventReportArgument(m_pdu);
                }
            }
            catch (Exception e)
            {
                ClTraceEvt.WriteEvt("DecodeCSTAp3Ed3XmlEvent", EventLogEntryType.Error, m_domain.Name, e.Message, e.Source, e.StackTrace);
            }
            return m_device;
        }

        /// <summary>
        /// Applies a service response to the named device, then completes the pending request for
        /// invokeId. Only the monitor start, monitor stop and forwarding branches change anything;
        /// error codes, system status and make-call responses only look up the device.
        /// removeDeviceRequest is the last step of the try, so a response that throws while being
        /// applied leaves its waiter to time out after five seconds.
        /// </summary>
        public Device DecodeCSTAp3Ed3XmlreturnResult(string providerId, string device, long invokeId, ref ServiceResponsePDU m_pdu)
        {
            Device m_device = null;
            try
            {
                if (m_pdu.IsCSTAErrorCode())
                {
                    string m_data = m_pdu.CSTAErrorCode; // Error report

                    m_device = Devices[device] as Device;
                    if (m_device != null)
                    {
                    }
                }
                else if (m_pdu.IsMonitorStartResponse())
                {
                    // The cross reference id is read from the response's printable value.
                    // m_evtServiceCx is set whether or not the device is known, so any monitor
                    // start response releases a waiter on that event.
                    string crossId = ((Daltatia.Asn1RT.Asn1Type)((MonitorStartResponse)m_pdu.MonitorStartResponse).monitorCrossRefID()).PrintableValue;
                    m_device = Devices[device] as Device;
                    if (m_device != null && m_device.m_CrossId != null)
                    {
                        if (m_device.m_CrossId != crossId)
                        {
                        }
                    }
                    m_evtServiceCx.Set();
                }
                else if (m_pdu.IsMonitorStopResponse())
                {
                    string m_data = m_pdu.MonitorStopResponse;
                    m_device = Devices[device] as Device;
                    if (m_device != null)
                    {
                        // Clears the device's stored cross reference id after a stop response.
                        m_device.m_CrossId = null;
                    }
                }
                else if (m_pdu.IsRequestSystemStatusResponse())
                {
                    string m_data = m_pdu.RequestSystemStatusResponse;
                    m_device = (Device)(Devices[device]);
                    if (m_device != null)
                    {
                    }
                }
                else if (m_pdu.IsMakeCallResponse())
                {
                    string m_data = m_pdu.MakeCallResponse;
                    m_device = Devices[device] as Device;
                    if (m_device != null)
                    {
                    }
                }
                else if (m_pdu.IsConsultationCallResponse())
                {
                }
                else if (m_pdu.IsSetForwardingResponse())
                {
                    // Set and get forwarding responses are both read as GetForwardingResponse and
                    // are decoded the same way.
                    GetForwardingResponse fwdPDU = m_pdu.SetForwardingResponse;
                    m_device = Devices[device] as Device;
                    // A fresh CForwardInfo replaces the device's previous one, so a forwarding
                    // type missing from the list is left at its default instead of keeping an
                    // older value.
                    var myForInfo = new CForwardInfo();
                    if (m_device != null)
                    {
                        ForwardList forwardList = (ForwardList)fwdPDU.ForwardingList;
                        int nb = forwardList.ForwardListItem_list.Count;
                        // Count is the number of list items, active or not, and only items with
                        // ForwardStatus true fill a field. Example: immediate to 2001 (active),
                        // busy to 2002 (inactive) and noAns to 2003 (active) give Count 3, Imm
                        // 2001, NoAns 2003, with Busy unset. If two active items share a type, the
                        // later one wins.
                        myForInfo.Count = nb;
                        for (var i = 0; i < nb; i++)
                        {
                            ForwardListItem item = (ForwardListItem)forwardList.ForwardListItem_list[i];
                            if (item.ForwardStatus == true)
                            {
                                // Forwarding types not listed in this switch are skipped.
                                switch (item.ForwardingType)
                                {
                                    case TForwardingType.forwardBusyExt:
                                        myForInfo.BusyExt = ((DeviceID)item.ForwardDN).Number;
                                        break;
                                    case TForwardingType.forwardBusyInt:
                                        myForInfo.BusyInt = ((DeviceID)item.ForwardDN).Number;
                                        break;
                                    case TForwardingType.forwardBusy:
                                        myForInfo.Busy = ((DeviceID)item.ForwardDN).Number;
                                        break;
                                    case TForwardingType.forwardImmediate:
                                        myForInfo.Imm = ((DeviceID)item.ForwardDN).Number;
                                        break;
                                    case TForwardingType.forwardImmExt:
                                        myForInfo.ImmExt = ((DeviceID)item.ForwardDN).Number;
                                        break;
                                    case TForwardingType.forwardImmInt:
                                        myForInfo.ImmInt = ((DeviceID)item.ForwardDN).Number;
                                        break;
                                    case TForwardingType.forwardNoAns:
                                        myForInfo.NoAns = ((DeviceID)item.ForwardDN).Number;
                                        break;
                                    case TForwardingType.forwardNoAnsExt:
                                        myForInfo.NoAnsExt = ((DeviceID)item.ForwardDN).Number;
                                        break;
                                    case TForwardingType.forwardNoAnsInt:
                                        myForInfo.NoAnsInt = ((DeviceID)item.ForwardDN).Number;
                                        break;
                                }
                            }
                        }
                        if (m_device != null)
                            m_device.m_forwardInfo = myForInfo;
                    }
                }
                else if (m_pdu.IsGetForwardingResponse())
                {
                    GetForwardingResponse fwdPDU = m_pdu.GetForwardingResponse;
                    m_device = Devices[device] as Device;
                    // Decoded the same way as the set branch above, with the same Count and
                    // ForwardStatus rules.
                    var myForInfo = new CForwardInfo();
                    if (m_device != null)
                    {
                        ForwardList forwardList = (ForwardList)fwdPDU.ForwardingList;
                        int nb = forwardList.ForwardListItem_list.Count;
                        myForInfo.Count = nb;
                        for (var i = 0; i < nb; i++)
                        {
                            ForwardListItem item = (ForwardListItem)forwardList.ForwardListItem_list[i];
                            if (item.ForwardStatus == true)
                            {
                                switch (item.ForwardingType)
                                {
                                    case TForwardingType.forwardBusyExt:
                                        myForInfo.BusyExt = ((DeviceID)item.ForwardDN).Number;
                                        break;
                                    case TForwardingType.forwardBusyInt:
                                        myForInfo.BusyInt = ((DeviceID)item.ForwardDN).Number;
                                        break;
                                    case TForwardingType.forwardBusy:
                                        myForInfo.Busy = ((DeviceID)item.ForwardDN).Number;
                                        break;
                                    case TForwardingType.forwardImmediate:
                                        myForInfo.Imm = ((DeviceID)item.ForwardDN).Number;
                                        break;
                                    case TForwardingType.forwardImmExt:
                                        myForInfo.ImmExt = ((DeviceID)item.ForwardDN).Number;
                                        break;
                                    case TForwardingType.forwardImmInt:
                                        myForInfo.ImmInt = ((DeviceID)item.ForwardDN).Number;
                                        break;
                                    case TForwardingType.forwardNoAns:
                                        myForInfo.NoAns = ((DeviceID)item.ForwardDN).Number;
                                        break;
                                    case TForwardingType.forwardNoAnsExt:
                                        myForInfo.NoAnsExt = ((DeviceID)item.ForwardDN).Number;
                                        break;
                                    case TForwardingType.forwardNoAnsInt:
                                        myForInfo.NoAnsInt = ((DeviceID)item.ForwardDN).Number;
                                        break;
                                }
                            }
                        }
                        if (m_device != null)
                            m_device.m_forwardInfo = myForInfo;
                    }
                }
                // Runs for every response type that did not throw and signals the waiter for
                // invokeId; removeDeviceRequest ignores ids that have no pending entry.
                removeDeviceRequest(invokeId);
            }
            catch (Exception e)
            {
                ClTraceEvt.WriteEvt("DecodeCSTAp3Ed3XmlEvent", EventLogEntryType.Error, m_domain.Name, e.Message, e.Source, e.StackTrace);
            }
            return m_device;
        }

        /// <summary>
        /// Returns the m_Id of the first provider whose PBX type is ast, or null when there is
        /// none. Hashtable enumeration order is not defined, so when there are several such
        /// providers, which one is picked is not fixed.
        /// </summary>
        private String getCtiProvider()
        {
            String id = null;
            foreach (CGenericProvider provider in genericProvider.Values)
            {
                if (provider.m_pbxType == EPbxType.ast)
                {
                    id = provider.m_Id;
                    break;
                }
            }
            return id;
        }
        /// <summary>
        /// Matches portId against each provider's PBX link Guid and returns the first match, or
        /// null.
        /// </summary>
        private CGenericProvider findProviderByNumber(string portId)
        {
            CGenericProvider result = null;
            foreach (CGenericProvider provider in genericProvider.Values)
            {
                if (provider.m_pbxLink.Guid == portId)
                {
                    result = provider;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Binds a device to the AST provider chosen by getCtiProvider and returns that provider's
        /// id. With no AST provider it sets invalid_provider on the device and returns null. The id
        /// is used as the key into genericProvider, which Init fills by PBX link Guid, so the
        /// lookup depends on m_Id matching that Guid. bInit is not used.
        /// </summary>
        public string GetMyProvider(IGenericDevice genericDevice, bool bInit)
        {

            // Direct cast: the generic device passed in must be a Device.
            Device device = (Device)genericDevice;
            CLogger.Info("CMonitor.GetMyProvider.1 {0}", genericDevice.m_UserName);
            device.m_cpNumber = getCtiProvider();
            CLogger.Info("CMonitor.GetMyProvider device {0} number {1}", device.m_Device , device.m_cpNumber);
            if (device.m_cpNumber == null)
            {
                device.m_LastError = EServerError.invalid_provider;
                return device.m_cpNumber;
            }
            (genericProvider[device.m_cpNumber] as CGenericProvider).AddDevice(device.m_Device);
            device.m_provider = (IGenericProvider)(genericProvider[device.m_cpNumber] as IProvider);
            device.m_pbxType = device.m_provider.m_pbxType;
            device.m_PbxVersion = device.m_provider.m_PbxVersion;
            device.m_ProtocolSubType = device.m_provider.m_ProtocolSubType;

            return device.m_cpNumber;
        }


        #region MonitorInterface


        /// <summary>
        /// Each IGenericMonitor member here is an explicit implementation that calls the
        /// CGenericMonitor version through base. A base call is non-virtual, so if this class
        /// declares an override of the same method, the interface does not reach that override.
        /// </summary>
        EError IGenericMonitor.AlternateCall(string szActiveCall, string szActiveDev, string szHeldCall, string szHeldDev)
        {
            return base.AlternateCall(szActiveCall, szActiveDev, szHeldCall, szHeldDev);
        }

        EError IGenericMonitor.AlternateCallActive(string szDevice)
        {
            return base.AlternateCallActive(szDevice);
        }

        EError IGenericMonitor.AcceptOfferingCall(string szCall, string szDevice)
        {
            return base.AcceptOfferingCall(szCall, szDevice);
        }

        EError IGenericMonitor.AcceptOfferingCallWithForwardInfo(string szCall, string szDevice, string szForwardNumber, int delay)
        {
            return base.AcceptOfferingCallWithForwardInfo(szCall, szDevice, szForwardNumber, delay);
        }

        EError IGenericMonitor.AnswerCall(string szCall, string szDevice)
        {
            return base.AnswerCall(szCall, szDevice);
        }

        EError IGenericMonitor.AnswerCallQueued(string szDevice)
        {
            return base.AnswerCallQueued(szDevice);
        }

        EError IGenericMonitor.AutoAnswerCallFrom(string szDevice, string szFrom)
        {
            return base.AutoAnswerCallFrom(szDevice, szFrom);
        }

        EError IGenericMonitor.AutoAnswerCallFrom2(string szDevice, string szFrom, string szCaller)
        {
            return base.AutoAnswerCallFrom2(szDevice, szFrom, szCaller);
        }

        EError IGenericMonitor.ClearConnectionActive(string szDevice)
        {
            return base.ClearConnectionActive(szDevice);
        }

        EError IGenericMonitor.ClearConnection(string szCall, string szDevice)
        {
            return base.ClearConnection(szCall, szDevice);
        }

        EError IGenericMonitor.ConferenceClearConnection(string szCall, string szDevice, string szOtherDevice)
        {
            return base.ConferenceClearConnection(szCall, szDevice, szOtherDevice);
        }

        EError IGenericMonitor.ConferenceCall(string szActiveCall, string szActiveDev, string szHeldCall, string szHeldDev)
        {
            return base.ConferenceCall(szActiveCall, szActiveDev, szHeldCall, szHeldDev);
        }

        EError IGenericMonitor.ConferenceCallActive(string szDevice)
        {
            return base.ConferenceCallActive(szDevice);
        }

        EError IGenericMonitor.ConsultationCall(string szCall, string szDevice, string szTo)
        {
            return base.ConsultationCall(szCall, szDevice, szTo);
        }

        EError IGenericMonitor.ConsultationCallActive(string szDevice, string szTo)
        {
            return base.ConsultationCallActive(szDevice, szTo);
        }

        EError IGenericMonitor.DivertCall(string szCall, string szDevice, string szTo)
        {
            return base.DivertCall(szCall, szDevice, szTo);
        }

        EError IGenericMonitor.DivertCallActive(string szDevice, string szTo)
        {
            return base.DivertCallActive(szDevice, szTo);
        }

        EError IGenericMonitor.DivertCallQueued(string szDevice, string szTo)
        {
            return base.DivertCallQueued(szDevice, szTo);
        }

        EError IGenericMonitor.IntrudeConnectionActive(string szDevice)
        {
            return base.IntrudeConnectionActive(szDevice);
        }

        EError IGenericMonitor.IntrudeConnection(string szCall, string szDevice)
        {
            return base.IntrudeConnection(szCall, szDevice);
        }

        EError IGenericMonitor.HoldCall(string szCall, string szDevice)
        {
            return base.HoldCall(szCall, szDevice);
        }

        EError IGenericMonitor.HoldCallActive(string szDevice)
        {
            return base.HoldCallActive(szDevice);
        }

        EError IGenericMonitor.MakeCallTovmNumber(string szDevice)
        {
            return base.MakeCallTovmNumber(szDevice);
        }

        EError IGenericMonitor.MakeCall(string szDevice, string szTo)
        {
            return base.MakeCall(szDevice, szTo);
        }

        EError IGenericMonitor.MakeCallWithID(string szDevice, string szTo, string id)
        {
            return base.MakeCallWithID(szDevice, szTo, id);
        }

        EError IGenericMonitor.Bis(string szDevice)
        {
            return base.Bis(szDevice);
        }

        string IGenericMonitor.GetBisNumber(string szDevice)
        {
            return base.GetBisNumber(szDevice);
        }

        EError IGenericMonitor.InterceptCall(string szDevice, string szTo)
        {
            return base.InterceptCall(szDevice, szTo);
        }

        EError IGenericMonitor.ReconnectCall(string szCall, string szDevice)
        {
            return base.ReconnectCall(szCall, szDevice);
        }

        EError IGenericMonitor.ReconnectCallActive(string szDevice)
        {
            return base.ReconnectCallActive(szDevice);
        }

        EError IGenericMonitor.RetrieveCall(string szCall, string szDevice)
        {
            return base.RetrieveCall(szCall, szDevice);
        }

        EError IGenericMonitor.RetrieveCallHeld(string szDevice)
        {
            return base.RetrieveCallHeld(szDevice);
        }

        EError IGenericMonitor.RejectOfferingCall(string szCall, string szDevice)
        {
            return base.RejectOfferingCall(szCall, szDevice);
        }

        EError IGenericMonitor.SingleStepTransfer(string szCall, string szDevice, string szTo)
        {
            return base.SingleStepTransfer(szCall, szDevice, szTo);
        }

        EError IGenericMonitor.SingleStepTransferActive(string szDevice, string szTo)
        {
            return base.SingleStepTransferActive(szDevice, szTo);
        }

        EError IGenericMonitor.TransferCall(string szCall, string szDevice, string szHeldCall, string szHeldDevice)
        {
            return base.TransferCall(szCall, szDevice, szHeldCall, szHeldDevice);
        }

        EError IGenericMonitor.TransferCallActive(string szDevice)
        {
            return base.TransferCallActive(szDevice);
        }

        EError IGenericMonitor.ParkCall(string szCall, string szDevice, string szTo)
        {
            return base.ParkCall(szCall, szDevice, szTo);
        }

        EError IGenericMonitor.ParkCallActive(string szDevice, string szTo)
        {
            return base.ParkCallActive(szDevice, szTo);
        }

        EError IGenericMonitor.SendFacility(string szDevice, string prefix, string szArg)
        {
            return base.SendFacility(szDevice, prefix, szArg);
        }

        EError IGenericMonitor.SetAgentState(string szDevice, string agentID, int p)
        {
            return base.SetAgentState(szDevice, agentID, p);
        }

        EError IGenericMonitor.AgentLogin(string szDevice, string agentDevice, string agentID, string agentGroup, string password)
        {
            return base.AgentLogin(szDevice, agentDevice, agentID, agentGroup, password);
        }

        EError IGenericMonitor.AgentLogout(string szDevice, string agentID, string password)
        {
            return base.AgentLogout(szDevice, agentID, password);
        }

        EError IGenericMonitor.SnapshotDevice(string szDevice)
        {
            return base.SnapshotDevice(szDevice);
        }

        EError IGenericMonitor.DivertCallFromQueue(string szCall, string szDevice, string szTo)
        {
            return base.DivertCallFromQueue(szCall, szDevice, szTo);
        }

        /// <summary>
        /// The out Id is assigned directly by the base call.
        /// </summary>
        EError IGenericMonitor.QueryDevice(string szDevice, short intFeature, out long Id)
        {
            return base.QueryDevice(szDevice, intFeature, out Id);
        }

        /// <summary>
        /// Returns the base result unchanged; in this class, a device's m_forwardInfo is refreshed
        /// from forwarding responses in DecodeCSTAp3Ed3XmlreturnResult.
        /// </summary>
        CForwardInfo IGenericMonitor.QueryDeviceForwardInfo(string szDevice)
        {
            return base.QueryDeviceForwardInfo(szDevice);
        }

        EError IGenericMonitor.SetForward(string szDevice, short intFeature, short intForwardType, string szForwardNum, out long Id)
        {
            return base.SetForward(szDevice, intFeature, intForwardType, szForwardNum, out Id);
        }

        CForwardInfo IGenericMonitor.SetAllForwards(string szDevice, CForwardInfo fwdToDelete, CForwardInfo fwdToSet)
        {
            return base.SetAllForwards(szDevice, fwdToDelete, fwdToSet);
        }

        EError IGenericMonitor.ForwardUpdate(string szDevice)
        {
            return base.ForwardUpdate(szDevice);
        }

        EError IGenericMonitor.SetMessageLight(string szDevice, bool bState)
        {
            return base.SetMessageLight(szDevice, bState);
        }

        int IGenericMonitor.QueryAgentState(string szDevice)
        {
            return base.QueryAgentState(szDevice);
        }

        string IGenericMonitor.GetDevicevmNumber(string szDevice)
        {
            return base.GetDevicevmNumber(szDevice);
        }

        void IGenericMonitor.WebClientSendUdpMessage(string szDevice, string szSender, string szMessage, string App)
        {
            base.WebClientSendUdpMessage(szDevice, szSender, szMessage, App);
        }

        EError IGenericMonitor.ActionSendDTMFCallActive(string szDevice, string szDTMF)
        {
            return base.ActionSendDTMFCallActive(szDevice, szDTMF);
        }

        EError IGenericMonitor.CallbackConnection(string szCall, string szDevice)
        {
            return base.CallbackConnection(szCall, szDevice);
        }

        EError IGenericMonitor.CallbackConnectionActive(string szDevice)
        {
            return base.CallbackConnectionActive(szDevice);
        }

        /// <summary>
        /// Monitor start requests are forwarded unchanged; the matching MonitorStartResponse is
        /// handled in DecodeCSTAp3Ed3XmlreturnResult, which sets m_evtServiceCx.
        /// </summary>
        EError IGenericMonitor.StartMonitor(IGenericDevice device)
        {
            return base.StartMonitor(device);
        }

        EError IGenericMonitor.StartMonitorOnly(IGenericDevice device)
        {
            return base.StartMonitorOnly(device);
        }

        EError IGenericMonitor.StartAdminMonitor(IGenericDevice genericDevice, string pbxLinkGuid)
        {
            return base.StartAdminMonitor(genericDevice, pbxLinkGuid);
        }

        EError IGenericMonitor.StopMonitor(IGenericDevice device)
        {
            return base.StopMonitor(device);
        }

        EError IGenericMonitor.ResetMonitor(IGenericDevice genericDevice)
        {
            return base.ResetMonitor(genericDevice);
        }

        EError IGenericMonitor.WebStartCTIMonitor(string szApp, string szDevice)
        {
            return base.WebStartCTIMonitor(szApp, szDevice);
        }

        EError IGenericMonitor.WebStartCTIMonitorByToken(string szApp, string tokenGuid)
        {
            return base.WebStartCTIMonitorByToken(szApp, tokenGuid);
        }

        EError IGenericMonitor.WebStopCTIMonitorByToken(string szApp, string tokenGuid)
        {
            return base.WebStopCTIMonitorByToken(szApp, tokenGuid);
        }

        EError IGenericMonitor.WebResetCTIMonitorByToken(string szApp, string tokenGuid)
        {
            return base.WebResetCTIMonitorByToken(szApp, tokenGuid);
        }

        EError IGenericMonitor.WebStopCTIMonitor(string szApp, string szDevice)
        {
            return base.WebStopCTIMonitor(szApp, szDevice);
        }

        EError IGenericMonitor.WebRegisterVirtualSip(string szApp, string szDevice)
        {
            return base.WebRegisterVirtualSip(szApp, szDevice);
        }

        EError IGenericMonitor.WebUnRegisterVirtualSip(string szApp, string szDevice)
        {
            return base.WebUnRegisterVirtualSip(szApp, szDevice);
        }

        void IGenericMonitor.StartWatchDogCallThread()
        {
            base.StartWatchDogCallThread();
        }

        void IGenericMonitor.addConversationInCallLogQueue(CGenericConnection genericConnexion)
        {
            base.addConversationInCallLogQueue(genericConnexion);
        }

        /// <summary>
        /// The ref parameters are passed through by reference, so any reassignment made by the base
        /// method reaches the caller.
        /// </summary>
        void IGenericMonitor.addConversationInSpeakerUpdateQueue(ref CGenericDevice genericDevice, ref CGenericConnection genericConnexion)
        {
            base.addConversationInSpeakerUpdateQueue(ref genericDevice, ref genericConnexion);
        }

        void IGenericMonitor.addQueueConversationInSpeakerUpdateQueue(ref CGenericDevice genericDevice, ref CGenericConnection genericConnexion)
        {
            base.addQueueConversationInSpeakerUpdateQueue(ref genericDevice, ref genericConnexion);
        }

        EError IGenericMonitor.SetNextActionCall(string szCall, string szDevice, string szAction)
        {
            return base.SetNextActionCall(szCall, szDevice, szAction);
        }

        EError IGenericMonitor.SetNextActionCallActive(string szDevice, string szAction)
        {
            return base.SetNextActionCallActive(szDevice, szAction);
        }

        string IGenericMonitor.GetNextActionCall(string szCall, string szDevice)
        {
            return base.GetNextActionCall(szCall, szDevice);
        }

        string IGenericMonitor.GetNextActionCallActive(string szDevice)
        {
            return base.GetNextActionCallActive(szDevice);
        }

        EError IGenericMonitor.WebStartCTIMonitor(string szApp, string szDevice, string szIpClient, int iPort, int iAlertType)
        {
            return base.WebStartCTIMonitor(szApp, szDevice, szIpClient, iPort, iAlertType);
        }

        EError IGenericMonitor.WebStopVTIMonitor(string szApp, string szDevice, string szIpClient, int iPort)
        {
            return base.WebStopVTIMonitor(szApp, szDevice, szIpClient, iPort);
        }

        EError IGenericMonitor.StopMonitor(string genericDevice)
        {
            return base.StopMonitor(genericDevice);
        }

        EError IGenericMonitor.WebResetDeviceMonitor(string szDevice)
        {
            return base.WebResetDeviceMonitor(szDevice);
        }

        /// <summary>
        /// Forwarded to the base shutdown. The static astProviders map is not changed here, so
        /// other monitors sharing a CASTProvider keep it.
        /// </summary>
        void IGenericMonitor.Shutdown()
        {
            base.Shutdown();
        }

        /// <summary>
        /// Both the getter and the setter go straight to the base MonitorType property.
        /// </summary>
        EMonitorType IGenericMonitor.MonitorType { get => base.MonitorType; set => base.MonitorType = value; }

        /// <summary>
        /// Device set queries and selection are forwarded unchanged to the base monitor.
        /// </summary>
        CGenericDeviceSet[] IGenericMonitor.getMyDeviceSetList(string szDevice)
        {
            return base.getMyDeviceSetList(szDevice);
        }

        EError IGenericMonitor.setMyActiveDeviceSet(string device, string szId)
        {
            return base.setMyActiveDeviceSet(device, szId);
        }

        EError IGenericMonitor.setMyActiveDeviceSetByName(string device, string szName)
        {
            return base.setMyActiveDeviceSetByName(device, szName);
        }
        #endregion
    }
    #endregion
}
