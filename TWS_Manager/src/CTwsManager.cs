using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using Newtonsoft.Json.Linq;
using System;
using System.Net;
using RaldaNo;
using TWS_Localizing;
using TWS_Logger;
using TWS_Manager.Manager.libs;
using ZenvoTec;
using ZenvoTec.Tools;
using CTools = ZenvoTec.Tools.CTools;
using BrideNor;

namespace TWS_Manager
{
    public static class CTwsManager
    {
        #region VARIABLES

        private static CUsersManager _mUsersManager = new CUsersManager(true);
        private static CServerManager _mServerManager;
        private static CPeopleManager _mPeopleManager;
        private static CEventManager _mEventManager;
        private static CParameterManager _mParameterManager;
        private static CRelationCallManager _mRelationCallManager;
        private static CSignalRManager _mSignalRManager;
        private static CLocalDatabaseManager _mDbLiteManager = new CLocalDatabaseManager();
        private static CTwsPorts _mTwsPorts;
        private static bool _mIsInit;
        private static string _mTwsUrl;
        private static WEBSERVICES_CONNECTION_TYPE _mProtocol;
        private static string _mAppId = Guid.NewGuid().ToString();
        #endregion

        #region PROPERTIES
        public static CTwsPorts Ports { get { return _mTwsPorts; } }

        public static CUsersManager UsersManager { get { return _mUsersManager; } }

        public static CServerManager ServerManager { get { return _mServerManager; } }

        public static CEventManager EventManager { get { return _mEventManager; } }

        public static CPeopleManager PeopleManager { get { return _mPeopleManager; } }

        public static CParameterManager ParameterManager { get { return _mParameterManager; } }

        public static CRelationCallManager RelationCallManager { get { return _mRelationCallManager; } }

        public static CSignalRManager SignalRManager { get { return _mSignalRManager; } }

        public static CLocalDatabaseManager DbLiteManager { get { return _mDbLiteManager; } }

        public static CFilesManager FilesManager { get; } = new CFilesManager();

        public static bool IsInit { get { return _mIsInit; } }

        public static string TWS_Url { get { return _mTwsUrl; } }

        public static WEBSERVICES_CONNECTION_TYPE Protocol { get { return _mProtocol; } }

        public static bool UseSSL { get { return Protocol == WEBSERVICES_CONNECTION_TYPE.HTTPS; } }

        public static string AppId { get => _mAppId; private set => _mAppId = value; }
        #endregion

        #region METHODS PUBLIC

        /// <summary>
        /// To Use For Authentication Manager, PreInit Only
        /// </summary>
        public static bool PreInit(string servername)
        {
            try
            {
                CLogger.Info("Pre Init");

                // SI LE SERVERNAME EST INIT
                if (!string.IsNullOrWhiteSpace(servername) && !_mIsInit)
                {
                    // ON RECUPERE L'OS
                    OperatingSystem os = Environment.OSVersion;
                    // ON INIT LES PARAMETRES DE TWS ( HTTP, HTTPS, TLS OU NON 
                    initSettings(servername);
                    // SI C'EST WINDOWS ALORS INIT WEBMANAGER IIS SINON 
                    if (os.Platform == PlatformID.Win32NT) CWebServicesManager.Instance.Initialise(CTwsManager._mTwsPorts, CTwsManager._mProtocol);
                    else CWebServicesManager.Instance.InitialiseWebApi(_mTwsPorts, WEBSERVICES_CONNECTION_TYPE.HTTPS);

                    // init manager to get url
                    // important : the probleme here, the manager has need to open Websocket connectionm, el "EventManager" object is NULL at this moment
                    CLogger.Info("Pre Init CServerManager");
                    if (_mServerManager == null)
                        _mServerManager = new CServerManager(servername);

                    _mIsInit = _mServerManager.SetAutoConnectInfos();
                }

                return _mIsInit;
            }
            catch (Exception ex)
            {
                CWebServicesManager.CleanUp();
                _mServerManager = null;
                CLogger.Error(ex);
                throw ex;
            }
        }

        /// <summary>
        /// TO USE INSTEAD OF PreInit(servername)
        /// </summary>
        public static bool Init(string servername)
        {
            try
            {
                // SI LE SERVERNAME EST INIT
                if (!string.IsNullOrWhiteSpace(servername) && !_mIsInit)
                {
                    // ON RECUPERE L'OS
                    OperatingSystem os = Environment.OSVersion;
                    // ON INIT LES PARAMETRES DE TWS ( HTTP, HTTPS, TLS OU NON 
                    initSettings(servername);
                    // SI C'EST WINDOWS ALORS INIT WEBMANAGER IIS SINON 
                    if (os.Platform == PlatformID.Win32NT) CWebServicesManager.Instance.Initialise(CTwsManager._mTwsPorts, CTwsManager._mProtocol);
                    else CWebServicesManager.Instance.InitialiseWebApi(_mTwsPorts, WEBSERVICES_CONNECTION_TYPE.HTTPS);

                    CLogger.Info("Init CUsersManager (1/6)");
                    if (UsersManager == null)
                        _mUsersManager = new CUsersManager(true);

                    // init manager to get url
                    // important : the probleme here, the manager has need to open Websocket connectionm el "EventManager" object is NULL at this moment
                    CLogger.Info("Init CServerManager (2/6)");
                    if (_mServerManager == null)
                        _mServerManager = new CServerManager(servername);

                    CLogger.Info("Init CPeopleManager (3/6)");
                    if (_mPeopleManager == null)
                        _mPeopleManager = new CPeopleManager();

                    CLogger.Info("Init CParameterManager (4/6)");
                    if (ParameterManager == null)
                        _mParameterManager = new CParameterManager();

                    CLogger.Info("Init CRelationCallManager (5/6)");
                    if (RelationCallManager == null)
                        _mRelationCallManager = new CRelationCallManager();

                    CLogger.Info("Init CSignalRManager (6/6)");
                    if (_mSignalRManager == null)
                    {
                        _mSignalRManager = new CSignalRManager(servername);
                    }

                    _mIsInit = _mServerManager.SetAutoConnectInfos();
                }

                return _mIsInit;
            }
            catch (Exception ex)
            {
                CWebServicesManager.CleanUp();
                _mServerManager = null;
                CLogger.Error(ex);
                throw ex;
            }
        }

        public static bool InitOffline(string servername)
        {
            try
            {
                CLogger.Info("Init CUsersManager (1/6)");
                if (UsersManager == null)
                    _mUsersManager = new CUsersManager(true);

                // init manager to get url
                // important : the probleme here, the manager has need to open Websocket connectionm el "EventManager" object is NULL at this moment
                CLogger.Info("Init CServerManager (2/6)");
                if (_mServerManager == null)
                    _mServerManager = new CServerManager(servername);

                CLogger.Info("Init CPeopleManager (3/6)");
                if (_mPeopleManager == null)
                    _mPeopleManager = new CPeopleManager();

                CLogger.Info("Init CParameterManager (4/6)");
                if (ParameterManager == null)
                    _mParameterManager = new CParameterManager();

                return true;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Initialize client manager with port configuration.
        /// 1. Download defaultports.json from server.
        /// 2. Merge data with defaultclientports.json (if exist).
        /// 3. Initialize local configuration.
        /// </summary>
        /// <param name="servername">Server name.</param>
        private static void initSettings(string servername)
        {
            // Test if HTTPS is available and store it.
            string defaultUri = ChooseUriProtocol("http://localhost/tws/tws_config/defaultports.json", servername);
            if (string.IsNullOrWhiteSpace(defaultUri))
                throw new Exception("Impossible to connect : " + servername);

            // Download defaultports.json from the server
            string globalJsonPorts = getDefaultJson("http://localhost/tws/tws_config/defaultports.json", servername);

            // Download defaultclientports.json from the server
            string globalJsonPortsClient = getDefaultJson("http://localhost/tws/tws_config/defaultclientports.json", servername);

            string globalJsonToApply = globalJsonPorts;
            // If there is a client configuration, merge with downloaded configuration
            if (globalJsonPortsClient != null)
            {
                JObject o1 = JObject.Parse(globalJsonPorts);
                JObject o2 = JObject.Parse(globalJsonPortsClient);
                o1.Merge(o2);
                globalJsonToApply = o1.ToString();
            }

            // Apply port settings
            CTwsManager._mTwsPorts = new CTwsPorts(globalJsonToApply, servername);

            // Apply parameters depends on port configuration
            UriBuilder uriBuilder = new UriBuilder(defaultUri);
            CTwsManager._mTwsUrl = string.Format("{0}://{1}:{2}", uriBuilder.Scheme, uriBuilder.Host, uriBuilder.Port);

            // Store Http conection type
            if (CTwsManager._mTwsPorts.UseHTTP)
            {
                CTwsManager._mProtocol = WEBSERVICES_CONNECTION_TYPE.HTTP;
            }
            else
            {
                CTwsManager._mProtocol = uriBuilder.Scheme.ToLower() == Uri.UriSchemeHttps ? WEBSERVICES_CONNECTION_TYPE.HTTPS : WEBSERVICES_CONNECTION_TYPE.HTTP;
            }
        }

        /// <summary>
        /// Download a json file from the given url adapting protocol (http or https) to configuration.<br />
        /// The host part of the url is replaced by $servername.
        /// </summary>
        /// <param name="url">Url of configuration file.</param>
        /// <param name="servername">Name of the server.</param>
        /// <returns>The configuration in json form.</returns>
        private static string getDefaultJson(string url, string servername)
        {
            string adaptedUrl = ChooseUriProtocol(url, servername);
            if (string.IsNullOrWhiteSpace(adaptedUrl)) // url could not be adapted for some reason
                return null;

            WebClient webClient = new WebClient();

            byte[] data = webClient.DownloadData(adaptedUrl);
            return System.Text.Encoding.UTF8.GetString(data, 0, data.Length);
        }

        /// <summary>
        /// Adapts the url to select https or http: the https url is tried first and kept if access is successful.
        /// If access fails, the http url is tried, unless only https is allowed.<br />
        /// "[-ServerName-]" in the url is replaced by localhost; a given hostname replaces the host of the url.
        /// </summary>
        /// <param name="url">Url to test.</param>
        /// <returns>The url with http or https protocol.</returns>
        public static string ChooseUriProtocol(string url)
        {
            return ChooseUriProtocol(url, null);
        }

        public static string ChooseUriProtocol(string url, string hostname)
        {
            return ChooseUriProtocol(url, hostname, false);
        }

        public static string ChooseUriProtocol(string url, string hostname, bool onlyHttps)
        {
            // If the uri is null or empty or has to be determine by service, return the original value.
            if (string.IsNullOrWhiteSpace(url))
            {
                return url;
            }

            url = url.Replace("[-ServerName-]", "localhost");

            if (!Uri.IsWellFormedUriString(url, UriKind.RelativeOrAbsolute))
            {
                return url;
            }

            UriBuilder urlHttps = new UriBuilder(url)
            {
                Scheme = Uri.UriSchemeHttps,
                Port = 443
            };
            UriBuilder urlHttp = new UriBuilder(url)
            {
                Scheme = Uri.UriSchemeHttp,
                Port = 80
            };

            // Check if the url contains an hostname to replace.
            if (!string.IsNullOrWhiteSpace(hostname))
            {
                urlHttps.Host = hostname;
                urlHttp.Host = hostname;
            }
            // Check if the url has http https leaded protocol.

            if (CTools.UriExists(urlHttps.Uri))
            {
                return urlHttps.ToString();
            }
            if (CTools.UriExists(urlHttp.Uri) && !onlyHttps)
            {
                return urlHttp.ToString();
            }

            return null;
        }

        /// <summary>
        /// Création de l'EventManager
        /// </summary>
        public static bool InitEvent(CUser user, EApplication application = EApplication.UNKNOW, string connectionMessage = null, string appVersion = null, CAppEnvironment environment = null)
        {
            if (_mEventManager == null)
                _mEventManager = new CEventManager(user, application, connectionMessage, appVersion, environment);
            return true;
        }

        public static void Reset()
        {
            CWebServicesManager.CleanUp();
            CListenerParameters.Reset();
            _mUsersManager = null;
            _mServerManager = null;
            _mPeopleManager = null;
            _mEventManager = null;
            _mParameterManager = null;
            _mRelationCallManager = null;
            _mSignalRManager = null;
            _mIsInit = false;
        }
        #endregion
    }
}
