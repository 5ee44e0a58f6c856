/*
 * Runs a per-call WCF service whose first constructed instance does a one-time static setup under
 * a lock: the factory, the remoting configuration, one shared monitor collection per telephony
 * protocol family and an event provider, which the parameterless constructor also wires to a
 * loopback socket client. Since PerCall gives every request a fresh instance, the per-user fields
 * (contact, device, protocol, current monitor) start empty each call. They are filled by
 * InitContext or InitContextByUserGuid, and then by an InitDeviceContext overload that maps the
 * device protocol to one of the static monitor collections. IsPhoneAuthorized relies on the
 * AllowAllDevices flag that InitContext sets for anonymous tokens.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Remoting;
using System.ServiceModel;
using System.Threading;

using Telvirex.TWS.GenericClass;
using Telvirex.TWS.Server.SocketsEx;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Factory;
using TWS_Logger;

namespace SytaTec
{
    #region class ToolkitWebSvc

    [ServiceBehavior(Namespace = "www.toolkit.example", InstanceContextMode = InstanceContextMode.PerCall)]
    public partial class SytaTec : IToolkitWebSvc
    {
        #region attributs

        /// <summary>
        /// Shared by all instances; both constructors set it to the loopback address during the
        /// one-time setup.
        /// </summary>
        private static string TrustedAddress;
        /// <summary>
        /// Read by OnMonitorFaulted to build a replacement channel for Protocol1Monitors.
        /// </summary>
        private ChannelFactory<IGenericMonitors> monitorChannelFactory;
        /// <summary>
        /// Each static collection is created at most once, by whichever constructor runs while
        /// bStarting is still true, and InitDeviceContext asks them for a per-domain monitor
        /// through getControl.
        /// </summary>
        private static IGenericMonitors DefaultMonitors;
        private static IGenericMonitors Protocol1Monitors;
        private static IGenericMonitors Protocol4Monitors;
        private static IGenericMonitors QuaternaryMonitors;
        private static IGenericMonitors QuinaryMonitors;
        /// <summary>
        /// Created only by the parameterless constructor; selected for CCSTA devices whose PBX link
        /// has type Castari.
        /// </summary>
        private static IGenericMonitors AlternatePbxMonitors;
        private static IGenericMonitors PjsipMonitors;
        /// <summary>
        /// Serializes the one-time static setup between instances constructed concurrently under
        /// PerCall.
        /// </summary>
        static object SyncRoot = new object();
        /// <summary>
        /// Per-instance monitor chosen by InitDeviceContext; stays null when the protocol maps to
        /// no collection or getControl throws.
        /// </summary>
        private IGenericMonitor CurrentMonitor;
        private IGenericMonitor ContactMonitor;

        /// <summary>
        /// Public and static, so it is process-wide; it becomes false only when a constructor
        /// finishes the setup block without throwing.
        /// </summary>
        public static bool bStarting = true;

        /// <summary>
        /// Filled with the contact's username, not with a generated guid.
        /// </summary>
        private string SessionGuid;

        /// <summary>
        /// Copied from the contact's first device by InitContext, or from the looked-up device by
        /// the domain-based InitDeviceContext.
        /// </summary>
        private EProtocol protocol;
        private EMediaProtocol mediaProtocol;
        private string PbxGuid;

        /// <summary>
        /// InitContext sets this to the fixed value 8500 for token users.
        /// </summary>
        private int monitorPort;
        private string deviceIp;
        private string deviceGuid;


        private DorsaLix.CProfile activeProfile;
        /// <summary>
        /// Cleared by both constructors and set by InitContext on any outcome and by the
        /// domain-based InitDeviceContext, which makes InitContext run at most once per instance.
        /// </summary>
        private bool contextInitialized;
        private DorsaLix.CContact contact;
        /// <summary>
        /// forwardNumber comes from the active profile's OutNumber and is passed through
        /// NormalizeRegExp only when it differs from defaultDevice.
        /// </summary>
        private string defaultDevice, forwardNumber;
        /// <summary>
        /// Set only by InitContextByUserGuid, when no contact matches the given guid.
        /// </summary>
        private string domainGuid;
        /// <summary>
        /// True only after InitContext sees an anonymous-user token; IsPhoneAuthorized then skips
        /// every check.
        /// </summary>
        private bool AllowAllDevices;
        /// <summary>
        /// Holds the checked token's result for anonymous users only.
        /// </summary>
        private DorsaLix.CToken token;

        /// <summary>
        /// Assigned from CTwsApplicationsGuids during the one-time setup in either constructor.
        /// </summary>
        private static string _applicationID, _filterAppID;

        private static CEvent EventService;


        /// <summary>
        /// 
        /// instance  of the service.
        /// 
        /// </summary>
        public static SytaTec instance;


        /// <summary>
        /// Created during the one-time setup by either constructor; the parameterless one also
        /// hands it to socketClient.
        /// </summary>
        private static CGenericEventProvider EventProvider;
        private static SocketClient socketClient;
        /// <summary>
        /// Parsed as the IP address of the socket connector's endpoint.
        /// </summary>
        private static string StartupSetting = "127.0.0.1";
        #endregion attributs

        #region constructors

        /// <summary>
        /// Constructor pour les connexions par sockets.
        /// </summary>
        public SytaTec()
        {
            ClTrace.WriteLine("Toolkit webservice server started... bStarting :");

            // Waits at most 1000 ms for SyncRoot; if the lock is not obtained, the constructor
            // traces it and still runs the try block without the lock, and finally releases only
            // when the lock was taken, because Monitor.Exit by a thread that does not own the lock
            // throws SynchronizationLockException.
            bool _lockTaked = Monitor.TryEnter(SyncRoot, 1000);
            if (!_lockTaked) ClTrace.WriteLine("Cannot Lock", _lockTaked);

            try
            {
                // bStarting is cleared only at the end of this block, so if any step throws, the
                // catch logs it and the next constructed instance repeats the setup; the monitor
                // collections are guarded by null checks, but CFactory.Init, the remoting
                // configuration and the event provider run again.
                if (bStarting)
                {
                    ClTrace.WriteLine("INIT");
                    CFactory.Init();

                    // Keeps the first instance that reaches this point; later per-call instances
                    // leave it unchanged.
                    if (instance == null)
                    {
                        instance = this;
                    }

                    ClTrace.WriteLine("Remoting.Configuration");
                    // Loads the remoting configuration file from the application base directory,
                    // with the ensureSecurity argument set to false.
                    string remotingconf = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Remoting.config");
                    if (!remotingconf.Equals(""))
                    {
                        RemotingConfiguration.Configure(remotingconf, false);
                    }

                    TrustedAddress = "127.0.0.1";
                    ClTrace.WriteLine("GenericMonitors : Static Initialisation of monitors ... ");

                    // Each collection is created only when it is still null, so a retried setup
                    // keeps any collection built on an earlier attempt.
                    if (DefaultMonitors == null)
                        DefaultMonitors = new CCSTAMonitors();

                    ClTrace.WriteLine("GenericMonitors : Instanciated!");

                    if (Protocol1Monitors == null)
                        Protocol1Monitors = new CVTIXMLMonitors();

                    ClTrace.WriteLine("GenericMonitors : Instanciated!");

                    if (QuaternaryMonitors == null)
                        QuaternaryMonitors = new CSIPMonitors();

                    ClTrace.WriteLine("GenericMonitors (" + nameof(CSIPMonitors) + "): Instanciated!");

                    if (QuinaryMonitors == null)
                        QuinaryMonitors = new CASTMonitors();

                    ClTrace.WriteLine("GenericMonitors (" + nameof(CASTMonitors) + "): Instanciated!");

                    if (AlternatePbxMonitors == null)
                        AlternatePbxMonitors = new CASTARIMonitors();

                    ClTrace.WriteLine("GenericMonitors (" + nameof(CASTARIMonitors) + "): Instanciated!");

                    if (PjsipMonitors == null)
                        PjsipMonitors = new CPJSIPMonitors();

                    _applicationID = CTwsApplicationsGuids.OMK;
                    _filterAppID = CTwsApplicationsGuids.CAL;
                    

                    ClTrace.WriteLine("GenericMonitor : Static Initialisation done.");

                    // Must exist before socketClient is built, because the client takes it as its
                    // first argument.
                    EventProvider = new CGenericEventProvider(EToken.WBS_TOKEN, null, null, false, false);
                    ClTrace.WriteLine("GenericEventProvider : Instanciated!");

                    //--> Le socket client est construit avec l'instance du CGenericEventProvider
                    socketClient = new SocketClient(
                        EventProvider,
                        DelimiterType.StaticDelimiter,
                        CDelimiter.STATICDELIMITER,
                        2048, 65535, 1200000, -1);
                    // Registers a connector named "ws" that targets StartupSetting on the port
                    // stored in CContext.Ports under the CALWeb name, with no encryption and no
                    // compression.
                    socketClient.AddConnector("ws", new System.Net.IPEndPoint(System.Net.IPAddress.Parse(StartupSetting), 
                        TWS_Context.CContext.Ports[EPortsName.CALWeb.ToString()]),
                        EncryptType.etNone, CompressionType.ctNone, null, 65000, 30000);
                    // Started only after the connector has been added.
                    socketClient.Start();

                    ClTrace.WriteLine("GenericMonitor : Static Initialisation done.");

                    string name = Process.GetCurrentProcess().ProcessName;
                    
                    // Reached only when every step above succeeded, so later instances skip the
                    // whole block.
                    bStarting = false;
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so the instance is still created and
                // the call continues with whatever statics exist.
                CLogger.ErrorLog(nameof(EError.WBS_ERROR), ex);
            }
            finally
            {
                if (_lockTaked)
                {
                    Monitor.Exit(SyncRoot);
                }
            }

            // Each new per-call instance starts uninitialized, so its first InitContext call does
            // real work.
            contextInitialized = false;
        }

        /// <summary>
        /// Constructor with one parameter pour les connexions par WebService classiques.
        /// </summary>
        public SytaTec(bool wsSocket)
        {
            ClTrace.WriteLine("Toolkit webservice server started... bStarting :");

            // Same lock handling as the parameterless constructor: after a one-second timeout the
            // body still runs without the lock.
            bool _lockTaked = Monitor.TryEnter(SyncRoot, 1000);
            if (!_lockTaked) ClTrace.WriteLine("Cannot Lock", _lockTaked);

            try
            {
                // Same one-time setup as the parameterless constructor, but it creates neither
                // AlternatePbxMonitors nor the socket client; since either constructor clears the
                // shared bStarting flag, whichever runs first decides whether those two statics
                // get created.
                if (bStarting)
                {
                    ClTrace.WriteLine("INIT");
                    CFactory.Init();

                    if (instance == null)
                    {
                        instance = this;
                    }

                    ClTrace.WriteLine("Remoting.Configuration");
                    string remotingconf = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Remoting.config");
                    if (!remotingconf.Equals(""))
                    {
                        RemotingConfiguration.Configure(remotingconf, false);
                    }

                    TrustedAddress = "127.0.0.1";
                    ClTrace.WriteLine("GenericMonitors : Static Initialisation of monitors ... ");

                    if (DefaultMonitors == null)
                        DefaultMonitors = new CCSTAMonitors();

                    ClTrace.WriteLine("GenericMonitors : Instanciated!");

                    if (Protocol1Monitors == null)
                        Protocol1Monitors = new CVTIXMLMonitors();

                    ClTrace.WriteLine("GenericMonitors : Instanciated!");

                    if (QuaternaryMonitors == null)
                        QuaternaryMonitors = new CSIPMonitors();

                    ClTrace.WriteLine("GenericMonitors (" + nameof(CSIPMonitors) + "): Instanciated!");

                    if (QuinaryMonitors == null)
                        QuinaryMonitors = new CASTMonitors();

                    ClTrace.WriteLine("GenericMonitors (" + nameof(CASTARIMonitors) + "): Instanciated!");

                    if (PjsipMonitors == null)
                        PjsipMonitors = new CPJSIPMonitors();

                    _applicationID = CTwsApplicationsGuids.OMK;
                    _filterAppID = CTwsApplicationsGuids.CAL;

                    ClTrace.WriteLine("GenericMonitor : Static Initialisation done.");

                    EventProvider = new CGenericEventProvider(EToken.WBS_TOKEN, null, null, false, false);
                    ClTrace.WriteLine("GenericMonitor : Static Initialisation done.");

                    string name = Process.GetCurrentProcess().ProcessName;

                    // Cleared only after the steps above succeeded; an exception leaves it true
                    // for the next instance to retry.
                    bStarting = false;
                }
            }
            catch (Exception ex)
            {
                CLogger.ErrorLog(nameof(EError.WBS_ERROR), ex);
            }
            finally
            {
                if (_lockTaked)
                {
                    Monitor.Exit(SyncRoot);
                }
            }

            // Every instance starts uninitialized, whichever constructor built it.
            contextInitialized = false;
        }

        #endregion constructors

        /// <summary>
        /// Faces Test.
        /// </summary>
        public CGenericConnection TWS_GetCGenericConnectionTest()
        {
            // Builds a sample connection from fixed values without touching any service state; on
            // an exception it logs and returns null.
            try
            {
                CGenericConnection generic = new CGenericConnection();
                CGenericUser user = new CGenericUser();
                ((DorsaLix.CContact)user).Company = "test_Intern";
                user.m_publicUserNumber = "6045";
                ((DorsaLix.CContact)generic.setSpeaker(0, "3006", EConnectionDirection.Emission, "Speaker 3006")).Company = "test_Intern";
                
                return generic;
            }
            catch (Exception ex)
            {
                CLogger.ErrorLog(nameof(EError.WBS_ERROR), ex);
                return null;
            }
        }

        #region private methods

        private void OnMonitorFaulted(object sender, EventArgs e)
        {
            // Throws InvalidCastException if the event comes from an object that is not an
            // ICommunicationObject.
            ICommunicationObject chanel = (ICommunicationObject)sender;
            // A faulted WCF channel cannot be closed normally, so it is aborted to release its
            // resources.
            chanel.Abort();

            // When the sender is a monitor collection, Protocol1Monitors is replaced whichever
            // collection faulted, and the handler is attached to the new channel so the next fault
            // is recovered the same way.
            if (sender is IGenericMonitors)
            {
                Protocol1Monitors = monitorChannelFactory.CreateChannel();
                ((ICommunicationObject)Protocol1Monitors).Faulted += new EventHandler(OnMonitorFaulted);
            }
        }

        private bool IsPhoneAuthorized(string _UserToken, string _MyNumber, bool checkEvenForInternall = false)
        {
            // Starts as authorized, so every path that skips the checks returns true.
            bool valableUser = true;

            try
            {
                // Anonymous contexts (AllowAllDevices) skip all checks and get true.
                if (!AllowAllDevices)
                {
                    DorsaLix.CContact aCContact = TWS_Context.CContext.Controllers.Tokens.GetUserByToken(_UserToken, true);

                    // The per-number check runs only when the token's user has a first device
                    // numbered "6045"; any other user is authorized at once.
                    if (aCContact != null && aCContact.Devices != null && aCContact.Devices.Count > 0 && aCContact.Devices[0].Number == "6045")
                    {
                        // Looks up every contact with _MyNumber in the token user's domain; a null
                        // or empty result leaves the answer at true.
                        DorsaLix.CContact[] tabC = TWS_Context.CContext.Controllers.Contacts.GetByPhoneNumber(_MyNumber, aCContact.DomainGuid, true, null);

                        if (tabC != null && tabC.Length > 0)
                        {
                            // Stops at the first authorized contact; e.g. for contacts [A
                            // unauthorized, B authorized] the result is true, and for [A
                            // unauthorized] it is false.
                            foreach (DorsaLix.CContact c in tabC)
                            {
                                valableUser = TWS_Context.CContext.Controllers.Authorizations.IsUserAuthorizedToClientApplications(c.Guid, checkEvenForInternall);
                                if (valableUser) break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ClTrace.WriteLine("CanAccess Request FAILED : {0}", ex.Message);
                // Any exception in the lookups denies access.
                valableUser = false;
            }
            return valableUser;
        }


        #endregion private methods

        #region public methods

        public DorsaLix.CResult InitContext(string tokenGuid, bool withMonitor = true, EWhereToExecute where = EWhereToExecute.None)
        {
            var result = new DorsaLix.CResult();
            
            // A second call on the same instance returns an empty CResult and keeps the state from
            // the first call.
            if (contextInitialized) { return result; }

            try
            {
                // Clears the per-user state first, so a token that fails the check leaves no
                // contact, no anonymous flag and no token behind.
                contact = null;
                AllowAllDevices = false;
                token = null;

                var checkToken = TWS_Context.CContext.Controllers.Tokens.CheckToken(tokenGuid);

                if (checkToken.Ok)
                {
                    // The token's InfoMessage tells the two handled kinds apart: a named user or
                    // an anonymous user; other kinds fall through with no state set.
                    if (checkToken.InfoMessage == RaldaNo.ConstantesGuid.USER)
                    {
                        contact = TWS_Context.CContext.Controllers.Tokens.GetUserByToken(tokenGuid, true);

                        if (contact != null && contact.Devices != null && contact.Devices.Count > 0)
                        {
                            // Only the contact's first device supplies the default number,
                            // protocol, media protocol, PBX link and IP.
                            defaultDevice = contact.Devices[0].Number;
                            protocol = contact.Devices[0].Protocole;
                            mediaProtocol = contact.Devices[0].MediaProtocole;
                            PbxGuid = contact.Devices[0].PbxLinkGuid;
                            // Fixed port; it is not read from the device.
                            monitorPort = 8500;
                            deviceIp = contact.Devices[0].Ip;
                            SessionGuid = contact.UserInfos.Username;

                            activeProfile = TWS_Context.CContext.Controllers.User.GetActiveProfile(contact.Guid);
                            if (activeProfile != null)
                            {
                                forwardNumber = activeProfile.OutNumber;
                                // e.g. defaultDevice "3006" with OutNumber "3006" keeps the number
                                // as is, while any other OutNumber goes through NormalizeRegExp.
                                if (defaultDevice != forwardNumber)
                                {
                                    forwardNumber = NormalizeRegExp(forwardNumber);
                                }
                            }

                            // Callers that pass withMonitor false get the user fields without a
                            // monitor and must pick one later, for example through
                            // InitDeviceContext.
                            if (withMonitor)
                            {
                                InitializeMonitor(where);
                            }
                        }
                        else
                        {
                            // Written onto checkToken, which becomes the returned result, so the
                            // caller sees the error even though the token itself was valid.
                            checkToken.ErrorMessage = EError.WBS_NO_DEVICE.ToString();
                        }
                    }
                    else if (checkToken.InfoMessage == RaldaNo.ConstantesGuid.USER_ANONYMOUS)
                    {
                        // An anonymous token loads no contact; it sets the flag that makes
                        // IsPhoneAuthorized authorize every number.
                        AllowAllDevices = true;
                        token = checkToken.Result;
                    }
                }
                else
                {
                    CLogger.Warn("Token hasn't been checked", new object[] { checkToken.ErrorMessage });
                }

                // The caller receives the token check itself, carrying any error message added
                // above.
                result = checkToken;
            }
            catch (Exception ex)
            {
                // An exception thrown before checkToken is assigned leaves result as the empty
                // CResult created at the start.
                CLogger.Error(ex);
            }
            // Set even after a failed check or an exception, so this instance never retries with
            // another token.
            contextInitialized = true;
            return result;
        }

        public void InitContextByUserGuid(string userGuid)
        {
            try
            {
                // Reads the contact straight from the database by guid; with no match,
                // FirstOrDefault yields null.
                this.contact = TWS_Context.CContext.Database.Queryable<DorsaLix.CContact>().Where(c => c.Guid == userGuid).FirstOrDefault();

                // A found contact takes its first device's values; an empty device list throws and
                // ends in the catch below, so no monitor is initialized.
                if (this.contact != null)
                {
                    this.defaultDevice = this.contact.Devices[0].Number;
                    this.protocol = this.contact.Devices[0].Protocole;
                    this.mediaProtocol = this.contact.Devices[0].MediaProtocole;
                    this.PbxGuid = this.contact.Devices[0].PbxLinkGuid;
                    this.InitializeMonitor(EWhereToExecute.None);

                }
                else this.domainGuid = userGuid;    

            }
            catch (Exception ex)
            {
                // Failures are only traced; contextInitialized is not changed.
                ClTrace.WriteLine("InitContextByUserGuid Request FAILED : {0}", ex.Message);
            }
        }

        /// <summary>
        /// Needs a contact already set by InitContext or InitContextByUserGuid; otherwise it
        /// returns WBS_NO_USER.
        /// </summary>
        public DorsaLix.CResult InitDeviceContext(string deviceNumber, EGuidType deviceType)
        {
            var result = new DorsaLix.CResult();
            if (contact != null)
            {
                // Looks up the device in the current contact's domain with the caller's type.
                DorsaLix.CDevice aCDevice = TWS_Context.CContext.Controllers.Admin.GetDeviceByNumber(deviceNumber, contact.DomainGuid, deviceType);

                if (aCDevice != null)
                {
                    // An existing monitor is kept, so only the first successful call on an
                    // instance chooses one.
                    if (CurrentMonitor == null)
                    {
                        // This local shadows the protocol field, which this overload leaves
                        // unchanged.
                        EProtocol protocol = aCDevice.Protocole;

                        try
                        {
                            switch (protocol)
                            {
                                case EProtocol.CCSTA:
                                    bool useCastari = false;
                                    // The Castari choice uses the PbxGuid field set by an earlier
                                    // initialization, not the looked-up device's link.
                                    if (!string.IsNullOrEmpty(PbxGuid))
                                    {
                                        DorsaLix.CPbxLink pbx = TWS_Context.CContext.Database.Queryable<DorsaLix.CPbxLink>()
                                            .Where(p => p.Guid == this.PbxGuid)
                                            .FirstOrDefault();

                                        // Only a PBX link that exists and has type Castari selects
                                        // AlternatePbxMonitors; a missing link falls back to
                                        // DefaultMonitors.
                                        useCastari = pbx != null && pbx.PbxType == RaldaNo.EPbxType.Castari;
                                    }

                                    if (useCastari)
                                    {
                                        CurrentMonitor = AlternatePbxMonitors.getControl(contact.DomainGuid);
                                    }
                                    else
                                    {
                                        CurrentMonitor = DefaultMonitors.getControl(contact.DomainGuid);
                                    }
                                    break;

                                case EProtocol.VTI:
                                    CurrentMonitor = Protocol1Monitors.getControl(contact.DomainGuid);
                                    break;

                                // VTI and TAPI32 devices both share Protocol1Monitors.
                                case EProtocol.TAPI32:
                                    CurrentMonitor = Protocol1Monitors.getControl(contact.DomainGuid);
                                    break;

                                case EProtocol.SIP:
                                    CurrentMonitor = QuaternaryMonitors.getControl(contact.DomainGuid);
                                    break;

                                case EProtocol.PJSIP:
                                    CurrentMonitor = PjsipMonitors.getControl(contact.DomainGuid);
                                    break;

                                // Other protocols leave CurrentMonitor null with no error message.
                                default:
                                    CurrentMonitor = null;
                                    break;
                            }
                        }
                        catch (Exception ex)
                        {
                            // A getControl failure is reported as WBS_NO_MONITOR and traced.
                            result.ErrorMessage = EError.WBS_NO_MONITOR.ToString();
                            ClTrace.WriteLine("InitDeviceContext Request FAILED : {0}", ex.Message);
                        }

                    }
                }
                else 
                {
                    result.ErrorMessage = EError.WBS_NO_DEVICE.ToString();
                }
            }
            else
            {
                result.ErrorMessage = EError.WBS_NO_USER.ToString();
            }
            return result;
        }

        /// <summary>
        /// Sets up the context from a domain and a device number; it can run without a prior
        /// InitContext and always replaces the protocol fields and CurrentMonitor.
        /// </summary>
        public DorsaLix.CResult InitDeviceContext(string domainGuid, string deviceNumber, EWhereToExecute where = EWhereToExecute.None, DorsaLix.CContact userFound = null)
        {
            var result = new DorsaLix.CResult();
            // Always looks up the device with the CDevice type.
            DorsaLix.CDevice aCDevice = TWS_Context.CContext.Controllers.Admin.GetDeviceByNumber(deviceNumber, domainGuid, EGuidType.CDevice);

            if (aCDevice != null)
            {
                // The fields are overwritten, so the Castari check below uses this device's own
                // PBX link.
                this.protocol = aCDevice.Protocole;
                this.mediaProtocol = aCDevice.MediaProtocole;
                PbxGuid = aCDevice.PbxLinkGuid;

                // With no caller-supplied user, the first contact holding this number in the
                // domain is taken.
                if (userFound == null)
                {
                    var users = TWS_Context.CContext.Controllers.Contacts.GetByPhoneNumber(deviceNumber, domainGuid, true, null);

                    if (users != null && users.Length > 0)
                    {
                        userFound = users[0];
                    }
                }

                // A contact is assigned only when found, so a contact set earlier on this instance
                // stays when the lookup is empty.
                if (userFound != null)
                {
                    this.contact = userFound;
                }

                if (this.contact != null)
                {

                    // The requested number becomes the default device, replacing the value
                    // InitContext took from the first device.
                    this.defaultDevice = deviceNumber;
                    this.SessionGuid = this.contact.UserInfos.Username;

                    this.activeProfile = TWS_Context.CContext.Controllers.User.GetActiveProfile(this.contact.Guid);
                    if (this.activeProfile != null)
                    {
                        this.forwardNumber = this.activeProfile.OutNumber;
                        if (this.defaultDevice != this.forwardNumber)
                        {
                            this.forwardNumber = NormalizeRegExp(this.forwardNumber);
                        }
                    }
                }

                try
                {
                    switch (this.protocol)
                    {

                        case EProtocol.CCSTA:
                            bool useCastari = false;
                            if (!string.IsNullOrEmpty(PbxGuid))
                            {
                                DorsaLix.CPbxLink pbx = TWS_Context.CContext.Database.Queryable<DorsaLix.CPbxLink>()
                                    .Where(p => p.Guid == this.PbxGuid)
                                    .FirstOrDefault();

                                useCastari = pbx != null && pbx.PbxType == RaldaNo.EPbxType.Castari;
                            }

                            if (useCastari)
                            {
                                this.CurrentMonitor = AlternatePbxMonitors.getControl(domainGuid);
                            }
                            else
                            {
                                this.CurrentMonitor = DefaultMonitors.getControl(domainGuid);
                            }
                            break;

                        case EProtocol.VTI:
                            this.CurrentMonitor = Protocol1Monitors.getControl(domainGuid);
                            break;

                        case EProtocol.SIP:
                            this.CurrentMonitor = QuaternaryMonitors.getControl(domainGuid);
                            break;

                        case EProtocol.TAPI32:
                            // With no contact, empty strings are passed in place of the contact
                            // guid and the session value.
                            this.CurrentMonitor = this.GetSipMonitorForCall(domainGuid, this.contact == null ? "" : this.contact.Guid, this.contact == null ? "" : this.SessionGuid, aCDevice.Guid, deviceNumber, where);
                            break;

                        // PJSIP and every other unlisted protocol leave CurrentMonitor null here
                        // with no error message.
                        default :
                            this.CurrentMonitor = null;
                            break;
                    }
                }
                catch (Exception ex)
                {
                    result.ErrorMessage = EError.WBS_NO_MONITOR.ToString();
                    ClTrace.WriteLine("InitDeviceContext Request FAILED : {0}", ex.Message);
                }
            }
            else
            {
                result.ErrorMessage = EError.WBS_NO_DEVICE.ToString();
            }
            // Set even when the device was not found, so a later InitContext on this instance
            // returns without doing anything.
            contextInitialized = true;
            
            // Logs the chosen monitor's type, or the error message when no monitor was set.
            CLogger.Debug("InitDeviceContext(domainGuid: {0}, deviceNumber: {1}, where: {2}, userFound: {3}): monitor => {4}", 
                domainGuid, deviceNumber, where.ToString(),  userFound !=null ? "userFound" : "userNotFound" , this.CurrentMonitor != null ? this.CurrentMonitor.MonitorType.ToString() + " " + this.CurrentMonitor.GetType().ToString() : $"ERREUR:: {result.ErrorMessage}" );
            
            return result;
        }
        #endregion public methods
    }

    #endregion class ToolkitWebSvc
}
