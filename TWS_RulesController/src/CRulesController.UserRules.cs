/*
 * Manages the per-application, per-user rule sets of the rules controller: loading them into
 * CRulesCache, reconciling copies of admin rules, serving them as profiles, saving or deleting
 * flagged rules, and picking date-filtered rules whose activation must change. GetCachedRules is
 * the common path. GetUserRules calls it under a mutex named from the cache id and hands the set
 * to SyncProfileRules, while SaveUserRules calls it and then writes flagged changes back to the
 * database. Cache entries are keyed by CRulesCache.GetID(appGuid, userGuid). On each entry,
 * KeepRulesInCacheWhileAdminUpdateOrMultiUpdates marks a set busy so other calls serve it
 * unchanged, and IsTimeToUpdateCauseNewAdminRule requests a reload and admin reconciliation.
 * ProcessPendingRuleChanges drains the activation queue into forward enable and disable calls
 * under a lock on CPBXForwardCache.Instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using RaldaNo;
using DorsaLix;
using TWS_Context;
using TWS_Logger;
using TWS_Interfaces;
using TWS_Localizing;
using Telvirex.TWS.GenericClass;
using System.Diagnostics;
using System.Threading;

namespace TWS_RulesController
{
    public partial class CRulesController : IRulesController
    {
        /// <summary>
        /// Picks the date-filtered RUL rules whose activation state must flip at dateTime: a rule
        /// in eRTriggeredOnOrOff that is applicable now, or one in
        /// eRTriggeredOnButEndDateTimePassed that no longer is. RuleFilter rules count only when
        /// they carry a non-empty PublicIdentifier.
        /// </summary>
        public CResult<CRule[]> GetAllRulesToActivateOrNotWithGoodOrBadDateTimeInterval(DateTime dateTime)
        {
            CResult<CRule[]> ret = new CResult<CRule[]>();
            IEnumerable<CRule> items = null;
            List<CRule> ruleList = null;

            CLogger.Info("");

            try
            {
                // The end-passed state is compared as an int inside the query expression, while
                // eRTriggeredOnOrOff is compared as the enum; both states must stay in the filter
                // for the loop below to see them.
                int endDateTimePassedState = (int)ERuleActivationState.eRTriggeredOnButEndDateTimePassed;
                items = CContext.Database.Queryable<CRule>().Where(rule => rule.ApplicationGuid == CTwsApplicationsGuids.RUL && rule.IsDateFiltered && (rule.RuleType == ERuleType.Rule || rule.RuleType == ERuleType.RuleFilter && rule.PublicIdentifier != null && rule.PublicIdentifier != "") && (rule.ActivationState == ERuleActivationState.eRTriggeredOnOrOff || (int)rule.ActivationState == endDateTimePassedState));

                // ToList runs the query once just to test for rows, and the foreach then
                // enumerates items again. An empty query gives ErrRuleNotFound, but a non-empty
                // one where no rule qualifies still returns an empty array and no error.
                if (items != null && items.ToList().Count() > 0)
                {
                    ruleList = new List<CRule>();

                    // Get all the rule needing to be activated or not
                    foreach (CRule item in items)
                    {
                        // Example: with dateTime inside a rule's interval, an OnOrOff rule is
                        // taken and an EndDateTimePassed rule is skipped; with dateTime outside
                        // the interval it is the reverse.
                        if ((item.ActivationState == ERuleActivationState.eRTriggeredOnOrOff && CRuleIsApplicable.IsApplicableForTheInstant(item, dateTime))
                            ||
                            (item.ActivationState == ERuleActivationState.eRTriggeredOnButEndDateTimePassed && !CRuleIsApplicable.IsApplicableForTheInstant(item, dateTime))
                           )
                        {
                            ruleList.Add(item);
                        }
                    }

                    // The selected rules, which can belong to different users, are wrapped with an
                    // empty first argument and run through ApplyRules as ERuleType.Rule; the
                    // returned array is the set after ApplyRules.
                    CRules rules = new CRules("", ruleList, EUserType.eRuleUserUser);
                    ApplyRules(rules, ERuleType.Rule);

                    ret.Result = rules.ToArray();
                }
                else
                {
                    ret.ErrorMessage = EError.ErrRuleNotFound.ToString();
                }
            }
            catch (Exception e)
            {
                // Any failure, from the query or from ApplyRules, is logged and reported only
                // through ErrorMessage, and Result stays unset.
                CLogger.Error(e);
                ret.ErrorMessage = e.Message;
            }

            return ret;
        }

        /// <summary>
        /// Apply the pending forward changes to the PBX cache
        /// </summary>
        /// <param name="rules"></param>
        /// <param name="userGuid"></param>
        private void ProcessPendingRuleChanges(CRules rules, string userGuid)
        {
            // Each queued tuple holds an activation state, a PBX string, a platform number and a
            // user guid. The queue is drained fully before any forward call is made, so an
            // end-passed entry can cancel an earlier disabled-active entry of the same batch.
            if (GetActivationQueue().Count > 0)
            {
                List<string> pbxsToDelete = new List<string>();
                List<string> pbxsToAdd = new List<string>();
                List<int> platformsToDelete = new List<int>();
                List<int> platformsToAdd = new List<int>();

                List<string> userGuidToAdd = new List<string>();

                // Generate CacheRules to add and to delete
                while (GetActivationQueue().Count != 0)
                {
                    Tuple<ERuleActivationState, string, int, string> tuple = GetActivationQueue().Dequeue();

                    // States other than these two are dequeued and discarded without effect.
                    if (tuple.Item1 == ERuleActivationState.eRTriggeredOnButEndDateTimePassed)
                    {
                        // The three add lists stay index-aligned, so a match found by
                        // FindRuleIndex is removed from all three at the same index. Example: the
                        // queue holds (eRDisabledActive, "P", 2, "U") and then
                        // (eRTriggeredOnButEndDateTimePassed, "P", 2, "U"). If FindRuleIndex
                        // returns 0, the pending add is dropped and neither list leads to a call.
                        int idx = FindRuleIndex(tuple.Item2, tuple.Item3, tuple.Item4, pbxsToAdd, platformsToAdd, userGuidToAdd);

                        if (idx >= 0)
                        {
                            pbxsToAdd.RemoveAt(idx);
                            platformsToAdd.RemoveAt(idx);
                            userGuidToAdd.RemoveAt(idx);
                        }
                        else
                        {
                            pbxsToDelete.Add(tuple.Item2);
                            platformsToDelete.Add(tuple.Item3);
                        }
                    }
                    else if (tuple.Item1 == ERuleActivationState.eRDisabledActive)
                    {
                        pbxsToAdd.Add(tuple.Item2);
                        platformsToAdd.Add(tuple.Item3);
                        userGuidToAdd.Add(tuple.Item4);
                    }
                }

                // Both forward calls and the cache registration run under one lock on the cache
                // instance, so other code locking it sees them together. The add lists feed
                // DisableForwardOnAll and the delete lists feed EnableForwardOnAll. Both use the
                // userGuid parameter; userGuidToAdd serves only the matching above.
                lock (CPBXForwardCache.Instance)
                {
                    if (platformsToAdd.Count > 0)
                        DisableForwardOnAll(rules.DomainGuid, userGuid, platformsToAdd.ToArray());

                    if (platformsToDelete.Count > 0)
                        EnableForwardOnAll(rules.DomainGuid, userGuid, pbxsToDelete.ToArray(), platformsToDelete.ToArray());

                    // The user is registered in the forward cache even when cancellation left both
                    // lists empty.
                    CPBXForwardCache.Instance.Add(userGuid);
                }
            }
        }

        /// <summary>
        /// Log the cached rules of a user
        /// </summary>
        /// <param name="appGuid"></param>
        /// <param name="userGuid"></param>
        /// <param name="rules"></param>
        private void LogRuleCache(string appGuid, string userGuid, CRules rules = null)
        {
            CRules res = null;
            string id;

            // if no rule get from cache controller
            if (rules == null)
            {
                // With no set passed in, the user's cached set is read; if the id is absent, res
                // stays null and only the two guids are logged.
                id = CRulesCache.GetID(appGuid, userGuid);
                
                if (CRulesCache.Instance.ContainsKey(id))
                    res = CRulesCache.Instance[id];
            }
            else
            {
                res = rules;
            }

            // Example: a cached set with two rules gives a header ending "Count Rules : 2". Two
            // "Rule --> Guid ..." entries are then appended with no separator and logged as a
            // single Debug message.
            id = res == null ? "Rule --> AppGuid : " + appGuid + " - UserGuid : " + userGuid : string.Format("Rule --> AppGuid : {0} - UserGuid : {1} - Count Rules : {2}", appGuid, userGuid, res.Rules?.Length ?? 0);
            if (res != null && res.Rules != null && res.Rules.Length > 0)
                foreach (CRule rule in res.Rules as CRule[])
                    id += string.Format("Rule --> Guid {0}, Name : {1}, ApplicationGuid : {2}, ActivationState : {3}, ForwardNumber : {4}, ForwardType : {5} ForwardTypeOrigin : {6} ToBeSaved : {7} ToBeDeleted : {8}", rule.Guid, rule.Name, rule.ApplicationGuid, rule.ActivationState, rule.ForwardNumber, rule.ForwardType, rule.ForwardTypeOrigin, rule.ToBeSaved, rule.ToBeDeleted);
           
            CLogger.Debug(id);
        }

        /// <summary>
        /// Get rule by type
        /// </summary>
        /// <param name="appGuid"></param>
        /// <param name="userGuid"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private CRules GetCachedRules(string appGuid, string userGuid, ERuleType type = ERuleType.Rule, bool mustUpdate = false)
        {
            CRules res = null;
            // inCache is true only when the entry was taken from the cache without mustUpdate; it
            // decides whether the reload and the admin check below happen.
            bool inCache = false;

            CLogger.Debug(string.Format("Start GetRuleByType with appguid {0}, userGuid {1}, ruleType {2}, mustUpdate {3}", 
                appGuid, userGuid, type, mustUpdate));

            // The cache is logged before anything here changes it, so the log shows the set as it
            // was on entry.
            LogRuleCache(appGuid, userGuid);

            // get on cache
            string id = CRulesCache.GetID(appGuid, userGuid);
            if (!mustUpdate && CRulesCache.Instance.ContainsKey(id))
            {
                res = CRulesCache.Instance[id];
                inCache = true;
            }

            // While the busy flag is set on the cached entry, a call without mustUpdate skips the
            // reload and returns the cached set. Example: cached, flag false,
            // IsTimeToUpdateCauseNewAdminRule false: the outer test passes, the inner fails, and
            // the set is used unchanged. With IsTimeToUpdateCauseNewAdminRule true it is reloaded.
            // With mustUpdate it is always reloaded, whatever the flag.
            if (mustUpdate || !CRulesCache.Instance.ContainsKey(id) || !CRulesCache.Instance[id].KeepRulesInCacheWhileAdminUpdateOrMultiUpdates)
            {
                if (!inCache || (res.IsTimeToUpdateCauseNewAdminRule && !CRulesCache.Instance[id].KeepRulesInCacheWhileAdminUpdateOrMultiUpdates))
                {
                    // Only Rule and RuleFilter load from storage; another type leaves res as it
                    // was. A null result becomes an empty CRules, so the cache always receives an
                    // entry.
                    if (type == ERuleType.Rule)
                    {
                        res = LoadUserRules(appGuid, userGuid, false);
                    }
                    else if (type == ERuleType.RuleFilter)
                    {
                        res = LoadUserAdminRules(appGuid, userGuid);
                    }
                    
                    if (res == null)
                    {
                        res = new CRules();
                    }

                    res.LastUpdate = DateTime.Now;
                    CLogger.Debug(string.Format("End save to cache with appguid {0}, userGuid {1}, ruleType {2}, mustUpdate {3}", appGuid, userGuid, type, mustUpdate));
                    ApplyRules(res, type);

                    if (!CRulesCache.Instance.ContainsKey(id))
                    {
                        CRulesCache.Instance.Add(id, res);
                    }
                    else
                    {
                        // Replacing an entry keeps the old entry's pending
                        // IsTimeToUpdateCauseNewAdminRule request, so a rebuild requested before
                        // this reload is not lost.
                        res.IsTimeToUpdateCauseNewAdminRule = CRulesCache.Instance[id].IsTimeToUpdateCauseNewAdminRule;
                        CRulesCache.Instance[id] = res;
                    }

                    res?.Sort(RuleComparer);

                    // if rule user too change
                    if (type == ERuleType.Rule)
                    {
                        // The merge runs only for user rules whose freshly loaded set is not
                        // flagged busy. It refreshes the rules marked IdentifiedForAdminUpdate
                        // from the admin rule each one copies.
                        if (res != null && res.ToList().Count() > 0 && !res.KeepRulesInCacheWhileAdminUpdateOrMultiUpdates)
                        {
                            // get list only for updating id
                            List<CRule> adminRules = res.Where(it => it.IdentifiedForAdminUpdate).ToList();
                            if (adminRules != null && adminRules.Count() > 0)
                            {
                                // avoid to take all ressources and start update with false flag only if list existing
                                CRulesCache.Instance[id].KeepRulesInCacheWhileAdminUpdateOrMultiUpdates = true;
                                try
                                {
                                // get other rules
                                IEnumerable<CRule> otherRules = res.Where(it => !it.IdentifiedForAdminUpdate);

                                // update other rules
                                for (int i = 0; i < adminRules.Count; ++i)
                                {
                                    // Each copy's PublicIdentifier holds the Guid of its source
                                    // admin rule.
                                    CRule sourceRule = CContext.Database.Queryable<CRule>().FirstOrDefault(it => it.Guid == adminRules[i].PublicIdentifier);

                                    // A copy is refreshed only when its source still exists and is
                                    // at least as recent; otherwise the copy stays in the merged
                                    // list unchanged.
                                    if (sourceRule != null && sourceRule.LastTimeModified >= adminRules[i].LastTimeModified)
                                    {
                                        CRule newRule = CTools.CopyObject<CRule, CRule>(sourceRule);
                                        // Keeping the copy's own Guid makes Save overwrite the
                                        // existing copy rather than add a second one, and the copy
                                        // keeps the user's current activation state.
                                        newRule.Guid = adminRules[i].Guid; // to allow no duplicated rules
                                        newRule.ActivationState = adminRules[i].ActivationState;
                                        newRule.ApplicationShortName = CTwsApplicationsShortNames.RUL;
                                        newRule.PublicIdentifier = sourceRule.Guid; // for administration update
                                        newRule.UserGuid = userGuid;

                                        InitializeRuleCopy(newRule);
                                        // The day bounds go to UTC and the time-of-day bounds to
                                        // local time, and TimeStart/TimeEnd are recomputed as
                                        // seconds since local midnight. Example: a local
                                        // TimeStartDate of 08:30 gives TimeStart 30600.
                                        newRule.DateStart = newRule.DateStart.ToUniversalTime();
                                        newRule.DateEnd = newRule.DateEnd.ToUniversalTime();
                                        newRule.TimeStartDate = newRule.TimeStartDate.ToLocalTime();
                                        newRule.TimeEndDate = newRule.TimeEndDate.ToLocalTime();
                                        newRule.TimeStart = Convert.ToInt32(newRule.TimeStartDate.ToLocalTime().TimeOfDay.TotalSeconds);
                                        newRule.TimeEnd = Convert.ToInt32(newRule.TimeEndDate.ToLocalTime().TimeOfDay.TotalSeconds);

                                        CResult<CRule> ruleSaved = CContext.Database.Save<CRule>(newRule);

                                        // When Save fails, the list keeps the old copy.
                                        if (ruleSaved.Ok)
                                        {
                                            adminRules[i] = ruleSaved.Result;
                                        }
                                    }
                                }

                                if (res != null)
                                {
                                    // Union drops duplicates by CRule's default equality. The
                                    // merged set gets userGuid, carries the pending admin-update
                                    // request over and is sorted before it replaces the cache
                                    // entry.
                                    res = new CRules(
                                        userGuid,
                                        otherRules.Union(adminRules).ToList(),  // Merge list
                                        EUserType.eRuleUserUser
                                    );

                                    res.IsTimeToUpdateCauseNewAdminRule = CRulesCache.Instance[id].IsTimeToUpdateCauseNewAdminRule;

                                    res.Sort(RuleComparer);

                                    // Replace rule
                                    CRulesCache.Instance[id] = res;
                                }

                                }
                                finally
                                {
                                // Clearing the keep flag lets later calls rebuild this user's set
                                // again, also when the merge throws.
                                CRulesCache.Instance[id].KeepRulesInCacheWhileAdminUpdateOrMultiUpdates = false;
                                }
                            }
                        }
                    }
                }
            }

            // Add User
            if (SendRuleActivationEventForAll)
            {
                // When activation events go to all users, this user is collected as an account for
                // admin updates and registered with the event sender under the CAL application
                // guid.
                CMiniData user = new CMiniData()
                {
                    Guid = userGuid,

                    Type = EGuidType.eAccount
                };
                CollectAdminUpdateUserGuids(new List<CMiniData>() { user });
                CRuleStateEventSender.Instance.Register(CTwsApplicationsGuids.CAL, userGuid);
            }
            
            // The event sender receives the set as it stands now, before the admin reconciliation
            // below; SaveUserRules later calls CompareState with this same id.
            CRuleStateEventSender.Instance.SetInitialRules(id, res);

            if (res != null && !res.KeepRulesInCacheWhileAdminUpdateOrMultiUpdates)
            {
                // Reconciliation with the user's admin rules runs only on a fresh load or after a
                // new admin rule was signalled, and only for a set not flagged busy.
                if (!inCache || res.IsTimeToUpdateCauseNewAdminRule)
                {
                    if (type == ERuleType.Rule)
                    {
                        CRule[] adminRules = GetUserAdminRules(userGuid);

                        // When RulesMatch returns true the set already agrees with the admin
                        // rules, and BuildRules is skipped unless a rebuild was requested
                        // explicitly.
                        bool hasNoChangeInAdminRole = RulesMatch(res, adminRules); // detect changing for adminRules

                        if (res.IsTimeToUpdateCauseNewAdminRule || (!hasNoChangeInAdminRole && !CRulesCache.Instance[id].KeepRulesInCacheWhileAdminUpdateOrMultiUpdates))
                        {
                            // As with the merge above, the busy flag covers BuildRules and is
                            // cleared in finally, so an exception does not leave later calls
                            // skipping reloads.
                            CRulesCache.Instance[id].KeepRulesInCacheWhileAdminUpdateOrMultiUpdates = true;
                            try
                            {
                                res = BuildRules(userGuid, res, adminRules); // update here adminRules and save in db
                            }
                            finally
                            {
                                CRulesCache.Instance[id].KeepRulesInCacheWhileAdminUpdateOrMultiUpdates = false;
                            }
                            res?.Sort(RuleComparer);
                        }
                    }

                    // remove notify
                    if (res.IsTimeToUpdateCauseNewAdminRule)
                        res.IsTimeToUpdateCauseNewAdminRule = false;
                }
            }

            // The result may be the cached object itself, and callers such as SaveUserRules change
            // its rules in place.
            return res;
        }

        /// <summary>
        /// Get user rules
        /// </summary>
        /// <param name="appGuid"></param>
        /// <param name="guidProfile"></param>
        /// <param name="guidUser"></param>
        /// <param name="isProfileActive"></param>
        /// <returns></returns>
        public CProfile GetUserRules(string appGuid, string guidProfile, string guidUser, bool isProfileActive)
        {
            CProfile profile = null;
            CRules rules = null;

            // Both GetUserRules overloads build the mutex name from the same cache id. This
            // serializes reads for one app and user while other users proceed, and WaitOne blocks
            // with no timeout.
            using (Mutex mutex = CMutex.CreateOpenMutex("GetUserRules/" + CRulesCache.GetID(appGuid, guidUser)))
            {
                mutex.WaitOne();

                try
                {
                    rules = GetCachedRules(appGuid, guidUser);

                    if (rules != null)
                    {
                        profile = SyncProfileRules(guidProfile, rules, isProfileActive);
                    }
                }
                catch (Exception e)
                {
                    // Errors are only logged, so the caller receives null, the same as when no
                    // rules were found.
                    CLogger.Error(e);
                }
                finally
                {
                    CLogger.Info("Service GetUserRules user " + CRulesCache.GetID(appGuid, guidUser));
                    mutex.ReleaseMutex();
                }
            }

            return profile;
        }

        /// <summary>
        /// Unlike the other overload, this one works out isProfileActive itself and reports errors
        /// in the result.
        /// </summary>
        public CResult<CProfile> GetUserRules(string appGuid, string guidProfile, string guidUser)
        {
            CResult<CProfile> ret = new CResult<CProfile>();
            CRules rules = null;
            bool isProfileActive = true;

            using (Mutex mutex = CMutex.CreateOpenMutex("GetUserRules/" + CRulesCache.GetID(appGuid, guidUser)))
            {
                mutex.WaitOne();

                try
                {
                    CProfile profile = CContext.Controllers.User.GetActiveProfile(guidUser);
                    // Example: with guidProfile empty and active profile "A", guidProfile becomes
                    // "A" and isProfileActive stays true. With guidProfile "B" and active "A", or
                    // with no active profile, it becomes false.
                    if (string.IsNullOrWhiteSpace(guidProfile) && profile != null) 
                    { 
                        guidProfile = profile.Guid; 
                    }

                    if (profile == null || profile.Guid != guidProfile) 
	                { 
		                isProfileActive = false; 
	                }

                    rules = GetCachedRules(appGuid, guidUser);

                    if (rules != null)
                    {
                        // ProfileActive is assigned even when the active profile is null.
                        rules.ProfileActive = profile; // to multiuser must save profile in rules
                        ret.Result = SyncProfileRules(guidProfile, rules, isProfileActive);
                    }
                }
                catch (Exception e)
                {
                    CLogger.Error(e);
                    ret.ErrorMessage = e.Message;
                }
                finally
                {
                    CLogger.Info("Service GetUserRules user " + CRulesCache.GetID(appGuid, guidUser));
                    mutex.ReleaseMutex();
                }
            }
            // This runs after the mutex has been released.
            CLogger.Info("Send data");

            return ret;
        }

        /// <summary>
        /// Get model Rules
        /// </summary>
        /// <param name="domainGuid"></param>
        /// <returns></returns>
        public CResult<CRule[]> GetModelRules(string domainGuid)
        {
            // Returns a new result with nothing set; domainGuid is not read.
            return new CResult<CRule[]>();
        }

        /// <summary>
        /// Save and activate Rules
        /// </summary>
        /// <param name="appGuid"></param>
        /// <param name="guidProfile"></param>
        /// <param name="guidUser"></param>
        /// <param name="mustIncludeProfile"></param>
        /// <returns></returns>
        private CRules SaveUserRules(string appGuid, string guidProfile, string guidUser, bool mustIncludeProfile = false)
        {
            // id1 and id2 are local aliases of appGuid and guidUser.
            string id1 = appGuid;
            string id2 = guidUser;

            CRules rules = null;
            CResult<CRule> ruleSaved = null;

            CLogger.Debug(string.Format("Start SaveAndActivate with appguid {0}, guidUser {1}, guidProfile {2}", 
                id1, guidProfile, id2));
            
            try
            {
                // The set from GetCachedRules may be the cached object, so clearing flags and
                // removing rules below changes the cached set in place.
                rules = GetCachedRules(id1, id2);

                if (rules != null)
                {
                    foreach (var item in rules)
                    {
                        if (item.ToBeSaved)
                        {
                            CLogger.Debug(string.Format("ToBeSaved - Guid {0} appGuid {1} {2}",
                                item.Guid, item.ApplicationGuid, id1));

                            ruleSaved = CContext.Database.Save<CRule>(item);
                            // CompareState gets the saved rule under the same id that
                            // GetCachedRules passed to SetInitialRules.
                            CRuleStateEventSender.Instance.CompareState(CRulesCache.GetID(id1, id2), ruleSaved.Result);
                        }
                        if (item.ToBeAddedInProfile && !string.IsNullOrWhiteSpace(guidProfile))
                        {
                            // The guid is read from ruleSaved, which only a Save earlier in this
                            // loop sets, so it refers to the latest rule saved.
                            CContext.Controllers.User.AddRuleToProfile(id2, guidProfile, ruleSaved.Result.Guid);

                            if (id1 == CTwsApplicationsGuids.CAL)
                            {
                                CRuleStateEventSender.Instance.AddAdminRule(CRulesCache.GetID(id1, id2), ruleSaved.Result);
                            }
                        }
                        // Both flags are cleared for every item, saved or not, so a later call
                        // does not save or link the same rule again.
                        item.ToBeSaved = false;
                        item.ToBeAddedInProfile = false;
                    }

                    // rulesToBeDeleted is a deferred query over rules and is re-evaluated at each
                    // use. The database delete, the profile cleanup and the state marking must
                    // therefore run before the loop removes those rules from the set.
                    IEnumerable<CRule> rulesToBeDeleted = rules.Where(it => it.ToBeDeleted);

                    if (rulesToBeDeleted != null && rulesToBeDeleted.ToList().Count() > 0)
                    {
                        var ruleIds = rulesToBeDeleted.Select(it => it.Guid);

                        CContext.Database.Delete<CRule>(ruleIds.ToArray());

                        CContext.Controllers.User.RemoveRulesFromAllProfile(id2, ruleIds.ToArray());

                        rulesToBeDeleted.ToList().ForEach(rule => rule.State = EState.eRemoved);

                        // Iterating from the end keeps the remaining indexes valid while rules are
                        // removed.
                        for (int i = rules.Count - 1; i >= 0; i--)
                        {
                            if (rules[i].ToBeDeleted)
                                rules.Remove(rules[i]);
                        }
                    }

                    CLogger.Debug("guidUser " + id2 + " mustIncludeProfile " + mustIncludeProfile.ToString());

                    // With mustIncludeProfile, the user's active profile is attached to the
                    // returned set.
                    if (mustIncludeProfile)
                        rules.ProfileActive = CContext.Controllers.User.GetActiveProfile(id2);
                }

                if (rules != null)
                {
                    // GetCachedRules sorts with RuleComparer after each rebuild, and this keeps
                    // that order after saves and removals.
                    rules.Sort(RuleComparer);   // Don't remove this line

                    if(SendRuleActivationEventForAll)
                        SignalAdminRuleUpdates();
                }
                
                CLogger.Debug("End SaveAndActivate with guidUser " + id2);
            }
            catch (Exception e)
            {
                // A failure part way keeps earlier saves and deletions, and the possibly
                // half-processed set is still returned.
                CLogger.Error(e);
            }

            return rules;
        }
    } 
}
