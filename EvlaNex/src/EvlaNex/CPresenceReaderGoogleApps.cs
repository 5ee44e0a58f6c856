/*
 * Reads calendar-based presence for authorized users from Google Apps. Connect must run first,
 * because it resolves the PKCS#12 certificate path into _pkcs12CertPath, which GetPresences then
 * passes to a GoogleApps client built on each call. GetPresences tries up to three identifiers per
 * user to fetch calendars, turns the chosen calendar entry into a CPresenceInfo through
 * getPresenceInfo, and returns a map from user to presence. OpenDatabase only logs, and Disconnect
 * does nothing.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Linq;
using Telvirex.TWS.Common.TWS_GoogleApps;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Logger;

#endregion

namespace EvlaNex
{
    public class CPresenceReaderGoogleApps : CPresenceReaderBase, IPresencesReader
    {
        #region Private attributes

        /// <summary>
        /// Set only by Connect and null until Connect has run; GetPresences passes it to the
        /// GoogleApps constructor without checking it.
        /// </summary>
        private string _pkcs12CertPath;
        #endregion

        #region IPresencesReader Members

        public void Connect()
        {
            CLogger.InfoLog(filename, string.Empty);

            // Check server params
            System.Net.Mail.MailAddress address = new System.Net.Mail.MailAddress(_collaborationServer.Login);
            // Parsing Login as a mail address throws on a malformed value, so a bad login fails
            // Connect before any file lookup; a login whose local part is svc looks for
            // cert-svc.p12 in the config folder.
            string username = address.User;
            string pkcs12CertName = "cert-" + username + ".p12";
            _pkcs12CertPath = System.IO.Path.Combine(CContext.ConfigPath, pkcs12CertName);

            if (!System.IO.File.Exists(_pkcs12CertPath))
            {
                // The fallback name comes from the server Guid with the group prefix removed, and
                // it is looked up under the data folder's directory area, in a subfolder named by
                // DomainGuid.
                string directoryGuidName = _collaborationServer.Guid.Replace(CConstants.C_GUID_GROUP_PREFIX, "");
                string pkcs12CertName2 = "cert-" + directoryGuidName + ".p12";
                _pkcs12CertPath = System.IO.Path.Combine(CContext.DataPath, CConstants.C_TWS_DIRECTORY_NAME, _collaborationServer.DomainGuid, pkcs12CertName2);

                if (!System.IO.File.Exists(_pkcs12CertPath))
                {
                    // Neither location holds the file, so Connect fails here instead of returning
                    // with _pkcs12CertPath pointing at the missing fallback file.
                    throw new Exception("GoogleApps P12 certificat does not exist : " + _pkcs12CertPath + ". (Is googleapps connector well installed ?)");
                }
            }
            CLogger.InfoLog(filename, _pkcs12CertPath + " found");
        }

        public void OpenDatabase()
        {
            CLogger.InfoLog(filename, string.Empty);
        }

        /// <summary>
        /// Returns null, not a partial map, if anything throws, including the client constructor or
        /// a duplicate key in presences.Add; users for whom no calendar was found get no entry.
        /// </summary>
        public Dictionary<CContact, CPresenceInfo> GetPresences()
        {
            try
            {
                Dictionary<CContact, CPresenceInfo> presences = new Dictionary<CContact, CPresenceInfo>();

                GoogleApps googleapps = new GoogleApps(_collaborationServer.Login, _pkcs12CertPath, _collaborationServer.MsDomain, filename);

                CContact[] users = GetAuthorizedUsers();
                GA_Calendar[] calendars = null;

                foreach (CContact user in users)
                {
                    string logMsg = "Presence user : " + user.UserInfos.Username;

                    // Get username without domain
                    string username = user.UserInfos.Username.Split('@')[0];
                    // Try to read calendar by username
                    calendars = googleapps.GetCalendars(username);

                    // Lookup order is the username local part, then the first email in full, then
                    // that email's local part, and the last try runs only when it differs from the
                    // first; users without emails get only the first try.
                    if (calendars == null && user.Emails != null && user.Emails.Count > 0)
                    {
                        // Try to read calendar by email address
                        string email = user.Emails[0].Value;
                        logMsg += " -> fail";
                        if (!string.IsNullOrEmpty(email))
                        {
                            logMsg += " | Try to read calendar using the email address : " + email;
                            calendars = googleapps.GetCalendars(email);
                            if (calendars == null)
                            {
                                logMsg += " -> fail";
                                // Try to read calendar by public username
                                string username2 = user.Emails[0].Value.Split('@')[0];
                                if (username2 != username)
                                {
                                    logMsg += " | Try to read calendar using the email address : " + username2;
                                    calendars = googleapps.GetCalendars(username2);
                                    if(calendars == null)
                                    {
                                        logMsg += " -> fail";
                                    }
                                }
                            }
                        }
                    }
                    else if (calendars == null)
                    {
                        logMsg += " -> fail";
                    }
                    // logMsg records every attempt and ends with success whenever some lookup
                    // returned an array, even an empty one.
                    logMsg += calendars != null ? " -> success" : "";
                    CLogger.InfoLog(filename, logMsg);

                    CPresenceInfo presence = null;
                    if (calendars != null)
                    {
                        if (calendars.Length > 0)
                        {
                             // The second sort becomes the primary key, so the entry with the
                             // latest EndTime wins; LINQ sorting is stable, so ties keep their
                             // Status order.
                             presence = getPresenceInfo(calendars.OrderBy(g => g.Status).OrderByDescending(g => g.EndTime).ToArray()[0]);
                        }
                        else
                        {
                            // User exist but no calendar
                            if (user.Presences != null && user.Presences.ToList().Exists(p => p.Type == EPresenceType.GoogleApps))
                            {
                                // An empty array yields a free status only for users who already
                                // carry a GoogleApps presence; the continue skips all other users.
                                presence = new CPresenceInfo()
                                {
                                    Type = EPresenceType.GoogleApps,
                                    Status = CConstants.C_PRESENCE_STATUS_FREE
                                };
                            }
                            else
                                continue;
                        }
                    }

                    // Null here means every lookup returned null, so the user is left out of the
                    // map.
                    if (presence != null)
                        presences.Add(user, presence);
                }
                return presences;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Maps one calendar entry. Status AVAILABLE becomes EFree and any other value becomes
        /// EBooked, PRIVATE or CONFIDENTIAL visibility marks it private, and Status is left empty,
        /// unlike the free placeholder built for empty calendars.
        /// </summary>
        private CPresenceInfo getPresenceInfo(GA_Calendar calendar)
        {
            return new CPresenceInfo()
            {
                Type = EPresenceType.GoogleApps,
                StatusBusy = calendar.Status == "AVAILABLE" ? ECalendarState.EFree.ToString() : ECalendarState.EBooked.ToString(),
                IsPrivate = calendar.Visibility == "PRIVATE" || calendar.Visibility == "CONFIDENTIAL",
                Status = "",
                Start = calendar.StartTime,
                End = calendar.EndTime,
                Summary = calendar.Title
            };
        }

        /// <summary>
        /// There is nothing to release, because the GoogleApps client lives only inside
        /// GetPresences.
        /// </summary>
        public void Disconnect()
        {

        }

        #endregion
    }
}
