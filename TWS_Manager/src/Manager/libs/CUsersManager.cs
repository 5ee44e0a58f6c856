/*
 * Signs a user in and builds the user session from the server's web services and a local lite
 * database. Login asks the server which authentication methods apply to a username, then tries
 * single sign-on, Windows credentials, plain credentials and a last single sign-on retry in that
 * order, and returns a result holding a token or an error message. Connect fetches the profile for
 * that token, and GetMyuser turns token and profile into a CUser, loading directories and alerter
 * template only when online. SaveUser keeps the one stored user record that GetUserOffLine reads
 * back for an offline start. The instance flag _canUseWindowsSecurity gates single sign-on in
 * Login and in both CanAutoConnect overloads.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using DorsaLix;
using TWS_Localizing;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.LocalDatabase;
using TWS_Security;
using BrideNor;


namespace TWS_Manager.Manager.libs
{
    public class CUsersManager
    {
        #region Constants
        /// <summary>
        /// Compared against the server's AuthMethods after ToUpper, so the match ignores case.
        /// </summary>
        private const string __windows__security__ = "WINDOWSSECURITY";
        private const string __TWS__ = "TWS";
        private const string __None__ = "NONE";
        private const string __Ldap__ = "LDAP";
        private const string __Windows__ = "WINDOWS";
        #endregion

        #region Members
        /// <summary>
        /// Creates a new API key on each Login call.
        /// </summary>
        private IApiKeysManager _apiManager;
        private CUsers _users;
        /// <summary>
        /// Set once in the constructor; when false, CanAutoConnect returns false and Login never
        /// attempts single sign-on.
        /// </summary>
        private bool _canUseWindowsSecurity;
        #endregion

        #region Constructors
        internal CUsersManager(bool canUseWindowsSecurity = true)
        {
            _apiManager = new CApiKeysManager();
            _canUseWindowsSecurity = canUseWindowsSecurity;
        }
        #endregion

        #region Properties
        public CUsers Users
        {
            get
            {
                // Created on first read and the same instance is returned afterwards.
                if(_users == null)
                    _users = new CUsers();

                return _users;
            }
        }
        #endregion

        #region Private and public Methods
        /// <summary>
        /// Any failure of the web call is replaced by a localized server-not-found error, so
        /// callers lose the original exception.
        /// </summary>
        public async Task<CAutoConnectInfos> GetAutoConnectInfos(string username)
        {
            CAutoConnectInfos autoConnectInfos = null;
            try
            {
                autoConnectInfos = await CWebServicesManager.Instance.User.TWS_GetAutoConnectInfosAsync(username);
            }
            catch
            {
                // The default server name is put in place of the {0} placeholder of the localized
                // message.
                throw new Exception(LangHelper.GetString("Error_Server_Not_Found").Replace("{0}", CTwsManager.Ports.DefaultServername));
            }

            return autoConnectInfos;
        }

        /// <summary>
        /// Synchronous form of the lookup, which blocks the calling thread until the background
        /// lookup finishes; errors are logged and swallowed, so failure shows up only as a null
        /// return.
        /// </summary>
        private CAutoConnectInfos getAutoConnectInfos(string username)
        {
            // Initial count 0 makes Wait block until the single Release in the finally block.
            SemaphoreSlim signal = new SemaphoreSlim(0, 1);
            CAutoConnectInfos autoConnectInfos = null;

            // StartNew with an async lambda returns a task that completes at the first await, so
            // the semaphore, not that task, is what waits for the lookup to end.
            Task.Factory.StartNew(async () =>
            {
                try
                {
                    autoConnectInfos = await CWebServicesManager.Instance.User.TWS_GetAutoConnectInfosAsync(username);
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                }
                finally
                {
                    // Released in finally so that a failed lookup still frees the waiting thread
                    // instead of leaving it blocked.
                    signal.Release();
                }
            });
            signal.Wait();
            return autoConnectInfos;
        }

        /// <summary>
        /// Returns false with a null out value when the lookup gives no data, including when it
        /// failed, since failures inside getAutoConnectInfos come back as null.
        /// </summary>
        public bool TryGetAutoConnectInfos(string username, out CAutoConnectInfos autoConnectionInfos)
        {
            autoConnectionInfos = null;
            try
            {
                CLogger.Info("Trying Get AutoConnectInfos");
                autoConnectionInfos = getAutoConnectInfos(username);
                if (autoConnectionInfos == null)
                {
                    CLogger.Warn("Impossible to connect");
                    return false;
                }
                CLogger.Info("AutoConnectInfos done");
            }
            catch(Exception exc)
            {
                CLogger.Error(exc);
                return false;
            }
            return true;
        }

        /// <summary>
        /// When the flag is off this returns false without calling the server; otherwise the
        /// server-not-found exception of the lookup reaches the caller.
        /// </summary>
        public async Task<bool> CanAutoConnect(string username)
        {
            if (_canUseWindowsSecurity)
            {
                var autoConnectInfos = await GetAutoConnectInfos(username);
                return CanAutoConnect(autoConnectInfos);
            }
            return false;
        }

        public bool CanAutoConnect(CAutoConnectInfos autoConnectionInfos)
        {
            // The infos must not be null; the user must be known and the methods must begin with
            // WINDOWSSECURITY, so "WindowsSecurity,Tws" qualifies but "Windows" does not.
            if (_canUseWindowsSecurity && autoConnectionInfos.IsUser && autoConnectionInfos.AuthMethods.ToUpper().StartsWith(__windows__security__))
                return true;
            return false;
        }

        public async Task<CResult<CUserProfile>> Connect(CToken token, string version, bool lite)
        {
            CResult<CUserProfile> result = new CResult<CUserProfile>();
            try
            {
                CUserProfile profile = null;
                try
                {
                    // The profile call for a given version is tried first; any failure falls back
                    // to the call without a version.
                    profile = await CWebServicesManager.Instance.User.TWS_GetMyProfileByVersionAsync(token.Guid, version);
                }
                catch
                {
                    // A failure here is caught by the outer handler and becomes the result's error
                    // message.
                    profile = await CWebServicesManager.Instance.User.TWS_GetMyProfileAsync(token.Guid);
                }
                result.Result = profile;
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Login with username and password
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="application"></param>
        /// Authentication order :
        /// 1 : NTLM (Windows Security) if env_username = username and config use it
        /// 2 : Windows with username and password
        /// 3 : username and password (Database)
        /// 4 : if config use NTLM try one more time NTLM
        /// <returns></returns>
        public async Task<CResult<CToken>> Login(string username, string password, RaldaNo.EApplication application)
        {
            string envUsername = Environment.UserName.ToLower();

            CLogger.Info("Login : " + username);
            CLogger.Info(string.Format("Application : {0}", application));
            CLogger.Info("Environment UserName : " + envUsername);

            // If no attempt below runs, the caller gets this message back.
            CResult<CToken> result = new CResult<CToken>() { ErrorMessage = "No logged" };
            try
            {
                // A typed username that differs from the session name, ignoring case, turns off
                // single sign-on for this call only.
                bool canUseWindowsSecurity = _canUseWindowsSecurity && (string.IsNullOrWhiteSpace(username) || username.ToLower() == envUsername);
                string _apiKey = null;

                // Mobile logins get an API key created with an extra "TWS-MOB" argument.
                if (application == RaldaNo.EApplication.MOBILE)
                    _apiKey = _apiManager.CreateApi(CTwsManager.Ports.DefaultServername, RaldaNo.EApiKeyScope.TWS, "TWS-MOB");
                else
                    _apiKey = _apiManager.CreateApi(CTwsManager.Ports.DefaultServername, RaldaNo.EApiKeyScope.TWS);

                // A blank username looks up the session user instead; a lookup failure lands in
                // the catch below as the localized server-not-found message.
                CAutoConnectInfos autoConnectionInfos = await GetAutoConnectInfos(String.IsNullOrWhiteSpace(username)? envUsername: username);

                string authMethods = autoConnectionInfos.AuthMethods.ToUpper();
                CLogger.Info("Use authMethods : " + authMethods);

                // When the methods are exactly WINDOWSSECURITY, single sign-on is the only attempt
                // and its result is returned even when it fails.
                if (authMethods == __windows__security__ && canUseWindowsSecurity && autoConnectionInfos.IsUser)
                {
                    CLogger.Info("Authentication by NTLM (Windows Security)");
                    // No username or password is sent, so the server identifies the caller from
                    // the Windows session.
                    result = await CWebServicesManager.Instance.UserAuth.TWS_GetMyToken2Async(_apiKey, null, null);
                    CLogger.Info(string.Format("Authentication by NTLM : {0}", result.Ok));
                    return result;
                }

                // Methods that only begin with WINDOWSSECURITY, such as "WINDOWSSECURITY,TWS", try
                // single sign-on first and fall through to the other attempts when it fails.
                if (authMethods.StartsWith(__windows__security__) && canUseWindowsSecurity && autoConnectionInfos.IsUser)
                {
                    CLogger.Info("Try authentication by NTLM (Windows Security)");
                    result = await CWebServicesManager.Instance.UserAuth.TWS_GetMyToken2Async(_apiKey, null, null);
                    CLogger.Info(string.Format("Authentication by NTLM : {0}", result.Ok));
                }

                if (!result.Ok)
                {
                    // The Windows credential attempt sends the typed username, or the session
                    // username when none is typed. It is skipped when the methods start with WINDOWSSECURITY,
                    // because that case was handled by single sign-on above.
                    if (authMethods.StartsWith(__Windows__) && !authMethods.StartsWith(__windows__security__) && autoConnectionInfos.IsUser)
                    {
                        CLogger.Info("Try authentication Windows");
                        result = await CWebServicesManager.Instance.User.TWS_GetMyToken2Async(_apiKey, string.IsNullOrWhiteSpace(username) ? envUsername : username, password);
                        CLogger.Info(string.Format("Authentication Windows : {0}", result.Ok));
                    }

                    if (!result.Ok)
                    {
                        // The generic database attempt needs a typed username; with a blank one it
                        // is skipped.
                        if (!string.IsNullOrWhiteSpace(username))
                        {
                            CLogger.Info("Try generic authentication");
                            result = await CWebServicesManager.Instance.User.TWS_GetMyToken2Async(_apiKey, username, password);
                            CLogger.Info(string.Format("Generic authentication : {0}", result.Ok));
                        }
                        if (!result.Ok)
                        {
                            // Last attempt: single sign-on is retried whenever any Windows method
                            // is allowed. It still depends on the local flag, which is false
                            // when the usernames differ.
                            if (authMethods.Contains(__windows__security__) || authMethods.Contains(__Windows__))
                            {
                                if (canUseWindowsSecurity)
                                {
                                    CLogger.Info("Try authentication by NTLM (Windows Security)");
                                    result = await CWebServicesManager.Instance.UserAuth.TWS_GetMyToken2Async(_apiKey, null, null);
                                    CLogger.Info(string.Format("Authentication by NTLM : {0}", result.Ok));
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception keeps the last result object but replaces its error message.
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        public void SaveUser(CUser user)
        {
            // Every stored user is deleted first, so exactly one record remains for GetFirst in
            // GetUserOffLine to read.
            CTwsManager.DbLiteManager.DeleteAll<CUserDb>();
            var userDb = new CUserDb() { Servername = user.CurrentServerName, UserProfile = user.UserProfile, Token = user.Token };
            CTwsManager.DbLiteManager.Save(userDb);
        }

        public async Task<CUser> GetUserOffLine(string servername)
        {
            var userDb = CTwsManager.DbLiteManager.GetFirst<CUserDb>();

            // With no saved user there is nothing to start offline from, so a localized error is
            // thrown.
            if (userDb == null)
            {
                throw new Exception(LangHelper.GetString("OfflineStartingFailed"));
            }

            // The server name saved with the user is used, and the offline flag skips all web
            // calls.
            return await GetMyuser(userDb.Servername, userDb.Token, userDb.UserProfile, true);
        }

        public async Task<CUser> GetMyuser(string servername, CToken token, CUserProfile userProfile, bool isOffline = false)
        {
            // Parameters come from the profile and are applied before anything that reads them,
            // starting with the supervision colors.
            var parameters = CTwsManager.ParameterManager.SetParameters(userProfile.Parameters);

            CSupervisionsStates.Init(parameters.DeliveredCallColor.TypedValue, parameters.EstablishedCallColor.TypedValue);

            // I retrieve the user and his profile :
            CUser user = new CUser(token, userProfile, servername, CTwsManager.TWS_Url)
            {
                Parameters = parameters
            };

            // Offline, the directories are an empty collection and AlerterTemplate is left unset.
            if (!isOffline)
            {
                user.Directories = await CWebServicesManager.Instance.User.TWS_GetMyDirectoriesAsync(token.Guid);
                user.AlerterTemplate = await CWebServicesManager.Instance.User.TWS_GetMyAlerterAsync(token.Guid);
            }
            else
                user.Directories = new System.Collections.ObjectModel.ObservableCollection<CDirectory>();

            user.LocalSettings = loadSettings();

            // Runs last, after directories and local settings are on the user.
            CListenerParameters.Init(parameters, user);
            // I return the new user :
            return user;
        }

        /// <summary>
        /// Uses the first stored settings record, or a new one when the database holds none.
        /// </summary>
        private CUserSettingsDb loadSettings()
        {
            CUserSettingsDb settings = CTwsManager.DbLiteManager.GetFirst<CUserSettingsDb>();
            if(settings == null)
            {
                settings = new CUserSettingsDb();
            }
            // SaveSettings writes only when IsDirty is true and then calls Reset, so calling Reset
            // here puts freshly loaded settings in the same state as just-saved ones.
            settings.Reset();
            return settings;
        }

        public void SaveSettings(CUserSettingsDb settings)
        {
            if (settings.IsDirty())
            {
                // The fixed Id 1 is set before every save of the settings.
                settings.Id = 1;
                CTwsManager.DbLiteManager.Save(settings);
                settings.Reset();
            }
        }
        #endregion
    }
}
