/*
 * Answers web-service calls that report whether a user is busy and that list, create or delete API
 * keys for a company, and also holds a process-wide cache of call data strings keyed by
 * caller-chosen keys. Presence lookup finds the contact by email or username and turns each stored
 * presence record into a mini entry. It then adds one busy entry for each non-idle call object on
 * the user's first device and folds all entries into a single Busy or Available result. The API
 * key methods pass work to the shared context controllers or database, and log failures instead of
 * throwing them.
 */
#region using statements

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.ServiceModel.Channels;
using System.Text.RegularExpressions;
using Telvirex.TWS.GenericClass;
using Alchemy;
using RaldaNo; 
using TWS_Context;
using DorsaLix;
using TWS_Logger;
using TWS_Sockets;
using System.Runtime.Caching;
using static RaldaNo.EDefaultGroups;
using System.ServiceModel.Web;
using System.ServiceModel;


#endregion

namespace SytaTec
{
    #region ToolkitWebSvc

    public partial class SytaTec : IToolkitWebSvc
    {

        /// <summary>
        /// Returns null when the input is empty, no contact matches, or an unexpected exception
        /// occurs; otherwise returns a summary whose AllPresences holds every per-source entry.
        /// </summary>
        public CMiniPresence TWS_GetUserPresence(string username_or_email)
        {
            try
            {
                CContact user = null;
                if (!string.IsNullOrEmpty(username_or_email))
                {
                    // Any value containing "@" is treated as an email; both lookups receive the
                    // lowercased input, while the original casing is still echoed back in
                    // Username.
                    if (Regex.IsMatch(username_or_email, "@"))
                    {
                        user = CContext.Controllers.Contacts.GetUserByEmail(username_or_email.ToLower());
                    }
                    else
                    {
                        user = CContext.Controllers.Contacts.GetUserByUsername(username_or_email.ToLower());
                    }
                }

                List<CMiniPresence> mps = new List<CMiniPresence>();

                if (user != null)
                {
                    var presences = user.Presences?.ToList();
                    if (presences != null)
                    {
                        foreach (var item in presences)
                        {
                            var mp = new CMiniPresence();
                            mp.Username = username_or_email;
                            // Phone entries count as busy only when StatusBusy is exactly "Busy",
                            // whereas IM entries count as busy whenever StatusBusy is anything
                            // other than "Available". A record of any other type is still added,
                            // with only Username set.
                            if (item.Type == EPresenceType.Phone)
                            {
                                mp.PresenceType = EPresenceType.Phone;
                                if (item.StatusBusy != "Busy")
                                {
                                    mp.PresenceValue = 0;
                                }
                                else
                                {
                                    mp.PresenceValue = 1;
                                }
                                mp.PresenceLabel = item.StatusBusy;
                            }
                            else if (item.Type == EPresenceType.IM)
                            {
                                mp.PresenceType = EPresenceType.IM;
                                if (item.StatusBusy == "Available")
                                {
                                    mp.PresenceValue = 0;
                                }
                                else
                                {
                                    mp.PresenceValue = 1;
                                }
                                mp.PresenceLabel = item.Summary;
                            }
                            mps.Add(mp);
                        }
                    }

                    // Failures while querying call objects are caught and logged by the inner
                    // handler, so presence records already collected are still summarised.
                    var token = CContext.Controllers.Tokens.GetTokenByUser(user.Guid);

                    if (user.Devices.Count > 0)
                    {
                        try
                        {
                            // Only the first device in the user's list is queried; each call
                            // object whose state is not NONE adds its own busy Call entry.
                            var ccoList = TWS_QueryCCosByDevice(token.Guid, user.Devices[0].Number);
                            if (ccoList != null)
                            {
                                foreach (var item in ccoList)
                                {
                                    if (item.m_ccoState != ECCoState.NONE)
                                    {
                                        var mp = new CMiniPresence
                                        {
                                            Username = username_or_email,
                                            PresenceValue = 1,
                                            PresenceLabel = "Busy",
                                            PresenceType = EPresenceType.Call
                                        };
                                        mps.Add(mp);
                                    }
                                }
                            }
                        }
                        catch (Exception exception)
                        {
                            CLogger.ErrorLog(nameof(TWS_GetUserPresence), exception);
                        }

                    }
                    var mPresence = new CMiniPresence { Username = username_or_email };
                    mPresence.AllPresences = mps.ToArray();
                    // One busy entry from any source makes the whole result Busy. For example, a
                    // phone "Idle" (0) and an IM "Away" (1) give Busy.
                    if (mps.Count(p => p.PresenceValue == 1) > 0)
                    {
                        mPresence.PresenceValue = 1;
                        mPresence.PresenceLabel = "Busy";
                    }
                    else
                    {
                        mPresence.PresenceValue = 0;
                        mPresence.PresenceLabel = "Available";
                    }
                    return mPresence;

                }
                return null;
            }
            catch (Exception exception)
            {
                CLogger.ErrorLog(nameof(TWS_GetUserPresence), exception);
                return null;
            }
        }

        /// <summary>
        /// If the controller throws, the caller gets the freshly constructed result with
        /// ErrorMessage set to the exception text.
        /// </summary>
        public CResult<CApiKey[]> TWS_GetApiKeys(string guidCompany)
        { 
            CResult<CApiKey[]> listTags = new CResult<CApiKey[]>();
            try
            {
                listTags = CContext.Controllers.ApiKeys.Get(guidCompany);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                listTags.ErrorMessage = ex.Message;
            }
            return listTags;

        } 

        /// <summary>
        /// Creates a Server-type key with Company scope; returns null if creation throws, and the
        /// failure appears only in the log.
        /// </summary>
        public CApiKey TWS_CreateApiKey(string servername ,string guidCompany, string ownerguid)
        {
            CApiKey apiKey = null; 

            try
            {
                apiKey = CContext.Controllers.ApiKeys.Create(EApiKeyType. Server , EApiKeyScope.Company,guidCompany, servername, ownerguid);

            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return apiKey;
        }

        /// <summary>
        /// Deletes the admin user linked to the key before deleting the key itself. Any exception
        /// is logged and its message returned in ErrorMessage.
        /// </summary>
        public CResult TWS_DeleteApiKey(string apiKeyGuid)
        {
            CResult result = new CResult();
            try
            {
                var apikey = CContext.Database.Queryable<CApiKey>().FirstOrDefault(l => l.Guid == apiKeyGuid);
                CContext.Database.Delete<CAdminUser>(apikey.AdminUserGuid);
                result = CContext.Database.Delete<CApiKey>(apiKeyGuid);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        public enum EWhereToExecute
        {
            None = 0,
            IfSIPCallAnswerFromCaller = 1,
            IFSIPFromPJSIP = 2,
        }
    }


    public class CallData
    {
        /// <summary>
        /// Being a property, this is recomputed on every read, so each write sets an absolute
        /// expiry 14400000 ms (four hours) from that moment.
        /// </summary>
        static DateTimeOffset mDateToExpire_static
        {
            get { return DateTimeOffset.Now.AddMilliseconds(14400000); }
        }
        /// <summary>
        /// Points at the process-wide default MemoryCache, so entries are shared with any other
        /// code using MemoryCache.Default.
        /// </summary>
        static ObjectCache cache_static = MemoryCache.Default;
        /// <summary>
        /// With add false the stored value is replaced. With add true the new data is appended to
        /// the existing string, e.g. "ab" then "cd" gives "abcd". Every write restarts the
        /// four-hour expiry.
        /// </summary>
        public static void SetCallData(string key, string data, bool add)
        {
            if (!add)
            {
                if (!cache_static.Contains(key))
                    cache_static.Add(key, data, mDateToExpire_static);
                else
                    cache_static.Set(key, data, mDateToExpire_static);
            }
            else
            {
                if (!cache_static.Contains(key))
                    cache_static.Add(key, data, mDateToExpire_static);
                else
                {
                    string oldValue = cache_static.Get(key) as string;
                    oldValue += data;
                    cache_static.Set(key, oldValue, mDateToExpire_static);
                }
            }
        }

        /// <summary>
        /// Yields null both for a missing key and for a stored value that is not a string.
        /// </summary>
        public static string GetCallData(string key)
        {
            string value = null;
            if (cache_static.Contains(key))
                value = cache_static.Get(key) as string;
            return value;
        }

        /// <summary>
        /// Moves the value under a new key with a fresh four-hour expiry. MemoryCache.Add leaves an
        /// existing newkey entry unchanged, but oldkey is removed either way.
        /// </summary>
        public static void ChangeKeyCallData(string oldkey, string newkey)
        {
            string value = null;
            if (cache_static.Contains(oldkey))
            {
                value = cache_static.Get(oldkey) as string;
                cache_static.Add(newkey, value, mDateToExpire_static);
                cache_static.Remove(oldkey);
            }
        }
    }

    /// <summary>
    /// Adds no members; it exposes the same service implementation under a separate type.
    /// </summary>
    public class SytaTec_Auth : SytaTec, IToolkitWebSvc { } 
    #endregion
}
