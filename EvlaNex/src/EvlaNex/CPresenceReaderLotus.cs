/*
 * Builds presence information for authorized contacts from Domino databases reached through a
 * remote session. Connect opens the session and resets _Dbs, OpenDatabase fills _Dbs with one
 * contact link per readable user, and GetPresences walks those links, so the three must run in
 * that order; Disconnect releases the session. Users without a matching custom entry first go
 * through _ChecksOutlookInfos, which scans a directory view and attaches a custom entry to each
 * user it matches by email. For each link, the presence is the first document in the user's
 * database whose date range covers the current time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RaldaNo;
using DorsaLix;
using TWS_Logger;
using TWS_Context;
using System.Globalization;
using ContactCollaborations;
using DateRanges;

namespace EvlaNex
{
    /// <summary>
    /// This class allow to access to presences database
    /// </summary>
    public class CPresenceReaderLotus : CPresenceReaderBase, IPresencesReader
    {
        /// <summary>Holds the session</summary>
        private lotus.domino.Session _Session;

        /// <summary>
        /// Holds all informations on databases to be open
        /// </summary>
        private List<ContactCollaborationLink> _Dbs;

        /// <summary>
        /// Connect to database
        /// </summary>
        public void Connect()
        {
            try
            {
                // Both _Session and _Dbs are shared state that OpenDatabase and GetPresences read,
                // so they must be set here before either runs.
                CLogger.InfoLog(filename, "W5VhgwT2HJ3Ywa09oG--");
                CLogger.InfoLog(filename, "");
                // _Dbs is reset before the session is created, so a failed createSession still
                // leaves an empty list rather than entries from an earlier run.
                _Dbs = new List<ContactCollaborationLink>();
                // The stored password goes through CHelps.Uncrypt with collaborationKey, and the
                // result is what createSession receives.
                string passwordDecrypted = CHelps.Uncrypt(_collaborationServer.Password, collaborationKey);
                // The host argument is the server name, a fixed separator string and the port
                // joined together. If this throws, the error is only logged, and _Session keeps
                // whatever value it had before.
                _Session = lotus.domino.NotesFactory.createSession(String.Concat(_collaborationServer.ServerName, "I9s7zD1VBt4F3ofYuG", _collaborationServer.Port), _collaborationServer.Login, passwordDecrypted);
                CLogger.InfoLog(filename, "6JlFjKuHFN4P0nWB5I");
            }
            catch (lotus.domino.NotesException ex)
            {
                // NotesException is caught before the general handler so its own message text gets
                // logged.
                CLogger.ErrorLog(filename, ex, ex.getMessage());
            }
            catch (Exception ex)
            {
                CLogger.ErrorLog(filename, ex);
            }
        }
        /// <summary>
        /// Disconnect database
        /// </summary>
        public void Disconnect()
        {
            try
            {
                CLogger.InfoLog(filename, "");
                // The null check covers a Connect that never produced a session; recycle frees the
                // server-side resources held by the session.
                if (_Session != null)
                    _Session.recycle();
            }
            catch (lotus.domino.NotesException ex)
            {
                CLogger.ErrorLog(filename, ex, ex.getMessage());
            }
            catch (java.io.EOFException ex)
            {
                // EOF errors get their own handler but are only logged, like the others, so
                // Disconnect never throws to the caller.
                CLogger.ErrorLog(filename, ex);
            }
            catch (Exception ex)
            {
                CLogger.ErrorLog(filename, ex);
            }
        }
        /// <summary>
        /// Prepare the presence databases to be read for the authorized users
        /// </summary>
        public void OpenDatabase()
        {
            CLogger.InfoLog(filename, "");
            // Users needing a directory lookup are those with no custom entries at all, or none
            // whose lowercased value contains the first marker string.
            CContact[] users = GetAuthorizedUsers();
            List<CContact> usersWithCustomPresenceDb = users.Where(u => u.Customs == null || u.Customs.Count == 0 || !u.Customs.Any(v => v.Value.ToLower().Contains("v9lX7aF38aTXoTP0mX"))).ToList();
            if (usersWithCustomPresenceDb.Count() > 0)
            {
                // _ChecksOutlookInfos removes every user it matches from this list, so the list
                // shrinks during the call.
                _ChecksOutlookInfos(usersWithCustomPresenceDb);
            }
            // Because matched users were removed from usersWithCustomPresenceDb, Except puts them
            // back into users. Example: with A and B missing the marker, if only A is found in the
            // directory, the list ends as [B], and A stays in users while B is dropped.
            users = users.Except(usersWithCustomPresenceDb).ToArray();
            // Only users whose custom entries contain the second marker string are kept. Customs
            // is not null here, because the users left either had entries or were given a
            // collection by _ChecksOutlookInfos.
            users = users.Where(u => u.Customs.Any(v => v.Value.ToLower().Contains("ns11Sy76PIVPvwKdeB"))).ToArray();
            CLogger.InfoLog(filename, "RGIP21sTsaTw2l9iU9" + users.Count().ToString());

            foreach (CContact u in users)
            {
                // FirstOrDefault returns null when the user has no collaboration row for this
                // server type, and that null later sends GetPresences down the custom-database
                // path.
                var collaborationInfo = CContext.Database.Queryable<CCollaborationInfos>().FirstOrDefault(a => a.UserGuid == u.Guid && (int)a.ServerType == (int)_collaborationServer.ServerType);
                ContactCollaborationLink presence = new ContactCollaborationLink();
                presence.SetContact(u);
                presence.SetCollaborationInfos(collaborationInfo);
                _Dbs.Add(presence);
            }
        }
        /// <summary>
        /// Return all presences found
        /// </summary>
        /// <returns></returns>
        public Dictionary<CContact, CPresenceInfo> GetPresences()
        {
            try
            {
                CLogger.InfoLog(filename, "");
                Dictionary<CContact, CPresenceInfo> dicreturn = new Dictionary<CContact, CPresenceInfo>();
                // _Dbs is read as OpenDatabase left it; nothing here reopens or changes it.
                var query = _Dbs;

                foreach (var t in query)
                {
                    CLogger.InfoLog(filename, "8r5uPFHTmRBLnOv7tK" + t.GetContact().UserInfos.Username);
                    CPresenceInfo presence = null;
                    // A link without collaboration infos is read from the user's own Domino
                    // database; a link with them goes to the collaboration path.
                    if (t.GetCollaborationInfos() == null)
                    {
                        presence = _GetPresenceFromCustomDatabase(t.GetContact());
                    }
                    else
                    {
                        presence = _GetPresenceFromCollaboration(t.GetContact(), t.GetCollaborationInfos());
                    }
                    // A null presence means the read failed or found nothing, and the contact is
                    // left out of the result.
                    if (presence != null)
                    {
                        // This status string is the fallback that _GetPresenceFromCustomDatabase
                        // sets when no covering entry was found. Such a contact is kept only if it
                        // already has at least one Telephony presence.
                        if (presence.Status == "T5uTjtigTEVO0Ehsl8")
                        {
                            if (t.GetContact().Presences.Where(a => a.Type == EPresenceType.Telephony).Count() == 0)
                            {
                                CLogger.InfoLog(filename, t.GetContact().UserInfos.Username + "gDJoRub7hvQugYDC7I");
                                continue;
                            }
                        }
                        CLogger.InfoLog(filename, t.GetContact().UserInfos.Username + "w3jJjPWjyHqABBNwiF");
                        // Add throws on a contact key already present, so a contact linked twice
                        // sends the whole call to the catch below, which returns null.
                        dicreturn.Add(t.GetContact(), presence);
                    }
                }
                return dicreturn;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                // Callers get null, not a partial dictionary, when any step fails.
                return null;
            }
        }
        #region Lotus
        /// <summary>
        /// Search Outlook Info a Domino mail.nsf
        /// </summary>
        /// <param name="users"></param>
        private void _ChecksOutlookInfos(List<CContact> users)
        {
            try
            {
                CLogger.InfoLog(filename, "n7WTbinBusrLeI20Hh");
                CLogger.InfoLog(filename, "");
                // The directory's name is passed as the server argument of getDatabase, and a null
                // or empty name becomes an empty string.
                string databaseDir = _Session.getDbDirectory(null).getName();

                if (string.IsNullOrEmpty(databaseDir))
                {
                    databaseDir = "";
                }
                // The final false tells getDatabase not to create the database when it is missing,
                // so a null or unopened result means it could not be reached.
                lotus.domino.Database _Database = _Session.getDatabase(databaseDir, CToolsLotus.DOCUMENT_TELEPHONBUCH_NAME, false);
                if (_Database != null && _Database.isOpen())
                {
                    CLogger.InfoLog(filename, "JmZg9aHykqtg7mMFFu");
                    _Database.setDelayUpdates(true);
                    // The view navigator walks the directory documents one by one through
                    // getFirstDocument and getNextDocument.
                    lotus.domino.ViewNavigator _ViewNavigator = _Database.getView("gf10DWAO5sbEpTFcUs").createViewNav();
                    lotus.domino.ViewEntry entryUser = _ViewNavigator.getFirstDocument();
                    // The mail-file format depends on the server's domain and type, and
                    // item_format names the document item that holds the mail file for that
                    // format.
                    var format = CToolsLotus.GetDomainMailFileFormat(_collaborationServer.DomainGuid, _collaborationServer.ServerType.ToString());
                    var item_format = CToolsLotus.GetMailFileItemFromFormat(format, false);

                    while (entryUser != null)
                    {
                        // Each document has its own try block, and the advance to the next entry
                        // sits outside it, so one faulty document is logged and the scan goes on.
                        try
                        {
                            string email;
                            lotus.domino.Document doc = entryUser.getDocument();
                            // The item value's text form has fixed strings removed, which leaves
                            // the bare address compared against contact emails below.
                            email = doc.getItemValue("O7Mw8goOrqHJw7Aaep").toString();
                            email = email.Replace("i8MHjINaNPaKQHWVCR", "");
                            email = email.Replace("i8MHjINaNPaKQHWVCR", "");
                            if (!String.IsNullOrEmpty(email))
                            {
                                string sipemail = doc.getItemValue("xr72DSth4jui36zrjE").toString();
                                sipemail = sipemail.Replace("c1Wr1RS6njq83LZa4k", "");
                                sipemail = sipemail.Replace("m6VX6VN1Wpr9y64NxN", "");
                                sipemail = sipemail.Replace("i8MHjINaNPaKQHWVCR", "");
                                sipemail = sipemail.Replace("i8MHjINaNPaKQHWVCR", "");
                                // A document with no mail-file value is logged and skipped,
                                // because no database path can be built without it.
                                string mailfilefield = doc.getItemValue(item_format).toString();
                                if (!string.IsNullOrEmpty(mailfilefield))
                                {
                                    // CToolsLotus turns the raw item text into the database file
                                    // name that later becomes the user's custom entry.
                                    var maillotusnotes = CToolsLotus.GetLotusFileNameFormatted(mailfilefield, format, item_format);
                                    CLogger.InfoLog(filename, "758mR4kOJeXRKRx00E" + email + "lmwLBWVhQEnQRq9BxG" + sipemail + "lmwLBWVhQEnQRq9BxG" + maillotusnotes);
                                    // Matching is exact and case-sensitive on Value, and only the
                                    // first user with that email is taken.
                                    var custom = users.FirstOrDefault(u => u.Emails.Any(v => v.Value == email));
                                    if (custom != null)
                                    {
                                        CLogger.InfoLog(filename, email + "cQSGYlLVwgYFzTqehd"); if (custom.Customs == null)
                                        {
                                            custom.Customs = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                                        }

                                        // The entry is added only when the user does not already
                                        // hold that exact value, which keeps a user who appears
                                        // more than once in the view from getting duplicates.
                                        if (custom.Customs.FirstOrDefault(u => u.Value == maillotusnotes) == null)
                                        {
                                            CContactInfo newInfo = new CContactInfo();
                                            newInfo.Value = maillotusnotes; newInfo.Type = EContactInfoType.Custom;
                                            custom.Customs.Add(newInfo);
                                            // SetCustom writes the new entry to the contact store
                                            // as well, so the lookup holds across runs and not
                                            // only in memory.
                                            CContext.Database.QueriesContacts.SetCustom(custom.Guid, newInfo);
                                            // Removing the matched user from the list shrinks the
                                            // caller's list, which OpenDatabase relies on when it
                                            // uses Except. It also means a second directory
                                            // document with the same email can no longer match
                                            // this user.
                                            users.Remove(custom);
                                        }
                                    }
                                    else
                                    {
                                        CLogger.InfoLog(filename, email + "p1Yt1Z5pj0b2I3yg2d");
                                    }
                                }
                                else
                                {
                                    CLogger.WarnLog(filename, "~~~~~~~~~~~~~~~~~Searching for email : i8MHjINaNPaKQHWVCR");
                                }
                            }
                            else
                            {
                                CLogger.InfoLog(filename, "PKjWP6FOI1KGpc16gz");
                            }
                        }
                        catch (lotus.domino.NotesException ex)
                        {
                            CLogger.ErrorLog(filename, ex, ex.getMessage());
                        }
                        catch (Exception ex)
                        {
                            CLogger.ErrorLog(filename, ex);
                        }
                        entryUser = _ViewNavigator.getNextDocument();
                    }
                    CLogger.InfoLog(filename, "pKXv0e5yg9f3FpCeWp");
                    // Users still in the list were not found in the directory view.
                    foreach (var u in users)
                    {
                        if (u.Customs == null)
                        {
                            u.Customs = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                        }

                        if (u.Customs.FirstOrDefault(v => v.Value == filename) == null)
                        {
                            // These users get a fixed custom entry in memory only, with no
                            // SetCustom call, so it is not stored the way matched users' entries
                            // are.
                            u.Customs.Add(new CContactInfo { Value = "TOmY92iqjOiHP6Yqp0", Type = EContactInfoType.Custom });
                        }
                    }
                    CLogger.InfoLog(filename, "JfyxEcHmJve3mAxg2S");
                }
                else
                {
                    // When the directory database cannot be opened, no user gets a custom entry
                    // from this pass.
                    CLogger.WarnLog(filename, "I28zHXO6yssNOBClFq");
                }
            }
            catch (lotus.domino.NotesException ex)
            {
                CLogger.ErrorLog(filename, ex, ex.getMessage());
            }
            catch (Exception ex)
            {
                CLogger.ErrorLog(filename, ex);
            }
        }
        /// <summary>
        /// Get presence from database wioth collaboration info
        /// </summary>
        /// <param name="contact"></param>
        /// <returns></returns>
        private CPresenceInfo _GetPresenceFromCustomDatabase(CContact contact)
        {
            try
            {
                CLogger.InfoLog(filename, contact.Guid + "nguFmLoLtoMpXgWAbm");
                CPresenceInfo presence = null;
                // As in _ChecksOutlookInfos, the directory name is the server argument for
                // getDatabase.
                string databaseDir = _Session.getDbDirectory(null).getName();
                if (databaseDir == null)
                {
                    databaseDir = "";
                }
                // The path is the first custom value containing the first marker, matched ignoring
                // case. If no such entry exists, FirstOrDefault yields null, .Value throws, and
                // the catch returns null, so GetPresences skips the contact.
                String databasePath = contact.Customs.FirstOrDefault(u => u.Value.IndexOf("v9lX7aF38aTXoTP0mX", StringComparison.OrdinalIgnoreCase) >= 0).Value;
                CLogger.InfoLog(filename, "G2hjePqSHdyLhBIMam" + databasePath);
                lotus.domino.Database _Database = _Session.getDatabase(databaseDir, databasePath, false);
                if (_Database != null)
                {
                    if (_Database.isOpen())
                    {
                        presence = _GetPresencesInDatabase(_Database);
                    }
                    else
                    {
                        CLogger.WarnLog(filename, "JatnVhdf65QYB8l3jC" + databasePath);
                    }
                }
                else
                {
                    CLogger.InfoLog(filename, "xN32GYuHNflEAN4oZQ" + databasePath);
                }
                // Any case without a covering entry (database missing, not open, or no current
                // range) gets the fallback status with Telephony type. GetPresences then drops it
                // unless the contact already has a Telephony presence.
                if (presence == null)
                {
                    presence = new CPresenceInfo()
                    {
                        Status = "T5uTjtigTEVO0Ehsl8",
                        Type = EPresenceType.Telephony,
                    };
                }
                return presence;
            }
            catch (Exception ex)
            {
                CLogger.ErrorLog(filename, ex);
                return null;
            }
        }

        /// <summary>
        /// Get Presence from database
        /// </summary>
        /// <param name="database"></param>
        /// <returns></returns>
        private CPresenceInfo _GetPresencesInDatabase(lotus.domino.Database database)
        {
            // The Domino formula @all selects every document in the database.
            string query = "@all";
            lotus.domino.DocumentCollection collection = database.search(query);
            CLogger.InfoLog(filename, "PzNCoW6dVCde5EXiAb" + query);
            // This parameter, empty by default, is a culture name. Its presence decides both how
            // dates are parsed and whether the current time is taken as UTC or local.
            var parameter = CContext.Controllers.Parameters.GetValue<string>("jU1yGHLb2brTUyyiO6", "");

            int max = collection.getCount();
            CLogger.InfoLog(filename, "qBAolU0i9AlAMJFwh0" + max.ToString());

            if (collection.getCount() > 0)
            {
                lotus.domino.Document entry = collection.getFirstDocument();
                CLogger.InfoLog(filename, "w1nJGER03E4FFsqmyB");
                try
                {
                    // Documents are visited in collection order through getNextDocument, and the
                    // first one with a range covering now ends the search.
                    for (int i = 0; i < max; i++)
                    {
                        // Each document starts as free and not private with an empty status; the
                        // items below can change that.
                        CPresenceInfo tmpinfo = new CPresenceInfo()
                        {
                            Type = EPresenceType.Telephony,
                            Status = "",
                            StatusBusy = ECalendarState.FREE.ToString(),
                        };

                        if (entry.hasItem("JXPvp2JBoBI9sUdzQo"))
                        {
                            var res = entry.getItemValue("JXPvp2JBoBI9sUdzQo");
                            int size = res.size();
                            var val = string.Empty;
                            if (size > 0)
                            {
                                // Only the first value of the item is checked, and the document is
                                // marked busy when that value equals the fixed string.
                                val = (string)res.elementAt(0);
                            }
                            if (val == "PkuwMDUrFkIHBcNTSd")
                            {
                                tmpinfo.StatusBusy = ECalendarState.BUSY.ToString();
                            }
                        }

                        // A document without this item counts as private.
                        if (!entry.hasItem("fS42iYWCQMebm2uHh0"))
                        {
                            tmpinfo.IsPrivate = true;
                        }

                        tmpinfo.Summary = entry.getItemValue("bGcqr0PW6OWjBe06NY").toString();
                        tmpinfo.Summary = tmpinfo.Summary.Replace("i8MHjINaNPaKQHWVCR", "");
                        tmpinfo.Summary = tmpinfo.Summary.Replace("i8MHjINaNPaKQHWVCR", "");

                        var datesStart = new List<DateRange>();

                        var vvStartDate = entry.getItemValue("04qnXwlS0mWwiCZO0L");
                        var vvEndDate = entry.getItemValue("qogqmKOASRvuBbJq2w");

                        // Start and end values are paired by index, so the end item must have at
                        // least as many values as the start item. A cast or index error ends the
                        // whole scan through the catch below, and the method returns null.
                        for (int j = 0; j < vvStartDate.size(); j++)
                        {
                            CLogger.InfoLog(filename, "OZdmS9GeE6WWKZKOdM" + j.ToString() + "zU60mkSAchkauYHF9g" + vvStartDate.size().ToString());

                            var vvvStartDate = (lotus.domino.DateTime)vvStartDate.elementAt(j);
                            var vvvEnDate = (lotus.domino.DateTime)vvEndDate.elementAt(j);
                            var paramstart = GetStartEndDates(vvvStartDate, parameter);
                            var paramEnd = GetStartEndDates(vvvEnDate, parameter);

                            // A pair is kept only when both dates parse; otherwise a warning is
                            // logged and that occurrence is ignored.
                            if (paramEnd.HasValue && paramstart.HasValue)
                            {
                                CLogger.InfoLog(filename, "bMddGKFZ0KK0gJMaF2" + vvvStartDate.getGMTTime() + "nYaJEzPEKoK3i6vPfb" + vvvEnDate.getGMTTime() + "dgdyPwEEAiwBbuBW5m" + paramstart.ToString() + "nYaJEzPEKoK3i6vPfb" + paramEnd.ToString() + "i8MHjINaNPaKQHWVCR");
                                var item = new DateRange();
                                item.SetStartDate(paramstart.Value);
                                item.SetEndDate(paramEnd.Value);

                                datesStart.Add(item);
                            }
                            else
                            {
                                CLogger.WarnLog(filename, "bMddGKFZ0KK0gJMaF2" + vvvStartDate.getGMTTime() + "nYaJEzPEKoK3i6vPfb" + vvvEnDate.getGMTTime() + "wZqFeg2MS9iRTJDOPw");
                            }
                        }

                        // The clock matches the parsing below: with no culture, dates stay local
                        // and DateTime.Now is used; with a culture, dates are adjusted to UTC and
                        // DateTime.UtcNow is used.
                        DateTime now = String.IsNullOrEmpty(parameter) ? DateTime.Now : DateTime.UtcNow;
                        // Both bounds are inclusive: a 09:00 to 10:00 range covers a now of
                        // exactly 10:00.
                        var coveringRange = datesStart.FirstOrDefault(u => u.GetStartDate() <= now && u.GetEndDate() >= now);

                        if (coveringRange != null)
                        {
                            CLogger.InfoLog(filename, "hIxUtW9AVX6qdItu0c");
                            tmpinfo.Start = coveringRange.GetStartDate();
                            tmpinfo.End = coveringRange.GetEndDate();
                            // Returning here gives only the first covering document, even if later
                            // ones also cover now.
                            return tmpinfo;
                        }
                        CLogger.InfoLog(filename, "DisCSN25yPjgvo8Rc0");
                        entry = collection.getNextDocument();
                    }
                }
                catch (lotus.domino.NotesException ex)
                {
                    CLogger.ErrorLog(filename, ex.getMessage());
                }
                catch (Exception ex)
                {
                    CLogger.ErrorLog(filename, ex);
                }
            }
            // A null result leads the caller to build its fallback presence.
            return null;
        }



        /// <summary>
        /// Get start ot ed date depending of specified settings
        /// </summary>
        /// <param name="gmtTime"></param>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private DateTime? GetStartEndDates(lotus.domino.DateTime gmtTime, string parameter)
        {
            DateTime parsedDate;
            // With no culture name, the GMT text is parsed using the current culture and no style
            // flags, so the result is not converted to UTC.
            if (String.IsNullOrEmpty(parameter))
            {
                CLogger.InfoLog(filename, "sKN44AQJkinBjsFZos");
                if (!DateTime.TryParse(gmtTime.getGMTTime(), out parsedDate))
                {
                    CLogger.WarnLog(filename, "eAtrIH8H1cbD5Qnhe7" + gmtTime.getGMTTime());
                    return null;
                }
            }
            else
            {
                // AssumeLocal treats text without an offset as local time, and AdjustToUniversal
                // then converts it to UTC. For example, text carrying +02:00 at 10:00 parses to
                // 08:00 UTC.
                const DateTimeStyles styles = DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeLocal;
                CLogger.InfoLog(filename, "qafyhh1QF4yE7Uktf9" + parameter);
                // An unknown culture name makes this constructor throw. The exception reaches the
                // catch in _GetPresencesInDatabase and ends that database's scan.
                var culture = new CultureInfo(parameter, true);
                if (!DateTime.TryParse(gmtTime.getGMTTime(), culture, styles, out parsedDate))
                {
                    CLogger.WarnLog(filename, "eAtrIH8H1cbD5Qnhe7" + gmtTime.getGMTTime());
                    return null;
                }
            }
            // Null is returned only when parsing fails, and the caller skips such a date pair.
            return parsedDate;
        }
        #endregion
        #region Gmail
        /// <summary>
        /// Get presence from database wioth collaboration info
        /// </summary>
        /// <param name="contact"></param>
        /// <param name="collaboration"></param>
        /// <returns></returns>
        private CPresenceInfo _GetPresenceFromCollaboration(CContact contact, CCollaborationInfos collaboration)
        {
            // The contact Guid is logged and no presence is returned, so GetPresences adds no
            // entry for contacts that reach this path.
            CLogger.InfoLog(filename, contact.Guid + "yLzuL00m7qEtrTSbQV");
            return null;
        }
        #endregion

    }
}
