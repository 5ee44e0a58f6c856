/*
 * Reads calendar-based presence for contacts, either through Exchange Web Services
 * (Independentsoft) or through Microsoft Graph calendar-view delta queries, and returns at most
 * one CPresenceInfo per contact. OpenDatabase must run first: it picks the backend from the server
 * name and builds one resource per contact, holding an EWS Service and the contact's collaboration
 * info. GetPresences walks those resources and tries each candidate address in turn, keeping the
 * first usable presence. When several calendar items overlap the current moment, they are folded
 * pairwise into the most significant one, by weight and then by shortest duration. The Graph path
 * keeps static per-day caches of delta tokens and known events, and every instance shares them.
 */
using Independentsoft.Exchange;
using Microsoft.Graph;
using Microsoft.Graph.Extensions;
using Microsoft.Identity.Client;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Logger;
using static RaldaNo.Constants;
using graph = Microsoft.Graph;
using Exchange = Independentsoft.Exchange;

namespace EvlaNex
{
    public class CPresenceReaderExchange2010 : EvlaNex.CPresenceReaderBase, IPresencesReader
    {
        /// <summary>
        /// Holds one entry per contact for whom CreateService returned a service. It stays null
        /// until OpenDatabase adds the first entry, and GetPresences treats null as having no
        /// contacts.
        /// </summary>
        private List<CalendarExchange2010Resource> _ressources;

        /// <summary>
        /// True selects the Graph path in GetPresences and false the EWS path; OpenDatabase sets it
        /// from the server name.
        /// </summary>
        private bool _fetchCalendarWithO365 = false;

        //static variables
        static private List<Microsoft.Graph.KeyValuePair> _deltaTokensCache = new List<KeyValuePair>();
        /// <summary>
        /// Maps each cache key (server name followed by the address) to the events still known for
        /// it, and ProcessEvents rebuilds it from each delta page. Together with _deltaTokensCache,
        /// which maps the same key to the last delta token, it is static and so shared by all
        /// instances. Both are emptied when the UTC date changes.
        /// </summary>
        static private List<Tuple<string, List<graph.Event>>> _checkedEvents = new List<Tuple<string, List<Microsoft.Graph.Event>>>();//for each user && token
        /// <summary>
        /// Holds the UTC time of the last cache reset. Its default value never matches today's
        /// date, so the first FetchOutlook365 call always resets the caches and sets it.
        /// </summary>
        static private DateTime _currentDate;

        #region IPresencesReader

        public void Connect()
        {
            // Only logs; no connection is opened here, because services are built in OpenDatabase.
            CLogger.InfoLog(filename, string.Empty);
        }

        public void OpenDatabase()
        {
            // The comparison is case-insensitive because of ToLower. A name starting with
            // outlook.office365.com keeps the EWS path, and any other name switches to Graph.
            if (this.CollaborationServer.ServerName.ToLower().StartsWith("outlook.office365.com")) //OutLook365
            {
                this._fetchCalendarWithO365 = false;
            }
            else
            {
                this._fetchCalendarWithO365 = true;
            }
            CLogger.InfoLog(filename, $"BackendO365:{this._fetchCalendarWithO365}");

            CLogger.InfoLog(filename, string.Empty);
            // Each authorized user yields at most one resource. A failure for one user is logged
            // and the loop continues with the next.
            var users = this.GetAuthorizedUsers();
            CLogger.InfoLog(filename, $"Utilisateurs trouvés : {users.Count()}");
            foreach (var user in users)
            {
                try
                {
                    // The collaboration info may be null; CreateService then falls back to the
                    // server-wide login.
                    var collaborationInfos = CContext.Controllers.Contacts.GetCollaborationInfo(user.Guid, EServerType.CollaborationServer);
                    var service = this.CreateService(collaborationInfos);
                    // A null service means no usable user name was found, so the contact is left
                    // out of every later GetPresences call.
                    if (service != null)
                    {
                        // The list is created lazily, so it exists only once at least one contact
                        // has a service.
                        if (this._ressources == null)
                        {
                            this._ressources = new List<CalendarExchange2010Resource>();
                        }
                        this._ressources.Add(new CalendarExchange2010Resource
                        {
                            Service = service,
                            Contact = user,
                            CollaborationInfo = collaborationInfos
                        });
                    }
                }
                catch (Exception ex)
                {
                    CLogger.ErrorLog(filename, ex);
                }
            }
        }

        /// <summary>
        /// Returns a map from contact to a single presence. It is empty when OpenDatabase found no
        /// resources, and null only if a failure escapes the per-resource try. An error for one
        /// resource is logged and skips just that contact.
        /// </summary>
        public Dictionary<CContact, CPresenceInfo> GetPresences()
        {
            CLogger.InfoLog(filename, string.Empty);
            try
            {
                var presences = new Dictionary<CContact, CPresenceInfo>();
                if (this._ressources != null)
                {
                    foreach (var ressource in this._ressources)
                    {
                        try
                        {
                            // These are the candidate addresses, tried in order until one yields a
                            // presence.
                            var users = ressource.Contact.Emails.Select(u => u.Value).ToArray();
                            // A non-blank collaboration email replaces all of the contact's
                            // addresses, so only that one is tried.
                            if (ressource.CollaborationInfo != null && !string.IsNullOrWhiteSpace(ressource.CollaborationInfo.Email))
                            {
                                users = new string[] { ressource.CollaborationInfo.Email };
                            }

                            CPresenceInfo presence = null;

                            if (this._fetchCalendarWithO365)
                            {
                                // The server's ServerName, Login and MsDomain feed the MSAL
                                // builder below as client secret, client id and tenant id
                                // respectively, for an app-only client on Graph's default scope.
                                var serverName = this.CollaborationServer.ServerName;
                                var clientId = this.CollaborationServer.Login;
                                var clientSecret = this.CollaborationServer.MsDomain;
                                var scopes = new[] { "https://graph.microsoft.com/.default" };

                                var app = ConfidentialClientApplicationBuilder.Create(clientId).WithTenantId(clientSecret).WithClientSecret(serverName).Build();

                                // Every Graph request passes through this delegate, which asks
                                // MSAL for an app token and sets it as the Bearer header.
                                var client = new GraphServiceClient(new DelegateAuthenticationProvider(async (requestMessage) =>
                                {
                                    var result = await app.AcquireTokenForClient(scopes).ExecuteAsync();
                                    // Adding the acquired token to the default Authorization header
                                    requestMessage.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", result.AccessToken);
                                }));

                                //verify user
                                List<string> existingUser = new List<string>();
                                // Keeps only the addresses Graph knows as a user's mail. Single
                                // quotes are doubled for the OData string literal, so o'neil is
                                // sent as o''neil, and the returned Mail is rechecked
                                // case-insensitively.
                                foreach (var u in users)
                                {
                                    var allUser = client.Users.Request().Filter($"mail eq '{u.Replace("'", "''")}'").GetAsync().Result;
                                    if (allUser.Where(user => user.Mail != null).Where(user => user.Mail.ToLower() == u.ToLower()).Count() > 0)
                                    {
                                        existingUser.Add(u);
                                    }
                                }

                                // If no address matches a Graph user, presence stays null and
                                // nothing is added for this contact.
                                if (existingUser.Count > 0)
                                {
                                    // FetchOutlook365 adds to presences itself; its return value
                                    // here only feeds the log line.
                                    presence = this.FetchOutlook365(presences, ressource, existingUser.ToArray(), presence, client);

                                    CLogger.InfoLog(filename, $"Presence found for user {existingUser.First()} Busy{presence.StatusBusy} -{presence.Status}");
                                }
                            }
                            else
                            {
                                // On the EWS path the first address that returns a non-null
                                // presence is used. A null result, from an error or from only
                                // hidden items, moves on to the next address.
                                foreach (var user in users)
                                {
                                    CLogger.InfoLog(filename, $"Cherche les evennement de {user}");
                                    var mail = new Mailbox(user);
                                    presence = this.MakeAnAppointmentRequest(ressource, mail);

                                    if (presence != null)
                                    {
                                        // PRODID_DEFAULT marks that no calendar item is current.
                                        // Such a result is inserted only if the contact already
                                        // has a calendar-type presence; otherwise continue tries
                                        // the next address.
                                        if (presence.Status == Constants.PRODID_DEFAULT)
                                        {
                                            if (ressource.Contact.Presences.Where(u => u.Type == EPresenceType.Calendar).Count() == 0)
                                            {
                                                CLogger.InfoLog(filename, $"Aucune info de calendrier pour {user} il ne sera pas insere");
                                                continue;
                                            }
                                        }
                                        // Private items log "private" instead of their subject.
                                        string v = presence.IsPrivate ? "private" : presence.Summary;
                                        CLogger.InfoLog(filename, $"{user} Busy{presence.StatusBusy} -{v}-STATUS{presence.Status}");
                                        presences.Add(ressource.Contact, presence);
                                        break;
                                    }
                                    else
                                    {
                                        CLogger.InfoLog(filename, $"Essai avec adresse suivant...");
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            CLogger.ErrorLog(filename, ex);
                        }
                    }
                }

                CLogger.InfoLog(filename, "Retourne les presences");
                return presences;
            }
            catch (Exception ex)
            {
                // Null tells the caller the whole pass failed, as distinct from an empty map.
                CLogger.ErrorLog(filename, ex);
                return null;
            }
        }

        /// <summary>
        /// Runs a Graph calendar-view delta for each address in turn, merges it with the cached
        /// state and adds the first non-null presence to presences. The presence argument is only a
        /// starting value. The result is whatever the last processed address left, or that value
        /// unchanged if an exception is caught.
        /// </summary>
        private CPresenceInfo FetchOutlook365(Dictionary<CContact, CPresenceInfo> presences, CalendarExchange2010Resource ressource, string[] users, CPresenceInfo presence, GraphServiceClient client)
        {
            try
            {
                var nowTime = DateTime.UtcNow;
                // The caches live for one UTC day. On the first call of a new day both are
                // cleared, so the next query for each key starts without a delta token.
                if (nowTime.Date != _currentDate.Date)
                {
                    _deltaTokensCache.Clear();
                    _checkedEvents.Clear();
                    _currentDate = nowTime;
                }
                var start_date = DateTime.SpecifyKind(nowTime, DateTimeKind.Unspecified).ToString("yyyy-M-d");

                // The seconds are zeroed. For example, 14:37:52 gives "…T14:37:00.0000000Z", while
                // actualTime keeps them and gives "…T14:37:52.0000000Z".
                string nowAsString = nowTime.ToString("yyyy-MM-ddTHH:mm:00.0000000Z");
                var actualTime = nowTime.ToString("yyyy-MM-ddTHH:mm:ss.0000000Z");

                // The view window is the part of the current minute elapsed so far, and Graph
                // returns the events that overlap it.
                List<Option> queryOptions = new List<Option>()
                {
                    new QueryOption("startDateTime", nowAsString),
                    new QueryOption("endDateTime", actualTime ),

                };

                foreach (var user in users)
                {
                    CLogger.InfoLog(filename, $"Cherche les evennement de {user}");
                    // The cache key is the server name followed by the address. When a token
                    // exists for that key, the request becomes incremental and returns only
                    // changes since the last call.
                    if (_deltaTokensCache.Where(dt => dt.Name == $"{this.CollaborationServer.ServerName}{user}").Count() > 0)
                    {
                        queryOptions.Add(new QueryOption("$deltatoken", _deltaTokensCache.Where(dt => dt.Name == $"{this.CollaborationServer.ServerName}{user}").First().Value));
                    }

                    var events = client.Users[user].CalendarView.Delta().Request(queryOptions).GetAsync().Result;
                    var earlierEvents = new List<graph.Event>();
                    // Pages are read until NextPageRequest is null. The last page is kept as
                    // events because it carries the delta link, and events from earlier pages are
                    // appended to its CurrentPage so ProcessEvents sees them all.
                    while (events.NextPageRequest != null)
                    {
                        earlierEvents.AddRange(events.CurrentPage);
                        events = events.NextPageRequest.GetAsync().Result;
                    }
                    foreach (var earlierEvent in earlierEvents)
                    {
                        events.CurrentPage.Add(earlierEvent);
                    }

                    string newToken;
                    var currentTokenUser = $"{this.CollaborationServer.ServerName}{user}";
                    // The token is the text after the first '=' in the delta link's query, so
                    // ".../delta?$deltatoken=abc" yields "abc".
                    newToken = events.AdditionalData.Where(oData => oData.Key == "@odata.deltaLink").FirstOrDefault().Value.ToString().Split('?')[1].Split('=')[1];
                    // A known key is updated in place and a new key is added, so each key keeps
                    // exactly one token.
                    if (_deltaTokensCache.Where(dt => dt.Name == $"{this.CollaborationServer.ServerName}{user}").Count() > 0)
                    {
                        _deltaTokensCache.Where(dt => dt.Name == $"{this.CollaborationServer.ServerName}{user}").First().Value = newToken;
                    }
                    else
                    {
                        _deltaTokensCache.Add(new KeyValuePair { Name = currentTokenUser, Value = newToken });
                    }

                    // Merges this page into the cached event list for the key and returns the most
                    // significant presence among those events.
                    presence = this.ProcessEvents(ressource, events, currentTokenUser);
                    if (presence != null)
                    {
                        if (presence.Status == Constants.PRODID_DEFAULT)
                        {
                            if (ressource.Contact.Presences.Where(u => u.Type == EPresenceType.Calendar).Count() == 0)
                            {
                                CLogger.InfoLog(filename, $"Aucune info de calendrier pour {user} il ne sera pas insere");
                                continue;
                            }
                        }

                        string v = presence.IsPrivate ? "private" : presence.Summary;
                        CLogger.InfoLog(filename, $"{user} Busy{presence.StatusBusy} -{v}-STATUS{presence.Status}");
                        presences.Add(ressource.Contact, presence);
                        break;
                    }
                    else
                    {
                        CLogger.InfoLog(filename, $"Essai avec adresse suivant...");
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a Graph error on one address, skips the remaining
                // addresses and is logged only as a warning.
                CLogger.Warn(filename, $"StatusError : {ex.Message}");
            }

            return presence;
        }

        /// <summary>
        /// The parameter named user carries the cache key (server name plus address), not a bare
        /// address.
        /// </summary>
        private CPresenceInfo ProcessEvents(CalendarExchange2010Resource ressource, IEventDeltaCollectionPage events, string user)
        {
            try
            {
                CPresenceInfo presence = null;

                // The list is taken from the cache by reference, so the removals and additions
                // below change the cached list directly. An unknown key gets a fresh list.
                List<Event> eventsList = _checkedEvents.Where(evt => evt.Item1 == user).Count() > 0 ? _checkedEvents.Where(evt => evt.Item1 == user).First().Item2 : new List<Event>();

                // An empty page means nothing changed since the last token, so the cached list is
                // reused as is and the cache is left untouched.
                if (events.CurrentPage.Count > 0)
                {
                    foreach (Microsoft.Graph.Event changedEvent in events.CurrentPage)
                    {
                        // Each event in the page replaces its earlier copy by Id. Old copies are
                        // removed first, then only events without the "@removed" marker are added
                        // back, so deleted events drop out. Example: cached {A, B} with page {B
                        // changed, C, A @removed} gives {B changed, C}.
                        if (eventsList.Where(evt => evt.Id == changedEvent.Id).Count() > 0)
                        {
                            eventsList.Remove(eventsList.Where(evt => evt.Id == changedEvent.Id).First());
                        }
                    }

                    //add non cancelled events
                    eventsList.AddRange(events.CurrentPage.Where(ev => !ev.AdditionalData.ContainsKey("@removed")));
                    while (events.NextPageRequest != null)
                    {
                        eventsList.AddRange(events.CurrentPage.Where(ev => !ev.AdditionalData.ContainsKey("@removed")));
                    }
                    // The key's entry is replaced by the updated list, keeping one entry per key.
                    if (_checkedEvents.Where(evt => evt.Item1 == user).Count() > 0)
                    {
                        _checkedEvents.Remove(_checkedEvents.Where(evt => evt.Item1 == user).First());
                    }
                    _checkedEvents.Add(new Tuple<string, List<Event>>(user, eventsList));
                }

                // Folds all events pairwise. While there is no pick yet, any result becomes the
                // pick, null included; after that, a null newPresence from a cancelled or
                // unreadable event leaves the pick unchanged.
                foreach (Microsoft.Graph.Event ev in eventsList)
                {
                    var newPresence = this.ProecessPresenceEvent(ev);

                    if (presence == null)
                    {
                        presence = newPresence;
                    }
                    else if (newPresence != null)
                    {
                        presence = GetPresenceMostSignificantErxchange2010(presence, newPresence);
                    }
                }

                return presence;
            }
            catch (WebException ex)
            {
                if (ressource.CollaborationInfo != null)
                {
                    CContext.Controllers.Contacts.FailedConnectWithCollaborationInfo(ressource.CollaborationInfo, ex);
                }
                return null;
            }
            catch (Exception ex)
            {
                return null;
            }

        }

        /// <summary>
        /// Maps one Graph event to a calendar presence with an empty Status. A cancelled event
        /// gives null, and so does a null IsCancelled, since Value throws and the catch returns
        /// null.
        /// </summary>
        private CPresenceInfo ProecessPresenceEvent(Microsoft.Graph.Event a)
        {
            try
            {
                if (a.IsCancelled.Value)
                {
                    return null;
                }
                CPresenceInfo presence = new CPresenceInfo
                {
                    Status = string.Empty,
                    IsPrivate = a.Sensitivity == Microsoft.Graph.Sensitivity.Private,
                    Summary = a.Subject,
                    Type = EPresenceType.Calendar,
                    Start = a.Start.ToDateTime(),
                    End = a.End.ToDateTime()
                };

                // Known free/busy values map to ECalendarState names; any other value keeps
                // Graph's own enum name.
                switch (a.ShowAs)
                {
                    case Microsoft.Graph.FreeBusyStatus.Busy:
                        presence.StatusBusy = ECalendarState.Busy.ToString();
                        break;
                    case Microsoft.Graph.FreeBusyStatus.Free:
                        presence.StatusBusy = ECalendarState.Free.ToString();
                        break;
                    case Microsoft.Graph.FreeBusyStatus.Oof:
                        presence.StatusBusy = ECalendarState.Oof.ToString();
                        break;
                    case Microsoft.Graph.FreeBusyStatus.Tentative:
                        presence.StatusBusy = ECalendarState.Tentative.ToString();
                        break;
                    case Microsoft.Graph.FreeBusyStatus.WorkingElsewhere:
                        presence.StatusBusy = ECalendarState.WorkingElsewhere.ToString();
                        break;
                    default:
                        presence.StatusBusy = a.ShowAs.ToString();
                        break;
                }

                return presence;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Only logs; the resources and the static caches are kept.
        /// </summary>
        public void Disconnect()
        {
            CLogger.InfoLog(filename, string.Empty);
        }
        #endregion

        /// <summary>
        /// Builds an EWS restriction that matches items with StartTime &lt;= now and EndTime &gt;=
        /// now in local time, that is, items in progress.
        /// </summary>
        private And FilterDuring()
        {
            var nowIsMinor = new IsLessThanOrEqualTo(AppointmentPropertyPath.StartTime, DateTime.Now);
            var nowIsMajor = new IsGreaterThanOrEqualTo(AppointmentPropertyPath.EndTime, DateTime.Now);

            return new And(nowIsMinor, nowIsMajor);
        }

        /// <summary>
        /// Lists the properties FindItem fetches. MakeOnePresence reads StartTime, EndTime,
        /// Subject, BusyStatus, IsPrivate and IsHidden from them.
        /// </summary>
        private List<PropertyPath> GetProperties()
        {
            return new List<PropertyPath>
            {
                AppointmentPropertyPath.StartTime,
                AppointmentPropertyPath.EndTime,
                ItemPropertyPath.Subject,
                AppointmentPropertyPath.BusyStatus,
                AppointmentPropertyPath.IsPrivate,
                AppointmentPropertyPath.Priority,
                ItemPropertyPath.IsHidden,
                ItemPropertyPath.Sensitivity
            };
        }

        /// <summary>
        /// Maps one EWS appointment the way ProecessPresenceEvent maps a Graph event. A hidden item
        /// gives null and so never replaces an existing pick.
        /// </summary>
        private CPresenceInfo MakeOnePresence(Appointment a)
        {
            try
            {
                if (a.IsHidden)
                {
                    return null;
                }
                CPresenceInfo presence = new CPresenceInfo
                {
                    Status = string.Empty,
                    IsPrivate = a.IsPrivate,
                    Summary = a.Subject,
                    Type = EPresenceType.Calendar,
                    Start = a.StartTime,
                    End = a.EndTime
                };

                // Uses the same mapping as the Graph path, so status strings from both backends
                // are parsed alike by GetPresenceWeightExchange2010.
                switch (a.BusyStatus)
                {
                    case BusyStatus.Busy:
                        presence.StatusBusy = ECalendarState.Busy.ToString();
                        break;
                    case BusyStatus.Free:
                        presence.StatusBusy = ECalendarState.Free.ToString();
                        break;
                    case BusyStatus.Oof:
                        presence.StatusBusy = ECalendarState.Oof.ToString();
                        break;
                    case BusyStatus.Tentative:
                        presence.StatusBusy = ECalendarState.Tentative.ToString();
                        break;
                    case BusyStatus.WorkingElsewhere:
                        presence.StatusBusy = ECalendarState.WorkingElsewhere.ToString();
                        break;
                    default:
                        presence.StatusBusy = a.BusyStatus.ToString();
                        break;
                }

                return presence;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// The higher weight wins. At equal weight the shorter item wins, and a tie in duration
        /// keeps the first argument. Example: Busy 09:00–12:00 against Busy 10:00–10:30 gives the
        /// 30-minute item, and Busy against Oof gives Oof, since 2 &gt; 0.
        /// </summary>
        private CPresenceInfo GetPresenceMostSignificantErxchange2010(CPresenceInfo presence, CPresenceInfo newPresence)
        {
            CPresenceInfo mostSignificant = null;

            int presenceWeight = this.GetPresenceWeightExchange2010(presence);
            int newPresenceWeight = this.GetPresenceWeightExchange2010(newPresence);
            if (presenceWeight == newPresenceWeight)
            {
                var presenceDuration = presence.End - presence.Start;
                var newPresenceDuration = newPresence.End - newPresence.Start;
                if (presenceDuration.TotalSeconds <= newPresenceDuration.TotalSeconds)
                {
                    mostSignificant = presence;
                }
                else
                {
                    mostSignificant = newPresence;
                }
            }
            else
            {
                if (presenceWeight > newPresenceWeight)
                {
                    mostSignificant = presence;
                }
                else
                {
                    mostSignificant = newPresence;
                }
            }

            return mostSignificant;
        }

        /// <summary>
        /// Weights are busy 0, tentative 1, oof 2, workingElsewhere 3. The status is read as a
        /// calendar state under any of its names, and any other value falls back to 0.
        /// </summary>
        private int GetPresenceWeightExchange2010(CPresenceInfo presence)
        {
            int weight = 0;
            ECalendarState state;
            // The parse result is ignored. Free has no case, so Free and Busy tie at 0 and the
            // duration rule decides between them.
            Enum.TryParse(presence.StatusBusy, true, out state);
            switch (state)
            {
                case ECalendarState.Busy:
                    weight = 0;
                    break;
                case ECalendarState.Tentative:
                    weight = 1;
                    break;
                case ECalendarState.Oof:
                    weight = 2;
                    break;
                case ECalendarState.WorkingElsewhere:
                    weight = 3;
                    break;
            }
            return weight;
        }

        /// <summary>
        /// Builds an EWS service on the server name. It uses the contact's own credentials when
        /// that contact's last sync succeeded, and the server's login otherwise, decrypting either
        /// password with collaborationKey. A blank user name gives null, and so does any exception,
        /// which is also logged.
        /// </summary>
        private Service CreateService(CCollaborationInfos collaborationInfos)
        {
            try
            {
                string username = string.Empty;
                string password = string.Empty;
                // A null collaborationInfos takes the server-wide branch. A null LastSync throws
                // here, and the catch logs it and returns null.
                if (collaborationInfos != null && collaborationInfos.LastSync.Successful == true)
                {
                    username = collaborationInfos.Username;
                    password = CHelps.Uncrypt(collaborationInfos.Password, collaborationKey);
                }
                else
                {
                    username = this._collaborationServer.Login;
                    password = CHelps.Uncrypt(this._collaborationServer.Password, collaborationKey);
                }

                if (!string.IsNullOrWhiteSpace(username))
                {
                    NetworkCredential credential = new NetworkCredential(username, password);
                    var service = new Service(this._collaborationServer.ServerName, credential);
                    return service;
                }
                return null;
            }
            catch (Exception ex)
            {
                CLogger.ErrorLog(filename, ex);
                return null;
            }
        }

        /// <summary>
        /// Looks up calendar items for the mailbox at the current local time and folds them into
        /// one presence.
        /// </summary>
        private CPresenceInfo MakeAnAppointmentRequest(CalendarExchange2010Resource ressource, Mailbox mail)
        {
            try
            {
                CPresenceInfo presence = null;

                StandardFolderId id = new StandardFolderId(StandardFolder.Calendar, mail);
                // The view starts and ends at the same current local instant.
                CalendarView view = new CalendarView(DateTime.Now, DateTime.Now);
                var r = ressource.Service.FindItem(id, this.GetProperties(), view);
                if (r.Items != null && r.Items.Count > 0)
                {
                    // Items that are not appointments are skipped. While there is no pick yet, the
                    // first mapped result is taken, even a null from a hidden item.
                    for (int i = 0; i < r.Items.Count; i++)
                    {
                        var a = r.Items[i] as Appointment;

                        if (a != null)
                        {
                            CPresenceInfo newPresence = this.MakeOnePresence(a);

                            if (presence == null)
                            {
                                presence = newPresence;
                            }
                            else if (newPresence != null)
                            {
                                presence = GetPresenceMostSignificantErxchange2010(presence, newPresence);
                            }
                        }
                    }
                }
                else
                {
                    // With no items at all, the result is a marker presence with PRODID_DEFAULT
                    // status and no times. If items exist but all are hidden, presence stays null
                    // and GetPresences tries the next address.
                    presence = new CPresenceInfo
                    {
                        Status = PRODID_DEFAULT,
                        Type = EPresenceType.Calendar
                    };
                }
                return presence;
            }
            catch (WebException ex)
            {
                CLogger.ErrorLog(filename, ex, mail.EmailAddress);
                if (ressource.CollaborationInfo != null)
                {
                    CContext.Controllers.Contacts.FailedConnectWithCollaborationInfo(ressource.CollaborationInfo, ex);
                }
                return null;
            }
            catch (Exception ex)
            {
                CLogger.ErrorLog(filename, ex, mail.EmailAddress);
                return null;
            }
        }
    }
}
