/*
 * Drives the client's startup in two phases. Load runs at launch: it loads settings, culture and
 * theme, parses command-line arguments, picks a server name, pre-connects and decides whether
 * login can start on its own. Start then runs the full online login on a background task: token,
 * user profile, local database, settings, event services, monitoring and background
 * initialisations, and finally it asks the UI to load the applications. StartOffLine is the
 * fallback used only by the OneClick application when the server is unreachable. Both start paths
 * share one semaphore, report progress through info, and on failure clear the user, reset the
 * manager and reopen the login page.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

using GalaSoft.MvvmLight.Ioc;

using Mono.Options;

using Sharpnado.Tasks;

using RaldaNo;

using DorsaLix;

using TWS_Localizing;

using TWS_Logger;

using TWS_Manager;

using ZenvoTec;
using ZenvoTec.Enums;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;
using ZenvoTec.Tools;

using TWS_Security;

using DaldaLia.ViewModels;
using DaldaLia.ViewModels.Main;
using DaldaLia.ViewModels.Preferences.Log;

using BrideNor;

namespace DaldaLia
{
    /// <summary>
    /// Static class with no per-instance state. The shared state is the option set and the
    /// semaphore below, plus the settings and locator singletons it reads and writes.
    /// </summary>
    public static class Init
    {
        /// <summary>
        /// Replaced on each getParameters call that receives non-blank arguments, and stays null
        /// otherwise; only getParameters uses it.
        /// </summary>
        private static OptionSet _optionSet;
        /// <summary>
        /// Count 1, maximum 1, so it acts as a binary gate. Start and StartOffLine take it inside
        /// their tasks and release it in their finally blocks, so a second login waits for the
        /// first to finish instead of overlapping it.
        /// </summary>
        private static SemaphoreSlim _semaphoreSlim = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Returns the parsed parameters, completed with the server name in use and the
        /// CanAutoStart decision. On any exception the result carries a localised server-not-found
        /// message, and the fatal error is broadcast. When MakeCall is set, Load returns right
        /// after parsing, so the debug flag, server choice, delay and pre-connection are all
        /// skipped.
        /// </summary>
        public static CResult<CAppParameters> Load(string[] args = null)
        {
            // Starts with an empty parameter set, so a failure in settings, culture or theme
            // loading still returns a Result object.
            CResult<CAppParameters> result = new CResult<CAppParameters> { Result = new CAppParameters() };
            string servername = null;

            try
            {
                // Settings load first because the culture change reads its culture id from them;
                // the theme load after it throws when no theme exists.
                CSettings.Load();

                LangHelper.ChangeCulture(CSettings.Instance.Culture.CultureId);

                loadTheme();

                result.Result = getParameters(args);

                if (result.Result.MakeCall)
                {
                    return result;
                }

                // Copied into settings before anything connects, so later debug checks (update
                // check, logger prefix) see the command-line flag.
                CSettings.Instance.IsDebug = result.Result.IsDebug;

                // servername is still null here, so it takes the command-line server name; when
                // that is blank, the next check falls back to the last server recorded in
                // settings.
                if (string.IsNullOrWhiteSpace(servername))
                {
                    servername = result.Result.Servername;
                }
                else
                {
                    servername = getServerNameFromUri();
                }

                if (string.IsNullOrWhiteSpace(servername))
                {
                    servername = CSettings.Instance.LastServerUsed;
                }

                CLogger.Info("Servername to use: '{0}'", servername);

                // Delay is in seconds on the command line; for example, -d 5 blocks this thread
                // for 5000 ms before pre-connecting.
                if (result.Result.Delay > 0)
                {
                    System.Threading.Thread.Sleep(result.Result.Delay * 1000);
                }

                // Global connection flag; Start overwrites it later with the result of its own
                // Init call.
                ViewModelLocator.IsConnected = CTwsManager.PreInit(servername);

                // Filled only when the command line gave no name, so the caller receives the
                // settings fallback while a given name is kept as typed.
                if (result.Result.Servername == null)
                {
                    result.Result.Servername = servername;
                }

                // Auto-start is evaluated only when the server answered; otherwise CanAutoStart
                // keeps its default.
                if (ViewModelLocator.IsConnected)
                {
                    canAutoStart(result.Result);
                }

                CLogger.Info($"IsConnected:{ViewModelLocator.IsConnected} - displayLoginPage:{result.Result.DisplayLoggingPage}");
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                CMessengerManager.LOGIN_FATALERRORMESSAGE.Send(e.Message);
                // servername may still be null if the failure came before the server was chosen,
                // for example in theme loading; String.Format then formats the null argument as an
                // empty string.
                result.ErrorMessage = string.Format(LangHelper.GetString("Error_Server_Not_Found"), servername);
            }

            return result;
        }

        /// <summary>
        /// Broadcasts the theme to apply rather than applying it here. When themes exist but none
        /// is current, a fixed default key is sent. An empty theme list throws, and Load reports
        /// that as fatal.
        /// </summary>
        private static void loadTheme()
        {
            CLogger.Info("Activating Theme");

            if (CThemes.Instance.Themes.Count() > 0)
            {
                if (CThemes.Instance.CurrentTheme == null)
                {
                    CMessengerManager.THEME_CHANGED.Send("tws_style.telvirex");
                }
                else
                {
                    CMessengerManager.THEME_CHANGED.Send(CThemes.Instance.CurrentTheme);
                }
            }
            else
            {
                throw new Exception("Themes not found");
            }
        }

        /// <summary>
        /// Returns at once; the login runs on a task that the caller does not await. All outcomes
        /// reach the UI only through messenger messages: loading steps, LOGIN_ERRORMESSAGE,
        /// LOGINPAGE_OPEN and APPLICATIONS_LOAD.
        /// </summary>
        public static void Start(string servername, string username = null, string password = null, bool overrideUser = false)
        {
            // A null server name falls back to the last login info; if that is also missing, the
            // null-conditional yields null.
            servername = servername ?? CSettings.Instance.LastLoginInfo?.Servername;

            Task.Factory.StartNew(async () =>
            {
                // The wait happens inside the task, so the caller never blocks. The stopwatch
                // starts after the wait, so the logged load time excludes any time queued behind
                // another start.
                await _semaphoreSlim.WaitAsync();
                Stopwatch watch = Stopwatch.StartNew();
                try
                {
                    // A second login while a user is loaded is refused unless overrideUser is set,
                    // and the refusal returns without touching the loaded user.
                    if (ViewModelLocator.Instance.Main.MyUser != null && !overrideUser)
                    {
                        info("User already initialize");
                        // Returning inside try still runs finally, so the gate is released and a
                        // load time is logged.
                        return;
                    }

                    info($"Init connection");

                    // Clears any earlier connection state before Init reconnects. The catch path
                    // resets again, so a failed login leaves no half-initialised manager.
                    CTwsManager.Reset();

                    ViewModelLocator.IsConnected = CTwsManager.Init(servername);

                    info("Initialisation DB Lite");
                    // The local database is opened for this server and user before the connection
                    // check, so this step runs whether or not the server answered.
                    CTwsManager.DbLiteManager.Init(servername, username);

                    // The application kind is sent with the login. When the server is unreachable,
                    // it also decides whether the offline start is allowed, which happens only for
                    // OneClick.
                    EApplication application = SimpleIoc.Default.GetInstance<IDispatcherHelper>().GetApplication();
                    if (ViewModelLocator.IsConnected)
                    {
                        info($"Login");
                        CResult<CToken> resultOfToken = await CTwsManager.UsersManager.Login(username, password, application);
                        // A failed step on this path is turned into an exception carrying the
                        // server's error text, so the catch below can map it to a localised
                        // message.
                        if (resultOfToken.Ok)
                        {
                            info($"Connection to Event Services");

                            CResult<CUserProfile> user = await CTwsManager.UsersManager.Connect(resultOfToken.Result, SimpleIoc.Default.GetInstance<IDispatcherHelper>().GetTWSVersion(), false);
                            if (CSettings.Instance.IsDebug)
                            {
                                // In debug mode the log prefix becomes the token's first device,
                                // or empty when the token has no device list.
                                CLogger.Prefix = resultOfToken.Result.Devices != null ? resultOfToken.Result.Devices.FirstOrDefault() : "";
                            }

                            if (user.Ok)
                            {
                                info("Init User");
                                // initMyUserAsync logs and absorbs its own exceptions, so a
                                // failure there does not stop the steps that follow.
                                await initMyUserAsync(servername, resultOfToken.Result, user.Result);

                                // The first save has no user or token guid; the save at the end of
                                // the sequence adds both once the applications have loaded.
                                saveLoginInfos(servername, username, password);

                                info("Check update client by parameter");
                                // A failed update check throws through ThrowIfError and aborts the
                                // whole login through the catch below.
                                await updateClientCheckParameter(servername, username, password);

                                info("Save user in DB Lite");
                                CTwsManager.UsersManager.SaveUser(ViewModelLocator.Instance.Main.MyUser);

                                info("Init localisation");
                                setCulture();

                                info("Init User Parameters");
                                // This step, and the notification, call-queue and Prattle steps,
                                // hand their work to TaskMonitor.Create without awaiting it, so
                                // the sequence continues right away.
                                initUserParameters();

                                info("Init NLog targets");
                                ViewModelLocator.Instance.Preferences.NLogParameter.Init();

                                info("Port Sip Log cleaning");
                                sipLogClean();

                                // The current application is chosen from the user's authorizations
                                // before events start, because InitEvent receives it and
                                // saveLoginInfos stores it on new entries.
                                ViewModelLocator.CurrentUser.CurrentApplication = ViewModelLocator.Instance.Login.ChooseApplication(ViewModelLocator.CurrentUser.Authorizations);

                                // When no dispatcher helper is registered, event start counts as
                                // successful.
                                bool isConnectedEvent = SimpleIoc.Default.IsRegistered<IDispatcherHelper>() ? SimpleIoc.Default.GetInstance<IDispatcherHelper>().StartEvent() : true;

                                info("Init Event");
                                // If StartEvent returns false, the whole event block is skipped
                                // without error and the applications still load.
                                if (isConnectedEvent)
                                {
                                    string twsVersion = SimpleIoc.Default.GetInstance<IDispatcherHelper>().GetTWSVersion();
                                    CAppEnvironment appEnvironment = SimpleIoc.Default.GetInstance<IDispatcherHelper>().GetAppEnvironment();
                                    CTwsManager.InitEvent(ViewModelLocator.Instance.Main.MyUser, ViewModelLocator.CurrentUser.CurrentApplication, null, twsVersion, appEnvironment);
                                    if (CTwsManager.EventManager.IsConnected)
                                    {
                                        ViewModelLocator.CurrentUser.ServerInfos.Ip = CTwsManager.EventManager.LocalIp;
                                        CEventsTrace.Init();

                                        info("Init softphone");
                                        CSoftphoneManager.GetSoftphoneInstance();

                                        info("Start Monitor");
                                        // Waits up to about a second for supervision server info,
                                        // and may regenerate the device password.
                                        await startMonitorAsync(init: true);

                                        info("Init akioManager");
                                        CWelvoniaUnifiedManager.GetWelvoniaUnifiedInstance();
                                        CWelvoniaUnifiedManager.Init();

                                        info("Init conversations");
                                        initConversations();

                                        info("Init phones queues");
                                        initPhonesQueue();

                                        info("Init audio preferences queues");
                                        initAudioPreferences();

                                        info("Init Signal R and Prattle");
                                        initPrattle();

                                        info("Init Finished");
                                    }
                                    else
                                    {
                                        // The message begins with "Impossible to connect", which
                                        // the catch maps to the generic connection-failed text.
                                        throw new Exception("Impossible to connect to Event Services");
                                    }
                                }

                                info("Start Application");
                                await StaTasks.Start(() => loadApplications());

                                info("Save Login Infos");
                                saveLoginInfos(servername, username, password, ViewModelLocator.CurrentUser.User.Guid, ViewModelLocator.CurrentUser.Token.Guid);
                            }
                            else
                            {
                                throw new Exception(user.ErrorMessage);
                            }
                        }
                        else
                        {
                            throw new Exception(resultOfToken.ErrorMessage);
                        }
                    }
                    else if (application == EApplication.OneClick)
                    {
                        StartOffLine(servername, username, password);
                    }
                    else
                    {
                        throw new Exception(LangHelper.GetString("ConnectionFailed"));
                    }

                    CLogger.Info("****************************************************************");
                    CLogger.Info("************************ END STARTUP ***************************");
                    CLogger.Info("****************************************************************");
                }
                catch (Exception ex)
                {
                    info(ex.Message);
                    string errorMessage = "", errorDetail = "";

                    // Builds a message and a detail, joined by "|", for the login page. For
                    // example, "Impossible to connect to Event Services" contains no "Impossible
                    // to connect :", so Replace leaves it whole and it becomes the detail under
                    // the localised ConnectionFailed text.
                    if (ex.Message.Contains("Impossible to connect"))
                    {
                        errorMessage = LangHelper.GetString("ConnectionFailed");
                        errorDetail = ex.Message.Replace("Impossible to connect :", "");
                    }
                    else
                    {
                        // Known server error keys. The first key found in the message wins, so
                        // order matters: "user_not_found_ip" and "user_not_found_odbc" come before
                        // "user_not_found", which would also match them.
                        List<string> errors = new List<string> {
                                                                "not_autorized_to_app","user_disabled","not_authorized","not_authentificated_windows",
                                                                "user_password_not_configured","incorrect_password_tws","password_must_be_filled",
                                                                "ldap_server_address_not_configured","parameter_ldap_must_be_filled AuthLdapAdminUsername",
                                                                "parameter_ldap_must_be_filled AuthLdapAdminPassword","parameter_ldap_must_be_filled AuthLdapOu",
                                                                "parameter_ldap_must_be_filled AuthLdapMapField","unable_to_connect_ldap",
                                                                "user_not_found_ip","user_not_found_odbc","user_not_found",
                                                                "incorrect_password_odbc","unknown_authentication_method","incorrect_password_or_user_ldap"
                        };
                        // Null when no key matches; getError then uses the whole message as the
                        // lookup key.
                        string error = errors.FirstOrDefault(m => ex.Message.Contains(m));
                        getError(ex, error, out errorMessage, out errorDetail);
                    }

                    CMessengerManager.LOGIN_ERRORMESSAGE.Send(errorMessage + "|" + errorDetail);
                    // Clearing the user lets a retry through Start pass the already-loaded check.
                    ViewModelLocator.Instance.Main.MyUser = null;
                    CTwsManager.Reset();
                    await StaTasks.Start(() => CMessengerManager.LOGINPAGE_OPEN.Send());
                }
                finally
                {
                    // Runs on success, early return and failure alike, and releases the gate
                    // before logging the elapsed time.
                    _semaphoreSlim.Release();
                    watch.Stop();
                    var elapsedMs = watch.ElapsedMilliseconds;
                    CLogger.Info($"Time to load Caller : {elapsedMs}ms");
                }
            });
        }

        /// <summary>
        /// Runs only on Windows outside debug mode. The URL is the ServerUpdateUrl server parameter
        /// when it is set and non-blank; otherwise an empty string is passed on.
        /// </summary>
        private static async Task updateClientCheckParameter(string servername, string username, string password)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                string url = "";
                if (CSettings.Instance.IsDebug == false)
                {
                    if (ZenvoTec.CParameters.Instance.ServerUpdateUrl != null && !string.IsNullOrWhiteSpace(ZenvoTec.CParameters.Instance.ServerUpdateUrl.TypedValue))
                    {
                        url = ZenvoTec.CParameters.Instance.ServerUpdateUrl.TypedValue;
                    }

                    await updateClient(servername, username, password, url);
                }
            }
        }

        private static async Task updateClient(string servername, string username, string password, string url = "")
        {
            // The debug flag is checked again here, and the check is skipped when no dispatcher
            // helper is registered.
            if (!CSettings.Instance.IsDebug && SimpleIoc.Default.IsRegistered<IDispatcherHelper>())
            {
                CResult result = await SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckUpdate(servername, url);
                result.ThrowIfError();
            }
        }

        private static CAppEnvironment getAppEnvironment()
        {
            return SimpleIoc.Default.GetInstance<IDispatcherHelper>().GetAppEnvironment();
        }

        /// <summary>
        /// Looks up localised text for the key and falls back to the "login_" prefixed key when the
        /// plain key gives an empty string. With key "user_disabled" and message "user_disabled
        /// (ldap)", the detail is " (ldap)". Without a key, the whole message is looked up and the
        /// detail is empty.
        /// </summary>
        private static void getError(Exception ex, string error, out string errorMessage, out string errorDetail)
        {
            if (error != null)
            {
                errorMessage = LangHelper.GetString(error) == ""
                                   ? LangHelper.GetString("login_" + error)
                                   : LangHelper.GetString(error);
                errorDetail = ex.Message.Replace(error, "");
            }
            else
            {
                errorMessage = LangHelper.GetString(ex.Message) == ""
                                   ? LangHelper.GetString("login_" + ex.Message)
                                   : LangHelper.GetString(ex.Message);
                errorDetail = "";
            }
        }

        private static void sipLogClean()
        {
            CLogger.Info("Sip log Cleaning ...");
            // Deletes SDK and SIP log files in the log folder whose last write is more than 20
            // days old. Run at noon on the 30th, it removes files last written before noon on the
            // 10th. ToList fixes the matches before the parallel deletes. A failed delete surfaces
            // from ForAll as an AggregateException, which ends the login through Start's catch.
            DirectoryInfo dir = new DirectoryInfo(CNLog.PathFile);
            DateTime dateLimite = DateTime.Now.AddDays(-20);
            dir.GetFiles("WinSDK_Log_*.log").Where(f => f.LastWriteTime < dateLimite).ToList().AsParallel<FileInfo>().ForAll(
                f => { File.Delete(f.FullName); });
            dir.GetFiles("PortSIP_Log_*.log").Where(f => f.LastWriteTime < dateLimite).ToList().AsParallel<FileInfo>().
                ForAll(f => { File.Delete(f.FullName); });
            CLogger.Info("Sip log Cleaned");
        }

        /// <summary>
        /// Starts supervision monitoring for the user's token. For non-softphone users it then
        /// polls SupervisionServerInfos: 10 reads with a 100 ms delay after each unset read, until
        /// a value appears. "InvalidPassword" triggers a new device password and a restart of
        /// monitoring with init false.
        /// </summary>
        private static async Task startMonitorAsync(bool init = true)
        {
            await CWebServicesManager.Instance.Toolkit.TWS_WebStartMonitorAsync(ViewModelLocator.Instance.Main.MyUser.Token.Guid, "TWS-CAL", "");
            if (!ViewModelLocator.Instance.Main.MyUser.IsSoftphone)
            {
                int count = 10;
                string serverInfos;
                do
                {
                    serverInfos = ViewModelLocator.Instance.Main.MyUser.ServerInfos.SupervisionServerInfos;
                    switch (serverInfos)
                    {
                        case "InvalidPassword":
                            // Tentative de régénération du mot de passe
                            var tokenGuid = ViewModelLocator.Instance.Main.MyUser.Token.Guid;
                            // The device is the token's first one, or null when there is none.
                            // Without a device no password is set, and the loop still ends because
                            // the value is non-null.
                            var device = ViewModelLocator.Instance.Main.MyUser.Token.Devices?.Length > 0
                                             ? ViewModelLocator.Instance.Main.MyUser.Token.Devices[0] : null;
                            if (!string.IsNullOrEmpty(device))
                            {
                                string passwordDevice = ViewModelLocator.Instance.Login.SetDevicePassword(init);
                                await CWebServicesManager.Instance.User.TWS_SetUserDevicePasswordAsync(tokenGuid, device, passwordDevice);
                                ViewModelLocator.Instance.Main.MyUser.ServerInfos.SupervisionServerInfos = null;

                                // Repeats the start and the polling; init false is what
                                // SetDevicePassword receives on this pass.
                                await startMonitorAsync(init: false);
                            }

                            break;
                    }

                    // Any value stops the polling, including "InvalidPassword" after it has been
                    // handled.
                    if (serverInfos != null)
                    {
                        break;
                    }

                    await Task.Delay(100);
                }
                while (--count > 0 && serverInfos == null);
            }
        }

        /// <summary>
        /// Loads the user from the offline store for the server, sets contacts, loads the
        /// applications and saves login info with the user and token guids. It uses the same gate
        /// as Start, but on failure it sends the raw exception message without Start's key mapping.
        /// </summary>
        public static void StartOffLine(string servername, string username = null, string password = null)
        {
            Task.Factory.StartNew(async () =>
            {
                await _semaphoreSlim.WaitAsync();
                try
                {
                    CTwsManager.InitOffline(servername);
                    ViewModelLocator.Instance.Main.MyUser = await CTwsManager.UsersManager.GetUserOffLine(servername);
                    setContacts();

                    info("Start Application");
                    await StaTasks.Start(() => loadApplications());

                    info("Save Login Infos");
                    saveLoginInfos(servername, username, password, ViewModelLocator.CurrentUser.User.Guid, ViewModelLocator.CurrentUser.Token.Guid);
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                    CMessengerManager.LOGIN_ERRORMESSAGE.Send(ex.Message);
                    ViewModelLocator.Instance.Main.MyUser = null;
                    CTwsManager.Reset();
                    await StaTasks.Start(() => CMessengerManager.LOGINPAGE_OPEN.Send());
                }
                finally
                {
                    _semaphoreSlim.Release();
                }
            });
        }

        private static void initUserParameters()
        {
            TaskMonitor.Create(initUserParametersAsync);
        }

        /// <summary>
        /// Contacts, auto-start, sound alerts and notifications run in this order. The method
        /// contains no await, so its body runs synchronously once invoked.
        /// </summary>
        private static async Task initUserParametersAsync()
        {
            info("Set Contacts");
            setContacts();
            info("Check Auto Start");
            checkAutoStart();
            info("Init sound Alerts");
            ViewModelLocator.Instance.Main.Sound.Init();
            info("Init Notifications");
            initNotifications();
        }

        private static void initNotifications()
        {
            TaskMonitor.Create(initNotificationsAsync);
        }

        /// <summary>
        /// Keeps the first DisplayMissedCall notification for the call log. A null array from the
        /// service skips straight to fetching the notification list.
        /// </summary>
        private static async Task initNotificationsAsync()
        {
            CNotification[] myNotifications = await CWebServicesManager.Instance.User.TWS_GetMyNotificationsAsync(ViewModelLocator.Instance.Main.MyUser.Token.Guid);
            if (myNotifications != null)
            {
                CNotification mustDisplayMissingCallNotification = myNotifications.FirstOrDefault(u => u.ActionType == EActionType.DisplayMissedCall);
                if (mustDisplayMissingCallNotification != null)
                {
                    ViewModelLocator.Instance.Main.CallLogs.NotificationMissedCall = mustDisplayMissingCallNotification;
                }
            }

            await ViewModelLocator.Instance.Main.NotificationManager.GetAsync();
        }

        /// <summary>
        /// Server auto-fill is enabled only outside debug mode with a command-line server.
        /// Auto-start is decided in this order: a command-line username, then the server manager's
        /// CanAutoConnect, then the automatic-login setting. That last case fills a missing server,
        /// the username and the decrypted password from the last login info. When none applies,
        /// CanAutoStart is left as it was.
        /// </summary>
        private static void canAutoStart(CAppParameters appParameters)
        {
            CTwsManager.ServerManager.ServernameFillAuto = !appParameters.IsDebug && !string.IsNullOrWhiteSpace(appParameters.Servername);

            if (!string.IsNullOrWhiteSpace(appParameters.Username))
            {
                appParameters.CanAutoStart = true;
            }
            else if (CTwsManager.ServerManager.CanAutoConnect)
            {
                appParameters.CanAutoStart = true;
            }
            else if (CSettings.Instance.IsAutomaticallyLogin)
            {
                appParameters.Servername = appParameters.Servername ?? CSettings.Instance.LastLoginInfo.Servername;
                appParameters.Username = CSettings.Instance.LastLoginInfo.Username;
                appParameters.Password = new CCryptage().DecrypterChaine(CSettings.Instance.LastLoginInfo.Password);
                appParameters.CanAutoStart = true;
            }
        }

        private static void setCallQueues()
        {
            EOperatingSystems operatingSystem = SimpleIoc.Default.GetInstance<IDispatcherHelper>().GetEOperatingSystems();
            // Call queues are initialised only when the dispatcher reports Windows.
            if (operatingSystem == EOperatingSystems.Windows)
            {
                ViewModelLocator.Instance.Main.CallQueues.Init();
            }
        }

        /// <summary>
        /// The server culture wins unless the server user record is older than the local culture
        /// preference. For example, a user updated on the 1st with a local change on the 3rd keeps
        /// the local culture. The change runs on the UI thread; errors are only logged.
        /// </summary>
        private static void setCulture()
        {
            try
            {
                string culture = ViewModelLocator.Instance.Main.MyUser.User.UserInfos.Culture;

                if (ViewModelLocator.Instance.Main.MyUser.User.UpdatedOn < ViewModelLocator.Instance.Preferences.Culture.UpdateOn)
                {
                    // Take local culture setting
                    culture = ViewModelLocator.Instance.Preferences.Culture.Culture.CultureId;
                }

                if (!string.IsNullOrWhiteSpace(culture) && SimpleIoc.Default.IsRegistered<IDispatcherHelper>())
                {
                    SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
                    {
                        culture = LangHelper.ChangeCulture(culture);

                        // Matched on the id LangHelper actually applied; no match sets the
                        // preference to null.
                        ViewModelLocator.Instance.Preferences.Culture.Culture = ViewModelLocator.Instance.Preferences.Culture.AllCultures.FirstOrDefault(u => u.CultureId == culture);
                    });
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Sets or removes operating-system auto-start to match the AutoStart parameter, and does
        /// nothing when no register manager is registered.
        /// </summary>
        private static void checkAutoStart()
        {
            if (SimpleIoc.Default.IsRegistered<IRegisterManager>())
            {
                if (ViewModelLocator.Parameters.AutoStart.TypedValue)
                {
                    SimpleIoc.Default.GetInstance<IRegisterManager>().SetAutoStart();
                }
                else
                {
                    SimpleIoc.Default.GetInstance<IRegisterManager>().RemoveAutoStart();
                }
            }
        }

        /// <summary>
        /// Each progress step is both logged and sent to the loading screen.
        /// </summary>
        private static void info(string message)
        {
            CLogger.Info(message);
            CMessengerManager.MESSAGE_LOADING_CONNECTION.Send(message);
        }

        /// <summary>
        /// MyUser is set before the rule lookup, so if only the rule lookup fails, the user stays
        /// loaded without rule information. Errors are logged, not rethrown.
        /// </summary>
        private static async Task initMyUserAsync(string servername, CToken token, CUserProfile userProfile)
        {
            try
            {
                ViewModelLocator.Instance.Main.MyUser = await CTwsManager.UsersManager.GetMyuser(servername, token, userProfile);
                CResult<string> topUserRuleSharedName = await CWebServicesManager.Instance.Rules.TWS_GetTopUserRuleSharedNameAsync(ViewModelLocator.Instance.Main.MyUser.Token.Guid, ViewModelLocator.Instance.Main.MyUser.Contact.Guid);
                ViewModelLocator.Instance.Main.MyUser.Contact.SetRulesInformation(topUserRuleSharedName);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private static void initPhonesQueue()
        {
            TaskMonitor.Create(initPhonesQueueAsync);
        }

        private static void initAudioPreferences()
        {
            ViewModelLocator.Instance.Preferences.Audio.Init();
        }

        private static async Task initPhonesQueueAsync()
        {
            // Waits three seconds before initialising the call queues.
            await Task.Delay(3000);
            info("Init Call Queues");
            setCallQueues();
        }

        private static void initPrattle()
        {
            // Starts the SignalR connection with the current token in a monitored task that is not
            // awaited.
            TaskMonitor.Create(async () =>
            { await CTwsManager.SignalRManager.InitAsync(ViewModelLocator.CurrentUser.Token.Guid); });
        }

        private static void initConversations()
        {
            ViewModelLocator.Instance.Main.Communications.Init();
        }

        /// <summary>
        /// Records the server as last used and saves settings; the per-user entry is touched only
        /// for a non-blank username with remember-username on. Entries match server and user
        /// case-insensitively, so "SRV"/"Bob" finds "srv"/"bob". The password is stored encrypted.
        /// Guids change only when passed, so Start's first save keeps the earlier ones. Errors are
        /// logged.
        /// </summary>
        private static void saveLoginInfos(string servername, string username, string password, string userGuid = null, string tokenGuid = null)
        {
            try
            {
                CSettings.Instance.LastServerUsed = servername;

                if (!string.IsNullOrWhiteSpace(username) && CSettings.Instance.IsRememberUsername)
                {
                    CSettingsLoginInfo li = CSettings.Instance.LoginInfos.FirstOrDefault(u => u.Servername.ToLower() == servername.ToLower() && u.Username.ToLower() == username.ToLower());
                    if (li == null)
                    {
                        li = new CSettingsLoginInfo
                        {
                            Username = username,
                            Servername = servername,
                            ChoosedApplication = ViewModelLocator.CurrentUser.CurrentApplication
                        };
                        CSettings.Instance.LoginInfos.Add(li);
                    }

                    password = new CCryptage().EncrypterChaine(password);
                    if (li.Password != password)
                    {
                        li.Password = password;
                    }

                    li.DateLastUse = DateTime.Now;
                    if (userGuid != null)
                    {
                        li.UserGuid = userGuid;
                    }

                    if (tokenGuid != null)
                    {
                        li.TokenGuid = tokenGuid;
                    }
                }

                CSettings.Instance.Save();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private static void setContacts()
        {
            CTwsManager.PeopleManager.Init(ViewModelLocator.Instance.Main.MyUser);
            // Initialises the people manager with the loaded user, then marks every contact
            // offline.
            CTwsManager.PeopleManager.ResetAllContactsOffline();
        }

        /// <summary>
        /// Drops blank arguments first, then parses the options; the first leftover argument not
        /// containing "--squirrel" becomes the server name. For example, "srv01 -d 5 --debug" gives
        /// Servername "srv01", Delay 5 and IsDebug true. An unparsable delay leaves 0. Any
        /// exception is logged and null is returned.
        /// </summary>
        private static CAppParameters getParameters(string[] args)
        {
            try
            {
                CLogger.Info("Getting arguments...");
                CAppParameters result = new CAppParameters();
                int delay = 0;

                args = args?.Where(u => !string.IsNullOrWhiteSpace(u)).ToArray();
                if (args != null && args.Length > 0)
                {
                    CLogger.Info("args : {0}", string.Join(" ", args));

                    _optionSet = new OptionSet {
                                                   { "d|delay=", "Delay", v => int.TryParse(v, out delay) },
                                                   { "u|username=", "Username", v => result.Username = v  },
                                                   {"debug","Debug mode",v=> { if (v!=null){ result.IsDebug=true; }}},
                                                   { "makecall","Make Call mode",v=> { if (v!=null){ result.MakeCall=true; }}}

                    };

                    List<string> extra = _optionSet.Parse(args);

                    result.Servername = extra.FirstOrDefault(s => !s.Contains("--squirrel"));
                    result.Delay = delay;
                }

                return result;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

            return null;
        }

        /// <summary>
        /// Applies the user's saved local theme on the UI thread when one is set, then broadcasts
        /// the request to load the applications.
        /// </summary>
        private static void loadApplications()
        {
            if (ViewModelLocator.UserLocalSettings.UseTheme != null)
            {
                SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
                {
                    CMessengerManager.THEME_CHANGED.Send(ViewModelLocator.UserLocalSettings.UseTheme);
                });
            }

            CMessengerManager.APPLICATIONS_LOAD.Send();
        }

        /// <summary>
        /// Parses the entry assembly location as a URI and returns its host when that host is a DNS
        /// name or an IPv4 address. For example, a UNC path such as \\srv01\share\app.exe yields
        /// "srv01", while a local drive path has no such host and returns null. If parsing fails,
        /// the resulting exception is logged and null is returned.
        /// </summary>
        private static string getServerNameFromUri()
        {
            try
            {
                Uri.TryCreate(Assembly.GetEntryAssembly().Location, UriKind.RelativeOrAbsolute, out Uri uri);
                if (uri.HostNameType == UriHostNameType.Dns || uri.HostNameType == UriHostNameType.IPv4)
                {
                    CLogger.Info("Servername from uri : " + uri.Host);
                    return uri.Host;
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

            return null;
        }
    }
}
