/*
 * Connects a telephony domain to its PBX providers and keeps the monitored devices in step with
 * what those providers report. Init builds one CProvider per PBX link and wires that provider's
 * events into this class. Each incoming PDU is decoded with the shared decoder and routed by
 * argument type through OnReceiveEvent to the Device whose number it names. GetMyProvider picks
 * which provider serves a device, from its site/cluster, its free capacity or a pinned link. A
 * background audit thread pings every provider and restarts one when too many audits go
 * unanswered. Site in/out-of-service messages, restore and auto-start loops all work on the shared
 * Devices list and genericProvider table, and the restore loops pace themselves on m_evtServiceCx.
 */
using Telvirex.TWS.GenericClass;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using System.Linq;

using PopcV3;
using PopcV3.MODULEPOPC;
using PopcV3.Remote_Operations_Generic_ROS_PDUs;
using PopcV3.Remote_Operations_Information_Objects;
using TWS_Logger;

using DorsaLix;
using TWS_Context;
using RaldaNo;
using Daltatia.Asn1RT;
using Daltatia.Asn1RT.IO;
using Daltatia.Asn1RT.Type;
using Telvirex.TWS.Server.VTI;


namespace Telvirex.TWS.Server.VTI
{
    public partial class CMonitor :
        CGenericMonitor,
        IMonitor,
        IGenericMonitor
    {
        #region Variables

        /// <summary>
        /// Site number handed from SiteOutOfService to SiteOutOfServiceThread. It is written under
        /// lock(this) and read once when the thread begins.
        /// </summary>
        protected Int32 m_SiteOutOfService;
        /// <summary>
        /// Provider id paired with m_SiteOutOfService; the out-of-service thread only acts on
        /// devices whose m_cpNumber equals it.
        /// </summary>
        protected String m_SiteOutOfServiceProviderId;
        /// <summary>
        /// Site number handed from SiteInService to SiteInServiceThread, written under lock(this)
        /// just before that thread is started.
        /// </summary>
        protected Int32 m_SiteInService;
        /// <summary>
        /// Provider id paired with m_SiteInService; it restricts which devices SiteInServiceThread
        /// restarts.
        /// </summary>
        protected String m_SiteInServiceProviderId;
        /// <summary>
        /// ASN.1 decoder built once in the constructor and shared by every incoming PDU. processPDU
        /// serializes access with lock(decoder), and providerEvent runs under the monitor lock on
        /// this instance.
        /// </summary>
        private IDecoder decoder;
        /// <summary>
        /// Call GUID helper, built in the constructor from the CallGuidGenerator parameter.
        /// </summary>
        private CallsGuid tCallsGuid;
        /// <summary>
        /// Backing field for facilityBypassForward. It is loaded from the FacilityBypassForward
        /// parameter at first construction and can be replaced through the property.
        /// </summary>
        private string m_facilityBypassForward;
        /// <summary>
        /// When true, Start skips RestoreMonitoredDevice and instead calls AutoStartAllDevices for
        /// every user device.
        /// </summary>
        private bool m_AutostartDevicesForAllUsers;
        /// <summary>
        /// Loaded from the pbxSynchro parameter at first construction.
        /// </summary>
        private bool m_pbxSynchro;
        /// <summary>
        /// Loaded from the Sip/DisplayLayout parameter at first construction. It is public, so
        /// other classes read it directly.
        /// </summary>
        public bool m_sipDisplayLayout;
        /// <summary>
        /// Static lock, so every CMonitor instance in the process serializes its writes to PDU
        /// trace files, not only the writes of one domain.
        /// </summary>
        private static object m_pduTraceLock = new object();
        #endregion Variables

        /// <summary>
        /// The config file has just changed : treat all different cases
        /// which concern version 3 server.
        /// </summary>
        /// <param name="fileName">config file which has changed</param>
        /// <returns>returns nothing</returns>
        public void DoOnConfigChange(string fileName)
        {
            // Dispatches on an exact string match against the known configuration file names. Any
            // other file name falls through every branch and nothing is done.
            ClTrace.WriteLine("CMonitor::DoOnConfigChange(" + " cfg file name : [{0}])", fileName);

            if (fileName == CSystemParameters.TWS_SYSTEM)
            {
                OnConfigChanged();
            }
            else if (fileName == CSystemParameters.TWS_KEYS)
            {
                OnKeyChanged();
            }
            else if (fileName == CSystemParameters.TWS_SIP_GROUPINTERCOM)
            {
                OnGroupIntercomChanged();
            }
            else if (fileName == CSystemParameters.TWS_SIP_AUTOSTART_DEVICES)
            {
                // Passes true so that OnAutoStartDevicesChanged ignores the event while the server
                // is still in STATUS_STARTING.
                OnAutoStartDevicesChanged(true);
            }
        }

        public void OnConfigChanged()
        {
            // Blocks the calling thread for 250 ms before reading server state.
            Thread.Sleep(250);
            ClTrace.WriteLine("VTI CMonitor::OnConfigChanged(domain Name '{0}')", m_domain.Name);

            // Acts only on a fully started monitor; in any other status it returns right after the
            // trace.
            if (m_Status != EServerStatus.STATUS_STARTED)
                return;

            try
            {
                // Walks the device list from the highest index down and checks for STATUS_STOPPING
                // before each device, so a shutdown ends the walk early. Any exception is logged
                // and not rethrown.
                for (int i = Devices.Count - 1; i >= 0; i--)
                {
                    if (m_Status == EServerStatus.STATUS_STOPPING)
                        return;
                    var device = ((Device)(Devices.GetByIndex(i)));
                    _ = device.m_DeviceType;
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e, true);
            }
        }

        public void OnKeyChanged()
        {
            Thread.Sleep(250);
            ClTrace.WriteLine("VTI CMonitor::OnKeyChanged(domain Name '{0}')", m_domain.Name);
        }

        public void OnGroupIntercomChanged()
        {
            Thread.Sleep(250);
            ClTrace.WriteLine("CMonitor::OnGroupIntercomChanged(domain Name '{0}')", m_domain.Name);

            // Walks the devices in index order and returns as soon as the server enters
            // STATUS_STOPPING.
            for (int i = 0; i < Devices.Count; i++)
            {
                if (m_Status == EServerStatus.STATUS_STOPPING)
                    return;
                var device = ((Device)(Devices.GetByIndex(i)));
            }

        }

        public void OnAutoStartDevicesChanged(bool byEvent)
        {
            Thread.Sleep(500);
            ClTrace.WriteLine("CMonitor::OnAutoStartDevicesChanged(domain Name '{0}')", m_domain.Name);

            // Decision trace: STARTING with byEvent true returns at once, and STARTING with
            // byEvent false, as called from Start, continues. Any status other than STARTED or
            // STARTING returns at the next check.
            if (m_Status == EServerStatus.STATUS_STARTING && byEvent)
                return;
            if (m_Status != EServerStatus.STATUS_STARTED && m_Status != EServerStatus.STATUS_STARTING)
                return;

            Thread.Sleep(250);
        }

        #region InterfaceImplemetation

        /// <summary>
        /// Plain indexer lookup on the device list by number string, returned untyped as the base
        /// class override requires.
        /// </summary>
        public override object getDeviceByNumber(string deviceNumber)
        {
            return Devices[deviceNumber];
        }

        /// <summary>
        /// Returns the device's active call object, or null when no device is registered under
        /// szDevice.
        /// </summary>
        public CGenericCCo GetActiveCCo(string szDevice)
        {            
            var device = GetDevice(szDevice);
            if (device != null)
                return device.getGenericActiveCco();
            return null;
        }

        /// <summary>
        /// Returns the device's active connection, or null when no device is registered under
        /// szDevice.
        /// </summary>
        public CGenericConnection GetActiveConnection(string szDevice)
        {
            var device = GetDevice(szDevice);
            if (device != null)
                return device.getGenericActiveConnection();
            return null;
        }

        /// <summary>
        /// Locks the whole list first and then each device in turn, so a device cannot be reset
        /// while another thread holds its lock. An exception from one device is logged and ends the
        /// loop, so later devices are not reset.
        /// </summary>
        public void ResetAllConnections()
        {
            try
            {
                ClTrace.WriteLine("CMonitor.ResetAllConnections()");
                lock (Devices.SyncRoot)
                {
                    foreach (DictionaryEntry de in Devices)
                    {
                        lock (de.Value)
                        {
                            ((Device)de.Value).ResetConnections();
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
        /// Always returns null; callers must treat null as no data.
        /// </summary>
        public CGenericConnection[] QueryConnectionsByDevice(string szDevice)
        {
            return null;
        }

        /// <summary>
        /// Always returns null; callers must treat null as no data.
        /// </summary>
        public CGenericCCo[] QueryCCosByDevice(string szDevice)
        {
            return null;
        }


        /// <summary>
        /// Runs under lock(this) and returns the device's genericCCos array. The result is null
        /// when the device is unknown or when the lookup throws, and the exception is logged.
        /// </summary>
        public CGenericCCo[] QueryGenericCCosByDevice(string szDevice)
        {
            lock (this)
            {
                try
                {

                    var device = (Device)Devices[szDevice];
                    if (device != null)
                        return device.genericCCos;
                }
                catch (Exception e)
                {
                    CLogger.Error(e, true);
                }
            }
            return null;

        }
        #endregion InterfaceImplemetation

        /// <summary>
        /// Facility bypass reseigned here at first...
        /// </summary>
        public string facilityBypassForward
        {
            // facilityBypassForward exposes m_facilityBypassForward for reading and replacing.
            set { m_facilityBypassForward = value; }
            get { return m_facilityBypassForward; }

        }

        /// <summary>
        /// Constructor: auditLost starts at 5, and when m_Init is false it reads the protocol
        /// parameters and creates Devices, decoder and tCallsGuid. m_Init is set true after the
        /// try/catch even when reading fails, so a failed setup is not retried and those members
        /// may stay unassigned.
        /// </summary>
        public CMonitor(EMonitorType monitorType)
            : base(monitorType) // base is CGenericMonitor
        {
            auditLost = 5;            

            // PopcV3 server is initialized once only
            if (!m_Init)
            {
                // Server startup call
                ClTrace.WriteLine("VTI CMonitor::CMonitor(" + " first initialization)");

                try
                {
                    // Each setting is read under the Systeme/ProtocoleSpecifique/Popc3x path, with
                    // the DefaultProps value used when the key is absent.
                    auditLost = CContext.Controllers.Parameters.GetValue<int>("Systeme/ProtocoleSpecifique/Popc3x/NbrAudit", DefaultProps.Popc3xNumberOfAudit);
                    m_bCallGuidGenerator = CContext.Controllers.Parameters.GetValue<bool>("Systeme/ProtocoleSpecifique/Popc3x/CallGuidGenerator", DefaultProps.Popc3xCallGuidGenerator);
                    m_AuditTimer = CContext.Controllers.Parameters.GetValue<int>("Systeme/ProtocoleSpecifique/Popc3x/AuditSendTimer", DefaultProps.Popc3xAuditSendTimer);
                    m_facilityBypassForward = CContext.Controllers.Parameters.GetValue<string>("Systeme/ProtocoleSpecifique/Popc3x/FacilityBypassForward", DefaultProps.Popc3xFacilityBypassForward);
                    m_AutostartDevicesForAllUsers = CContext.Controllers.Parameters.GetValue<bool>("Systeme/ProtocoleSpecifique/Popc3x/AutoStartDevicesForAllUsers", DefaultProps.Popc3xAutoStartDevicesForAllUsers);
                    m_pbxSynchro = CContext.Controllers.Parameters.GetValue<bool>("Systeme/ProtocoleSpecifique/Popc3x/pbxSynchro", DefaultProps.Popc3xPbxSynchro);
                    m_sipDisplayLayout = CContext.Controllers.Parameters.GetValue<bool>("Systeme/ProtocoleSpecifique/Popc3x/Sip/DisplayLayout", DefaultProps.Popc3xSipDisplayLayout);

                    ClTrace.WriteLine("CMonitor::CMonitor(" +
                                                "m_AuditLost value "+auditLost +
                                                "m_callguid value "+m_bCallGuidGenerator +
                                                "m_AuditTimer value "+m_AuditTimer +")");
                    

                    // Starts each domain with an empty device list. Restore or auto-start logic
                    // fills it later.
                    Devices = new CDeviceList();
                   
                    decoder = PopcFactory.CreateDecoder();
                    tCallsGuid = new CallsGuid(m_bCallGuidGenerator);
                }
                catch (Exception e)
                {
                    CLogger.Error(e, true);
                }
                m_Init = true;
            }            
        }

       
        /// <summary>
        /// Binds the monitor to a domain and builds or updates one provider per PBX link, keyed by
        /// the link Guid. It returns the number of links passed in, even when creating one provider
        /// failed and was only logged. It returns 0 when the outer block throws. Example: three
        /// links with one bad link still return 3.
        /// </summary>
        public int Init(CGenericEventProvider genericEventProvider, CDomain domain, CPbxLink[] pbxLinks)
        {
            m_domain = domain;
            ClTrace.WriteLine("CMonitor::Init( guid[{0}], name[{1}])", m_domain.Guid, m_domain.Name);

            try
            {
                base.Init(genericEventProvider, m_domain);                

                // Builds the file paths used by SaveMonitoredDevice and
                // RestoreMonitoredDevice_old: <base>\CTIServer\<domain>.dev for the device list
                // and <domain>_SIPVirtual.dev for the virtual SIP list.
                m_SerFileName = AppDomain.CurrentDomain.BaseDirectory + @"CTIServer\" + m_domain.Name + ".dev";
                m_SerSIPFileName = AppDomain.CurrentDomain.BaseDirectory + @"CTIServer\" + m_domain.Name + "_SIPVirtual.dev";
                m_ProviderLength = pbxLinks.Length;

                // With no links it returns 0 before genericProvider is created, so the table can
                // still be null afterwards.
                if (m_ProviderLength == 0)
                    return m_ProviderLength;
                if (genericProvider == null)
                    genericProvider = new Hashtable();
                
                for (int i = 0; i < pbxLinks.Length; i++)
                {
                    try
                    {
                        // if provider id not in table provider, create provider and add in the table provider else update   
                        ClTrace.WriteLine("VTI CMonitor::Init.Provider I{0}:P{1} A{2}", pbxLinks[i].Ip, pbxLinks[i].Port, m_AuditTimer);
                        // Unknown link: the link type is forced, a provider is created with both
                        // audit counters at 0 and the configured loss threshold, and the provider
                        // is stored under the link Guid. Its events are then wired to
                        // providerEvent, Restart and base.Disconnected.
                        if (genericProvider.Contains(pbxLinks[i].Guid) == false)
                        {
                            pbxLinks[i].PbxType = EPbxType.PBX_SPCOMMUNICATION; 
                            var provider = new CProvider(pbxLinks[i].Guid, pbxLinks[i], m_domain);
                            provider.m_SendAudit = 0;
                            provider.m_RecvAudit = 0;
                            provider.m_AuditLost = auditLost;
                            genericProvider.Add(pbxLinks[i].Guid, provider);


                            // Handlers are attached only when the provider is created. A link seen
                            // again in a later Init only gets updateProperties, so its event
                            // handlers are not attached a second time.
                            provider.ProviderEvent += new ProviderEventHandler(providerEvent);
                            provider.m_RestartEvent += new RestartEvent(Restart);
                            provider.m_DisconnectedEvent += new DisconnectedEvent(base.Disconnected);
                        }
                        else
                        {
                            // Known link: the existing provider object is kept, along with its
                            // connection and counters, and only its properties are refreshed from
                            // the link.
                            pbxLinks[i].PbxType = EPbxType.PBX_SPCOMMUNICATION; 
                            var provider = (CProvider)genericProvider[pbxLinks[i].Guid];
                            provider.updateProperties(pbxLinks[i]);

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
        /// Refreshes the properties of an existing provider. A link Guid that is not in the table
        /// is ignored.
        /// </summary>
        public void UpdatePbxLinkProperties(CPbxLink pbxLink)
        {
            //update pbxLink exist
            if(genericProvider.Contains(pbxLink.Guid))
            {
                ((CProvider)genericProvider[pbxLink.Guid]).updateProperties(pbxLink);
            }
        }


        /// <summary>
        /// Returning null gives this remoting object an unlimited lease, so the .NET Remoting lease
        /// manager never disconnects it.
        /// </summary>
        public override Object InitializeLifetimeService()
        {
            return null;
        }


        /// <summary>
        /// Startup sequence: base start, call-log and speaker-update threads, the audit thread,
        /// then device restore or auto-start, then the reconnect thread. The status becomes STARTED
        /// only at the end, so config-change handlers running in the meantime see a status other
        /// than STARTED and do nothing.
        /// </summary>
        public override bool Start(bool RestoreMonitor, string pbxLinkGuid = "")
        {
            ClTrace.WriteLine("VTI CMonitor::Start(RestoreMonitor {0})", RestoreMonitor);

            base.Start(RestoreMonitor, pbxLinkGuid);
            base.startCallLogThread();
            base.startSpeakerUpdateThread();
            

            //audit thread
            StartAuditThread();
      
            // Restore from the database is used only when AutoStartDevicesForAllUsers is off. The
            // false argument lets OnAutoStartDevicesChanged run even while the status is STARTING.
            if (RestoreMonitor && !m_AutostartDevicesForAllUsers)
            {
                RestoreMonitoredDevice();
                OnAutoStartDevicesChanged(false);
            }

            // These calls go to this class's override, which only writes a trace.
            AutoStartDevicesForOneApplication(CTwsApplicationsGuids.STA);
            AutoStartDevicesForOneApplication(CTwsApplicationsGuids.REC);

            if (m_AutostartDevicesForAllUsers)
            {
                AutoStartAllDevices(pbxLinkGuid);
            }

            // The reconnect thread starts after the devices have been handed their first monitor
            // requests.
            base.StartReconnectThread();
            m_Status = EServerStatus.STATUS_STARTED;
            return true;
        }

        /// <summary>
        /// Handler for a provider's restart event. A mixed-type monitor first waits up to 10 s for
        /// m_evtMonitorStarted and goes on whether or not it was signalled. The devices bound to
        /// the provider are then restarted, the status is set to STARTED, and m_RestartEvent is
        /// raised with the same id.
        /// </summary>
        public void Restart(String id)
        {
            ClTrace.WriteLine("VTI CMonitor::Restart({0})", id);
            if (m_monitorType == EMonitorType.MONITOR_MIXED)
            {
                ClTrace.WriteLine("VTI CMonitor::Restart(WaitOne Start)");
                m_evtMonitorStarted.WaitOne(10000, false);
                ClTrace.WriteLine("VTI CMonitor::Restart(WaitOne Stop)");
            }
            base.RestartMonitoredDevice(id);

            m_Status = EServerStatus.STATUS_STARTED;
            if (m_RestartEvent != null)
                m_RestartEvent(id);


        }

        /// <summary>
        /// Runs the base disconnect handling for the provider and then shuts the provider down. An
        /// unknown id makes the cast fail with an exception, which is caught, traced and written to
        /// the event log, so the caller never sees it.
        /// </summary>
        public void StopOneProvider(string id)
        {
            ClTrace.WriteLine("VTI CMonitor::StopOneProvider({0})", id);
            try
            {
                base.Disconnected(id);
                ((CProvider)genericProvider[id]).Shutdown();
            }
            catch (Exception ex)
            {

                ClTrace.WriteLine("CMonitor.StopOneProvider exception: {0}", ex.Message);
                ClTraceEvt.WriteEvt("CMonitor.StopOneProvider exception: {0}",
                                EventLogEntryType.Error, ex.Message, ex.Source);
            }
        }

        /// <summary>
        /// Removes the provider from the table after stopping it. StopOneProvider catches its own
        /// exceptions, so the removal runs even when stopping failed.
        /// </summary>
        public void RemoveOneProvider(string id)
        {
            ClTrace.WriteLine("VTI CMonitor::RemoveOneProvider({0})", id);

            try
            {
                StopOneProvider(id);

                genericProvider.Remove(id);
            }
            catch (Exception ex)
            {

                ClTrace.WriteLine("CMonitor.StopOneProvider exception: {0}", ex.Message);
                ClTraceEvt.WriteEvt("CMonitor.StopOneProvider exception: {0}",
                                EventLogEntryType.Error, ex.Message, ex.Source);
            }
        }

        /// <summary>
        /// Error order: an unknown device gives ERROR_DEVICE_NOT_FOUND, and no provider available
        /// from GetMyProvider in init mode gives ERROR_PROVIDER_ID_UNVALABLE. Otherwise a service
        /// connection request for the phone is sent and NO_ERROR is returned.
        /// </summary>
        public EError RestoreSoftphoneMonitor(string szDevice)
        {
            var device = (Device)Devices[szDevice];
            if (device == null)
            {
                return EError.ERROR_DEVICE_NOT_FOUND;
            }
            var cPbxLink = GetMyProvider(device, true);
            if (cPbxLink == null)
            {
                return EError.ERROR_PROVIDER_ID_UNVALABLE;
            }
            device.SendServiceCxPhone();
            return EError.NO_ERROR;
        }

        /// <summary>
        /// Under lock(this), this creates the device as a SIP plugin if it is missing, or reloads
        /// its properties. It then resets its connections, applies the media settings
        /// unconditionally and starts its monitor. Exceptions are traced through writeException and
        /// reported as EError.ERROR.
        /// </summary>
        public override EError StartVoipMonitor(string szApp, string szDevice, string szIpVoice, int iPortVoice, string szCodec, int frameRate)
        {
            EError ret = 0;
            lock (this)
            {
                try
                {
                    ClTrace.WriteLine("CMonitor::StartVoipMonitor( {0}, ipVoice[{1}], portVoice[{2}])",
                            szDevice, szIpVoice, iPortVoice);

                    if (ret == EError.NO_ERROR) // from sipService
                    {
                        // Create device if not exat
                        var dev = (Device)Devices[szDevice];
                        if (dev == null)
                        {
                            var genericApplication = new CGenericApplication(this, m_genericEventProvider);
                            // The new device is created with a fresh CGenericApplication bound to
                            // this monitor and the domain's event provider.
                            dev = (Device)Devices.createDevice(szDevice, m_domain, EServiceDeviceType.TYPE_SIP_PLUGIN, ref genericApplication);
                        }
                        else
                        {
                            dev.getMyProperties();
                        }

                        dev.m_DeviceType = EServiceDeviceType.TYPE_SIP_PLUGIN;
                        dev.ResetConnections();
                        // Auto-answer is on for every caller except the NMA application, which
                        // gets auto-answer off, auto-clear on disconnect and the name service
                        // enabled.
                        dev.m_preOfferingAutoAnswer = true; // always autoanswer

                        if (szApp == CTwsApplicationsGuids.NMA) // from nma
                        {
                            dev.m_preOfferingAutoAnswer = false;
                            dev.m_disconnectAutoclear = true;
                            dev.isNameServiceEnable = true;
                        }
                        // Media config
                        dev.SetMediaConfig(szIpVoice, iPortVoice, szCodec, frameRate);
                        dev.StartMonitor(true);

                        return EError.NO_ERROR;
                    }
                }
                catch (Exception e)
                {
                    writeException(e, @"CMonitor::StartVoipMonitor exception", szDevice);
                    return EError.ERROR;
                }
            }
            return EError.NO_ERROR;
        }

        /// <summary>
        /// Web variant of StartVoipMonitor. Unlike that method, it reapplies the media config only
        /// when the IP, port or codec differs from the device's current values. A change of
        /// frameRate alone does not trigger it. Example: same IP, port and codec but frame rate 20
        /// instead of 30 leaves the old media config in place.
        /// </summary>
        public EError WebStartVoipMonitor(string szApp, string szDevice, string szIpVoice, int iPortVoice, string szCodec, int frameRate)
        {
            lock (this)
            {
                try
                {
                    Device dev;
                    bool bChangeIpPort = false;

                    ClTrace.WriteLine("CMonitor::StartVoipMonitor( dom[{0}] app[{1}], dev[{2}]  ipVoice[{3}], portVoice[{4}])",
                       m_domain.Name, szApp, szDevice, szIpVoice, iPortVoice);

                    // Create device if not exist
                    dev = ((Device)Devices[szDevice]);
                    if (dev == null)
                    {
                        var app = new CGenericApplication(this, m_genericEventProvider);
                        dev = (Device)Devices.createDevice(szDevice, m_domain, EServiceDeviceType.TYPE_SIP_PLUGIN, ref app);
                    }
                    else
                    {
                        dev.getMyProperties();
                    }

                    dev.m_DeviceType = EServiceDeviceType.TYPE_SIP_PLUGIN;
                    dev.m_preOfferingAutoAnswer = true; // always autoansewer

                    // device reset if it's not has started
                    dev.ResetConnections();

                    if (szApp == CTwsApplicationsGuids.NMA) // from nma                    
                    {
                        dev.m_preOfferingAutoAnswer = false;
                        dev.m_disconnectAutoclear = true;
                        dev.isNameServiceEnable = true;
                    }

                    if (szIpVoice != dev.m_szIpVoice ||
                        iPortVoice != dev.m_iPortVoice ||
                        szCodec != dev.m_szCodec)
                    {
                        ClTrace.WriteLine("CMonitor::StartVoipMonitor(dom[{0}] app[{1}], dev[{2}] ipVoice or iPortVoice has changed)",
                             m_domain.Name, szApp, szDevice);
                        dev.SetMediaConfig(szIpVoice, iPortVoice, szCodec, frameRate);
                        bChangeIpPort = true;
                    }

                    // Outcome table: media changed with last error ERROR_SERVICECX_NOGET resets
                    // the monitor. Media unchanged with that error does neither. Any other last
                    // error starts the monitor. In every case the device's last error is then
                    // pushed to the web client.
                    if (bChangeIpPort && dev.m_LastError == EServerError.ERROR_SERVICECX_NOGET)
                    {
                        dev.ResetMonitor();
                    }
                    else if (dev.m_LastError != EServerError.ERROR_SERVICECX_NOGET)
                        dev.StartMonitor(true);

                    dev.WebClientSendServerErrorEvent(dev.m_LastError);

                    // send message if new msg found in voicemail (register only)
                    if (!dev.m_VMTWSFIRST && dev.m_vmNumberOfMessage > 0 && szApp == CTwsApplicationsGuids.SOFRA)
                    {
                        dev.m_genericApplication.m_genericEventProvider.sendGenericEvent(
                            new CGenericEvent(
                                EEventType.EVENT_VM_COUNT,
                                dev.m_UserGuid,
                                dev.m_DeviceGuid,
                                dev.m_Device,
                                "New:" + dev.m_vmNumberOfMessage.ToString() + ";Waiting:"
                            ), true);
                    }



                    return EError.NO_ERROR;
                }
                catch (Exception e)
                {
                    writeException(e, @"CMonitor::StartVoipMonitor exception", szDevice);
                    return EError.ERROR;
                }
            }            
        }

        public EError WebStopVoipMonitor(string szApp, string szDevice)
        {
            EError ret = EError.NO_ERROR;

            return ret;
        }

      
        /// <summary>
        /// Writes the exception message to the trace, and the message, source and stack trace to
        /// the event log, tagged with the given method name.
        /// </summary>
        private void ExceptionDisplay(Exception e, String methodName)
        {
            ClTrace.WriteLine(@"VTI CMonitor::" + methodName + @"( system received a exception {0})", e.Message);
            ClTraceEvt.WriteEvt(@"VTI CMonitor::" + methodName + @"( system received a exception",
                                EventLogEntryType.Error,
                                e.Message, e.Source, e.StackTrace);
        }


        /// <summary>
        /// Writes one decoded PDU to the domain's daily trace file when PDU tracing is on. A
        /// non-empty m_pduDeviceToTrace is read as a semicolon-separated list matched by exact
        /// entry. Example: "100;200" traces device 200 but not 20. A null or empty filter traces
        /// every device.
        /// </summary>
        public void PrintPdu(string device, Object objPdu, string InOut, string providerNumber)
        {
            if (bPduTrace == false)
                return;
            if (m_pduDeviceToTrace != null && m_pduDeviceToTrace != "" && !m_pduDeviceToTrace.Split(';').ToList().Contains(device))
                return;

            // providerNumber is the provider id string; InOut is the direction marker chosen by
            // the caller, such as "<==" or "!!!".
            string header = "domain[" + m_domain.Name + "] device[" + device + "] " + InOut + " provider[" + providerNumber.ToString() + "]";
            lock (m_pduTraceLock)
            {
                try
                {
                    // A non-ROS object makes this cast throw; the exception is logged and nothing
                    // is written.
                    ROS pdu = (ROS)objPdu;
                    TextWriter writer;
                    int day = DateTime.Now.Day;
                    // The name uses only the day of the month, for example PDU_<domain>_5.pdu, so
                    // the same file is appended to on that day of every month.
                    string fileName = AppDomain.CurrentDomain.BaseDirectory + @"CTIServer\PDU_" + m_domain.Name + "_" + day.ToString() + ".pdu";
                    if (!File.Exists(fileName))
                        writer = File.CreateText(fileName);
                    else
                        writer = File.AppendText(fileName);

                    writer.WriteLine("------------------------------------------------------------");
                    writer.WriteLine("{0} ms[{1}]", DateTime.Now, DateTime.Now.Millisecond);
                    writer.WriteLine(header);
                    writer.WriteLine("------------------------------------------------------------");
                    // Each record is a separator, the timestamp with milliseconds, the header
                    // line, another separator, then the ASN.1 text form of the PDU. m_Trace counts
                    // the records written.
                    new DefaultAsn1PrintWriter(writer).WriteLine(pdu);
                    writer.Close();
                    m_Trace++;
                }
                catch (Exception e)
                {
                    CLogger.Error(e, true);
                }
            }
        }

        /// <summary>
        /// Dumps the first len bytes of an undecodable PDU to RawPDU&lt;counter&gt;.pdu, with the
        /// counter formatted to at least four digits. Example: counter 7 gives RawPDU0007.pdu.
        /// FileMode.Create overwrites an existing file of the same name, and the counter is
        /// incremented after each dump.
        /// </summary>
        void WriteToFile(ref Byte[] bPdu, int len)
        {
            var fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + @"CTIServer\RawPDU" + iRawPduCounter.ToString("0000") + ".pdu", FileMode.Create);
            var binWrite = new BinaryWriter(fs);

            binWrite.Write(bPdu, 0, len);

            binWrite.Close();
            fs.Close();
            iRawPduCounter++;
        }

        /// <summary>
        /// Routes a decoded PDU to its device. Only Invoke PDUs that carry an argument are handled,
        /// and the argument's runtime type selects the branch. The directory number bytes are
        /// converted to the Devices key. A handler runs only when the device's current provider id
        /// equals the sending provider; otherwise a trace is written. The returned device, possibly
        /// null, is used by callers for PDU tracing.
        /// </summary>
        private Device OnReceiveEvent(string providerId, ref ROS m_pdu)
        {
            Device dev = null;
            try
            {
                //invoke
                if (m_pdu.IsInvoke() && m_pdu.Invoke.HasArgument())
                {
                    if (((Asn1OpenType)m_pdu.Invoke.argument()).GetTypeValue() is PreTelComArgument)
                    {
                        PreTelComArgument pPreTelCom = (PreTelComArgument)((Asn1OpenType)m_pdu.Invoke.argument()).GetTypeValue();
                        Byte[] arrString = ((Asn1OctetStringType)((DirectoryNumber)pPreTelCom.directoryNumber()).internalNumber()).ByteArrayValue;
                        string numSipName;
                        ToolsBox.ByteToString(out numSipName, ref arrString);
                        dev = (Device)Devices[numSipName];
                        if (dev != null)
                        {
                            if (dev.m_provider.m_Id == providerId)
                                dev.onPretelCom(pPreTelCom);
                            else
                                ClTrace.WriteLine("CMonitor.OnReceiveEvent PRETelcom INVOKED on  provider[{0}] and device provider is {1})",
                                    providerId, dev.m_provider.m_Id);
                        }
                        // Signalled after every PreTelCom, whether or not a device matched. This
                        // releases restore or auto-start loops waiting up to 2 s on
                        // m_evtServiceCx.
                        m_evtServiceCx.Set();

                    }
                    else if (((Asn1OpenType)m_pdu.Invoke.argument()).GetTypeValue() is TelComArgument)
                    {
                        TelComArgument pTelCom = (TelComArgument)((Asn1OpenType)m_pdu.Invoke.argument()).GetTypeValue();
                        Byte[] arrString = ((Asn1OctetStringType)((DirectoryNumber)pTelCom.mainDirectoryNumber()).internalNumber()).ByteArrayValue;
                        string numSipName;

                        // The key depends on the TelCom type: established and disconnected use
                        // mainDirectoryNumber, and every other type uses directoryNumber.
                        int m_telComType = ((Asn1EnumeratedType)pTelCom.telComType()).IntValue;
                        switch (m_telComType)
                        {
                            case (int)PopcV3.MODULEPOPC.TelCom.established:
                            case (int)PopcV3.MODULEPOPC.TelCom.disconnected:
                                arrString = ((Asn1OctetStringType)((DirectoryNumber)pTelCom.mainDirectoryNumber()).internalNumber()).ByteArrayValue;
                                break;
                            default:
                                arrString = ((Asn1OctetStringType)((DirectoryNumber)pTelCom.directoryNumber()).internalNumber()).ByteArrayValue;
                                break;
                        }

                        ToolsBox.ByteToString(out numSipName, ref arrString);
                        dev = (Device)Devices[numSipName];

                        if (dev != null)
                        {
                            if (dev.m_provider.m_Id == providerId)
                                dev.onTelCom(pTelCom, EServiceDeviceType.TYPE_PBX);
                            else
                                ClTrace.WriteLine("CMonitor.OnReceiveEvent TELcom INVOKED on  provider[{0}] and device provider is {1})",
                                    providerId, dev.m_provider.m_Id);
                        }
                        else
                        {
                            // Fallback for the other TelCom types: when no device matches
                            // directoryNumber, mainDirectoryNumber is tried. That device is
                            // handled only if its provider matches, and a mismatch here is not
                            // traced.
                            if (((Asn1EnumeratedType)pTelCom.telComType()).IntValue != (int)PopcV3.MODULEPOPC.TelCom.established
                                && ((Asn1EnumeratedType)pTelCom.telComType()).IntValue != (int)PopcV3.MODULEPOPC.TelCom.disconnected)
                            {
                                arrString = ((Asn1OctetStringType)((DirectoryNumber)pTelCom.mainDirectoryNumber()).internalNumber()).ByteArrayValue;
                                ToolsBox.ByteToString(out numSipName, ref arrString);
                                dev = (Device)Devices[numSipName];
                                if (dev != null && dev.m_provider.m_Id == providerId)
                                {
                                    dev.onTelCom(pTelCom, EServiceDeviceType.TYPE_PBX);
                                }
                            }
                        }
                    }
                    else if (((Asn1OpenType)m_pdu.Invoke.argument()).GetTypeValue() is VoiceOrdersArgument)
                    {
                        VoiceOrdersArgument pVoiceOrders = (VoiceOrdersArgument)((Asn1OpenType)m_pdu.Invoke.argument()).GetTypeValue();
                        Byte[] arrString = ((Asn1OctetStringType)((DirectoryNumber)pVoiceOrders.directoryNumber()).internalNumber()).ByteArrayValue;
                        string numSipName;
                        ToolsBox.ByteToString(out numSipName, ref arrString);

                        dev = (Device)Devices[numSipName];
                        if (dev != null)
                        {
                            if (dev.m_provider.m_Id == providerId)
                            {
                                dev.onVoiceOrder(pVoiceOrders);
                            }
                            else
                                ClTrace.WriteLine("CMonitor.OnReceiveEvent SERVICECX on  provider[{0}] and device provider is {1})",
                                    providerId, dev.m_provider.m_Id);
                        }
                    }
                    else if (((Asn1OpenType)m_pdu.Invoke.argument()).GetTypeValue() is ServiceCxArgument)
                    {
                        ServiceCxArgument pServiceCx = (ServiceCxArgument)((Asn1OpenType)m_pdu.Invoke.argument()).GetTypeValue();
                        Byte[] arrString = ((Asn1OctetStringType)((DirectoryNumber)pServiceCx.directoryNumber()).internalNumber()).ByteArrayValue;
                        string numSipName;
                        ToolsBox.ByteToString(out numSipName, ref arrString);
                        dev = (Device)Devices[numSipName];

                        ClTrace.WriteLine("VTI CMonitor.OnReceiveEvent serviceCx received for deviceSip Number[{0}]", numSipName);

                        dev = (Device)Devices[numSipName];
                        if (dev != null)
                        {
                            if(dev.m_provider.m_Id == providerId)
                            {
                                if (pServiceCx.HasSignallingAddress())
                                {
                                    // A device with site -1 or a different site or cluster from
                                    // the signalling address gets the new site/cluster stored.
                                    // GetMyProvider then re-selects its provider. If that flags a
                                    // reconnect, the device is marked ERROR_SERVICECX_NOGET and
                                    // moved with ChangeProviderMonitor; otherwise it keeps its
                                    // provider and its current action is cleared.
                                    if (dev.m_Site == -1 || dev.m_Site != ((Asn1IntegerType)((CSSite)((SignallingAddress)pServiceCx.signallingAddress()).site()).site()).IntValue || dev.m_Cluster != ((Asn1IntegerType)((CSSite)((SignallingAddress)pServiceCx.signallingAddress()).site()).cluster()).IntValue)
                                    {
                                        dev.m_Site = ((Asn1IntegerType)((CSSite)((SignallingAddress)pServiceCx.signallingAddress()).site()).site()).IntValue;
                                        dev.m_Cluster = ((Asn1IntegerType)((CSSite)((SignallingAddress)pServiceCx.signallingAddress()).site()).cluster()).IntValue;
                                        ClTrace.WriteLine("CMonitor.OnReceiveEvent switch provider to site {0}/{1}", dev.m_Site, dev.m_Cluster);
                                        GetMyProvider(dev, false);
                                        if (dev.m_needToReconnect)
                                        {
                                            ClTrace.WriteLine("CMonitor.OnReceiveEvent ==> New provider {0} (old {1})", dev.m_cpNumber, dev.m_cpNumberOld);
                                            dev.m_LastError = EServerError.ERROR_SERVICECX_NOGET;
                                            dev.ChangeProviderMonitor();
                                        } else
                                        { 
                                            dev.m_oldProvider = dev.m_provider;
                                            dev.m_currentAction = EDeviceAction.ACTION_NONE;
                                            ClTrace.WriteLine("CMonitor.OnReceiveEvent ==> Same provider ({0})", dev.m_cpNumber);
                                        }
                                    }
                                    else
                                    {
                                        dev.m_currentAction = EDeviceAction.ACTION_NONE;
                                    }

                                }

                            } else
                                ClTrace.WriteLine("CMonitor.OnReceiveEvent SERVICECX on  provider[{0}] and device provider is {1})",
                                    providerId, dev.m_provider.m_Id);

                        }

                        // Runs after any provider switch above. If the device has just moved to
                        // another provider, its provider id no longer equals providerId, so
                        // onServiceCx is skipped for this PDU.
                        if (dev != null && dev.m_provider.m_Id == providerId)
                            dev.onServiceCx(pServiceCx);
                    }
                    else if (((Asn1OpenType)m_pdu.Invoke.argument()).GetTypeValue() is ServiceLibArgument)
                    {
                        ServiceLibArgument pServiceLib = (ServiceLibArgument)((Asn1OpenType)m_pdu.Invoke.argument()).GetTypeValue();
                        Byte[] arrString = ((Asn1OctetStringType)((DirectoryNumber)pServiceLib.directoryNumber()).internalNumber()).ByteArrayValue;
                        string numSipName;
                        ToolsBox.ByteToString(out numSipName, ref arrString);

                        dev = (Device)Devices[numSipName];
                        if (dev != null)
                        {
                            if (dev.m_provider.m_Id == providerId)
                            {
                                dev.onServiceLib(pServiceLib);
                                // A ServiceLib that leaves the device in ERROR_NO_DEVICE_PBX
                                // removes the device from the list.
                                if (dev.m_LastError == EServerError.ERROR_NO_DEVICE_PBX)
                                    Devices.Remove(dev.m_Device);
                            }
                            else
                                ClTrace.WriteLine("CMonitor.OnReceiveEvent SERVICELIB on  provider[{0}] and device provider is {1})",
                                    providerId, dev.m_provider.m_Id);
                        }
                    }
                    else if (((Asn1OpenType)m_pdu.Invoke.argument()).GetTypeValue() is ServiceAuditArgument)
                    {
                        ServiceAuditArgument pServiceAudit = (ServiceAuditArgument)((Asn1OpenType)m_pdu.Invoke.argument()).GetTypeValue();

                        if (pServiceAudit.HasServiceMsg())
                        {
                            ClTrace.WriteLine("CMonitor.OnReceiveEvent serviceAudit with servicemsg");

                            // Out-of-service is checked first; an in-service message is acted on
                            // only when no out-of-service site is present.
                            if (((ServiceMsg)pServiceAudit.serviceMsg()).SiteOutofService != null)
                            {
                                ClTrace.WriteLine("CMonitor.OnReceiveEvent SiteOutOfService = {0}",
                                    ((Asn1IntegerType)((CSSite)((ServiceMsg)pServiceAudit.serviceMsg()).siteOutofService()).site()).IntValue);
                                SiteOutOfService(((Asn1IntegerType)((CSSite)((ServiceMsg)pServiceAudit.serviceMsg()).siteOutofService()).site()).IntValue, providerId);
                            }


                            else if (((ServiceMsg)pServiceAudit.serviceMsg()).SiteInService != null)
                            {
                                ClTrace.WriteLine("CMonitor.OnReceiveEvent SiteInService = {0}",
                                    ((Asn1IntegerType)((CSSite)((ServiceMsg)pServiceAudit.serviceMsg()).siteInService()).site()).IntValue);
                                SiteInService(((Asn1IntegerType)((CSSite)((ServiceMsg)pServiceAudit.serviceMsg()).siteInService()).site()).IntValue, providerId);
                            }
                        }

                        // Any audit from a provider zeroes both of its audit counters. This keeps
                        // the sent-minus-received gap checked by MyAuditThread below the loss
                        // threshold.
                        CGenericProvider provider = (CGenericProvider)genericProvider[providerId];
                        if (provider != null)
                            provider.m_SendAudit = provider.m_RecvAudit = 0;


                    }
                    else if (((Asn1OpenType)m_pdu.Invoke.argument()).GetTypeValue() is ServerArgument)
                    {
                        // Look for a device which which need this server argument
                        ServerArgument serverArgument = (ServerArgument)((Asn1OpenType)m_pdu.Invoke.argument()).GetTypeValue();
                        Byte[] arrString = ((Asn1OctetStringType)((DirectoryNumber)serverArgument.directoryNumber()).internalNumber()).ByteArrayValue;
                        string numSipName;
                        ToolsBox.ByteToString(out numSipName, ref arrString);
                        dev = (Device)Devices[numSipName];
                        if (dev != null)
                        {
                            // A ServerArgument is also accepted from a provider other than the
                            // device's own while the device is in ACTION_SWITCH_PROVIDER.
                            if (dev.m_provider.m_Id == providerId || dev.m_currentAction == EDeviceAction.ACTION_SWITCH_PROVIDER)
                            {
                                dev.onServerArgument(serverArgument);
                            }
                            else
                                ClTrace.WriteLine("CMonitor.OnReceiveEvent SERVICECX on  provider[{0}] and device provider is {1})", providerId, dev.m_provider.m_Id);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ExceptionDisplay(e, @"OnReceiveEvent");
            }
            return dev;
        }

        /// <summary>
        /// Synchronous handler for provider PDUs. It tries to lock this instance for up to 1 s, but
        /// on timeout it only traces and goes on unlocked. The lock is released only if it was
        /// taken.
        /// </summary>
        void providerEvent(Object sender, ProviderEventArgs args)
        {
            bool locked = Monitor.TryEnter(this, 1000);
            if (!locked)
            {
                ClTrace.WriteLine(@"VTI CMonitor::providerEvent() deviceEvent : connection of d[{0}] monitor is locked", m_domain.Name, locked);
            }
            Device dev = null;
            ROS m_pdu = null;
            try
            {
                m_pdu = new ROS();

                try
                {
                    // Decoding and routing share one try block, so a decode failure skips
                    // OnReceiveEvent. The failure is written to the event log with the raw bytes
                    // and, when raw tracing is on, dumped with WriteToFile.
                    decoder.Decode(args.Pdu, m_pdu);
                    dev = OnReceiveEvent(args.Id, ref m_pdu);
                    // PDUs of length 15 are never written to the PDU trace, nor are PDUs that
                    // matched no device.
                    if (bPduTrace == true && args.lgPdu != 15 && dev != null)
                        PrintPdu(dev.m_Device, m_pdu, "<==", args.Id);
                }
                catch (Exception ee)
                {
                    ExceptionDisplay(ee, @"providerEvent");
                    ClTraceEvt.WriteEvt(@"CONNEXION EVENT RECEIVED/TRANSMIT DECODER EXCEPTION",
                        EventLogEntryType.Error, iRawPduCounter, args.Pdu, args.lgPdu, 0, 0, 0, 0);

                    if (bRawPduTrace == true)
                        WriteToFile(ref args.Pdu, args.lgPdu);
                }
            }
            catch (Exception ee)
            {
                ExceptionDisplay(ee, @"providerEvent");
                // On an unexpected failure the PDU is traced with the "!!!" marker and an empty
                // device name. That record is written only when no device filter is set.
                PrintPdu("", m_pdu, "!!!", args.Id);
            }
            finally
            {
                if (locked)
                    Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Thread-pool variant of providerEvent. Only decoding is serialized, with lock(decoder),
        /// and the available worker-thread count is traced except for length-15 PDUs. Routing runs
        /// after the lock is released, without the monitor lock, and runs even when decoding threw.
        /// </summary>
        void processPDU(Object state)
        {
            ProviderEventArgs args = state as ProviderEventArgs;
            Device dev = null;
            ROS m_pdu = null;
            m_pdu = new ROS();
            lock (decoder)
            {
                if (args.lgPdu != 15)
                {
                    Int32 nCompThreads, nIOThreads;
                    ThreadPool.GetAvailableThreads(out nCompThreads, out nIOThreads);
                    ClTrace.WriteLine(@"VTI CMonitor::processPDU() available thread in pool = {0}", nCompThreads);
                }
                try
                {
                    decoder.Decode(args.Pdu, m_pdu);
                }
                catch (Exception ee)
                {
                    ExceptionDisplay(ee, @"providerEvent");
                    ClTraceEvt.WriteEvt(@"CONNEXION EVENT RECEIVED/TRANSMIT DECODER EXCEPTION",
                        EventLogEntryType.Error, iRawPduCounter, args.Pdu, args.lgPdu, 0, 0, 0, 0);

                    if (bRawPduTrace == true)
                        WriteToFile(ref args.Pdu, args.lgPdu);
                }
            }
            dev = OnReceiveEvent(args.Id, ref m_pdu);
            if (bPduTrace == true && args.lgPdu != 15 && dev != null)
                PrintPdu(dev.m_Device, m_pdu, "<==", args.Id);
        }

        /// <summary>
        /// Queues processPDU on the .NET thread pool with the event arguments and returns at once,
        /// so PDUs handled this way may be routed concurrently.
        /// </summary>
        void newProcessPDU(Object sender, ProviderEventArgs args)
        {
            WaitCallback callBack = new WaitCallback(processPDU);
            int nCompThreads;
            int nIOThreads;
            ThreadPool.GetAvailableThreads(out nCompThreads, out nIOThreads);
            ThreadPool.QueueUserWorkItem(callBack, args);
        }





        /// <summary>
        /// Acts only on a started monitor. The site and provider are stored under lock(this) for
        /// the worker thread. The background thread is started only when that provider is currently
        /// connected.
        /// </summary>
        public void SiteOutOfService(int site, string providerId)
        {
            if (m_Status == EServerStatus.STATUS_STARTED)
            {
                lock (this)
                {
                    m_SiteOutOfService = site;
                    m_SiteOutOfServiceProviderId = providerId;
                    if ((genericProvider[providerId] as CGenericProvider).m_Connected)
                    {
                        Thread thread = new Thread(new ThreadStart(SiteOutOfServiceThread));
                        thread.IsBackground = true;
                        thread.Start();
                    }
                }
            }
        }

        /// <summary>
        /// Holds the device-list lock for the whole walk. Each device on the failed site and
        /// provider that is not switching or refreshing its provider is notified, marked
        /// ERROR_SITE_OUT_OF_SERVICE and reset. Each one is followed by a 200 ms pause. Example: 10
        /// matching devices hold the list lock for at least 2 s.
        /// </summary>
        public void SiteOutOfServiceThread()
        {
            int site = m_SiteOutOfService;
            string providerId = m_SiteOutOfServiceProviderId;
            ClTrace.WriteLine("VTI CMonitor::SiteOutOfService({0}, {1})", site, providerId);
            lock (Devices.SyncRoot)
            {
                try
                {
                    Device dev;
                    foreach (DictionaryEntry de in Devices)
                    {
                        dev = (Device)de.Value;

                        if (dev.m_currentAction != EDeviceAction.ACTION_SWITCH_PROVIDER && dev.m_currentAction != EDeviceAction.ACTION_REFRESH_PROVIDER &&
                            dev.m_Site == site &&
                            dev.m_cpNumber == providerId)
                        {
                            dev.WebClientSendServerErrorEvent(EServerError.ERROR_SITE_OUT_OF_SERVICE);
                            dev.m_LastError = EServerError.ERROR_SITE_OUT_OF_SERVICE;
                            dev.ResetConnections();
                            Thread.Sleep(200);
                        }
                    }
                }
                catch (Exception e)
                {
                    ExceptionDisplay(e, @"SiteOutOfServiceThread()");
                }
            }
        }

        /// <summary>
        /// Unlike SiteOutOfService, this starts the worker thread without checking whether the
        /// provider is connected.
        /// </summary>
        public void SiteInService(int site, string providerId)
        {
            if (m_Status == EServerStatus.STATUS_STARTED)
            {
                lock (this)
                {
                    m_SiteInService = site;
                    m_SiteInServiceProviderId = providerId;
                    Thread thread = new Thread(new ThreadStart(SiteInServiceThread));
                    thread.IsBackground = true;
                    thread.Start();
                }
            }
        }

        /// <summary>
        /// Restarts only the devices that the out-of-service pass marked ERROR_SITE_OUT_OF_SERVICE,
        /// on the same site and provider, while that provider is ASSOCIATED and the device is not
        /// switching. SIP plugins get a service connection request and other devices a base monitor
        /// start. Each one then waits up to 2 s on m_evtServiceCx. The walk stops on
        /// STATUS_STOPPING.
        /// </summary>
        public void SiteInServiceThread()
        {
            int site = m_SiteInService;
            string providerId = m_SiteInServiceProviderId;
            ClTrace.WriteLine("VTI CMonitor::SiteInService({0})", site);
            lock (Devices.SyncRoot)
            {
                try
                {
                    Device dev;
                    foreach (DictionaryEntry de in Devices)
                    {
                        if (m_Status == EServerStatus.STATUS_STOPPING)
                            return;

                        dev = (Device)de.Value;
                        if (dev.m_currentAction != EDeviceAction.ACTION_SWITCH_PROVIDER &&
                            dev.m_Site == site &&
                            dev.m_cpNumber == providerId &&
                            dev.m_LastError == EServerError.ERROR_SITE_OUT_OF_SERVICE &&
                            dev.m_cpNumber != null &&
                            (genericProvider[dev.m_cpNumber] as CGenericProvider).m_Status == EProviderStatus.ASSOCIATED)
                        {
                            if (dev.m_DeviceType == EServiceDeviceType.TYPE_SIP_PLUGIN)
                            {
                                dev.SendServiceCxPhone();
                            }
                            else
                            {
                                base.StartMonitor(dev);
                            }
                            m_evtServiceCx.WaitOne(2000, false);
                        }
                     }
                }
                catch (Exception e)
                {
                    ExceptionDisplay(e, @"SiteInServiceThread()");
                }
            }
        }

        /// <summary>
        /// Picks the connected provider with the most free capacity (m_maxDevices - m_curDevices).
        /// Free capacity must be above 0, and a tie keeps the first provider met in hashtable
        /// order. Example: free 3 and free 5 gives the second; all full gives null.
        /// </summary>
        string GetMyProvider11()
        {
            int nbDevice = 0;
            int nbDeviceMax = 0;
            string provider = null;
            lock (genericProvider.SyncRoot)
            {
                foreach (CGenericProvider myCProvider in genericProvider.Values)
                {
                    if (myCProvider.m_Connected)
                    {
                        nbDevice = myCProvider.m_maxDevices - myCProvider.m_curDevices;
                        if (nbDevice > 0 && nbDevice > nbDeviceMax)
                        {
                            nbDeviceMax = nbDevice;
                            provider = myCProvider.m_Id;
                        }
                    }
                }
            }
            return provider;
        }

        /// <summary>
        /// Picks, among providers that claim the "site/cluster" string through IsMyProvider, the
        /// one with the most free capacity. Connection state is not checked, zero free capacity is
        /// accepted, and with &gt;= a tie goes to the last provider met. Example: a single matching
        /// provider with 0 free is still returned.
        /// </summary>
        String GetMyProvider22(String szIp)
        {
            int nbDevice = 0;
            int nbDeviceMax = 0;
            String provider = null;
            lock (genericProvider.SyncRoot)
            {
                try
                {
                    foreach (CGenericProvider myCProvider in genericProvider.Values)
                    {
                        if (myCProvider.IsMyProvider(szIp))
                        {
                            nbDevice = myCProvider.m_maxDevices - myCProvider.m_curDevices;
                            if (nbDevice >= 0 && nbDevice >= nbDeviceMax)
                            {
                                nbDeviceMax = nbDevice;
                                provider = myCProvider.m_Id;
                            }
                        }
                    }

                }
                catch (Exception e)
                {
                    ExceptionDisplay(e, @"GetMyProvider22");
                }
            }
            return provider;
        }

        /// <summary>
        /// Returns the last connected provider whose PBX link Guid matches, or null when none is
        /// connected. No lock is taken on the table.
        /// </summary>
        CGenericProvider GetMyProviderWithPbxLinkGuid(string pbxLinkGuid)
        {
            CGenericProvider provider = null;
            foreach (CGenericProvider myCProvider in genericProvider.Values)
            {
                if (myCProvider.m_Connected && myCProvider.m_pbxLink.Guid == pbxLinkGuid)
                {
                    provider = myCProvider;
                }
            }
            return provider;
        }

        /// <summary>
        /// Assigns a provider to a device and copies the provider's PBX type, version and protocol
        /// fields onto it. A device pinned to a PBX link through m_CDevice.PbxLinkGuid only uses
        /// that link's connected provider. All others are placed by site/cluster or by free
        /// capacity. It returns the chosen provider id, or null with m_LastError set to
        /// ERROR_NO_PROVIDER_LEFT.
        /// </summary>
        public string GetMyProvider(IGenericDevice genericDevice, bool bInit)
        {
            Device vtiDevice = (Device)genericDevice;
            if (vtiDevice.m_CDevice == null || String.IsNullOrWhiteSpace(vtiDevice.m_CDevice.PbxLinkGuid))
            {
                vtiDevice.m_cpNumberOld = vtiDevice.m_cpNumber;
                vtiDevice.m_oldProvider = vtiDevice.m_provider;
                if (vtiDevice.m_Site == -1)
                {
                    // With no known site, the device goes to the connected provider with most free
                    // capacity. Old and current ids are set to the same value here, so the
                    // reconnect check further down never fires on this path.
                    vtiDevice.m_cpNumber = vtiDevice.m_cpNumberOld = GetMyProvider11();
                    if (vtiDevice.m_cpNumber != null)
                    {
                        (genericProvider[vtiDevice.m_cpNumber] as CGenericProvider).AddDevice(vtiDevice.m_Device);
                    }

                    ClTrace.WriteLine("CMonitor.GetMyProvider ( for dev = {0} is  provider[{1}]", vtiDevice.m_Device, vtiDevice.m_cpNumber);
                }
                else
                {
                    string provider=null;

                    // The site/cluster pair is matched as text. Example: site 3, cluster 1 gives
                    // "3/1".
                    string ip = vtiDevice.m_Site.ToString() + "/" + vtiDevice.m_Cluster.ToString();
                    // When not initialising, a device whose current provider still claims its site
                    // keeps that provider. It returns early, so AddDevice is not called again and
                    // no reconnect is flagged.
                    if (!bInit && vtiDevice.m_cpNumber != null &&
                        (genericProvider[vtiDevice.m_cpNumber] as CGenericProvider).IsMyProvider(ip))
                    {
                        vtiDevice.m_provider = (IGenericProvider)(genericProvider[vtiDevice.m_cpNumber] as IProvider);
                        vtiDevice.m_pbxType = vtiDevice.m_provider.m_pbxType;
                        vtiDevice.m_PbxVersion = vtiDevice.m_provider.m_PbxVersion;
                        vtiDevice.m_ProtocolSubType = vtiDevice.m_provider.m_ProtocolSubType;
                        vtiDevice.m_ProtocolType = vtiDevice.m_provider.m_ProtocolType;
                        return vtiDevice.m_cpNumber;
                    }

                    provider =  GetMyProvider22(ip);
                    if (provider != null)
                    {
                        // Fallback rules for the site match: a matched provider with capacity but
                        // no free slot gives way to the best connected provider overall, and one
                        // with m_maxDevices 0 yields no provider. No site match also falls back to
                        // the best connected provider.
                        if ((genericProvider[provider] as CGenericProvider).m_maxDevices - (genericProvider[provider] as CGenericProvider).m_curDevices == 0 && (genericProvider[provider] as CGenericProvider).m_maxDevices>0)
                        {
                            provider = null;
                            provider = GetMyProvider11();
                        }
                        else if ((genericProvider[provider] as CGenericProvider).m_maxDevices  == 0)
                        {
                            provider = null;
                        }
                    } else
                        provider = GetMyProvider11();
                    
                    vtiDevice.m_cpNumber = provider;
                    if (vtiDevice.m_cpNumber != null)
                    {
                        (genericProvider[vtiDevice.m_cpNumber] as CGenericProvider).AddDevice(vtiDevice.m_Device);
                    }

                    ClTrace.WriteLine("CMonitor.GetMyProvider ( for dev = {0} is  provider[{1}] / {2}", vtiDevice.m_Device, vtiDevice.m_cpNumber, (vtiDevice.m_CDevice == null ? "" : (vtiDevice.m_CDevice.PbxLinkGuid ?? "")));
                }
                // A change to another provider sets m_needToReconnect and removes the device from
                // the old provider's count. OnReceiveEvent reads that flag to call
                // ChangeProviderMonitor.
                if (vtiDevice.m_cpNumberOld != vtiDevice.m_cpNumber && vtiDevice.m_cpNumberOld != null)
                {
                    vtiDevice.m_needToReconnect = true;
                    (genericProvider[vtiDevice.m_cpNumberOld] as CGenericProvider).RemoveDevice(vtiDevice.m_Device);
                }
                // When no provider is found the error is set but m_provider is left as it was.
                if (vtiDevice.m_cpNumber == null)
                {
                    vtiDevice.m_LastError = EServerError.ERROR_NO_PROVIDER_LEFT;
                }
                if (vtiDevice.m_cpNumber != null)
                {
                    vtiDevice.m_provider = (IGenericProvider)(genericProvider[vtiDevice.m_cpNumber] as IProvider);
                    vtiDevice.m_pbxType = vtiDevice.m_provider.m_pbxType;
                    vtiDevice.m_PbxVersion = vtiDevice.m_provider.m_PbxVersion;
                    vtiDevice.m_ProtocolSubType = vtiDevice.m_provider.m_ProtocolSubType;
                    vtiDevice.m_ProtocolType = vtiDevice.m_provider.m_ProtocolType;
                }
            }
            else
            {
                var provider = GetMyProviderWithPbxLinkGuid(vtiDevice.m_CDevice.PbxLinkGuid);
                if (provider == null)
                {
                    vtiDevice.m_LastError = EServerError.ERROR_NO_PROVIDER_LEFT;
                    return null;
                }
                // Pinned devices are added to the provider's count on every call, including
                // repeated calls for the same device.
                provider.AddDevice(vtiDevice.m_Device);

                if (provider != null)
                {
                    vtiDevice.m_cpNumber = provider.m_Id;
                    vtiDevice.m_provider = (IGenericProvider)(provider as IProvider);
                    vtiDevice.m_pbxType = vtiDevice.m_provider.m_pbxType;
                    vtiDevice.m_PbxVersion = vtiDevice.m_provider.m_PbxVersion;
                    vtiDevice.m_ProtocolSubType = vtiDevice.m_provider.m_ProtocolSubType;
                    vtiDevice.m_ProtocolType = vtiDevice.m_provider.m_ProtocolType;
                }
            }
            return vtiDevice.m_cpNumber;
        }

        /// <summary>
        /// Snapshot of every provider's endpoint, site, device counts and connection flag, taken
        /// under the table lock. A null table gives an empty array. An exception part-way through
        /// is logged and the entries gathered so far are returned.
        /// </summary>
        public CProviderInfos[] GetProvidersState()
        {
            IProvider provider;

            List<CProviderInfos> lProviderInfos = new List<CProviderInfos>();
            if (genericProvider != null)
            {
                lock (genericProvider.SyncRoot)
                {
                    try
                    {
                        foreach (object o in genericProvider.Values)
                        {
                            provider = (CGenericProvider)o as IProvider;
                            CProviderInfos myProviderInfo = new CProviderInfos();

                            myProviderInfo.Guid = provider.m_Id;
                            myProviderInfo.Domain = m_domain.Name;
                            myProviderInfo.Host = provider.endPoint.Address.ToString();
                            myProviderInfo.Port = provider.endPoint.Port;
                            myProviderInfo.Site = provider.m_szSiteGrappe;
                            myProviderInfo.Current = provider.m_curDevices;
                            myProviderInfo.Count = provider.m_maxDevices;
                            myProviderInfo.Connected = provider.m_Connected;
                            lProviderInfos.Add(myProviderInfo);



                        }
                        return lProviderInfos.ToArray();

                    }
                    catch (Exception e)
                    {
                        ExceptionDisplay(e, @"getProvidersState()");
                    }
                }
            }

            return lProviderInfos.ToArray();
        }

        /// <summary>
        /// Lists devices whose numeric number lies within [DeviceStart, DeviceEnd]. Bounds that do
        /// not parse as Int64 return null. The cap applies only when start exceeds end by 50 or
        /// more. Example: start 100, end 20 gives 80, so end becomes 150. Start 100, end 500 leaves
        /// the range unchanged.
        /// </summary>
        public CDeviceInfos[] GetDevicesState(String DeviceStart, String DeviceEnd)
        {
            long istart;
            long iend;
            try
            {
                istart = Convert.ToInt64(DeviceStart);
                iend = Convert.ToInt64(DeviceEnd);
                if (istart - iend >= 50)
                    iend = istart + 50;
            }
            catch
            {
                return null;
            }

            try
            {
                List<CDeviceInfos> lDeviceInfos = new List<CDeviceInfos>();


                for (int i = 0; i < Devices.Count; i++)
                {
                    Device dev = null;
                    try
                    {
                        dev = (Device)Devices.GetByIndex(i);
                        if (dev.m_Device != "")
                        {
                            // Device numbers are parsed as Int32. A number that does not parse
                            // throws; the exception is logged with the device number and that
                            // device is skipped. Empty numbers are skipped without parsing.
                            if (Convert.ToInt32(dev.m_Device) >= istart && Convert.ToInt32(dev.m_Device) <= iend)
                            {
                                CDeviceInfos myDeviceInfo = new CDeviceInfos();

                                myDeviceInfo.Device = dev.m_Device;
                                myDeviceInfo.Site = dev.m_Site;
                                myDeviceInfo.Cluster = dev.m_Cluster;
                                if (dev.m_provider != null)
                                    myDeviceInfo.Provider = (dev.m_provider.endPoint.Address == null ? null : dev.m_provider.endPoint.Address.ToString());
                                myDeviceInfo.vmNumber = dev.m_vmNumber;
                                myDeviceInfo.State = dev.m_LastError.ToString();
                                myDeviceInfo.Type = dev.m_DeviceType.ToString();
                                myDeviceInfo.Ccos = dev.genericCCos.Length;
                                lDeviceInfos.Add(myDeviceInfo);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        if (dev != null && dev.m_Device != null && dev.m_Device != "")
                            CLogger.Error("GetDevicesState Exception on dev : " + dev.m_Device);
                        CLogger.Error(e);
                    }
                }

                return lDeviceInfos.ToArray();
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
            return null;
        }

        /// <summary>
        /// True only when the device named by par exists and holds an intercom entry keyed by
        /// idOnde.
        /// </summary>
        private bool existIntercom(string idOnde, string par)
        {
            Device dev;

            dev = (Device)Devices[par];
            if (dev != null)
            {
                if (dev.m_Intercoms.ContainsKey(idOnde))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Return codes as int: NO_ERROR once the two-call transfer is launched through CCallback,
        /// ERROR_CANNOT_SWITCH_PROVIDER when isLastActionTimeToShort(ACTION_COMPLETE) is true, and
        /// ERROR when the device is unknown.
        /// </summary>
        public int Make2CallTransfer(string device, string num1, string num2)
        {
            Device dev = (Device)Devices[device];

            if (dev != null)
            {
                if (dev.isLastActionTimeToShort(EDeviceAction.ACTION_COMPLETE) == false)
                {
                    CCallback cBack = new CCallback(dev, num1, num2);
                    cBack.Make2CallTransfer();
                    return (int)EError.NO_ERROR; // no error
                }
                return (int)EError.ERROR_CANNOT_SWITCH_PROVIDER; // ActionInLess2seconds error
            }
            else
                return (int)EError.ERROR; // device not exist
        }

        /// <summary>
        /// Same rules as Make2CallTransfer, with the group name used as the Devices key.
        /// </summary>
        public int Make2CallTransferInGroup(string groupName, string num1, string num2)
        {
            Device dev = (Device)Devices[groupName];

            if (dev != null)
            {
                if (dev.isLastActionTimeToShort(EDeviceAction.ACTION_COMPLETE) == false)
                {
                    CCallback cBack = new CCallback(dev, num1, num2);
                    cBack.Make2CallTransfer();
                    return (int)EError.NO_ERROR; // no error
                }
                return (int)EError.ERROR_CANNOT_SWITCH_PROVIDER; // ActionInLess2seconds error
            }
            else
                return (int)EError.ERROR; // device not exist
        }

        public void AutoStart()
        {
            return;
        }
        /// <summary>
        /// Starts an admin monitor with no pinned link for a known device, under lock(this).
        /// Unknown numbers are ignored, and the error code stays local, so callers get no result.
        /// </summary>
        public void AutoStartMonitor(string szPhone, string szUserName)
        {
            int ret = 0;
            lock (this)
            {
                try
                {
                    ClTrace.WriteLine("CMonitor::AutoStartMonitor( {0})", szPhone);

                    if (ret == 0)
                    {
                        var dev = (Device)Devices[szPhone];
                        if (dev != null)
                        {
                            base.StartAdminMonitor(dev, "");
                        }
                    }
                }
                catch (Exception e)
                {
                    CLogger.Error(e, true);
                    ret = (int)EError.ERROR;
                }
            }
        }

        #region Audit thread
        /// <summary>
        /// Starts the audit thread at most once per instance and always returns true. With
        /// m_AuditTimer at 0 or below no thread is created and m_thAudit stays null, so a later
        /// call checks again.
        /// </summary>
        public bool StartAuditThread()
        {
            if (m_thAudit != null)
                return true;

            ClTrace.WriteLine("VTI CMonitor::StartAuditThread()");

            try
            {
                if (m_AuditTimer > 0)
                {
                    m_thAudit = new Thread(new ThreadStart(MyAuditThread));
                    m_thAudit.IsBackground = true;
                    m_thAudit.Priority = ThreadPriority.AboveNormal;
                    m_thAudit.Start();
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e, true);
            }
            return true;
        }

        /// <summary>
        /// Sends one ServiceAudit invoke with audit value 0 and an empty directory number. It
        /// returns the sequence from SendPDU, or 0 when building or sending throws, including for
        /// an unknown provider id.
        /// </summary>
        private long SendAudit(string providerId)
        {
            ROS pdu = new ROS();
            long seq;
            try
            {
                ServiceAuditArgument pServiceAudit = new ServiceAuditArgument();
                ((Asn1IntegerType)pServiceAudit.auditValue()).SetValue(0);
                ((Asn1OctetStringType)((DirectoryNumber)pServiceAudit.directoryNumber()).internalNumber()).BinaryStringValue = "";

                ((Code)pdu.Invoke.opcode()).SetValue(serviceAuditValue_object.operationCode);
                ((Asn1OpenType)pdu.Invoke.argument()).SetValue(pServiceAudit);

                seq = ((genericProvider[providerId]) as CGenericProvider).SendPDU(pdu);
            }
            catch (Exception e)
            {
                CLogger.Error(e, true);
                seq = 0;
            }
            return seq;
        }

        /// <summary>
        /// Every m_AuditTimer milliseconds, under the provider table lock, each provider gets an
        /// audit. A provider with more than m_AuditLost unanswered audits is reset to 0 and
        /// restarted. Example with threshold 5 and no replies: the count reaches 6 after six
        /// passes, so the seventh pass restarts it. Any audit received resets the count in
        /// OnReceiveEvent.
        /// </summary>
        private void MyAuditThread()
        {
            try
            {
                // The loop ends only when an abort is requested; the resulting
                // ThreadAbortException is caught and traced.
                while (m_thAudit.ThreadState != System.Threading.ThreadState.AbortRequested)
                {
                    Thread.Sleep(m_AuditTimer);

                    try
                    {
                        lock (genericProvider.SyncRoot)
                        {
                            long seq;
                            foreach (CGenericProvider prov in genericProvider.Values)
                            {
                                seq = SendAudit(prov.m_Id);
                                if (prov.m_SendAudit - prov.m_RecvAudit > prov.m_AuditLost)
                                {
                                    ClTrace.WriteLine(@"VTI CMonitor::MyAuditThread : 'no audit' alert for Services[{0}/{1}]",
                                            prov.m_SendAudit, prov.m_RecvAudit);
                                    ClTraceEvt.WriteEvt(@"VTI CMonitor::MyAuditThread : 'no audit' alert for Services[{0}/{1}]",
                                        EventLogEntryType.Warning, prov.m_SendAudit, prov.m_RecvAudit);
                                    prov.m_SendAudit = 0;
                                    prov.m_RecvAudit = 0;
                                    CRestartProvider restartProvider = new CRestartProvider((IGenericProvider)genericProvider[prov.m_Id]);

                                    restartProvider.Restart();
                                }
                                // The sent count grows only when SendPDU returned a positive
                                // sequence, so failed sends never trigger a restart.
                                if (seq > 0)
                                    prov.m_SendAudit++;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        ExceptionDisplay(e, @"MyAuditThread : sending audit");

                    }
                }
            }
            catch (ThreadAbortException)
            {
                ClTrace.WriteLine("VTI CMonitor::MyAuditThread exiting");
            }
            catch (Exception e)
            {
                CLogger.Error(e, true);
            }
        }

        /// <summary>
        /// Sends an alert mail naming the provider id, the domain and the site.
        /// </summary>
        public void SendMailOnSiteDisconnected(int provId, int siteId)
        {
            IGenericProvider prov = (IGenericProvider)genericProvider[provId];
            ClTrace.SendMail("VTI CMonitor:: connection to Service lost ({0}/{1}/{2})", provId, m_domain.Name, siteId);
        }

        /// <summary>
        /// Sends an alert mail naming the provider id, the domain and the site.
        /// </summary>
        public void SendMailOnSiteConnected(int provId, int siteId)
        {
            IGenericProvider prov = (IGenericProvider)genericProvider[provId];
            ClTrace.SendMail("VTI CMonitor:: connection to Services established ({0}/{1}/{2})", provId, m_domain.Name, siteId);
        }

        
        #endregion Audit thread

        #region Restore devices

        /// <summary>
        /// File-based restore: replaces Devices with the binary-deserialized list and gives each
        /// device a fresh application object and properties. Devices of another domain, of disabled
        /// users, or with a protocol other than CTI or SIP are dropped. The rest have their call
        /// state cleared and are marked ERROR_START_MONITOR. The virtual SIP list is then loaded,
        /// and admin monitors are started one device at a time.
        /// </summary>
        public void RestoreMonitoredDevice_old()
        {
            string devicesFile = m_SerFileName;
            string sipDevicesFile = m_SerSIPFileName;
            ClTrace.WriteLine("VTI CMonitor::RestoreMonitoredDevice({0} for domain, {1}]", devicesFile, m_domain.Name);
            ClTrace.WriteLine("VTI CMonitor::RestoreMonitoredDevice({0} for domain, {1}]", sipDevicesFile, m_domain.Name);
            if (File.Exists(devicesFile))
            {
                Stream devicesStream = new FileStream(devicesFile, FileMode.Open, FileAccess.Read);
                try
                {
                    ClTrace.WriteLine("CMonitor.RestoreMonitoredDevice({0} for domain, {1} read device list...]", devicesFile, m_domain.Name);
                    lock (this)
                    {
                        IFormatter formatter = new BinaryFormatter();
                        Devices = (CDeviceList)formatter.Deserialize(devicesStream);
                        devicesStream.Close();


                    }

                    ClTrace.WriteLine("CMonitor.RestoreMonitoredDevice({0} for domain, {1} finish reading device list...]", devicesFile, m_domain.Name);
                    ClTrace.WriteLine("CMonitor.RestoreMonitoredDevice({0} for domain, {1}]", devicesFile, m_domain.Name);
                    // The walk goes from the highest index down, so removing the current entry
                    // does not shift entries still to be visited.
                    for (int i = Devices.Count - 1; i >= 0; i--)
                    {
                        Device dev = (Device)Devices.GetByIndex(i);
                        try
                        {
                            dev.m_genericApplication = new CGenericApplication(this, m_genericEventProvider);
                            dev.getMyProperties();
                        }
                        catch (Exception e)
                        {
                            Devices.Remove(dev.m_Device);
                            ExceptionDisplay(e, @"RestoreMonitoredDevice");
                        }

                        if (dev.m_domainGuid != m_domain.Guid || dev.m_UserEnabled == false)
                        {
                            Devices.Remove(dev.m_Device);
                            continue;
                        }
                        if (dev.m_ProtocolType != EProtocol.PROTOCOL_CTI && dev.m_ProtocolType != EProtocol.PROTOCOL_SIP)
                        {
                            Devices.Remove(dev.m_Device);
                            continue;
                        }
                    } // end for


                    ClTrace.WriteLine("CMonitor.RestoreMonitoredDevice({0} for domain, {1} end read device]", devicesFile, m_domain.Name);
                    ClTrace.WriteLine("CMonitor.RestoreMonitoredDevice({0} for domain, {1} reset all PDU and monitor]", devicesFile, m_domain.Name);

                    lock (Devices.SyncRoot)
                    {
                        foreach (DictionaryEntry de in Devices)
                        {
                            Device dev = (Device)de.Value;
                            dev.m_Delivered = new ArrayList();
                            dev.m_Held = new ArrayList();
                            dev.m_Intercoms = new Hashtable();
                            dev.m_voiceOrders = new VoiceOrdersArgument();
                            dev.m_pdu = new ROS();
                            // Every restored device starts from empty delivered, held and intercom
                            // collections and a new PDU object, since the saved call state no
                            // longer applies.
                            dev.m_LastError = EServerError.ERROR_START_MONITOR;
                        }
                    }
                    ClTrace.WriteLine("CMonitor.RestoreMonitoredDevice({0} for domain, {1}]", devicesFile, m_domain.Name);
                }
                catch (Exception e)
                {
                    CLogger.Error(e, true);
                    ClTrace.WriteLine("CMonitor.RestoreMonitoredDevice( fails: {0} , new list create...", e.Message);
                }
                finally
                {
                    devicesStream.Close();
                }
            }

            // restorestream virtual sip device
            if (File.Exists(sipDevicesFile))
            {
                Stream sipDevicesStream = new FileStream(sipDevicesFile, FileMode.Open, FileAccess.Read);
                try
                {
                    ClTrace.WriteLine("CMonitor.RestoreMonitoredDevice({0} for domain, {1} read virtual sip device list...]", sipDevicesFile, m_domain.Name);
                    lock (this)
                    {
                        IFormatter formatter = new BinaryFormatter();
                        virtualSipDevice = (List<string>)formatter.Deserialize(sipDevicesStream);
                        sipDevicesStream.Close();
                    }

                }
                catch (Exception e)
                {
                    CLogger.Error(e, true);
                    ClTrace.WriteLine("CMonitor.RestoreMonitoredDevice( fails: {0} , new virtual sip device list create...", e.Message);
                }
                finally
                {
                    sipDevicesStream.Close();
                }
            }


            // Starting monitors restored
            int nbMonitors = 0;
            try
            {
                ClTrace.WriteLine("CMonitor.RestoreMonitoredDevice( Starting monitors restored {0} for domain, {1})", devicesFile, m_domain.Name);
                lock (Devices.SyncRoot)
                {
                    foreach (DictionaryEntry de in Devices)
                    {
                        Device dev = (Device)de.Value;
                        if (m_Status == EServerStatus.STATUS_STOPPING)
                        {
                            return;

                        }
                        if (dev.m_DeviceType == EServiceDeviceType.TYPE_SIP_PLUGIN)
                        {

                            if (base.StartAdminMonitor(dev, "") == EError.NO_ERROR) 
                                nbMonitors += 1;
                        }
                        else
                        {
                            EError ret = base.StartAdminMonitor(dev, "");                               

                            // A non-plugin device named in the restored virtual SIP list is also
                            // prepared as a virtual SIP device, whatever its monitor start
                            // returned.
                            if (virtualSipDevice != null && virtualSipDevice.Contains(((IGenericDevice)dev).m_Device))
                            {
                                dev.PrepareVirtualSipDevice(dev);
                            }
                            if (ret == EError.NO_ERROR)
                                nbMonitors += 1;
                        }

                        // nbMonitors only moves between 0 and 1, so each successful start waits up
                        // to 2 s for m_evtServiceCx. Example: 20 successful starts can take 40 s
                        // while the device-list lock is held.
                        if (nbMonitors >= 1)
                        {
                            m_evtServiceCx.WaitOne(2000, false); // wait he device was  monitored
                            nbMonitors--;
                        }
                    }
                }
                ClTrace.WriteLine("CMonitor.RestoreMonitoredDevice( Monitors started {0} for domain, {1})", devicesFile, m_domain.Name);
            }
            catch (Exception e)
            {
                CLogger.Error(e, true);
                ClTrace.WriteLine("CMonitor.RestoreMonitoredDevice( fails: {0})", e.Message);
            }

        }

        /// <summary>
        /// True when the user is authorized for at least one application in m_applicationsList
        /// whose short name is one of the three listed. The outer loop stops at the first match.
        /// </summary>
        public bool shouldStartThisUser(String userGuid)
        {
            bool shouldStart=false;;
            // false if this user is not authorized to use protocol SIP or protocol CTI

            string[] authorized = CContext.Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(userGuid, EGuidType.APPLICATION);

            foreach( DorsaLix.CApplication app in m_applicationsList)
            {
                foreach (string guid in authorized)
                {
                    if ( app.Guid == guid)
                    {
                        if (app.ShortName == "com.zenlero.twsd.cticlient")
                        {
                            shouldStart = true;
                            break;
                        }
                        if (app.ShortName == "com.zenlero.twsd.superviseurclient" || app.ShortName == "com.zenlero.twsd.cticlientqueue")
                        {
                            shouldStart = true;
                            break;
                        }
                    }
                }
                if (shouldStart)
                    break;
            }

            return shouldStart;
        }

        /// <summary>
        /// Database restore: for each enabled contact of the domain with devices and a default
        /// device, it starts CTI monitors on the contact's CTI or SIP devices, skipping
        /// unsupervised softphones. A contact qualifies only with a CTIUSER presence, or when its
        /// default device number is the device of a domain phone queue. Example: a supervisor with
        /// no presences and no queue is not started.
        /// </summary>
        public void RestoreMonitoredDevice()
        {
            try
            {
                ClTrace.WriteLine("CMonitor::RestoreMonitoredDevice( from database for domain: [{0}] ...", m_domain.Name);

                CContact[] contacts = CContext.Controllers.Contacts.GetByDomain(m_domain.Guid);
                EPbxType m_pbxType = EPbxType.PBX_SPCOMMUNICATION;                
                foreach ( string provider in genericProvider.Keys)
                {
                    // Takes the PBX type of the first provider met in the table; it is used only
                    // in the debug trace.
                    m_pbxType = ((CGenericProvider)genericProvider[provider]).m_pbxType;
                    break;
                }
                CLogger.Debug("RestoreMonitoredDevice for pbx {0}",
                                m_pbxType.ToString()
                                );

                if (contacts != null && contacts.Length > 0)
                {
                    int nbMonitors = 0;

                    foreach(CContact contact in contacts)
                    {
                        if (m_Status == EServerStatus.STATUS_STOPPING)
                        {                            
                            break;
                        }
                        if (contact.UserInfos.Enabled && contact.Devices != null && contact.DefaultDevice != null)
                        {
                            bool startPhone=false;

                            // The domain's phone queues are fetched again for every contact that
                            // passes the first checks.
                            if (CContext.Controllers.Admin.GetPhoneQueuesByDomain(m_domain.Guid).Where(q => (q.DomainGuid == m_domain.Guid)  &&
                                                                                    q.Device != null &&
                                                                                    q.Device.Number == contact.DefaultDevice.Number ).FirstOrDefault()!=null)
                            {
                                startPhone = true;
                            }

                             
                            bool supervisor = shouldStartThisUser(contact.Guid);
                            if (contact.Presences != null || supervisor)
                            {
                                // find type ctiuser
                                CPresenceInfo connected=null;
                                if( contact.Presences != null)
                                    connected = contact.Presences.Where(p => p.Type == EPresenceType.CTIUSER).FirstOrDefault();
                                
                                if (connected !=null || startPhone)
                                {

                                    if (contact.Devices?.Count > 0)
                                    {
                                        foreach (CDevice dev in contact.Devices)
                                        {
                                            if (dev.Protocole == EProtocol.PROTOCOL_CTI || dev.Protocole == EProtocol.PROTOCOL_SIP)
                                            {
                                                if (dev.IsSoftphoneNotSupervised == false)
                                                {
                                                    EError ret = base.WebStartCTIMonitorUserOneDevice(contact, dev);

                                                    CLogger.Debug("RestoreMonitoredDevice for {0} number {1} start result ={2}",
                                                        (contact.UserInfos == null ? "" : contact.UserInfos.Username),
                                                        dev.Number,
                                                        ret.ToString());                                


                                                    if (ret == EError.NO_ERROR)
                                                        nbMonitors += 1;

                                                    // Same pacing as the file restore: each successful
                                                    // start waits up to 2 s on m_evtServiceCx before the
                                                    // next device.
                                                    if (nbMonitors >= 1)
                                                    {
                                                        m_evtServiceCx.WaitOne(2000, false); // wait he device was  monitored
                                                        nbMonitors--;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }                                
                            }
                        }
                    }
                }

                ClTrace.WriteLine("CMonitor::RestoreMonitoredDevice( Monitors started for domain, {0})", m_domain.Name);
            }

            catch (Exception e)
            {
                CLogger.Error(e, true);
                ClTrace.WriteLine(@"CMonitor::RestoreMonitoredDevice(" + " fails: " + e.Message +",");
            }

        }
       

        /// <summary>
        /// Serializes the device list and the virtual SIP list under lock(this), each to its own
        /// file. FileMode.Create truncates an existing file. The two writes have separate try
        /// blocks, so the SIP list is still written when the device list fails.
        /// </summary>
        public void SaveMonitoredDevice()
        {
            string devicesFile = m_SerFileName;
            string sipDevicesFile = m_SerSIPFileName;
            ClTrace.WriteLine(@"VTI CMonitor::SaveMonitoredDevice({0})", devicesFile);
            ClTrace.WriteLine(@"VTI CMonitor::SaveMonitoredDevice({0})", sipDevicesFile);
            lock (this)
            {
                try
                {
                    using (Stream stream = new FileStream(devicesFile, FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                        IFormatter formatter = new BinaryFormatter();
                        formatter.Serialize(stream, Devices);
                    }
                }
                catch (Exception e)
                {
                    CLogger.Error(e, true);
                    ClTrace.WriteLine(@"VTI CMonitor::SaveMonitoredDevice() fails, no device monitored has been saved");
                }

                try
                {
                    using (Stream stream = new FileStream(sipDevicesFile, FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                        IFormatter formatter = new BinaryFormatter();
                        formatter.Serialize(stream, virtualSipDevice);
                    }
                }
                catch (Exception e)
                {
                    CLogger.Error(e, true);
                    ClTrace.WriteLine(@"CMonitor::SaveMonitoredDevice() fails, no device monitored has been saved");
                }
            }
        }

        /// <summary>
        /// Skipped for MONITOR_IP monitors. For each domain user with devices, only the first
        /// device is considered, and only when its protocol is CTI. Missing devices are created as
        /// TYPE_PBX when the media protocol is MEDIA_NO and as SIP plugins otherwise. Each is then
        /// admin-monitored on pbxLinkGuid with the same 2 s pacing.
        /// </summary>
        public void AutoStartAllDevices(string pbxLinkGuid="")
        {
            if(EMonitorType.MONITOR_IP == m_monitorType)
                return;

            var genericDevice = default(IGenericDevice);

            int nbMonitors = 0;

            var contacts = CContext.Database.Queryable<CContact>().Where(c => c.IsUser &&
                                                            c.DomainGuid == m_domain.Guid &&
                                                            c.Devices != null &&
                                                            c.Devices.Count > 0);
            foreach(CContact contact in contacts.ToArray())
            {
                var cDevice = contact.Devices[0];
                if(cDevice != null &&  cDevice.Protocole == EProtocol.PROTOCOL_CTI)
                {                
                    genericDevice = (IGenericDevice)Devices[cDevice.Number];
                    if (genericDevice == null)
                    {
                    CGenericApplication myGenericApp = new CGenericApplication(this, m_genericEventProvider);
                        if (cDevice.MediaProtocole == EMediaProtocol.MEDIA_NO)
                            genericDevice = Devices.createDevice(cDevice.Number, m_domain, EServiceDeviceType.TYPE_PBX, ref myGenericApp);
                        else
                            genericDevice = Devices.createDevice(cDevice.Number, m_domain, EServiceDeviceType.TYPE_SIP_PLUGIN, ref myGenericApp);
                    }
                    else
                    {
                        genericDevice.getMyProperties();
                    }

                    if (base.StartAdminMonitor(genericDevice, pbxLinkGuid) == EError.NO_ERROR)
                        nbMonitors += 1;

                    if (nbMonitors >= 1)
                    {
                        m_evtServiceCx.WaitOne(2000, false); // wait he device was  monitored
                        nbMonitors--;
                    }
                }
            }

        }

        /// <summary>
        /// Override that only writes a trace, so Start's per-application auto-start starts nothing
        /// here.
        /// </summary>
        public override void AutoStartDevicesForOneApplication( string appGuid)
        {
            ClTrace.WriteLine("CMonitor::AutoStartDevicesForOneApplication(Not supported for this pbx)");
        }

        #endregion Restore devices
        /// <summary>
        /// Enables PDU tracing for every device by clearing the device filter.
        /// </summary>
        public void TWS_StartPduTrace()
        {
            bPduTrace = true;
            m_pduDeviceToTrace = null;
        }

        /// <summary>
        /// Enables PDU tracing with device as the filter. PrintPdu treats null and empty filters
        /// alike as trace-all, and a semicolon-separated value limits tracing to those numbers.
        /// </summary>
        public void TWS_StartPduTrace(string device)
        {
            bPduTrace = true;
            if (device != null && device == string.Empty)
            {
                m_pduDeviceToTrace = null;
            }
            m_pduDeviceToTrace = device;
        }
        /// <summary>
        /// Stops PrintPdu output; the device filter is kept for the next start.
        /// </summary>
        public void TWS_StopPduTrace()
        {
            bPduTrace = false;
        }
        /// <summary>
        /// Makes decode failures also dump their raw bytes through WriteToFile.
        /// </summary>
        public void TWS_StartRawPduTrace()
        {
            bRawPduTrace = true;
        }
        public void TWS_StopRawPduTrace()
        {
            bRawPduTrace = false;
        }

        /// <summary>
        /// Starts syslog output to the given host under the application name VTIserver.
        /// </summary>
        public void StartSysLog(string Ip)
        {
            ClTrace.StartSysLog(Ip, "VTIserver"); // app name = VTIServer
        }

        public void StopSysLog()
        {
            ClTrace.StopSysLog();
        }

        /// <summary>
        /// Indexer lookup cast to Device; used by GetActiveCCo and GetActiveConnection, which check
        /// for null.
        /// </summary>
        public Device GetDevice(string szDevice)
        {
            return (Device)Devices[szDevice];
        }
    }
}
