/*
 * Manages user profiles and the rules tied to them: listing, saving, deleting and switching the
 * active profile, changing a profile's outgoing number, flagging admin rules for deletion and
 * choosing the rule a call script should play. Methods that change or read a user's cached rule
 * set lock a named system mutex, built from a decoded prefix plus CRulesCache.GetID for the
 * application and user or domain, and release it in a finally block. Profile records are read and
 * written through CContext.Controllers.User, and the returned profiles are filled with their rules
 * by GetUserRules or SyncProfileRules. Exceptions are caught and logged, and most methods report
 * them through the ErrorMessage of the returned CResult.
 */
using NativeCrypto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using TWS_Context;
using DorsaLix;
using TWS_Interfaces;
using RaldaNo;
using TWS_Logger;

namespace TWS_RulesController
{
    public partial class CRulesController : IRulesController
    {
        /// <summary>
        /// Flags one admin rule for deletion under the domain's mutex and returns the resulting
        /// rule list. If guidRule is not in the cache, the cached list comes back unchanged with no
        /// error. When deleteAllCase is true the rule is only flagged and the cached list is
        /// returned. Otherwise the list is re-ranked and ApplyAdminRuleChanges produces the
        /// returned list.
        /// </summary>
        public CResult<CRule[]> DeleteAdminRule(string appGuid, string guidDomain, string guidRule, bool deleteAllCase)
        {
            CResult<CRule[]> result = new CResult<CRule[]>();
            EError error = EError.NoError;
            CRules rules = null;
            // WaitOne has no timeout, so a caller blocks until whichever holder of the same cache
            // ID releases the mutex.
            using (Mutex mutex = CMutex.CreateOpenMutex(NativeBridge.DecodeResourceString(2484) + CRulesCache.GetID(appGuid, guidDomain)))
            {
                mutex.WaitOne();
                IComparer<CRule> sorter = new CRulesSorter();
                try
                {
                    rules = GetCachedRules(appGuid, guidDomain, ERuleType.Admin, false);
                    if (rules != null)
                    {
                        CRule rule = rules.GetRuleByGuid(guidRule);
                        if (rule != null)
                        {
                            // An activated rule is disabled before it is flagged; if disabling
                            // fails, the rule is not flagged and the method returns with no result
                            // and the error message.
                            if (rule.ActivationState == ERuleActivationState.Activated)
                            {
                                error = SetRuleActivation(appGuid, rule, ERuleActivationState.Disabled, true);
                            }
                            if (error == EError.NoError)
                            {
                                rule.ToBeDeleted = true;
                            }
                            if (error != EError.NoError)
                            {
                                CLogger.Info(NativeBridge.DecodeResourceString(5634), error.ToString());
                                result.ErrorMessage = error.ToString();
                                return result;
                            }
                            else if (!deleteAllCase)
                            {
                                // Sorting with CRulesSorter comes before the move, and moving to
                                // rank rules.Count sends the flagged rule after every other rule.
                                rules.Sort(0, rules.Count, sorter);
                                rules.RuleMoveToRank(rule.Guid, rules.Count);
                                // The list returned by ApplyAdminRuleChanges replaces the cached
                                // one, so a null return here reaches the GuidNotFound branch
                                // below.
                                rules = ApplyAdminRuleChanges(appGuid, rule.UserGuid, rule.AdminAuthorizations, true);
                            }
                        }
                    }
                    // Null here means either no cached admin rules or a null list from
                    // ApplyAdminRuleChanges; both are reported as GuidNotFound.
                    if (rules != null)
                    {
                        result.Result = rules.ToArray();
                    }
                    else
                    {
                        result.ErrorMessage = EError.GuidNotFound.ToString();
                    }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                    result.ErrorMessage = ex.Message;
                }
                finally
                {
                    CLogger.Info(NativeBridge.DecodeResourceString(2566) + CRulesCache.GetID(appGuid, guidDomain));
                    // Because the release sits in finally, it also runs after the early return on
                    // an activation error and after any exception.
                    mutex.ReleaseMutex();
                }
            }
            return result;
        }



        /// <summary>
        /// Returns the constant 0 and touches no state.
        /// </summary>
        public int RemotingTest()
        {
            return 0;
        }

        /// <summary>
        /// Replaces each profile returned by the user controller with the result of GetUserRules
        /// for the CAL application. The last argument is true only for the profile whose Guid
        /// matches the active profile. A null or empty profile list is returned as is.
        /// </summary>
        public CResult<CProfile[]> GetProfiles(string guidUser)
        {
            CResult<CProfile[]> result = new CResult<CProfile[]>();
            try
            {
                result.Result = CContext.Controllers.User.GetProfiles(guidUser);
                if (result.Result != null
                    && result.Result.Length > 0)
                {
                    // The active profile is fetched once before the loop; if it is null, no
                    // profile gets the active flag.
                    CProfile profileActive = CContext.Controllers.User.GetActiveProfile(guidUser);
                    for (int i = 0; i < result.Result.Length; i++)
                    {
                        result.Result[i] = GetUserRules(CTwsApplicationsGuids.CAL, result.Result[i].Guid, guidUser, profileActive != null && result.Result[i].Guid == profileActive.Guid);
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            CLogger.Info(NativeBridge.DecodeResourceString(2618));
            return result;
        }

        // compare the current rule with the rules already traited
        private int FindRuleIndex(string compareUserNumber, int index, string compareNumSVA, List<string>tbCallingUserNumbers, List<int>tbIndexs, List<string>tbCompareNumSVA)
        {
            // Treats the three lists as parallel columns and returns the first position where all
            // three match; it returns -1 if the lists are empty or differ in length. Example:
            // numbers ["100","200"], indexes [0,1], keys ["a","b"] searched with "200", 1, "b"
            // returns 1.
            int rtnValue = -1;
            if (tbCallingUserNumbers.Count > 0 && tbCallingUserNumbers.Count == tbIndexs.Count
                && tbCallingUserNumbers.Count == tbCompareNumSVA.Count)
            {
                for (int i = 0; i < tbCallingUserNumbers.Count; i++)
                {
                    if (tbCallingUserNumbers[i] == compareUserNumber && tbIndexs[i] == index &&
                        tbCompareNumSVA[i] == compareNumSVA)
                    {
                        rtnValue = i;
                        break;
                    }
                }
            }
            return rtnValue;
        }
 
         /// <summary>
         /// Reads the CAL Can rules for the user from the cache without taking the mutex and keeps
         /// every rule whose state is not Disabled. It returns null, never an empty array, when
         /// nothing matches or an exception occurs.
         /// </summary>
         public CRule[] GetUserRulesActivatedOnOutNumber(string guidUser)
        {
            string guidApplication = RaldaNo.CTwsApplicationsGuids.CAL;
            CLogger.Info(NativeBridge.DecodeResourceString(6290), guidUser);
            CRule[] rtnValue = null;
            CRules rules = null;
            IEnumerable<CRule> rulesByOutNumber = null;
            try
            {
                {
                    rules = GetCachedRules(guidApplication, guidUser, ERuleType.Can, false);
                }
                if (rules != null)
                {
                    rulesByOutNumber = rules.Where(x => x.ActivationState != ERuleActivationState.Disabled);
                } 

                // The filter is deferred, so each ToList call runs it again over the cached rules.
                if (rulesByOutNumber!=null && rulesByOutNumber.ToList().Count() > 0)
                {
                    rtnValue = rulesByOutNumber.ToList().ToArray();
                }
            }
            catch(Exception ex)
            {
                CLogger.Error(ex);
                rtnValue = null;
            }
            return rtnValue;
         }

        /// <summary>
        /// Sets a profile's outgoing number, saves it, and returns the profile with its rules. When
        /// guidProfile is the active profile and the number actually changes, every non-disabled
        /// rule is then re-activated, the user rules are saved, and the returned profile is rebuilt
        /// by SyncProfileRules.
        /// </summary>
        public CResult<CProfile> SetOutNumberInProfile(string guidUser, string guidProfile, string outNumber)
        {
            CResult<CProfile> result = new CResult<CProfile>();

            CProfile profile = null, profileToUpdate = null;
            bool changeOutNumber = false;
            bool oneRuleActivated = false;
            try
            {
                if (!string.IsNullOrEmpty(outNumber))
                {
                    profile = CContext.Controllers.User.GetActiveProfile(guidUser);
                    // An active profile whose number already equals outNumber also falls into the
                    // else branch, where the database copy is checked.
                    if ((profile.Guid == guidProfile) && (profile.OutNumber != outNumber))
                    {
                        changeOutNumber = true;
                        profileToUpdate = profile;
                    }
                    else
                    {
                        // A profile that belongs to another user yields GuidNotFound. Reusing the
                        // stored number yields RuleOutNumberAlreadyExist.
                        profileToUpdate = CContext.Database.Queryable<CProfile>().FirstOrDefault(x => x.Guid == guidProfile);
                        if (profileToUpdate != null && profileToUpdate.UserGuid != guidUser)
                        {
                            result.ErrorMessage = EError.GuidNotFound.ToString();
                        }
                        else if (profileToUpdate.OutNumber == outNumber)
                        {
                            result.ErrorMessage = EError.RuleOutNumberAlreadyExist.ToString();
                        }
                    }
                    // The save runs only when the checks above left result Ok, and its return
                    // value replaces result.
                    if (result.Ok)
                    {
                        profileToUpdate.OutNumber = outNumber;
                        result = CContext.Controllers.User.SaveProfile(guidUser, profileToUpdate);
                    }
                }
                else
                {
                    // A null or empty number is rejected before any profile is read, and nothing
                    // is saved.
                    result.ErrorMessage = EError.InvalidOutNumber.ToString();
                }

                // changeOutNumber is set only on the active-profile path, so other profiles skip
                // the rule re-activation.
                if (result.Ok && changeOutNumber)
                {
                    CRule[] ruleswithOutNumber = GetUserRulesActivatedOnOutNumber(guidUser);
                    for (int i = 0; ruleswithOutNumber != null && i < ruleswithOutNumber.Length; i++)
                    {
                        EError errorToSetRuleActivation = SetRuleActivation(RaldaNo.CTwsApplicationsGuids.CAL,
                            ruleswithOutNumber[i], ERuleActivationState.Activated, false, false, false, true);
                        // The flag is set even when activation fails. Each failure overwrites
                        // ErrorMessage, so only the last error is kept, and the loop goes on with
                        // the remaining rules.
                        oneRuleActivated = true;
                        if (errorToSetRuleActivation != EError.NoError)
                        {
                            result.ErrorMessage = errorToSetRuleActivation.ToString();
                        }
                    }
                    if (oneRuleActivated)
                    {
                        // The rules are saved before syncing, so the returned profile reflects the
                        // re-activated set.
                        CRules adminRules = SaveUserRules(RaldaNo.CTwsApplicationsGuids.CAL, guidProfile, guidUser, true);
                        result.Result = SyncProfileRules(guidProfile, adminRules, true
                            );
                    }
                    else
                    {
                        // With no non-disabled rules, the profile is simply reloaded with its
                        // rules.
                        result = GetUserRules(RaldaNo.CTwsApplicationsGuids.CAL, guidProfile, guidUser);
                    }
                }
                else
                {
                    // Reached for inactive profiles and for failures; on failure result keeps its
                    // error and is not reloaded.
                    if (result.Ok)
                    {
                        result = GetUserRules(RaldaNo.CTwsApplicationsGuids.CAL, guidProfile, guidUser);
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            CLogger.Info(NativeBridge.DecodeResourceString(2618));
            return result;
        }

        /// <summary>
        /// Switches the user's active profile under the CAL user mutex. If the target is not
        /// already active, every cached rule is deactivated, the profile is switched in the user
        /// controller, the new profile's rules are activated in CRulesSorter order, and pending
        /// changes are processed. The rules are then saved and re-read, and the result is built by
        /// SyncProfileRules. If the target is already active, only the sync step runs.
        /// </summary>
        public CResult<CProfile> SetActiveProfile(string guidUser, string guidProfile)
        {
            CResult<CProfile> result = new CResult<CProfile>();
            CProfile profileActive = null;
            IEnumerable<CRule> rules = null;
            CRules applicationRules = null;
            // Records that the user controller's SetActiveProfile has already run, so the catch
            // block knows whether a fallback switch is still needed.
            bool rulesReSolved = false;
            using (Mutex mutex = CMutex.CreateOpenMutex(NativeBridge.DecodeResourceString(2484) + CRulesCache.GetID(CTwsApplicationsGuids.CAL, guidUser)))
            {
                mutex.WaitOne();
                try
                {
                    profileActive = CContext.Controllers.User.GetActiveProfile(guidUser);
                    if (profileActive == null || profileActive.Guid != guidProfile)
                    {
                        applicationRules = GetCachedRules(RaldaNo.CTwsApplicationsGuids.CAL,
                                guidUser, RaldaNo.ERuleType.Can, false);
                        // Keeps the rule set in the cache during the deactivate, activate and save
                        // steps; it is cleared again after saving.
                        applicationRules.KeepRulesInCacheWhileAdminUpdateOrMultiUpdates = true;
                        if (applicationRules != null)
                        {
                            // Holding the activation queue lock makes the deactivation, the
                            // profile switch, the activation and the pending-change processing one
                            // step relative to other users of that queue.
                            lock (GetActivationQueue())
                            {
                                CResult<CProfile> profileSet = null;
                                // The old profile stays attached while its rules are deactivated
                                // and is replaced by the new one only after the switch succeeds.
                                applicationRules.ProfileActive = profileActive;
                                if (applicationRules.Count > 0)
                                    applicationRules.ToList().ForEach(DeactivateRule);
                                profileSet = CContext.Controllers.User.SetActiveProfile(guidUser, guidProfile);
                                rulesReSolved = true;
                                if (profileSet.Ok && profileSet.Result != null)
                                {
                                    applicationRules.ProfileActive = profileSet.Result;
                                    if (applicationRules.Count > 0
                                        && profileSet.Result.RulesGuids != null && profileSet.Result.RulesGuids.Count > 0)
                                    {
                                        IComparer<CRule> sorter = new CRulesSorter();
                                        // Only rules whose Guid is listed in the new profile are
                                        // activated, ordered by CRulesSorter; the query is
                                        // deferred and runs when ToList is called.
                                        rules = applicationRules.Where(x => profileSet.Result.RulesGuids.Contains(x.Guid)).OrderBy(p => p, sorter);
                                        if (rules != null && rules.ToList().Count > 0)
                                        {
                                            rules.ToList().ForEach(ActivateRule);
                                        }
                                    }
                                }
                                // Pending rule changes are processed even when the user controller
                                // refused the switch.
                                ProcessPendingRuleChanges(applicationRules, guidUser);
                            }
                            SaveUserRules(RaldaNo.CTwsApplicationsGuids.CAL, guidProfile, guidUser, true);
                            applicationRules = GetCachedRules(RaldaNo.CTwsApplicationsGuids.CAL,
                                guidUser, RaldaNo.ERuleType.Can, false);
                            if (applicationRules != null)
                            {
                                result.Result = SyncProfileRules(guidProfile, applicationRules, true);
                            }
                        }
                        // Clearing the flag comes after SaveUserRules and the reload, so the cache
                        // is not released while the rules are being saved.
                        applicationRules.KeepRulesInCacheWhileAdminUpdateOrMultiUpdates = false;
                    }
                    else if (profileActive != null && profileActive.Guid == guidProfile)
                    {
                        // The profile is already active, so no rule is touched; only the profile
                        // view is rebuilt from the cache.
                        result.Result = SyncProfileRules(guidProfile, GetCachedRules(RaldaNo.CTwsApplicationsGuids.CAL, guidUser, RaldaNo.ERuleType.Can, false), true);
                    }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                    result.ErrorMessage = ex.Message;
                    if (!rulesReSolved)
                    {
                        // If the failure happened before the profile was switched, the switch is
                        // retried without touching rules, and its result replaces the error
                        // result.
                        result = CContext.Controllers.User.SetActiveProfile(guidUser, guidProfile);
                    }
                }
                finally
                {
                    CLogger.Info(NativeBridge.DecodeResourceString(2566) + CRulesCache.GetID(CTwsApplicationsGuids.CAL, guidUser));
                    mutex.ReleaseMutex();
                }
            }
            CLogger.Info(NativeBridge.DecodeResourceString(2618));
            return result;
        }

        /// <summary>
        /// Returns the active profile with its rules, flagged as active. When the user has no
        /// active profile, Result is null and no error is set.
        /// </summary>
        public CResult<CProfile> GetActiveProfile(string guidUser)
        {
            CResult<CProfile> result = new CResult<CProfile>();
            try
            {
                result.Result = CContext.Controllers.User.GetActiveProfile(guidUser);
                if (result.Result != null)
                {
                    result.Result = GetUserRules(RaldaNo.CTwsApplicationsGuids.CAL, result.Result.Guid, guidUser, true);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            CLogger.Info(NativeBridge.DecodeResourceString(2618));
            return result;
        }

        /// <summary>
        /// Saves through the user controller, then reloads the profile with its rules. A save that
        /// returns no profile is passed back unchanged, including its error.
        /// </summary>
        public CResult<CProfile> SaveProfile(string guidUser, DorsaLix.CProfile profile)
        {
            CResult<CProfile> result = new CResult<CProfile>();
            try
            {
                result = CContext.Controllers.User.SaveProfile(guidUser, profile);
                if (result.Result != null)
                {
                    result = GetUserRules(RaldaNo.CTwsApplicationsGuids.CAL, result.Result.Guid, guidUser);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            CLogger.Info(NativeBridge.DecodeResourceString(2618));
            return result;
        }

        /// <summary>
        /// Deletes only a profile that exists, belongs to guidUser and is not the default one. If
        /// it is active, or the active profile cannot be read, the user is first switched to the
        /// default profile. The other cases set a decoded error message.
        /// </summary>
        public CResult DeleteProfile(string guidUser, string guidProfile)
        {
            CResult result = new CResult();
            try
            {
                CProfile profile = CContext.Database.Queryable<CProfile>().Where(x => x.Guid == guidProfile).FirstOrDefault();
                if (profile != null && profile.UserGuid == guidUser && !profile.IsDefault)
                {
                    CResult<CProfile> currentProfile = this.GetActiveProfile(guidUser);
                    if (currentProfile == null || !currentProfile.Ok || currentProfile.Result == null || currentProfile.Result.Guid == guidProfile)
                    {
                        // The result of this switch is not checked; deletion proceeds either way.
                        this.SetActiveProfile(guidUser, CContext.Controllers.User.GetDefaultProfile(guidUser).Guid);
                    }
                    result = CContext.Controllers.User.DeleteProfile(guidUser, guidProfile);
                }
                else if (profile.UserGuid != guidUser)
                {
                    result.ErrorMessage = NativeBridge.DecodeResourceString(6322);
                }
                else if (profile.IsDefault)
                {
                    result.ErrorMessage = NativeBridge.DecodeResourceString(6358);
                }
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            CLogger.Info(NativeBridge.DecodeResourceString(2618));
            return result;
        }

        /// <summary>
        /// Chooses the rule a call script should play for a CAL user under the user's mutex.
        /// Candidates are cached Can rules whose state is not Activated. When the active profile
        /// lists no rule guids, rules flagged ProfileActive are also dropped, and any guid in
        /// rulesToExclude is removed. The remaining rules are sorted by RuleComparer and passed to
        /// FindTheRule. With no candidates, Result stays null and no error is set.
        /// </summary>
        public CResult<CRule> FindTheRuleForRULScript(string guidUser, DateTime callDate, string caller, string caller2, ENumMapNumberType numMap, string[] rulesToExclude = null)
        {
            string guidApplication = RaldaNo.CTwsApplicationsGuids.CAL;
            CResult<CRule> rule = new CResult<CRule>();
            CRules applicationRules = null;
            IEnumerable<CRule> rules = null;
            bool noProfileRules = true;
            using (Mutex mutex = CMutex.CreateOpenMutex(NativeBridge.DecodeResourceString(2484) + CRulesCache.GetID(guidApplication, guidUser)))
            {
                mutex.WaitOne();
                try
                {
                    applicationRules = GetCachedRules(guidApplication, guidUser, ERuleType.Can, false);
                    // When the rules must be played in the softphone and the user has no
                    // authorized guids, SetRuleApplicationRulValue is applied to each cached rule
                    // object before filtering.
                    if (applicationRules.RuleShouldBePlayedInSoftphone && !HasAuthorizedGuids(applicationRules.UserGuid))
                        applicationRules.ForEach(RuleDelegateCache.Default.SetRuleApplicationRulValue);

                    ERuleActivationState activationState = ERuleActivationState.Activated;
                    if (applicationRules != null)
                    {
                        // noProfileRules is computed once and captured by the filter below, which
                        // decides whether ProfileActive rules are kept.
                        noProfileRules = applicationRules.ProfileActive == null ||
                            applicationRules.ProfileActive.RulesGuids == null || applicationRules.ProfileActive.RulesGuids.Count == 0;
                        rules = applicationRules.Where(x => !(noProfileRules && x.ProfileActive)
                        && x.ActivationState != activationState);
                    }
                    if (rules != null && rules.ToList().Count() > 0)
                    {
                        // Remove exclude rules
                        if (rulesToExclude != null && rulesToExclude.Length > 0)
                        {
                            List<string> guidExcludedRules = new List<string>(rulesToExclude);
                            rules = rules.Where(x => !guidExcludedRules.Contains(x.Guid)).ToList();
                        }
                        // The filtered rules are copied into a new CRules from a fresh list, so
                        // sorting reorders that copy and not the cached set.
                        applicationRules = new CRules(guidUser, rules.ToList(), EUserType.User);
                        applicationRules.Sort(RuleComparer);
                        rule.Result = applicationRules.FindTheRule(guidUser, callDate, caller, caller2, numMap);
                    }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                    rule.ErrorMessage = ex.Message;
                }
                finally
                {
                    CLogger.Info(NativeBridge.DecodeResourceString(2566) + CRulesCache.GetID(guidApplication, guidUser));
                    mutex.ReleaseMutex();
                }
            }
            CLogger.Info(NativeBridge.DecodeResourceString(2618));
            return rule;
        }
    }
}
