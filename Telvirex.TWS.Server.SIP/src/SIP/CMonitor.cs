/*
 * Runs one domain's SIP monitor. It binds the domain's PBX links to provider objects and starts
 * virtual SIP devices for eligible users and phone queues. It hands incoming CSTA events and
 * responses to the Device stored under the reported number, and tracks pending requests so a
 * caller can wait up to five seconds for a reply. The static providers map is shared by every
 * monitor in the process, with one CSIPProvider per trimmed PBX domain; Devices, virtualSipDevice
 * and the request maps belong to one monitor. Init must run before Start, because Start and the
 * event handlers read the domain and the provider table that Init stores.
 */
using System;
using System.Collections;
using Telvirex.TWS.GenericClass;
using Daltatia.Asn1RT;
using System.Threading;
using System.Collections.Concurrent;
using Newtonsoft.Json;
using TWS_Logger;
using CSTAp3XMLEd3.PDUS;
using CSTAp3XMLEd3.Ed3;
using RaldaNo;
using System.Diagnostics;
using Daltatia.Asn1RT.Type;
using TWS_Context;
using DorsaLix;
using SIPSorcery.Net;
using System.Linq;

namespace Telvirex.TWS.Server.SIP
{
	public partial class CMonitor : CGenericMonitor, IMonitor, IGenericMonitor
	{
		ExtendedXerDecoder xerDecoder = new ExtendedXerDecoder();

		/// <summary>
		/// Pending requests keyed by request id. Each entry carries an AutoResetEvent that
		/// removeDeviceRequest sets and waitResponseEvent waits on. Entries created with
		/// waitResponse set stay in the map after the reply, so their response can still be read
		/// through findDeviceRequest.
		/// </summary>
		private ConcurrentDictionary<long, CRequestQueue> deviceRequests;
		private ConcurrentDictionary<long, CRequestQueue> serviceRequests;
		/// <summary>
		/// Static, so every CMonitor in the process shares it. It is keyed by the trimmed PBX
		/// domain of a link, and each CSIPProvider in turn holds the per-domain CProvider objects
		/// keyed by domain Guid. The first monitor constructed creates it, and later monitors reuse
		/// it.
		/// </summary>
		private static ConcurrentDictionary<string, CSIPProvider> providers = null;
		/// <summary>
		/// Created lazily in the constructor in the same way as providers, and likewise shared by
		/// all monitors.
		/// </summary>
		private static ConcurrentDictionary<string, CSIPProvider> providers_SIPTrunk = null;

		/// <summary>
		/// Starts the virtual SIP device for one number while holding the monitor lock for the
		/// whole call, including the half-second pause. It returns FAIL only when an exception is
		/// thrown. An unknown number, a number already in virtualSipDevice, or a start that reports
		/// failure all still return SUCCESS and are visible only in the logs.
		/// </summary>
		public RaldaNo.EError WebRegisterVirtualSip(string szApp, string szDevice)
		{
			lock (this)
			{
				try
				{
					ClTrace.WriteLine(LOG_INFO.WEB_REGISTER_VIRTUAL_SIP, m_domain.Name, szApp, szDevice);

					Device device = (Device)Devices[szDevice];

					if (device != null)
					{
						if (!virtualSipDevice.Contains(szDevice))
						{
							bool success = device.StartVirtualSipDevice(device);

							// The pause runs while the lock on this monitor is still held, so
							// other register and unregister calls wait behind it. onProviderEvent
							// also waits here, for up to its one-second TryEnter limit.
							Thread.Sleep(500);

							// The number is recorded only when the start reports success, so a
							// failed device is tried again on the next register call.
							if (success)
							{
								virtualSipDevice.Add(szDevice);
							}
						}
						else
						{
							CLogger.Debug(LOG_DEBUG.DEVICE_ALREADY_SETUP, m_domain.Name, szApp, szDevice);
						}
					}
					else
					{
						CLogger.Debug(LOG_DEBUG.DEVICE_NOT_EXIST, m_domain.Name, szApp, szDevice);
					}
				}
				catch (Exception e)
				{
					base.writeException(e, LOG_ERROR.WEB_REGISTER_VIRTUAL_SIP, szDevice);
					return RaldaNo.EError.FAIL;
				}
			}

			return RaldaNo.EError.SUCCESS;
		}

		/// <summary>
		/// The number is taken out of virtualSipDevice before the device is stopped, so the next
		/// register call starts the device again. The stop is issued even when the number was never
		/// registered. An unknown number still returns SUCCESS, and only an exception returns FAIL.
		/// </summary>
		public RaldaNo.EError WebUnRegisterVirtualSip(string szApp, string szDevice)
		{
			lock (this)
			{
				try
				{
					ClTrace.WriteLine(LOG_INFO.WEB_UNREGISTER_VIRTUAL_SIP, m_domain.Name, szApp, szDevice);

					if (virtualSipDevice != null && virtualSipDevice.Contains(szDevice))
					{
						virtualSipDevice.Remove(szDevice);
					}

					Device device = (Device)Devices[szDevice];

					if (device != null)
					{
						device.StopVirtualSipDevice(device);
					}
				}
				catch (Exception e)
				{
					base.writeException(e, LOG_ERROR.WEB_UNREGISTER_VIRTUAL_SIP, szDevice);
					return RaldaNo.EError.FAIL;
				}
			}

			return RaldaNo.EError.SUCCESS;
		}

		/// <summary>
		/// Reads the contacts that are users of this domain and whose first device has Type 1 and
		/// the SIPSERVER201 protocol. Each such softphone that is not supervised and not yet in
		/// virtualSipDevice is started, followed by a half-second pause, and its number is recorded
		/// only on success. An empty userGuid processes every match. A given userGuid limits the
		/// work to that contact and returns true right after it, and also returns true when no
		/// contact matches. An exception returns false, and devices already started stay running.
		/// </summary>
		public bool AutoStartSIPMonitor(string userGuid = "")
		{
			CLogger.Info("");
			try
			{
				IQueryable<DorsaLix.CContact> items = CContext.Database.Queryable<CContact>();
				Device virtualDevice;
				// Only the first entry of each contact's Devices list is considered, both in this
				// filter and in the loop below. ToList runs the query once before any device is
				// started.
				foreach (var contact in items.Where(p => p.IsUser && p.DomainGuid == m_domain.Guid && p.Devices != null && p.Devices[0].Type == 1 && p.Devices[0].Protocole == RaldaNo.EProtocol.SIPSERVER201)
					.ToList<CContact>())
				{
					if (String.IsNullOrEmpty(userGuid) || contact.Guid == userGuid)
					{
						CDevice device = contact.Devices[0];
						// This check makes repeated calls idempotent for numbers already started;
						// a number leaves virtualSipDevice only through unregister or
						// StopUserSIPMonitor.
						if (device != null && device.IsSoftphoneNotSupervised && !virtualSipDevice.Contains(device.Number))
						{
							virtualDevice = (Device)Devices[device.Number];
							// A number with no Device yet gets a new SIP_PAGESERVER device bound
							// to a fresh CGenericApplication. An existing Device, such as one kept
							// by StopUserSIPMonitor with update, only reloads its properties.
							if (virtualDevice == null)
							{
								CGenericApplication _genericApplication = new CGenericApplication(this, m_genericEventProvider);
								virtualDevice = Devices.createDevice(device.Number, m_domain, RaldaNo.EServiceDeviceType.SIP_PAGESERVER, ref _genericApplication) as Device;
							}
							else
							{
								virtualDevice.getMyProperties();
							}

							bool success = virtualDevice.StartVirtualSipDevice(virtualDevice);

							Thread.Sleep(500);

							if (success)
							{
								virtualSipDevice.Add(device.Number);
							}
						}
						// With a target user, processing stops after the first matching contact,
						// even if that contact's device was skipped by the checks above.
						if (!String.IsNullOrEmpty(userGuid) && contact.Guid == userGuid)
						{
							return true;
						}
					}
				}
			}
			catch (Exception e)
			{
				writeException(e, LOG_ERROR.AUTOSTART_SIP_MONITOR);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Stops the virtual device of the first Device whose m_UserGuid matches, and drops its
		/// number from virtualSipDevice. Without update, the Device is also removed from Devices.
		/// With update, the Device is kept, and after a two-second pause AutoStartSIPMonitor is run
		/// for the same user. It finds the kept Device, reloads its properties and starts it again,
		/// provided the contact still qualifies. The result of that restart does not affect the
		/// return code.
		/// </summary>
		public RaldaNo.EError StopUserSIPMonitor(String szUserGuid, bool update = false)
		{
			EError returnCode = EError.SUCCESS;

			try
			{
				ClTrace.WriteLine(LOG_INFO.SIP_STOP_USER, szUserGuid);

				lock (Devices)
				{
					// Walking by index from the end lets Devices.Remove run without shifting the
					// entries not yet visited. The loop also stops at the first match, so a user
					// owning several devices has only one of them stopped.
					for (int i = Devices.Count - 1; i >= 0; --i)
					{
						Device device = (Device)Devices.GetByIndex(i);

						if (device.m_UserGuid == szUserGuid)
						{
							device.StopVirtualSipDevice(device);

							if (!update)
							{
								Devices.Remove(device.m_Device);
							}

							virtualSipDevice.Remove(device.m_Device);

							break;
						}
					}

					// The pause and the restart run inside the lock on Devices, so other code that
					// locks Devices waits for at least two seconds.
					if (update)
					{
						Thread.Sleep(2000);  // waiting deconnection of provider

						AutoStartSIPMonitor(szUserGuid);
					}
				}
			}
			catch (Exception e)
			{
				base.writeException(e, LOG_ERROR.SIP_STOP_USER, string.Empty);
				return EError.FAIL;
			}

			return returnCode;
		}

		/// <summary>
		/// CXerDecoder._Init runs on every construction. Devices and both request maps are new for
		/// each monitor, while the two static provider maps are created only when still null, so
		/// later monitors reuse the ones already created.
		/// </summary>
		public CMonitor(EMonitorType monitorType) : base(monitorType)
		{
			CXerDecoder._Init();

			Devices = new CDeviceList();
			deviceRequests = new ConcurrentDictionary<long, CRequestQueue>();
			serviceRequests = new ConcurrentDictionary<long, CRequestQueue>();

			if (providers == null)
			{
				providers = new ConcurrentDictionary<string, CSIPProvider>();
			}
			if (providers_SIPTrunk == null)
			{
				providers_SIPTrunk = new ConcurrentDictionary<string, CSIPProvider>();
			}
		}

		/// <summary>
		/// Returns the number of PBX links passed in, not the number of providers that were
		/// actually built: a link whose setup throws is logged and skipped, but it is still
		/// counted. With no links, it returns 0 before genericProvider is created. An exception
		/// outside the per-link loop also returns 0.
		/// </summary>
		public int Init(ref CGenericEventProvider genericEventProvider, CDomain domain, CPbxLink[] pbxLinks)
		{
			m_domain = domain;
			CLogger.Info(LOG_INFO.MONITOR_INIT, m_domain.Guid, m_domain.Name);

			try
			{
				base.Init(genericEventProvider, m_domain);

				m_ProviderLength = (pbxLinks != null) ? pbxLinks.Length : 0;
				if (m_ProviderLength == 0)
				{
					return m_ProviderLength;
				}

				genericProvider = new Hashtable();
				CProvider provider = null;
				CSIPProvider cloudProvider = null;

				// pbxLinks has at least one entry here, so the status starts as
				// ALLPROVIDERSNOTAVAIL until Start replaces it.
				m_Status = pbxLinks.Length > 0 ? EServerStatus.ALLPROVIDERSNOTAVAIL : EServerStatus.NOPROVIDERS;

				for (int p = 0; p < pbxLinks.Length; p++)
				{
					try
					{
						CLogger.Info(LOG_INFO.MONITOR_INIT_PBX_LINK, pbxLinks[p].Guid, pbxLinks[p].Ip, pbxLinks[p].Port, pbxLinks[p].PbxDomain, m_AuditTimer);

						// The lock spans the ContainsKey and TryAdd pair on the static map, so two
						// monitors initialising links with the same PBX domain end up with one
						// shared CSIPProvider.
						lock (providers)
						{

							// A link without a PbxDomain is keyed by its Guid, and the Guid is
							// written into the caller's link object itself. For example, a link
							// with Guid g1 and no PbxDomain shares a CSIPProvider only with other
							// links that resolve to the key g1.
							if (pbxLinks[p].PbxDomain == null)
							{
								pbxLinks[p].PbxDomain = pbxLinks[p].Guid;
							}
							if (!providers.ContainsKey(pbxLinks[p].PbxDomain.Trim()))
							{
								cloudProvider = new CSIPProvider(pbxLinks[p].Guid, pbxLinks[p]);

								providers.TryAdd(pbxLinks[p].PbxDomain.Trim(), cloudProvider);
							}
							else
							{
								cloudProvider = providers[pbxLinks[p].PbxDomain.Trim()];
							}

							// Each link gets its own CProvider for this domain, even when the
							// CSIPProvider behind it is shared with other monitors.
							provider = new CProvider(pbxLinks[p].Guid, pbxLinks[p], m_domain);

							if (provider != null)
							{
								provider.m_SendAudit = 0;
								provider.m_RecvAudit = 0;
								provider.m_AuditLost = auditLost;
								// Provider events reach onProviderEvent, restarts go to onRestart
								// and disconnections go to the base Disconnected handler.
								provider.ProviderEvent += new ProviderEventHandler(onProviderEvent);
								provider.m_RestartEvent += new RestartEvent(onRestart);
								provider.m_DisconnectedEvent += new DisconnectedEvent(base.Disconnected);
								provider.m_sipProvider = cloudProvider;

								// The key is this domain's Guid and TryAdd keeps the first entry,
								// so a second link from the same domain to the same PBX domain is
								// not registered here. It still gets its own entry in
								// genericProvider.
								cloudProvider.providers.TryAdd(provider.m_domain.Guid, provider);
							}
						}

						if (provider != null)
						{
							// Hashtable.Add throws on a duplicate link Guid. The per-link catch
							// logs the exception and the loop continues, so only the first
							// provider with a given Guid is kept.
							genericProvider.Add(pbxLinks[p].Guid, provider);
						}
					}
					catch (Exception e)
					{
						CLogger.Error(e, true);
					}
				}
			}
			catch (Exception e)
			{
				CLogger.Error(e, true);
				return 0;
			}

			return m_ProviderLength;
		}

		/// <summary>
		/// The register thread is started first, then the users' virtual devices, then the SIP
		/// phone queues. The status becomes ALLPROVIDERSAVAIL when at least one provider was built
		/// and NOPROVIDERS otherwise. The boolean result of AutoStartSIPMonitor is ignored, and
		/// only an exception makes Start return false.
		/// </summary>
		public override bool Start(bool RestoreMonitor, string pbxLinkGuid = "")
		{
			CLogger.Info(LOG_INFO.MONITOR_START, RestoreMonitor);

			try
			{
				StartVirtualSipRegisterThread(false);

				AutoStartSIPMonitor();

				// The domain's phone queues with a SIP account register as the users' devices do.
				foreach (CPhoneQueue queue in CContext.Database.Queryable<CPhoneQueue>().Where(q => q.DomainGuid == m_domain.Guid && q.Device.SipConfiguration != null).ToList())
				{
					PJSIPService.Instance.QueueManager.StartQueue(queue);
				}

				m_Status = genericProvider.Count > 0 ? EServerStatus.ALLPROVIDERSAVAIL : EServerStatus.NOPROVIDERS;
			}
			catch (Exception e)
			{
				writeException(e, LOG_ERROR.AUTOSTART_SIP_MONITOR);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Returns the stored Device for a number; the cast applies to whatever the Devices indexer
		/// yields for that key.
		/// </summary>
		public Device GetDevice(string szDevice)
		{
			return ((Device)Devices[szDevice]);
		}

		/// <summary>
		/// Each SIP_PAGESERVER device is stopped only when its last error is SERVICE_IN_PROGRESS,
		/// but every one of them is then marked SIP_RETURN_CODE_KO. Devices and virtualSipDevice
		/// are left as they are. The status is set to MONITORSTOPPED in the finally block, so it
		/// changes even if the loop throws.
		/// </summary>
		public void Shutdown()
		{
			ClTrace.WriteLine(LOG_INFO.MONITOR_SHUTDOWN);

			try
			{
				lock (Devices.SyncRoot)
				{
					foreach (DictionaryEntry elem in Devices)
					{
						if (((Device)elem.Value).m_DeviceType == RaldaNo.EServiceDeviceType.SIP_PAGESERVER)
						{
							// Without braces, only the stop call depends on this test; the next
							// line runs for every page-server device.
							if (((Device)elem.Value).m_LastError == RaldaNo.EServerError.SERVICE_IN_PROGRESS)
								((Device)elem.Value).StopVirtualSipDevice((Device)elem.Value);
							((Device)elem.Value).m_LastError = RaldaNo.EServerError.SIP_RETURN_CODE_KO;
						}
					}
				}
			}
			catch (Exception e)
			{
				CLogger.Error(e, true);
			}
			finally
			{
				m_Status = EServerStatus.MONITORSTOPPED;
			}
		}

		/// <summary>
		/// This two-argument form writes the exception twice: once as a plain error and once
		/// through ErrorLog with the given message key. The three-argument base.writeException,
		/// which takes a device as well, is a separate method.
		/// </summary>
		private void writeException(Exception e, string szLogError)
		{
			CLogger.Error(e);
			CLogger.ErrorLog("", e, LOG_DEBUG.EXCEPTION, true, szLogError, e.Message);
		}

		/// <summary>
		/// Waits at most one second for the monitor lock, which WebRegisterVirtualSip and
		/// WebUnRegisterVirtualSip also take. If the lock is not obtained, the event is logged and
		/// still processed without the lock. Only EventPDU payloads are passed on; any other PDU is
		/// dropped without a log entry. Monitor.Exit is called only when the lock was taken, since
		/// calling it otherwise would throw.
		/// </summary>
		private void onProviderEvent(object sender, ProviderEventArgs e)
		{
			bool acquired = Monitor.TryEnter(this, 1000);
			if (!acquired)
			{
				CLogger.Info(LOG_INFO.MONITOR_ON_PROVIDER_EVENT, m_domain.Name, acquired);
			}

			try
			{
				if (e.objPDU is EventPDU)
				{
					EventPDU m_pdu = e.objPDU as EventPDU;
					this.DecodeCSTAp3Ed3XmlInvoke(e.Id, e.Device, ref m_pdu);
				}
			}
			catch (Exception ex)
			{
				writeException(ex, LOG_ERROR.CSIP_PROVIDER_RECEIVE_MESSAGE);
			}
			finally
			{
				if (acquired)
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// An id that is already present keeps its existing entry and event, so a repeated add does
		/// not reset a pending wait. A new entry gets an unsignalled AutoResetEvent. It has no
		/// waitResponse flag, so removeDeviceRequest deletes it as soon as the reply arrives.
		/// </summary>
		public override void addDeviceRequest(long requestId, CGenericDevice device)
		{
			CLogger.Info(LOG_INFO.MONITOR_ADD_DEVICE_REQUEST, m_domain.Name, requestId, deviceRequests.Count);

			if (!deviceRequests.ContainsKey(requestId))
			{
				CRequestQueue t = new CRequestQueue(requestId, device, null);
				t.evt = new System.Threading.AutoResetEvent(false);
				deviceRequests.TryAdd(requestId, t);
			}
		}

		/// <summary>
		/// Same as the two-argument form, but the waitResponse flag decides whether the entry
		/// survives the reply. With true, removeDeviceRequest only signals the entry and leaves it
		/// in the map for findDeviceRequest.
		/// </summary>
		public override void addDeviceRequest(long requestId, CGenericDevice device, bool waitResponse)
		{
			CLogger.Info(LOG_INFO.MONITOR_ADD_DEVICE_REQUEST, m_domain.Name, requestId, deviceRequests.Count);

			if (!deviceRequests.ContainsKey(requestId))
			{
				CRequestQueue t = new CRequestQueue(requestId, device, null, waitResponse);
				t.evt = new System.Threading.AutoResetEvent(false);
				deviceRequests.TryAdd(requestId, t);
			}
		}

		/// <summary>
		/// The argument must be a CRequestQueue; anything else makes rq null and the log line
		/// throws. A request that arrives without an event gets a new unsignalled one, while an
		/// existing event is kept.
		/// </summary>
		public override void addDeviceRequest(object _rq)
		{
			CRequestQueue rq = _rq as CRequestQueue;
			CLogger.Info(LOG_INFO.MONITOR_ADD_DEVICE_REQUEST, m_domain.Name, rq.id, deviceRequests.Count);

			if (!deviceRequests.ContainsKey(rq.id))
			{
				if (rq.evt == null)
				{
					rq.evt = new System.Threading.AutoResetEvent(false);
				}
				deviceRequests.TryAdd(rq.id, rq);
			}
		}

		/// <summary>
		/// Signals the waiter and then deletes the entry, unless the entry was added with
		/// waitResponse, in which case it stays in the map. An unknown id is ignored.
		/// </summary>
		public override void removeDeviceRequest(long requestId)
		{
			if (deviceRequests.ContainsKey(requestId))
			{
				CRequestQueue t = deviceRequests[requestId];
				if (t.evt != null)
				{
					t.evt.Set();
				}
				if (!t.waitResponse)
				{
					deviceRequests.TryRemove(requestId, out t);
				}
			}
		}

		/// <summary>
		/// Same as the one-argument form, but for entries added with waitResponse the reply object
		/// is also stored on the entry.
		/// </summary>
		public void removeDeviceRequest(long requestId, Object response)
		{
			if (deviceRequests.ContainsKey(requestId))
			{
				CRequestQueue t = deviceRequests[requestId];
				if (t.evt != null)
				{
					t.evt.Set();
				}
				if (!t.waitResponse)
				{
					deviceRequests.TryRemove(requestId, out t);
				}
				else
				{
					t.response = response;
				}
			}
		}

		/// <summary>
		/// Returns null for an unknown id. Entries kept because of waitResponse can still be found
		/// here after their reply has arrived.
		/// </summary>
		public CRequestQueue findDeviceRequest(long requestId)
		{
			CRequestQueue retValue = null;
			if (deviceRequests.ContainsKey(requestId))
			{
				retValue = deviceRequests[requestId];
			}

			return retValue;
		}

		/// <summary>
		/// Same lookup as findDeviceRequest, returned as object.
		/// </summary>
		public object findDeviceRequestObject(long requestId)
		{
			CRequestQueue response = null;
			if (deviceRequests.ContainsKey(requestId))
			{
				response = (CRequestQueue)deviceRequests[requestId];
			}
			return response;
		}

		/// <summary>
		/// Blocks the calling thread for up to five seconds on the request's event. An id that was
		/// never added, or that was already removed by a reply, reports TIMEOUT rather than FAIL.
		/// Success leaves the entry in the map, because removal belongs to removeDeviceRequest.
		/// </summary>
		public override RaldaNo.EError waitResponseEvent(long requestId)
		{
			RaldaNo.EError returnCode;
			try
			{
				CLogger.Info(LOG_INFO.MONITOR_WAIT_RESPONSE_EVENT, m_domain.Name, requestId);

				if (deviceRequests.ContainsKey(requestId))
				{
					CRequestQueue t = deviceRequests[requestId];
					// The event is created when the request is queued, or here if still missing.
					// A reply that arrives before this line leaves it set, so the wait ends at once.
					if (t.evt == null)
					{
						t.evt = new System.Threading.AutoResetEvent(false);
					}
					// An AutoResetEvent resets itself when a wait succeeds. A second wait on the
					// same id therefore blocks until another reply signals it, or until it times
					// out.
					if (!t.evt.WaitOne(5000, false))
					{
						returnCode = EError.TIMEOUT;
					}
					else
					{
						CLogger.Info(LOG_INFO.MONITOR_RESPONSE_EVENT, m_domain.Name, requestId);
						returnCode = EError.SUCCESS;
					}
				}
				else
				{
					CLogger.Info(LOG_INFO.MONITOR_WAIT_RESPONSE_NOT_EVENT, m_domain.Name, requestId);
					returnCode = EError.TIMEOUT;
				}
			}
			catch (Exception e)
			{
				writeException(e, LOG_ERROR.MONITOR_WAIT_RESPONSE_EVENT);
				returnCode = EError.FAIL;
			}
			return returnCode;
		}

		/// <summary>
		/// The event kinds are tested in a fixed order and the first match supplies the
		/// MonitorCrossRefID. Any event kind not listed, including one with no recognised choice
		/// set, yields null.
		/// </summary>
		public string getCrossRefId(ref EventPDU m_pdu)
		{
			if (m_pdu.IsBackInServiceEvent())
			{
				return ((BackInServiceEvent)m_pdu.BackInServiceEvent).MonitorCrossRefID;
			}
			else if (m_pdu.IsServiceInitiatedEvent())
			{
				return ((ServiceInitiatedEvent)m_pdu.ServiceInitiatedEvent).MonitorCrossRefID;
			}
			else if (m_pdu.IsOriginatedEvent())
			{
				return ((OriginatedEvent)m_pdu.OriginatedEvent).MonitorCrossRefID;
			}
			else if (m_pdu.IsDeliveredEvent())
			{
				return ((DeliveredEvent)m_pdu.DeliveredEvent).MonitorCrossRefID;
			}
			else if (m_pdu.IsEstablishedEvent())
			{
				return ((EstablishedEvent)m_pdu.EstablishedEvent).MonitorCrossRefID;
			}
			else if (m_pdu.IsCallClearedEvent())
			{
				return ((CallClearedEvent)m_pdu.CallClearedEvent).MonitorCrossRefID;
			}
			else if (m_pdu.IsConnectionClearedEvent())
			{
				return ((ConnectionClearedEvent)m_pdu.ConnectionClearedEvent).MonitorCrossRefID;
			}
			else if (m_pdu.IsHeldEvent())
			{
				return ((HeldEvent)m_pdu.HeldEvent).MonitorCrossRefID;
			}
			else if (m_pdu.IsConferencedEvent())
			{
				return ((ConferencedEvent)m_pdu.ConferencedEvent).MonitorCrossRefID;
			}
			else if (m_pdu.IsDivertedEvent())
			{
				return ((DivertedEvent)m_pdu.DivertedEvent).MonitorCrossRefID;
			}
			else if (m_pdu.IsFailedEvent())
			{
				return ((FailedEvent)m_pdu.FailedEvent).MonitorCrossRefID;
			}
			else if (m_pdu.IsOfferedEvent())
			{
				return ((OfferedEvent)m_pdu.OfferedEvent).MonitorCrossRefID;
			}
			else if (m_pdu.IsOutOfServiceEvent())
			{
				return ((OutOfServiceEvent)m_pdu.OutOfServiceEvent).MonitorCrossRefID;
			}
			else if (m_pdu.IsQueuedEvent())
			{
				return ((QueuedEvent)m_pdu.QueuedEvent).MonitorCrossRefID;
			}
			else if (m_pdu.IsRetrievedEvent())
			{
				return ((RetrievedEvent)m_pdu.RetrievedEvent).MonitorCrossRefID;
			}
			else if (m_pdu.IsTransferedEvent())
			{
				return ((TransferedEvent)m_pdu.TransferedEvent).MonitorCrossRefID;
			}
			else if (m_pdu.IsForwardingEvent())
			{
				return ((ForwardingEvent)m_pdu.ForwardingEvent).MonitorCrossRefID;
			}
			return null;
		}
		/// <summary>
		/// Splits a PDU into its response or event part and sends it to the matching handler. The
		/// invokeId matters only for responses, where it names the pending request to release. A
		/// PDU that is neither a response nor an event returns null.
		/// </summary>
		public Device DecodeCSTAp3Ed3Xml(string providerId, string device, long invokeId, ref PDU m_pdu)
		{
			if (m_pdu.IsResponse())
			{
				ServiceResponsePDU t = m_pdu.Response;
				return (DecodeCSTAp3Ed3XmlreturnResult(providerId, device, invokeId, ref t));
			}
			else if (m_pdu.IsEvent())
			{
				EventPDU t = m_pdu.Event;
				return (DecodeCSTAp3Ed3XmlEvent(providerId, device, ref t));
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Finds the Device by the number reported with the event and passes the event to it. The
		/// result is null when the number is unknown. If the device handler throws, the error goes
		/// to the event log and the device found so far is still returned.
		/// </summary>
		public Device DecodeCSTAp3Ed3XmlInvoke(string providerId, string device, ref EventPDU m_pdu)
		{

			Device deviceObject = null;
			try
			{
				deviceObject = Devices[device] as Device;
				if (deviceObject != null)
				{
					if (deviceObject != null)
						deviceObject.onCSTAp3Ed3XmlEventReportArgument(m_pdu);
				}
			}
			catch (Exception e)
			{
				ClTraceEvt.WriteEvt(LOG_ERROR.CMONITOR_ERROR, EventLogEntryType.Error, m_domain.Name, e.Message, e.Source, e.StackTrace);
			}
			return deviceObject;
		}

		/// <summary>
		/// Same body as DecodeCSTAp3Ed3XmlInvoke. This is the route used by DecodeCSTAp3Ed3Xml,
		/// while provider events arrive through DecodeCSTAp3Ed3XmlInvoke.
		/// </summary>
		public Device DecodeCSTAp3Ed3XmlEvent(string providerId, string device, ref EventPDU m_pdu)
		{

			Device deviceObject = null;
			try
			{
				deviceObject = Devices[device] as Device;
				if (deviceObject != null)
				{
					if (deviceObject != null)
						deviceObject.onCSTAp3Ed3XmlEventReportArgument(m_pdu);
				}
			}
			catch (Exception e)
			{
				ClTraceEvt.WriteEvt(LOG_ERROR.CMONITOR_ERROR, EventLogEntryType.Error, m_domain.Name, e.Message, e.Source, e.StackTrace);
			}
			return deviceObject;
		}

		/// <summary>
		/// Identifies the kind of response, updates the Device stored under the number where the
		/// kind calls for it, and then releases the pending request through removeDeviceRequest. A
		/// monitor start signals m_evtServiceCx, a monitor stop clears the device's cross reference
		/// id, and both forwarding responses replace the device's forwarding info. A consultation
		/// call response or an unknown kind returns null but still releases the request. If
		/// anything throws, the release is skipped, so the waiter runs into its five-second
		/// timeout.
		/// </summary>
		public Device DecodeCSTAp3Ed3XmlreturnResult(string providerId, string device, long invokeId, ref ServiceResponsePDU m_pdu)
		{
			Device deviceObject = null;
			try
			{
				if (m_pdu.IsCSTAErrorCode())
				{
					String err = m_pdu.CSTAErrorCode;
					deviceObject = Devices[device] as Device;
				}
				else if (m_pdu.IsMonitorStartResponse())
				{
					string cd = ((Asn1Type)((MonitorStartResponse)m_pdu.MonitorStartResponse).monitorCrossRefID()).PrintableValue;
					deviceObject = Devices[device] as Device;

					m_evtServiceCx.Set();
				}
				else if (m_pdu.IsMonitorStopResponse())
				{
					String err = m_pdu.MonitorStopResponse;
					deviceObject = Devices[device] as Device;
					if (deviceObject != null)
					{
						deviceObject.m_CrossId = null;
					}
				}
				else if (m_pdu.IsRequestSystemStatusResponse())
				{
					string szSystemStatus = m_pdu.RequestSystemStatusResponse;
					deviceObject = (Device)Devices[device];
				}
				else if (m_pdu.IsMakeCallResponse())
				{
					string call = m_pdu.MakeCallResponse;
					deviceObject = Devices[device] as Device;
				}
				else if (m_pdu.IsConsultationCallResponse())
				{
				}
				else if (m_pdu.IsSetForwardingResponse())
				{
					GetForwardingResponse g = m_pdu.SetForwardingResponse;
					deviceObject = Devices[device] as Device;
					if (deviceObject != null)
					{
						CForwardInfo forwardInfo = new CForwardInfo();

						if (deviceObject != null)
						{
							int size = ((Asn1ConstructedType)g.ForwardingList).Length;
							// Count covers every item in the list, including inactive ones. Only
							// items whose ForwardStatus is true fill a field, chosen by their
							// ForwardingType code as the switch maps it. For example, three items
							// of which only one is active, with type 0 and target 200, give Count
							// 3 and Busy set to 200. Codes not listed in the switch are skipped.
							forwardInfo.Count = ((Asn1ConstructedOfType)((ForwardList)g.ForwardingList).ForwardListItem_list).Count;
							for (int i = 0; i < forwardInfo.Count; i++)
							{
								if (((ForwardListItem)((ForwardList)g.ForwardingList).ForwardListItem_list[i]).ForwardStatus == true)
								{
									switch (((ForwardListItem)((ForwardList)g.ForwardingList).ForwardListItem_list[i]).ForwardingType)
									{
										case 9: forwardInfo.NoAns = ((DeviceID)((ForwardListItem)((ForwardList)g.ForwardingList).ForwardListItem_list[i]).ForwardDN).Number; break;
										case 10: forwardInfo.NoAnsExt = ((DeviceID)((ForwardListItem)((ForwardList)g.ForwardingList).ForwardListItem_list[i]).ForwardDN).Number; break;
										case 11: forwardInfo.NoAnsInt = ((DeviceID)((ForwardListItem)((ForwardList)g.ForwardingList).ForwardListItem_list[i]).ForwardDN).Number; break;
										case 0: forwardInfo.Busy = ((DeviceID)((ForwardListItem)((ForwardList)g.ForwardingList).ForwardListItem_list[i]).ForwardDN).Number; break;
										case 1: forwardInfo.BusyExt = ((DeviceID)((ForwardListItem)((ForwardList)g.ForwardingList).ForwardListItem_list[i]).ForwardDN).Number; break;
										case 2: forwardInfo.BusyInt = ((DeviceID)((ForwardListItem)((ForwardList)g.ForwardingList).ForwardListItem_list[i]).ForwardDN).Number; break;
										case 8: forwardInfo.Imm = ((DeviceID)((ForwardListItem)((ForwardList)g.ForwardingList).ForwardListItem_list[i]).ForwardDN).Number; break;
										case 6: forwardInfo.ImmExt = ((DeviceID)((ForwardListItem)((ForwardList)g.ForwardingList).ForwardListItem_list[i]).ForwardDN).Number; break;
										case 7: forwardInfo.ImmInt = ((DeviceID)((ForwardListItem)((ForwardList)g.ForwardingList).ForwardListItem_list[i]).ForwardDN).Number; break;
									}
								}
							}
						}

						if (deviceObject != null)
						{
							// The whole CForwardInfo is replaced, so a forward no longer reported
							// as active is cleared from the device. Fields that nothing fills keep
							// the defaults of a new CForwardInfo.
							deviceObject.m_forwardInfo = forwardInfo;
						}
					}
				}
				else if (m_pdu.IsGetForwardingResponse())
				{
					// Parsed in the same way as the set-forwarding branch above, producing the
					// same Count and field mapping.
					GetForwardingResponse g = m_pdu.GetForwardingResponse;
					deviceObject = Devices[device] as Device;
					if (deviceObject != null)
					{
						CForwardInfo forwardInfo = new CForwardInfo();

						if (deviceObject != null)
						{
							int size = ((Asn1ConstructedType)g.ForwardingList).Length;
							forwardInfo.Count = ((Asn1ConstructedOfType)((ForwardList)g.ForwardingList).ForwardListItem_list).Count;
							for (int i = 0; i < forwardInfo.Count; i++)
							{
								if (((ForwardListItem)((ForwardList)g.ForwardingList).ForwardListItem_list[i]).ForwardStatus == true)
								{
									switch (((ForwardListItem)((ForwardList)g.ForwardingList).ForwardListItem_list[i]).ForwardingType)
									{
										case 9: forwardInfo.NoAns = ((DeviceID)((ForwardListItem)((ForwardList)g.ForwardingList).ForwardListItem_list[i]).ForwardDN).Number; break;
										case 10: forwardInfo.NoAnsExt = ((DeviceID)((ForwardListItem)((ForwardList)g.ForwardingList).ForwardListItem_list[i]).ForwardDN).Number; break;
										case 11: forwardInfo.NoAnsInt = ((DeviceID)((ForwardListItem)((ForwardList)g.ForwardingList).ForwardListItem_list[i]).ForwardDN).Number; break;
										case 0: forwardInfo.Busy = ((DeviceID)((ForwardListItem)((ForwardList)g.ForwardingList).ForwardListItem_list[i]).ForwardDN).Number; break;
										case 1: forwardInfo.BusyExt = ((DeviceID)((ForwardListItem)((ForwardList)g.ForwardingList).ForwardListItem_list[i]).ForwardDN).Number; break;
										case 2: forwardInfo.BusyInt = ((DeviceID)((ForwardListItem)((ForwardList)g.ForwardingList).ForwardListItem_list[i]).ForwardDN).Number; break;
										case 8: forwardInfo.Imm = ((DeviceID)((ForwardListItem)((ForwardList)g.ForwardingList).ForwardListItem_list[i]).ForwardDN).Number; break;
										case 6: forwardInfo.ImmExt = ((DeviceID)((ForwardListItem)((ForwardList)g.ForwardingList).ForwardListItem_list[i]).ForwardDN).Number; break;
										case 7: forwardInfo.ImmInt = ((DeviceID)((ForwardListItem)((ForwardList)g.ForwardingList).ForwardListItem_list[i]).ForwardDN).Number; break;
									}
								}
							}
						}

						if (deviceObject != null)
						{
							deviceObject.m_forwardInfo = forwardInfo;
						}
					}
				}

				// The release comes after the device fields are updated, so a caller woken by
				// waitResponseEvent already sees the new forwarding info or cleared cross
				// reference id.
				removeDeviceRequest(invokeId);

			}
			catch (Exception e)
			{
				ClTraceEvt.WriteEvt(LOG_ERROR.CMONITOR_ERROR, EventLogEntryType.Error, m_domain.Name, e.Message, e.Source, e.StackTrace);
			}
			return deviceObject;
		}

		/// <summary>
		/// With an empty protocol, returns the id of the first provider whose protocol is
		/// SIPSERVER201 or SIPSERVERWS201. With a protocol name, returns the first provider whose
		/// protocol prints as that name, for example SIPSERVERWS201. The result is null when
		/// nothing matches or genericProvider is null. First means first in Hashtable enumeration
		/// order, which the Hashtable does not define.
		/// </summary>
		private string getMyProvider(string szProtocol = "")
		{
			string strId = null;

			if (genericProvider != null)
			{
				foreach (CGenericProvider private_provider in genericProvider.Values)
				{
					if (!string.IsNullOrEmpty(szProtocol) || private_provider.m_ProtocolType != RaldaNo.EProtocol.SIPSERVER201 && private_provider.m_ProtocolType != RaldaNo.EProtocol.SIPSERVERWS201)
					{
						if (string.IsNullOrEmpty(szProtocol))
						{
							continue;
						}
						else if (szProtocol != private_provider.m_ProtocolType.ToString())
						{
							continue;
						}
					}

					{
						strId = private_provider.m_Id;
						break;
					}
				}
			}

			return strId;
		}

		/// <summary>
		/// Picks the first provider whose address matches any of three sources (link, remote,
		/// endpoint) and whose port matches any of three sources. The address and the port may
		/// match through different sources. The || checks stop at the first match, so endPoint is
		/// read only when the earlier sources fail.
		/// </summary>
		private string getMyProvider(string szIp, int szPort)
		{
			string strId = null;

			if (genericProvider != null)
			{
				if (genericProvider.Values != null && genericProvider.Values.Count > 0)
				{
					foreach (CGenericProvider private_provider in genericProvider.Values)
					{
						if (private_provider != null)
						{
							if (private_provider.m_pbxLink?.Ip == szIp || private_provider.remoteIp == szIp || private_provider.endPoint.Address.ToString() == szIp)
							{
								if (private_provider.m_pbxLink?.Port == szPort || private_provider.remotePort == szPort || private_provider.endPoint.Port == szPort)
								{
									strId = private_provider.m_Id;
									break;
								}
							}
						}
					}
				}
			}

			return strId;
		}

		/// <summary>
		/// WebSocket devices are matched by protocol name, and other devices by their SIP proxy
		/// host and port. If that finds nothing, any SIP provider is taken, for example when no
		/// provider serves the configured proxy. When there is still no match, the device records
		/// SIP_GET_MY_PROVIDER and null is returned. Otherwise the device number is added to that
		/// provider, and the provider, PBX type, PBX version and protocol subtype are copied onto
		/// the device.
		/// </summary>
		public string GetMyProvider(IGenericDevice genericDevice, bool bInit)
		{
			Device device = (Device)genericDevice;

			if (device.m_CDevice.Protocole == (RaldaNo.EProtocol.SIPSERVERWS201))
			{
				device.m_cpNumber = getMyProvider(((RaldaNo.EProtocol.SIPSERVERWS201).ToString()));
			}
			else
			{
				device.m_cpNumber = getMyProvider(device.m_CDevice.SipConfiguration.Proxy, device.m_CDevice.SipConfiguration.ProxyPort);
			}
			device.m_cpNumber = (device.m_cpNumber == null) ? getMyProvider("") : device.m_cpNumber;

			CLogger.Info(LOG_INFO.MONITOR_GET_MY_PROVIDER, device.m_Device, device.m_cpNumber);

			if (device.m_cpNumber == null)
			{
				device.m_LastError = RaldaNo.EServerError.SIP_GET_MY_PROVIDER;
				return device.m_cpNumber;
			}

			(genericProvider[device.m_cpNumber] as CGenericProvider).AddDevice(device.m_Device);
			device.m_provider = (genericProvider[device.m_cpNumber] as IProvider);

			device.m_pbxType = device.m_provider.m_pbxType;
			device.m_PbxVersion = device.m_provider.m_PbxVersion;
			device.m_ProtocolSubType = device.m_provider.m_ProtocolSubType;

			return device.m_cpNumber;
		}


		///////////////////////////////////////////// IGenericMonitor INTERFACE: PUBLIC:IGenericMonitor INTERFACE /////////////////////////////
		///////////////////////////////////////////// IGenericMonitor INTERFACE: PUBLIC:IGenericMonitor INTERFACE /////////////////////////////
		///////////////////////////////////////////// IGenericMonitor INTERFACE: PUBLIC:IGenericMonitor INTERFACE /////////////////////////////
		RaldaNo.EError IGenericMonitor.AlternateCall(string szActiveCall, string szActiveDev, string szHeldCall, string szHeldDev)
		{
			// The explicit IGenericMonitor members from here on each forward their arguments
			// unchanged and return the inner result. AlternateCall, AlternateCallActive,
			// StartWatchDogCallThread, the queue methods and MonitorType name base directly. The
			// others resolve to the same-named member on this class or its base. These paths run
			// only when the monitor is called through the interface.
			return base.AlternateCall(szActiveCall, szActiveDev, szHeldCall, szHeldDev);
		}

		RaldaNo.EError IGenericMonitor.AlternateCallActive(string szDevice)
		{
			return base.AlternateCallActive(szDevice);
		}

		RaldaNo.EError IGenericMonitor.AcceptOfferingCall(string szCall, string szDevice)
		{
			return AcceptOfferingCall(szCall, szDevice);
		}

		RaldaNo.EError IGenericMonitor.AcceptOfferingCallWithForwardInfo(string szCall, string szDevice, string szForwardNumber, int delay)
		{
			return AcceptOfferingCallWithForwardInfo(szCall, szDevice, szForwardNumber, delay);
		}

		RaldaNo.EError IGenericMonitor.AnswerCall(string szCall, string szDevice)
		{
			return AnswerCall(szCall, szDevice);
		}

		RaldaNo.EError IGenericMonitor.AnswerCallQueued(string szDevice)
		{
			return AnswerCallQueued(szDevice);
		}

		RaldaNo.EError IGenericMonitor.AutoAnswerCallFrom(string szDevice, string szFrom)
		{
			return AutoAnswerCallFrom(szDevice, szFrom);
		}

		RaldaNo.EError IGenericMonitor.AutoAnswerCallFrom2(string szDevice, string szFrom, string szCaller)
		{
			return AutoAnswerCallFrom2(szDevice, szFrom, szCaller);
		}

		RaldaNo.EError IGenericMonitor.ClearConnectionActive(string szDevice)
		{
			return ClearConnectionActive(szDevice);
		}

		RaldaNo.EError IGenericMonitor.ClearConnection(string szCall, string szDevice)
		{
			return ClearConnection(szCall, szDevice);
		}

		RaldaNo.EError IGenericMonitor.ConferenceClearConnection(string szCall, string szDevice, string szOtherDevice)
		{
			return ConferenceClearConnection(szCall, szDevice, szOtherDevice);
		}

		RaldaNo.EError IGenericMonitor.ConferenceCall(string szActiveCall, string szActiveDev, string szHeldCall, string szHeldDev)
		{
			return ConferenceCall(szActiveCall, szActiveDev, szHeldCall, szHeldDev);
		}

		RaldaNo.EError IGenericMonitor.ConferenceCallActive(string szDevice)
		{
			return ConferenceCallActive(szDevice);
		}
		RaldaNo.EError IGenericMonitor.ConsultationCall(string szCall, string szDevice, string szTo)
		{
			return ConsultationCall(szCall, szDevice, szTo);
		}

		RaldaNo.EError IGenericMonitor.ConsultationCallActive(string szDevice, string szTo)
		{
			return ConsultationCallActive(szDevice, szTo);
		}

		RaldaNo.EError IGenericMonitor.DivertCall(string szCall, string szDevice, string szTo)
		{
			return DivertCall(szCall, szDevice, szTo);
		}

		RaldaNo.EError IGenericMonitor.DivertCallActive(string szDevice, string szTo)
		{
			return DivertCallActive(szDevice, szTo);
		}

		RaldaNo.EError IGenericMonitor.DivertCallQueued(string szDevice, string szTo)
		{
			return DivertCallQueued(szDevice, szTo);
		}

		RaldaNo.EError IGenericMonitor.IntrudeConnectionActive(string szDevice)
		{
			return IntrudeConnectionActive(szDevice);
		}

		RaldaNo.EError IGenericMonitor.IntrudeConnection(string szCall, string szDevice)
		{
			return IntrudeConnection(szCall, szDevice);
		}
		RaldaNo.EError IGenericMonitor.HoldCall(string szCall, string szDevice)
		{
			return HoldCall(szCall, szDevice);
		}

		RaldaNo.EError IGenericMonitor.HoldCallActive(string szDevice)
		{
			return HoldCallActive(szDevice);
		}

		RaldaNo.EError IGenericMonitor.MakeCallTovmNumber(string szDevice)
		{
			return MakeCallTovmNumber(szDevice);
		}

		RaldaNo.EError IGenericMonitor.MakeCall(string szDevice, string szTo)
		{
			return MakeCall(szDevice, szTo);
		}

		RaldaNo.EError IGenericMonitor.MakeCallWithID(string szDevice, string szTo, string id)
		{
			return MakeCallWithID(szDevice, szTo, id);
		}

		RaldaNo.EError IGenericMonitor.Bis(string szDevice)
		{
			return Bis(szDevice);
		}

		string IGenericMonitor.GetBisNumber(string szDevice)
		{
			return GetBisNumber(szDevice);
		}

		RaldaNo.EError IGenericMonitor.InterceptCall(string szDevice, string szTo)
		{
			return InterceptCall(szDevice, szTo);
		}

		RaldaNo.EError IGenericMonitor.ReconnectCall(string szCall, string szDevice)
		{
			return ReconnectCall(szCall, szDevice);
		}

		RaldaNo.EError IGenericMonitor.ReconnectCallActive(string szDevice)
		{
			return ReconnectCallActive(szDevice);
		}

		RaldaNo.EError IGenericMonitor.RetrieveCall(string szCall, string szDevice)
		{
			return RetrieveCall(szCall, szDevice);
		}

		RaldaNo.EError IGenericMonitor.RetrieveCallHeld(string szDevice)
		{
			return RetrieveCallHeld(szDevice);
		}

		RaldaNo.EError IGenericMonitor.RejectOfferingCall(string szCall, string szDevice)
		{
			return RejectOfferingCall(szCall, szDevice);
		}

		RaldaNo.EError IGenericMonitor.SingleStepTransfer(string szCall, string szDevice, string szTo)
		{
			return SingleStepTransfer(szCall, szDevice, szTo);
		}

		RaldaNo.EError IGenericMonitor.SingleStepTransferActive(string szDevice, string szTo)
		{
			return SingleStepTransferActive(szDevice, szTo);
		}

		RaldaNo.EError IGenericMonitor.TransferCall(string szCall, string szDevice, string szHeldCall, string szHeldDevice)
		{
			return TransferCall(szCall, szDevice, szHeldCall, szHeldDevice);
		}

		RaldaNo.EError IGenericMonitor.TransferCallActive(string szDevice)
		{
			return TransferCallActive(szDevice);
		}

		RaldaNo.EError IGenericMonitor.ParkCall(string szCall, string szDevice, string szTo)
		{
			return ParkCall(szCall, szDevice, szTo);
		}

		RaldaNo.EError IGenericMonitor.ParkCallActive(string szDevice, string szTo)
		{
			return ParkCallActive(szDevice, szTo);
		}

		RaldaNo.EError IGenericMonitor.SendFacility(string szDevice, string prefix, string szArg)
		{
			return SendFacility(szDevice, prefix, szArg);
		}

		RaldaNo.EError IGenericMonitor.SetAgentState(string szDevice, string agentID, int p)
		{
			return SetAgentState(szDevice, agentID, p);
		}

		RaldaNo.EError IGenericMonitor.AgentLogin(string szDevice, string agentDevice, string agentID, string agentGroup, string password)
		{
			return AgentLogin(szDevice, agentDevice, agentID, agentGroup, password);
		}

		RaldaNo.EError IGenericMonitor.AgentLogout(string szDevice, string agentID, string password)
		{
			return AgentLogout(szDevice, agentID, password);
		}

		RaldaNo.EError IGenericMonitor.SnapshotDevice(string szDevice)
		{
			return SnapshotDevice(szDevice);
		}

		RaldaNo.EError IGenericMonitor.DivertCallFromQueue(string szCall, string szDevice, string szTo)
		{
			return DivertCallFromQueue(szCall, szDevice, szTo);
		}

		RaldaNo.EError IGenericMonitor.QueryDevice(string szDevice, short intFeature, out long Id)
		{
			// The out Id comes straight from the inner QueryDevice call, without any change here.
			return QueryDevice(szDevice, intFeature, out Id);
		}

		DorsaLix.CForwardInfo IGenericMonitor.QueryDeviceForwardInfo(string szDevice)
		{
			return QueryDeviceForwardInfo(szDevice);
		}
		RaldaNo.EError IGenericMonitor.SetForward(string szDevice, short intFeature, short intForwardType, string szForwardNum, out long Id)
		{
			// Like QueryDevice, the out Id is produced by the inner SetForward call.
			return SetForward(szDevice, intFeature, intForwardType, szForwardNum, out Id);
		}

		DorsaLix.CForwardInfo IGenericMonitor.SetAllForwards(string szDevice, DorsaLix.CForwardInfo fwdToDelete, DorsaLix.CForwardInfo fwdToSet)
		{
			// Unlike most members here, this returns the CForwardInfo produced by the inner call
			// rather than an error code.
			return SetAllForwards(szDevice, fwdToDelete, fwdToSet);
		}

		RaldaNo.EError IGenericMonitor.ForwardUpdate(string szDevice)
		{
			return ForwardUpdate(szDevice);
		}

		RaldaNo.EError IGenericMonitor.SetMessageLight(string szDevice, bool bState)
		{
			return SetMessageLight(szDevice, bState);
		}

		int IGenericMonitor.QueryAgentState(string szDevice)
		{
			return QueryAgentState(szDevice);
		}

		string IGenericMonitor.GetDevicevmNumber(string szDevice)
		{
			return GetDevicevmNumber(szDevice);
		}

		void IGenericMonitor.WebClientSendUdpMessage(string szDevice, string szSender, string szMessage, string App)
		{
			// A void member: whatever the inner call does is not reported to the interface caller.
			WebClientSendUdpMessage(szDevice, szSender, szMessage, App);
		}

		RaldaNo.EError IGenericMonitor.ActionSendDTMFCallActive(string szDevice, string szDTMF)
		{
			return ActionSendDTMFCallActive(szDevice, szDTMF);
		}

		RaldaNo.EError IGenericMonitor.CallbackConnection(string szCall, string szDevice)
		{
			return CallbackConnection(szCall, szDevice);
		}

		RaldaNo.EError IGenericMonitor.CallbackConnectionActive(string szDevice)
		{
			return CallbackConnectionActive(szDevice);
		}

		RaldaNo.EError IGenericMonitor.StartMonitor(IGenericDevice device)
		{
			return StartMonitor(device);
		}

		RaldaNo.EError IGenericMonitor.StartMonitorOnly(IGenericDevice device)
		{
			return StartMonitorOnly(device);
		}

		RaldaNo.EError IGenericMonitor.StartAdminMonitor(IGenericDevice genericDevice, string pbxLinkGuid)
		{
			return StartAdminMonitor(genericDevice, pbxLinkGuid);
		}

		RaldaNo.EError IGenericMonitor.StopMonitor(IGenericDevice device)
		{
			return StopMonitor(device);
		}

		RaldaNo.EError IGenericMonitor.ResetMonitor(IGenericDevice genericDevice)
		{
			return ResetMonitor(genericDevice);
		}

		RaldaNo.EError IGenericMonitor.WebStartCTIMonitor(string szApp, string szDevice)
		{
			return WebStartCTIMonitor(szApp, szDevice);
		}

		RaldaNo.EError IGenericMonitor.WebStartCTIMonitorByToken(string szApp, string tokenGuid)
		{
			return WebStartCTIMonitorByToken(szApp, tokenGuid);
		}

		RaldaNo.EError IGenericMonitor.WebStopCTIMonitorByToken(string szApp, string tokenGuid)
		{
			return WebStopCTIMonitorByToken(szApp, tokenGuid);
		}

		RaldaNo.EError IGenericMonitor.WebResetCTIMonitorByToken(string szApp, string tokenGuid)
		{
			return WebResetCTIMonitorByToken(szApp, tokenGuid);
		}

		RaldaNo.EError IGenericMonitor.WebStopCTIMonitor(string szApp, string szDevice)
		{
			return WebStopCTIMonitor(szApp, szDevice);
		}

		void IGenericMonitor.StartWatchDogCallThread()
		{
			// Calls the base implementation directly, bypassing any member of the same name on
			// this class.
			base.StartWatchDogCallThread();
		}

		void IGenericMonitor.addConversationInCallLogQueue(CGenericConnection genericConnexion)
		{
			// The call log queue and both speaker update queues below belong to the base monitor;
			// the references are passed on unchanged.
			base.addConversationInCallLogQueue(genericConnexion);
		}

		void IGenericMonitor.addConversationInSpeakerUpdateQueue(ref CGenericDevice genericDevice, ref CGenericConnection genericConnexion)
		{
			base.addConversationInSpeakerUpdateQueue(ref genericDevice, ref genericConnexion);
		}

		void IGenericMonitor.addQueueConversationInSpeakerUpdateQueue(ref CGenericDevice genericDevice, ref CGenericConnection genericConnexion)
		{
			base.addQueueConversationInSpeakerUpdateQueue(ref genericDevice, ref genericConnexion);
		}

		RaldaNo.EError IGenericMonitor.SetNextActionCall(string szCall, string szDevice, string szAction)
		{
			return SetNextActionCall(szCall, szDevice, szAction);
		}

		RaldaNo.EError IGenericMonitor.SetNextActionCallActive(string szDevice, string szAction)
		{
			return SetNextActionCallActive(szDevice, szAction);
		}

		string IGenericMonitor.GetNextActionCall(string szCall, string szDevice)
		{
			return GetNextActionCall(szCall, szDevice);
		}

		string IGenericMonitor.GetNextActionCallActive(string szDevice)
		{
			return GetNextActionCallActive(szDevice);
		}

		RaldaNo.EError IGenericMonitor.WebStartCTIMonitor(string szApp, string szDevice, string szIpClient, int iPort, int iAlertType)
		{
			// This overload also carries the client address, port and alert type; the
			// four-argument WebStopVTIMonitor below takes the address and port as well.
			return WebStartCTIMonitor(szApp, szDevice, szIpClient, iPort, iAlertType);
		}

		RaldaNo.EError IGenericMonitor.WebStopVTIMonitor(string szApp, string szDevice, string szIpClient, int iPort)
		{
			return WebStopVTIMonitor(szApp, szDevice, szIpClient, iPort);
		}

		RaldaNo.EError IGenericMonitor.StopMonitor(string genericDevice)
		{
			// This overload takes the device as a string, while the other StopMonitor takes an
			// IGenericDevice.
			return StopMonitor(genericDevice);
		}

		RaldaNo.EError IGenericMonitor.WebResetDeviceMonitor(string szDevice)
		{
			return WebResetDeviceMonitor(szDevice);
		}

		/// <summary>
		/// Reads and writes the base MonitorType, the same value the constructor passes to the base
		/// class.
		/// </summary>
		EMonitorType IGenericMonitor.MonitorType { get => base.MonitorType; set => base.MonitorType = value; }

		CGenericDeviceSet[] IGenericMonitor.getMyDeviceSetList(string szDevice)
		{
			// The device set members call through this, so they resolve on this class or its base
			// in the same way as the calls above.
			return this.getMyDeviceSetList(szDevice);
		}
		RaldaNo.EError IGenericMonitor.setMyActiveDeviceSet(string device, string szId)
		{
			return this.setMyActiveDeviceSet(device, szId);
		}
		RaldaNo.EError IGenericMonitor.setMyActiveDeviceSetByName(string device, string szName)
		{
			return this.setMyActiveDeviceSetByName(device, szName);
		}

	}
}
