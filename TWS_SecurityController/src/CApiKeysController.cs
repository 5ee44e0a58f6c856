/*
 * Issues and validates API keys. Each key string is an encryption of a pipe-separated record:
 * type, scope, server name, company guid, a yyyyMMddHHmm reference time (empty for keys that never
 * expire), three random characters and an optional application code. Create fills a CApiKey,
 * encrypt builds the key string, and static and public keys are stored in the database. Check
 * decrypts a presented key and tests scope, company, expiry, application and stored owner, leaving
 * a failure code in ErrorMessage. A '+' in the ciphertext is written as the _plusReplacer text,
 * and Decrypt turns it back before decrypting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RaldaNo;
using TWS_Context;
using TWS_Logger;

using DorsaLix;
using TWS_Interfaces;
using System.Data.Common;

namespace TWS_SecurityController
{
    public class CApiKeysController : IApiKeysController
    {        
        static String _cryptKey = "API_KEY_CRYPT_KEY_PLACEHOLDER";
        /// <summary>
        /// Minute precision; Decrypt parses these twelve digits by position, so both must change
        /// together.
        /// </summary>
        static String _dateFormat = "yyyyMMddHHmm";
        /// <summary>
        /// Text written in place of each '+' in key strings handed out and stored; Decrypt and
        /// Check map it back to '+'.
        /// </summary>
        static String _plusReplacer = "p1U5";

        /// <summary>
        /// Loads every key of the company and annotates each one through Check with this server's
        /// name. Scope Unknown skips the scope test, and passing the admin user guid makes static
        /// and public keys verify against their stored owner. A null error becomes an empty string.
        /// </summary>
        public CResult<CApiKey[]> Get(string guidCompany)
        {
            var result = new CResult<CApiKey[]>();

            result.Result = CContext.Database.Queryable<CApiKey>().Where(a => a.CompanyGuid == guidCompany).ToArray();
            foreach(var apiKey in result.Result)
            {
                var a = Check(apiKey.Key, CHelps.GetServerName(false), guidCompany, EApiKeyScope.Unknown, apiKey.AdminUserGuid);
                apiKey.App = a.App;
                apiKey.ServerName = a.ServerName;
                apiKey.ErrorMessage = String.IsNullOrWhiteSpace(a.ErrorMessage)?string.Empty : a.ErrorMessage;
            }

            return result;
        }

        /// <summary>
        /// Public keys are bound to company "all", which Check accepts for any company, and they
        /// never expire.
        /// </summary>
        public CApiKey CreatePublic(string app ="TWS-SRV")
        {
            return Create(EApiKeyType.Public, EApiKeyScope.All, "all", CHelps.GetServerName(false), "", app);
        }

        /// <summary>
        /// Unknown scope becomes All and Unknown type becomes Static. Only static and public keys
        /// are saved, so a dynamic key exists only in the returned object.
        /// </summary>
        public CApiKey Create(EApiKeyType type, EApiKeyScope scope, string guidCompany, string serverName, string guidCreator=null, string app=null)
        {
            CResult<CApiKey> e = null;
            CApiKey apiKey = new CApiKey();
            apiKey.CreatedAt = DateTime.UtcNow;
            apiKey.CreatedBy = guidCreator;
            apiKey.Scope = (scope == EApiKeyScope.Unknown) ? EApiKeyScope.All : scope;
            apiKey.Type = (type == EApiKeyType.Unknown) ? EApiKeyType.Static : type;
            apiKey.ServerName = serverName;
            apiKey.CompanyGuid = guidCompany;

            if(!string.IsNullOrWhiteSpace(app))
            {
                // The application code is kept, uppercased, only when CTwsApplicationsGuids
                // recognises it; otherwise the key carries no application field.
                if(CTwsApplicationsGuids.Get(app.ToUpper()) != null)
                {
                    apiKey.App = app.ToUpper();
                }
            }

            // Tests the raw type argument, so an Unknown type, which is stored as Static, still
            // gets an admin user.
            if (type != EApiKeyType.Public)
            {
                // Each non-public key gets its own admin user with random eight-character
                // credentials, limited to this one company. Check later matches static keys
                // against this user's guid.
                var adminUser = new CAdminUser
                {
                    Username = CTools.GeneratePassword(8),
                    Password = CTools.GeneratePassword(8),
                    CompaniesGuids = new List<string> { guidCompany },
                    IsSuperUser = false,
                };

                var adminUserResult = CContext.Controllers.Admin.SaveAdminUser(adminUser);
                if(adminUserResult.Ok)
                {
                    apiKey.AdminUserGuid = adminUserResult.Result.Guid;
                }
                else
                {
                    // A failed admin save is recorded, but key creation still goes on.
                    apiKey.ErrorMessage =adminUserResult.ErrorMessage;
                }
            }

            // encrypt already replaces '+' unless the ciphertext also contains the replacement
            // text. That leftover case repeats the loop, and the three random characters make each
            // pass produce a different ciphertext.
            do
            {
                if (apiKey.Type == EApiKeyType.Static|| apiKey.Type == EApiKeyType.Public)
                {
                    // With MaxValue, encrypt writes an empty time field, which Decrypt reads back
                    // as MaxValue, so the expiry test never fires.
                    apiKey.TimeReference = DateTime.MaxValue;
                }
                else if (apiKey.Type == EApiKeyType.Dynamic)
                {
                    apiKey.TimeReference = DateTime.UtcNow;
                }

                apiKey.Key = encrypt(apiKey);
            }
            while (apiKey.Key.Contains("+"));

            if (apiKey.Type == EApiKeyType.Static || apiKey.Type == EApiKeyType.Public)
            {
                e = CContext.Database.Save<CApiKey>(apiKey);
            }

            if (e != null)
            {
                apiKey.Guid = e.Result.Guid;
                if (!e.Ok)
                {
                    apiKey.ErrorMessage = e.ErrorMessage;
                }
            }

            return apiKey;
        }

        /// <summary>
        /// Runs on a background task and returns at once; exceptions are only logged. It rewrites
        /// the caller's Key in place to its stored form, finds the stored record by that string and
        /// copies only CountRequest into it.
        /// </summary>
        public void TaskCountSave(CApiKey apiKey)
        {
            Task.Factory.StartNew(() =>
            {
                try
                {
                    if (apiKey.Key.IndexOf(_plusReplacer) < 0&& apiKey.Key.IndexOf("+")>=0)
                    {
                        apiKey.Key = apiKey.Key.Replace("+", _plusReplacer);
                    }
                    var savedApiKey = CContext.Database.Queryable<CApiKey>().FirstOrDefault(a => a.Key == apiKey.Key);
                    if (savedApiKey != null)
                    {
                        savedApiKey.CountRequest = apiKey.CountRequest;
                        CContext.Database.Save<CApiKey>(savedApiKey);
                    }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                }
            });
        }

        /// <summary>
        /// Any exception, including a malformed or undecryptable key, is logged and its message
        /// returned in ErrorMessage instead of being thrown.
        /// </summary>
        public CApiKey Check(string apiKeyEncryptedString, string requestedServerName, string requestedGuidCompanyOrGuidDomain, EApiKeyScope requestedScope, string adminGuidUser = null, string app =null, bool count = false)
        {
            CApiKey apiKey = new CApiKey();
            try
            {
                apiKey = Decrypt(apiKeyEncryptedString);

                // An Unknown requested scope skips the scope test.
                if (apiKey.Scope != requestedScope && requestedScope != EApiKeyScope.Unknown)
                {
                    apiKey.ErrorMessage = "api_key_scope_mismatch";
                }
                else if (apiKey.CompanyGuid != requestedGuidCompanyOrGuidDomain
                    && apiKey.CompanyGuid !="all" && apiKey.CompanyGuid!="unknown")
                {
                    // The requested guid may be a domain; the key passes if that domain belongs to
                    // the key's company. Keys for "all" or "unknown" skip this test.
                    var domain = CContext.Caches.Domain.Get(requestedGuidCompanyOrGuidDomain);
                    if ( domain == null || domain.CompanyGuid != apiKey.CompanyGuid)
                    {
                        apiKey.ErrorMessage = "api_key_companyGuid_mismatch";
                    }
                }

                if (string.IsNullOrEmpty(apiKey.ErrorMessage))
                {
                    // Static and public keys expire only once their reference time is past, and
                    // MaxValue never is.
                    if ((apiKey.Type == EApiKeyType.Static || apiKey.Type == EApiKeyType.Public)
                        && apiKey.TimeReference < DateTime.UtcNow)
                    {
                        apiKey.ErrorMessage = "api_key_static_key_expired";
                    }
                    else if (apiKey.Type == EApiKeyType.Dynamic
                        && Math.Abs( (DateTime.UtcNow - apiKey.TimeReference).TotalMinutes) >5)
                    {
                        // Dynamic keys are valid within five minutes either side of their
                        // reference time. For example, a key made at 10:00 UTC passes at 10:05 and
                        // fails at 10:05:01.
                        apiKey.ErrorMessage = "api_key_dynamic_key_expired";
                    }
                    else if(!string.IsNullOrWhiteSpace(app))
                    {
                        // Case-insensitive comparison.
                        if(apiKey.App.ToUpper()!=app.ToUpper())
                        {
                            apiKey.ErrorMessage = "api_key_application_mismatch";
                        }
                    }
                }

                // This owner test runs even when an earlier test failed, and its error overwrites
                // any earlier one.
                if (apiKey.Type == EApiKeyType.Static || apiKey.Type == EApiKeyType.Public)
                {
                    if (!string.IsNullOrEmpty(adminGuidUser))
                    {
                        // The lookup uses the key exactly as presented, so it matches only if the
                        // caller sent the same form that was stored.
                        var storedApiKey = CContext.Database.Queryable<CApiKey>().FirstOrDefault(a=>a.Key==apiKeyEncryptedString&&a.AdminUserGuid==adminGuidUser);
                        if(storedApiKey != null && storedApiKey.Key.IndexOf(_plusReplacer)>=0)
                        {
                            // Restores '+' so that the stored key compares equal to the decrypted
                            // Key, which Decrypt has already converted.
                            storedApiKey.Key = storedApiKey.Key.Replace(_plusReplacer, "+");
                        }
                        if (storedApiKey == null || storedApiKey.Key != apiKey.Key )
                        {
                            apiKey.ErrorMessage = "api_key_static_key_bad_user";
                        }
                    }
                }
                if (count)
                {
                    if (apiKey.Type == EApiKeyType.Static || apiKey.Type == EApiKeyType.Public)
                    {
                        if (apiKey.IsValid)
                        {
                            // Counters live on the stored row, looked up by the replacement-text
                            // form of the key.
                            var savedKeyString = apiKey.Key.Replace("+", _plusReplacer);
                            var savedCountKey = CContext.Database.Queryable<CApiKey>().FirstOrDefault(a => a.Key == savedKeyString);
                            if (savedCountKey != null)
                            {
                                apiKey.CountRequest = savedCountKey.CountRequest;
                            }
                            // The incremented total is returned on apiKey and written back by
                            // TaskCountSave without waiting.
                            apiKey.CountRequest++;
                            TaskCountSave(apiKey);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                apiKey.ErrorMessage = ex.Message;
            }
            return apiKey;
        }

        /// <summary>
        /// Throws CTwsException when the type, scope, company or server name is missing. For
        /// example, a key with no app and a MaxValue time becomes
        /// '&lt;type&gt;|&lt;scope&gt;|SRV|abc||r7Q' before encryption. With app TWS-SRV it ends
        /// '|r7Q|TWS-SRV', giving Decrypt seven fields. The result is also written to apiKey.Key.
        /// </summary>
        String encrypt(CApiKey apiKey)
        {
            if (apiKey.Type == EApiKeyType.Unknown)
            {
                throw new CTwsException("API key type cannot be unknown");
            }

            if (apiKey.Scope == EApiKeyScope.Unknown)
            {
                throw new CTwsException("API key scope cannot be unknown");
            }

            if (String.IsNullOrWhiteSpace(apiKey.CompanyGuid))
            {
                throw new CTwsException("API key CompanyGuid cannot be null");
            }

            if (String.IsNullOrWhiteSpace(apiKey.ServerName))
            {
                throw new CTwsException("API key server name cannot be null");
            }

            var str = "";
            str += ((int)(apiKey.Type)).ToString() + "|";
            str += ((int)(apiKey.Scope)).ToString() + "|";
            str += apiKey.ServerName + "|";
            str += apiKey.CompanyGuid + "|";

            if (apiKey.TimeReference != DateTime.MaxValue)
            {
                str += apiKey.TimeReference.ToString(_dateFormat) + "|";
            }
            else
            {
                str += "|";
            }

            str += CTools.GeneratePassword(3);

            str += (!string.IsNullOrWhiteSpace(apiKey.App))?("|" + apiKey.App): "";

            var crypted = CHelps.Crypt(str, _cryptKey);
            if(crypted.IndexOf(_plusReplacer)<0&&crypted.IndexOf("+")>=0)
            {
                crypted = crypted.Replace("+", _plusReplacer);
            }

            apiKey.Key = crypted;
            return crypted;
        }

        /// <summary>
        /// Splits on '|' by position: fields 0 to 5 must exist and field 6 is the optional
        /// application, so a value containing '|' shifts every later field. The time is read as
        /// year, month, day, hour and minute in UTC with zero seconds; an empty time field means
        /// MaxValue.
        /// </summary>
        public CApiKey Decrypt(string apiKeyEncryptedZippedString)
        {
            if (apiKeyEncryptedZippedString.IndexOf(_plusReplacer) >= 0)
            {
                apiKeyEncryptedZippedString = apiKeyEncryptedZippedString.Replace(_plusReplacer, "+");
            }

            var apiKey = new CApiKey();
            apiKey.Key = apiKeyEncryptedZippedString;

            var str = CHelps.Uncrypt(apiKey.Key, _cryptKey);
            var split = str.Split('|');

            apiKey.Type = (EApiKeyType)(Int32.Parse(split[0]));
            apiKey.Scope = (EApiKeyScope)Int32.Parse(split[1]);
            apiKey.ServerName = split[2];
            apiKey.CompanyGuid = split[3];

            var refTime = split[4];
            if (String.IsNullOrWhiteSpace(refTime))
            {
                apiKey.TimeReference = DateTime.MaxValue;
            }
            else
            {
                apiKey.TimeReference = new DateTime(
                        Int32.Parse(refTime.Substring(0, 4)),
                        Int32.Parse(refTime.Substring(4, 2)),
                        Int32.Parse(refTime.Substring(6, 2)),
                        Int32.Parse(refTime.Substring(8, 2)),
                        Int32.Parse(refTime.Substring(10, 2)),
                0, System.DateTimeKind.Utc);
            }

            if(split.Length>6)
            {
                apiKey.App = split[6];
            }

            return apiKey;
        }
    }
}
