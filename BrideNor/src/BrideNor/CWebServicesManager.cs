/*
 * Keeps one process-wide manager that creates each service client lazily and caches it. Initialise
 * or InitialiseWebApi must run first to store the port table and protocol. Each client property
 * then calls instanciate, which holds a static lock, builds the client once through Activator with
 * the server and port that getPort picks, and stores it in the property's field. CleanUp drops the
 * instance, so the next access to Instance builds a new manager that must be initialised again.
 */
using System;
using BrideNor.WebServices;
using ZenvoTec.Interfaces.WebServices;
using BrideNor.WebApi;
using System.ServiceModel;

namespace BrideNor
{
    public class CWebServicesManager : IWebServicesManager
    {
        private static readonly object _locker = new object();
        private static CommunicationState[] _errorState = { CommunicationState.Faulted,
            CommunicationState.Closed, CommunicationState.Closing};

        /// <summary>
        /// Protocol used for the webservices funcionment
        /// </summary>
        private RaldaNo.WEBSERVICES_CONNECTION_TYPE _protocole;

        /// <summary>
        /// Ports access for 
        /// </summary>
        private ZenvoTec.CTwsPorts _ports;

        /// <summary>
        /// Tells if the function Initialize has been called
        /// </summary>
        private bool _isInitialized;

        /// <summary>
        /// Indicate the webapi mode
        /// </summary>
        private bool _isWebApi;

        // All Webservice object
        private CAdminWebSvc _admin;
        private CToolkitWebSvc _toolKit;
        private CUserAuthWebSvc _userAuth;
        private CUserWebSvc _user;
        private CRulesWebSvc _rules;
        private CSocialCollaborationWebSvc _socialCollaboration;
        private CAudioWebSvc _audio;
        private CDirectoryWebSvc _directory;
        private ITWS_SELDAREXClient _webApi;
        private CFileApiManager _fileApi;

        /// <summary>
        /// Singleton property
        /// </summary>
        public static CWebServicesManager Instance
        {
            get
            {
                // The lock ensures that threads racing on first access all get the same manager.
                lock (_locker)
                {
                    if (_instance == null)
                    {
                        _instance = new CWebServicesManager();
                    }
                    return _instance;
                }
            }
        }

        /// <summary>
        /// Cleanup singleton
        /// </summary>
        public static void CleanUp()
        {
            // Clients that callers already hold stay usable. The next call to Instance creates a
            // fresh manager with no clients and no initialisation.
            _instance = null;
        }

        // Object singleton
        private static CWebServicesManager _instance;
        /// <summary>
        /// The private constructor means the only way to get an instance is through Instance.
        /// </summary>
        private CWebServicesManager() { }
        /// <summary>
        /// Each property builds its client on first access and returns the cached object
        /// afterwards.
        /// </summary>
        public IAdmin Admin => instanciate<CAdminWebSvc>(ref _admin);

        public IToolkit Toolkit => instanciate<CToolkitWebSvc>(ref _toolKit);

        public IUserAuth UserAuth => instanciate<CUserAuthWebSvc>(ref _userAuth);

        public IUser User => instanciate<CUserWebSvc>(ref _user);

        public ISocialCollaboration SocialCollaboration => instanciate<CSocialCollaborationWebSvc>(ref _socialCollaboration);

        public IRules Rules => instanciate<CRulesWebSvc>(ref _rules);

        public IAudio Audio => instanciate<CAudioWebSvc>(ref _audio);

        public IDirectory Directory => instanciate<CDirectoryWebSvc>(ref _directory);

        public CFileApiManager FileApi => instanciate<CFileApiManager>(ref _fileApi);

        /// <summary>
        /// SOAP WEBA API
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="service"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        private T instanciate<T>(ref T service)
        {
            // Shares the static lock with Instance, so two threads cannot both create the same
            // client.
            lock (_locker)
            {
                if (_isInitialized)
                {
                    if (service == null)
                    {
                        var portvalue = getPort<T>();
                        // Requires a constructor taking (connection type, string, int). The client
                        // types in this document declare one, and their constructors open the
                        // channel right here. Any exception a constructor throws reaches the
                        // caller wrapped in a TargetInvocationException.
                        service = (T)Activator.CreateInstance(typeof(T),
                            new object[] { _protocole, portvalue.Servername, portvalue.Port });
                    }

                    return service;
                }
                else
                {
                    // Thrown for every property access made before Initialise or InitialiseWebApi.
                    throw new Exception("CWebServicesManager not initialized");
                }
            }
        }

        /// <summary>
        /// Return the good port definition between SOAP and webapi mode
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        private ZenvoTec.CTwsPorts.PortValue getPort<T>()
        {
            // The file API has its own ports for HTTP and HTTPS. With any other protocol it falls
            // through to the checks below.
            if (typeof(T) == typeof(CFileApiManager))
            {
                if (_protocole == RaldaNo.WEBSERVICES_CONNECTION_TYPE.HTTP)
                {
                    return _ports.FILESVC;
                }
                else if ( _protocole == RaldaNo.WEBSERVICES_CONNECTION_TYPE.HTTPS)
                {
                    return _ports.FILESVCS;
                }
            }

            // In web-API mode, every client except the HTTP/HTTPS file API uses the WEBAPIS port,
            // whatever the protocol.
            if (_isWebApi)
            {
                return _ports.WEBAPIS;
            }

            if (_protocole == RaldaNo.WEBSERVICES_CONNECTION_TYPE.HTTP)
            {
                return _ports.WEBSVC;
            }
            else if (_protocole == RaldaNo.WEBSERVICES_CONNECTION_TYPE.HTTPS)
            {
                return _ports.WEBSVCS;
            }

            // Reached, for example, with TCPIP outside web-API mode. The client is then built with
            // a null server name and port 0.
            return new ZenvoTec.CTwsPorts.PortValue(null, 0);
        }

        /// <summary>
        /// Initialize the singleton
        /// </summary>
        /// <param name="ports">Access to listenning server ports</param>
        public void Initialise(ZenvoTec.CTwsPorts ports, RaldaNo.WEBSERVICES_CONNECTION_TYPE protocole = RaldaNo.WEBSERVICES_CONNECTION_TYPE.HTTP)
        {
            // Does not clear _isWebApi, so calling this after InitialiseWebApi keeps web-API port
            // selection. Clients already cached keep the ports they were built with.
            _ports = ports;
            _protocole = protocole;
            _isInitialized = true;
        }

        /// <summary>
        /// Same as Initialise, but defaults to HTTPS and switches getPort to the web-API ports.
        /// </summary>
        public void InitialiseWebApi(ZenvoTec.CTwsPorts ports, RaldaNo.WEBSERVICES_CONNECTION_TYPE protocole = RaldaNo.WEBSERVICES_CONNECTION_TYPE.HTTPS)
        {
            _ports = ports;
            _protocole = protocole;
            _isInitialized = true;
            _isWebApi = true;
        }
    }
}
