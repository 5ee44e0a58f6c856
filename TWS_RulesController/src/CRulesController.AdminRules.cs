/*
 * Manages admin-type rules: saving, reading, activating and deleting them, and keeping their
 * authorization records and affected users in step. SaveAdminRule, GetAdminRules,
 * SetAdminActivationState and DeleteAdminRules each hold a named mutex built from
 * CRulesCache.MUTEX_RULES plus the cache ID. Under it they read the cached list from
 * GetCachedRules with ERuleType.EADMINRULES and mark rules with ToBeSaved,
 * AdminAuthorizationsToBeSaved or ToBeDeleted. ApplyAdminRuleChanges then commits those marks to
 * the database and the Authorizations controller. It collects the users to notify into the shared
 * UserGuidsToSignalForAdminRuleUpdate list, expanding domains to groups and groups to users, and
 * calls SignalAdminRuleUpdates once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Interfaces;
using TWS_Logger;
using System.Threading;

namespace TWS_RulesController
{
    public partial class CRulesController : IRulesController
    {
        // admin rules features

        private void CollectAdminUpdateUserGuids(List<CMiniData> whos)
        {
            // Turns a mix of domain, group and user entries into user guids and queues the new
            // ones on the shared signal list. Example: whos = {domain D, user U}, where D has
            // groups G1 and G2 with users U and V; the user set becomes {U, V}. Each call in this
            // file is made inside ApplyAdminRuleChanges' lock on that list.
            IEnumerable<string> grouspGuids = null;
            IEnumerable<string> usersGuids = null;
            if (whos != null && whos.Count > 0)
            {
                // These are deferred LINQ queries, and the Union chains below are deferred too, so
                // the combined sets are only computed when ToList or Except enumerates them.
                IEnumerable<string> domainsGuids = whos.Where(m => m.Type == EGuidType.EGUID_DOMAIN).Select(m => m.Guid);
                grouspGuids = whos.Where(m => m.Type == EGuidType.EGUID_GROUP).Select(m => m.Guid);
                usersGuids = whos.Where(m => m.Type == EGuidType.EGUID_USER).Select(m => m.Guid);
                if (domainsGuids != null && domainsGuids.ToList().Count() > 0)
                {
                    // Each domain's groups are unioned into the group set, so a group reached both
                    // directly and through a domain is counted once.
                    domainsGuids.ToList().ForEach(domainGuid => grouspGuids = grouspGuids.Union(GetDomainGroupsGuids(domainGuid)));
                }
                if (grouspGuids != null && grouspGuids.ToList().Count() > 0)
                {
                    // Runs after the domain step so that groups found through domains also
                    // contribute their users.
                    grouspGuids.ToList().ForEach(groupGuid => usersGuids = usersGuids.Union(GetGroupUsersGuids(groupGuid)));
                }
                // Logs how many distinct user guids were resolved, or 0 when none were.
                CLogger.Info("CRulesController_SignalForAdminRuleUpdate_UserGuidsToSignalForAdminRuleUpdate_count", usersGuids != null && usersGuids.ToList().Count() > 0 ? usersGuids.ToList().Count() : 0);
                if (usersGuids != null && usersGuids.ToList().Count() > 0)
                {
                    // Except drops guids already queued and also removes duplicates within
                    // usersGuids, so the shared list keeps each user once across repeated calls.
                    UserGuidsToSignalForAdminRuleUpdate.AddRange(usersGuids.Except(UserGuidsToSignalForAdminRuleUpdate).ToList());
                }
            }
            else
            {
                // A null or empty list only logs; nothing is queued.
                CLogger.Info("TWS_Apps_ws_rule_CController_SignalForAdminRuleUpdate_3");
            }
        }

        /// <summary>
        /// Removes every authorization record whose subject is one of the given rules, in a single
        /// call with EGUID_RULE. An empty rules list returns the fresh, untouched CResult. A null
        /// rules list throws inside the try and is reported as EXCEPTION.
        /// </summary>
        public CResult RemoveAllAdminRulesAuthorizations(CRules rules)
        {
            var finalResult = new CResult();
            CLogger.Info("");
            try
            {
                var ruleGuids = rules.Select(m => m.Guid);
                if (ruleGuids != null && ruleGuids.ToList().Count() > 0)
                {
                    // The Authorizations controller's result replaces the local one and is
                    // returned as is.
                    finalResult = CContext.Controllers.Authorizations.RemoveAuthorizations(ruleGuids.ToArray(), EGuidType.EGUID_RULE);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                // The error text is the EXCEPTION enum name, not the exception message; details go
                // only to the log.
                finalResult.ErrorMessage = EError.EXCEPTION.ToString();
            }
            return finalResult;
        }

        /// <summary>
        /// Single-rule form of the removal above. ApplyAdminRuleChanges calls it before rewriting a
        /// rule's authorizations and when a flagged rule is deleted.
        /// </summary>
        public CResult RemoveAdminRuleAuthorizations(string ruleGuid)
        {
            CResult finalResult = new CResult();
            CLogger.Info("CRulesController_RemoveAdminRuleAuthorizations", ruleGuid);
            try
            {
                finalResult = CContext.Controllers.Authorizations.RemoveAuthorizations(new string[] { ruleGuid }, EGuidType.EGUID_RULE);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                finalResult.ErrorMessage = EError.EXCEPTION.ToString();
            }
            return finalResult;
        }

        /// <summary>
        /// Builds one CAuthorization per who, with the rule as the "what" side and the who's own
        /// Guid and Type as the "who" side, and stores them all in one AddAuthorizations call. Both
        /// domain fields take the same domainGuid. A null or empty whos returns RULE_NOT_FOUND
        /// without touching storage.
        /// </summary>
        public CResult SaveAdminRuleAuthorizations(string ruleGuid, string domainGuid, CMiniData[] whos)
        {
            var finalResult = new CResult();
            CLogger.Info("CRulesController_SaveAdminRuleAuthorizations", ruleGuid);
            try
            {
                if (whos != null && whos.Length > 0)
                {
                    var authorizationsToAdd = new List<CAuthorization>();
                    foreach (CMiniData who in whos)
                    {
                        CAuthorization authorizationToAdd = new CAuthorization
                        {
                            GuidWhat = ruleGuid,
                            GuidWhatDomainGuid = domainGuid,
                            GuidWhatType = EGuidType.EGUID_RULE,
                            GuidWho = who.Guid,
                            GuidWhoDomainGuid = domainGuid,
                            GuidWhoType = who.Type
                        };
                        authorizationsToAdd.Add(authorizationToAdd);
                    }
                    if (authorizationsToAdd != null && authorizationsToAdd.Count > 0)
                    {
                        finalResult = CContext.Controllers.Authorizations.AddAuthorizations(authorizationsToAdd.ToArray(), false);
                    }
                }
                else
                {
                    // An empty who list is reported with the RULE_NOT_FOUND error name.
                    finalResult.ErrorMessage = EError.RULE_NOT_FOUND.ToString();
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                finalResult.ErrorMessage = EError.EXCEPTION.ToString();
            }
            return finalResult;
        }

        /// <summary>
        /// Commits pending changes in the cached admin rules for the given application and key.
        /// Rules flagged ToBeSaved are written to the database, and flagged authorizations are
        /// replaced. ToBeDeleted rules are deleted and taken out of the list, and the users to
        /// notify are collected. mRemovedWhos lets callers add whos that no longer appear on any
        /// rule, so those users are signalled too. Returns the same cached list sorted by
        /// RuleComparer, or null when nothing is cached. On an exception it logs and returns
        /// whatever list was already fetched, unsorted.
        /// </summary>
        private CRules ApplyAdminRuleChanges(string applicationGuid, string domainGuid, List<CMiniData> mRemovedWhos, bool signalUsers = true)
        {
            CRules rules = null;
            CResult finalResult = new CResult();
            CResult<CRule> finalResultCRule = null;
            string ruleGuid = string.Empty;
            bool signaleze = false;
            try
            {
                rules = GetCachedRules(applicationGuid, domainGuid, ERuleType.EADMINRULES, false);
                if (rules != null)
                {
                    // The whole save/delete pass runs under the lock on the shared signal list, so
                    // collecting guids and signalling cannot interleave with another caller's
                    // pass.
                    lock (UserGuidsToSignalForAdminRuleUpdate)
                    {
                        foreach (CRule crule in rules)
                        {
                            // Starts from the cached guid; if the database save returns a rule,
                            // its Guid is used for the authorization step below.
                            ruleGuid = crule.Guid;
                            if (crule.ToBeSaved)
                            {
                                finalResultCRule = CContext.Database.Save(crule);
                                if (finalResultCRule != null && finalResultCRule.Ok && finalResultCRule.Result != null)
                                {
                                    ruleGuid = finalResultCRule.Result.Guid;
                                }
                            }
                            // The single & evaluates both bool operands; the result is the same as
                            // with &&.
                            if (crule.AdminAuthorizationsToBeSaved & !string.IsNullOrEmpty(ruleGuid) && crule.AdminAuthorizations != null)
                            {
                                // Existing records are removed first and the full current set is
                                // then written, so storage ends up matching AdminAuthorizations. A
                                // failed removal is only logged and saving still proceeds.
                                finalResult = RemoveAdminRuleAuthorizations(ruleGuid);
                                if (!finalResult.Ok)
                                {
                                    CLogger.Info("TWS_Apps_ws_rule_CController_SaveRuleData_2", finalResult.ErrorMessage);
                                }
                                finalResult = SaveAdminRuleAuthorizations(ruleGuid, crule.DomainGuid, crule.AdminAuthorizations.ToArray());
                                if (!finalResult.Ok)
                                {
                                    CLogger.Info("TWS_Apps_ws_rule_CController_SaveRuleData_4", finalResult.ErrorMessage);
                                }
                            }
                            // finalResult is not reset per rule, so this test sees the most recent
                            // authorization result. That may come from an earlier rule or be the
                            // initial empty CResult when this rule had no authorization work.
                            if (finalResult.Ok)
                            {
                                // Users are collected when the rule itself was saved and
                                // signalling is requested, or whenever its authorizations were
                                // rewritten, even with signalUsers false.
                                if ((signalUsers && crule.ToBeSaved) || crule.AdminAuthorizationsToBeSaved)
                                {
                                    CollectAdminUpdateUserGuids(crule.AdminAuthorizations);
                                    signaleze = true;
                                }
                            }
                            // Flags are cleared whatever the outcome, so the next call does not
                            // save this rule again.
                            crule.ToBeSaved = false;
                            crule.ToBeAddedInProfile = false;
                            crule.AdminAuthorizationsToBeSaved = false;
                        }
                        // Deletion runs after the save loop, over the same list.
                        var rulesToDelete = rules.Where(m => m.ToBeDeleted).Select(m => m.Guid);
                        if (rulesToDelete != null && rulesToDelete.ToList().Count() > 0)
                        {
                            CContext.Database.Delete<CRule>(rulesToDelete.ToArray(), 10000);
                            // Walks backwards because Remove shifts the indexes of later items.
                            for (var i = rules.Count - 1; i >= 0; i--)
                            {
                                CRule rule = rules[i];
                                if (rule.ToBeDeleted)
                                {
                                    if (rule.AdminAuthorizations != null)
                                    {
                                        // The deleted rule's authorization records are removed;
                                        // its users are collected only when that removal succeeds.
                                        finalResult = RemoveAdminRuleAuthorizations(rule.Guid);
                                        if (!finalResult.Ok)
                                        {
                                            CLogger.Info("TWS_Apps_ws_rule_CController_SaveRuleData_5", finalResult.ErrorMessage);
                                        }
                                        else
                                        {
                                            CollectAdminUpdateUserGuids(rule.AdminAuthorizations);
                                            signaleze = true;
                                        }
                                    }
                                    // The rule leaves the cached list but stays referenced
                                    // locally, so the checks below still read its flags.
                                    rules.Remove(rule);
                                }
                                // For a deleted rule with signalUsers true, its whos are collected
                                // again. The Except in CollectAdminUpdateUserGuids keeps the
                                // shared list free of repeats. A null AdminAuthorizations here
                                // only logs.
                                if ((finalResult.Ok && rule.ToBeDeleted) && signalUsers)
                                {
                                    CollectAdminUpdateUserGuids(rule.AdminAuthorizations);
                                    signaleze = true;
                                }
                                rule.ToBeDeleted = false;
                            }
                        }
                        // Adds the caller's removed whos, such as a rule's previous
                        // authorizations, so users who lost a rule are notified as well.
                        if (signalUsers && mRemovedWhos != null && mRemovedWhos.Count > 0)
                        {
                            CollectAdminUpdateUserGuids(mRemovedWhos);
                            signaleze = true;
                        }
                        if (signaleze)
                        {
                            // One signal covers everything collected in this pass.
                            SignalAdminRuleUpdates();
                        }
                    }
                }
                if (rules != null)
                {
                    rules.Sort(RuleComparer);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return rules;
        }

        /// <summary>
        /// Normalizes an incoming admin rule, merges it into the cached list (replacing a rule with
        /// the same Guid or appending), reorders it and commits through ApplyAdminRuleChanges.
        /// Returns the full sorted list. The mutex is keyed by appGuid and rule.UserGuid, and that
        /// same key selects the cached list. A null rule returns RULE_NOT_FOUND.
        /// </summary>
        public CResult<CRule[]> SaveAdminRule(string appGuid, CRule rule)
        {
            CResult<CRule[]> mResult = new CResult<CRule[]>();
            CRules mRules = null;
            bool activationStatekeep = true;
            ERuleActivationState newRuleActivationState = 0;
            if (rule != null)
            {
                using (Mutex mutex = CMutex.CreateOpenMutex(CRulesCache.MUTEX_RULES + CRulesCache.GetID(appGuid, rule.UserGuid)))
                {
                    // Blocks until no other holder of this key is editing; the finally block
                    // releases the mutex on every path, including the early return.
                    mutex.WaitOne();
                    try
                    {
                        // These parses only check the format. A non-guid UserGuid or DomainGuid
                        // throws FormatException and is returned as EXCEPTION.
                        var userGuidAsGuid = new Guid(rule.UserGuid);
                        var domainGuidAsGuid = new Guid(rule.DomainGuid);
                        rule.ApplicationGuid = CTwsApplicationsGuids.Get(rule.ApplicationShortName);
                        // Stored as seconds since local midnight: a start of 08:30 local becomes
                        // 8*3600 + 30*60 = 30600.
                        rule.TimeStart = Convert.ToInt32(rule.TimeStartDate.ToLocalTime().TimeOfDay.TotalSeconds);
                        rule.TimeEnd = Convert.ToInt32(rule.TimeEndDate.ToLocalTime().TimeOfDay.TotalSeconds);
                        rule.ForwardType = CRuleForwardAction.GetForwardType(rule.ForwardTypeShort, rule.ForwardTypeOrigin);
                        if (rule.ForwardPerson != null)
                        {
                            rule.ForwardPersonGuid = rule.ForwardPerson.PersonGuid;
                        }
                        else
                        {
                            // With no forward person the phone type is cleared as well, so the
                            // next check recomputes it from the remaining fields.
                            rule.ForwardPersonGuid = string.Empty;
                            rule.ForwardPhoneType = string.Empty;
                        }
                        if (string.IsNullOrEmpty(rule.ForwardPhoneType))
                        {
                            rule.ForwardPhoneType = CRuleForwardAction.GetForwardPhoneType(rule.UserGuid, rule.ForwardPersonGuid, rule.ForwardPerson, rule.ForwardNumber);
                        }
                        if (rule.ForwardMediaFile != null)
                        {
                            rule.ForwardMediaFileGuid = rule.ForwardMediaFile.Guid;
                        }
                        else
                        {
                            rule.ForwardMediaFileGuid = string.Empty;
                        }
                        mRules = GetCachedRules(appGuid, rule.UserGuid, ERuleType.EADMINRULES, false);
                        // A rule with no forward number, no forward person, no voicemail and not
                        // for the REC application returns an empty result with no error. Nothing
                        // is saved.
                        if (string.IsNullOrEmpty(rule.ForwardNumber) && string.IsNullOrEmpty(rule.ForwardPersonGuid) && rule.ForwardToVoiceMail == false && rule.ApplicationGuid != CTwsApplicationsGuids.REC)
                        {
                            return mResult;
                        }
                        rule.PublicIdentifier = string.Empty;
                        // If no phone type was found yet, the first mobile phone key of the
                        // forward person is used.
                        if (rule.ForwardPerson != null && rule.ForwardPerson.Phones != null && string.IsNullOrEmpty(rule.ForwardPhoneType))
                        {
                            rule.ForwardPhoneType = rule.ForwardPerson.Phones.Where(m => m.Type == EContactInfoType.MOBILE).Select(m => m.Key).FirstOrDefault();
                        }
                        rule.ForwardNumber = CRuleForwardAction.GetOfficialForwardNumber(rule.UserGuid, rule.ForwardPersonGuid, rule.ForwardPerson, rule.ForwardNumber, rule.ForwardPhoneType, rule.ForwardToVoiceMail);
                        // A personal activation state on an admin rule is turned into active.
                        if (rule.ActivationState == ERuleActivationState.EPPERSONAL && rule.RuleType == ERuleType.EADMINRULES)
                        {
                            rule.ActivationState = ERuleActivationState.EACTIVE;
                        }
                        int rank = 0;
                        // Example: incoming Priority 3002 becomes 2, so rank = 2. Priority is then
                        // set to Count + 1 as a placeholder at the end, and RuleMoveToRank moves
                        // the rule to rank 2 later. Priority 0 leaves rank at 0.
                        if (rule.Priority != 0)
                        {
                            if (rule.Priority > 3000)
                            {
                                rule.Priority -= 3000;
                            }
                            rank = rule.Priority;
                            rule.Priority = mRules.Count + 1;
                        }
                        CRule oldRule = null;
                        if (!string.IsNullOrWhiteSpace(rule.Guid))
                        {
                            oldRule = mRules.GetRuleByGuid(rule.Guid);
                        }
                        if (oldRule != null)
                        {
                            // activationStatekeep is true for a new rule or when the activation
                            // state changed; true means the state is reapplied through
                            // SetRuleActivation below.
                            activationStatekeep = !(oldRule.ActivationState == rule.ActivationState);

                            bool sameAdminWho = false;
                            // Who lists count as equal when both are empty, or when both are
                            // non-empty and each (Guid, Type) pair appears in the other.
                            // Duplicates are ignored. Example: old {A user} against new {A user, B
                            // group} is unequal, so authorizations are rewritten.
                            sameAdminWho = (oldRule.AdminAuthorizations == null || oldRule.AdminAuthorizations.Count == 0) && (rule.AdminAuthorizations == null || rule.AdminAuthorizations.Count == 0);

                            if (!sameAdminWho)
                            {
                                sameAdminWho = oldRule.AdminAuthorizations != null && oldRule.AdminAuthorizations.Count > 0 
                                    && rule.AdminAuthorizations != null && rule.AdminAuthorizations.Count > 0 
                                    && oldRule.AdminAuthorizations.All(m => rule.AdminAuthorizations.Any(m2 => m.Guid == m2.Guid && m.Type == m2.Type)) 
                                    && rule.AdminAuthorizations.All(m => oldRule.AdminAuthorizations.Any(m2 => m.Guid == m2.Guid && m.Type == m2.Type));
                            }
                            rule.AdminAuthorizationsToBeSaved = !sameAdminWho;
                            // An existing rule keeps its stored priority, so the Count + 1
                            // placeholder only applies to new rules.
                            rule.Priority = oldRule.Priority;
                        }
                        else
                        {
                            // A new rule always gets its authorizations written.
                            rule.AdminAuthorizationsToBeSaved = true;
                        }
                        if (activationStatekeep)
                        {
                            newRuleActivationState = rule.ActivationState;
                            // The rule is stored disabled, and SetRuleActivation is then called
                            // with the requested state as target.
                            rule.ActivationState = ERuleActivationState.EDISABLED;
                        }
                        rule.LastTimeModified = DateTime.Now;
                        rule.ToBeSaved = true;
                        if (oldRule != null)
                        {
                            // The new object takes the old rule's position in the list, so list
                            // order is kept.
                            mRules[mRules.IndexOf(oldRule)] = rule;
                        }
                        else
                        {
                            mRules.Add(rule);
                        }
                        if (activationStatekeep)
                        {
                            SetRuleActivation(appGuid, rule, newRuleActivationState, false, false, false, false, false, false);
                        }
                        mRules.RuleMoveToRank(rule.Guid, rank);
                        if (oldRule != null)
                        {
                            // For an existing rule the old whos are passed as removed whos, so
                            // users dropped from the rule are notified. The current whos are
                            // collected inside ApplyAdminRuleChanges because ToBeSaved is set.
                            mRules = ApplyAdminRuleChanges(appGuid, rule.UserGuid, oldRule.AdminAuthorizations, true);
                        }
                        else
                        {
                            mRules = ApplyAdminRuleChanges(appGuid, rule.UserGuid, rule.AdminAuthorizations, true);
                        }
                        if (mRules != null)
                        {
                            mResult.Result = mRules.ToArray();
                        }
                        else
                        {
                            // A null list back from ApplyAdminRuleChanges is reported as
                            // BAD_RULES.
                            mResult.ErrorMessage = EError.BAD_RULES.ToString();
                        }
                    }
                    catch (Exception ex)
                    {
                        CLogger.Error(ex);
                        mResult.ErrorMessage = EError.EXCEPTION.ToString();
                    }
                    finally
                    {
                        // Logs the cache ID before the mutex is released.
                        CLogger.Info("TWS_Apps_ws_rule_CController_UnLockRulesCache_1" + CRulesCache.GetID(appGuid, rule.UserGuid));
                        mutex.ReleaseMutex();
                    }
                }
            }
            else
            {
                mResult.ErrorMessage = EError.RULE_NOT_FOUND.ToString();
            }
            return mResult;
        }

        /// <summary>
        /// Reads admin rules for this user guid and application straight from the database,
        /// bypassing the cache, and returns them sorted. Returns null when none match, when
        /// guidUser is not a valid guid, or on any error.
        /// </summary>
        private CRules LoadUserAdminRules(string appGuid, string guidUser)
        {
            CRules rules = null;
            IEnumerable<CRule> dbRules = null;
            CLogger.Info("CRulesController_GetRulesForUser", appGuid, guidUser);
            try
            {
                var guidUserasGuid = new Guid(guidUser);
                // The query is deferred; each ToList below runs it.
                dbRules = CContext.Database.Queryable<CRule>().Where(crule => crule.UserGuid == guidUser && crule.ApplicationGuid == appGuid && crule.RuleType == ERuleType.EADMINRULES);
                if (dbRules != null && dbRules.ToList().Count > 0)
                {
                    CLogger.Info("CRulesController_GetRulesForUser_count");
                    rules = new CRules(guidUser, dbRules.ToList(), EUserType.EUNKNOWN);
                }
                if (rules != null)
                {
                    rules.Sort(RuleComparer);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
            return rules;
        }

        /// <summary>
        /// Returns the cached admin rules for the key under the mutex. Unlike SaveAdminRule, an
        /// exception is reported with its message rather than the EXCEPTION name.
        /// </summary>
        public CResult<CRule[]> GetAdminRules(string appGuid, string guidDomain)
        {
            CResult<CRule[]> mResult = new CResult<CRule[]>();
            CRules mRules = null;
            using (Mutex mutex = CMutex.CreateOpenMutex(CRulesCache.MUTEX_RULES + CRulesCache.GetID(appGuid, guidDomain)))
            {
                mutex.WaitOne();
                try
                {
                    mRules = GetCachedRules(appGuid, guidDomain, ERuleType.EADMINRULES, false);
                    if (mRules != null)
                    {
                        mResult.Result = mRules.ToArray();
                    }
                    else
                    {
                        mResult.ErrorMessage = EError.BAD_RULES.ToString();
                    }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                    mResult.ErrorMessage = ex.Message;
                }
                finally
                {
                    CLogger.Info("TWS_Apps_ws_rule_CController_UnLockRulesCache_1" + CRulesCache.GetID(appGuid, guidDomain));
                    mutex.ReleaseMutex();
                }
            }
            return mResult;
        }

        /// <summary>
        /// Changes one rule's activation state, then commits through ApplyAdminRuleChanges. An
        /// unknown guidRule leaves the rules untouched and still returns the current list.
        /// </summary>
        public CResult<CRule[]> SetAdminActivationState(string appGuid, string guidDomain, string guidRule, ERuleActivationState state)
        {
            CResult<CRule[]> mResult = new CResult<CRule[]>();
            CRules mRules = null;
            using (Mutex mutex = CMutex.CreateOpenMutex(CRulesCache.MUTEX_RULES + CRulesCache.GetID(appGuid, guidDomain)))
            {
                mutex.WaitOne();
                try
                {
                    mRules = GetCachedRules(appGuid, guidDomain, ERuleType.EADMINRULES, false);
                    if (mRules != null)
                    {
                        CRule rule = mRules.GetRuleByGuid(guidRule);
                        if (rule != null)
                        {
                            SetRuleActivation(appGuid, rule, state, false, false, false, false, false, false);
                            // Passing the rule's own whos as removed whos ensures its users are
                            // signalled even when the rule's flags alone would not trigger it.
                            mRules = ApplyAdminRuleChanges(appGuid, guidDomain, rule.AdminAuthorizations, true);
                        }
                    }
                    if (mRules != null)
                    {
                        mResult.Result = mRules.ToArray();
                    }
                    else
                    {
                        mResult.ErrorMessage = EError.BAD_RULES.ToString();
                    }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                    mResult.ErrorMessage = ex.Message;
                }
                finally
                {
                    CLogger.Info("TWS_Apps_ws_rule_CController_UnLockRulesCache_1" + CRulesCache.GetID(appGuid, guidDomain));
                    mutex.ReleaseMutex();
                }
            }
            return mResult;
        }

        /// <summary>
        /// Deletes every cached admin rule for the key and notifies all users who held any of them.
        /// Whos are gathered before deletion so they are still available when ApplyAdminRuleChanges
        /// signals.
        /// </summary>
        public CResult<CRule[]> DeleteAdminRules(string appGuid, string guidDomain)
        {
            CResult<CRule[]> mResult = new CResult<CRule[]>();
            CRules mRules = null;
            using (Mutex mutex = CMutex.CreateOpenMutex(CRulesCache.MUTEX_RULES + CRulesCache.GetID(appGuid, guidDomain)))
            {
                mutex.WaitOne();
                try
                {
                    mRules = GetCachedRules(appGuid, guidDomain, ERuleType.EADMINRULES, false);
                    if (mRules != null)
                    {
                        List<CMiniData> adminWhos = new List<CMiniData>();
                        // AddRange throws on a rule whose AdminAuthorizations is null; the catch
                        // then returns that exception's message.
                        mRules.ForEach(m => adminWhos.AddRange(m.AdminAuthorizations));
                        mRules.ForEach(m => DeleteAdminRule(appGuid, guidDomain, m.Guid, true));
                        mRules = ApplyAdminRuleChanges(appGuid, guidDomain, adminWhos, true);
                    }
                    if (mRules != null)
                    {
                        mResult.Result = mRules.ToArray();
                    }
                    else
                    {
                        mResult.ErrorMessage = EError.BAD_RULES.ToString();
                    }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                    mResult.ErrorMessage = ex.Message;
                }
                finally
                {
                    CLogger.Info("TWS_Apps_ws_rule_CController_UnLockRulesCache_1" + CRulesCache.GetID(appGuid, guidDomain));
                    mutex.ReleaseMutex();
                }
            }
            return mResult;
        }

        /// <summary>
        /// Public entry that calls the four-argument overload with false; DeleteAdminRules uses the
        /// same overload with true.
        /// </summary>
        public CResult<CRule[]> DeleteAdminRule(string appGuid, string guidDomain, string guidRule)
        {
            return DeleteAdminRule(appGuid, guidDomain, guidRule, false);
        }
    }
}
