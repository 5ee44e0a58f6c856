/*
 * Acts as the base monitor of a telephony server. It holds the domain's providers in
 * genericProvider and the monitored devices in Devices, starts and stops the providers, and routes
 * each device command by number to the matching IGenericDevice, returning ECTINoSuchDevice when no
 * device matches. Web and admin entry points create devices on demand through
 * Devices.createDevice, start them through StartMonitor or StartMonitorOnly, and push their state
 * back to web clients. Background threads drain three synchronized queues (call log, speaker
 * update and queue speaker update), each woken by its own AutoResetEvent, while ReconnectThread
 * and RestartMonitoredDevice restart devices one at a time, paced by m_evtServiceCx. m_Status
 * gates the string-based stop and reset calls and ends the watchdog and reconnect loops. The
 * constructor must run first to create the queues, events and parameters, and Init supplies the
 * event provider that device creation needs.
 */
using System;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using System.Data;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.ServiceModel;
using System.Linq.Expressions;
using System.Linq;
using TWS_Sockets;
using Telvirex.TWS.Server;
using RaldaNo;

namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// CGenericMonitor est la classe mère des serveurs TWS
    /// </summary>
    /// 
    [ServiceContract]
    public class CGenericMonitor : MarshalByRefObject
    {
        #region Variables Declarations
        /// <summary>
        /// Hashtable des fournisseur génériques de TWS (Tiger Optima, Innovation, BrighTell)
        /// </summary>
        protected Hashtable genericProvider;
        protected int m_ProviderLength = 0;

        /// <summary>
        /// A fixed 2048-byte input buffer created in the constructor. msIn wraps this same array
        /// and bwIn writes into it, so msIn cannot grow past 2048 bytes and a write beyond that end
        /// throws from MemoryStream.
        /// </summary>
        protected byte[] PduIn;
        protected MemoryStream msIn;
        protected BinaryWriter bwIn;

        /// <summary>
        /// The domain of this monitor. The constructor and the one-argument Init create an empty
        /// CDomain, and the two-argument Init replaces it with the caller's domain. Its Name and
        /// Guid appear in traces, parameter lookups and database queries.
        /// </summary>
        public DorsaLix.CDomain m_domain;
        /// <summary>
        /// True si Init a déjà été appelé.
        /// </summary>
        protected bool m_Init;

        /// <summary>
        /// m_bLogIncomingCall gates addConversationInCallLogQueue. startCallLogThread starts the
        /// consumer thread when either this flag or m_bLogToExternalDB is set, and both are read
        /// from parameters in the constructor.
        /// </summary>
        public bool m_bLogIncomingCall; // Enregistrement des appels
        public bool m_bLogHistory; // Mode historique (TWS_History)
        public bool m_bLogLocalInfo; // Horodatage local
        public bool m_bLogToExternalDB; // Fonction historique additionnelle pour base de données externe

        protected int m_Trace;
        protected bool bPduTrace;
        protected bool bRawPduTrace;


        /// <summary>
        /// Lifecycle state. The constructor and Start set EConnecting, RestartMonitoredDevice sets
        /// EConnecting for each device and EConnected at the end, and Shutdown sets EDisconnected.
        /// StopMonitor(string), ResetMonitor(string) and WebResetDeviceMonitor return EInvalidState
        /// unless the state is EConnected, and the watchdog loops stop on EDisconnected.
        /// </summary>
        protected EServerStatus m_Status;

        protected bool m_AutoStart;

        protected string m_SerFileName;
        protected string m_SerSIPFileName;

        protected Encoding m_alerteEnc;

        protected bool m_doReverveOnSupervisor;

        protected bool m_bDelayedInfo;
        protected bool m_bDelayedAlertSupervisor;

        protected bool m_bCallGuidGenerator;
        protected bool m_bRedListEnabled;

        /// <summary>
        /// Copied into each provider's m_tosValue just before that provider's Start thread runs, by
        /// both Start and StartOneProvider.
        /// </summary>
        protected int m_tosValue;

        protected bool m_restoreMonitoredDevice;
        protected bool bInit;

        public bool bEnabledSupervisor;

        protected int iRawPduCounter;

        /// <summary>
        /// Delegué pour "RestartEvent" évènement notifiant le redémarrage des monitors.
        /// </summary>
        public RestartEvent m_RestartEvent;

        /// <summary>
        /// Delegué pour "DisconnectedEvent" évènement notifiant la déconnexion des monitors.
        /// </summary>
        /// <param name="deviceNum">Numéro du device</param>
        /// <param name="cpNum">Nom de fournisseur</param>
        public DisconnectedEvent m_DisconnectedEvent;

        /// <summary>
        /// Thread du log des appels.
        /// </summary>
        protected Thread m_thLogIncomingCall;

        /// <summary>
        /// Thread pour mise à jour des speaker.
        /// </summary>
        protected Thread m_thSpeakerUpdate;

        /// <summary>
        /// Thread pour mise à jour des speaker de la Queue.
        /// </summary>
        protected Thread m_thQueueSpeakerUpdate;

        /// <summary>
        /// Thread pour re-conexion des devices en Timeout.
        /// </summary>
        protected Thread m_thReconnect;

        /// <summary>
        /// Indicateur: relancement des devices surveillés automatiquement au start TWS
        /// </summary>
        protected bool m_RestoreMonitor;

        /// <summary>
        /// Device à tracer
        /// </summary>
        protected string m_pduDeviceToTrace;

        protected UdpClient WebClientUDPSender;

        protected Queue m_nextDeviceToReconnect;
        /// <summary>
        /// Three work queues, each wrapped by Queue.Synchronized in the constructor, so producer
        /// threads can Enqueue while one consumer thread per queue calls Dequeue. Each queue is
        /// paired with its own AutoResetEvent, which the producer sets after enqueuing.
        /// </summary>
        private Queue m_callLogQueue;
        private Queue m_speakerUpdateQueue;
        private Queue m_queueSpeakerUpdateQueue;

        protected AutoResetEvent m_evtMonitorStarted;

        protected AutoResetEvent m_evtCallLogQueue;
        protected AutoResetEvent m_evtSpeakerUpdateQueue;
        protected AutoResetEvent m_evtSpeakerQueueUpdateQueue;
        /// <summary>
        /// Start and StartOneProvider wait on this event for up to 10 seconds, but only for one pbx
        /// type. Because the event is auto-reset, one Set releases exactly one such wait.
        /// </summary>
        protected AutoResetEvent m_evtProviderStarted;

        protected AutoResetEvent m_evtSendAlert;
        /// <summary>
        /// An auto-reset event that ReconnectThread and RestartMonitoredDevice wait on for up to 2
        /// seconds after each device start. A signal ends the wait early, and a missing signal
        /// costs the full 2 seconds per device.
        /// </summary>
        protected AutoResetEvent m_evtServiceCx;

        /// <summary>
        /// Thread pour le contrôle régulier de l'état de TWSLite
        /// </summary>
        protected Thread m_thAudit;

        /// <summary>
        /// AuditTimer 
        /// </summary>
        protected int m_AuditTimer = 5000;

        protected int auditLost = 0;

        protected CWebSupervisorClientList m_WebSupervisorClients = new CWebSupervisorClientList();

        /// <summary>
        /// Liste des devices surveilles.
        /// </summary>
		protected IGenericDeviceList Devices;
        /// <summary>
        /// The event provider given to Init. It is passed to every CGenericApplication built when a
        /// device is created and is used by SendMessageEvent, so Init must run before any of those
        /// paths.
        /// </summary>
        protected CGenericEventProvider m_genericEventProvider;

        /// <summary>
        /// Type de TWS (CTI/ TOIP/ SVI)
        /// </summary>
        protected EMonitorType m_monitorType;

        /// <summary>
        /// When true, the web and user start paths call ResetConnections on the device before
        /// deciding whether to start it. The constructor does not set this field.
        /// </summary>
        protected bool m_autoResetConnection;

        /// <summary>
        /// Read from parameters. It forces StartMonitor on devices that are already known in the
        /// web start paths, and StartMonitor(IGenericDevice) passes it to the device's own
        /// StartMonitor.
        /// </summary>
        protected bool m_bAutoResetMonitor;
        /// <summary>
        /// These two flags are copied onto each device's m_autoAnswserPickupCall and
        /// m_autoClearedOnDisconnect by the web start paths, after the start decision is made.
        /// </summary>
        protected bool m_bAutoAnswserPickupCall;
        protected bool m_bAutoClearedOnDisconnect;

        /// <summary>
        /// Filled once in the constructor with every application returned by the admin controller.
        /// </summary>
        public DorsaLix.CApplication[] m_applicationsList;
        /// <summary>
        /// The number of the last device that a web start path handed to StartMonitor. It is
        /// written before the call and is not cleared in this class.
        /// </summary>
        public string currentStartMonitor;

        /// <summary>
        /// Numbers of devices that are waiting for virtual SIP registration.
        /// StartVirtualSipRegisterThread creates the list, WebStartCTIMonitorUserOneDevice removes
        /// a number when a user starts that device, and VirtualSipRegisterThread reads the list
        /// after its delay.
        /// </summary>
        protected List<string> virtualSipDevice;
        protected Thread m_thVirtualSipDeviceRegister;
        #endregion

        /// <summary>
        /// Starts the call-log consumer at most once. A non-null m_thLogIncomingCall ends the call
        /// here, even if that thread was aborted by Shutdown. Making it a background thread keeps
        /// it from holding the process open.
        /// </summary>
        public void startCallLogThread()
        {
            if (m_thLogIncomingCall != null)
                return;

            if (m_bLogIncomingCall || m_bLogToExternalDB)
            {
                m_thLogIncomingCall = new Thread(callLogThread);
                m_thLogIncomingCall.IsBackground = true;
                m_thLogIncomingCall.Start();
            }
        }

        public void callLogThread()
        {
            // The consumer loop for m_callLogQueue. It blocks on m_evtCallLogQueue and then drains
            // every queued item before waiting again, so one Set covers several Enqueue calls made
            // while it was busy. It reads its own state through m_thLogIncomingCall, so it must be
            // started by startCallLogThread, which assigns that field before calling Start.
            TWS_Logger.CLogger.Info("callLogThread start - {0}", m_thLogIncomingCall.ThreadState.ToString());

            // A running background thread reports exactly ThreadState.Background, so this test
            // stays true until the state gains another flag such as AbortRequested.
            while (m_thLogIncomingCall.ThreadState == ThreadState.Running || m_thLogIncomingCall.ThreadState == ThreadState.Background)
            {
                TWS_Logger.CLogger.Debug("Wait conversation queue - {0}", m_callLogQueue.Count);

                //attente de signal evenementiel
                m_evtCallLogQueue.WaitOne();

                // Count and Dequeue are separate synchronized calls. The queue is private and is
                // dequeued only here, so an item counted here is still present when Dequeue runs.
                while (m_callLogQueue.Count > 0)
                {
                    TWS_Logger.CLogger.Debug("Traitement call log queue - {0}", m_callLogQueue.Count);

                    try
                    {
                        //recupere le premier element
                        Object o = m_callLogQueue.Dequeue();
                        // Items that are not a CGenericConnection are dropped silently, and a null
                        // entry also fails this type test.
                        if (o is CGenericConnection)
                        {
                            CGenericConnection conn = o as CGenericConnection;

                            TWS_Logger.CLogger.Debug("Le device: {0},  connectionID: {1}, state: {2}, sauvegarde: {3},  queue: {4}", 
                                conn?.m_deviceNumber ?? "", conn?.m_connectionId ?? "", conn?.m_currentState.ToString() ?? ""
                                ,conn?.m_IsSaved ?? false, m_callLogQueue.Count);

                            // The save runs synchronously on this thread. A slow save delays every
                            // later entry in the queue, but never the producer, which only
                            // enqueued.
                            CGenericConnection.save(conn, true, EApplication.Monitor, null);

                            TWS_Logger.CLogger.Info("Le device: {0}, fin traitement call log queue - {1}", conn?.m_deviceNumber ?? "", m_callLogQueue.Count);
                        }
                    }
                    catch (ThreadAbortException)
                    {
                        // An abort raised by Shutdown lands here. The break leaves the drain loop,
                        // and the runtime raises the abort again at the end of the catch, so the
                        // outer loop does not resume.
                        TWS_Logger.ClTrace.WriteLine("callLogThread ThreadAbortException: stop thread");
                        break;
                    }
                    catch (Exception ex)
                    {
                        // Any other failure is logged and the drain continues with the next item,
                        // so one bad conversation does not stop the logging.
                        TWS_Logger.CLogger.Error(ex, true);
                    }
                }
            }

            TWS_Logger.CLogger.Info("callLogThread stop - {0}", m_thLogIncomingCall.ThreadState.ToString());
        }

        /// <summary>
        /// Ajout d'une conversation à la queue de log.
        /// </summary>
        /// <param name="genericConnection"></param>
        public void addConversationInCallLogQueue(CGenericConnection genericConnection)
        {
            // The producer side of the call log. The trace runs before the flag test, so calls are
            // traced even when logging is off. The null-conditional operators keep the trace from
            // throwing on a null connection; a null connection is still enqueued and is later
            // dropped by the consumer's type test.
            TWS_Logger.CLogger.Debug("Le device: {0}, connectionID: {1}, state: {2}, m_bLogIncomingCall {3}",
                genericConnection?.m_deviceNumber ?? "", genericConnection?.m_connectionId ?? "", genericConnection?.m_currentState.ToString() ?? "", m_bLogIncomingCall);

            // When m_bLogIncomingCall is false nothing is queued, even if m_bLogToExternalDB alone
            // started the consumer thread.
            if (m_bLogIncomingCall == false)
                return;

                m_callLogQueue.Enqueue(genericConnection);

            TWS_Logger.CLogger.Debug("Le device: {0}, connectionID: {1}, state: {2}, taille queue: {3}",
                genericConnection?.m_deviceNumber ?? "", genericConnection?.m_connectionId ?? "", genericConnection?.m_currentState.ToString() ?? "", m_callLogQueue.Count);

            // Wakes callLogThread. The event is auto-reset and the consumer drains the whole
            // queue, so several Sets made during one drain merge into one wake-up without losing
            // any item.
            m_evtCallLogQueue.Set();
        }

        /// <summary>
        /// Démarrage du thread de mise à jour des speaker.
        /// </summary>
        public void startSpeakerUpdateThread()
        {
            // Starts the two speaker consumers independently. Each starts at most once, as a
            // background thread.
            if (m_thSpeakerUpdate == null)
            {
                m_thSpeakerUpdate = new Thread(speakerUpdateThread);
                m_thSpeakerUpdate.IsBackground = true;
                m_thSpeakerUpdate.Start();
            }

            if (m_thQueueSpeakerUpdate == null)
            {
                m_thQueueSpeakerUpdate = new Thread(speakerQueueUpdateThread);
                m_thQueueSpeakerUpdate.IsBackground = true;
                m_thQueueSpeakerUpdate.Start();
            }
        }

        /// <summary>
        /// Thread du speaker update passif
        /// </summary>
        public void speakerUpdateThread()
        {
            // The consumer for m_speakerUpdateQueue, built like callLogThread: it waits on
            // m_evtSpeakerUpdateQueue and then drains the queue. Each item is a device and
            // connection pair, and the work runs under a lock on the device, so it does not
            // interleave with other code that locks the same device.
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::speakerUpdateThread start");

            while (m_thSpeakerUpdate.ThreadState == ThreadState.Running || m_thSpeakerUpdate.ThreadState == ThreadState.Background)
            {
                //attente de signal evenementiel
                m_evtSpeakerUpdateQueue.WaitOne();

                while (m_speakerUpdateQueue.Count > 0)
                {
                    try
                    {
                        //recupere le premier element
                        Object o = m_speakerUpdateQueue.Dequeue();
                        // Only CGenerericDeviceConversationContext entries are processed; anything
                        // else is discarded.
                        if (o is CGenerericDeviceConversationContext)
                        {
                            CGenerericDeviceConversationContext o1 = o as CGenerericDeviceConversationContext;
                            CGenericConnection genericConnection = o1.m_genericConnexion;

                            // This path locks the device, while speakerUpdateWorkerThread locks
                            // the connection, so the two paths do not exclude each other.
                            lock (o1.m_genericDevice)
                            {
                                // A connection with no first speaker is skipped.
                                // addConversationInSpeakerUpdateQueue already filtered on this
                                // when enqueuing, but the speaker is tested again here at
                                // processing time.
                                if (genericConnection.getGenericSpeaker(0) != null)
                                {
                                    TWS_Logger.ClTrace.WriteLine("CGenericMonitor::speakerUpdateThread {0} : {1} : {2}",
                                        o1.m_genericDevice.m_Device,
                                        genericConnection.getGenericSpeaker(0).m_needUpdate,
                                        genericConnection.getGenericSpeaker(0).m_rawUserNumber);

                                    // Refreshes the speaker data, then marks the connection with
                                    // EEventReason.WebGeneric only while sendGenericEvent runs and
                                    // sets it back to Default afterwards. If the send throws, the
                                    // catch below leaves the reason at WebGeneric.
                                    CGenericConnection.updateSpeakerInfo(genericConnection);
                                    genericConnection.m_eventReason = EEventReason.WebGeneric;

                                    //Recherche de l'info de la queue
                                    CGenericCCo[] genericCCos = o1.m_genericDevice.genericCCos;

                                    // An empty genericCCos array sends nothing.
                                    if (genericCCos.Length > 0)
                                        o1.m_genericDevice.sendGenericEvent(genericCCos);

                                    genericConnection.m_eventReason = EEventReason.Default;

                                    TWS_Logger.ClTrace.WriteLine("CGenericMonitor::speakerUpdateThread {0} end", o1.m_genericDevice.m_Device);
                                }
                            }
                        }
                    }
                    catch (ThreadAbortException)
                    {
                        TWS_Logger.ClTrace.WriteLine("speakerUpdateThread ThreadAbortException: stop thread");
                        break;
                    }
                    catch (Exception ex)
                    {
                        TWS_Logger.CLogger.Error(ex, true);
                    }
                }
            }

            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::speakerUpdateThread stop");
        }

        /// <summary>
        /// Traitement du speaker update asynchrone
        /// </summary>
        /// <param name="o"></param>
        public void speakerUpdateWorkerThread(object o)
        {
            // The same speaker refresh as speakerUpdateThread, but for a single context passed as
            // object, in the shape a ParameterizedThreadStart or thread-pool callback expects. An
            // argument of another type makes o1 null, so the first access inside the try throws
            // into the catch, which logs it.
            CGenerericDeviceConversationContext o1 = o as CGenerericDeviceConversationContext;
            CGenericConnection genericConnection = null;

            try
            {
                genericConnection = o1.m_genericConnexion;

                lock (genericConnection)
                {
                    if (genericConnection.getGenericSpeaker(0) != null)
                    {
                        TWS_Logger.ClTrace.WriteLine("CGenericMonitor::speakerUpdateThread {0} : {1} : {2}",
                            o1.m_genericDevice.m_Device,
                            genericConnection.getGenericSpeaker(0).m_needUpdate,
                            genericConnection.getGenericSpeaker(0).m_rawUserNumber);

                        CGenericConnection.updateSpeakerInfo(genericConnection);
                        genericConnection.m_eventReason = EEventReason.WebGeneric;

                        //Recherche de l'info de la queue
                        CGenericCCo[] genericCCos = o1.m_genericDevice.genericCCos;

                        if (genericCCos.Length > 0)
                            o1.m_genericDevice.sendGenericEvent(genericCCos);

                        genericConnection.m_eventReason = EEventReason.Default;

                        TWS_Logger.ClTrace.WriteLine("CGenericMonitor::speakerUpdateThread {0} end", o1.m_genericDevice.m_Device);
                    }
                }
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex, true);
            }
        }

		/// <summary>
        /// Ajout d'une conversation à la queue de mise à jour des speaker.
        /// </summary>
        /// <param name="genericConnexion"></param>
        /// <param name="genericDevice"></param>
        public void addConversationInSpeakerUpdateQueue(ref CGenericDevice genericDevice, ref CGenericConnection genericConnexion)
        {
            // The producer for speakerUpdateThread. It wraps the device and the connection into
            // one context so the consumer can lock the device and read the connection together.
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::addConversationInSpeakerUpdateQueue");

			CGenerericDeviceConversationContext conversationContext = new CGenerericDeviceConversationContext(ref genericDevice, ref genericConnexion);

            // Only connections that have a first speaker are queued and signalled; otherwise the
            // context is built and discarded. There is no try here, so a null genericConnexion
            // throws to the caller.
            if (genericConnexion.getGenericSpeaker(0) != null)
            {
                m_speakerUpdateQueue.Enqueue(conversationContext);
                m_evtSpeakerUpdateQueue.Set();
            }
        }

        /// <summary>
        /// Thread du speaker update de la queue passif
        /// </summary>
        public void speakerQueueUpdateThread()
        {
            // The consumer for queue-level speaker updates. Unlike speakerUpdateThread, it takes
            // no lock and does not test for a speaker. It calls updateQueueSpeakerInfo and then
            // sendGenericQueueEvent, with the connection marked WebGeneric while the send runs.
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::speakerQueueUpdateThread start");

            while (m_thQueueSpeakerUpdate.ThreadState == ThreadState.Running || m_thQueueSpeakerUpdate.ThreadState == ThreadState.Background)
            {
                //attente de signal evenementiel
                m_evtSpeakerQueueUpdateQueue.WaitOne();

                while (m_queueSpeakerUpdateQueue.Count > 0)
                {
                    try
                    {
                        //recupere le premier element
                        Object o = m_queueSpeakerUpdateQueue.Dequeue();
                        if (o is CGenerericDeviceConversationContext)
                        {
                            CGenerericDeviceConversationContext o1 = o as CGenerericDeviceConversationContext;
                            CGenericConnection genericConnection = o1.m_genericConnexion;

                            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::speakerQueueUpdateThread Event queueEvent = new Event");

                            CGenericConnection.updateQueueSpeakerInfo(genericConnection);

                            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::speakerQueueUpdateThread updateQueueSpeakerInfo end");

                            genericConnection.m_eventReason = EEventReason.WebGeneric;
                            o1.m_genericDevice.sendGenericQueueEvent();
                            genericConnection.m_eventReason = EEventReason.Default;
                        }
                    }
                    catch (ThreadAbortException)
                    {
                        TWS_Logger.ClTrace.WriteLine("speakerQueueUpdateThread ThreadAbortException: stop thread");
                        break;
                    }
                    catch (Exception ex)
                    {
                        TWS_Logger.CLogger.Error(ex, true);
                    }
                }
            }

            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::speakerQueueUpdateThread stop");
        }

        /// <summary>
        /// Traitement du speaker update de la queue asynchrone.
        /// </summary>
        /// <param name="o"></param>
        public void speakerQueueUpdateWorkerThread(object o)
        {
            try
            {
                // The single-item variant of speakerQueueUpdateThread, for a context passed as
                // object. Unlike the passive thread it locks the device. An argument of the wrong
                // type makes o1 null, which ends in the catch.
                CGenerericDeviceConversationContext o1 = o as CGenerericDeviceConversationContext;

                lock (o1.m_genericDevice)
                {
                    TWS_Logger.ClTrace.WriteLine("CGenericMonitor::speakerQueueUpdateThread {0}",o1.m_genericDevice.m_Device);

                    CGenericConnection genericConnection = o1.m_genericConnexion;

                    TWS_Logger.ClTrace.WriteLine("CGenericMonitor::speakerQueueUpdateThread Event queueEvent = new Event");

                    CGenericConnection.updateQueueSpeakerInfo(genericConnection);

                    TWS_Logger.ClTrace.WriteLine("CGenericMonitor::speakerQueueUpdateThread updateQueueSpeakerInfo end");
  
                    genericConnection.m_eventReason = EEventReason.WebGeneric;
                    o1.m_genericDevice.sendGenericQueueEvent();
                    genericConnection.m_eventReason = EEventReason.Default;

                    TWS_Logger.ClTrace.WriteLine("CGenericMonitor::speakerQueueUpdateThread {0} end", o1.m_genericDevice.m_Device);
                }
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex, true);
            }
        }

        /// <summary>
        /// Ajout d'une conversation à la queue de mise à jour des speaker de la queue.
        /// </summary>
        /// <param name="genericConnexion"></param>
        /// <param name="genericDevice"></param>
        public void addQueueConversationInSpeakerUpdateQueue(ref CGenericDevice genericDevice, ref CGenericConnection genericConnexion)
        {
            // Queues every context without checking for a speaker and then wakes
            // speakerQueueUpdateThread. startSpeakerUpdateThread must have run for the item to be
            // consumed; otherwise the item stays waiting in the queue.
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::addQueueConversationInSpeakerUpdateQueue");

			CGenerericDeviceConversationContext conversationContext = new CGenerericDeviceConversationContext(ref genericDevice, ref genericConnexion);
			m_queueSpeakerUpdateQueue.Enqueue(conversationContext);

			m_evtSpeakerQueueUpdateQueue.Set();
        }

        /// <summary>
        /// EMonitorType: CTI : T_O / T_I / T_S, TOIP:T_TOIP / T_SVI   
        /// </summary>
		public EMonitorType MonitorType
        {
            // Returns the type passed to the constructor. The same type also prefixes every
            // parameter key that the constructor reads.
            get { return m_monitorType; }
            set { }
        }

        public CGenericMonitor(EMonitorType monitorType)
        {
            // The queues are built before the m_Init test, so they exist even if the parameter
            // reads below throw and are caught.
            m_callLogQueue = Queue.Synchronized(new Queue());
            m_speakerUpdateQueue = Queue.Synchronized(new Queue());
            m_queueSpeakerUpdateQueue = Queue.Synchronized(new Queue());

            // m_Init defaults to false and is not set anywhere in this class, so this block runs
            // on construction.
            if (m_Init == false)
            {
                TWS_Logger.ClTrace.WriteLine("CGenericMonitor::CGenericMonitor++++");

                // Initialize Lifetime Service
               ILease lease = (ILease)base.InitializeLifetimeService();

                // The lease from the MarshalByRefObject lifetime service is only traced, not
                // changed, so the default remoting lifetime applies.
                TWS_Logger.ClTrace.WriteLine("Lease.InitialLeaseTime {0}", (object)lease.InitialLeaseTime);
                TWS_Logger.ClTrace.WriteLine("Lease.RenewOnCallTime  {0}", lease.RenewOnCallTime);
                TWS_Logger.ClTrace.WriteLine("Lease.SponsorshipTimeout {0}", lease.SponsorshipTimeout);

                // In this class the status becomes EConnected only at the end of
                // RestartMonitoredDevice. Until that has run, the string-based stop and reset
                // calls return EInvalidState.
                m_Status = EServerStatus.EConnecting;

                m_monitorType = monitorType;

                try
                {
                    TWS_Logger.ClTrace.WriteLine("Recupere Parametres");

                    // Every key is the monitor type name followed by a suffix. For example, a type
                    // whose name is T reads T.bPduTrace, T.bRawPduTrace, T.m_AutoStart and so on,
                    // and the second argument is the default passed to GetValue.
                    bPduTrace = TWS_Context.CContext.Controllers.Parameters.GetValue<bool>(m_monitorType.ToString() + ".bPduTrace", false);
                    bRawPduTrace = TWS_Context.CContext.Controllers.Parameters.GetValue<bool>(m_monitorType.ToString() + ".bRawPduTrace", false);

                    m_AutoStart = TWS_Context.CContext.Controllers.Parameters.GetValue<bool>(m_monitorType.ToString() + ".m_AutoStart", false);

                    // The file names default to the type name, so type T gives T.ser and
                    // T_SIP.ser.
                    m_SerFileName = TWS_Context.CContext.Controllers.Parameters.GetValue<string>(m_monitorType.ToString() + ".SerFileName", m_monitorType.ToString() + ".ser");
                    m_SerSIPFileName = TWS_Context.CContext.Controllers.Parameters.GetValue<string>(m_monitorType.ToString() + ".SerSIPFileName", m_monitorType.ToString() + "_SIP.ser");

                    // The alert encoding comes from a code page number, 1252 unless configured.
                    // Encoding.GetEncoding throws for an unknown number; the catch below logs it,
                    // which leaves bInit false and leaves every field set further down in this
                    // block unassigned, including the buffer, domain and events.
                    m_alerteEnc = Encoding.GetEncoding(TWS_Context.CContext.Controllers.Parameters.GetValue<int>(m_monitorType.ToString() + ".enc", 1252));

                    m_doReverveOnSupervisor = TWS_Context.CContext.Controllers.Parameters.GetValue<bool>(m_monitorType.ToString() + ".doReserveOnSupervisor", true);
                    m_bDelayedInfo = TWS_Context.CContext.Controllers.Parameters.GetValue<bool>(m_monitorType.ToString() + ".bDelayedInfo", false);
                    m_bDelayedAlertSupervisor = TWS_Context.CContext.Controllers.Parameters.GetValue<bool>(m_monitorType.ToString() + ".bDelayedAlertSupervisor", false);

                    m_bCallGuidGenerator = TWS_Context.CContext.Controllers.Parameters.GetValue<bool>(m_monitorType.ToString() + ".bCallGuidGenerator", false);

                    // Call logging and history default to on, and external database logging
                    // defaults to off.
                    m_bLogIncomingCall = TWS_Context.CContext.Controllers.Parameters.GetValue<bool>(m_monitorType.ToString() + ".m_bLogIncomingCall", true);
                    m_bLogHistory = TWS_Context.CContext.Controllers.Parameters.GetValue<bool>(m_monitorType.ToString() + ".m_bLogHistory", true);
                    m_bLogToExternalDB = TWS_Context.CContext.Controllers.Parameters.GetValue<bool>(m_monitorType.ToString() + ".m_bLogToExternalDB", false);

                    m_bRedListEnabled = TWS_Context.CContext.Controllers.Parameters.GetValue<bool>(m_monitorType.ToString() + ".m_bRedListEnabled", true);

                    m_tosValue = TWS_Context.CContext.Controllers.Parameters.GetValue<int>(m_monitorType.ToString() +".m_tos", 0); // valeur negative ou nulle = pas de tos

                    m_bAutoResetMonitor = TWS_Context.CContext.Controllers.Parameters.GetValue<bool>(m_monitorType.ToString() + ".m_bAutoResetMonitor", false);
                    m_bAutoAnswserPickupCall = TWS_Context.CContext.Controllers.Parameters.GetValue<bool>(m_monitorType.ToString() + ".m_bAutoAnswserPickupCall", false);
                    m_bAutoClearedOnDisconnect = TWS_Context.CContext.Controllers.Parameters.GetValue<bool>(m_monitorType.ToString() + ".m_bAutoClearedOnDisconnect", false);

                    m_applicationsList = TWS_Context.CContext.Controllers.Admin.GetAllApplications();

                    m_domain = new DorsaLix.CDomain();

                    PduIn = new byte[2048];
                    msIn = new MemoryStream(PduIn);
                    bwIn = new BinaryWriter(msIn);

                    //initialisation de la liste des devices pour le start
                    m_nextDeviceToReconnect = new Queue();

                    // Every event starts unsignalled and is auto-reset: each Set releases one
                    // waiter, or the next WaitOne if no one is waiting, and then clears.
                    m_evtMonitorStarted = new AutoResetEvent(false);

                    m_evtCallLogQueue = new AutoResetEvent(false);
                    m_evtSpeakerUpdateQueue = new AutoResetEvent(false);
                    m_evtSpeakerQueueUpdateQueue = new AutoResetEvent(false);
                    m_evtSendAlert = new AutoResetEvent(false);
                    m_evtServiceCx = new AutoResetEvent(false);
                    
                    m_evtProviderStarted = new AutoResetEvent(false);

                    // bInit records that the whole block finished; a caught exception leaves it
                    // false.
                    bInit = true;
                }
                catch (Exception e)
                {
                    TWS_Logger.CLogger.Error(e,true);
                }
            }
        }

        /// <summary>
        /// Ecriture des messages d'exception.
        /// </summary>
        /// <param name="ex">L'exception</param>
        /// <param name="source">la source</param>
        /// <param name="device">le device: extension</param>
        protected void writeException(Exception ex, string source, string device)
        {
            // Writes the same message to the trace and, with the exception source and stack trace
            // added, to the event log as an Error entry. source is concatenated into the format
            // string, so it must contain no braces, or they would be read as placeholders.
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor.Exception single occurrence in " + source + "  Domain:{0} Dev:{1} Mess:{2}", m_domain.Name, device, ex.Message);

            TWS_Logger.ClTraceEvt.WriteEvt("CGenericMonitor.Exception single occurrence in " + source + "  Domain:{0} Dev:{1} Mess:{2} Source:{3} StackTrace:{4}", System.Diagnostics.EventLogEntryType.Error, m_domain.Name, device, ex.Message, ex.Source, ex.StackTrace);
        }

        /// <summary>
        /// Premier initialiseur du monitor.
        /// </summary>
        /// <param name="genericEventProvider">Le fournisseur d'évenement</param>
        public virtual void Init(CGenericEventProvider genericEventProvider)
        {
            // The one-argument initialiser. It replaces m_domain with a new empty CDomain,
            // discarding the one from the constructor, and stores the event provider that device
            // creation and SendMessageEvent use.
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::Init");
            m_domain = new DorsaLix.CDomain();
            m_genericEventProvider = genericEventProvider;
        }

        /// <summary>
        /// 2ème initialiseur du monitor, pour tenir compte du multi domain.
        /// </summary>
        /// <param name="genericEventProvider">Le fournisseur d'évenement</param>
        /// <param name="domain">Le nom du domain.</param>
        public virtual int Init(CGenericEventProvider genericEventProvider, DorsaLix.CDomain domain)
        {
            // Stores the caller's domain and event provider and always returns 0. The domain must
            // be non-null, because the trace below reads its Guid.
            m_domain = domain;

            TWS_Logger.ClTrace.WriteLine("CGenericMonitor.Init pour nouveau domaine : {0} name : {1}", m_domain.Guid, m_domain.Name);
            m_genericEventProvider = genericEventProvider;

            return 0;
        }

        /// <summary>
        /// Démarrage de tous les fournisseurs.
        /// </summary>
		/// <param name="RestoreMonitor">Démarrage du monitor de manière automatique.</param>
		/// <param name="pbxLinkGuid">Le fournisseur</param>
        /// <returns></returns>
        public virtual bool Start(bool RestoreMonitor, string pbxLinkGuid = "")
        {
            // Returns false only when genericProvider was never assigned. Otherwise it returns
            // true, even if a provider start threw, because that exception is only logged.
            // m_RestoreMonitor stores the flag but is not read in this method, and the status is
            // set to EConnecting and not raised here.
            if (genericProvider == null)
            {
                return false;
            }
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::Start(RestoreMonitor={0})", RestoreMonitor);

            m_RestoreMonitor = RestoreMonitor;
            m_Status = EServerStatus.EConnecting;

            try
            {
                // Providers are taken from the hashtable in hash order. An empty pbxLinkGuid
                // starts every provider; otherwise only the provider whose m_Id equals it starts,
                // compared case-sensitively.
                foreach (IGenericProvider provider in genericProvider.Values)
                {
                    if ( string.IsNullOrEmpty(pbxLinkGuid) || provider.m_Id == pbxLinkGuid)
                    {
                        if (provider.m_maxDevices != 0) //0  Device pas surveillé par WatchDog
                        {
                            // Each provider's Start runs on its own background thread, and the
                            // caller waits for it at most 5 seconds; a slower Start keeps running
                            // while the loop moves on. For example, three providers that each hang
                            // give about 15 seconds before Start returns, plus up to 10 seconds
                            // for each provider of the pbx type awaited below.
                            provider.m_tosValue = m_tosValue;
                            Thread thrProvider = new Thread(provider.Start);
                            thrProvider.IsBackground = true;
                            thrProvider.Start();
                            thrProvider.Join(5000); // start du fournisseur en tache de fond: maxi 5 sec
                            // For this one pbx type the thread join is not enough, so the caller
                            // also waits up to 10 seconds for m_evtProviderStarted.
                            if (provider.m_pbxType == EPbxType.MERIDIAN)
                            {
                                TWS_Logger.ClTrace.WriteLine("Provider Meridien: attendre la fin du Start");
                                m_evtProviderStarted.WaitOne(10000);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception leaves the loop, so the providers after the failing one are not
                // started in this call.
                writeException(ex, "CGenericMonitor.Start gf.Start ", "");
            }

            return true;
        }

        /// <summary>
        /// Démarrage d'un fournisseur.
        /// </summary>
		/// <param name="gn">Le fournisseur</param>
        /// <returns></returns>
        public virtual bool StartOneProvider(IGenericProvider gn)
        {
            // The same start sequence as Start, but for a single provider, without the pbxLinkGuid
            // filter and without a try/catch, so exceptions reach the caller. A provider whose
            // m_maxDevices is 0 is reported as started (true) without running.
            if (genericProvider == null)
            {
                return false;
            }
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::StartOneProvider({0})", gn.m_Id);

            if (gn.m_maxDevices == 0) //0  Device pas surveillé par WatchDog
                return true;

            gn.m_tosValue = m_tosValue;
            Thread thrProvider = new Thread(gn.Start);
            thrProvider.IsBackground = true;
            thrProvider.Start();
            thrProvider.Join(5000); // start du fournisseur en tache de fond: maxi 5 sec

            if (gn.m_pbxType == EPbxType.MERIDIAN)
            {
                TWS_Logger.ClTrace.WriteLine("Provider Meridien: attendre la fin du Start");
                m_evtProviderStarted.WaitOne(10000);
            }

            return true;
        }

        /// <summary>
        /// Arrêt de tous les  fournisseurs.
        /// </summary>
        public void Shutdown()
        {
            // The order matters. First, devices are marked EConnectionDown and their web clients
            // are told. Then the audit and reconnect threads are aborted and joined for up to 5
            // seconds each. Last, in the finally block so it also happens after an error, the
            // call-log thread is aborted, the status becomes EDisconnected and each provider is
            // shut down.
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::Shutdown");

            try
            {
                // Devices.SyncRoot is the same lock that ReconnectThread, Disconnected and
                // RestartMonitoredDevice hold while they scan, so this waits for a running scan to
                // finish.
                lock (Devices.SyncRoot)
                {
                    foreach (DictionaryEntry de in Devices)
                    {
                        //Parcourt des devices
                        if (((CGenericDevice)de.Value).m_DeviceType != EServiceDeviceType.NOSERVICE)
                        {
                            // Only healthy devices of one pbx type get an explicit StopMonitor.
                            // Every service device, whatever its pbx type, is marked
                            // EConnectionDown, and NOSERVICE devices are left untouched.
                            if (((CGenericDevice)de.Value).m_LastError == EServerError.ENoError && ((CGenericDevice)de.Value).m_pbxType == EPbxType.Cs_16)
                            {
                                ((CGenericDevice)de.Value).StopMonitor();
                            }
							((CGenericDevice)de.Value).WebClientSendServerErrorEvent(EServerError.EConnectionDown);
                            ((CGenericDevice)de.Value).m_LastError = EServerError.EConnectionDown;
                        }
                    }
                }

                if (m_thAudit != null)
                {
                    // Abort, then a bounded Join: if the thread has not ended within 5 seconds,
                    // the field is cleared anyway.
                    m_thAudit.Abort();
                    m_thAudit.Join(5000);
                    m_thAudit = null;
                }

                if (m_thReconnect != null)
                {
                    // Clearing m_thReconnect lets StartReconnectThread create a new thread later.
                    m_thReconnect.Abort();
                    m_thReconnect.Join(5000);
                    m_thReconnect = null;
                }
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex, true);
            }
            finally
            {
                // m_thLogIncomingCall is aborted but not cleared, so startCallLogThread returns
                // early afterwards and no new consumer is started.
                if (m_thLogIncomingCall != null)
                {
                    m_thLogIncomingCall.Abort();
                    m_thLogIncomingCall.Join(5000);
                }
                // The status is set before the providers shut down, so the watchdog loops, which
                // poll m_Status, see EDisconnected while the providers close.
                m_Status = EServerStatus.EDisconnected;

                // Every value is cast to CGenericProvider. Start's null check does not cover this
                // method, so a null genericProvider throws out of the finally block.
                foreach (CGenericProvider gn in genericProvider.Values)
                {
                    gn.Shutdown();
                }

                m_Status = EServerStatus.EDisconnected;
            }
        }

        /// <summary>
        /// Vérification de l'appartenance d'un fournisseur en fonction de son identifiant.
        /// </summary>
		/// <param name="Id">L'identifiant du fournisseur</param>
        /// <returns></returns>
        public bool isMyProvider(string Id)
        {
            // An exact key match on the provider table, so it is case-sensitive for string keys. A
            // null Id makes Hashtable.ContainsKey throw.
            if (genericProvider.ContainsKey(Id))
                return true;

            return false;
        }

        /// <summary>
        /// Spécifie le code retour à l'appelant de l'evt voip.service_handling.
        /// </summary>
        /// <param name="szCall">conv 1</param>
        /// <param name="szDevice">device 2</param>
        /// <param name="szAction">action</param>
        /// <returns>EError</returns>
        public EError SetNextActionCall(string szCall, string szDevice, string szAction)
        {
            // A pure pass-through: an empty or blank szCall changes only the trace line, and the
            // device decides what szAction means. Unmonitored numbers give ECTINoSuchDevice
            // without creating a device.
            if (!string.IsNullOrWhiteSpace(szCall))
                TWS_Logger.ClTrace.WriteLine("CGenericMonitor::SetNextActionCall szCall={0}  szDevice={1}  szAction={2}", szCall, szDevice, szAction);
            else
                TWS_Logger.ClTrace.WriteLine("CGenericMonitor::SetNextActionCall szDevice={0}  szAction={1}", szDevice, szAction);
            
            IGenericDevice gd = GetDevice(szDevice);
            
            if (gd != null)
            {
                return gd.SetNextActionCall(szCall, szAction);
            }
            
            return EError.ECTINoSuchDevice;
        }

        /// <summary>
        /// Spécifie le code retour à l'appelant de l'evt voip.service_handling.
        /// </summary>
        /// <param name="szDevice">device 2</param>
        /// <param name="szAction">action</param>
        /// <returns>EError</returns>
        public EError SetNextActionCallActive(string szDevice, string szAction)
        {
            // The same lookup as SetNextActionCall, but with no call id passed to the device.
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::SetNextActionCallActive szDevice={0}  szAction={1}", szDevice, szAction);
            IGenericDevice gd = GetDevice(szDevice);
            if (gd != null)
            {
                return gd.SetNextActionCallActive(szAction);
            }
            return EError.ECTINoSuchDevice;
        }

        /// <summary>
        /// Retourne le code action a l'operation de service handling du serveur TOIP config BrighTell.
        /// </summary>
        /// <param name="szCall">conv 1</param>
        /// <param name="szDevice">device 2</param>
        /// <returns></returns>
        public string GetNextActionCall(string szCall, string szDevice)
        {
            // Returns null, rather than an error code, when the number is not in Devices.
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::GetNextActionCall          szCall={0}  szDevice={1}", szCall, szDevice);
            IGenericDevice gd = GetDevice(szDevice);
            if (gd != null)
            {
                return gd.GetNextActionCall(szCall);
            }
            return null;
        }

        /// <summary>
        /// Retourne le code action a l'operation de service handling du serveur TOIP config BrighTell.
        /// </summary>
        /// <param name="szDevice">device</param>
        /// <returns></returns>
        public string GetNextActionCallActive(string szDevice)
        {
            // Returns null for an unmonitored number, as GetNextActionCall does.
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::GetNextActionCallActive    szDevice={0}", szDevice);
            IGenericDevice gd = GetDevice(szDevice);
            if (gd != null)
            {
                return gd.GetNextActionCallActive();
            }
            return null;
        }

        /// <summary>
        /// Démarre la surveillance d'un device. 
        /// Ce device doit être dans un state 'service'
        /// </summary>
		/// <param name="genericDevice">Le device</param>
        /// <returns></returns>
        public EError StartMonitor(IGenericDevice genericDevice)
        {
            try
            {
                // The guards run in this order. A null device or the placeholder number NoDevice
                // gives ECTINoSuchDevice. Agent devices of one pbx type are marked healthy without
                // any provider start. A device with no provider gives EMonitorNoProviderName. Only
                // after those checks are the connections reset, the current error pushed to
                // clients that do not use the web-generic protocol, and the device's own
                // StartMonitor called with m_bAutoResetMonitor.
                if (genericDevice != null && genericDevice.m_Device != "NoDevice")
                {
                    TWS_Logger.ClTrace.WriteLine("CGenericMonitor::StartMonitor  {0}  {1}", m_domain.Name, genericDevice.m_Device);

                    if (genericDevice.m_pbxType == EPbxType.Mitel && genericDevice.m_DeviceType == EServiceDeviceType.AGENT)
                    {
                        genericDevice.m_LastError = EServerError.ENoError;
                        genericDevice.ResetConnections();
                        return EError.ENoError;
                    }

                    // The class declares only MarshalByRefObject, so this cast to IGenericMonitor
                    // succeeds only on a derived type that implements that interface. Otherwise
                    // the InvalidCastException reaches the catch and EException is returned.
                    if (((IGenericMonitor)this).GetMyProvider(genericDevice, true) == null)
                    {
                        //L'extension n'appartient pas au provider de CG1 OU L'extension est ignorée au démarrage.
                        return EError.EMonitorNoProviderName;
                    }

                    genericDevice.ResetConnections();
                    // Clients using the web-generic protocol are skipped. The others receive the
                    // error recorded before this start, not the outcome of the start.
                    if (genericDevice.m_ProtocolType != EProtocol.WEBGENERIC)	//Envoi des évenements de MonitorError aux clients web.
						genericDevice.WebClientSendServerErrorEvent(genericDevice.m_LastError);

                    genericDevice.StartMonitor(m_bAutoResetMonitor); //Appel Start
                }
                else
                {
                    return EError.ECTINoSuchDevice;
                }
            }
            catch (Exception ex)
            {
                // genericDevice is non-null here, because the null case returns before anything
                // that can throw.
                writeException(ex, "CGenericMonitor.StartMonitor ", genericDevice.m_Device);
                return EError.EException;
            }
            return EError.ENoError;
        }

        ////////////////////////////////////////////////////////////////////////////////
        public EError StartMonitorOnly(IGenericDevice genericDevice)
        {
            try
            {
                // The same guards and order as StartMonitor, but it ends with the device's
                // StartMonitorOnly(true) instead of StartMonitor(m_bAutoResetMonitor).
                // StartSIPMonitorForMSR reaches devices through this path.
                if (genericDevice != null && genericDevice.m_Device != "NoDevice")
                {
                    TWS_Logger.ClTrace.WriteLine("CGenericMonitor::StartMonitorOnly  {0}  {1}", m_domain.Name, genericDevice.m_Device);

                    if (genericDevice.m_pbxType == EPbxType.Mitel && genericDevice.m_DeviceType == EServiceDeviceType.AGENT)
                    {
                        genericDevice.m_LastError = EServerError.ENoError;
                        genericDevice.ResetConnections();
                        return EError.ENoError;
                    }

                    if (((IGenericMonitor)this).GetMyProvider(genericDevice, true) == null)
                    {
                        //L'extension n'appartient pas au provider de CG1 OU L'extension est ignorée au démarrage.
                        return EError.EMonitorNoProviderName;
                    }

                    genericDevice.ResetConnections();
                    if( genericDevice.m_ProtocolType != EProtocol.WEBGENERIC) //Envoi des évenements de MonitorError aux clients web.
						genericDevice.WebClientSendServerErrorEvent(genericDevice.m_LastError);

                    genericDevice.StartMonitorOnly(true); //Appel Start
                }
                else
                {
                    return EError.ECTINoSuchDevice;
                }
            }
            catch (Exception ex)
            {
                writeException(ex, "CGenericMonitor.StartMonitorOnly ", genericDevice.m_Device);
                return EError.EException;
            }
            return EError.ENoError;
        }

        /// <summary>
        /// Redemarrage du device concerne par la mise à jour via l'administration
        /// </summary>
        /// <param name="genericDevice">Le device</param>
        /// <param name="pbxLinkGuid">le fournisseur</param>
        /// <returns></returns>
        public EError StartAdminMonitor(IGenericDevice genericDevice, string pbxLinkGuid = "")
        {
            try
            {
                // The admin restart path that RestartMonitoredDevice uses. Like StartMonitor it
                // handles the agent case and the provider check, but it can also restrict the
                // start to one provider and can skip the start for disabled users, returning
                // ENoError in that case.
                if (genericDevice != null && genericDevice.m_Device != "NoDevice")
                {
                    TWS_Logger.ClTrace.WriteLine("CGenericMonitor::StartAdminMonitor  {0}  {1}", m_domain.Name, genericDevice.m_Device);

                    if (genericDevice.m_pbxType == EPbxType.Mitel && genericDevice.m_DeviceType == EServiceDeviceType.AGENT)
                    {
                        genericDevice.m_LastError = EServerError.ENoError;
                        genericDevice.ResetConnections();
                        return EError.ENoError;
                    }

                    string provider = ((IGenericMonitor)this).GetMyProvider(genericDevice, true);

                    // Provider ids are compared case-insensitively here. For example, provider ABC
                    // matches pbxLinkGuid abc. With an empty pbxLinkGuid any non-empty provider
                    // passes, and an empty provider fails even when there is no filter.
                    if (string.IsNullOrEmpty(provider) || ( !string.IsNullOrEmpty(pbxLinkGuid) && provider.ToLower() != pbxLinkGuid.ToLower()))
                        return EError.EMonitorNoProviderName;  //L'extension n'appartient pas au provider de CG1 OU L'extension est ignorée au démarrage.

                    genericDevice.ResetConnections();

                    // The casts use as, so a device that is not a CGenericDevice makes this line
                    // throw into the catch, which returns EException. A disabled user, or one
                    // specific combination of provider protocol, pbx type and device protocol, is
                    // only traced and the device is left unstarted.
                    if ((genericDevice as CGenericDevice).m_UserEnabled == false || ((genericDevice as CGenericDevice).m_provider.m_ProtocolType == EProtocol.ALCATEL_CSTA && genericDevice.m_pbxType == EPbxType.OMNI_PCX_OCS && genericDevice.m_ProtocolType == EProtocol.BRIGHTELL_CSTA))
                    {
                        TWS_Logger.ClTrace.WriteLine("CGenericMonitor::StartAdminMonitor device {0} disabled User", genericDevice.m_Device);
                    }
                    else
                    { 
                        if (genericDevice.m_ProtocolType != EProtocol.WEBGENERIC)   //Envoi des évenements de MonitorError aux clients web.
                            genericDevice.WebClientSendServerErrorEvent(genericDevice.m_LastError);

                        // Always passes true, unlike StartMonitor, which passes
                        // m_bAutoResetMonitor.
                        genericDevice.StartMonitor(true); //Appel Start
                    }
                }
                else
                {
                    return EError.ECTINoSuchDevice;
                }
            }
            catch (Exception ex)
            {
                writeException(ex, "CGenericMonitor.StartMonitor ", genericDevice.m_Device);
                return EError.EException;
            }
            return EError.ENoError;
        }

        /// <summary>
        /// Demarrage du monitor voip après modification du pbx
        /// </summary>
        /// <param name="genericDevice">Le device</param>
        /// <returns></returns>
        public EError StartAdminVoipMonitor(IGenericDevice genericDevice)
        {
            try
            {
                // The voip admin start. It works like StartAdminMonitor but has no agent special
                // case, no provider filter and no user-enabled test.
                if (genericDevice != null && genericDevice.m_Device != "NoDevice")
                {
                    TWS_Logger.ClTrace.WriteLine("CGenericMonitor::StartAdminVoipMonitor  {0}  {1}", m_domain.Name, genericDevice.m_Device);

                    if (((IGenericMonitor)this).GetMyProvider(genericDevice, true) == null)
                    {
                        //L'extension n'appartient pas au provider de CG1 OU L'extension est ignorée au démarrage.
                        return EError.EMonitorNoProviderName;
                    }
                    genericDevice.ResetConnections();
                    if (genericDevice.m_ProtocolType != EProtocol.WEBGENERIC)   //Envoi des évenements de MonitorError aux clients web.
                        genericDevice.WebClientSendServerErrorEvent(genericDevice.m_LastError);

                    genericDevice.StartMonitor(true); //Appel Start
                }
                else
                {
                    return EError.ECTINoSuchDevice;
                }
            }
            catch (Exception ex)
            {
                writeException(ex, "CGenericMonitor.StartMonitor ", genericDevice.m_Device);
                return EError.EException;
            }
            return EError.ENoError;
        }

        /// <summary>
        /// Arrêt de la surveillance d'un device
        /// </summary>
        /// <param name="genericDevice">Le device</param>
        /// <returns></returns>
        public EError StopMonitor(IGenericDevice genericDevice)
        {
            try
            {
                // Stops the device but leaves it in Devices and ignores m_Status. Callers such as
                // StopDeviceMonitor remove the entry themselves, while StopMonitor(string) checks
                // the status and does both.
                if (genericDevice != null)
                {
                    TWS_Logger.ClTrace.WriteLine("CGenericMonitor::StopMonitor  {0}  {1}", m_domain.Name, genericDevice.m_Device);
                    genericDevice.StopMonitor();
                }
                else
                {
                    return EError.ECTINoSuchDevice;
                }
            }
            catch (Exception ex)
            {
                writeException(ex, "CGenericMonitor.StopMonitor ", genericDevice.m_Device);
                return EError.EException;
            }
            return EError.ENoError;
        }

        /// <summary>
        /// Reset de la surveillance d'un device
        /// </summary>
        /// <param name="genericDevice">Le device</param>
        /// <returns></returns>
        public EError ResetMonitor(IGenericDevice genericDevice)
        {
            try
            {
                // A direct reset on a known device, with no status check, unlike
                // ResetMonitor(string).
                if (genericDevice != null)
                {
                    TWS_Logger.ClTrace.WriteLine("CGenericMonitor::ResetMonitor  {0}  {1}", m_domain.Name, genericDevice.m_Device);
                    genericDevice.ResetMonitor();
                }
                else
                {
                    return EError.ECTINoSuchDevice;
                }
            }
            catch (Exception ex)
            {
                writeException(ex, "CGenericMonitor.ResetMonitor ", genericDevice.m_Device);
                return EError.EException;
            }
            return EError.ENoError;
        }

        /// <summary>
        /// Démarre la surveillance d'un poste.
        /// </summary>
        /// <param name="szApp">Alerte Application</param>
        /// <param name="szDevice">Le device</param>
        /// <param name="szIpClient">Ip du client à prévenir du résultat</param>
        /// <param name="iPort">Port du client à prévenir du résultat</param>
        /// <param name="iAlertType">Alerte Type</param>
        /// <returns></returns>
        public EError WebStartCTIMonitor(string szApp, string szDevice, string szIpClient, int iPort, int iAlertType)
        {
            bool bStart = false;
            // The whole call runs under lock (this), the lock shared with the other web start and
            // stop methods, CreateLCSDevice and WebClientSendUdpMessage. szIpClient, iPort and
            // iAlertType are only traced.
            lock (this)
            {
                try
                {
                    TWS_Logger.ClTrace.WriteLine("CGenericMonitor::WebStartCTIMonitor  {0}  {1}  {2}  {3}  {4}", m_domain.Name, szApp, szDevice, szIpClient, iPort);
                    // A number not in Devices creates a new SOFTPHONE device with its own
                    // CGenericApplication and marks it for start; an existing device reloads its
                    // properties instead.
                    IGenericDevice gd = (IGenericDevice)Devices[szDevice];

                    if (gd == null)
                    {
                        CGenericApplication application = new CGenericApplication((IGenericMonitor)this, m_genericEventProvider);
                        gd = Devices.createDevice(szDevice, m_domain, EServiceDeviceType.SOFTPHONE, ref application);
                        bStart = true;
                    }
                    else
                        gd.getMyProperties();

                    // The connection reset happens before the start decision, whether or not the
                    // device is new.
                    if (m_autoResetConnection == true)
                    {
                        gd.ResetConnections();
                    }

                    // New devices always start. Existing devices start only when
                    // m_bAutoResetMonitor is set; otherwise their current state is replayed below.
                    if (bStart == true || m_bAutoResetMonitor == true)
                    {
                        ((IGenericMonitor)this).StartMonitor(gd);
                    }

                    // Clients receive the device's current error on every path that reaches this
                    // point, including right after a start triggered above.
                    gd.WebClientSendServerErrorEvent(gd.m_LastError);

                    // For a device that was already known and is healthy, the current connections
                    // are resent so the new client catches up.
                    if (bStart == false && gd.m_LastError == EServerError.ENoError)
                    {
                        (gd as CGenericDevice).sendGenericEvent((gd as CGenericDevice).genericCCos);
                    }

                    // The voicemail notice is sent only for CAL clients and only when m_VMTWSFIRST
                    // is false. A count of 1 sends the singular text, and a count of 3 sends "3
                    // nouveaux messages vocaux".
                    if (!gd.m_VMTWSFIRST && gd.m_vmNumberOfMessage > 0 && szApp == "CAL")
                    {
                        if (gd.m_vmNumberOfMessage == 1)
                        {
                            gd.m_genericApplication.m_genericEventProvider.sendGenericEvent(new CGenericEvent(EEventType.VoiceMailMessage, gd.m_UserGuid, gd.m_DeviceGuid, gd.m_Device, "1 nouveau message vocal"),true);
                        }
                        else
                        {
                            gd.m_genericApplication.m_genericEventProvider.sendGenericEvent(new CGenericEvent(EEventType.VoiceMailMessage, gd.m_UserGuid, gd.m_DeviceGuid, gd.m_Device, gd.m_vmNumberOfMessage.ToString() + " nouveaux messages vocaux"),true);
                        }
                    }
                    return EError.ENoError;
                }
                catch (Exception ex)
                {
                    writeException(ex, "CGenericMonitor.WebStartCTIMonitor ", szDevice);
                    return EError.EException;
                }
            }
        }

        /// <summary>
        /// Démarre la surveillance d'un user
        /// </summary>
        /// <param name="szApp">Alerte Application</param>
        /// <param name="szDevice">Le device</param>
        /// <returns>EError : Code erreur</returns>
        public EError WebStartCTIMonitor(string szApp, string szDevice)
        {
            bool bStart = false;
            lock (this)
            {
                try
                {
                    // A variant with a broader start rule. The device is started when it is new,
                    // when auto-reset is on, when it uses one specific protocol, or when it has
                    // any error; otherwise its state is replayed through
                    // sendGenericEventWhenStarting.
                    TWS_Logger.ClTrace.WriteLine("CGenericMonitor::WebStartCTIMonitor {0}  {1}  {2}", m_domain.Name, szApp, szDevice);
                    IGenericDevice gd = (IGenericDevice)Devices[szDevice];
                    if (gd == null)
                    {
                        CGenericApplication application = new CGenericApplication((IGenericMonitor)this, m_genericEventProvider);
                        gd = Devices.createDevice(szDevice, m_domain, EServiceDeviceType.SOFTPHONE, ref application);
                        bStart = true;
                    }
                    else
                        gd.getMyProperties();

                    if (m_autoResetConnection == true)
                    {
                        gd.ResetConnections();
                    }

                    // gf is the same object as gd, viewed as a CGenericDevice. A device of another
                    // type makes gf null, so the next line throws into the catch.
                    CGenericDevice gf = gd as CGenericDevice;

                    // A disabled user gets ECTINoSuchDevice, but only after the device has been
                    // created or refreshed above.
                    if (gf.m_UserEnabled == false)
                    {
                        TWS_Logger.ClTrace.WriteLine("CGenericMonitor::WebStartCTIMonitorUserOneDevice User disable");
                        return EError.ECTINoSuchDevice;
                    }

                    if (bStart == true || m_bAutoResetMonitor == true || gd.m_ProtocolType == EProtocol.BRIGHTELL_CSTA || gd.m_LastError != EServerError.ENoError)
                    {
                        currentStartMonitor = gd.m_Device;
                        ((IGenericMonitor)this).StartMonitor(gd);
                    }
                    else
                    {
                        gf.WebClientSendServerErrorEvent(gf.m_LastError);

                        if (gd.m_LastError == EServerError.ENoError)
                        {
                            gf.sendGenericEventWhenStarting(gf.genericCCos);
                        }
                    }

                    // The auto-answer flag is copied whichever branch was taken.
                    gf.m_autoAnswserPickupCall = m_bAutoAnswserPickupCall;

                    // This check comes after the start decision: a device at EMaxError is reset
                    // and started again, including one that was started just above.
                    if (gd.m_LastError == EServerError.EMaxError)
                    {
                        gd.ResetConnections();
                        ((IGenericMonitor)this).StartMonitor(gd);
                    }

                    // The same voicemail notice as the five-argument overload, also limited to
                    // CAL.
                    if (!gd.m_VMTWSFIRST && gd.m_vmNumberOfMessage > 0 && szApp == "CAL")
                    {
                        if (gd.m_vmNumberOfMessage == 1)
                        {
                            gd.m_genericApplication.m_genericEventProvider.sendGenericEvent(new CGenericEvent(EEventType.VoiceMailMessage, gd.m_UserGuid, gd.m_DeviceGuid, gd.m_Device, "1 nouveau message vocal"),true);
                        }
                        else
                        {
                            gd.m_genericApplication.m_genericEventProvider.sendGenericEvent(new CGenericEvent(EEventType.VoiceMailMessage, gd.m_UserGuid, gd.m_DeviceGuid, gd.m_Device, gd.m_vmNumberOfMessage.ToString() + " nouveaux messages vocaux"),true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    writeException(ex, "CGenericMonitor.WebStartCTIMonitor ", szDevice);
                    return EError.EException;
                }
            }
            return EError.ENoError;
        }

        /// <summary>
        /// Démarre la surveillance d'un user
        /// </summary>
        /// <param name="user">Le user</param>
        /// <param name="device">Le device du user</param>
        /// <returns>EError : Code erreur</returns>
        public EError WebStartCTIMonitorUserOneDevice(DorsaLix.CContact user, DorsaLix.CDevice device)
        {
            // The per-device start used by WebStartCTIMonitorByToken. It takes no lock itself and
            // relies on the caller's Monitor.TryEnter. A null user, or a user flagged IsUser whose
            // UserInfos has Enabled false, returns ECTINoSuchDevice before anything else; a user
            // with no UserInfos passes.
            bool bStart = false;

            if (user == null || (user.IsUser == true && user.UserInfos != null && user.UserInfos.Enabled == false))
            {
                TWS_Logger.ClTrace.WriteLine("CGenericMonitor::WebStartCTIMonitorUserOneDevice User disable");
                return EError.ECTINoSuchDevice;
            }

            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::WebStartCTIMonitorUserOneDevice user: {0}", user.UserInfos?.Username);

            try
            {
                bool bVirtualSip = false;

                TWS_Logger.ClTrace.WriteLine("CGenericMonitor::WebStartCTIMonitorUserOneDevice std get Device user: {0}", user.UserInfos?.Username);

                // If this number was waiting for virtual SIP registration, it is taken off the
                // list, so any later snapshot taken by VirtualSipRegisterThread leaves it out, and
                // the device's registration is unset below.
                if (virtualSipDevice != null && virtualSipDevice.Contains(device.Number))
                {
                    virtualSipDevice.Remove(device.Number);
                    bVirtualSip = true;
                }

                IGenericDevice gd = (IGenericDevice)Devices[device.Number];
                if (gd == null)
                {
                    TWS_Logger.ClTrace.WriteLine("CGenericMonitor::WebStartCTIMonitorUserOneDevice  new CGenericApplication  user: {0}", user.UserInfos?.Username);
                    CGenericApplication application = new CGenericApplication((IGenericMonitor)this, m_genericEventProvider);
                    // Creation here uses the contact and device records rather than a bare number
                    // and type.
                    gd = Devices.createDevice(user, device, m_domain, ref application);
                    bStart = true;
                }
                else
                {
                    TWS_Logger.ClTrace.WriteLine("CGenericMonitor::WebStartCTIMonitorUserOneDevice use existing device to user: {0}", user.UserInfos?.Username);
                    gd.getMyProperties();
                }

                TWS_Logger.ClTrace.WriteLine("CGenericMonitor::WebStartCTIMonitorUserOneDevice set object CGenericDevice of userStart user: {0}", user.UserInfos?.Username);
                if (m_autoResetConnection == true)
                {
                    gd.ResetConnections();
                }

                CGenericDevice gf = gd as CGenericDevice;

                if (bVirtualSip && gf != null)
                {
                    gf.UnsetVirtualSipRegister();
                }

                // The same start rule as the two-argument WebStartCTIMonitor.
                if (bStart == true || m_bAutoResetMonitor == true || gd.m_ProtocolType== EProtocol.BRIGHTELL_CSTA || gd.m_LastError != EServerError.ENoError)
                {
                    TWS_Logger.ClTrace.WriteLine("CGenericMonitor::WebStartCTIMonitorUserOneDevice Need start Monitor user: {0}", user.UserInfos?.Username);
                    currentStartMonitor = gd.m_Device;
                    ((IGenericMonitor)this).StartMonitor(gd);
                }
                else
                {
                    TWS_Logger.ClTrace.WriteLine("CGenericMonitor::WebStartCTIMonitorUserOneDevice do not need start  Monitor user: {0}", user.UserInfos?.Username);
                    gf.WebClientSendServerErrorEvent(gf.m_LastError);

                    // When the device is already healthy, it replays its own state, and every
                    // queue the user is authorised for is asked to resend its state for this user,
                    // but only when that queue's device is itself in Devices.
                    if (gd.m_LastError == EServerError.ENoError)
                    {
                        gf.sendGenericEventWhenStarting(gf.genericCCos);

                        string[] guids = TWS_Context.CContext.Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(gf.m_UserGuid, EGuidType.Queue, true);
                        if (guids != null && guids.Length > 0)
                        {
                            foreach (string guid in guids)
                            {
                                // A queue guid with no matching row makes FirstOrDefault return
                                // null. Reading phoneQueue.Device then throws into the outer
                                // catch, which ends the whole call with EException.
                                var phoneQueue = TWS_Context.CContext.Database.Queryable<DorsaLix.CPhoneQueue>().FirstOrDefault(d => d.Guid == guid);
                                var deviceQueue = Devices[phoneQueue.Device.Number];
                                if (deviceQueue != null)
                                {
                                    ((CGenericDevice)deviceQueue).sendGenericQueueEvent(gf.m_UserGuid);
                                }
                            }
                        }
                    }
                }

                gf.m_autoAnswserPickupCall = m_bAutoAnswserPickupCall;
                // Both per-device flags are copied from the monitor's parameters on every call.
                gf.m_autoClearedOnDisconnect = m_bAutoClearedOnDisconnect;

                if (gd.m_LastError == EServerError.EMaxError)
                {
                    gd.ResetConnections();
                    ((IGenericMonitor)this).StartMonitor(gd);
                }

                // Unlike the other overloads, the voicemail notice here is sent whatever the
                // application.
                if (!gd.m_VMTWSFIRST && gd.m_vmNumberOfMessage > 0)
                {
                    if (gd.m_vmNumberOfMessage == 1)
                    {
                        gd.m_genericApplication.m_genericEventProvider.sendGenericEvent(new CGenericEvent(EEventType.VoiceMailMessage, gd.m_UserGuid, gd.m_DeviceGuid, gd.m_Device, "1 nouveau message vocal"),true);
                    }
                    else
                    {
                        gd.m_genericApplication.m_genericEventProvider.sendGenericEvent(new CGenericEvent(EEventType.VoiceMailMessage, gd.m_UserGuid, gd.m_DeviceGuid, gd.m_Device, gd.m_vmNumberOfMessage.ToString() + " nouveaux messages vocaux"),true);
                    }
                }
            }
            catch (Exception ex)
            {
                writeException(ex, "CGenericMonitor.WebStartCTIMonitorUserOneDevice ", device.Number);
                return EError.EException;
            }
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::WebStartCTIMonitorUserOneDevice user: {0}  end", user.UserInfos?.Username);
            return EError.ENoError;
        }

        /// <summary>
        /// Démarre la surveillance d'un user via son jeton.
        /// </summary>
        /// <param name="tokenGuid">Le jeton de l'agent</param>
        /// <param name="szApp">Alerte Application</param>
        /// <returns></returns>
        public EError WebStartCTIMonitorByToken(string tokenGuid, string szApp)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::WebStartCTIMonitorByToken token: {0}  {1}  {2} ", m_domain.Name, szApp, tokenGuid);

            bool lockTaken = false;

            // Waits at most 500 ms for the lock on this. If the lock is not obtained, the devices
            // are still started, without it. Monitor.Exit is called only when lockTaken is true,
            // because exiting a monitor that is not held throws.
            lockTaken = Monitor.TryEnter(this, 500);
            try
            {
                TWS_Logger.ClTrace.WriteLine("CGenericMonitor::WebStartCTIMonitorByToken : token {0}  {1}  {2} start", m_domain.Name, szApp, tokenGuid);

                DorsaLix.CContact user = TWS_Context.CContext.Controllers.Tokens.GetUserByToken(tokenGuid, true);

                // Per-device results are not collected, so the method returns ENoError unless the
                // token lookup or the iteration throws. For example, a user with two devices, one
                // of which fails to start, still gets ENoError.
                if (user != null)
                {
                    foreach (DorsaLix.CDevice dev in user.Devices)
                    {
                        WebStartCTIMonitorUserOneDevice(user, dev);
                    }
                }
                
            }
            catch (Exception ex)
            {
                writeException(ex, "CGenericMonitor.WebStartCTIMonitorByToken ", tokenGuid);
                if (lockTaken) Monitor.Exit(this); // release lock
                return EError.EException;
            }
            if (lockTaken) Monitor.Exit(this); // release lock

            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::WebStartCTIMonitorByToken : token {0}  {1}  {2} end", m_domain.Name, szApp, tokenGuid);
            return EError.ENoError;
        }

        /// <summary>
        /// Arrête la surveillance d'un poste tout en informant l'application Web.
        /// </summary>
        /// <param name="szApp">Alerte Application</param>
        /// <param name="szDevice">Le device</param>
        /// <param name="szIpClient">Ip du client à prévenir du résultat</param>
        /// <param name="iPort">Port du client à prévenir du résultat</param>
        /// <returns></returns>
        public EError WebStopVTIMonitor(string szApp, string szDevice, string szIpClient, int iPort)
        {
            lock (this)
            {
                try
                {
                    TWS_Logger.ClTrace.WriteLine("CGenericMonitor::WebStopVTIMonitor {0}  {1}  {2}  {3}  {4}", m_domain.Name, szApp, szDevice, szIpClient, iPort);
                    // Only removes this client's registration, identified by app, ip and port,
                    // from the device's web client list; monitoring of the device continues.
                    IGenericDevice gd = (IGenericDevice)Devices[szDevice];
                    if (gd != null)
                    {
                        gd.m_WebClients.Delete(szApp, szIpClient, iPort);
                    }
                    else
                    {
                        return EError.ECTINoSuchDevice;
                    }
                }
                catch (Exception ex)
                {
                    writeException(ex, "CGenericMonitor.WebStopVTIMonitor ", szDevice);
                    return EError.EException;
                }
            }
            return EError.ENoError;
        }

        /// <summary>
        /// Arrête la surveillance d'un poste
        /// </summary>
        /// <param name="szApp">Alerte Application</param>
        /// <param name="szDevice">Le device</param>
        /// <returns></returns>
        public EError WebStopCTIMonitor(string szApp, string szDevice)
        {
            lock (this)
            {
                try
                {
                    TWS_Logger.ClTrace.WriteLine("CGenericMonitor::WebStopCTIMonitor {0}  {1}  {2}", m_domain.Name, szApp, szDevice);
                    IGenericDevice gd = (IGenericDevice)Devices[szDevice];
                    if (gd == null)
                    {
                        return EError.ECTINoSuchDevice;
                    }
                }
                catch (Exception ex)
                {
                    writeException(ex, "CGenericMonitor.WebStopVTIMonitor ", szDevice);
                    return EError.EException;
                }
            }
            return EError.ENoError;
        }

        /// <summary>
        /// Arrête la surveillance d'un user
        /// </summary>
        /// <param name="user">Le user</param>
        /// <param name="device">Le device du user</param>
        /// <returns></returns>
        public EError WebStopCTIMonitorUserOneDevice(DorsaLix.CContact user, DorsaLix.CDevice device)
        {
            EError ret = EError.ENoError;

            // Only a null user is refused. Unlike the start path, a disabled user's device is
            // still stopped.
            if (user == null)
            {
                TWS_Logger.ClTrace.WriteLine("CGenericMonitor::WebStopCTIMonitorUserOneDevice user = null");
                return EError.ECTINoSuchDevice;
            }

            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::WebStopCTIMonitorUserOneDevice user: {0} start", user.UserInfos?.Username);

            try
            {
                // Goes through StopMonitor(string), so the device is stopped and removed from
                // Devices, and EInvalidState is returned while m_Status is not EConnected.
                ret = StopMonitor(device.Number);
            }
            catch (Exception ex)
            {
                writeException(ex, "CGenericMonitor.WebStopCTIMonitorUserOneDevice ", device.Number);
                ret = EError.EException;
            }
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::WebStopCTIMonitorUserOneDevice user: {0} end ", user.UserInfos?.Username);
            return ret;
        }

        /// <summary>
        /// Arrête la surveillance d'un agent par son jeton.
        /// </summary>
        /// <param name="tokenGuid">Le jeton de l'agent</param>
        /// <param name="szApp">Alerte Application</param>
        /// <returns></returns>
        public EError WebStopCTIMonitorByToken(string tokenGuid, string szApp)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::WebStopCTIMonitorByToken token: {0} {1}  {2}", m_domain.Name, szApp, tokenGuid);

            bool lockTaken = false;

            // The same 500 ms TryEnter pattern as WebStartCTIMonitorByToken, and the per-device
            // results are discarded.
            lockTaken = Monitor.TryEnter(this, 500);
            try
            {
                TWS_Logger.ClTrace.WriteLine("CGenericMonitor::WebStopCTIMonitorByToken token: {0} {1}  {2} begin", m_domain.Name, szApp, tokenGuid);

                DorsaLix.CContact user = TWS_Context.CContext.Controllers.Tokens.GetUserByToken(tokenGuid, true);

                if (user != null)
                {
                    foreach (DorsaLix.CDevice dev in user.Devices)
                    {
                        WebStopCTIMonitorUserOneDevice(user, dev);
                    }
                }
            }
            catch (Exception ex)
            {
                writeException(ex, "CGenericMonitor.WebStopCTIMonitorByToken ", tokenGuid);
                if (lockTaken) Monitor.Exit(this); // release lock
                return EError.EException;

            }
            if (lockTaken) Monitor.Exit(this); // release lock

            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::WebStopCTIMonitorByToken token: {0} {1}  {2} end", m_domain.Name, szApp, tokenGuid);
            return EError.ENoError;
        }

        /// <summary>
        /// Relance la surveillance d'un device
        /// </summary>
        /// <param name="szDevice">Le device</param>
        /// <returns></returns>
        public EError WebResetDeviceMonitor(string szDevice)
        {
            lock (this)
            {
                try
                {
                    TWS_Logger.ClTrace.WriteLine("CGenericMonitor::WebResetDeviceMonitor {0}  {1}", m_domain.Name, szDevice);
                    // Requires EConnected, unlike ResetMonitor(IGenericDevice). An unknown number
                    // is an error here, whereas ResetMonitor(string) would try to start it.
                    if (m_Status != EServerStatus.EConnected)
                    {
                        return EError.EInvalidState;
                    }
                    IGenericDevice gd = (IGenericDevice)Devices[szDevice];
                    if (gd != null)
                    {
                        gd.ResetMonitor();
                    }
                    else
                    {
                        return EError.ECTINoSuchDevice;
                    }
                }
                catch (Exception ex)
                {
                    writeException(ex, "CGenericMonitor.WebResetDeviceMonitor ", szDevice);
                    return EError.EException;
                }
            }
            return EError.ENoError;
        }

        /// <summary>
        /// Arrête la surveillance d'un user.
        /// </summary>
        /// <param name="user">Le user</param>
        /// <param name="device">Le device du user</param>
        /// <returns></returns>
        public EError WebResetCTIMonitorUserOneDevice(DorsaLix.CContact user, DorsaLix.CDevice device)
        {
            EError ret = EError.ENoError;

            if (user == null)
            {
                TWS_Logger.ClTrace.WriteLine("CGenericMonitor::WebResetCTIMonitorUserOneDevice user = null");
                return EError.ECTINoSuchDevice;
            }

            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::WebResetCTIMonitorUserOneDevice user: {0} begin ", user.UserInfos?.Username);

            try
            {
                // ResetMonitor(string) can start a device that is not yet monitored, through
                // WebStartCTIMonitor, when a contact owns the number. Monitor locks are
                // re-entrant, so the lock (this) taken there does not block when the caller
                // already holds it.
                ret = ResetMonitor(device.Number);

            }
            catch (Exception ex)
            {
                writeException(ex, "CGenericMonitor.WebResetCTIMonitorUserOneDevice ", device.Number);
                ret = EError.EException;

            }
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::WebResetCTIMonitorUserOneDevice user: {0} end ", user.UserInfos?.Username);
            return ret;
        }

        /// <summary>
        /// Arrête la surveillance d'un agent par son jeton.
        /// </summary>
        /// <param name="tokenGuid">Le jeton de l'agent</param>
        /// <param name="szApp">Alerte Application</param>
        /// <returns></returns>
        public EError WebResetCTIMonitorByToken(string tokenGuid, string szApp)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::WebResetCTIMonitorByToken token: {0} {1}  {2}", m_domain.Name, szApp, tokenGuid);

            bool lockTaken = false;

            // The same TryEnter pattern as the start and stop token methods.
            lockTaken = Monitor.TryEnter(this, 500);
            try
            {
                TWS_Logger.ClTrace.WriteLine("CGenericMonitor::WebResetCTIMonitorByToken token: {0} {1}  {2}  begin", m_domain.Name, szApp, tokenGuid);

                DorsaLix.CContact user = TWS_Context.CContext.Controllers.Tokens.GetUserByToken(tokenGuid, true);

                if (user != null)
                {
                    foreach (DorsaLix.CDevice dev in user.Devices)
                    {
                        WebResetCTIMonitorUserOneDevice(user, dev);
                    }
                }
            }
            catch (Exception ex)
            {
                writeException(ex, "CGenericMonitor.WebResetCTIMonitorByToken ", tokenGuid);
                if (lockTaken) Monitor.Exit(this); // release lock
                return EError.EException;

            }
            if (lockTaken) Monitor.Exit(this); // release lock

            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::WebResetCTIMonitorByToken token: {0} {1}  {2}  end", m_domain.Name, szApp, tokenGuid);
            return EError.ENoError;
        }

        /// <summary>
        /// Arrête la surveillance d'un device
        /// </summary>
        /// <param name="genericDevice">Le device</param>
        /// <returns></returns>
        public EError StopMonitor(string genericDevice)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::StopMonitor str {0}", genericDevice);
            try
            {
                // Both StopMonitor overloads stop the device, but this one runs only while the
                // status is EConnected and also removes the device from Devices under its own
                // m_Device key.
                if (m_Status != EServerStatus.EConnected)
                {
                    return EError.EInvalidState;
                }
                IGenericDevice gd = (IGenericDevice)Devices[genericDevice];
                if (gd != null)
                {
                    gd.StopMonitor();
                    Devices.Remove(gd.m_Device);
                }
                else
                {
                    return EError.ECTINoSuchDevice;
                }
            }
            catch (Exception ex)
            {
                writeException(ex, "CGenericMonitor.StopMonitor ", genericDevice);
                return EError.EException;
            }
            return EError.ENoError;
        }

        /// <summary>
        /// Relance la surveillance d'un device
        /// </summary>
        /// <param name="genericDevice">Le device</param>
        /// <returns></returns>
        public EError ResetMonitor(string genericDevice)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::ResetMonitor str {0}", genericDevice);
            try
            {
                if (m_Status != EServerStatus.EConnected)
                {
                    return EError.EInvalidState;
                }
                IGenericDevice gd = (IGenericDevice)Devices[genericDevice];
                if (gd != null)
                {
                    gd.ResetMonitor();
                }
                else
                {
                    // Unknown numbers are looked up as contacts. On a match, the device is started
                    // through WebStartCTIMonitor with CAL when the first contact is authorised for
                    // any of three application guids, and with SMT otherwise.
                    DorsaLix.CContact[] user = TWS_Context.CContext.Controllers.Contacts.GetByPhoneNumber(genericDevice, m_domain.Guid, true);
                    if (user != null)
                    {
                        // Only user[0] is used, so an empty array throws into the catch and
                        // returns EException.
                        string szApp = TWS_Context.CContext.Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(user[0].Guid, EGuidType.Application, true).Any(a => (a == CTwsApplicationsGuids.CAL || a == CTwsApplicationsGuids.SMT || a == CTwsApplicationsGuids.OMK)) ? "CAL" : "SMT";
                
                        return WebStartCTIMonitor(szApp, genericDevice);
                    }
                    return EError.ECTINoSuchDevice;
                }
            }
            catch (Exception ex)
            {
                writeException(ex, "CGenericMonitor.ResetMonitor ", genericDevice);
                return EError.EException;
            }
            return EError.ENoError;
        }

        /// <summary>
        /// Créé un device pour le LCS Microsoft
        /// </summary>
        /// <param name="szDevice">Le device</param>
        /// <param name="bStart"></param>
        /// <returns></returns>
        public IGenericDevice CreateLCSDevice(string szDevice, ref bool bStart)
        {
            // Returns the existing or newly created device and reports through bStart whether it
            // was created; the caller decides whether to start it. On an exception bStart is false
            // and the method returns whatever gd held, possibly null.
            IGenericDevice gd = null;
            lock (this)
            {
                try
                {
                    bStart = false;
                    gd = (IGenericDevice)Devices[szDevice];
                    if (gd == null)
                    {
                        CGenericApplication application = new CGenericApplication((IGenericMonitor)this, m_genericEventProvider);
                        gd = Devices.createDevice(szDevice, m_domain, EServiceDeviceType.SOFTPHONE, ref application);
                        bStart = true;
                    }
                    else
                    {
                        gd.getMyProperties();
                    }
                }
                catch (Exception ex)
                {
                    writeException(ex, "CGenericMonitor.CreateLCSDevice ", szDevice);
                    bStart = false;
                }
            }
            return gd;
        }

        public EError WebRegisterVirtualSip(string szApp, string szDevice)
        {
            return EError.ENoError;
        }

        public EError WebUnRegisterVirtualSip(string szApp, string szDevice)
        {
            return EError.ENoError;
        }

        public void StartVirtualSipRegisterThread(bool regThread = true)
        {
            // With regThread false, only the list is ensured and no thread is started. With
            // regThread true, the thread starts at most once, because m_thVirtualSipDeviceRegister
            // is not cleared in this class.
            if (regThread == true && m_thVirtualSipDeviceRegister != null)
                return;

            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::StartVirtualSipRegisterThread start");

            if (virtualSipDevice == null)
                virtualSipDevice = new List<string>();

            if (regThread == true)
            {
                try
                {
                    m_thVirtualSipDeviceRegister = new Thread(VirtualSipRegisterThread);
                    m_thVirtualSipDeviceRegister.IsBackground = true;
                    m_thVirtualSipDeviceRegister.Start();
                }
                catch (Exception ex)
                {
                    TWS_Logger.CLogger.Error(ex, true);
                }
            }     
        }

        public void VirtualSipRegisterThread()
        {
            // A single pass, not a loop. After the delay it copies the list with GetRange, so
            // later removals or additions do not affect this pass, then registers each listed
            // device that is in Devices, one per second. For example, 30 waiting devices finish
            // about 90 seconds after the start. virtualSipDevice must exist, which
            // StartVirtualSipRegisterThread ensures before starting this thread.
            TWS_Logger.CLogger.Info("VirtualSipRegisterThread::VirtualSipRegisterThread : count {0}", virtualSipDevice.Count);
            Thread.Sleep(60000); // attendre pour laisser le temps aux device deja restore de passer virtualSipDevice à null

            string[] tmp = virtualSipDevice.GetRange(0, virtualSipDevice.Count).ToArray();
            foreach (string device in tmp)
            {
                CGenericDevice gd = Devices[device] as CGenericDevice;
                if (gd != null)
                {
                    gd.SetVirtualSipRegister();
                    Thread.Sleep(1000);
                }
            }
        }

        public void StartWatchDogCallThread()
        {
            // Two independent domain-scoped switches, both off by default: the first starts the
            // real watchdog call loop and the second the fake-call loop. The threads are not kept
            // in fields; each ends only when its loop sees m_Status EDisconnected or, for the
            // fake-call loop, when it reaches its count.
            bool watchDog1 = TWS_Context.CContext.Controllers.Parameters.GetValue<bool>(TWS_Interfaces.ServiceWatchDogCallList.m_WatchDogCallKey, false, m_domain.Guid, TWS_Interfaces.ServiceWatchDogCallList.m_MainSection);
            bool watchDog2 = TWS_Context.CContext.Controllers.Parameters.GetValue<bool>(TWS_Interfaces.ServiceWatchDogFakeCallList.m_WatchDogFakeCallKey, false, m_domain.Guid, TWS_Interfaces.ServiceWatchDogCallList.m_MainSection);

            if (watchDog1)
            {
                Thread thWatchDogCall = new Thread(WatchDogCallThread);
                thWatchDogCall.IsBackground = true;
                thWatchDogCall.Start();
            }

            if (watchDog2)
            {
                Thread thWatchDogCall = new Thread(WatchDogCallFakeConnectionThread);
                thWatchDogCall.IsBackground = true;
                thWatchDogCall.Start();
            }
        }

        public void WatchDogCallFakeConnectionThread()
        {
            // The parameters are read once at start, so a change takes effect only in a new
            // thread. Each round sleeps 10000 to 19999 ms, since Random.Next excludes the upper
            // bound, and then, if the dialled number is monitored, creates one fake call from
            // incomingNumber on it.
            Random rand = new Random();

            string incomingNumber = TWS_Context.CContext.Controllers.Parameters.GetValue<string>(TWS_Interfaces.ServiceWatchDogFakeCallList.m_IncomingNumber, String.Empty, m_domain.Guid, TWS_Interfaces.ServiceWatchDogCallList.m_MainSection);
            string dialledNumber = TWS_Context.CContext.Controllers.Parameters.GetValue<string>(TWS_Interfaces.ServiceWatchDogFakeCallList.m_DialledNumber, String.Empty, m_domain.Guid, TWS_Interfaces.ServiceWatchDogCallList.m_MainSection);
            int iCount = TWS_Context.CContext.Controllers.Parameters.GetValue<int>(TWS_Interfaces.ServiceWatchDogFakeCallList.m_Count, 0, m_domain.Guid, TWS_Interfaces.ServiceWatchDogCallList.m_MainSection);

            int icountconnection = 0;

            while (m_Status != EServerStatus.EDisconnected)
            {
                int i = rand.Next(10000, 20000);

                Thread.Sleep(i);

                lock (Devices)
                {
                    if (Devices.Contains(dialledNumber))
                    {
                        (Devices[dialledNumber] as CGenericDevice).createFakeCall(incomingNumber);
                        icountconnection++;
                    }
                }

                // iCount 0 means no limit; otherwise the loop stops once that many fake calls have
                // been made. For example, iCount 5 ends after the fifth successful round, roughly
                // 50 to 100 seconds in. Rounds in which the number is not monitored do not count.
                if (iCount > 0 && icountconnection >= iCount)
                    break;
            }
        }

        public void WatchDogCallThread()
        {
            Random rand = new Random();

            // The interval divides one minute among the flagged devices plus one, using integer
            // division. For example, 3 flagged devices give 60 / 4 = 15, so 15000 ms, and no
            // flagged devices give 60000 ms. The count is taken once at start, so devices flagged
            // later do not shorten the interval.
            int iCountWatchDog = 1;
            foreach (object o in Devices.Values)
            {
                if (((CGenericDevice)o).m_WatchDogCall)
                    iCountWatchDog++;
            }

            int iOdTime = 60 / iCountWatchDog;
            iOdTime = iOdTime * 1000;

            SortedList sortList;

            while (m_Status != EServerStatus.EDisconnected)
            {
                Thread.Sleep(iOdTime);
                // Each round copies Devices into a new SortedList and iterates the copy, so
                // devices added or removed during a slow round do not break the enumeration. The
                // copy needs Devices to be a SortedList: otherwise as yields null and the
                // SortedList constructor throws.
                sortList = new SortedList(Devices as SortedList);

                foreach (CGenericDevice genericDevice in sortList.Values)
                {
                    if (genericDevice.m_WatchDogCall)
                    {
                        genericDevice.WatchDogCall();

                        // After each watchdog call, a random pause of 500 to 999 ms spaces out the
                        // calls, so a round with n flagged devices lasts at least the interval
                        // plus about n times 0.75 seconds.
                        int i = rand.Next(500, 1000);
                        Thread.Sleep(i);
                    }
                }
            }
        }

        /// <summary>
        /// Déconnexion du provider
        /// </summary>
        /// <param name="guid"></param>
        public void Disconnected(string guid)
        {
            // Called with a provider guid when that provider drops. Devices bound to that provider
            // through m_cpNumber are handled under Devices.SyncRoot, and the m_DisconnectedEvent
            // delegate is invoked after the lock is released.
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::Disconnected {0}", guid);

            lock (Devices.SyncRoot)
            {
                try
                {
                    // Parcourir la liste des devices
                    foreach (DictionaryEntry de in Devices)
                    {
                        // retrieve selected device
                        CGenericDevice gd = (CGenericDevice)de.Value;

                        if (gd.m_cpNumber == guid)
                        {
                            // Service devices are marked EConnectionDown after their clients are
                            // notified and their connections cleared, which makes ReconnectThread
                            // retry them. NOSERVICE devices only lose their provider number, so
                            // GetGenericDevice looks the provider up again the next time the
                            // device is used.
                            if (gd.m_DeviceType != EServiceDeviceType.NOSERVICE)
                            {
                                gd.WebClientSendServerErrorEvent(EServerError.EConnectionDown);
                                gd.ResetConnections();
                                gd.m_LastError = EServerError.EConnectionDown;
                            }
                            else
                                gd.m_cpNumber = null;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception ends the scan for the remaining devices, but the event below is
                    // still raised.
                    writeException(ex, " Disconnected", "");
                }
            }
            // Indiquer qu'un fournisseur s'est déconnecté
            if (m_DisconnectedEvent != null)
                m_DisconnectedEvent(guid);
        }

        /// <summary>
        /// Demarrage du thread de reconnexion automatique
        /// </summary>
        public void StartReconnectThread()
        {
            // Allows at most one reconnect thread. Shutdown clears the field, which allows a new
            // start afterwards.
            if (m_thReconnect != null)
                return;

            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::StartReconnectThread");
            try
            {
                m_thReconnect = new Thread(ReconnectThread);
                m_thReconnect.IsBackground = true;
                m_thReconnect.Start();
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex, true);
            }
        }

        /// <summary>
        /// Thread de reconnexion des devices en Timeout de Start
        /// </summary>
        public void ReconnectThread()
        {
            // The first scan runs 60 seconds after the start, and each later scan runs 60 seconds
            // after the previous one ends. A scan runs only while the status is EConnected: it
            // walks Devices by index under Devices.SyncRoot and retries every device whose last
            // error is EConnectionDown or EConnectionLost.
            Thread.Sleep(60000);

            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::ReconnectThread start");

            while (m_thReconnect.ThreadState == ThreadState.Running || m_thReconnect.ThreadState == ThreadState.Background)
            {
                try
                {
                    if (m_Status == EServerStatus.EConnected)
                    {
                        lock (Devices.SyncRoot)
                        {
                            for (int i = 0; i < Devices.Count; i++)
                            {
                                // si on sort de la boucle à cause du off
                                if (m_Status == EServerStatus.EDisconnected)
                                    return;

                                // Index access relies on Devices being a SortedList. Otherwise the
                                // cast throws, and the outer catch only traces it before the next
                                // minute.
                                IGenericDevice genericDevice = (IGenericDevice)((SortedList)Devices).GetByIndex(i);

                                // Devices in the forward-only or DNA-only service actions are
                                // never retried here.
                                if (genericDevice.m_currentAction == EDeviceAction.ServiceApi_OnlyForward ||
                                    genericDevice.m_currentAction == EDeviceAction.ServiceApi_OnlyDna)
                                    continue;

                                //test du launcher
                                if (genericDevice.m_LastError == EServerError.EConnectionDown || genericDevice.m_LastError == EServerError.EConnectionLost)
                                {
                                    // When the device has a provider number, supervisors are
                                    // restored as softphones, agents of one pbx type are simply
                                    // marked healthy, and other service devices are started. After
                                    // a start the loop waits up to 2 seconds for m_evtServiceCx,
                                    // plus 500 ms for two pbx types. For example, 10 such devices
                                    // keep the lock for up to about 25 seconds of waiting.
                                    if (genericDevice.m_cpNumber != null)
                                    {
                                        if (genericDevice.m_DeviceType == EServiceDeviceType.SUPERVISOR)
                                        {
                                            ((IGenericMonitor)this).RestoreSoftphoneMonitor(genericDevice.m_Device);
                                        }
                                        else if (genericDevice.m_DeviceType != EServiceDeviceType.NOSERVICE)
                                        {
                                            if (genericDevice.m_DeviceType == EServiceDeviceType.AGENT && genericDevice.m_pbxType == EPbxType.Mitel)
                                                genericDevice.m_LastError = EServerError.ENoError;
                                            else
                                            {
                                                StartMonitor(genericDevice);
                                                m_evtServiceCx.WaitOne(2000, false);

                                                if (genericDevice.m_pbxType == EPbxType.BriTell || genericDevice.m_pbxType == EPbxType.NoProvider)
                                                    Thread.Sleep(500);
                                            }
                                        }

                                    }
                                    else
                                    {
                                        // Without a provider number, StartMonitor may bind one.
                                        // The pause is taken only if the device has a provider
                                        // afterwards.
                                        if (genericDevice.m_DeviceType == EServiceDeviceType.SUPERVISOR)
                                        {
                                            ((IGenericMonitor)this).RestoreSoftphoneMonitor(genericDevice.m_Device);
                                        }
                                        else if (genericDevice.m_DeviceType == EServiceDeviceType.NOSERVICE)
                                            continue;
                                        else
                                        {
                                            StartMonitor(genericDevice);
                                        }

                                        if (genericDevice.m_cpNumber != null)
                                        {
                                            m_evtServiceCx.WaitOne(2000, false);

                                            if (genericDevice.m_pbxType == EPbxType.BriTell || genericDevice.m_pbxType == EPbxType.NoProvider)
                                                Thread.Sleep(500);
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
                catch(Exception ex)
                {
                    // A failure is only traced; the thread sleeps and scans again.
                    TWS_Logger.ClTrace.WriteLine("CGenericMonitor::ReconnectThread error : {0}", ex.Message);
                }

                Thread.Sleep(60000);
            }
        }

        /// <summary>
        /// Redémarrage des devices surveillés
        /// </summary>
        public void RestartMonitoredDevice(string cpNumber)
        {
            // Restarts the devices of one provider, or of all providers when cpNumber is null, one
            // device at a time under Devices.SyncRoot. During the scan m_Status is EConnecting, so
            // StopMonitor(string) and ResetMonitor(string) return EInvalidState and
            // ReconnectThread skips its scans until the status is set back to EConnected at the
            // end.
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::RestartMonitoredDevice number: {0}", cpNumber);

            try
            {
                lock (Devices.SyncRoot)
                {
                    try
                    {
                        EError res;
                        //Parcourt des devices
                        foreach (DictionaryEntry de in Devices)
                        {
                            // If Shutdown sets EDisconnected between two devices, this returns at
                            // once and skips the EConnected assignment below.
                            if (m_Status == EServerStatus.EDisconnected)
                                return;

                            //Passage en retar pour ne pas rester en tache de fond
                            // Ce thread est lance tant qu'il reste des devices dont le demarrage
                            // a echoue pour cause de connexion reseau non fonctionnelle
                            m_Status = EServerStatus.EConnecting;
                            try
                            {
                                IGenericDevice gd = (IGenericDevice)de.Value;

                                // The event is cleared before each device, so a signal left over
                                // from an earlier device cannot end this device's wait early.
                                m_evtServiceCx.Reset();

                                // Devices match on their provider's m_Id, compared
                                // case-sensitively. Devices with no provider match only when
                                // cpNumber is null.
                                if (cpNumber == null || (((CGenericDevice)de.Value).m_provider != null && cpNumber == ((CGenericDevice)de.Value).m_provider.m_Id))
                                {
                                    // Supervisors go through RestoreSoftphoneMonitor via the
                                    // IGenericMonitor cast; other devices go through
                                    // StartAdminMonitor with no provider filter.
                                    if (gd.m_DeviceType != EServiceDeviceType.SUPERVISOR)
                                        res = StartAdminMonitor((IGenericDevice)de.Value);
                                    else
                                        res = ((IGenericMonitor)this).RestoreSoftphoneMonitor(gd.m_Device);

                                    // on finit de démarrer le monitoring du provider
                                    if (res == EError.ENoError)
                                    {
                                        // The 2-second wait and the extra pause happen only after
                                        // a successful start, so devices that fail to start do not
                                        // slow the scan.
                                        m_evtServiceCx.WaitOne(2000, false);
                                        if (gd.m_pbxType == EPbxType.BriTell || gd.m_pbxType == EPbxType.NoProvider)
                                            Thread.Sleep(500);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failure on one device is logged and the loop goes on with the
                                // next device.
                                TWS_Logger.CLogger.Error(ex, true);
                                TWS_Logger.ClTrace.WriteLine("CGenericMonitor::RestartMonitoredDevice ERROR : "); ;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        writeException(ex, "CGenericMonitor.Start ", "");
                    }
                    m_Status = EServerStatus.EConnected;
                }
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex, true);
                TWS_Logger.ClTrace.WriteLine("CGenericMonitor::RestartMonitoredDevice ERROR ");
            }
        }

        public void SendMailOnProviderConnected(int id)
        {
            object genProvider = genericProvider[id];
        }

        public void SendMailOnProviderDisconnected(int id)
        {
            object genProvider = genericProvider[id];
        }

        /// <summary>
        /// Arrête la surveillance d'un device.
        /// </summary>
		/// <param name="szDeviceGuid">Le guid du device</param>
        /// <returns></returns>
        public EError StopDeviceMonitor(string szDeviceGuid)
        {
            // Stops and removes every device whose m_DeviceGuid matches, scanning from the last
            // index down so that Remove does not shift the indexes still to visit. For example,
            // with 5 devices and a match at index 3, indexes 2, 1 and 0 keep their entries. The
            // result is that of the last StopMonitor, or ENoError when nothing matched.
            EError eError = EError.ENoError;

            try
            {
                TWS_Logger.ClTrace.WriteLine("CGenericMonitor::StopDeviceMonitor  {0}", szDeviceGuid);

                //A chaud arrêt de la surveillance du device CG
                lock (Devices)
                {
                    for (int i = Devices.Count - 1; i >= 0; i--)
                    {
                        IGenericDevice gd = (IGenericDevice)Devices.GetByIndex(i);
                        if (gd.m_DeviceGuid == szDeviceGuid)
                        {
                            eError = StopMonitor(gd);
                            Devices.Remove(gd.m_Device);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                writeException(ex, "CGenericMonitor.StopDeviceMonitor ", string.Empty);
                return EError.EException;
            }
            return eError;
        }

        /// <summary>
        /// Arrête la surveillance d'un user.
        /// </summary>
		/// <param name="szUserGuid">Le guid du user</param>
        /// <param name="update"></param>
        /// <returns></returns>
        public EError StopUserMonitor(string szUserGuid, bool update = false)
        {
            // The same backward scan, for the devices of one user. With update true, a device
            // keeps running if the user's current record still owns its number on a compatible pbx
            // link and has no unsupervised softphone; otherwise it is stopped and removed.
            EError eError = EError.ENoError;

            try
            {
                TWS_Logger.ClTrace.WriteLine("CGenericMonitor::StopUserMonitor  {0}", szUserGuid);

                //A chaud arrêt de la surveillance du device CG
                lock (Devices)
                {
                    for (int i = Devices.Count - 1; i >= 0; i--)
                    {
                        IGenericDevice gd = (IGenericDevice)Devices.GetByIndex(i);

                        if (gd.m_UserGuid == szUserGuid)
                        {
                            if (update)
                            {
                                var contact = TWS_Context.CContext.Database.Queryable<DorsaLix.CContact>().FirstOrDefault(t => t.Guid == szUserGuid);
                                // A device is kept only when all of these hold: the contact exists
                                // and has devices, one of them has this number, one has an empty
                                // pbx link or one equal to the device's m_cpNumber ignoring case,
                                // and none is IsSoftphoneNotSupervised. update is overwritten, so
                                // once one device fails this test, every later device in the scan
                                // is stopped without being checked.
                                if (contact == null || contact.Devices == null || contact.Devices.Count == 0 || !contact.Devices.Any(d => d.Number == gd.m_Device) || (!contact.Devices.Any(d => string.IsNullOrEmpty(d.PbxLinkGuid) || d.PbxLinkGuid.ToLower() == gd.m_cpNumber.ToLower()) || contact.Devices.Any(t => t.IsSoftphoneNotSupervised)))
                                    update = false;
                            }

                            if (!update)
                            {
                                eError = StopMonitor(gd);
                                Devices.Remove(gd.m_Device);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                writeException(ex, "CGenericMonitor.StopUserMonitor ", string.Empty);
                return EError.EException;
            }
            return eError;
        }

        /// <summary>
        /// Démarre la surveillance d'une presence TMA.
        /// </summary>
        /// <param name="szDevice">Le device</param>
        /// <param name="intercomGuid">Le group</param>
        /// <param name="deviceType">Le type</param>
        /// <returns></returns>
        public EError StartSupervisorMonitor(string szDevice, string intercomGuid, EServiceDeviceType deviceType)
        {
            // Creates the device with the requested type when it is unknown and tags it with
            // intercomGuid in supervisorGuid, which StopSupervisorMonitor matches on. It starts
            // the device only when newly created; an existing device is retagged but not
            // restarted.
            bool bStart = false;

            lock (this)
            {
                try
                {
                    TWS_Logger.ClTrace.WriteLine("CGenericMonitor::StartSupervisorMonitor {0}", szDevice);

                    IGenericDevice gd = (IGenericDevice)Devices[szDevice];

                    if (gd == null)
                    {
                        CGenericApplication application = new CGenericApplication((IGenericMonitor)this, m_genericEventProvider);
                        gd = Devices.createDevice(szDevice, m_domain, deviceType, ref application);
                        bStart = true;
                    }
                    else
                        gd.getMyProperties();

                    gd.supervisorGuid = intercomGuid;

                    if (bStart)
                        ((IGenericMonitor)this).StartMonitor(gd);
                }
                catch (Exception ex)
                {
                    writeException(ex, "CGenericMonitor.StartSupervisorMonitor ", szDevice);
                    return EError.EException;
                }
            }
            return EError.ENoError;
        }

        /// <summary>
        /// Arrête la surveillance des divers devices d'un user particulier.
        /// </summary>
        /// <param name="szIntercomGuid">Le MWI guid</param>
        /// <returns></returns>
        public EError StopSupervisorMonitor(string szIntercomGuid)
        {
            // Stops and removes every device whose supervisorGuid equals the argument, scanning
            // backward as StopDeviceMonitor does.
            EError eError = EError.ENoError;

            try
            {
                TWS_Logger.ClTrace.WriteLine("CGenericMonitor::StopSupervisorMonitor {0}", szIntercomGuid);

                //A chaud arrêt de la surveillance du device CG
                lock (Devices)
                {
                    for (int i = Devices.Count - 1; i >= 0; i--)
                    {
                        IGenericDevice gd = (IGenericDevice)Devices.GetByIndex(i);
                        if (gd.supervisorGuid == szIntercomGuid)
                        {
                            eError = StopMonitor(gd);
                            Devices.Remove(gd.m_Device);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                writeException(ex, "CGenericMonitor.StopSupervisorMonitor ", string.Empty);
                return EError.EException;
            }
            return eError;
        }

        /// <summary>
        /// Démarre la surveillance d'un device pour MSR.
        /// </summary>
        /// <param name="szApp">Alerte Application</param>
        /// <param name="szDevice">Le device</param>
        /// <returns></returns>
        public EError StartSIPMonitorForMSR(string szApp, string szDevice)
        {
            // Creates an SIP_MSR device when the number is unknown and starts it through
            // StartMonitorOnly; an existing device is only refreshed.
            bool bStart = false;

            lock (this)
            {
                try
                {
                    TWS_Logger.ClTrace.WriteLine("CGenericMonitor::StartSIPMonitorForMSR {0}", szDevice);
                    IGenericDevice gd = (IGenericDevice)Devices[szDevice];

                    if (gd == null)
                    {
                        CGenericApplication application = new CGenericApplication((IGenericMonitor)this, m_genericEventProvider);
                        gd = Devices.createDevice(szDevice, m_domain, EServiceDeviceType.SIP_MSR, ref application);
                        bStart = true;
                    }
                    else
                        gd.getMyProperties();

                    if (bStart)
                        ((IGenericMonitor)this).StartMonitorOnly(gd);
                }
                catch (Exception ex)
                {
                    writeException(ex, "CGenericMonitor.StartSIPMonitorForMSR ", szDevice);
                    return EError.EException;
                }
            }
            return EError.ENoError;
        }

        /// <summary>
        /// Démarre la surveillance d'un device pour le serveur TSupervisorManagementServer.
        /// </summary>
        /// <param name="szApp">Alerte Application</param>
        /// <param name="szDevice">Le device</param>
        /// <param name="szAlertIp">Ip du client à prévenir du résultat</param>
        /// <param name="iAlertPort">Port du client à prévenir du résultat</param>
        /// <param name="iAlertType">Alerte Type</param>
        /// <returns></returns>
        public EError WebStartSupervisorMonitor(string szApp, string szDevice, string szAlertIp, int iAlertPort, int iAlertType)
        {
            lock (this)
            {
                try
                {
                    TWS_Logger.ClTrace.WriteLine("CGenericMonitor::WebStartSupervisorMonitor  {0}  {1}  {2}  {3}", m_domain.Name, szDevice, szAlertIp, iAlertPort);
                }
                catch (Exception ex)
                {
                    writeException(ex, "CGenericMonitor.WebStartSupervisorMonitor ", szDevice);
                    return EError.EException;
                }
            }
            return EError.ENoError;
        }

        /// <summary>
        /// Arrête la surveillance d'un device pour le serveur TSupervisorManagementServer.
        /// </summary>
        /// <param name="szApp">Alerte Application</param>
        /// <param name="szDevice">Le device</param>
        /// <param name="szIpClient">Ip du client à prévenir du résultat</param>
        /// <param name="iPort">Port du client à prévenir du résultat</param>
        /// <returns></returns>
        public EError WebStopSupervisorMonitor(string szApp, string szDevice, string szIpClient, int iPort)
        {
            lock (this)
            {
                try
                {
                    TWS_Logger.ClTrace.WriteLine("CGenericMonitor::WebStopSupervisorMonitor  {0}  {1}  {2}  {3}", m_domain.Name, szDevice, szIpClient, iPort);

                    foreach (DictionaryEntry entry in Devices)
                    {
                    }
                }
                catch (Exception ex)
                {
                    writeException(ex, "CGenericMonitor.WebStopSupervisorMonitor ", szDevice);
                    return EError.EException;
                }
            }
            return EError.ENoError;
        }

        /// <summary>
        /// Démarre la surveillance d'un poste.
        /// </summary>
        /// <param name="szDevice">Le queue device</param>
        /// <param name="queueGuid">Le queue guid</param>
        /// <param name="deviceType">Le type</param>
        /// <returns></returns>
        public EError StartQueueMonitor(string szDevice, string queueGuid, EServiceDeviceType deviceType)
        {
            bool bStart = false;

            lock (this)
            {
                try
                {
                    //Check queue not already monitored as a user
                    var contact = TWS_Context.CContext.Database.Queryable<DorsaLix.CContact>().FirstOrDefault(t => t.IsUser == true && t.DomainGuid == m_domain.Guid && t.Devices.Any(d => d.Number == szDevice));

                    // If any user contact of this domain owns the number, no queue device is
                    // created or changed, and ENoError is returned.
                    if (contact != null) // Cas limite: pb de synchronisation avec connectedUsers dans CGenericConnection.updateQueueInfo
                    {
                        TWS_Logger.ClTrace.WriteLine("CGenericMonitor::StartQueueMonitor {0} device is user don't start Monitor only bind connections", szDevice);
                        return EError.ENoError;
                    }

                    TWS_Logger.ClTrace.WriteLine("CGenericMonitor::StartQueueMonitor {0} as type {1}", szDevice, deviceType.ToString());

                    // The SOFTPHONE branch. An existing device is forced to SOFTPHONE, and a
                    // device with no user gets the queue guid as its user guid and reloads its
                    // applications. Devices of one pbx type are not started but are marked
                    // healthy, matching StopQueueMonitor, which does not stop that type.
                    if (deviceType == EServiceDeviceType.SOFTPHONE)
                    {
                        IGenericDevice gd = (IGenericDevice)Devices[szDevice];

                        if (gd == null)
                        {
                            CGenericApplication application = new CGenericApplication((IGenericMonitor)this, m_genericEventProvider);
                            gd = Devices.createDevice(szDevice, m_domain, EServiceDeviceType.SOFTPHONE, ref application);
                            bStart = true;
                        }
                        else
                        {
                            gd.m_DeviceType = EServiceDeviceType.SOFTPHONE;
                            gd.getMyProperties();
                        }

                        gd.queueGuid = queueGuid;
                        if (gd.m_UserGuid == null)
                        {
                            gd.m_UserGuid = queueGuid;
                            (gd as CGenericDevice).getMyApplications();
                        }

                        if (gd.m_pbxType != EPbxType.Mitel)
                        {
                            if (bStart)
                                ((IGenericMonitor)this).StartMonitor(gd);
                        }
                        else
                            gd.m_LastError = EServerError.ENoError;

                    }
                    else if (deviceType == EServiceDeviceType.SUPERVISOR)
                    {
                        // The SUPERVISOR and AGENT branches differ from SOFTPHONE only in keeping
                        // the device's type and not reloading applications. Any other deviceType
                        // does nothing and returns ENoError.
                        IGenericDevice gd = (IGenericDevice)Devices[szDevice];

                        if (gd == null)
                        {
                            CGenericApplication application = new CGenericApplication((IGenericMonitor)this, m_genericEventProvider);
                            gd = Devices.createDevice(szDevice, m_domain, EServiceDeviceType.SUPERVISOR, ref application);
                            bStart = true;
                        }
                        else
                            gd.getMyProperties();

                        gd.queueGuid = queueGuid;
                        if (gd.m_UserGuid == null)
                        {
                            gd.m_UserGuid = queueGuid;
                        }

                        if (bStart)
                            ((IGenericMonitor)this).StartMonitor(gd);
                    }
                    else if (deviceType == EServiceDeviceType.AGENT)
                    {
                        IGenericDevice gd = (IGenericDevice)Devices[szDevice];

                        if (gd == null)
                        {
                            CGenericApplication application = new CGenericApplication((IGenericMonitor)this, m_genericEventProvider);
                            gd = Devices.createDevice(szDevice, m_domain, EServiceDeviceType.AGENT, ref application);
                            bStart = true;
                        }
                        else
                            gd.getMyProperties();

                        gd.queueGuid = queueGuid;
                        if (gd.m_UserGuid == null)
                        {
                            gd.m_UserGuid = queueGuid;
                        }

                        if (bStart)
                            ((IGenericMonitor)this).StartMonitor(gd);
                    }
                    
                }
                catch (Exception ex)
                {
                    writeException(ex, "CGenericMonitor.StartQueueMonitor ", szDevice);
                    return EError.EException;
                }
            }
            return EError.ENoError;
        }

        /// <summary>
        /// Démarre la surveillance d'un poste.
        /// </summary>
        /// <param name="phoneQueue">Le queue </param>
        /// <returns></returns>
        public EError StartQueueMonitor(DorsaLix.CPhoneQueue phoneQueue)
        {
            bool bStart = false;

            lock (this)
            {
                try
                {
                    //Check queue not already monitored as a user
                    var contact = TWS_Context.CContext.Database.Queryable<DorsaLix.CContact>().FirstOrDefault(t => t.IsUser == true && t.DomainGuid == m_domain.Guid && t.Devices.Any(d => d.Number == phoneQueue.Device.Number));

                    if (contact != null) // Cas limite: pb de synchronisation avec connectedUsers dans CGenericConnection.updateQueueInfo
                    {
                        TWS_Logger.ClTrace.WriteLine("CGenericMonitor::StartQueueMonitor {0} device is user don't start Monitor only bind connections", phoneQueue.Device.Number);
                        return EError.ENoError;
                    }

                    // Unlike the string overload, there is no per-type branch and no pbx-type
                    // exception: a new device is always started, and the queue guid becomes the
                    // user guid when none is set.
                    IGenericDevice gd = (IGenericDevice)Devices[phoneQueue.Device.Number];

                    if (gd == null)
                    {
                        
                        CGenericApplication application = new CGenericApplication((IGenericMonitor)this, m_genericEventProvider);
                        gd = Devices.createDevice(phoneQueue, m_domain, ref application);
                        bStart = true;
                    }
                    else
                        gd.getMyProperties();

                    gd.queueGuid = phoneQueue.Guid;

                    if ( gd.m_UserGuid == null )
                        gd.m_UserGuid = phoneQueue.Guid;

                    if (bStart)
                        ((IGenericMonitor)this).StartMonitor(gd);
                }
                catch (Exception ex)
                {
                    writeException(ex, "CGenericMonitor.StartQueueMonitor ", phoneQueue.Device.Number);
                    return EError.EException;
                }
            }
            return EError.ENoError;
        }

        /// <summary>
        /// Arrêt de la surveillance des différents devices composant une queue.
        /// </summary>
        /// <param name="szQueueGuid">Le queue guid</param>
        /// <returns></returns>
        public EError StopQueueMonitor(string szQueueGuid)
        {
            // Removes every device bound to the queue, scanning backward. Devices of the pbx type
            // that StartQueueMonitor never starts are removed without StopMonitor, and the result
            // is that of the last StopMonitor.
            EError eError = EError.ENoError;

            try
            {
                TWS_Logger.ClTrace.WriteLine("CGenericMonitor::StopQueueMonitor {0}", szQueueGuid);

                //A chaud arrêt de la surveillance du device CG
                lock (Devices)
                {
                    for (int i = Devices.Count - 1; i >= 0; i--)
                    {
                        IGenericDevice gd = (IGenericDevice)Devices.GetByIndex(i);
                        if (gd.queueGuid == szQueueGuid)
                        {
                            if (gd.m_pbxType != EPbxType.Mitel)
                            {
                                eError = StopMonitor(gd);
                            }
                            Devices.Remove(gd.m_Device);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                writeException(ex, "CGenericMonitor.StopSupervisorMonitor ", string.Empty);
                return EError.EException;
            }
            return eError;
        }

        /// <summary>
        /// Démarre la surveillance d'un callbback device.
        /// </summary>
        /// <param name="szDevice">Le device</param>
        /// <param name="callbackDeviceGuid">Le callback guid</param>
        /// <param name="deviceType">Le type</param>
        /// <returns></returns>
        public EError StartCallbackDeviceMonitor(string szDevice, string callbackDeviceGuid, EServiceDeviceType deviceType)
        {
            bool bStart = false;

            lock (this)
            {
                try
                {
                    TWS_Logger.ClTrace.WriteLine("CGenericMonitor::StartCallbackDeviceMonitor {0}", szDevice);

                    // Only SUPERVISOR is handled: a new device is created and started, and an
                    // existing one is refreshed. Other types return ENoError without any action.
                    if (deviceType == EServiceDeviceType.SUPERVISOR)
                    {
                        IGenericDevice gd = (IGenericDevice)Devices[szDevice];

                        if (gd == null)
                        {
                            CGenericApplication application = new CGenericApplication((IGenericMonitor)this, m_genericEventProvider);
                            gd = Devices.createDevice(szDevice, m_domain, EServiceDeviceType.SUPERVISOR, ref application);
                            bStart = true;
                        }
                        else
                            gd.getMyProperties();

                        if (bStart)
                            ((IGenericMonitor)this).StartMonitor(gd);
                    }
                }
                catch (Exception ex)
                {
                    writeException(ex, "CGenericMonitor.StartCallbackDeviceMonitor ", szDevice);
                    return EError.EException;
                }
            }
            return EError.ENoError;
        }

        /// <summary>
        /// Signal de mise à jour des caches de domaine
        /// </summary>
		public void SomethingsCacheUPDATE()
        {
            // Refreshes each device's m_intercomGroups from the authorisation controller, skipping
            // devices without a user guid. It then calls the AutoStartDevicesForIntercomGroup hook
            // outside the lock; the base hook is empty.
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::SomethingsCacheUPDATE");

            lock (Devices)
            {
                int Count = Devices.Count - 1;
                for (int i = Count; i >= 0; i--)
                {
                    CGenericDevice gd = (CGenericDevice)Devices.GetByIndex(i);
                    if (gd != null && gd.m_UserGuid != null)
                    {
                        gd.m_intercomGroups = TWS_Context.CContext.Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(gd.m_UserGuid, EGuidType.Something);
                    }
                }
            }

            // Re-execution du AutoStart pour CG dont l'intercomGuid vient de changer
            AutoStartDevicesForIntercomGroup();
        }

        /// <summary>
        /// Récupère un device en fonciton de son numéro.
        /// </summary>
		/// <param name="szDevice">Le device</param>
        /// <returns></returns>
        public IGenericDevice GetDevice(string szDevice)
        {
            // A plain indexer lookup that never creates a device. GetGenericDevice is the variant
            // that creates a NOSERVICE device for an unknown number.
            return (IGenericDevice)Devices[szDevice];
        }

        #region Device interface

        public EError AlternateCall(string szActiveCall, string szActiveDev, string szHeldCall, string szHeldDev)
        {
            // Every method in this region follows one pattern: look the device up by number
            // without creating it, forward the call, and return ECTINoSuchDevice when the device
            // is not monitored. Here only the active device is looked up, and it receives both
            // call ids.
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::AlternateCall szActiveCall={0}  szActiveDev={1}", szActiveCall, szActiveDev);
            IGenericDevice gd = GetDevice(szActiveDev);
            if (gd != null)
            {
                return gd.AlternateCall(szActiveCall, szHeldCall);
            }
            return EError.ECTINoSuchDevice;
        }

        public EError AlternateCallActive(string szDevice)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::AlternateCallActive szDevice={0}", szDevice);
            IGenericDevice gd = GetDevice(szDevice);
            if (gd != null)
            {
                return gd.AlternateCallActive();
            }
            return EError.ECTINoSuchDevice;
        }

        public EError RejectOfferingCall(string szCall, string szDevice)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::RejectOfferingCall szCall= {0} szDevice= {1}", szCall, szDevice);
            IGenericDevice gd = GetDevice(szDevice);
            if (gd != null)
            {
                return gd.RejectOfferingCall(szCall);
            }
            return EError.ECTINoSuchDevice;
        }

        public EError AcceptOfferingCall(string szCall, string szDevice)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::AcceptOfferingCall: {0} on {1}", szCall, szDevice);
            IGenericDevice gd = GetDevice(szDevice);
            if (gd != null)
            {
                return gd.AcceptOfferingCall(szCall);
            }
            return EError.ECTINoSuchDevice;
        }

        public EError AcceptOfferingCallWithForwardInfo(string szCall, string szDevice, string szForwardNumber, int delay)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::AcceptOfferingCallWithForwardInfo {0} on {1} to {2}", szCall, szDevice, szForwardNumber);
            IGenericDevice gd = GetDevice(szDevice);
            if (gd != null)
            {
                return gd.AcceptOfferingCallWithForwardInfo(szCall, szForwardNumber, delay);
            }
            return EError.ECTINoSuchDevice;
        }

        public EError AnswerCall(string szCall, string szDevice)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::AnswerCall szCall={0}  szDevice={1}", szCall, szDevice);
            // A null call id is refused before the lookup.
            if (szCall == null)
                return EError.EInvalidParameter;
            IGenericDevice gd = GetDevice(szDevice);
            if (gd != null)
            {
                return gd.AnswerCall(szCall);
            }
            return EError.ECTINoSuchDevice;
        }

        public EError AnswerCallQueued(string szDevice)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::AnswerCallQueued szDevice={0}", szDevice);
            IGenericDevice gd = GetDevice(szDevice);
            if (gd != null)
            {
                return gd.AnswerCallQueued();
            }
            return EError.ECTINoSuchDevice;
        }

        public EError AutoAnswerCallFrom(string szDevice, string szFrom)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::AutoAnswerCallFrom szDevice={0}  szFrom={1}", szDevice, szFrom);
            IGenericDevice gd = GetDevice(szDevice);
            if (gd != null)
            {
                return gd.AutoAnswerCallFrom(szFrom);
            }
            return EError.ECTINoSuchDevice;
        }

        public EError AutoAnswerCallFrom2(string szDevice, string szFrom, string szCaller)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::AutoAnswerCallFrom2 szDevice={0}  szFrom={1}", szDevice, szFrom);
            IGenericDevice gd = GetDevice(szDevice);
            if (gd != null)
            {
                return gd.AutoAnswerCallFrom2(szFrom, szCaller);
            }
            return EError.ECTINoSuchDevice;
        }

        public EError ClearConnectionActive(string szDevice)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::ClearConnectionActive szDevice={0}", szDevice);
            IGenericDevice gd = GetDevice(szDevice);
            if (gd != null)
            {
                return gd.ClearConnectionActive();
            }
            return EError.ECTINoSuchDevice;
        }

        public EError ClearConnection(string szCall, string szDevice)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::ClearConnection szCall={0}  szDevice={1}", szCall, szDevice);
            IGenericDevice gd = GetDevice(szDevice);
            if (gd != null)
            {
                return gd.ClearConnection(szCall);
            }
            return EError.ECTINoSuchDevice;
        }

        public EError ConferenceClearConnection(string szCall, string szDevice, string szOtherDevice)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::ConferenceClearConnection szCall={0}  szDevice={1}  szOtherDevice={2}", szCall, szDevice, szOtherDevice);
            IGenericDevice gd = GetDevice(szDevice);
            if (gd != null)
            {
                return gd.ConferenceClearConnection(szCall, szOtherDevice);
            }
            return EError.ECTINoSuchDevice;
        }

        public EError ConferenceCall(string szActiveCall, string szActiveDev, string szHeldCall, string szHeldDev)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::ConferenceCall szActiveCall={0}  szActiveDev={1}", szActiveCall, szActiveDev);
            IGenericDevice gd = GetDevice(szActiveDev);
            if (gd != null)
            {
                return gd.ConferenceCall(szActiveCall, szHeldCall);
            }
            return EError.ECTINoSuchDevice;
        }

        public EError ConferenceCallActive(string szDevice)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::ConferenceCallActive szDevice={0}", szDevice);
            IGenericDevice gd = GetDevice(szDevice);
            if (gd != null)
            {
                return gd.ConferenceCallActive();
            }
            return EError.ECTINoSuchDevice;
        }

        public EError ConsultationCall(string szCall, string szDevice, string szTo)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::ConsultationCall szDevice={0}  szTo={1}", szDevice, szTo);
            IGenericDevice gd = GetDevice(szDevice);
            if (gd != null)
            {
                // The destination is stored before dialling, so Bis and GetBisNumber can reuse it
                // whether or not the consultation succeeds.
                gd.m_lastCalledNumber = szTo;
                return gd.ConsultationCall(szCall, szTo, false);
            }
            return EError.ECTINoSuchDevice;
        }

        public EError ConsultationCallActive(string szDevice, string szTo)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::ConsultationCallActive szDevice={0}", szDevice);
            IGenericDevice gd = GetDevice(szDevice);
            if (gd != null)
            {
                return gd.ConsultationCallActive(szTo);
            }
            return EError.ECTINoSuchDevice;
        }

        public EError DivertCall(string szCall, string szDevice, string szTo)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::DivertCall szDevice={0}  szTo={1}", szDevice, szTo);
            IGenericDevice gd = GetDevice(szDevice);
            if (gd != null)
            {
                return gd.DivertCall(szCall, szTo);
            }
            return EError.ECTINoSuchDevice;
        }

        public EError DivertCallFromQueue(string szCall, string szQueue, string szTo)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::DivertCallFromQueue szQueue={0}  szTo={1}", szQueue, szTo);
            // When the target is the queue device's own number, the call is answered on that
            // device instead of being diverted.
            IGenericDevice gd = GetDevice(szQueue);
            GetDevice(szTo);
            if (gd != null)
            {
                if (gd.m_Device != szTo)
                {
                    return gd.DivertCallFromQueue(szCall, szTo);
                }
                else
                    return gd.AnswerCall(szCall);
            }

            return EError.ECTINoSuchDevice;
        }

        public EError DivertCallActive(string szDevice, string szTo)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::DivertCallActive szDevice={0}  szTo={1}", szDevice, szTo);
            IGenericDevice gd = GetDevice(szDevice);
            if (gd != null)
            {
                return gd.DivertCallActive(szTo);
            }
            return EError.ECTINoSuchDevice;
        }

        public EError DivertCallQueued(string szDevice, string szTo)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::DivertCallQueued szDevice={0}", szDevice);
            IGenericDevice gd = GetDevice(szDevice);
            if (gd != null)
            {
                return gd.DivertCallQueued(szTo);
            }
            return EError.ECTINoSuchDevice;
        }

        public EError IntrudeConnectionActive(string szDevice)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::IntrudeConnectionActive szDevice={0}", szDevice);
            IGenericDevice gd = GetDevice(szDevice);
            if (gd != null)
            {
                return gd.IntrudeConnectionActive();
            }
            return EError.ECTINoSuchDevice;
        }

        public EError IntrudeConnection(string szCall, string szDevice)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::ClearConnection szCall={0}  szDevice={1}", szCall, szDevice);
            IGenericDevice gd = GetDevice(szDevice);
            if (gd != null)
            {
                return gd.IntrudeConnection(szCall);
            }
            return EError.ECTINoSuchDevice;
        }

        public EError HoldCall(string szCall, string szDevice)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::HoldCall szCall={0}  szDevice={1}", szCall, szDevice);
            IGenericDevice gd = GetDevice(szDevice);
            if (gd != null)
            {
                return gd.HoldCall(szCall);
            }
            return EError.ECTINoSuchDevice;
        }

        public EError HoldCallActive(string szDevice)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::HoldCallActive szDevice={0}", szDevice);
            IGenericDevice gd = GetDevice(szDevice);
            if (gd != null)
            {
                return gd.HoldCallActive();
            }
            return EError.ECTINoSuchDevice;
        }

        public EError MakeCallWithID(string szDevice, string szTo, string id)
        {
            return EError.ENotImplemented;
        }

        public EError MakeCall2WithIDForConference(string szDevice, string szTo, string id, bool enableMerge)
        {
            return EError.ENotImplemented;
        }

        public EError MakeCallTovmNumber(string szDevice)
        {
            IGenericDevice gd = GetDevice(szDevice);
            if (gd != null)
            {
                return gd.MakeCallTovmNumber();
            }
            return EError.ECTINoSuchDevice;
        }

        public EError MakeCall(string szDevice, string szTo)
        {
            IGenericDevice gd = (IGenericDevice)Devices[szDevice];

            // Destinations longer than 20 characters are refused before the device lookup: 21
            // characters gives EOperationForbidden, while 20 characters goes on. szTo must be
            // non-null, because Length is read without a check and there is no try here.
            if (szTo.Length > 20)
            {
                TWS_Logger.ClTrace.WriteLine("CGenericMonitor::MakeCall szDevice={0}  Recipient.Length>20 signed restricted", szDevice);
                return EError.EOperationForbidden;
            }

            if (gd != null)
            {
                gd.m_lastCalledNumber = szTo;
                return gd.MakeCall(szTo);
            }
            return EError.ECTINoSuchDevice;
        }

        public EError MakeCall2ForConference(string szDevice, string szTo, bool enableMerge)
        {
            return EError.ENotImplemented;
        }

        public virtual EError OpenMakeCall(string szDevice, string szTo)
        {
            EError nRet = EError.ENoError;

            // Uses GetGenericDevice, so an unknown number gets a NOSERVICE device instead of an
            // error. The last called number is stored after the call, whatever the result.
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::OpenMakeCall szDevice={0}", szDevice);

            if (szTo.Length > 20)
            {
                TWS_Logger.ClTrace.WriteLine("CGenericMonitor::OpenMakeCall szDevice={0}  Recipient.Length>20 signed restricted", szDevice);
                return EError.EOperationForbidden;
            }

            IGenericDevice gd = GetGenericDevice(szDevice);

            if (gd == null)
                return EError.ECTINoSuchDevice;

            nRet = gd.OpenMakeCall(szTo);
            gd.m_lastCalledNumber = szTo;

            return nRet;
        }

        /// <summary>
        /// Récupération du dernier numéro appelé.
        /// </summary>
		/// <param name="szDevice">Le numéro du device</param>
        /// <returns></returns>
        public string GetBisNumber(string szDevice)
        {
            // Returns null for an unmonitored device; otherwise returns the last number stored in
            // m_lastCalledNumber, for instance by MakeCall.
            IGenericDevice gd = (IGenericDevice)Devices[szDevice];

            if (gd != null)
                return gd.m_lastCalledNumber;

            return null;
        }

        /// <summary>
        /// Bis.
        /// </summary>
		/// <param name="szDevice">Le numéro du device</param>
        /// <returns></returns>
        public EError Bis(string szDevice)
        {
            // Redials m_lastCalledNumber through the device's own MakeCall, so the 20-character
            // check in this class's MakeCall is not applied.
            IGenericDevice gd = (IGenericDevice)Devices[szDevice];

            if (gd != null)
                return gd.MakeCall(gd.m_lastCalledNumber);
            return EError.ECTINoSuchDevice;
        }

        public EError MakeCallExt(string szDevice, string szTo, string suu, string callOrigin)
        {
            return EError.ECTINoSuchDevice;
        }


        public EError InterceptCall(string szDevice, string szTo)
        {
            IGenericDevice gd = GetDevice(szDevice);
            if (gd != null)
            {
                return gd.InterceptCall(szTo);
            }

            return EError.ECTINoSuchDevice;
        }

        public EError ReconnectCall(string szCall, string szDevice)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::ReconnectCall szCall={0}  szDevice={1}", szCall, szDevice);
            IGenericDevice gd = GetDevice(szDevice);
            if (gd != null)
            {
                return gd.ReconnectCall(szCall);
            }
            return EError.ECTINoSuchDevice;
        }

        public EError ReconnectCallActive(string szDevice)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::ReconnectCallActive szDevice={0}", szDevice);
            IGenericDevice gd = GetDevice(szDevice);
            if (gd != null)
            {
                return gd.ReconnectCallActive();
            }
            return EError.ECTINoSuchDevice;
        }

        public EError RetrieveCall(string szCall, string szDevice)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::RetrieveCall szCall={0}  szDevice={1}", szCall, szDevice);
            IGenericDevice gd = GetDevice(szDevice);
            if (gd != null)
            {
                return gd.RetrieveCall(szCall);
            }
            return EError.ECTINoSuchDevice;
        }

        public EError RetrieveCallHeld(string szDevice)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::RetrieveCallHeld szDevice={0}", szDevice);
            IGenericDevice gd = GetDevice(szDevice);
            if (gd != null)
            {
                return gd.RetrieveCallHeld();
            }
            return EError.ECTINoSuchDevice;
        }

        public EError SingleStepTransfer(string szCall, string szDevice, string szTo)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::SingleStepTransfer szCall={0}  szDevice={1}", szCall, szDevice);
            IGenericDevice gd = GetDevice(szDevice);
            if (gd != null)
            {
                return gd.SingleStepTransfer(szCall, szTo);
            }
            return EError.ECTINoSuchDevice;
        }

        public EError SingleStepTransferActive(string szDevice, string szTo)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::SingleStepTransferActive szDevice={0}", szDevice);
            IGenericDevice gd = GetDevice(szDevice);
            if (gd != null)
            {
                return gd.SingleStepTransferActive(szTo);
            }
            return EError.ECTINoSuchDevice;
        }

        public EError TransferCall(string szCall, string szDevice, string szHeldCall, string szHeldDev)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::TransferCall szCall={0}  szDevice={1}  szHeldCall={2}  szHeldDev={3}", szCall, szDevice, szHeldCall, szHeldDev);
            IGenericDevice gd = GetDevice(szDevice);
            if (gd != null)
            {
                return gd.TransferCall(szCall, szHeldCall);
            }
            return EError.ECTINoSuchDevice;
        }

        public EError TransferCallActive(string szDevice)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::TransferCallActive szDevice={0}", szDevice);
            IGenericDevice gd = GetDevice(szDevice);
            if (gd != null)
            {
                return gd.TransferCallActive();
            }
            return EError.ECTINoSuchDevice;
        }

        public EError ParkCall(string szCall, string szDevice, string szTo)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::ParkCall szCall={0}  szTo={1}", szCall, szTo);
            IGenericDevice gd = GetDevice(szDevice);
            if (gd != null)
            {
                return gd.ParkCall(szCall, szTo);
            }
            return EError.ECTINoSuchDevice;
        }

        public EError ParkCallActive(string szDevice, string szTo)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::ParkCallActive szDevice={0}", szDevice);
            IGenericDevice gd = GetDevice(szDevice);
            if (gd != null)
            {
                return gd.ParkCallActive(szTo);
            }
            return EError.ECTINoSuchDevice;
        }

        public EError SendFacility(string szDevice, string prefix, string szArg)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::SendFacility szDevice={0}  prefix={1}", szDevice, prefix);
            IGenericDevice gd = GetDevice(szDevice);
            if (gd != null)
            {
                return gd.SendFacility(prefix, szArg);
            }
            return EError.ECTINoSuchDevice;
        }

        public EError SetAgentState(string szDevice, string agentID, int state)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::SetAgentState szDevice={0}  state={1}", szDevice, state);
            IGenericDevice gd = GetDevice(szDevice);
            if (gd != null)
            {
                return gd.SetAgentState(agentID, state);
            }
            return EError.ECTINoSuchDevice;
        }

        public EError AgentLogin(string szDevice, string agentDevice, string agentID, string agentGroup, string password)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::AgentLogin szDevice={0}  agentID={1}", szDevice, agentID);
            IGenericDevice gd = GetDevice(szDevice);
            if (gd != null)
            {
                return gd.AgentLogin(agentDevice, agentID, agentGroup, password);
            }
            return EError.ECTINoSuchDevice;
        }

        public EError AgentLogout(string szDevice, string agentID, string password)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::AgentLogout szDevice={0}  agentID={1}", szDevice, agentID);
            IGenericDevice gd = GetDevice(szDevice);
            if (gd != null)
            {
                return gd.AgentLogout(agentID, password);
            }
            return EError.ECTINoSuchDevice;
        }

        public EError QueryDevice(string szDevice, short intFeature, out long Id)
        {
            // Id is zeroed first, so the out parameter is set on every path. A non-null number
            // goes through GetGenericDevice and is created as a NOSERVICE device if unknown; a
            // null number returns EOperationForbidden.
            Id = 0;
            if (szDevice != null)
            {
                TWS_Logger.ClTrace.WriteLine("CGenericMonitor::QueryDevice szDevice={0}", szDevice);
                return GetGenericDevice(szDevice).QueryDevice(intFeature, ref Id);
            }
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::QueryDevice szDevice=null");
            return EError.EOperationForbidden;
        }

        public DorsaLix.CForwardInfo QueryDeviceForwardInfo(string szDevice)
        {
            // Queries the device with feature code 2 and returns its m_ForwardInfo only when that
            // query gives ENoError; otherwise it returns null.
            DorsaLix.CForwardInfo ForwardInfo = null;

            if (szDevice != null)
            {
                TWS_Logger.ClTrace.WriteLine("CGenericMonitor::QueryDeviceForwardInfo szDevice={0}", szDevice);
                IGenericDevice gd = GetGenericDevice(szDevice);
                long Id = 0;

                if (gd != null && gd.QueryDevice(2, ref Id) == EError.ENoError)
                {
                    ForwardInfo = gd.m_ForwardInfo;
                }

                return ForwardInfo;
            }
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::QueryDeviceForwardInfo szDevice=null");
            return null;
        }

        public EError SnapshotDevice(string szDev)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::SnapshotDevice szDev={0}", szDev);
            IGenericDevice gd = GetDevice(szDev);
            if (gd != null)
            {
                return gd.SnapshotDevice();
            }
            return EError.ECTINoSuchDevice;
        }

        public EError SetForward(string szDevice, short intFeature, short intForwardType, string szForwardNum, out long Id)
        {
            // Resolves or creates the device through GetGenericDevice and forwards every argument.
            // Id is zeroed first, so the out parameter is set even when the device is missing.
            Id = 0;
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::SetForward device: {0} dest: {1}", szDevice, szForwardNum);
            IGenericDevice gd = GetGenericDevice(szDevice);

            if (gd == null)
                return EError.ECTINoSuchDevice;

            return gd.SetForward(intFeature, intForwardType, szForwardNum, ref Id);
        }

        private IGenericDevice GetGenericDevice(string szDevice)
        {
            // Unknown numbers become NOSERVICE devices, which Shutdown, Disconnected and
            // ReconnectThread skip. Known devices without a provider number look the provider up
            // again, which is the state that Disconnected leaves NOSERVICE devices in. The trace
            // shows -no cp- when no provider was found.
            IGenericDevice gd = GetDevice(szDevice);
            if (gd == null)
            {
                CGenericApplication application = new CGenericApplication(this as IGenericMonitor, m_genericEventProvider);
                gd = Devices.createDevice(szDevice, m_domain, EServiceDeviceType.NOSERVICE, ref application);
            }
            else if (string.IsNullOrEmpty(gd.m_cpNumber))
            { 
                (gd as CGenericDevice).getMyProvider();
            }

            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::GetGenericDevice   dev={0}   cp={1}", szDevice, gd?.m_cpNumber ?? "-no cp-");
            return gd;
        }

        public DorsaLix.CForwardInfo SetAllForwards(string szDevice, DorsaLix.CForwardInfo fwdToDelete, DorsaLix.CForwardInfo fwdToSet)
        {
            IGenericDevice gd = GetGenericDevice(szDevice);

            if (gd == null)
                return null;

            return gd.SetAllForwards(fwdToDelete, fwdToSet);
        }

        public EError SetMessageLight(string szDevice, bool bState)
        {
            IGenericDevice gd = GetGenericDevice(szDevice);

            if (gd == null)
                return EError.ECTINoSuchDevice;

            return gd.SetMessageLight(bState);
        }

        public EError ForwardUpdate(string szDevice)
        {
            // Unlike the forward setters, this uses GetDevice, so it never creates a device.
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::GetForwardList szDevice={0}", szDevice);
            IGenericDevice gd = GetDevice(szDevice);
            if (gd == null)
            {
                return EError.ECTINoSuchDevice;
            }

            return gd.ForwardUpdate();
        }

        #endregion

        #region WebClient functions

        /// <summary>
        /// Récupération de l'état agent via le user.
        /// </summary>
		/// <param name="szDevice">Le numéro du device</param>
        /// <returns></returns>
        public int QueryAgentState(string szDevice)
        {
            // Returns -1 for an unmonitored number. Otherwise it asks the device to query its
            // agent state and returns m_agentState as read after that call.
            IGenericDevice gd = (IGenericDevice)Devices[szDevice];
            if (gd != null)
            {
                IGenericDevice gg = GetDevice(szDevice);
                if (gg == null)
                {
                    return -1;
                }
				gg.QueryAgentState();
			}
            return gd != null ? gd.m_agentState : -1;
        }

        /// <summary>
        /// Récupération du numéro de mail box.
        /// </summary>
		/// <param name="szDevice">Le numéro du device</param>
        /// <returns></returns>
        public string GetDevicevmNumber(string szDevice)
        {
            IGenericDevice gd = (IGenericDevice)Devices[szDevice];

            if (gd != null)
                return gd.getMyVoiceMail();

            return null;
        }
     
        /// <summary>
        /// Envoi un message d'alerte via UDP
        /// </summary>
        /// <param name="szDevice">Le device</param>
        /// <param name="szSender">L'expediteur du message</param>
        /// <param name="szMessage">Le body du Message</param>
		/// <param name="App">L'application: pour affichage : VTI : User CTI : Device</param>
        public void WebClientSendUdpMessage(string szDevice, string szSender, string szMessage, string App)
        {
            // Uses an explicit Monitor.Enter and Monitor.Exit on this, the same lock as the lock
            // (this) methods. Every exception inside is caught, so Exit is reached. Unknown
            // devices are ignored silently.
            System.Threading.Monitor.Enter(this);
            try
            {
                IGenericDevice gd = (IGenericDevice)Devices[szDevice];
                if (gd != null)
                {
                    gd.WebClientSendUdpMessage(szSender, szMessage, App);
                }
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex, true);
            }
            System.Threading.Monitor.Exit(this);
        }
        #endregion

        #region device methods

        public EError ActionSendDTMFCallActive(string szDevice, string szDTMF)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::WebDTMF szDevice={0}", szDevice);
            // An exception from the device is logged and reported as ECTINoSuchDevice, the same
            // code as for an unknown number.
            try
            {
                IGenericDevice gd = (IGenericDevice)Devices[szDevice];
                if (gd != null)
                {
                    return gd.ActionSendDTMFCallActive(szDTMF);
                }
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex, true);
            }
            return EError.ECTINoSuchDevice;
        }

        public EError CallbackConnection(string szCall, string szDevice)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::CallbackConnection  szDevice={0}", szDevice);
            IGenericDevice gd = (IGenericDevice)Devices[szDevice];
            if (gd != null)
            {
                return gd.CallbackConnection(szCall);
            }
            // The method returns ECTINoSuchDevice only when the device is not monitored.
            return EError.ECTINoSuchDevice;
        }

        public EError CallbackConnectionActive(string szDevice)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::CallbackConnectionActive  szDevice={0}", szDevice);
            IGenericDevice gd = (IGenericDevice)Devices[szDevice];
            if (gd != null)
            {
                return gd.CallbackConnectionActive();
            }
            return EError.ECTINoSuchDevice;
        }

        public CGenericDeviceSet[] getMyDeviceSetList(string szDevice)
        {
            // Returns null for an unmonitored number.
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::getMyDeviceSetList  szDevice={0}", szDevice);
            IGenericDevice gd = (IGenericDevice)Devices[szDevice];

            if (gd != null)
                return gd.getMyDeviceSetList();

            return null;
        }

        public EError setMyActiveDeviceSet(string szDevice, string szId)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::setMyActiveDeviceSet  szDevice={0}", szDevice);
            IGenericDevice gd = (IGenericDevice)Devices[szDevice];
            if (gd != null)
            {
                return gd.setMyActiveDeviceSet(szId);
            }
            return EError.ECTINoSuchDevice;
        }

        public EError setMyActiveDeviceSetByName(string szDevice, string szName)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericMonitor::setMyActiveDeviceSetByName  szName={0}", szName);
            IGenericDevice gd = (IGenericDevice)Devices[szDevice];
            if (gd != null)
            {
                return gd.setMyActiveDeviceSetByName(szName);
            }
            return EError.ECTINoSuchDevice;
        }

        # endregion

        #region VOIP methods

        public virtual EError StartVoipMonitor(string szApp, string szDevice, string szIpVoice, int iPortVoice, string szCodec, int frameRate)
        {
            // The base implementation reports ENotImplemented; a derived monitor can override it.
            return EError.ENotImplemented;
        }

        #endregion

        #region VoIP use Cdevice in place of IGenericDevice

        /// <summary>
        /// The request-tracking members are no-ops in the base class: findDeviceRequestObject
        /// returns null, removeDeviceRequest does nothing, and waitResponseEvent returns
        /// ENotImplemented. They have an effect only where a derived class overrides them.
        /// </summary>
        public virtual void addDeviceRequest(Int64 requestId, CGenericDevice device)
        {
        }

        /// <summary>
        /// ajoute la requête à la liste de requêtes en cours
        /// </summary>
        /// <param name="request">
        /// requete A EXECUTER
        /// </param>
        public virtual void addDeviceRequest(Object request)
        {
        }

        /// <summary>
        /// Ajoute la requête à la liste de requêtes en cours
        /// </summary>
        /// <param name="requestId">
        /// Identifiant de requête
        /// </param>
        /// <param name="device">
        /// Device sur lequel la requête est envoyée
        /// </param>
		/// <param name="waitResponse">
		/// Indique l'utilisation d'un CManualResetEvent pour indiquer la reception de la réponse.
		/// </param>
        public virtual void addDeviceRequest(Int64 requestId, CGenericDevice device, bool waitResponse)
        {
        }

        /// <summary>
        /// Récupère la requête en fonction de son identifiant et de la plateforme
        /// </summary>
        /// <param name="requestId">
        /// Identifiant de la requête
        /// </param>
        /// <returns>
        /// La requête d'opération de service handling avec tous les paramètres
        /// </returns>
        public virtual object findDeviceRequestObject(Int64 requestId)
        {
            return null;
        }

        /// <summary>
        /// Retire la requête de service handling de la liste d'attente
        /// </summary>
        /// <param name="requestId">
        /// Identifiant de la requête
        /// </param>
        public virtual void removeDeviceRequest(Int64 requestId)
        {
        }

        public virtual EError waitResponseEvent(Int64 requestId)
        {
            return EError.ENotImplemented;
        }

        public virtual object getDeviceByNumber(string deviceNumber)
        {
            // Returns the GetDevice lookup typed as object, which is null when the number is
            // unmonitored.
            return GetDevice(deviceNumber);
        }
        #endregion

        public virtual void SendMessageEvent(string userGuid, string Class, string Application, string xmlEvent)
        {
            // Wraps the class, application and XML payload in a message event addressed to
            // userGuid, with an empty device guid and number, and sends it with false as the
            // second argument, where the voicemail notices pass true.
            CGenericMessageEvent cias = new CGenericMessageEvent(Class, Application, xmlEvent);
            CGenericEvent ce = new CGenericEvent(userGuid, string.Empty, string.Empty, cias);
            m_genericEventProvider.sendGenericEvent(ce, false);
        }

        /// <summary>
        /// Base hooks with no users and no auto-start behaviour. SomethingsCacheUPDATE calls
        /// AutoStartDevicesForIntercomGroup after it refreshes the groups.
        /// </summary>
        public virtual DataSet GetPbxUsers() { return null; }

        public virtual void AutoStartDevicesForIntercomGroup() { }

        public virtual void AutoStartDevicesForOneApplication(string appGuid) { }
    }
}
