/*
 * Issues and checks login tokens for contacts flagged as users, proving identity through a
 * configurable chain of methods: Windows identity, a stored admin password, LDAP bind, client IP,
 * an ODBC table lookup, or none. The public entry points resolve a contact from a username, a
 * device number, the Windows identity or the remote IP. They then run that user's AuthMethods list
 * in order until one step yields a token. Each step ends in GetOrCreateToken or
 * GetOrCreateTokenResult, which reuse an existing token or save a new one, and which require
 * authorization to at least one of four applications. Tokens and contacts are held in two
 * Guid-keyed dictionaries, each paired with an expiry dictionary that slides forward by
 * MaxCacheTime milliseconds on every hit. A static lock serializes token creation and the
 * token-to-user lookups, and because it is re-entrant, GetUserByToken can call GetMyToken while
 * already holding it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Interfaces;
using TWS_Logger;
using System.Text.RegularExpressions;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using System.Web;
using Newtonsoft.Json;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Novell.Directory.Ldap;
using System.Data.Odbc;

namespace TWS_TokensController
{
    public class CTokensController : ITokensController
    {
        /// <summary>
        /// Static, so it is shared by every instance of the controller even though the caches are
        /// per instance. The Dictionary fields below are not thread-safe, and the methods that take
        /// this lock are the ones that serialize access to them.
        /// </summary>
        private static object lockObject = new object();
        /// <summary>
        /// Fixed token strings exposed through the properties below. The code in this class never
        /// compares them against incoming tokens.
        /// </summary>
        public const string MOBILETOKEN = "ACBCEE07-0220-1341-8412-3031984AAECF";
        public const string MAGICTOKEN = "FFFFFFFF-7D4C-40FC-B08C-D76EB53DC42D";
        public const string ADMINTOKEN = "AAA1117B-C956-1234-BB9E-A100518735AA";
        /// <summary>
        /// Token cache keyed by token Guid. Every key here has a matching key in
        /// tokensCacheExpirations, because AddTokenToCache and CheckTokenCacheExpiration always add
        /// or remove both together.
        /// </summary>
        private Dictionary<String, CToken> tokensCache;
        /// <summary>
        /// Contact cache keyed by contact Guid. It is kept in step with usersCacheExpirations in
        /// the same paired way as the token cache.
        /// </summary>
        private Dictionary<String, CContact> usersCache;
        private IDictionary<string, DateTime> usersCacheExpirations;
        private IDictionary<string, DateTime> tokensCacheExpirations;
        /// <summary>
        /// Sliding cache lifetime in milliseconds. If reading the parameter throws in the
        /// constructor, this stays at 0, so each entry's expiry equals the moment it was stored.
        /// </summary>
        private int maxCacheTime;
        /// <summary>
        /// Null means the parameter has not been read yet. See AuthLdapFindUserPart.
        /// </summary>
        private bool? authLdapFindUserPart;

        public string MOBILE_TOKEN
        {
            get
            {
                return MOBILETOKEN;
            }
        }

        public string MAGIC_TOKEN
        {
            get
            {
                return MAGICTOKEN;
            }
        }

        public string ADMIN_TOKEN
        {
            get
            {
                return ADMINTOKEN;
            }
        }

        /// <summary>
        /// Reads the AuthLdapFindUserPart parameter (default false) on first use and keeps it for
        /// the life of the instance. Later changes to the parameter are not seen until a new
        /// controller is built.
        /// </summary>
        private bool AuthLdapFindUserPart
        {
            get
            {
                if (this.authLdapFindUserPart == null)
                {
                    this.authLdapFindUserPart = CContext.Controllers.Parameters.GetValue<bool>("AuthLdapFindUserPart", false, "");
                }
                return this.authLdapFindUserPart.Value;
            }
        }

        public CTokensController()
        {
            this.tokensCache = new Dictionary<string, CToken>();
            this.usersCache = new Dictionary<string, CContact>();
            this.usersCacheExpirations = new Dictionary<string, DateTime>();
            this.tokensCacheExpirations = new Dictionary<string, DateTime>();

            try
            {
                // The default of 60000 gives a one-minute sliding lifetime for cached tokens and
                // contacts.
                this.maxCacheTime = CContext.Controllers.Parameters.GetValue<int>("MaxCacheTime", 60000, null, null);
            }
            catch (Exception exception)
            {
                CLogger.Error(exception);
            }
        }

        /// <summary>
        /// Lets an administrator obtain a token on behalf of a user. The admin account must match
        /// by username and password, and the API key must pass the AdminLogin scope check for the
        /// target user's domain. A non-super-user admin must also cover that domain. Any failure is
        /// returned as the result's ErrorMessage rather than thrown.
        /// </summary>
        public CResult<CToken> GetMyTokenAdmin(string apiKey, string adminUsername, string adminPassword, string username)
        {
            CResult<CToken> result = new CResult<CToken>();
            try
            {
                var adminUserFound = CContext.Database.Queryable<CAdminUser>().Where(currentFound => currentFound.Username == adminUsername).FirstOrDefault();
                if (adminUserFound == null)
                {
                    throw new CTwsException("admin username not found");
                }
                // Stays empty when the supplied password already has MD5 form. In that case only
                // the direct comparison below can succeed.
                var adminPasswordHash = "";
                if (!CHelps.IsMd5(adminPassword))
                {
                    adminPasswordHash = CHelps.Md5Hash(adminPassword);
                }
                // The stored password may hold either the raw value or its MD5 hash. For example,
                // a stored hash matches when the caller sends the plain password, because the
                // plain password is hashed above before comparing.
                if (adminUserFound.Password != adminPassword && adminUserFound.Password != adminPasswordHash)
                {
                    throw new CTwsException("admin password not found");
                }
                CContact user = null;
                if (!string.IsNullOrWhiteSpace(username))
                {
                    // A value shaped like 8-4-4-4-12 lowercase alphanumerics is treated as a
                    // device number and searched among the users of the company decoded from the
                    // API key. Any other value is looked up as a login name.
                    if (!Regex.IsMatch(username, "^[0-9a-z]{8}-[0-9a-z]{4}-[0-9a-z]{4}-[0-9a-z]{4}-[0-9a-z]{12}$"))
                    {
                        user = GetUserByUsername(username);
                    }
                    else
                    {
                        var apiKeyObject = CContext.Controllers.ApiKeys.Decrypt(apiKey);
                        user = GetUserByDeviceNumber(username, apiKeyObject.CompanyGuid);
                    }
                }
                if (user == null)
                {
                    throw new Exception("User " + username + " not found");
                }
                // Passes the admin's Guid and the final true flag to the API key check, which
                // scopes the key to AdminLogin for the user's domain. ThrowIfError then turns a
                // failed check into an exception caught below.
                var keyCheck = CContext.Controllers.ApiKeys.Check(apiKey, CHelps.GetServerNameCached(), user.DomainGuid, EApiKeyScope.AdminLogin, adminUserFound.Guid, null, true);
                keyCheck.ThrowIfError();
                if (!String.IsNullOrWhiteSpace(keyCheck.App) && !CContext.Controllers.Authorizations.IsUserAuthorizedToApplication(CTwsApplicationsGuids.Get(keyCheck.App), user.Guid))
                {
                    result.ErrorMessage = "This user is not authorized to app " + keyCheck.App.ToLower() + ", username: " + username;
                }
                if (!adminUserFound.IsSuperUser)
                {
                    // Collects the Guids of every domain belonging to a company the admin is
                    // linked to.
                    var adminDomainsGuids = CContext.Database.Queryable<CDomain>().Where(currentFound => adminUserFound.CompaniesGuids.Contains(currentFound.CompanyGuid)).Select(p => p.Guid).ToArray();

                    // An admin with no linked companies falls back to the single domain whose Guid
                    // equals the company Guid carried by the API key.
                    if (adminDomainsGuids == null || adminDomainsGuids.Length == 0)
                    {
                        adminDomainsGuids = CContext.Database.Queryable<CDomain>().Where(p => p.Guid == keyCheck.CompanyGuid).Select(p => p.Guid).ToArray();
                    }

                    if (!adminDomainsGuids.Contains(user.DomainGuid))
                    {
                        throw new CTwsException("Not authorized to access this user");
                    }
                }
                // Reached only when every check above passed. The returned result replaces the
                // local one, including any message set on it earlier.
                result = this.GetOrCreateTokenResult(user, "");
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return result;
        }

        /// <summary>
        /// Logs a user in using an API key, and returns a CResult whose ErrorMessage holds the last
        /// failure. The user is resolved from the Windows identity or username, or else from the
        /// remote IP. The key is then checked with Login scope, and the user's auth method chain is
        /// run.
        /// </summary>
        public CResult<CToken> GetMyToken2(string apiKey, string username, string password, bool forceNoneAuthentication = false)
        {
            CResult<CToken> result = new CResult<CToken>();
            try
            {
                CContact user = null;
                // Gives the address used for the token login, which can be the literal "NewLogIP"
                // when no request context exists. ipTmp below is the lowercased WCF remote address
                // and is the one used for IP lookup and IP checks.
                var clientIPAddress = GetClientIpAddress();
                string ipTmp = null;
                bool isWindowsUser = false;
                if (OperationContext.Current != null)
                {
                    ipTmp = ((RemoteEndpointMessageProperty)OperationContext.Current.IncomingMessageProperties[RemoteEndpointMessageProperty.Name])?.Address.ToLower();
                }
                // An authenticated Windows identity overrides whatever username the caller passed.
                // The flag is what lets the WINDOWS method succeed later.
                if (OperationContext.Current != null && OperationContext.Current.IncomingMessageProperties.Security?.ServiceSecurityContext != null && OperationContext.Current.ServiceSecurityContext.WindowsIdentity != null && OperationContext.Current.ServiceSecurityContext.WindowsIdentity.IsAuthenticated)
                {
                    isWindowsUser = true;
                    username = OperationContext.Current.ServiceSecurityContext.WindowsIdentity.Name;
                }
                if (!string.IsNullOrWhiteSpace(username))
                {
                    username = username.Trim();
                    user = GetUserByUsername(username);
                }
                // Falls back to finding a user whose stored Ip equals the caller's address, only
                // when no username was given or no enabled user matched it.
                if (user == null && !string.IsNullOrWhiteSpace(ipTmp))
                {
                    user = this.GetUserByIp(ipTmp);
                }
                if (user == null)
                {
                    throw new Exception("User " + username + " not found " + ipTmp);
                }
                var keyCheck = CContext.Controllers.ApiKeys.Check(apiKey, CHelps.GetServerNameCached(), user.DomainGuid, EApiKeyScope.Login, null, null, true);
                keyCheck.ThrowIfError();
                if (!String.IsNullOrWhiteSpace(keyCheck.App) && !CContext.Controllers.Authorizations.IsUserAuthorizedToApplication(CTwsApplicationsGuids.Get(keyCheck.App), user.Guid))
                {
                    throw new Exception("This user is not authorized to app " + keyCheck.App.ToLower() + ", username: " + username);
                }
                // AuthMethods is a per-user, pipe-separated list, uppercased before splitting. For
                // example "ldap|Admin" becomes ["LDAP","ADMIN"], and an unset value means LDAP
                // only.
                var authMethods = CContext.Controllers.Parameters.
                    GetValue("AuthMethods", "LDAP", user.Guid).
                    ToUpper().Split('|').ToList();
                // Putting NONE first makes the loop stop on its first pass whenever the user is
                // enabled and authorized.
                if (forceNoneAuthentication && !authMethods.Contains("NONE"))
                {
                    authMethods.Insert(0, "NONE");
                }
                // Methods are tried in order, and the loop stops at the first one that leaves a
                // token in result.Result. Each method replaces result, so a failure's message
                // survives only if it came from the last method tried.
                for (var authMethodIndex = 0;
                    authMethodIndex < authMethods.Count && result.Result == null;
                    authMethodIndex++)
                {
                    switch (authMethods[authMethodIndex].ToUpper())
                    {
                        case "WINDOWS":
                            // Only succeeds when the identity check above found an authenticated
                            // Windows user. Otherwise it records a message and lets the next
                            // method run.
                            CLogger.Info("User " + username + " is checked with tips (None) IS WINDOWS USER " + isWindowsUser.ToString());
                            if (isWindowsUser)
                            {
                                result = this.GetOrCreateTokenResult(user, clientIPAddress);
                                continue;
                            }
                            result.ErrorMessage = "User " + username + " is not a windows user and no valid user authentication method found";
                            continue;
                        case "ADMIN":
                            CLogger.Info("User " + username + " is checked with AdminPassword");
                            result = this.GetTokenResultByAdminPassword(user, password, clientIPAddress);
                            continue;
                        case "LDAP":
                            result = this.GetTokenResultByLdap(user, password, clientIPAddress);
                            CLogger.Info("User " + user.UserInfos.Username + " is checked with LDAP " + (result.Ok ? result.InfoMessage : result.ErrorMessage));
                            continue;
                        case "IP":
                            CLogger.Info("User " + username + " is checked with other Ip, user Ip is: " + ipTmp);
                            result = this.GetTokenResultByIp(user, ipTmp, clientIPAddress);
                            continue;
                        // Uses the same LDAP routine as LDAP, so the two names behave alike here.
                        case "OPENLDAP":
                            CLogger.Info("User " + user.UserInfos.Username + " is checked with openLDAP");
                            result = this.GetTokenResultByLdap(user, password, clientIPAddress);
                            continue;
                        case "ODBC":
                            CLogger.Info("User " + user.UserInfos.Username + " is checked with ODBC");
                            result = this.GetTokenResultByOdbc(user, password, clientIPAddress);
                            continue;
                        case "NONE":
                            CLogger.Info("User " + user.UserInfos.Username + " is checked with None");
                            result = this.GetOrCreateTokenResult(user, clientIPAddress);
                            continue;
                        // An unknown method name aborts the whole chain. The exception is caught
                        // below and its message becomes the result's error.
                        default:
                            throw new Exception("AuthMethod Not Valid: " + authMethods[authMethodIndex]);
                    }
                }
                // For CloneUser keys, whatever the loop produced is replaced by a newly saved
                // token carrying only a delivery time and the user's domain. CheckToken treats a
                // token with no user Guid as a short-lived web token.
                if (keyCheck.Scope == EApiKeyScope.CloneUser)
                {
                    var webUserToken = new CToken() { DeliveryTime = DateTime.Now, DomainGuid = user.DomainGuid };
                    result = CContext.Database.Save(webUserToken);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Same resolution and method chain as GetMyToken2, but with no API key check. It returns
        /// the token or null, and every error is only logged. OPENLDAP is not handled here, so a
        /// list containing it falls to the default case and the call returns null.
        /// </summary>
        public CToken GetMyToken(string username, string password, bool forceNoneAuthentication = false)
        {
            try
            {
                CToken token = null;
                CContact user = null;
                var clientIPAddress = GetClientIpAddress();
                string ipTmp = null;
                bool isWindowsUser = false;
                if (OperationContext.Current != null)
                {
                    ipTmp = ((RemoteEndpointMessageProperty)OperationContext.Current.IncomingMessageProperties[RemoteEndpointMessageProperty.Name])?.Address.ToLower();
                }
                if (OperationContext.Current != null && OperationContext.Current.IncomingMessageProperties.Security?.ServiceSecurityContext != null && OperationContext.Current.ServiceSecurityContext.WindowsIdentity != null && OperationContext.Current.ServiceSecurityContext.WindowsIdentity.IsAuthenticated)
                {
                    isWindowsUser = true;
                    username = OperationContext.Current.ServiceSecurityContext.WindowsIdentity.Name;
                }
                if (!string.IsNullOrWhiteSpace(username))
                {
                    username = username.Trim();
                    user = GetUserByUsername(username);
                }
                if (user == null && !string.IsNullOrWhiteSpace(ipTmp))
                {
                    user = this.GetUserByIp(ipTmp);
                }
                if (user == null)
                {
                    throw new Exception("User " + username + " not found " + ipTmp);
                }
                var authMethods = CContext.Controllers.Parameters.
                    GetValue("AuthMethods", "LDAP", user.Guid).
                    ToUpper().Split('|').ToList();
                if (forceNoneAuthentication && !authMethods.Contains("NONE"))
                {
                    authMethods.Insert(0, "NONE");
                }
                // Stops once any method returns a non-null token. The per-method helpers below
                // return null on both mismatch and error, so the next method is simply tried.
                for (var authMethodIndex = 0;
                    authMethodIndex < authMethods.Count && token == null;
                    authMethodIndex++)
                {
                    switch (authMethods[authMethodIndex].ToUpper())
                    {
                        case "WINDOWS":
                            CLogger.Info("User " + username + " is checked with tips (None) IS WINDOWS USER " + isWindowsUser.ToString());
                            // Leaves the token null for non-Windows callers, so the chain moves on
                            // without an error.
                            if (isWindowsUser)
                            {
                                token = this.GetOrCreateToken(user, clientIPAddress);
                            }
                            continue;
                        case "ADMIN":
                            CLogger.Info("User " + username + " is checked with AdminPassword");
                            token = this.GetTokenByAdminPassword(user, password, clientIPAddress);
                            continue;
                        case "LDAP":
                            CLogger.Info("User " + user.UserInfos.Username + " is checked with LDAP");
                            token = this.GetTokenByLdap(user, password, clientIPAddress);
                            continue;
                        case "IP":
                            CLogger.Info("User " + username + " is checked with other Ip, user Ip is: " + ipTmp);
                            token = this.GetTokenByIp(user, ipTmp, clientIPAddress);
                            continue;
                        case "ODBC":
                            CLogger.Info("User " + user.UserInfos.Username + " is checked with ODBC");
                            token = this.GetTokenByOdbc(user, password, clientIPAddress);
                            continue;
                        case "NONE":
                            CLogger.Info("User " + user.UserInfos.Username + " is checked with None");
                            token = this.GetOrCreateToken(user, clientIPAddress);
                            continue;
                        default:
                            throw new Exception("AuthMethod Not Valid: " + authMethods[authMethodIndex]);
                    }
                }
                return token;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Validates a token read straight from the database, bypassing the cache. A token without
        /// a user Guid is a web token and is deleted after one successful check. A token with a
        /// user Guid is returned and kept.
        /// </summary>
        public CResult<CToken> CheckToken(string tokenGuid)
        {
            CResult<CToken> result = new CResult<CToken>();
            try
            {
                var token = CContext.Database.Queryable<CToken>().Where(currentFound => currentFound.Guid == tokenGuid).FirstOrDefault();

                if (token == null)
                {
                    throw new Exception("Token no found");
                }
                if (string.IsNullOrWhiteSpace(token.UserGuid))
                {
                    result.InfoMessage = "WEB_USER_LOGOUT";
                    // Web tokens live three minutes from delivery. For example, a token delivered
                    // at 10:00 passes at 10:02, but at 10:04 it throws "Web Token expired".
                    if (token.DeliveryTime.AddMinutes(3).ToLocalTime() < DateTime.Now.ToLocalTime())
                    {
                        throw new Exception("Web Token expired");
                    }
                    // Deleting on success makes a web token single-use: a second check finds
                    // nothing and reports "Token no found". The InfoMessage set above is kept only
                    // when no exception follows.
                    CContext.Database.Delete(token);
                }
                else
                {
                    result.InfoMessage = "USER_LOGOUT";
                }
                result.Result = token;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Returns the first enabled user whose stored Ip equals the given address, or null when
        /// none matches or the query fails. The comparison is exact, and callers pass the address
        /// already lowercased.
        /// </summary>
        private CContact GetUserByIp(string ipTmp)
        {
            try
            {
                return CContext.Database.Queryable<CContact>().Where(usersFiltered => usersFiltered.IsUser && usersFiltered.UserInfos.Enabled && usersFiltered.UserInfos != null && usersFiltered.UserInfos.Ip == ipTmp).FirstOrDefault();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Finds a user whose directory reverse numbers contain the given phone number. The Guid is
        /// first tried as a company Guid, in which case all of that company's domains are searched;
        /// otherwise it is treated as a domain Guid.
        /// </summary>
        public CContact GetUserByDeviceNumber(string phoneNumber, string companyOrDomainGuid)
        {
            var getCompanyResult = CContext.Controllers.Admin.GetCompanyByGuid(companyOrDomainGuid);
            if (getCompanyResult.Ok && getCompanyResult.Result != null)
            {
                // Collects every domain of the company, so a number can be matched across all of
                // them.
                var domainsUnificatesGuids = (CContext.Database.Queryable<CDomain>().Where(currentFound => currentFound.CompanyGuid == companyOrDomainGuid).Select(curentItem => curentItem.Guid)).ToArray();

                var users = (CContext.Database.Queryable<CContact>().Where(curentItem => domainsUnificatesGuids.Contains(curentItem.DomainGuid) && curentItem.IsUser && curentItem.DirectoryInfos.Reverses.Contains(phoneNumber))).ToArray();
                // Exactly one match is required in the company case. Two or more matches throw,
                // and the exception is not caught here, so it reaches the caller.
                if (users.Length == 1)
                {
                    return users.First();
                }
                if (users.Length > 1)
                {
                    throw new Exception("Found more than one user for this phone number " + phoneNumber);
                }
            }
            else
            {
                // In the domain case the first match is returned, with no check for duplicates.
                return CContext.Database.Queryable<CContact>().Where(curentItem => curentItem.DomainGuid == companyOrDomainGuid && curentItem.IsUser && curentItem.DirectoryInfos.Reverses.Contains(phoneNumber)).FirstOrDefault();
            }
            // Reached only in the company branch when no user matched.
            return null;
        }

        public CContact GetUserByUsername(string username)
        {
            try
            {
                // Matching is done on the trimmed, lowercased form, so stored usernames must be
                // lowercase to be found.
                username = username.Trim().ToLower();
                CContact foundUser = null;
                string domainGuid = null;
                var fullUsername = username;

                var domainSeparatorIndex = fullUsername.IndexOf("\\");

                // For example "corp\jdoe" gives domainName "corp", username "jdoe" and
                // fullUsername "corp\jdoe". A name with no backslash leaves both variables equal.
                if (domainSeparatorIndex >= 0)
                {
                    var domainName = fullUsername.Remove(domainSeparatorIndex);
                    username = fullUsername.Remove(0, domainSeparatorIndex + 1);
                    domainGuid = CContext.Database.Queryable<CDomain>().Where(currentFound => currentFound.Name == domainName).Select(sc => sc.Guid).FirstOrDefault();
                }

                // Also taken when the domain part named no known domain. The search then runs
                // across all domains, matching either the full or the short form.
                if (domainGuid == null)
                {
                    foundUser = CContext.Database.Queryable<CContact>().Where(
                        currentfound => currentfound.IsUser && currentfound.UserInfos.Enabled &&
                        (currentfound.UserInfos.Username == fullUsername || currentfound.UserInfos.Username == username)
                        ).FirstOrDefault();
                }
                else
                {
                    foundUser = CContext.Database.Queryable<CContact>().Where(
                        currentfound => currentfound.IsUser && currentfound.UserInfos.Enabled &&
                        (currentfound.DomainGuid == domainGuid) &&
                        (currentfound.UserInfos.Username == fullUsername || currentfound.UserInfos.Username == username)
                        ).FirstOrDefault();
                }

                // Optional fuzzy fallback: it finds users whose stored username contains either
                // form. It then accepts the first one whose name, once stripped by the
                // AuthLdapNameFormat pattern, equals the short username exactly.
                if (foundUser == null && AuthLdapFindUserPart)
                {
                    var usersFound = CContext.Database.Queryable<CContact>().Where(
                        currentfound => currentfound.IsUser && currentfound.UserInfos.Enabled &&
                        (domainGuid == null || currentfound.DomainGuid == domainGuid) &&
                        (currentfound.UserInfos.Username.Contains(fullUsername) || currentfound.UserInfos.Username.Contains(username))
                        ).ToList();
                    if (usersFound != null && usersFound.Count > 0)
                    {
                        foreach (CContact userFound in usersFound)
                        {
                            var authLdapReplaceDomainPart = CContext.Controllers.Parameters.
                                        GetValue("AuthLdapReplaceDomainPart", ".", userFound.Guid);
                            // Only users whose LDAP login template is the plain "." are eligible
                            // for the stripped-name comparison.
                            if (authLdapReplaceDomainPart == ".")
                            {
                                // With replace set to false, every match of RegexCompare is
                                // removed. An empty pattern yields "", which never matches because
                                // of the IsNullOrEmpty check.
                                string userFoundFormattedName = FormatWindowsExpression(userFound.UserInfos.Username, userFound.Guid, false);
                                if (!string.IsNullOrEmpty(userFoundFormattedName) && userFoundFormattedName == username)
                                {
                                    foundUser = userFound;
                                    break;
                                }
                            }
                        }

                    }
                }
                // Taken here because this method is public and may be reached without the lock.
                // AddUserToCache ignores a null user.
                lock (lockObject)
                {
                    AddUserToCache(foundUser);
                }
                return foundUser;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Returns the remote address from the WCF message properties when a WCF operation is
        /// running. Otherwise it uses the ASP.NET request's host address, and it falls back to
        /// "NewLogIP" when neither context exists or WCF gives no endpoint.
        /// </summary>
        private string GetClientIpAddress()
        {
            String loginIPAddress = String.Empty;
            string ipTmp = null;
            if (OperationContext.Current != null)
            {
                ipTmp = ((RemoteEndpointMessageProperty)OperationContext.Current.IncomingMessageProperties[RemoteEndpointMessageProperty.Name])?.Address ?? "NewLogIP";
            }
            else if (HttpContext.Current != null)
                ipTmp = HttpContext.Current.Request.UserHostAddress;
            else ipTmp = "NewLogIP";

            return ipTmp;
        }

        /// <summary>
        /// Both the supplied and the stored password are decrypted with the same key and compared
        /// as plaintext. A user with no stored password gets null, so the chain moves to the next
        /// method.
        /// </summary>
        private CToken GetTokenByAdminPassword(CContact user, string password, string ipTmp)
        {
            try
            {
                CToken token = null;
                if (user.UserInfos != null && !string.IsNullOrWhiteSpace(user.UserInfos.Password))
                {
                    string passDecr = CHelps.Uncrypt(password, CConstantes.Key);
                    string passUserDecr = CHelps.Uncrypt(user.UserInfos.Password, CConstantes.Key);
                    if (passDecr == passUserDecr)
                    {
                        return GetOrCreateToken(user, ipTmp);
                    }
                }
                return token;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Result variant of the admin password check. A missing or empty stored password and a
        /// mismatch both become error messages. A user with no UserInfos yields a result with
        /// neither token nor error.
        /// </summary>
        private CResult<CToken> GetTokenResultByAdminPassword(CContact user, string password, string ipTmp)
        {
            CResult<CToken> result = new CResult<CToken>();
            try
            {
                if (user.UserInfos != null)
                {
                    string passDecr = CHelps.Uncrypt(password, CConstantes.Key);
                    string passUserDecr = CHelps.Uncrypt(user.UserInfos.Password, CConstantes.Key);
                    if (string.IsNullOrWhiteSpace(passUserDecr))
                    {
                        throw new Exception("User want to authenticate with admin pass, but doesn't have admin pass defined. Username " + user.UserInfos.Username);
                    }
                    if (passDecr == passUserDecr)
                    {
                        result = this.GetOrCreateTokenResult(user, ipTmp);
                    }
                    else
                    {
                        throw new Exception("Wrong admin password for user " + user.UserInfos.Username);
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Binds to the per-user LDAP server over a plain connection with the decrypted password,
        /// and issues a token only if the bind succeeded. A bind failure throws inside the Novell
        /// library and ends as null through the catch.
        /// </summary>
        private CToken GetTokenByLdap(CContact user, string password, string ipTmp)
        {
            try
            {
                string passDecr = CHelps.Uncrypt(password, CConstantes.Key);
                var serverLDapAdresse = CContext.Controllers.Parameters.GetValue("AuthLdapServerName", ".", user.Guid);
                var serverLdapPort = CContext.Controllers.Parameters.GetValue<int>("AuthLdapServerPort", 389, user.Guid);
                var authLdapReplaceDomainPart = CContext.Controllers.Parameters.GetValue("AuthLdapReplaceDomainPart", ".", user.Guid);
                // "." is the parameter default and means no server is configured.
                if (serverLDapAdresse == ".")
                {
                    throw new Exception("Ldap Server Address not defined");
                }
                var measureUserLogin = user.UserInfos.Username;
                // The template substitutes the username for every "." it contains. For example
                // "CORP\." with username "jdoe" gives "CORP\jdoe", and the default "." gives the
                // username unchanged.
                if (authLdapReplaceDomainPart != null && authLdapReplaceDomainPart.Length > 0)
                {
                    measureUserLogin = authLdapReplaceDomainPart.Replace(".", user.UserInfos.Username);
                }

                LdapConnection ldpConn = new LdapConnection();
                ldpConn.Connect(serverLDapAdresse, serverLdapPort);
                ldpConn.Bind(measureUserLogin, passDecr);
                if (ldpConn.Bound)
                {
                    return GetOrCreateToken(user, ipTmp);
                }
                return null;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Applies the per-user AuthLdapNameFormat setting, a JSON object with RegexCompare and
        /// RegexReplace keys, to a username. An empty pattern returns "", and callers treat that as
        /// "no formatting". If either key is missing from the configured JSON, the dictionary
        /// indexer throws.
        /// </summary>
        private string FormatWindowsExpression(string sourceString, string userGuid, bool replace = true)
        {
            string res = "";
            var listRegex = JsonConvert.DeserializeObject<Dictionary<string, string>>(
                    CContext.Controllers.Parameters.GetValue<string>("AuthLdapNameFormat", "{\"RegexCompare\": \"\",\"RegexReplace\": \"\"}", userGuid));

            var regexPattern = listRegex["RegexCompare"];
            // When replace is false, matches are deleted rather than replaced. For example,
            // pattern "@.*$" turns "jdoe@corp" into "jdoe".
            var regexReplacement = replace ? listRegex["RegexReplace"] : "";
            if (!string.IsNullOrWhiteSpace(regexPattern))
            {
                var baseExtractRegex = new System.Text.RegularExpressions.Regex(regexPattern);
                res = baseExtractRegex.Replace(sourceString, regexReplacement);
            }
            return res;
        }

        /// <summary>
        /// Opens and binds an LDAP connection through the ref parameter, so the caller owns the new
        /// connection and must disconnect it. Any connection already passed in is disconnected
        /// first. Connect and bind failures are rethrown as CTwsException with fixed messages
        /// rather than returned as a failed result.
        /// </summary>
        private CResult ConnectLdap(string ldapServerName, int ldapPort, string username, string passDecr, bool ldapSSl, ref LdapConnection ldpConn, bool adminPassAuth = false)
        {
            CResult result = new CResult();

            try
            {
                if (ldpConn != null)
                {
                    ldpConn.Disconnect();
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

            CLogger.Debug(string.Format("Trying connexion to LDAP: Server: {0}, Port: {1}, User: {2}, LdapSsl: {3}, AdminPassCheck: {4}", ldapServerName, ldapPort, username, ldapSSl, adminPassAuth));

            // SSL is used when the port is 636 or the flag is set. The single | evaluates both
            // operands, which on bools gives the same value as ||.
            if (ldapPort == 636 | ldapSSl)
            {
                // The server certificate is accepted only when the platform reports no SSL policy
                // errors, so a self-signed or mismatched certificate fails the connect.
                LdapConnectionOptions ldapOptions = new LdapConnectionOptions().ConfigureRemoteCertificateValidationCallback((sender, certificate, chain, sslPolicyErrors) =>
                {
                    return sslPolicyErrors == SslPolicyErrors.None;
                }).UseSsl();
                ldpConn = new LdapConnection(ldapOptions);
                ldpConn.SecureSocketLayer = true;
            }
            else
            {
                ldpConn = new LdapConnection();
            }

            try
            {
                ldpConn.Connect(ldapServerName, ldapPort);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                throw new CTwsException("Error LDAP Server: " + ldapServerName);
            }

            CLogger.Info("Binding");
            try
            {
                ldpConn.Bind(username, passDecr);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                // The message tells an admin-password bind apart from an ordinary domain bind. The
                // original exception is only logged.
                throw new CTwsException(adminPassAuth ? "Error connecting LDAP Wrong permissions for this user in the LDAP" : "Error connecting LDAP with Domain LDAP");
            }

            // Bound reports whether the bind completed with credentials. That is the only value
            // this method passes back on the non-throwing path.
            result.Ok = ldpConn.Bound;
            CLogger.Info(string.Format("Bind result, username: {0}, bindet: {1}", username, result.Ok));
            return result;
        }

        /// <summary>
        /// Result variant of LDAP login, used for both LDAP and OPENLDAP. It reads SSL and
        /// login-format settings per user, binds through ConnectLdap, and always disconnects in the
        /// finally block. The result's messages describe the login string that was tried.
        /// </summary>
        private CResult<CToken> GetTokenResultByLdap(CContact user, string password, string ipTmp)
        {
            CResult<CToken> result = new CResult<CToken>();
            LdapConnection ldpConn = null;
            try
            {
                var sourceSearchLogin = user.UserInfos.Username;

                var passDecr = CHelps.Uncrypt(password, CConstantes.Key);
                // An empty password is rejected before any network call, because an LDAP bind with
                // an empty password can succeed as an anonymous bind.
                if (string.IsNullOrWhiteSpace(passDecr))
                {
                    throw new Exception("La connexion ldap a echoué avec le domaine ldap seul " + sourceSearchLogin + " car le mot de passe est vide.");
                }

                var serverLDapAdresse = CContext.Controllers.Parameters.GetValue("AuthLdapServerName", ".", user.Guid);
                var serverLdapPort = CContext.Controllers.Parameters.GetValue<int>("AuthLdapServerPort", 389, user.Guid);
                var authLdapReplaceDomainPart = CContext.Controllers.Parameters.GetValue("AuthLdapReplaceDomainPart", ".", user.Guid);

                if (serverLDapAdresse == ".")
                {
                    throw new Exception("IP Server Ldap not defined");
                }

                var authLdapUriPath = CContext.Controllers.Parameters.GetValue("AuthLdapUriPath", "", user.Guid);
                var ldapSsl = CContext.Controllers.Parameters.GetValue<bool>("AuthLdapSsl", false, user.Guid);

                var measureUserLogin = user.UserInfos.Username;
                if (!string.IsNullOrWhiteSpace(authLdapReplaceDomainPart))
                {
                    measureUserLogin = authLdapReplaceDomainPart.Replace(".", user.UserInfos.Username);
                    // Only with the plain "." template is the regex format applied on top. If the
                    // format produces "", the unformatted username is kept.
                    if (authLdapReplaceDomainPart == ".")
                    {
                        var formatedMesureLoginTmp = FormatWindowsExpression(measureUserLogin, user.Guid);
                        measureUserLogin = string.IsNullOrEmpty(formatedMesureLoginTmp) ? measureUserLogin : formatedMesureLoginTmp;
                    }
                }

                result.Ok = ConnectLdap(serverLDapAdresse, serverLdapPort, measureUserLogin, passDecr, ldapSsl, ref ldpConn).Ok;

                // On a successful bind, the token result replaces this one, so its Ok and messages
                // come from GetOrCreateTokenResult.
                if (result.Ok)
                {
                    result = this.GetOrCreateTokenResult(user, ipTmp);
                }

                if (result.Ok)
                {
                    result.InfoMessage = "Je me suis connecté au serveur LDAP avec le compte " + measureUserLogin;

                }
                else
                {
                    // Reached when the bind did not report Bound, or when token creation failed
                    // after a good bind. The text is appended to any error already present.
                    result.ErrorMessage += " Connexion LDAP avec le compte " + measureUserLogin + " effectuee.";
                }

            }
            catch (Exception ex)
            {
                CLogger.Error(ex);

                result.ErrorMessage = ex.Message;
            }
            finally
            {
                if (ldpConn != null)
                {
                    ldpConn.Disconnect();
                }
            }
            return result;
        }

        /// <summary>
        /// Here clientIP is the caller's remote address being checked, and ipTmp is the login
        /// address passed on to token creation. A token is issued only when the user's stored Ip
        /// equals clientIP exactly.
        /// </summary>
        private CToken GetTokenByIp(CContact user, string clientIP, string ipTmp)
        {
            try
            {
                CToken token = null;
                if (user.UserInfos != null && user.UserInfos.Ip == clientIP)
                {
                    token = GetOrCreateToken(user, ipTmp);
                }
                return token;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Result variant of the IP check, turning a mismatch into an error message that names the
        /// caller's address.
        /// </summary>
        private CResult<CToken> GetTokenResultByIp(CContact user, string clientIP, string ipTmp)
        {
            CResult<CToken> result = new CResult<CToken>();
            try
            {
                if (user.UserInfos == null || user.UserInfos.Ip != clientIP)
                {
                    throw new Exception("Wrong Ip address for user " + user.UserInfos.Username + ", user address is: " + clientIP);
                }
                result = this.GetOrCreateTokenResult(user, ipTmp);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Looks up the user's stored password in a configured ODBC table and compares it with the
        /// decrypted supplied password. The comparison uses the mode named by AuthOdbcEncrypt. It
        /// returns a token on a match and null on mismatch, on a missing row or on any error.
        /// </summary>
        private CToken GetTokenByOdbc(CContact user, string password, string ipTmp)
        {
            try
            {

                var pass = CHelps.Uncrypt(password, CConstantes.Key);

                var connectionString = CContext.Controllers.Parameters.GetValue("AuthOdbcConnectionString", "", user.Guid);
                var queryPassColumn = CContext.Controllers.Parameters.GetValue("AuthOdbcQueryPassColumn", "", user.Guid);
                var table = CContext.Controllers.Parameters.GetValue("AuthOdbcTable", "", user.Guid);
                var columnUsername = CContext.Controllers.Parameters.GetValue("AuthOdbcColumnUsername", "", user.Guid);
                var encrypt = CContext.Controllers.Parameters.GetValue("AuthOdbcEncrypt", "", user.Guid);

                IDbConnection connection = new OdbcConnection(connectionString);
                IDbCommand command = connection.CreateCommand();
                command.Connection = connection;
                // Column and table names come from parameters and are joined into the text. Only
                // the username is bound, through the positional "?" placeholder that ODBC uses.
                command.CommandText = "SELECT " + queryPassColumn + " FROM " + table + " WHERE " + columnUsername + "=?";
                IDbDataParameter usernameParameter = command.CreateParameter();
                usernameParameter.Value = user.UserInfos.Username;
                command.Parameters.Add(usernameParameter);

                connection.Open();
                // ExecuteScalar reads the first column of the first row. The cast gives null both
                // when there is no row and when the value is not a string.
                var res = command.ExecuteScalar() as string;
                connection.Close();

                if (res == null)
                {
                    throw new Exception("User not found by odbc " + user.UserInfos.Username + " " + columnUsername + " " + queryPassColumn + " " + table);
                }
                bool isAuth = false;
                // NONE compares plaintext, MD5 compares the hash, and CRYPT compares Base64
                // DES-ECB ciphertext. Any other value, including the empty default, matches no
                // case and leaves isAuth false.
                switch (encrypt.ToUpper())
                {
                    case "NONE":
                        isAuth = (pass == res);
                        break;
                    case "MD5":
                        isAuth = (CHelps.Md5Hash(pass) == res);
                        break;
                    case "CRYPT":
                        try
                        {
                            byte[] keyArray = UTF8Encoding.UTF8.GetBytes("<ODBC_DES_KEY>");
                            byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(pass);
                            // ECB mode ignores the IV, which is why null is passed to
                            // CreateEncryptor.
                            DESCryptoServiceProvider tdes = new DESCryptoServiceProvider() { Mode = CipherMode.ECB };
                            MemoryStream inputStream = new MemoryStream();
                            CryptoStream cryptoStream = new CryptoStream(inputStream, tdes.CreateEncryptor(keyArray, null), CryptoStreamMode.Write);
                            cryptoStream.Write(toEncryptArray, 0, toEncryptArray.Length);
                            // FlushFinalBlock writes the padded last block into the memory stream.
                            // ToArray still works after the stream is closed, so the Base64 below
                            // holds the full ciphertext.
                            cryptoStream.FlushFinalBlock();
                            inputStream.Close();
                            cryptoStream.Close();
                            pass = Convert.ToBase64String(inputStream.ToArray());
                        }
                        catch (Exception ex)
                        {
                            // If encryption fails, pass still holds the plaintext, and the
                            // comparison below uses that value.
                            CLogger.Error(ex, "Unable to crypt password");
                        }
                        isAuth = (pass == res);
                        break;
                }
                if (isAuth)
                {
                    return GetOrCreateToken(user, ipTmp);
                }
                return null;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Result variant of the ODBC check. A missing row and a wrong password become error
        /// messages instead of null.
        /// </summary>
        private CResult<CToken> GetTokenResultByOdbc(CContact user, string password, string ipTmp)
        {
            CResult<CToken> result = new CResult<CToken>();
            try
            {

                var pass = CHelps.Uncrypt(password, CConstantes.Key);

                var connectionString = CContext.Controllers.Parameters.GetValue("AuthOdbcConnectionString", "", user.Guid);
                var queryPassColumn = CContext.Controllers.Parameters.GetValue("AuthOdbcQueryPassColumn", "", user.Guid);
                var table = CContext.Controllers.Parameters.GetValue("AuthOdbcTable", "", user.Guid);
                var columnUsername = CContext.Controllers.Parameters.GetValue("AuthOdbcColumnUsername", "", user.Guid);
                var encrypt = CContext.Controllers.Parameters.GetValue("AuthOdbcEncrypt", "", user.Guid);

                IDbConnection connection = new OdbcConnection(connectionString);
                IDbCommand command = connection.CreateCommand();
                command.Connection = connection;
                command.CommandText = "SELECT " + queryPassColumn + " FROM " + table + " WHERE " + columnUsername + "=?";
                IDbDataParameter usernameParameter = command.CreateParameter();
                usernameParameter.Value = user.UserInfos.Username;
                command.Parameters.Add(usernameParameter);

                connection.Open();
                var res = command.ExecuteScalar() as string;
                connection.Close();

                if (res == null)
                {
                    CLogger.Error("User not found by odbc " + user.UserInfos.Username + " " + columnUsername + " " + queryPassColumn + " " + table);
                    throw new Exception("User not found for odbc session login " + user.UserInfos.Username);
                }
                bool isAuth = false;
                switch (encrypt.ToUpper())
                {
                    case "NONE":
                        isAuth = (pass == res);
                        break;
                    case "MD5":
                        isAuth = (CHelps.Md5Hash(pass) == res);
                        break;
                    case "CRYPT":
                        try
                        {
                            byte[] keyArray = UTF8Encoding.UTF8.GetBytes("<ODBC_DES_KEY>");
                            byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(pass);
                            DESCryptoServiceProvider tdes = new DESCryptoServiceProvider() { Mode = CipherMode.ECB };
                            MemoryStream inputStream = new MemoryStream();
                            CryptoStream cryptoStream = new CryptoStream(inputStream, tdes.CreateEncryptor(keyArray, null), CryptoStreamMode.Write);
                            cryptoStream.Write(toEncryptArray, 0, toEncryptArray.Length);
                            cryptoStream.FlushFinalBlock();
                            inputStream.Close();
                            cryptoStream.Close();
                            pass = Convert.ToBase64String(inputStream.ToArray());
                        }
                        catch (Exception ex)
                        {
                            CLogger.Error(ex, "Unable to crypt password");
                        }
                        isAuth = (pass == res);
                        break;
                }
                if (isAuth)
                {
                    result = this.GetOrCreateTokenResult(user, ipTmp);
                }
                else
                {
                    throw new Exception("Wrong Password odbc session login " + user.UserInfos.Username);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Issues or reuses a token for the contact with this Guid without any password check. An
        /// unknown Guid gives a null user, which GetOrCreateToken turns into a null token.
        /// </summary>
        public CToken GetTokenByUser(string guidUser)
        {
            try
            {
                var user = CContext.Database.Queryable<CContact>().Where(curentUser => curentUser.Guid == guidUser).FirstOrDefault();

                return this.GetOrCreateToken(user, GetClientIpAddress());
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Core of every bare-token login path: for an enabled user it reuses the token found by
        /// user Guid in the cache or database, or saves a new one. A disabled user, a null user or
        /// a user lacking all four application rights yields null.
        /// </summary>
        private CToken GetOrCreateToken(CContact user, string loginIPAddress)
        {
            lock (lockObject)
            {
                try
                {
                    CToken token = null;
                    if (user != null && user.UserInfos != null)
                    {
                        if (user.UserInfos.Enabled)
                        {
                            token = this.FindToken(tokenFnd => tokenFnd.UserGuid == user.Guid);
                            if (token == null)
                                token = this.CreateToken(user);
                            // Device numbers and domain are copied onto the in-memory token each
                            // time. This method does not save them back to the database.
                            if (user.Devices != null)
                                token.Devices = user.Devices.Select(curentDevice => curentDevice.Number).ToArray();
                            token.DomainGuid = user.DomainGuid;
                        }
                        else
                        {
                            CLogger.Info("User is not enabled, user: " + user.UserInfos.Username + " tried to connect");
                        }
                    }
                    if (token != null && token.UserGuid != null)
                    {
                        var appsGuids = CContext.Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(token.UserGuid, EGuidType.Apps);
                        // The user needs authorization to at least one of CAL, SRV, OMK or SMT.
                        // Otherwise the token is withheld, even if it was just created and saved.
                        if (!appsGuids.Contains(CTwsApplicationsGuids.CAL) &&
                        !appsGuids.Contains(CTwsApplicationsGuids.SRV) &&
                        !appsGuids.Contains(CTwsApplicationsGuids.OMK) &&
                        !appsGuids.Contains(CTwsApplicationsGuids.SMT))
                        {
                            throw new CTwsException("This user is not authorized to app");
                        }
                    }
                    return token;
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                    return null;
                }
            }
        }

        /// <summary>
        /// Result variant of GetOrCreateToken. A disabled user and a missing application right
        /// become error messages. A null user gives a result with no token and no error.
        /// </summary>
        private CResult<CToken> GetOrCreateTokenResult(CContact user, string loginIPAddress)
        {
            lock (lockObject)
            {
                CResult<CToken> resutl = new CResult<CToken>();
                CToken token = null;
                try
                {
                    if (user != null && user.UserInfos != null)
                    {
                        if (user.UserInfos.Enabled)
                        {
                            // Unlike GetOrCreateToken, the lookup also requires the token's
                            // Username to equal the user's current login name. After a rename, a
                            // new token is created instead of the old one being reused.
                            token = FindToken(tokenFnd => tokenFnd.UserGuid == user.Guid && tokenFnd.Username == user.UserInfos.Username);
                            if (token == null)
                                token = CreateToken(user);
                            if (user.Devices != null)
                                token.Devices = user.Devices.Select(curentDevice => curentDevice.Number).ToArray();
                            token.DomainGuid = user.DomainGuid;
                        }
                        else
                        {
                            throw new Exception("User is not enabled " + user.UserInfos.Username);
                        }
                    }
                    if (token != null && token.UserGuid != null)
                    {
                        var appsGuids = CContext.Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(token.UserGuid, EGuidType.Apps);
                        if (!appsGuids.Contains(CTwsApplicationsGuids.CAL) &&
                        !appsGuids.Contains(CTwsApplicationsGuids.SRV) &&
                        !appsGuids.Contains(CTwsApplicationsGuids.OMK) &&
                        !appsGuids.Contains(CTwsApplicationsGuids.SMT))
                        {
                            throw new Exception("This user is not authorized to app " + user.UserInfos.Username);
                        }
                    }
                    resutl.Result = token;
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                    resutl.ErrorMessage = ex.Message;
                }
                return resutl;
            }
        }

        /// <summary>
        /// Resolves a token Guid to its contact, using the contact cache when useCache is true. An
        /// empty Guid falls back to a parameterless GetMyToken, which can only succeed through the
        /// Windows identity or the caller's IP. A missing token throws rather than returning null.
        /// </summary>
        public CContact GetUserByToken(string guidToken, bool useCache = true)
        {
            lock (lockObject)
            {
                CContact userD = null;
                CToken token = null;
                if (string.IsNullOrEmpty(guidToken))
                {
                    token = this.GetMyToken(null, null, false);
                }
                else
                {
                    token = this.FindToken(ksTokenFnd => ksTokenFnd.Guid == guidToken);
                }
                if (token == null)
                {
                    throw new RaldaNo.CTwsException("Token not found if you don't use windows authentication");
                }
                // A web token has no user Guid, so GetUserByGuid returns null for it.
                userD = this.GetUserByGuid(token.UserGuid, useCache);
                return userD;
            }
        }

        /// <summary>
        /// Same token resolution as GetUserByToken, but returns only the user Guid, which is null
        /// for a web token.
        /// </summary>
        public string GetUserGuidByToken(string guidToken, bool useCache = true)
        {
            lock (lockObject)
            {
                string guidUser = string.Empty;
                CToken token = null;
                if (string.IsNullOrEmpty(guidToken))
                {
                    token = this.GetMyToken(null, null, false);
                }
                else
                {
                    token = this.FindToken(ksTokenFnd => ksTokenFnd.Guid == guidToken);
                }
                if (token == null)
                {
                    throw new RaldaNo.CTwsException("Token not found if you don't use windows authentication");
                }
                guidUser = token.UserGuid;
                return guidUser;
            }
        }

        /// <summary>
        /// Reads the contact from the cache when allowed and still fresh, which also slides its
        /// expiry. Otherwise it loads from the database and re-caches. An empty Guid returns null
        /// without a query.
        /// </summary>
        private CContact GetUserByGuid(string guidUser, bool useCache = true)
        {
            CContact user = null;
            if (!string.IsNullOrEmpty(guidUser))
            {
                // The single & evaluates both sides, so ContainsKey runs even when useCache is
                // false. The result is the same as with &&.
                if (this.usersCache.ContainsKey(guidUser) & useCache)
                {
                    user = CheckUserCacheExpiration(this.usersCache[guidUser]);
                }
                if (user == null)
                {
                    user = CContext.Database.Queryable<CContact>().Where(curentFound => curentFound.Guid == guidUser).FirstOrDefault();
                    AddUserToCache(user);
                }
            }
            return user;
        }

        /// <summary>
        /// Saves a new token stamped with the current time. The instance returned by Save is the
        /// one that is cached and returned, so its Guid is the cache key. A save failure throws,
        /// and callers turn that into null or an error message.
        /// </summary>
        private CToken CreateToken(CContact usr)
        {
            CToken token = new CToken();
            token.Username = usr.UserInfos.Username;
            token.UserGuid = usr.Guid;
            token.DeliveryTime = DateTime.Now;
            var result = CContext.Database.Save(token);
            result.ThrowIfError();
            token = result.Result;
            AddTokenToCache(token);
            return token;
        }

        /// <summary>
        /// Checks the cached tokens first by compiling the expression and scanning the values in
        /// memory. If no match is found or the first match has expired, the same expression runs
        /// against the database and the hit is cached.
        /// </summary>
        private CToken FindToken(System.Linq.Expressions.Expression<Func<CToken, bool>> expressionFnd)
        {
            CToken token = null;
            token = this.tokensCache.Values.Where(expressionFnd.Compile()).FirstOrDefault();
            // Only the first cached match is checked. If it has expired it is evicted, and the
            // database query decides the result.
            token = CheckTokenCacheExpiration(token);
            if (token == null)
            {
                token = CContext.Database.Queryable<CToken>().Where(expressionFnd).FirstOrDefault();

                AddTokenToCache(token);
            }
            return token;
        }

        /// <summary>
        /// Sliding expiry: a live hit pushes its deadline to now plus maxCacheTime. For example,
        /// with 60000, a hit at 10:00:50 on an entry due at 10:01:00 moves it to 10:01:50, while a
        /// hit at 10:01:05 evicts it.
        /// </summary>
        private CToken CheckTokenCacheExpiration(CToken token)
        {
            if (token != null)
            {
                // The indexer throws if the Guid has no expiry entry. The token always comes from
                // tokensCache, whose keys are kept identical to this dictionary's.
                if (DateTime.Now > this.tokensCacheExpirations[token.Guid])
                {
                    this.tokensCache.Remove(token.Guid);
                    this.tokensCacheExpirations.Remove(token.Guid);
                    token = null;
                }
                else
                {
                    this.tokensCacheExpirations[token.Guid] = DateTime.Now.AddMilliseconds((double)maxCacheTime);
                }
            }
            return token;
        }

        /// <summary>
        /// Adds or replaces the token and resets its expiry in both dictionaries together, so the
        /// two key sets stay equal. Null tokens are ignored.
        /// </summary>
        private void AddTokenToCache(CToken token)
        {
            if (token != null)
            {
                if (this.tokensCache.ContainsKey(token.Guid))
                {
                    this.tokensCache[token.Guid] = token;
                    this.tokensCacheExpirations[token.Guid] = DateTime.Now.AddMilliseconds((double)maxCacheTime);
                }
                else
                {
                    this.tokensCache.Add(token.Guid, token);
                    this.tokensCacheExpirations.Add(token.Guid, DateTime.Now.AddMilliseconds((double)maxCacheTime));
                }
            }
        }

        /// <summary>
        /// Same sliding-expiry rule as CheckTokenCacheExpiration, applied to cached contacts.
        /// </summary>
        private CContact CheckUserCacheExpiration(CContact user)
        {
            if (user != null)
            {
                if (DateTime.Now > this.usersCacheExpirations[user.Guid])
                {
                    this.usersCache.Remove(user.Guid);
                    this.usersCacheExpirations.Remove(user.Guid);
                    user = null;
                }
                else
                {
                    this.usersCacheExpirations[user.Guid] = DateTime.Now.AddMilliseconds((double)maxCacheTime);
                }
            }
            return user;
        }

        /// <summary>
        /// Adds or replaces the contact and resets its expiry, keeping usersCache and
        /// usersCacheExpirations in step. Null contacts are ignored.
        /// </summary>
        private void AddUserToCache(CContact user)
        {
            if (user != null)
            {
                if (this.usersCache.ContainsKey(user.Guid))
                {
                    this.usersCache[user.Guid] = user;
                    this.usersCacheExpirations[user.Guid] = DateTime.Now.AddMilliseconds((double)maxCacheTime);
                }
                else
                {
                    this.usersCache.Add(user.Guid, user);
                    this.usersCacheExpirations.Add(user.Guid, DateTime.Now.AddMilliseconds((double)maxCacheTime));
                }
            }
        }



    }
}
