/*
 * Starts the desktop client. The static constructor registers service implementations in
 * SimpleIoc, sets up logging and a TLS certificate check, and moves the working directory to the
 * executable's folder. The instance constructor keeps the command-line arguments and shows a
 * splash screen. OnStartup then loads themes and headsets, parses the arguments, and takes one of
 * three paths: run a one-shot call, check for an update, or show an error and quit. After the
 * update check, continueStart opens the login loader on the UI thread. An APPLICATIONS_LOAD
 * message later runs every other loader and closes the login page.
 */
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Threading;
using Newtonsoft.Json;
using Sharpnado.Tasks;
using System;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using TWS_Caller_V5.Helpers;
using QuabeNor.Extensions;
using QuabeNor.Reg;
using QuabeNor.Tools;
using DorsaLix;
using IxlaTec;
using IxlaTec.Camera;
using TWS_Localizing;
using TWS_Logger;
using TWS_Manager;
using TWS_MakeCall;
using ZenvoTec;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;
using ZenvoTec.Tools;
using ElviNor;
using DorraRex;
using DaldaLia;

namespace TWS_Caller_V5
{
    /// <summary>
    /// Logique d'interaction pour App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Named per user, so a second launch by the same Windows user finds it already taken and
        /// sets _createdNew to false.
        /// </summary>
        private static Mutex _mutex;
        private bool _createdNew;       
        /// <summary>
        /// Created lazily and shared by onOpenLoginPage and onApplicationLoaded, so whichever runs
        /// first builds the one loader both use.
        /// </summary>
        private AppLoader<ILoader> _loader;
        private ILoader _loginPage;
        private SplashScreen _splashScreen;
        /// <summary>
        /// The command-line arguments without the executable path, captured in the constructor
        /// before OnStartup runs.
        /// </summary>
        private string[] _args;

        #region Accessors        

        /// <summary>
        /// WPF stores the rendering tier in the high word of RenderCapability.Tier, so shifting
        /// right by 16 gives the tier. A result of 0 means no hardware acceleration, and software
        /// rendering is then forced.
        /// </summary>
        public bool ForceSoftwareRendering => RenderCapability.Tier >> 16 == 0;

        #endregion Accessors

        #region Methods

        protected override void OnStartup(StartupEventArgs e)
        {
            CLogger.Info("****************************************************************");
            CLogger.Info("********************* STARTUP Welvonia TWS *************************");
            CLogger.Info("****************************************************************");
            if (ForceSoftwareRendering)
            {
                RenderOptions.ProcessRenderMode = System.Windows.Interop.RenderMode.SoftwareOnly;
            }

            // The mutex is requested as initially owned. If another process of the same user
            // already holds the name, _createdNew comes back false, and the check after Init.Load
            // replaces the error message with the single-instance text.
            _mutex = new Mutex(true, $"TWS_{Environment.UserName}", out _createdNew);
            CLogger.Info($"Mutex name : TWS_{Environment.UserName}");

            // Called only after the render mode and mutex are set up, and before any service is
            // resolved.
            base.OnStartup(e);            

            CLogger.Info("Init Messenger");
            // The subscriptions must exist before any loader can send APPLICATIONS_LOAD or
            // LOGINPAGE_OPEN.
            initMessenger();
            CLogger.Info("Load Themes");
            QuabeNor.Theme.ThemeManager.Instance.Load();
            CLogger.Info("Init Headsets");
            // Resolves the implementation registered in the static constructor, which has already
            // run by this point.
            SimpleIoc.Default.GetInstance<IHeadsetManager>().Init();
            CLogger.Info("Loading...");

            // Builds an array one slot longer than the arguments and puts the updater's server
            // name in the last slot. For example, ["-x"] becomes ["-x", ServerName]. Both
            // Init.Load and CMakeCall.Run receive this extended array.
            string[] _args2 = new string[_args.Length+1];
            System.Array.Copy(_args, _args2, _args.Length);

            // Subscribed before any update can start. ProgressBegin closes the login page and
            // ProgressCompleted shuts the application down.
            UpdaterHelper.ProgressBegin += updaterHelper_ProgressBegin;
            UpdaterHelper.ProgressCompleted += updaterHelper_ProgressCompleted;
            _args2[_args.Length] = UpdaterHelper.ServerName;
            var resultOfParameters = Init.Load(_args2);
            if(!_createdNew) { resultOfParameters.ErrorMessage = LangHelper.GetString("SingleInstanceMessage"); }
             
            // In make-call mode, no login page or update check happens. The call runs, any message
            // is shown modally, and the application exits.
            if (resultOfParameters.Result.MakeCall)
            {
                var result = TWS_MakeCall.CMakeCall.Run(_args2);
                if (!string.IsNullOrWhiteSpace(result.Message))
                {
                    MessageWindow.Open(result.Message);
                }
                App.Current.Shutdown();
            }
            else if (resultOfParameters.Ok || resultOfParameters.Result.IsDebug)
            {
                CLogger.Info($"UpdaterHelper - Check to Update App - IsDebug={resultOfParameters.Result.IsDebug} - Last Login ServerUpdateURL={CSettings.Instance.LastLoginInfo?.ServerUpdateURL??""}");

                // The updater is skipped in debug mode or when the last saved login has an update
                // URL. continueStart then receives a newly constructed result object instead of an
                // update outcome.
                if (resultOfParameters.Result.IsDebug || ( CSettings.Instance.LastLoginInfo != null &&  !string.IsNullOrWhiteSpace(CSettings.Instance.LastLoginInfo.ServerUpdateURL)))
                {
                    continueStart(new CResult<bool>(),resultOfParameters.Result);
                }
                else
                {
                    // Update runs asynchronously with the current server name, or null when there
                    // is no ServerManager. The continuation may run off the UI thread, which is
                    // why continueStart dispatches its work to the UI.
                    UpdaterHelper.Update(TWS_Manager.CTwsManager.ServerManager?.Servername).ContinueWith(u =>
                    {
                        continueStart(u.Result, resultOfParameters.Result);
                    });
                }
                
            }
            else
            {
                // Covers failed parameter loading, including the single-instance case. The message
                // window is modal, so shutdown waits until the user closes it and a further second
                // has passed.
                CLogger.Warn(resultOfParameters.ErrorMessage);
                MessageWindow.Open(resultOfParameters.ErrorMessage);
                Thread.Sleep(1000);
                CLogger.Warn("Shutdown App");
                App.Current.Shutdown();
            }
            try
            {
                // Gives every FrameworkElement the current culture's language by default, so XAML
                // formatting follows the user's locale. Overriding metadata a second time for the
                // same type throws, and any such exception is only logged.
                FrameworkElement.LanguageProperty.OverrideMetadata(
                    typeof(FrameworkElement),
                    new FrameworkPropertyMetadata(
                        System.Windows.Markup.XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag)));
            }
            catch(Exception er)
            {
                CLogger.Error(er);
            }
        }

        /// <summary>
        /// Fires when the updater finishes; shutdown is marshalled to the UI thread because the
        /// event may be raised from another thread.
        /// </summary>
        private void updaterHelper_ProgressCompleted(object sender, ProgressEventArgs e)
        {
            SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() => {
                Application.Current.Shutdown();
            });
        }

        private void updaterHelper_ProgressBegin(object sender, ProgressEventArgs e)
        {
            _loginPage?.Close();
        }

        /// <summary>
        /// Runs on the UI thread. A true Result means the application was updated, so it exits
        /// without opening the login page. A failed result shows its error, then the login page
        /// opens anyway. When the parameters allow auto-start, the credentials panel is hidden and
        /// login begins at once with the supplied server, user and password.
        /// </summary>
        private void continueStart(CResult<bool> result, CAppParameters appParameters)
        {
            SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() => {
                if (result.Result)
                {
                    CLogger.Info("App updated -- Shutdown App");
                    App.Current.Shutdown();
                    return;
                }
                else if (!result.Ok)
                {
                    // The failure message is suppressed only when there is no server name and the
                    // error text contains the localized update-failure string.
                    if (  string.IsNullOrEmpty(TWS_Manager.CTwsManager.ServerManager?.Servername) && 
                            result.ErrorMessage?.IndexOf(LangHelper.GetString("UpdateMessageFailure"))>=0)
                    {
                        //Nothing
                    }
                    else
                    {                        
                        MessageWindow.Open(result.ErrorMessage);
                    }
                    
                }
                CLogger.Info("Start Login Page");
                onOpenLoginPage();
                if(appParameters.CanAutoStart)
                {
                    CLogger.Info("Auto Start - Without LoginPage");
                    ViewModelLocator.Instance.Login.DisplayAuthPanel=false;
                    // Runs right after the login page has been queued to open.
                    Init.Start(appParameters.Servername, appParameters.Username, appParameters.Password);                   
                }
            });
        }

        private void initMessenger()
        {
            CMessengerManager.APPLICATIONS_LOAD.Receive(this, onApplicationLoaded);
            CMessengerManager.LOGINPAGE_OPEN.Receive(this, onOpenLoginPage);
        }

        /// <summary>
        /// Reached directly from continueStart or through a LOGINPAGE_OPEN message. The content
        /// argument is not used. It selects the loader whose runtime type name is exactly
        /// LoginLoader and runs it asynchronously on the UI thread. Any exception is logged and
        /// ends the application.
        /// </summary>
        private void onOpenLoginPage(string content = null)
        {
            try
            {
                if (_loginPage == null)
                {
                    if (_loader == null)
                    {
                        CLogger.Info("Load APPS");
                        _loader = new AppLoader<ILoader>();
                    }

                    if (_loader.Apps == null)
                    {
                        CLogger.Warn("Apps is null");
                    }
                    _loginPage = _loader.Apps.FirstOrDefault(u => u.GetType().Name == "LoginLoader");
                    if (_loginPage == null)
                    {
                        // With no login loader, the application shuts down. The null-conditional
                        // Run below then does nothing.
                        Application.Current.Shutdown();
                    }
                    SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUiAsync(() => { _loginPage?.Run(null); });
                }
                // Unsubscribing after the first call stops later LOGINPAGE_OPEN messages from
                // opening it again.
                CMessengerManager.LOGINPAGE_OPEN.Unreceive(this, onOpenLoginPage);
            }
            catch(Exception e)
            {
                CLogger.Error(e);
                App.Current.Shutdown();
            }
        }

        /// <summary>
        /// Runs every loader except LoginLoader, then closes the login page and unsubscribes, so
        /// this happens once. If no other loader exists, the application shuts down. The message is
        /// skipped while an update is in progress.
        /// </summary>
        private void onApplicationLoaded(string obj)
        {
            if (_loader == null)
            {
                _loader = new AppLoader<ILoader>();
            }

            bool found = false;
            foreach (var app in _loader.Apps.Where(u => u.GetType().Name != "LoginLoader"))
            {
                CLogger.Info($"Run {app}");
                app.Run(null);
                found = true;
            }
            CLogger.Info("Close Login Page");
            _loginPage?.Close();
            CMessengerManager.APPLICATIONS_LOAD.Unreceive(this, onApplicationLoaded);
            if(!found)
            {
                if (!UpdaterHelper.Updating)
                {
                    MessageWindow.Open("No applications founded");
                }
                Shutdown();
            }
        }

        /// <summary>
        /// If called from a non-UI thread, it re-enters itself on the UI thread, so
        /// MainWindow.Close always runs where WPF allows it.
        /// </summary>
        private void close()
        {
            if (Application.Current.CheckAccessUiThread())
            {
                MainWindow.Close();
            }
            else
            {
                Application.Current.ExecOnUiThread(close);
            }
        }

        #endregion Methods

        #region Override

        /// <summary>
        /// Runs once, before the first App instance is built. DispatcherHelper.Initialize captures
        /// the dispatcher of the current thread. Each Register maps an interface to its
        /// implementation, so later GetInstance calls, such as the headset manager in OnStartup,
        /// resolve to these types.
        /// </summary>
        static App()
        {            
            DispatcherHelper.Initialize();
            GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.Register<IDispatcherHelper, DispatcherHelperEx>();
            GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.Register<IRegisterManager, CRegisterManager>();
            GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.Register<ISoftphone, SoftphoneManager>();
            GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.Register<IHeadsetManager, TelriVel.JalreTo>();
            GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.Register<IAudioManager, CAudioManager>();            
            GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.Register<ICamera, CCamera>();
            GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.Register<IRemoteAccessClient, CRemoteAccessClient>();
            GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.Register<IVideoConference, VideoConference>();
            GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.Register<IAkioUnified, TWS_AkioUnified.AkioUnifiedManager>();

            // Applies to the whole process. A server certificate passes only when the TLS check
            // reports no policy errors at all.
            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback((sender, certificatee, chain, sslPolicyErrors) => { return sslPolicyErrors == SslPolicyErrors.None; });
            
            // Logging must be initialized first, because every following line writes to the log.
            CNLog.InitializeNLog("Log_Caller_V5.txt", CLocalDatabaseManager.UserFolder);
            CLogger.Info("********************************************************************************************");
            var version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            // The file version comes from the file's version resource and may differ from the
            // assembly version logged beside it.
            var version2 = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
            CLogger.Info("* Starting Welvonia TWS 5 - Assembly Version:" + version + " - File Version:" + version2);
            CLogger.Info("* Path:" + Directory.GetCurrentDirectory());
            CLogger.Info("********************************************************************************************");
            getOsInfo();

            // The launch directory is logged first, then replaced by the executable's folder, so
            // relative paths resolve there.
            Directory.SetCurrentDirectory(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location));
            // Faults in tasks watched by Sharpnado's task monitor are sent to the application log.
            TaskMonitorConfiguration.ErrorHandler = (task, error, exception) => CLogger.Error(exception);
        }

        /// <summary>
        /// Exceptions are caught and logged, so missing OS details never stop the static
        /// constructor.
        /// </summary>
        private static void getOsInfo()
        {
            try
            {
                CLogger.Info("********************************");
                CLogger.Info("* Operation System Information *");
                CLogger.Info("********************************");
                CLogger.Info("* Name = " + OSVersionInfo.Name);
                CLogger.Info("* Edition = " + OSVersionInfo.Edition);
                if (OSVersionInfo.ServicePack != string.Empty)
                {
                    CLogger.Info("* Service Pack = " + OSVersionInfo.ServicePack);
                }
                else
                {
                    CLogger.Info("* Service Pack = None");
                }
                CLogger.Info("* Version = " + OSVersionInfo.VersionString);
                CLogger.Info(string.Format("* ProcessorBits = {0}", OSVersionInfo.ProcessorBits));
                CLogger.Info(string.Format("* OSBits = {0}", OSVersionInfo.OSBits));
                CLogger.Info(string.Format("* ProgramBits = {0}", OSVersionInfo.ProgramBits));
                CLogger.Info("********************************");
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// The unhandled-exception handler only logs and leaves e.Handled unset, so WPF's default
        /// handling still follows.
        /// </summary>
        public App()
        {
            this.DispatcherUnhandledException += App_DispatcherUnhandledException;

            Microsoft.Win32.SystemEvents.DisplaySettingsChanged += systemEvents_DisplaySettingsChanged;
            _splashScreen = new SplashScreen("splashscreen.png");
            // Skip(1) drops the executable path that GetCommandLineArgs puts first.
            _args = Environment.GetCommandLineArgs().Skip(1).ToArray();
            // Case-insensitive substring match: any argument containing makecall suppresses the
            // splash. Show(true, true) makes the splash topmost and closes it automatically once
            // the application has loaded.
            if (!_args.Any(u => u.ToLower().Contains("makecall")))
            {
                _splashScreen.Show(true, true);                
            }
        }        

        /// <summary>
        /// Rebroadcasts Windows display changes as a messenger message for other listeners.
        /// </summary>
        private void systemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            CMessengerManager.WINDOWS_SCREENS_CHANGED.Send();
        }

        protected override void OnExit(ExitEventArgs e)
        {            
            base.OnExit(e);
        }

        private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {            
            CLogger.Error(e.Exception);
        }

        #endregion Override
    }
}
