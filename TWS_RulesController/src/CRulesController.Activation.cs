/*
 * Decides and applies the activation state of call-forwarding rules for a user, reconciling it
 * with conflicting rules and, where the rule calls for it, with PBX forward conditions.
 * SetActivationState holds a per-application, per-user mutex while it loads the cached rules,
 * keeps the active profile's rule list in step and calls SetRuleActivation. SetRuleActivation
 * adjusts the requested state through CorrectActivationStateCauseOfPresenceComponentSettings,
 * which counts conflicting active rules by presence priority and forward type. It then pushes the
 * forward change to the PBX, either directly under a lock or through the activation queue. When a
 * rule ends below full activation and no conflict remains,
 * EnableUserRulesCauseConflictedRuleDisabled re-activates matching CAL rules by calling
 * SetRuleActivation again. FormatRuleToSendB separately normalises a rule's date, hour and day
 * filter fields.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Concurrent;
using RaldaNo;
using DorsaLix;
using TWS_Interfaces;
using TWS_Logger;
using TWS_Context;
using LOGGER = TWS_Logger.CLogger;

namespace TWS_RulesController
{
    public partial class CRulesController : IRulesController
    {
        // Permet de lister ou plus exactement de compter les règles RUL actives ou restées actives
        private bool                                    IsThereAnyConflictedRuleAlreadyActive(string userGuid, string appGuid, CRuleInstant ruleInstantObj, EForwardType fwdType)
        {
            // Returns true as soon as one presence level at or above the rule's priority has a
            // conflicting active rule for the same forward type. SetRuleActivation uses it to
            // decide whether disabling a rule may let other CAL rules be re-enabled. An appGuid
            // that is neither PHP nor RUL leaves the count at 0, so the answer is false.
            bool                                        isThereAnyConflict = false;
            int                                         myCount = 0;
            // The list covers presences of higher or equal priority than the instant's InstantInt.
            // It can be null or empty, which sends control to the special InstantInt == 0 case
            // below.
            EPresenceType[]                             myPresences = CRuleRangeDate.GetPresencesTopAndSamePriorityThan(ruleInstantObj.InstantInt);

            if (myPresences != null && myPresences.Length > 0)
            {
                // myCount is overwritten on each pass, and the break keeps the first positive
                // value. Without the break, a later presence with no conflict would reset the
                // count to 0 and hide the conflict.
                foreach (EPresenceType myPresence in myPresences)
                {
                    if (appGuid == CTwsApplicationsGuids.PHP)
                        myCount = CountPHPConflictedPHPUserRulesActiveByPresenceAndForward(userGuid, myPresence, fwdType, ruleInstantObj);
                    else if (appGuid == CTwsApplicationsGuids.RUL)
                        myCount = CountPHPConflictedRULUserRulesActiveByPresenceAndForward(userGuid, myPresence, fwdType, ruleInstantObj);
                    if (myCount > 0)
                        break;
                }
            }
            else if (ruleInstantObj.InstantInt == 0 && appGuid == CTwsApplicationsGuids.RUL)
            {
                myCount = CountPHPConflictedRULUserRulesActiveByPresenceAndForward(userGuid, EPresenceType.ALWAYS, fwdType, ruleInstantObj);
            }
            if (myCount > 0)
                isThereAnyConflict = true;
            return isThereAnyConflict;
        }
        /// <summary>
        /// Prise en compte des composants lors de l'activation des rules
        /// </summary>
        private ERuleActivationState                    CorrectActivationStateCauseOfPresenceComponentSettings(
                                                                string guidUser,
                                                                string ruleGuid,
                                                                string ruleApp,
                                                                CRuleInstant instant,
                                                                ERuleActivationState activationState,
                                                                EForwardType fwdType,
                                                                bool masterRights,
                                                                bool isDateFiltered = false,
                                                                bool treatLikeAStartupRule = false)
        {
            // Works on a copy of the requested state, so the caller's argument stays as it was for
            // the branch tests below. Two input states are reworked here:
            // ENABLED_WITH_FORWARD_TO_VOICEMAIL, which may be downgraded when a conflict exists,
            // and ENABLED_NO_FORWARD_TO_VOICEMAIL, which may be promoted, disabled or downgraded.
            // Any other state is returned unchanged.
            ERuleActivationState                        activationState_ = activationState;

            if (activationState == ERuleActivationState.ENABLED_WITH_FORWARD_TO_VOICEMAIL)
            {
                //Cherche l'ensemble des présences valables par niveau de priorité des composants jusqu'au code temporel d'un composant presence courant 
                EPresenceType[] presences = ((ruleApp == CTwsApplicationsGuids.PHP) ? CRuleRangeDate.GetPresencesTopPriorityThan(instant.InstantInt) : CRuleRangeDate.GetPresencesTopAndSamePriorityThan(instant.InstantInt));
                // isTopPriority marks a conflict found at the ALWAYS level. hasFoundAOne marks a
                // conflict at any level. Both currently lead to the same
                // DISABLED_NO_FORWARD_TO_VOICEMAIL state.
                bool                                                        isTopPriority = false;
                bool                                                        hasFoundAOne = false;
                int                                                         myCount = 0;

                if (presences != null && presences.Length > 0)
                {
                    // The scan stops at the first presence with a positive count, so at most one
                    // presence decides the outcome.
                    foreach (EPresenceType currentPres in presences)
                    {
                        if (ruleApp == CTwsApplicationsGuids.PHP)
                            myCount = CountPHPConflictedPHPUserRulesActiveByPresenceAndForward(guidUser, currentPres, fwdType, instant);
                        else if (ruleApp == CTwsApplicationsGuids.RUL)
                            myCount = CountPHPConflictedRULUserRulesActiveByPresenceAndForward(guidUser, currentPres, fwdType, instant);
                        if (myCount > 0)
                        {
                            if (currentPres == EPresenceType.ALWAYS)
                                isTopPriority = true;
                            hasFoundAOne = true;
                            break;
                        }
                    }
                }
                else if (instant.InstantInt == 0 && ruleApp == CTwsApplicationsGuids.RUL)
                {
                    // This fallback mirrors IsThereAnyConflictedRuleAlreadyActive: a RUL rule
                    // whose InstantInt is 0 is only tested against ALWAYS rules.
                    myCount = CountPHPConflictedRULUserRulesActiveByPresenceAndForward(guidUser, EPresenceType.ALWAYS, fwdType, instant);
                    if (myCount > 0)
                        isTopPriority = true;
                }
                LOGGER.Debug("FONCTION SITUATION DE CONFLIT RULE '{1}' :: IS_TOP_PRIO {2} :: (ApplyActivationState 'DISABLED_NO_FORWARD_TO_VOICEMAIL' IF MASTER_RIGHTS {3}) VS (ACTIVATE {0})", ruleGuid, instant, activationState_, isTopPriority, hasFoundAOne);
                // Example: a PHP rule asked for ENABLED_WITH_FORWARD_TO_VOICEMAIL where a
                // higher-priority presence already has an active conflicting rule. The state
                // becomes DISABLED_NO_FORWARD_TO_VOICEMAIL.
                if (isTopPriority)
                {
                    activationState_ = ERuleActivationState.DISABLED_NO_FORWARD_TO_VOICEMAIL;
                }
                else if (hasFoundAOne)
                {
                    activationState_ = ERuleActivationState.DISABLED_NO_FORWARD_TO_VOICEMAIL;
                }
                // Other user rules are disabled only when the resulting state compares at or above
                // ENABLED_NO_FORWARD_TO_VOICEMAIL and the call is not treated as a startup rule. A
                // startup pass therefore computes the state without touching other rules.
                if ((int)activationState_ >= (int)ERuleActivationState.ENABLED_NO_FORWARD_TO_VOICEMAIL && !treatLikeAStartupRule)
                {
                    DisableUserRulesCauseCALRuleActivationByPresenceAndForwardType(guidUser, ruleGuid, ruleApp, activationState_, instant, fwdType);
                }
            }
            else if (activationState == ERuleActivationState.ENABLED_NO_FORWARD_TO_VOICEMAIL)
            {
                // An ENABLED_NO_FORWARD_TO_VOICEMAIL request is checked only against ALWAYS-level
                // rules with the same forward type. Any hit disables it outright.
                int                                                         myCount = 0;

                if (ruleApp == CTwsApplicationsGuids.PHP)
                {
                    myCount = CountPHPConflictedPHPUserRulesActiveByPresenceAndForward(guidUser, EPresenceType.ALWAYS, fwdType, instant);
                }
                else if (ruleApp == CTwsApplicationsGuids.RUL)
                {
                    myCount = CountPHPConflictedRULUserRulesActiveByPresenceAndForward(guidUser, EPresenceType.ALWAYS, fwdType, instant);
                }
                if (myCount > 0)
                {
                    activationState_ = ERuleActivationState.DISABLED_NO_FORWARD_TO_VOICEMAIL;
                }
                else
                {
                    // Without master rights, the current presence decides. If the contact is
                    // present at the instant now, the rule is promoted to
                    // ENABLED_WITH_FORWARD_TO_VOICEMAIL and re-run through this method. Otherwise
                    // it stays without forward.
                    if (!masterRights)
                    {
                        if (IsContactPresentAt(guidUser, instant, DateTime.Now, ""))
                        {
                            LOGGER.Info("Règle {0} : instant {1} applicable maintenant, état {2} --> réévaluation", ruleGuid, instant, activationState_);
                            activationState_ = ERuleActivationState.ENABLED_WITH_FORWARD_TO_VOICEMAIL;
                            // The recursive call enters the ENABLED_WITH_FORWARD_TO_VOICEMAIL
                            // branch, which never recurses, so the depth is at most one.
                            // treatLikeAStartupRule is passed as false, so that branch may disable
                            // other rules itself.
                            activationState_ = CorrectActivationStateCauseOfPresenceComponentSettings(guidUser, ruleGuid, ruleApp, instant, activationState_, fwdType, false, isDateFiltered, false);
                        }
                        else
                        {
                            activationState_ = ERuleActivationState.ENABLED_NO_FORWARD_TO_VOICEMAIL;
                        }
                    }
                    // An ENABLED_NO_FORWARD_TO_VOICEMAIL result with InstantInt 0 and no date
                    // filter is turned into DISABLED. For example, a non-date-filtered rule with
                    // InstantInt 0 and no conflict ends as DISABLED rather than enabled without
                    // forward.
                    if (activationState_ == ERuleActivationState.ENABLED_NO_FORWARD_TO_VOICEMAIL && instant.InstantInt == 0 && !isDateFiltered) //si pas ciblage précis
                        activationState_ = ERuleActivationState.DISABLED;
                    // Once the recursive path above has already settled on a forward state, this
                    // call does not run again, because it only fires when the state is still
                    // ENABLED_NO_FORWARD_TO_VOICEMAIL.
                    if (activationState_ == ERuleActivationState.ENABLED_NO_FORWARD_TO_VOICEMAIL && !treatLikeAStartupRule)
                    {
                        DisableUserRulesCauseCALRuleActivationByPresenceAndForwardType(guidUser, ruleGuid, ruleApp, activationState_, instant, fwdType);
                    }
                }
            }
            return activationState_;
        }
        public EError                                   EnableUserRulesCauseConflictedRuleDisabled(string appGuidAsk, string guidUser, string ruleGuid, string appGuid, CRuleInstant ruleInstantObj, EForwardType ruleFwdType)
        {
            // Re-enables CAL rules that had been held back by a rule that has just been disabled.
            // It chooses candidates by their forward type compared with the disabled rule's
            // forward type, and returns ERR_250_RULE_NOT_FOUND when no candidate exists.
            EError                                      errorCode = EError.NONE;
            IEnumerable<CRule>                          enabledRulesEnumerable = null;
            List<EForwardType>                          myRulesFwdTypePHPListConflict = null;
            List<EForwardType>                          myRulesFwdTypeRULListConflict = null;

            LOGGER.Info("Tenter d'activer une règle par rapport aux conflits provoqués par désactivation d'une autre règle user:{0} de l'appli:{1} pour le type transfert d'appel {2}", guidUser, appGuid, ruleFwdType.ToString());
            try
            {
                // Parses the user guid only to validate it. A null or malformed guid throws, which
                // the catch turns into ERR_UNKNOWN before any rule is touched.
                _ = new Guid(guidUser);
                CRules                                  rulesCAL = GetCachedRules(CTwsApplicationsGuids.CAL, guidUser, ERuleType.NONE, false);

                // For PHP, two lists are needed: forward types that conflict with PHP rules, and
                // RUL forward types of lower priority. For RUL, only the PHP types of higher
                // priority are used, and the RUL list stays null.
                if (appGuid == CTwsApplicationsGuids.PHP)
                {
                    myRulesFwdTypePHPListConflict = CRuleForwardAction.GetPHPForwardTypeListConflictPriorityCompareToPHP(ruleFwdType);
                    myRulesFwdTypeRULListConflict = CRuleForwardAction.GetRULForwardTypeListLowPriorityCompareToPHP(ruleFwdType);
                }
                else if (appGuid == CTwsApplicationsGuids.RUL)
                {
                    myRulesFwdTypePHPListConflict = CRuleForwardAction.GetPHPForwardTypeListTopPriorityCompareToRUL(ruleFwdType);
                }
                if (rulesCAL != null)
                {
                    // If a required list is null, or the application is neither PHP nor RUL, no
                    // query is built and the method falls through to ERR_250_RULE_NOT_FOUND.
                    if (appGuid == CTwsApplicationsGuids.PHP && myRulesFwdTypePHPListConflict != null && myRulesFwdTypeRULListConflict != null)
                    {
                        // The PHP case takes CAL rules in two groups: rules fully enabled whose
                        // forward type is in the RUL list, and rules enabled without forward whose
                        // forward type is in the PHP list.
                        enabledRulesEnumerable = rulesCAL.Where(x =>
                                                        x.ApplicationGuid == CTwsApplicationsGuids.CAL &&
                                                        ((x.ActivationState == ERuleActivationState.ENABLED_WITH_FORWARD_TO_VOICEMAIL && myRulesFwdTypeRULListConflict.Contains(x.ForwardType)) ||
                                                        (x.ActivationState == ERuleActivationState.ENABLED_NO_FORWARD_TO_VOICEMAIL && myRulesFwdTypePHPListConflict.Contains(x.ForwardType))));
                    }
                    else if (appGuid == CTwsApplicationsGuids.RUL && myRulesFwdTypePHPListConflict != null)
                    {
                        // The RUL case only takes fully enabled CAL rules whose forward type is in
                        // the PHP conflict list.
                        enabledRulesEnumerable = rulesCAL.Where(x =>
                                                        x.ApplicationGuid == CTwsApplicationsGuids.CAL &&
                                                        x.ActivationState == ERuleActivationState.ENABLED_WITH_FORWARD_TO_VOICEMAIL &&
                                                        myRulesFwdTypePHPListConflict.Contains(x.ForwardType));
                    }
                }
                // The query is deferred. ToList evaluates it once to count, and the foreach
                // evaluates it again, so rule states changed by SetRuleActivation during the loop
                // are read by that second evaluation.
                if (enabledRulesEnumerable != null && enabledRulesEnumerable.ToList().Count > 0)
                {
                    foreach (CRule enabledRule in enabledRulesEnumerable)
                    {
                        // Every candidate is processed for RUL. For PHP, a candidate is processed
                        // when its instant type differs from the given instant's presence type, or
                        // when the given instant's CompareTo returns true for the candidate's
                        // type, enum and custom value.
                        if (appGuid == CTwsApplicationsGuids.RUL ||
                            (appGuid == CTwsApplicationsGuids.PHP && (enabledRule.InstantType != ruleInstantObj.PresenceType ||
                            ruleInstantObj.CompareTo(enabledRule.InstantType, enabledRule.InstantEnum, enabledRule.InstantCustom))))
                        {
                            // A rule tied to a presence ordered after ALWAYS is re-requested as
                            // ENABLED_NO_FORWARD_TO_VOICEMAIL. Otherwise it is re-requested as
                            // ENABLED_WITH_FORWARD_TO_VOICEMAIL. SetRuleActivation then corrects
                            // that request against conflicts.
                            ERuleActivationState    enabledActivationStateForBackup = (enabledRule.InstantType > EPresenceType.ALWAYS ?
                                                        ERuleActivationState.ENABLED_NO_FORWARD_TO_VOICEMAIL : ERuleActivationState.ENABLED_WITH_FORWARD_TO_VOICEMAIL);

                            // Called without master rights, and each result is discarded. One
                            // rule's failure therefore does not stop the others, nor does it
                            // change this method's return code.
                            _ = SetRuleActivation(appGuidAsk, enabledRule, enabledActivationStateForBackup, false);
                        }
                    }
                }
                else
                {
                    //Pas de règle à activer
                    LOGGER.Info("Pas d'enabledRule à activer --> ERR_029_RULE_SAMEACTIVATIONSTATE");
                    errorCode = EError.ERR_250_RULE_NOT_FOUND;
                }
            }
            catch (Exception ex)
            {
                LOGGER.Error(ex);
                return EError.ERR_UNKNOWN;
            }
            return errorCode;
        }
        public CResult<CProfile>                        SetActivationState(string appGuid, string guidProfile, string guidUser, string guidRule, ERuleActivationState state)
        {
            // profileIsActive starts as true and is cleared once the target profile proves not to
            // be the user's active one. The mutex id combines a fixed prefix with the cache id of
            // the application and user, so concurrent calls for the same pair run one at a time.
            CResult<CProfile>                           result = new CResult<CProfile>();
            CRules                                      rules = null;
            bool                                        profileIsActive = true;
            string                                      mutexId = CTwsMutexId.RULCONTROLLER_APPGUID_PREFIX + CRulesCache.GetID(appGuid, guidUser);

            using (var myMutex = CMutex.CreateOpenMutex(mutexId))
            {
                // WaitOne blocks until the mutex is held. The finally block releases it on every
                // path, including exceptions, before the using block disposes it.
                myMutex.WaitOne();
                try
                {
                    rules = GetCachedRules(appGuid, guidUser, ERuleType.NONE, false);
                    if (rules != null)
                    {
                        CRule rule = rules.GetRuleByGuid(guidRule);
                        if (rule != null)
                        {
                            // The user's active profile is stored on the rule set so later steps
                            // and SyncProfileRules see it. An empty guidProfile defaults to it.
                            CProfile myActiveProfile = CContext.Controllers.User.GetActiveProfile(rule.UserGuid);
                            rules.ProfileActive = myActiveProfile;
                            if (string.IsNullOrWhiteSpace(guidProfile) && myActiveProfile != null)
                                guidProfile = myActiveProfile.Guid;
                            // Example: the active profile is P. With guidProfile empty, it becomes
                            // P and profileIsActive stays true. With guidProfile Q,
                            // profileIsActive becomes false, and the rule is not activated, only
                            // linked or unlinked.
                            if (myActiveProfile == null || myActiveProfile.Guid != guidProfile)
                                profileIsActive = false;
                            // Profile links and activation are changed only when the rule set
                            // allows creation with admin rule parameters. Without that, the method
                            // only syncs and returns the profile.
                            if (rules.IsUserAuthorizedToCreateWithAdminRuleParameter)
                            {
                                // Disabling unlinks the rule from the profile in storage. The
                                // in-memory active profile is updated only when storage succeeded
                                // and the profile is the active one.
                                if (!string.IsNullOrWhiteSpace(guidProfile) && state == ERuleActivationState.DISABLED)
                                {
                                    EError er = CContext.Controllers.User.RemoveRuleFromProfile(guidUser, guidProfile, guidRule);
                                    if (er == EError.NONE && profileIsActive && rules.ProfileActive.RulesGuids != null && rules.ProfileActive.RulesGuids.Contains(guidRule))
                                        rules.ProfileActive.RulesGuids.Remove(guidRule);
                                } 
                                else if (!string.IsNullOrWhiteSpace(guidProfile) && state > ERuleActivationState.DISABLED)
                                {
                                    // Any state above DISABLED links the rule to the profile. The
                                    // in-memory list is created when missing, and the guid is
                                    // added only once, so it holds no duplicates.
                                    EError er = CContext.Controllers.User.AddRuleToProfile(guidUser, guidProfile, guidRule);
                                    if (er == EError.NONE && profileIsActive)
                                    {
                                        if (rules.ProfileActive.RulesGuids == null)
                                            rules.ProfileActive.RulesGuids = new List<string>();
                                        if (!rules.ProfileActive.RulesGuids.Contains(guidRule))
                                            rules.ProfileActive.RulesGuids.Add(guidRule);
                                    }
                                }
                                if (profileIsActive)
                                {
                                    // A plain PHP rule that should play in the softphone, for a
                                    // user without authorized guids, is relabelled as RUL before
                                    // activation. SetRuleActivation then does not treat it as a
                                    // PHP rule for the PBX step unless PBX activation is forced
                                    // for the user.
                                    if (rule.ApplicationGuid == CTwsApplicationsGuids.PHP && rule.RuleType == ERuleType.NONE && rules.RuleShouldBePlayedInSoftphone && !HasAuthorizedGuids(rules.UserGuid))
                                        rule.ApplicationGuid = CTwsApplicationsGuids.RUL;
                                    // Called with master rights off and no multiple, device-change
                                    // or inactivity flags. forcePBXActivation comes from the
                                    // user's rule set.
                                    EError activateEr = SetRuleActivation(appGuid, rule, state, false, false, false, false, false, rules.ForcePBXActivationForUser);
                                    if (activateEr != EError.NONE)
                                    {
                                        result.ErrorMessage = activateEr.ToString();
                                    }
                                    if (activateEr == EError.NONE)
                                    {
                                        // Saving happens only after a successful activation, and
                                        // it replaces rules with the saved set. A null result
                                        // skips the profile sync below.
                                        rules = SaveUserRules(appGuid, guidProfile, guidUser, profileIsActive);
                                    }
                                    else if (activateEr == EError.ERR_029_RULE_SAMEACTIVATIONSTATE)
                                    {
                                        // ERR_029 on a disable leaves the rule as it was, so the
                                        // profile link removed earlier is restored to keep profile
                                        // and rule consistent.
                                        if (!string.IsNullOrWhiteSpace(guidProfile) && state == ERuleActivationState.DISABLED)
                                        {
                                            //on remet la relation entre la règle et le profil
                                            EError er = CContext.Controllers.User.AddRuleToProfile(guidUser, guidProfile, guidRule);
                                        }
                                    }
                                }
                            }
                            if (rules != null)
                            {
                                // Runs whenever rules is still non-null, including when no
                                // activation was attempted. The synced profile is the result
                                // returned to the caller.
                                result.Result = SyncProfileRules(guidProfile, rules, profileIsActive);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    LOGGER.Error(ex);
                    result.ErrorMessage = ex.Message;
                }
                finally
                {
                    // The release sits in finally so that an exception in the rule or profile
                    // calls cannot leave the mutex held and block later calls for the same
                    // application and user.
                    LOGGER.Info("ReleaseMutex for " + CRulesCache.GetID(appGuid, guidUser));
                    myMutex.ReleaseMutex();
                }
            }
            LOGGER.Info("ReleaseMutex - END");
            return result;
        }
        private void                                    AddOrUpdateRuleRefreshingForwardsCache(ERuleActivationState state, string number, int fwd, string guidUser)
        {
            // An entry is skipped when one with the same state, number, forward condition and user
            // is already in the activation queue. Repeated requests in a multiple activation
            // therefore queue the PBX change once.
            if (!GetActivationQueue().Any(x => x.Item1 == state && x.Item2 == number && x.Item3 == fwd && x.Item4 == guidUser))
            {
                GetActivationQueue().Enqueue(Tuple.Create(state, number, fwd, guidUser));
            }
        }
        /// <summary>
        /// Essai d'activation d'une règle et de ses effets de bords sur les autres règles déjà actives
        /// </summary>
        public EError                                   SetRuleActivation(string appGuidAsk, CRule rule, ERuleActivationState activationState, bool masterRights, bool isAMultipleActivation = false, bool noPbxActivation = false, bool isCurrentDeviceChanged = false, bool isInactivityPresenceActivation = false, bool forcePBXActivation = false)
        {
            // Returns NONE on success, ERR_027 when the rule is already in the resulting state,
            // ERR_501 for a specific PHP failure, or the PBX call's error. The requested state may
            // be rewritten several times before it is applied: by instant type, by conflict
            // correction, by date applicability and by target number.
            EError                                      errorCode = EError.NONE;
            bool                                        isAPHPRule = false;
            bool                                        isApplicableAtStart = false;
            bool                                        isTarget = false;
            string                                      targetNumber = "";
            CRuleInstant                                ruleInstant = null;

            if (rule != null)
            {
                string                                  guidUser = rule.UserGuid;

                // A rule needs a user guid unless it applies to a whole company or domain.
                // Otherwise ERR_025_DBGUID_NO_OPERATOR_OR_AGENT is returned.
                if (!string.IsNullOrEmpty(guidUser) || rule.RuleType == ERuleType.IS_COMPLETE_COMPANY || rule.RuleType == ERuleType.IS_COMPLETE_DOMAIN)
                {
                    try
                    {
                        if (rule.ApplicationGuid == CTwsApplicationsGuids.PHP)
                            isAPHPRule = true;
                        LOGGER.Info("Essai d'activation de {0} (user:{1}) dans l'état {2}-->{3} (présence:{4}-{5}, app:{6}, isAPHPRule:{7})", rule.Guid, rule.UserGuid, rule.ActivationState.ToString(), activationState, rule.InstantType, rule.InstantEnum, rule.ApplicationGuid, isAPHPRule);
                        // ruleInstant is used for conflict checks and logging. It is rebuilt here
                        // from the rule's instant fields, so the override below does not change
                        // the rule itself.
                        ruleInstant = new CRuleInstant(rule.InstantType, rule.InstantEnum, rule.InstantCustom);

                        // During an inactivity-driven activation, a custom WORK presence rule is
                        // evaluated as ALWAYS. Conflicts are then counted at the ALWAYS level.
                        if (ruleInstant.CompareTo(EPresenceType.CUSTOM, nameof(ETWSState.WORK), "") && isInactivityPresenceActivation)
                        {
                            LOGGER.Info("Overide de la règle Present/Absent par ALWAYS pour inactivité");
                            ruleInstant = new CRuleInstant(EPresenceType.ALWAYS, "", "");
                        }
                        if (activationState >= ERuleActivationState.ENABLED_NO_FORWARD_TO_VOICEMAIL)
                        {
                            // Domain-wide rules are only corrected when CAL asks for them.
                            // Otherwise their requested state is kept as given.
                            if (rule.RuleType != ERuleType.IS_COMPLETE_DOMAIN || appGuidAsk == CTwsApplicationsGuids.CAL)
                            {
                                // A rule tied to a presence ordered after ALWAYS starts as enabled
                                // without forward, unless this is an inactivity activation. The
                                // correction step may then promote it if the contact is present
                                // now.
                                if (rule.InstantType > EPresenceType.ALWAYS && !isInactivityPresenceActivation)
                                    activationState = ERuleActivationState.ENABLED_NO_FORWARD_TO_VOICEMAIL;
                                // The startup flag is left at its default of false, so the
                                // correction may also disable other user rules.
                                activationState = CorrectActivationStateCauseOfPresenceComponentSettings(rule.UserGuid,
                                                rule.Guid,
                                                rule.ApplicationGuid,
                                                ruleInstant,
                                                activationState,
                                                rule.ForwardType,
                                                masterRights,
                                                rule.IsDateFiltered);
                                // For date-filtered RUL rules, the current time refines the
                                // result. A full forward outside the rule's dates drops to
                                // ENABLED_NO_FORWARD_TO_VOICEMAIL, and an ALWAYS rule without
                                // forward is promoted when applicable now.
                                if (activationState == ERuleActivationState.ENABLED_WITH_FORWARD_TO_VOICEMAIL &&
                                        rule.ApplicationGuid == CTwsApplicationsGuids.RUL &&
                                        rule.IsDateFiltered)
                                {
                                    if (!CRuleIsApplicable.IsApplicableForTheInstant(rule, DateTime.Now))
                                        activationState = ERuleActivationState.ENABLED_NO_FORWARD_TO_VOICEMAIL;
                                }
                                else if (rule.InstantType == EPresenceType.ALWAYS && activationState == ERuleActivationState.ENABLED_NO_FORWARD_TO_VOICEMAIL &&
                                            rule.ApplicationGuid == CTwsApplicationsGuids.RUL && rule.IsDateFiltered)
                                {
                                    if (CRuleIsApplicable.IsApplicableForTheInstant(rule, DateTime.Now))
                                        activationState = ERuleActivationState.ENABLED_WITH_FORWARD_TO_VOICEMAIL;
                                }
                            }
                        }
                        // When the forward number is the agent placeholder, it is resolved. If it
                        // resolves to the user's own device number, isTarget caps the state at
                        // ENABLED_NO_FORWARD_TO_VOICEMAIL, so no PBX forward is switched on.
                        if (rule.ForwardNumber == ETWSGlobalName.NUMERO_6_AGENT.ToString())
                        {
                            targetNumber = ResolveVmAndOutNumber(rule.DomainGuid, rule.UserGuid, rule.ForwardNumber);

                            CRules                      usersRules = GetCachedRules(CTwsApplicationsGuids.CAL, guidUser, ERuleType.NONE, false);

                            if (usersRules != null)
                                isTarget = (targetNumber == usersRules.UserDeviceNumber);
                        }
                        if (isTarget)
                            activationState = ERuleActivationState.ENABLED_NO_FORWARD_TO_VOICEMAIL;
                        LOGGER.Debug("{0} (user:{1}) : Activation de la règle {2} --> {3} (pres:{4}-{5}), noPbxActivation:{6}, isAPHPRule:{7}, forcePBXActivation:{8}, masterRights:{9}, isCurrentDeviceChanged:{10}", rule.Guid, rule.UserGuid, rule.ActivationState.ToString(), activationState, rule.InstantType.ToString(), rule.InstantEnum.ToString(), noPbxActivation, isAPHPRule, forcePBXActivation, masterRights, isCurrentDeviceChanged);
                        // The PBX is only touched for PHP rules or when forced, and never when
                        // noPbxActivation is set. Other rules change only their stored state.
                        if (!noPbxActivation && (isAPHPRule || forcePBXActivation))
                        {
                            if (string.IsNullOrEmpty(targetNumber))
                                targetNumber = ResolveVmAndOutNumber(rule.DomainGuid, rule.UserGuid, rule.ForwardNumber);
                            if (activationState == ERuleActivationState.ENABLED_WITH_FORWARD_TO_VOICEMAIL)
                            {
                                // The forward is sent when the rule is not already fully enabled,
                                // when master rights ask to re-send it, or when the current device
                                // changed.
                                if (rule.ActivationState != ERuleActivationState.ENABLED_WITH_FORWARD_TO_VOICEMAIL || (masterRights && rule.ActivationState == ERuleActivationState.ENABLED_WITH_FORWARD_TO_VOICEMAIL) || isCurrentDeviceChanged)
                                {
                                    int convertedPHPFwdForCondition = CRuleForwardAction.GetIntForwardCondition(rule.ForwardType);
                                    // A forward type that GetIntForwardCondition maps to -1 is not
                                    // sent to the PBX. isApplicableAtStart then stays false for
                                    // this branch.
                                    if (convertedPHPFwdForCondition != -1)
                                    {
                                        LOGGER.Info("Set PBX condition to ON on fwd:{0}-->{1}/{2}/{3} with VM ", rule.Guid, rule.UserGuid, rule.ForwardNumber, ruleInstant, rule.ForwardType.ToString());
                                        isApplicableAtStart = true;

                                        // In a multiple activation, the change is queued with the
                                        // resolved number instead of being sent, so numbers shared
                                        // by several rule changes can be processed together.
                                        if (isAMultipleActivation)//mise en attente de plusieurs activations dans le cache pour passer les numéros partageant les modifications de règles
                                        {
                                            AddOrUpdateRuleRefreshingForwardsCache(ERuleActivationState.ENABLED_WITH_FORWARD_TO_VOICEMAIL, targetNumber, convertedPHPFwdForCondition, guidUser);
                                        }
                                        else
                                        {
                                            // Locking the shared forward cache instance serialises
                                            // direct PBX forward changes within the process and
                                            // the cache updates that follow them.
                                            lock (CPBXForwardCache.Instance)
                                            {
                                                if (isCurrentDeviceChanged)
                                                {
                                                    // On a device change, the condition is first
                                                    // disabled on all devices. After success, the user
                                                    // is recorded in the cache and the code pauses 100
                                                    // ms before enabling the condition on the single
                                                    // target number.
                                                    errorCode = DisableForwardOnAll(rule.DomainGuid, rule.UserGuid, new int[] { convertedPHPFwdForCondition });
                                                    if (errorCode == EError.NONE)
                                                    {
                                                        CPBXForwardCache.Instance.Add(rule.UserGuid);
                                                        Thread.Sleep(100);
                                                    }
                                                }
                                                // errorCode holds the enable result, so a disable
                                                // error on the device-change path is overwritten
                                                // here.
                                                errorCode = EnableForwardOnSingle(rule.DomainGuid, rule.UserGuid, targetNumber, new int[] { convertedPHPFwdForCondition });
                                                if (errorCode == EError.NONE)
                                                {
                                                    CPBXForwardCache.Instance.Add(rule.UserGuid);
                                                }
                                                else if (errorCode == EError.ERR_029_RULE_SAMEACTIVATIONSTATE)
                                                {
                                                    //Pas d'actions si détection que cette règle est déjà active
                                                    isApplicableAtStart = false;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            //Deactivate
                            if (activationState != ERuleActivationState.ENABLED_WITH_FORWARD_TO_VOICEMAIL && rule.ActivationState == ERuleActivationState.ENABLED_WITH_FORWARD_TO_VOICEMAIL)
                            {
                                // Deactivation is sent only when the rule was fully enabled and
                                // the new state is anything else. This covers
                                // ENABLED_NO_FORWARD_TO_VOICEMAIL as well as the disabled states.
                                int convertedPHPFwdForCondition = CRuleForwardAction.GetIntForwardCondition(rule.ForwardType);
                                if (convertedPHPFwdForCondition != -1)
                                {
                                    LOGGER.Info("Set PBX condition to OFF on fwd:{0}-->{1}/{2}/{3}/{4}", rule.Guid, rule.UserGuid, ruleInstant, rule.ForwardType.ToString());
                                    isApplicableAtStart = true;

                                    if (isAMultipleActivation)//mise en attente de plusieurs activations dans le cache pour passer les numéros partageant les modifications de règles
                                    {
                                        // The queued disable entry carries targetNumber, which was
                                        // resolved above when it was empty.
                                        AddOrUpdateRuleRefreshingForwardsCache(ERuleActivationState.DISABLED, targetNumber, convertedPHPFwdForCondition, guidUser);
                                    }
                                    else
                                    {
                                        lock (CPBXForwardCache.Instance)
                                        {
                                            // Disabling goes to all of the user's devices, while
                                            // enabling targets only the resolved number.
                                            errorCode = DisableForwardOnAll(rule.DomainGuid, rule.UserGuid, new int[] { convertedPHPFwdForCondition });
                                            if (errorCode == EError.NONE)
                                            {
                                                CPBXForwardCache.Instance.Add(rule.UserGuid);
                                            }
                                            else if (errorCode == EError.ERR_029_RULE_SAMEACTIVATIONSTATE)
                                            {
                                                //Pas d'actions si détection que cette règle n'est pas encore active
                                                isApplicableAtStart = false;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // A device change on an already fully enabled rule would otherwise hit the
                        // same-state branch. Lowering the stored state makes the comparison below
                        // see a change, so the rule is re-flagged for saving with the PBX forward
                        // re-sent.
                        if (isCurrentDeviceChanged && rule.ActivationState == activationState && activationState == ERuleActivationState.ENABLED_WITH_FORWARD_TO_VOICEMAIL)
                            rule.ActivationState = ERuleActivationState.ENABLED_NO_FORWARD_TO_VOICEMAIL;

                        if (rule.ActivationState != activationState)
                        {
                            if (isAPHPRule)
                            {
                                // This applies when the PBX step was counted as applicable and
                                // errorCode is ERR_029. A fully enabled request on a
                                // presence-bound rule then falls back to enabling without forward
                                // through a recursive call with master rights, and the call
                                // returns ERR_501.
                                if (isApplicableAtStart && errorCode == EError.ERR_029_RULE_SAMEACTIVATIONSTATE)
                                {
                                    //La règle devait être active mais n'a pas pu être envoyé au PBX
                                    if (activationState == ERuleActivationState.ENABLED_WITH_FORWARD_TO_VOICEMAIL && rule.InstantType > EPresenceType.ALWAYS)
                                        _ = SetRuleActivation(appGuidAsk, rule, ERuleActivationState.ENABLED_NO_FORWARD_TO_VOICEMAIL, true);
                                    LOGGER.Info("Echec de la tentative d'éffectuer la règle --> return ERR_018_ATTEMPT_TO_ESTABLISH_THE_RULE_FAILED");
                                    errorCode = EError.ERR_501_ATTEMPT_TO_ESTABLISH_THE_RULE_FAILED;
                                }
                            }
                            if (errorCode != EError.NONE)
                                LOGGER.Info("Error SET PBX VM Condition State for this rule SetConditionForwardIsActive() --> errorCode:" + errorCode.ToString());
                            // Only a clean result updates the rule. ToBeSaved and LastTimeModified
                            // mark it for persistence, and SaveUserRules in SetActivationState
                            // writes it.
                            if (errorCode == EError.NONE)
                            {
                                rule.ActivationState = activationState;
                                LOGGER.Info("Activation OK --> A mettre à jour en DB");
                                rule.ToBeSaved = true;
                                rule.LastTimeModified = DateTime.Now;
                                // Other rules are re-enabled only when the new state is below full
                                // forward, the rule is not domain-wide unless CAL asked, this is
                                // not part of a multiple disable, and no conflicting rule is still
                                // active at the rule's priority.
                                if ((rule.RuleType != ERuleType.IS_COMPLETE_DOMAIN || appGuidAsk == CTwsApplicationsGuids.CAL) &&
                                        (!isAMultipleActivation || activationState != ERuleActivationState.DISABLED) &&
                                        //on met à jour l'état des autres règles:
                                        activationState < ERuleActivationState.ENABLED_WITH_FORWARD_TO_VOICEMAIL && !IsThereAnyConflictedRuleAlreadyActive(rule.UserGuid, rule.ApplicationGuid, ruleInstant, rule.ForwardType))
                                    _ = EnableUserRulesCauseConflictedRuleDisabled(appGuidAsk,
                                                                                            rule.UserGuid,
                                                                                            rule.Guid,
                                                                                            rule.ApplicationGuid,
                                                                                            ruleInstant,
                                                                                            rule.ForwardType);
                            }
                            else if (rule.RuleType != ERuleType.IS_COMPLETE_DOMAIN || appGuidAsk == CTwsApplicationsGuids.CAL)
                            {
                                // On failure, only ALWAYS rules still try to re-enable conflicting
                                // rules, under the same multiple-disable and conflict checks as
                                // the success path.
                                if (rule.InstantType == EPresenceType.ALWAYS && errorCode != EError.NONE)
                                {
                                    if ((!isAMultipleActivation || activationState != ERuleActivationState.DISABLED) && !IsThereAnyConflictedRuleAlreadyActive(rule.UserGuid, rule.ApplicationGuid, ruleInstant, rule.ForwardType))
                                    {
                                        _ = EnableUserRulesCauseConflictedRuleDisabled(appGuidAsk,
                                                                                                rule.UserGuid,
                                                                                                rule.Guid,
                                                                                                rule.ApplicationGuid,
                                                                                                ruleInstant,
                                                                                                rule.ForwardType);
                                    }
                                }
                            }
                        }
                        else
                        {
                            //même état d'activation
                            errorCode = EError.ERR_027_RULE_ALREADY_IN_THIS_STATE;
                            // Reaching this branch means the rule's stored state already equals
                            // the resulting state, which may differ from the state the caller
                            // asked for.
                            LOGGER.Info("Activation imposibble car même état d'activation --> return " + errorCode.ToString());
                        }
                        return errorCode;
                    }
                    catch (Exception ex)
                    {
                        // Any exception during correction or PBX calls is logged and turned into
                        // ERR_UNKNOWN. Changes already made to the rule or the PBX before the
                        // throw are not undone.
                        LOGGER.Error(ex);
                        return EError.ERR_UNKNOWN;
                    }
                }
                else
                    return EError.ERR_025_DBGUID_NO_OPERATOR_OR_AGENT;
            }
            else
                return EError.ERR_250_RULE_NOT_FOUND;
        }
        private void                                    FormatRuleToSendB(CRule rule)
        {
            // A rule without a date filter is widened to the full date, time and weekday range, so
            // receivers see explicit all-inclusive bounds.
            if (!rule.IsDateFiltered)
            {
                //Mapping widows utiles des dates et jours
                rule.DateStart = CRuleRangeDate.DateMin;
                rule.DateEnd = CRuleRangeDate.DateMax;
                rule.TimeStart = CRuleRangeDate.TimeMinInMSecond;
                rule.TimeEnd = CRuleRangeDate.TimeMaxInMSecond;
                rule.Days = CRuleRangeDate.GetAllDaysOfWeek();
            }
            else //tout autre règle
            {
                // The range flag is set when either date bound differs from the global minimum or
                // maximum. For example, a DateEnd before DateMax sets IsRangeDateFiltered even if
                // DateStart is DateMin.
                if (rule.DateEnd != CRuleRangeDate.DateMax || rule.DateStart != CRuleRangeDate.DateMin)
                {
                    rule.IsRangeDateFiltered = true;
                }
                else
                {
                    rule.IsRangeDateFiltered = false;
                }
                // The hour flag follows the same rule for the time bounds.
                if (rule.TimeEnd != CRuleRangeDate.TimeMaxInMSecond || rule.TimeStart != CRuleRangeDate.TimeMinInMSecond)
                {
                    rule.IsHourFiltered = true;
                }
                else
                {
                    rule.IsHourFiltered = false;
                }
                // A null Days list is replaced by all weekdays, so the day-filter test below
                // always sees a list.
                if (rule.Days == null)//pour les app qui n'utilisèrent pas encore cet attribut Days
                    rule.Days = CRuleRangeDate.GetAllDaysOfWeek();
                if (rule.Days != null)
                {
                    // The rule counts as unfiltered by day only when no entry is NONE and every
                    // weekday from GetAllDaysOfWeek is present. For example, a list missing
                    // Sunday, or one holding NONE, sets IsDayFiltered.
                    if (rule.Days.All(x => x != ERuleDaysOfWeek.NONE) && CRuleRangeDate.GetAllDaysOfWeek().All(x => rule.Days.Contains(x)))
                    {
                        rule.IsDayFiltered = false;
                    }
                    else
                    {
                        rule.IsDayFiltered = true;
                    }
                }
                else
                {
                    rule.IsDayFiltered = false;//pour les apps qui n'utilisèrent pas encore cet attribut Days
                }
            }
            // TimeStart and TimeEnd are added as seconds to today's date. For example, a TimeStart
            // of 3600 gives 01:00 today.
            rule.TimeStartDate = DateTime.Now.Date.AddSeconds(rule.TimeStart).ToLocalTime();
            rule.TimeEndDate = DateTime.Now.Date.AddSeconds(rule.TimeEnd).ToLocalTime();

            // Derives the short and origin forward types from the full forward type, and clears
            // the pending delete and save flags, so the rule goes out as neither to be deleted nor
            // to be saved.
            rule.ForwardTypeShort = CRuleForwardAction.GetForwardTypeShort(rule.ForwardType);
            rule.ForwardTypeOrigin = CRuleForwardAction.GetForwardTypeOrigin(rule.ForwardType);
            rule.ToBeDeleted = false;
            rule.ToBeSaved = false;
        }
    }
}
