/*
 * Enriches call-supervision events with the caller's contact details, and builds the map of which
 * supervisor users may see which supervised contacts. GetAuthorizationsForSupervisionInformation
 * reads a named database parameter, its per-domain targeted values and the matching groups, and
 * returns each supervisor user guid with the contact guids it may supervise.
 * ResolveCallSupervision2 takes a packed tuple and reads the resolved contact from the cache, or
 * resolves it from the database under a per-key lock. It copies the names onto the event's first
 * user and invokes the notify callback only while a timing marker from AddCSResolveID is still
 * valid for the event. All state lives in the process-wide MemoryCache, under three kinds of
 * entries: 10-second timing markers, resolved-contact values kept alive for two minutes after each
 * use, and lock placeholders that share the value key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Runtime.Caching;
using TWS_Context;
using TWS_Logger;
using RaldaNo;
using DorsaLix;
using Telvirex.TWS.GenericClass;
using System.Linq.Expressions;

namespace Telvirex.TWS.Server.TWS_EventServer.Helpers {
    public class CallSupervisionResolver {
        #region properties

        private static CallSupervisionResolver _instance_ = null;
        /// <summary>
        /// MemoryCache.Default is shared by the whole process, so every key written here carries a
        /// bracketed prefix to keep it apart from other users of the same cache.
        /// </summary>
        private static ObjectCache cache;


        /// <summary>
        /// Lifetime of a resolved-contact entry in milliseconds (120000 ms = 2 minutes); each cache
        /// hit pushes the expiry out again by this amount. It is public and writable, so a change
        /// affects only entries set afterwards.
        /// </summary>
        public static int TIMERINTERVALL = 120000;

        /// <summary>
        /// Lifetime of a timing marker in milliseconds (10000 ms = 10 seconds); after that,
        /// CanResolveCallSupervision finds no marker and refuses to notify.
        /// </summary>
        public static int TIMERINTERVALLCALLS = 10000;
        /// <summary>
        /// Created lazily on first access; the instance holds no state of its own, because the
        /// cache it works with is static.
        /// </summary>
        public static CallSupervisionResolver Instance {
            get {
                if (_instance_ == null) {
                    _instance_ = new CallSupervisionResolver();
                }
                return _instance_;
            }
        }

        #endregion

        #region constructors

        public CallSupervisionResolver() {

        }

        /// <summary>
        /// Runs once, before any static member is used, so the cache is always set when an instance
        /// method reads it.
        /// </summary>
        static CallSupervisionResolver() {
            cache = MemoryCache.Default;

            
        }

        /// <summary>
        /// Returns an empty dictionary when the parameter is missing, when no domain has targeted
        /// values, or when no target names an existing group that has users.
        /// </summary>
        public static Dictionary<string, string[]> GetAuthorizationsForSupervisionInformation() {
            Dictionary<string, string[]> returnValue = new Dictionary<string, string[]>();

            List<CTargetedParameter> targetParameterList = new List<CTargetedParameter>();
            
            // Every authorization comes from the targeted values of this single named parameter;
            // without it the loop below has nothing to walk.
            CParameter parameterSupervision = CContext.Database.Queryable<CParameter>().FirstOrDefault(l => l.Name == "Call_Supervision_authorized_informations");
            if (parameterSupervision != null)
            {
                #region specific targeted authorizations

                #region companies

                CCompany[] companies = CContext.Controllers.Admin.GetCompanies();
                if (companies != null) {

                    // Walks companies and then their domains in name order, so the targeted
                    // parameters are collected company by company and domain by domain, in
                    // alphabetical order.
                    foreach (CCompany company in companies.OrderBy(c => c.Name)) {
                        CDomain[] domains = CContext.Controllers.Admin.GetDomainsByCompany(company.Guid);
                        if (domains != null) {
                            foreach (CDomain domain in domains.OrderBy(d => d.Name)) {
                                // Asks for the parameter's values targeted at this domain; domains
                                // with none add nothing.
                                CTargetedParameter[] parameters = CContext.Controllers.Parameters.GetTargetedParametersByParameter(parameterSupervision.Guid, domain.Guid);
                                if (parameters != null && parameters.Length > 0) {
                                    targetParameterList.AddRange(parameters);
                                }
                            }
                        }
                    }
                }
                #endregion
                #endregion
            }

            #region nouveau modèle
            if (targetParameterList.Count > 0) {
               
                foreach ( var target  in targetParameterList) {

                    // A target with an empty value is skipped, because the value is the name of
                    // the supervisor group.
                    if (!string.IsNullOrEmpty(target.Value)) {

                        #region récupération du groupe d'utilisateur 
                        string[] groupUsersGuids = null;
                        string[] contactIds = null;


                        // The group name is matched case-insensitively, and only within the
                        // target's own domain, so groups with the same name in other domains are
                        // ignored.
                        CGroup groupAdmin = CContext.Database.Queryable<CGroup>().FirstOrDefault(q => q.Name.ToLower() == target.Value.ToLower() && q.DomainGuid == target.DomainGuid);

                        if (groupAdmin != null) {

                            // The members of this group become the supervisors, and they are the
                            // keys of the returned dictionary.
                            groupUsersGuids = CContext.Controllers.Admin.GetUsersGuidsByGroup(groupAdmin.Guid);

                            #region cas du compte

                            // GuidWhoType chooses what GuidWho refers to: a single contact, a
                            // group whose members are supervised, or a domain whose user contacts
                            // are all supervised. Any other type leaves contactIds null, and the
                            // target is dropped.
                            if (target.GuidWhoType == EGuidType.Contact) {
                                CContact contact = CContext.Database.Queryable<CContact>().FirstOrDefault(q => q.Guid == target.GuidWho);
                                if (contact != null) {
                                    contactIds = new string[] { contact.Guid };
                                }
                            }

                            #endregion

                            #region cas du groupe

                            if (target.GuidWhoType == EGuidType.Group) {
                                CGroup group = CContext.Database.Queryable<CGroup>().FirstOrDefault(q => q.Guid == target.GuidWho);
                                if (group != null) {
                                    contactIds = CContext.Controllers.Admin.GetUsersGuidsByGroup(group.Guid);
                                }
                            }

                            #endregion

                            #region cas du domaine 

                            if (target.GuidWhoType == EGuidType.Domain) {
                                CDomain domain  = CContext.Database.Queryable<CDomain>().FirstOrDefault(q => q.Guid == target.GuidWho);
                                if (domain != null) {
                                    #region récupération de tous les utilisateur du domaine 
                                    // Only contacts flagged IsUser in that domain are taken; if
                                    // there are none, contactIds stays null and the target adds
                                    // nothing.
                                    var listUsers = CContext.Database.Queryable<CContact>().Where(q => q.IsUser == true && q.DomainGuid == domain.Guid).Select(q => q.Guid);

                                    if (listUsers != null && listUsers.Count() > 0) {
                                        contactIds = listUsers.ToArray();
                                    }
                                    #endregion

                                }
                            }

                            #endregion

                        }

                        #endregion

                        /// si existe un groupe d'administrateur et liste de groupe d'utilisateur à notifier 
                        if (groupUsersGuids != null && groupUsersGuids.Length > 0
                            && contactIds != null && contactIds.Length > 0
                            ) {

                            ///on parcours tous les utilisateurs administrateurs pour les rattacher aux utilisateurs à notifier 
                            foreach (string userguid in groupUsersGuids) {
                                // A supervisor matched by several targets keeps the union of their
                                // lists. For example, [c1,c2] from one target and [c2,c3] from
                                // another give [c1,c2,c3], with no duplicates.
                                if (!returnValue.ContainsKey(userguid)) {
                                    ///on ajoute le lien 
                                    returnValue.Add(userguid, contactIds);
                                } else {
                                    ///on associe l'utilisateur admin aux users à notifier 
                                    returnValue[userguid] = returnValue[userguid].Union(contactIds).ToArray();
                                }

                            }


                        }

                    }

                }


            }

            #endregion

            return returnValue;
        }
        /// <summary>
        /// Records a timing marker for this user, device and PO flag, dated now. A later call for
        /// the same key replaces both the date and the 10-second expiry, so events created before
        /// the newest marker are refused by CanResolveCallSupervision. Returns the stored date, or
        /// DateTime.MinValue when userguid is empty.
        /// </summary>
        public DateTime AddCSResolveID(string userguid, CGenericConnectionSupervision csEvent, bool isPO = false) {
            DateTime returnValue = DateTime.MinValue;
            if (!string.IsNullOrEmpty(userguid)) {

                string key = GetCSResolveID(userguid, csEvent, isPO);

                TItem<string, Timer, DateTime> item = new TItem<string, Timer, DateTime>(key, null, DateTime.Now);
                CallSupervisionResolver.cache.Set(key, item, DateTimeOffset.Now.AddMilliseconds(TIMERINTERVALLCALLS));
                // Reads the entry back from the cache to get the date actually stored.
                returnValue = ((TItem<string, Timer, DateTime>)CallSupervisionResolver.cache.Get(key)).Date;
                CLogger.Info("[CanResolveCallSupervision] - exist delay item - " + key + " - cache count = " + CallSupervisionResolver.cache.GetCount());
            }
            return returnValue;
        }

        /// <summary>
        /// True only while a marker for the key exists and is not newer than the event. For
        /// example, a marker set at 10:00:00.500 rejects an event created at 10:00:00.400 but
        /// accepts one created at 10:00:00.600. It returns false once the marker has expired, after
        /// 10 seconds.
        /// </summary>
        private bool CanResolveCallSupervision(string userguid, string eventGuid, CGenericConnectionSupervision csEvent, DateTime eventdate, bool isPO = false) {
            bool canResolve = false;

            CLogger.Info(GetCSStringLog(userguid, eventGuid, csEvent) + " - context date : " + eventdate.TimeOfDay.Hours.ToString() + ":" + eventdate.TimeOfDay.Minutes.ToString() + ":" + eventdate.TimeOfDay.Seconds.ToString() + ":" + eventdate.TimeOfDay.Milliseconds.ToString() + " - end method");

            if (!string.IsNullOrEmpty(userguid)) {
                string key = GetCSResolveID(userguid, csEvent, isPO);

                if (cache.Contains(key)) {
                    TItem<string, Timer, DateTime> item = (TItem<string, Timer, DateTime>)CallSupervisionResolver.cache.Get(key);
                    // A marker stored by AddCSResolveID always holds its own key as Obj, so in
                    // practice the date comparison decides the result.
                    canResolve = item.Obj == key && item.Date <= eventdate;

                    CLogger.Info("[CanResolveCallSupervision] - exist delay item - can resolve : " + canResolve + " - find delay item for " + GetCSStringLog(userguid, eventGuid, csEvent) + " with obj = " + item.Obj + " (search with key " + key + ")" + " - item date : " + item.Date.TimeOfDay.Hours.ToString() + ":" + item.Date.TimeOfDay.Minutes.ToString() + ":" + item.Date.TimeOfDay.Seconds.ToString() + ":" + item.Date.TimeOfDay.Milliseconds.ToString(), eventdate.TimeOfDay.Hours.ToString() + ":" + eventdate.TimeOfDay.Minutes.ToString() + ":" + eventdate.TimeOfDay.Seconds.ToString() + ":" + eventdate.TimeOfDay.Milliseconds.ToString());
                }

            }
            return canResolve;
        }

        /// <summary>
        /// Builds keys such as "[CSResolveID]u1-201", or "[CSResolveID_CheckPO]u1-201" when isPO is
        /// set. A null event gives an empty string.
        /// </summary>
        private string GetCSResolveID(string userguid, CGenericConnectionSupervision csEvent, bool isPO = false) {
            string returnValue = "";
            if (csEvent != null) {

                returnValue = "[CSResolveID" + (isPO ? "_CheckPO" : "") + "]" + userguid + "-" + csEvent.m_deviceNumber;
            }
            return returnValue;
        }

        /// <summary>
        /// Pipe-separated summary of user, event, connection, state, device and caller number, used
        /// only in log lines; it is empty for a null event.
        /// </summary>
        private string GetCSStringLog(string userguid, string eventGuid, CGenericConnectionSupervision csEvent) {
            string returnValue = "";
            if (csEvent != null) {

                string userNumberWho = "";

                if (csEvent.m_Users != null && csEvent.m_Users.Length > 0 && csEvent.m_Users[0] != null && !string.IsNullOrEmpty(csEvent.m_Users[0].m_publicUserNumber)) {
                    userNumberWho = csEvent.m_Users[0].m_publicUserNumber;
                }

                returnValue = userguid + "|" + eventGuid + "|" + csEvent.m_connectionId + "|" + csEvent.m_currentState.ToString() + "|" + csEvent.m_deviceNumber + "|" + userNumberWho;
            }
            return returnValue;
        }

        #region callsupervision

        /// <summary>
        /// Returns null when nothing is cached, and also when the entry is only the lock
        /// placeholder whose contact is null. Any hit, including one on a placeholder, resets the
        /// expiry to TIMERINTERVALL from now.
        /// </summary>
        private CContact GetCallSupervisionResolverValue(string userguid, string eventGuid, CGenericConnectionSupervision csEvent) {
            CContact returnValue = null;
            if (!string.IsNullOrEmpty(userguid)) {
                string key = GetCRResolveKey(userguid, csEvent);
                if (cache.Contains(key)) {
                    TItem<CContact, Timer, object> item = (TItem<CContact, Timer, object>)CallSupervisionResolver.cache.Get(key);
                    returnValue = item.Obj;
                    cache.Set(key, item, new DateTimeOffset(DateTime.Now.AddMilliseconds(TIMERINTERVALL)));

                    if (returnValue != null) {
                        CLogger.Info("[CallSupervisionResolver] - exist value item - " + key + " - find item for " + GetCSStringLog(userguid, eventGuid, csEvent) + "" + " - cache count = " + CallSupervisionResolver.cache.GetCount());
                    }
                }


            }

            return returnValue;
        }

        /// <summary>
        /// Stores the contact with a fresh object in the third slot. That object is what
        /// GetResolverSupvervisorLockObject hands out for this key from then on.
        /// </summary>
        private void SetCallSupervisionResolverValue(string userguid, CGenericConnectionSupervision csEvent, CContact cs) {
            if (!string.IsNullOrEmpty(userguid)) {
                string key = GetCRResolveKey(userguid, csEvent);
                TItem<CContact, Timer, object> item = new TItem<CContact, Timer, object>(cs, null, new object());
                cache.Set(key, item, new DateTimeOffset(DateTime.Now.AddMilliseconds(TIMERINTERVALL)));
                CLogger.Info("[CallSupervisionResolver] - resolver value item - " + key + " - cache count = " + CallSupervisionResolver.cache.GetCount());
            }
        }

        /// <summary>
        /// The caller's public number is part of the key, so different callers to the same device
        /// are resolved and cached separately, for example "[CSResolveValue]u1-201-0612".
        /// </summary>
        private string GetCRResolveKey(string userguid, CGenericConnectionSupervision csEvent) {
            string returnValue = "";
            if (csEvent != null) {

                string userNumberWho = "";

                if (csEvent.m_Users != null && csEvent.m_Users.Length > 0 && csEvent.m_Users[0] != null && !string.IsNullOrEmpty(csEvent.m_Users[0].m_publicUserNumber)) {
                    userNumberWho = csEvent.m_Users[0].m_publicUserNumber;
                }

                returnValue = "[CSResolveValue]" + userguid + "-" + csEvent.m_deviceNumber + "-" + userNumberWho;
            }
            return returnValue;
        }

        /// <summary>
        /// Returns the object kept in the third slot of the value entry, creating a placeholder
        /// entry with a null contact first if none exists. Threads working on the same user, device
        /// and caller therefore lock the same object. With an empty userguid, a new unshared object
        /// is returned.
        /// </summary>
        private Object GetResolverSupvervisorLockObject(string userguid, CGenericConnectionSupervision csEvent) {
            Object returnValue = new Object();
            if (!string.IsNullOrEmpty(userguid)) {
                string key = GetCRResolveKey(userguid, csEvent);
                if (!cache.Contains(key)) {
                    TItem<CContact, Timer, object> item = new TItem<CContact, Timer, object>(null, null, new Object());

                    // monitoring from 2 minutes
                    cache.Set(key, item, new DateTimeOffset(DateTime.Now.AddMinutes(2)));
                }

                returnValue = ((TItem<CContact, Timer, object>)CallSupervisionResolver.cache.Get(key)).Date;
            }
            return returnValue;
        }

        /// <summary>
        /// Takes a single object argument. Anything other than the exact seven-item tuple leaves
        /// every value at its default, and the call ends at the "Bypass" log.
        /// </summary>
        public void ResolveCallSupervision2(object parameters) {

            string userguid = "";
            string eventGuid = "";
            string[] users = null;
            CContact domaincontact = null;
            CEventMessage eventMessage = null;
            CGenericConnectionSupervision csEvent = null;
            DateTime eventCreationDate = DateTime.MinValue;
            bool isPO = false;
            CallMethodDelegate2 notifyPOCallback = null;

            if (parameters != null && parameters is Tuple<string, string, string[], CEventMessage, bool, CallMethodDelegate2, System.DateTime>) {
                var param = (Tuple<string, string, string[], CEventMessage, bool, CallMethodDelegate2, System.DateTime>)parameters;
                userguid = param.Item1;
                eventGuid = param.Item2;
                users = param.Item3;
                eventMessage = param.Item4;
                isPO = param.Item5;
                notifyPOCallback = param.Item6;
                eventCreationDate = param.Item7;
            }

            try {

                // The supervision event is taken by reference from the message, so the field
                // changes made below also change the message's own event.
                if (eventMessage != null && eventMessage.EventMessageGeneric != null && eventMessage.EventMessageGeneric.genericCallSupervisionEvent != null) {
                    csEvent = eventMessage.EventMessageGeneric.genericCallSupervisionEvent;
                }

                CLogger.Info("[CallSupervisionResolver] - begin resolver " + GetCSStringLog(userguid, eventGuid, csEvent));

                if (!string.IsNullOrEmpty(userguid) && csEvent != null) {

                    CLogger.Info("[CallSupervisionResolver] - begin resolver , delay " + eventCreationDate.TimeOfDay.Hours.ToString() + ":" + eventCreationDate.TimeOfDay.Minutes.ToString() + ":" + eventCreationDate.TimeOfDay.Seconds.ToString() + ":" + eventCreationDate.TimeOfDay.Milliseconds.ToString());

                    // Only Calling and Ringing events are resolved; every other state goes
                    // straight to the bypass log without a notification.
                    if (csEvent.m_currentState == EConnectionState.Calling || csEvent.m_currentState == EConnectionState.Ringing) {
                        // The caller's public number is the lookup value, so it and the device
                        // number must both be present before any resolving is attempted.
                        if (!string.IsNullOrEmpty(csEvent.m_deviceNumber) && csEvent.m_Users != null && csEvent.m_Users.Length > 0 && csEvent.m_Users[0] != null && !string.IsNullOrEmpty(csEvent.m_Users[0].m_publicUserNumber)) {

                            domaincontact = GetCallSupervisionResolverValue(userguid, eventGuid, csEvent);

                            if (domaincontact == null) {

                                // Double-checked locking: the cache is read again inside the lock,
                                // so only the first of several concurrent threads for the same key
                                // reaches the database, and the others take its cached result.
                                lock (GetResolverSupvervisorLockObject(userguid, csEvent)) {

                                    ///check if value is present after possibly lock 
                                    domaincontact = GetCallSupervisionResolverValue(userguid, eventGuid, csEvent);

                                    if (domaincontact == null) {

                                        var domain = "";
                                        var startdate = DateTime.Now;

                                        // When the message belongs to this user, the guid is
                                        // looked up as a contact; otherwise it is looked up as an
                                        // intercom group. Each lookup expects a matching row, and
                                        // if none exists the exception is caught and logged at the
                                        // end of the method.
                                        if (eventMessage.UserGuid == userguid) {
                                            domain = CContext.Database.Queryable<CContact>().FirstOrDefault(c => c.Guid == userguid).DomainGuid;
                                        } else {
                                            domain = CContext.Database.Queryable<CIntercomGroup>().FirstOrDefault(g => g.Guid == userguid).DomainGuid;
                                        }

                                        if (!string.IsNullOrEmpty(domain)) {

                                            ///find and return cache object 
                                            domaincontact = new CContact();
                                            // The contact is passed by ref and filled from the
                                            // caller's number within the user's domain.
                                            CContext.Controllers.Contacts.Resolve(ref domaincontact, csEvent.m_Users[0].m_publicUserNumber, userguid, domain);

                                            CLogger.Debug("domaincontact - " + GetContactLog(domaincontact));

                                            // With no person linked, the last name is set to the
                                            // number normalized from PBX to caller form, so the
                                            // event still shows a readable caller.
                                            if (string.IsNullOrEmpty(domaincontact.PersonGuid)) {
                                                domaincontact.Lastname = CContext.Controllers.DialingPlan.NormalizeNumberFromPbxToCaller(domain, csEvent.m_Users[0].m_publicUserNumber);
                                            }


                                            if (domaincontact != null) {
                                                var elapsedTime = (DateTime.Now - startdate);
                                                CLogger.Info(GetCSStringLog(userguid, eventGuid, csEvent) + " - set CallSupervisionResolverCache - resolving time {0}", elapsedTime.TotalMilliseconds);

                                                SetCallSupervisionResolverValue(userguid, csEvent, domaincontact);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }


                if (domaincontact != null) {

                    // Only the first user entry of the event receives the resolved names and
                    // person guid.
                    csEvent.m_Users[0].Firstname = domaincontact.Firstname;
                    csEvent.m_Users[0].Lastname = domaincontact.Lastname;
                    csEvent.m_Users[0].Company = domaincontact.Company;
                    csEvent.m_Users[0].PersonGuid = domaincontact.PersonGuid;

                    CLogger.Debug("domaincontact initial conn - " + GetContactLog(csEvent.m_Users[0]) + " event state : " + GetContactLog(eventMessage.EventMessageGeneric.genericCallSupervisionEvent.m_Users[0]));


                    /// check resolved event continuity 
                    domaincontact = CanResolveCallSupervision(userguid, eventGuid, csEvent, eventCreationDate) ? domaincontact : null;

                    if (domaincontact != null) {
                        /// update event resolved message 
                        eventMessage.EventMessageGeneric.creationDate = DateTime.Now;
                        eventMessage.EventMessageGeneric.genericCallSupervisionEvent = csEvent;
                        eventMessage.SerializeGenericEventToEventObject();

                        CLogger.Debug("domaincontact resolved - " + GetContactLog(csEvent.m_Users[0]) + " event state : " + GetContactLog(eventMessage.EventMessageGeneric.genericCallSupervisionEvent.m_Users[0]));
                        /// check resolved event continuity. we need to check it after the resolving because the last precedent  event can finish during the resolving . 
                        domaincontact = CanResolveCallSupervision(userguid, eventGuid, csEvent, eventCreationDate) ? domaincontact : null;

                        if (domaincontact != null) {
                            /// notify
                            if (notifyPOCallback != null) {
                                // The callback receives the original event guid, target users and
                                // PO flag, together with the enriched message.
                                notifyPOCallback(eventGuid, users, eventMessage, isPO);
                                CLogger.Info("[CallSupervisionResolver] - Notify call back - " + GetCSStringLog(userguid, eventGuid, csEvent) + " - " + GetContactLog(csEvent.m_Users[0]) + " event state : " + GetContactLog(eventMessage.EventMessageGeneric.genericCallSupervisionEvent.m_Users[0]));
                            }

                        } else {
                            CLogger.Info("[CallSupervisionResolver] - resolved event miss - " + GetCSStringLog(userguid, eventGuid, csEvent) + " - delay " + eventCreationDate.TimeOfDay.Hours.ToString() + ":" + eventCreationDate.TimeOfDay.Minutes.ToString() + ":" + eventCreationDate.TimeOfDay.Seconds.ToString() + ":" + eventCreationDate.TimeOfDay.Milliseconds.ToString());
                        }

                    } else {
                        CLogger.Info("[CallSupervisionResolver] - last resolved event bypass  - " + GetCSStringLog(userguid, eventGuid, csEvent) + " - resolved delay " + eventCreationDate.TimeOfDay.Hours.ToString() + ":" + eventCreationDate.TimeOfDay.Minutes.ToString() + ":" + eventCreationDate.TimeOfDay.Seconds.ToString() + ":" + eventCreationDate.TimeOfDay.Milliseconds.ToString());
                    }

                } else {
                    CLogger.Info("[CallSupervisionResolver] - Bypass domaincontact - " + GetCSStringLog(userguid, eventGuid, csEvent));
                }


            } catch (Exception ex) {
                CLogger.Error(ex, ex.StackTrace);
                CLogger.Error(ex.InnerException);
            }

        }

        /// <summary>
        /// Pipe-separated first name, last name, company and person guid, for log lines only; it is
        /// empty for null.
        /// </summary>
        private string GetContactLog(CContact c) {
            string returnValue = "";
            if (c != null) {
                returnValue = c.Firstname + "|" + c.Lastname + "|" + c.Company + "|" + c.PersonGuid;
            }
            return returnValue;
        }

        #endregion

        #endregion
    }
}
