/*
 * Decides whether a user may dial a number by matching it against a per-user cache of normalized
 * phone numbers taken from that user's caller contact lists. Fill queues FillTask on a shared task
 * queue to build one user's entry. FillForAll does this for every contact in domains whose check
 * is enabled, and contact-list updates refresh users already cached. IsAuthorized reads the cache
 * and builds a missing entry synchronously, while the global and per-domain parameters decide
 * whether the check applies at all.
 */
using System;
using System.Linq;

namespace Telvirex.TWS.Server.TWS_EventServer.Helpers
{
    public class CallSupervisionAuthorization
    {
        private static CallSupervisionAuthorization _instance;
        /// <summary>
        /// Maps a user guid to its allowed numbers. A null value means the user was filled but has
        /// no numbers, which IsAuthorized treats as a refusal.
        /// </summary>
        private static System.Collections.Concurrent.ConcurrentDictionary<string, System.Collections.Generic.List<string>> _Cache;
        /// <summary>
        /// Per-domain parameter value, read once per domain and not refreshed by this class.
        /// </summary>
        private static System.Collections.Concurrent.ConcurrentDictionary<string, bool> _DomainCache;
        /// <summary>
        /// Runs FillTask per user guid; Fill checks Contains so a guid still waiting is not queued
        /// twice.
        /// </summary>
        private static TWS_Context.Tasks.CSmartMultiTasks<string> _RemoveTask;
        /// <summary>
        /// Stays null until CheckDomain first reads the global parameter.
        /// </summary>
        private static bool? _CheckDomain = null;

        /// <summary>
        /// Each construction replaces both static caches with empty ones, while the task queue is
        /// created once and reused. Each instance also adds its own contact-list subscription.
        /// </summary>
        public CallSupervisionAuthorization()
        {
            _Cache = new System.Collections.Concurrent.ConcurrentDictionary<string, System.Collections.Generic.List<string>>();
            _DomainCache = new System.Collections.Concurrent.ConcurrentDictionary<string, bool>();
            if (_RemoveTask == null)
            {
                _RemoveTask = new TWS_Context.Tasks.CSmartMultiTasks<string>("");
            }
            TWS_Context.CContext.Controllers.Update.Subscribe(RaldaNo.EUpdateWhat.ContactList, (System.Action<string>)updateContactsList);
        }

        /// <summary>
        /// Refreshes only users already in the cache; other users are built later by IsAuthorized
        /// or FillForAll.
        /// </summary>
        private void updateContactsList(string guid)
        {
            if (!string.IsNullOrEmpty(guid))
            {
                if (_Cache.ContainsKey(guid))
                    Fill(guid);
            }
        }

        /// <summary>
        /// Returns the domain's own parameter value (default false) and caches it on first lookup.
        /// Returns true if the domain cache does not exist.
        /// </summary>
        private bool GetDomainChecking(string guid_domain)
        {
            bool check = true;
            if (_DomainCache != null)
            {
                if (!_DomainCache.ContainsKey(guid_domain))
                {
                    check = TWS_Context.CContext.Controllers.Parameters.GetValue<bool>("CS_CheckCallerAuthorization", false, guidUserOrDomain: guid_domain);
                    _DomainCache.TryAdd(guid_domain, check);
                }
                else
                    check = _DomainCache[guid_domain];
            }
            return check;
        }

        public static CallSupervisionAuthorization Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new CallSupervisionAuthorization();
                return _instance;
            }
            set => _instance = value;
        }

        public void FillForAll()
        {
            System.Collections.Generic.List<DorsaLix.CContact> lcontactsall = new System.Collections.Generic.List<DorsaLix.CContact>();
            DorsaLix.CCompany[] companies = TWS_Context.CContext.Controllers.Admin.GetCompanies();
            if (companies != null && companies.Length > 0)
            {
                foreach (DorsaLix.CCompany company in companies)
                {
                    DorsaLix.CDomain[] domains = TWS_Context.CContext.Controllers.Admin.GetDomainsByCompany(company.Guid);
                    if (domains != null && domains.Length > 0)
                    {
                        foreach (DorsaLix.CDomain domain in domains)
                        {
                            if (GetDomainChecking(domain.Guid))
                            {
                                lcontactsall.AddRange(TWS_Context.CContext.Controllers.Contacts.GetByDomain(domain.Guid, true));
                            }
                        }
                    }
                }
            }
            if (lcontactsall.Count > 0)
            {
                // Distinct guids mean a contact found in several domains is queued only once.
                lcontactsall.Select((c) => c.Guid).Distinct().ToList().ForEach(x => Fill(x));
            }
        }

        /// <summary>
        /// Only queues the work, so the cache may not hold the user yet when this returns.
        /// </summary>
        public void Fill(string guidUser)
        {
            if (!_RemoveTask.Contains(guidUser))
                _RemoveTask.Enqueue(guidUser, FillTask);
        }

        /// <summary>
        /// Builds the user's entry from every contact list flagged IsInCaller. An empty guid stores
        /// nothing, and an exception is logged while any previous entry stays in place.
        /// </summary>
        public void FillTask(string guidUser)
        {
            System.DateTime begin = System.DateTime.Now;
            System.Collections.Generic.List<DorsaLix.CContact> contacts = new System.Collections.Generic.List<DorsaLix.CContact>();
            System.Collections.Generic.IEnumerable<string> list = null;
            try
            {
                if (!string.IsNullOrEmpty(guidUser))
                {
                    System.Collections.Generic.IEnumerable<DorsaLix.CContactsList> clists = TWS_Context.CContext.Controllers.ContactsLists.GetByUser(guidUser, false);
                    if (clists != null && clists.Count() > 0)
                        clists = clists.Where(l => l.IsInCaller);
                    if (clists != null && clists.Count() > 0)
                        foreach (DorsaLix.CContactsList clist in clists)
                        {
                            contacts.AddRange(TWS_Context.CContext.Controllers.ContactsLists.GetPeopleByContactsListByUser(guidUser, clist.Guid));
                        }
                    if ((contacts.Count()) > 0)
                    {
                        string domainGuid = "";
                        // The domain used for normalization comes from the user's own contact
                        // record and stays empty if that record is not found.
                        DorsaLix.CContact contact = TWS_Context.CContext.Database.Queryable<DorsaLix.CContact>().Where((c) => c.Guid == guidUser).FirstOrDefault();
                        if (contact != null)
                            domainGuid = contact.DomainGuid;
                        // Each number goes through NormalizeNumberFromCallerToPbx and back through
                        // NormalizeNumberFromPbxToCaller for that domain. Distinct runs on the
                        // phone entries before this round trip, so two entries that normalize to
                        // the same string both remain.
                        list = contacts.SelectMany(c => c.Phones).Distinct().Select(ci => TWS_Context.CContext.Controllers.DialingPlan.NormalizeNumberFromPbxToCaller(domainGuid, TWS_Context.CContext.Controllers.DialingPlan.NormalizeNumberFromCallerToPbx(domainGuid, ci.Value)));
                    }
                    // With no numbers the user is stored with null, so later IsAuthorized calls
                    // refuse without refilling.
                    if (list != null && list.Count() > 0)
                        AddToCache(guidUser, list.ToList());
                    else
                        AddToCache(guidUser, null);
                    var num = (list != null && list.Count() > 0) ? list.Count() : 0;
                    var end = System.DateTime.Now - begin;
                    TWS_Logger.CLogger.Info("Authorization - Fill - guidUser:" + guidUser + " nbr:" + num + " time:" + end.TotalMilliseconds + "ms");

                }
            }
            catch (System.Exception e)
            {
                TWS_Logger.CLogger.Error(e);
            }
        }

        private void AddToCache(string guidUser, System.Collections.Generic.List<string> numbers)
        {
            // Replaces any previous list for the user wholesale.
            if (_Cache != null)
                _Cache.AddOrUpdate(guidUser, numbers, (key, oldValue) => numbers);
        }

        /// <summary>
        /// Censé être appelé lorsque l'on fait un decroché. Normalement tout est déjà dans le cache à ce moment.
        /// Si ce n'est pas le cas, on remplis le cache.
        /// </summary>
        public bool IsAuthorized(string guidDomain, string guidUser, string number)
        {
            var begin = System.DateTime.Now;
            bool isAccepted = true;
            // A null, empty or whitespace number is always refused.
            if (!String.IsNullOrWhiteSpace(number))
            {
                string domainGuid = guidDomain;
                // The domain is looked up from the user's contact only when the global check is
                // on.
                if (CheckDomain && String.IsNullOrEmpty(domainGuid))
                {
                    // Hack si on a pas Guid Domain, on le récupére avec le caller
                    DorsaLix.CContact contact = TWS_Context.CContext.Database.Queryable<DorsaLix.CContact>().Where((c) => c.Guid == guidUser).FirstOrDefault();
                    if (contact != null)
                        domainGuid = contact.DomainGuid;
                }
                // With the global check on, a domain that stays empty or has its own parameter
                // false lets the call through. With it off, the per-domain parameter is never
                // consulted and every user is checked against the cache.
                if (!CheckDomain || !String.IsNullOrEmpty(domainGuid))
                    if (!CheckDomain || GetDomainChecking(domainGuid))
                    {
                        // From here the default is to refuse.
                        isAccepted = false;
                        if (_Cache != null)
                        {
                            if (!_Cache.ContainsKey(guidUser))
                            {
                                // A cache miss is filled synchronously, blocking this call.
                                FillTask(guidUser);
                            }
                            if (_Cache.ContainsKey(guidUser))
                            {
                                System.Collections.Generic.List<string> lnumbers = _Cache[guidUser];
                                // A null or empty list keeps the refusal. Otherwise the match is
                                // an exact string comparison, for example cached ["100","200"]
                                // accepts "200" and refuses "300".
                                if (lnumbers != null && lnumbers.Count > 0)
                                {
                                    isAccepted = lnumbers.Contains(number);
                                }
                            }
                            else
                            {
                                // If the user is still missing after FillTask, because of an empty
                                // guid or a failure inside it, the call is allowed.
                                isAccepted = true;
                            }
                        }
                    }
            }
            else
            {
                isAccepted = false;
            }
            var end = System.DateTime.Now - begin;
            TWS_Logger.CLogger.Debug($"Authorization - guidUser:{guidUser} number:{number ?? "null"} time:{end.TotalMilliseconds}ms isAccepted:{isAccepted}");
            return isAccepted;
        }

        /// <summary>
        /// The global parameter is read once for the process lifetime and never refreshed.
        /// </summary>
        public static bool CheckDomain
        {
            get
            {
                if (_CheckDomain == null)
                    _CheckDomain = TWS_Context.CContext.Controllers.Parameters.GetValue<bool>("CS_CheckCallerAuthorization", false);
                return _CheckDomain.GetValueOrDefault(false);
            }
        }
    }
}
