/*
 * Holds the server name and the authentication methods allowed for the current Windows user.
 * SetAutoConnectInfos turns that user's pipe-separated method list into Auth_ flags and remembers
 * the first method. The computed properties read those flags, so until SetAutoConnectInfos
 * succeeds they report the defaults: no auto-connect, and both the password and the auth panel are
 * required.
 */
using System;
using DorsaLix;
using TWS_Logger;

namespace TWS_Manager.Manager.libs
{
    public class CServerManager
    {
        string _firstMethod;
        public string Servername { get; set; }
        public bool ServernameFillAuto { get; set; }
         internal CServerManager(string servername )
         {
             Servername = servername;
         }

        public bool SetAutoConnectInfos()
        {
            try
            {
                // Returns false and leaves every flag false when no auto-connect information
                // exists for Environment.UserName.
                if (CTwsManager.UsersManager.TryGetAutoConnectInfos(Environment.UserName, out CAutoConnectInfos autoConnectInfos))
                {
                    IsUser = autoConnectInfos.IsUser;
                    CLogger.Info($"IsUser : {IsUser}");
                    string[] _methods = autoConnectInfos.AuthMethods.Split('|');
                    //on prend la première méthode
                    bool first = true;
                    foreach (string _authMethod in _methods)
                    {
                        // For example, "windows|tws" sets Auth_WINDOWS and Auth_TWS and records
                        // Auth_WINDOWS as the first method. CanAutoConnect then becomes true, and
                        // so do NeedPassword and DisplayAuthPanel.
                        string _propriety = "Auth_" + _authMethod.ToUpper();
                        // If a method name has no matching Auth_ property, GetProperty returns
                        // null and SetValue throws. The exception is logged and false is returned,
                        // while any flags already set stay set.
                        GetType().GetProperty(_propriety).SetValue(this, true);
                        if (first)
                        {
                            _firstMethod = _propriety;
                            first = false;
                        }
                        CLogger.Info("Method : " + _propriety);
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return false;

        }

        public bool IsUser { get; private set; }
        public bool Auth_WINDOWSSECURITY { get; private set; }
        public bool Auth_TWS { get; private set; }
        public bool Auth_LDAP { get; private set; }
        public bool Auth_NONE { get; private set; }
        public bool Auth_WINDOWS { get; private set; }
        public bool Auth_IP { get; private set; }
        public bool Auth_ODBC { get; private set; }
        bool notInit => !Auth_WINDOWSSECURITY && !Auth_TWS && !Auth_LDAP && !Auth_NONE && !Auth_WINDOWS && !Auth_IP && !Auth_ODBC;

        public bool DisplayAuthPanel => notInit || Auth_TWS || Auth_LDAP|| Auth_NONE || Auth_ODBC ;
        /// <summary>
        /// Only the first listed method decides auto-connect. A Windows or IP method that appears
        /// later in the list does not count here.
        /// </summary>
        public bool CanAutoConnect => _firstMethod == "Auth_WINDOWSSECURITY" && Auth_WINDOWSSECURITY || _firstMethod == "Auth_WINDOWS" && Auth_WINDOWS || _firstMethod == "Auth_IP" && Auth_IP;
        /// <summary>
        /// Unlike CanAutoConnect, any position of a Windows method in the list is enough here.
        /// </summary>
        public bool CanConnect => IsUser && (Auth_WINDOWSSECURITY || Auth_WINDOWS);
        public bool NeedPassword => string.IsNullOrWhiteSpace(_firstMethod) || Auth_TWS || Auth_LDAP || Auth_NONE || Auth_ODBC ;
    }
}
