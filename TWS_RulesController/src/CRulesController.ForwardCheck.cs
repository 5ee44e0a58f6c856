/*
 * Reconciles a user's call-forwarding rules with the forwarding set on the user's PBX device, and
 * can also re-apply the rules of the user's active profile. Both locked entry points take a named
 * mutex built from the user's rules-cache ID. They read the cached user-created rules, keep those
 * listed in the active profile, and sort them by forward type. Each forward slot of the rules is
 * then encoded as "index;number" and compared slot by slot with the PBX values; a rule is
 * disabled, enabled or created depending on the result. Rules are saved only when at least one
 * rule step succeeds, and helpers resolve the OUT, VM and UNAVAILABLE names to real numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Interfaces;
using TWS_Logger;
using Telvirex.TWS.GenericClass;

// =========================================================================================================== USINGS
namespace TWS_RulesController
{
    public partial class CRulesController : IRulesController
    {
        #region New Verify forward 

        /// <summary>
        /// Re-applies each active-profile rule's stored ActivationState while holding the per-user
        /// mutex. On success ErrorMessage is left as a new CResult holds it. It is set to
        /// ErrorStandard when the profile yields no rules or when every activation fails, and to
        /// the exception message when anything throws.
        /// </summary>
        public CResult VerifyUserPresenceRulesAndSet(string guidUser, CContact user)
        {
            CResult result = new CResult();

            IEnumerable<CRule> rulesOrdered = null;

            // Starts true so that, with no cached rules, the filter below is never built and
            // rulesOrdered stays null, which leads to the ErrorStandard branch.
            bool isProfileNotActive = true;

            // ======================================================================================================== EXECUTION

            //--------------------------------------------------------------------------------------------------------------- Acquire Mutex
            using (Mutex mutex = CMutex.CreateOpenMutex(CCst.Mutex_Rules_Get + CRulesCache.GetID(CTwsApplicationsGuids.CAL, guidUser)))
            {
                // The mutex name is the same one the other locked overload builds for this user.
                // WaitOne therefore makes the two verify methods take turns per user, and the
                // finally block must always release it.
                mutex.WaitOne();
                try
                {
                    CLogger.Info("Setting Rule forwards for user ({0}).", guidUser);

                    //--------------------------------------------------------------------------------------------------------------- Get User Rules
                    if (user == null)
                    {
                        // A null user is looked up by Guid. If no contact matches, the DomainGuid
                        // read below throws, and the catch block turns that into the result's
                        // error message.
                        user = CContext.Database.Queryable<CContact>().FirstOrDefault(e => e.Guid == guidUser);
                    }
                    
                    string domainGuid = user.DomainGuid;
                    // Reads the user-created rules cached for the CAL application. Besides the
                    // rules, the returned collection carries the active profile used for
                    // filtering.
                    var userReferencingRules = GetCachedRules(CTwsApplicationsGuids.CAL, guidUser, ERuleType.UserCreated, false);

                    //--------------------------------------------------------------------------------------------------------------- Get User Active Rules
                    if (userReferencingRules != null)
                    {
                        // The profile counts as inactive when it is missing, has no guid list, or
                        // has an empty list. In any of these cases the filter rejects every rule.
                        isProfileNotActive = userReferencingRules.ProfileActive == null || userReferencingRules.ProfileActive.RulesGuids == null || userReferencingRules.ProfileActive.RulesGuids.Count == 0;
                        // Keeps rules whose Guid appears in the profile list and sorts them by
                        // ForwardType. For example, with rules A, B and C and a profile listing A
                        // and C, only A and C remain, in forward-type order. The query is lazy and
                        // is evaluated when Count or ToList runs.
                        rulesOrdered = userReferencingRules.Where(delegate (CRule rule)
                        {
                            if (!isProfileNotActive)
                            {
                                return userReferencingRules.ProfileActive.RulesGuids.Exists(delegate (string e)
                                {
                                    return e == rule.Guid;
                                });
                            }
                            else
                                return false;
                        }).OrderBy(rule => rule.ForwardType);
                    }

                    //------------------------------------------------------------------------------------------------------------ Apply Rules Activation
                    if ((rulesOrdered != null) && (rulesOrdered.Count() > 0))
                    {
                        {
                            bool referenceResult = false;
                            // Materializes the lazy query once, so the loop works on a fixed
                            // snapshot. Without this, the filter and sort would run again during
                            // activation.
                            CRule[] rules = rulesOrdered.ToList().ToArray();
                            foreach (CRule rule in rules)
                            {
                                // A non-short-circuit OR keeps calling SetRuleActivation for every
                                // rule. The flag ends true if at least one rule returned NoError.
                                referenceResult |= this.SetRuleActivation(CTwsApplicationsGuids.CAL, rule, rule.ActivationState, false, false, false, false, false, false) == EError.NoError;
                            }
                            if (referenceResult)
                            {
                                // Saving happens only when at least one rule was applied. When all
                                // of them failed, the rules are left unsaved and an error is
                                // reported.
                                SaveUserRules(CTwsApplicationsGuids.CAL, string.Empty, guidUser, false);
                            }
                            else
                            {
                                result.ErrorMessage = EError.ErrorStandard.ToString();
                            }
                        }
                    }
                    else
                    {
                        // Having no rules in an active profile is reported as a standard error,
                        // and nothing is saved.
                        result.ErrorMessage = EError.ErrorStandard.ToString();
                    }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                    result.ErrorMessage = ex.Message;
                }
                finally
                {
                    CLogger.Info("Release Mutex " + CRulesCache.GetID(CTwsApplicationsGuids.CAL, guidUser));
                    // Released in finally so that an exception while applying rules does not leave
                    // the user's rules mutex held for other callers.
                    mutex.ReleaseMutex();
                }
            }
            //------------------------------------------------------------------------------------------------------------------- 
            //--------------------------------------------------------------------------------------------------------------- Done
            CLogger.Info("End Setting Rule forwards for user ({0}).", guidUser);
            return result;
        }

        /// <summary>
        /// Called by GroupManager Handler
        /// </summary>
        /// <param name="guidUser"></param>
        /// <param name="user"></param>
        /// <param name="guidDevice"></param>
        /// <param name="pbxFwdInfo">Can be null</param>
        /// <returns></returns>
        public CResult VerifyUserRulesAndPBXForwardSetAndCreate(string guidUser, CContact user, string guidDevice, CForwardInfo pbxFwdInfo, string device = "")
        {
            // Entry point for the group manager. It first checks the loop marker, then decides
            // whether the supplied PBX forward info can be used or must be re-queried from the web
            // service. It then delegates to the locked overload, and any exception becomes the
            // result's error message.
            CResult result = new CResult();
            string domainGuid = string.Empty;

            try
            {

                if (pbxFwdInfo != null)
                {
                    CLogger.Info("({0}) has an PBXForwardInfo config for device ({1}). ({2}) ", guidUser, guidDevice, pbxFwdInfo.ToString());
                }
                else
                {
                    CLogger.Info("No PBXForwardInfo found for User ({0}) device ({1}).", guidUser, guidDevice);
                }
                
                if (user == null)
                {
                    user = CContext.Database.Queryable<CContact>().FirstOrDefault(e => e.Guid == guidUser);
                }
                domainGuid = user.DomainGuid;
                // A key for this user in CPBXForwardCache marks a loop. The key is removed and
                // IsLoop is returned, so only one call is suppressed per marker. For example, with
                // the user's key present, this call returns IsLoop, and the next call runs
                // normally.
                lock (CPBXForwardCache.Instance)
                {
                    if (CPBXForwardCache.Instance.ContainsKey(guidUser))
                    {
                        CPBXForwardCache.Instance.RemoveKey(guidUser);
                        result.ErrorMessage = EError.IsLoop.ToString();
                        return result;
                    }
                }
                // Controle Device
                if (IsForwardInfoEmpty(pbxFwdInfo) && !string.IsNullOrEmpty(guidDevice) && user.Devices != null && user.Devices.Count(e => e.Guid == guidDevice) > 0)
                {
                    // Reached only when the supplied info is non-null but every slot is blank,
                    // with Imm possibly "false", and the given device Guid belongs to the user.
                    // SIP devices, and Teams devices whose Imm reads "false" in any letter case,
                    // get the supplied info discarded so that the device info is queried instead.
                    CDevice userDevice = user.Devices.FirstOrDefault(e => e.Guid == guidDevice);
                    if (userDevice.Protocole == EProtocol.Sip || (userDevice.Protocole == EProtocol.Teams && pbxFwdInfo.Imm.ToLower() == "false"))
                    {
                        pbxFwdInfo = null;
                    }
                }

                if (pbxFwdInfo == null)
                {
                    // Queries the device forward info using the user's domain and the token from
                    // the context controllers. This runs when no info was supplied or when the
                    // device check above discarded it.
                    pbxFwdInfo = CWebSvc.Instance.Toolkit_Rules_QueryDeviceForwardInfo(
                        domainGuid, CContext.Controllers.Tokens.MAGIC_TOKEN, guidUser);
                }

                // The overload re-queries only if pbxFwdInfo is still null, and the result it
                // returns replaces the local one.
                result = this.VerifyUserRulesAndPBXForwardSetAndCreate(guidUser, domainGuid , pbxFwdInfo, device);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            //---------------------------------------------------------------------------------------------------------------
            CLogger.Info("End GroupManagerRules Setting forwards for user {0} has been free.", guidUser);
            return result;
        }

        #endregion

        #region IRulesController

        public EError SetRulePublicByGuid(string ruleGuid, bool isPublic)
        {
            return SetRulePublicByGuid(ruleGuid, isPublic, false);
        }

        public EError SetRulePublicByGuid(string ruleGuid, bool isPublic, bool force)
        {
            EError res = EError.NoError;
            CLogger.Info("SetRulePublicByGuid({0},{1})", ruleGuid, isPublic,force);
            return res;
        }
        public int CountReferencingUserRulesBasedOnPresence(string appGuid, string guidUser, ERuleActivationState activationState, int instant, bool skipPublicIdVerification)
        {
            CLogger.Info("CountReferencingUserRulesBasedOnPresence({0})", guidUser);
            try
            {
                return 0;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return 0;
            }
        }

        public CRule[] GetReferencingUserRulesBasedOnPresence(string appGuid, string guidUser, ERuleActivationState activationState, int instant, bool skipPublicIdVerification)
        {
            CRule[] rules = null;
            CLogger.Info("GetReferencingUserRulesBasedOnPresence({0})", guidUser);
            try
            {
                return rules;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public CRule[] GetActiveReferencingRules(string appShortName, string guidUser, bool skipPublicIdVerification, DateTime callDate)
        {
            // Validates the user Guid first; a malformed string throws in the Guid constructor, is
            // logged, and null is returned. The call time is passed as milliseconds since
            // midnight. For example, 14:30:00 gives 52,200,000, and the largest possible value,
            // 86,399,999, fits easily in an int.
            CLogger.Info("Verified Rules For call at {0} for Users ({1},{2},{3})",
                    appShortName,
                    guidUser,
                    skipPublicIdVerification.ToString(),
                    callDate.ToString());
            try
            {
                new Guid(guidUser);
                string appGuid = CTwsApplicationsGuids.Get(appShortName);
                // ToShortDateString formats with the current culture, so the date string passed on
                // depends on the process culture settings.
                string date = callDate.ToShortDateString();
                    int timecall = Convert.ToInt32(callDate.TimeOfDay.TotalMilliseconds);
                    return this.GetReferencingUserRules(appGuid,
                           guidUser, ERuleActivationState.Disabled, date,
                           timecall, skipPublicIdVerification);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        public CRule[] GetReferencingUserRules(string appGuid, string guidUser, ERuleActivationState activationState, string date, int time, bool skipPublicIdVerification)
        {
            CRule[] rules = null;
            CLogger.Info("GetReferencingUserRulesBasedOnPresence({0})", guidUser);
            try
            {
                return rules;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        #endregion

        #region Privates

        private void ActivateOrCreateForwardRule(string appGuid, string guidUser, string number, EForwardType type, string callId = "")
        {
            // Applies one PBX forward number of one type to the user's rules. An existing enabled
            // rule that matches the number and type is enabled and added to the profile. Otherwise
            // a new forward rule is created and applied with the active profile.
            string normalizedNumber;
            CRule enabledRule = null;
            List<CRule> rules = null;

            // The PBX number is normalized to caller format first. The lookup and any new rule
            // both use normalizedNumber, while the log lines show the raw number.
            normalizedNumber = TWS_Context.CContext.Controllers.DialingPlan.NormalizeNumberFromPbxToCaller(appGuid, number);
            // The lookup always uses the PHP application Guid and the forward type as an int,
            // whatever appGuid was passed in. Only the normalized number is compared.
            var ruleresult = GetEnabledUserRuleBasedOnFwdInfo(guidUser, CTwsApplicationsGuids.PHP, normalizedNumber, (int)type);
            if (ruleresult != null)
            {
                rules = ruleresult.ToList();
            }
            CLogger.Info("DebugRuleFOunded");
            //--------------------------------------------------------------------- 
            if (rules != null && rules.Count > 0)
            {
                // When several rules match, only the first one returned is used.
                enabledRule = rules[0];
            }
            if (enabledRule != null)
            {
                CLogger.Info("VerifyRuleBasedOnForwardToNumberPBX Rule ({0}) with Instant type ({1}) forwarding number ({2}) Type: ({3})", enabledRule.Guid, enabledRule.InstantType, number, enabledRule.ForwardType.ToString());


                // A non-instant rule is enabled directly. It is added to the user's default
                // profile, identified by an empty string, only when activation returns NoError.
                if (enabledRule.InstantType == CInstantType.NoInstant)
                {
                    if (this.SetRuleActivation(CTwsApplicationsGuids.CAL, enabledRule, ERuleActivationState.Enabled, false, false, true, false, false, false) == EError.NoError)
                    {
                        CContext.Controllers.User.AddRuleToProfile(guidUser, string.Empty, enabledRule.Guid);
                    }
                }
                else if (this.SetInstantActivationBasedOnRuleProfile(guidUser, enabledRule.Guid, enabledRule.ApplicationGuid, new CRuleInstant(enabledRule.InstantType, enabledRule.InstantEnum, enabledRule.InstantCustom), ERuleActivationState.Enabled, enabledRule.ForwardType, false, false, true) == ERuleActivationState.Enabled)
                {
                    // An instant rule is enabled only after SetInstantActivationBasedOnRuleProfile
                    // reports Enabled for its instant settings.
                    if (this.SetRuleActivation(CTwsApplicationsGuids.CAL, enabledRule, ERuleActivationState.Enabled, false, false, true, false, false, false) == EError.NoError)
                    {
                        CContext.Controllers.User.AddRuleToProfile(guidUser, string.Empty, enabledRule.Guid);
                    }
                }
                else
                {
                    CLogger.Info("VerifyRuleBasedOnForwardToNumberPBX Rule untreated for user ({0}) forwarding number ({1}) Type: ({2})", guidUser, number,type);
                    // An instant rule whose instant activation did not end Enabled is left as it
                    // is, and a new rule is created for the same number and type.
                    CRule newRule = CreateForwardRule(guidUser, appGuid, normalizedNumber, type, callId);
                    ApplyRuleWithActiveProfile(CTwsApplicationsGuids.CAL, newRule ,true);
                }
            }
            else
            {

                CLogger.Info("VerifyRuleBasedOnForwardToNumberPBX New rule for user ({0}) forwarding number ({1}) Type: ({2})", guidUser, number, type);
                CRule rule = CreateForwardRule(guidUser, appGuid, normalizedNumber, type, callId);
                ApplyRuleWithActiveProfile(CTwsApplicationsGuids.CAL, rule, true);
            }
        }

        private void DeactivateRuleAtIndex(CRule[] rules, string ids, bool force = false)
        {
            // ids has the "index;number" form built by BuildForwardInfo, and only the index is
            // used. For example, "2;0612" selects rules[2]. The force flag is passed into the
            // sixth argument of SetRuleActivation.
            int index = Convert.ToInt32(ids.Split(';')[0]);
            CLogger.Info("VerifyRuleBasedOnForwardToNumberPBX Disable Rule ({0})", rules[index].Guid);
            if (SetRuleActivation(CTwsApplicationsGuids.CAL, rules[index], ERuleActivationState.Disabled, false, false, force, false, false, false) == EError.NoError)
            {
                // Removes the rule from its owner's profile only if disabling succeeded, so the
                // profile and the rule's state stay consistent.
                CContext.Controllers.User.RemoveRuleFromProfile(rules[index].UserGuid, string.Empty, rules[index].Guid);
            }
        }

        private EError TrySetForward(string domain, string guidUser, CRule[] rules, string twsgrefToPBX, string twsgrefFromPBX, EForwardType type, EPbxType pbxType, string callId = "")
        {
            // Compares one forward slot and returns NoError only when it changed something. With
            // to "1;100" and from "100" resolving equal, nothing changes. With from empty, rule 1
            // is disabled. With from "200", rule 1 is force-disabled and "200" is applied. With to
            // empty and from "200", "200" is applied. Both empty gives ErrorStandard.
            EError error = EError.ErrorStandard;

            if (!string.IsNullOrEmpty(twsgrefFromPBX) && twsgrefFromPBX.IndexOf(";") >= 0)
            {
                // Strips every semicolon from the PBX value so it compares as a plain number. For
                // example, "1;200" becomes "1200".
                twsgrefFromPBX = twsgrefFromPBX.Replace(";", "");
            }
            CLogger.Info("VerifyRuleBasedOnForwardToNumberPBX --> ({0}),{1},{2},{3}", guidUser, type, twsgrefToPBX, twsgrefFromPBX);
            if (!string.IsNullOrEmpty(twsgrefToPBX) || !string.IsNullOrEmpty(twsgrefFromPBX))
            {
                // When the PBX side has a number but ERuleForwardPBXLimit says this type cannot be
                // forwarded on this PBX type, the slot is skipped. Rules are not touched, even if
                // a rule sets this slot.
                if (!string.IsNullOrEmpty(twsgrefFromPBX) && !ERuleForwardPBXLimit.IsForwardAbleOnPBX(type, pbxType))
                    return error;
                if (!string.IsNullOrEmpty(twsgrefToPBX))
                {
                    // Part [0] of the rule value indexes the rules array, which supplies the
                    // owning user. Part [1] is the rule's number, already passed through
                    // ResolveVmAndOutNumber, and is resolved again before being compared with the
                    // PBX value.
                    if (!IsNumberResolvedTo(domain, rules[Convert.ToInt32(twsgrefToPBX.Split(';')[0])].UserGuid, twsgrefToPBX.Split(';')[1], twsgrefFromPBX))
                    {
                        if (string.IsNullOrEmpty(twsgrefFromPBX))
                        {
                            this.DeactivateRuleAtIndex(rules, twsgrefToPBX, false);
                            error = EError.NoError;
                        }
                        else
                        {
                            this.DeactivateRuleAtIndex(rules, twsgrefToPBX, true);
                            ActivateOrCreateForwardRule(domain, guidUser, twsgrefFromPBX, type, callId);
                            error = EError.NoError;
                        }
                    }
                }
                else if (!string.IsNullOrEmpty(twsgrefFromPBX))
                {
                    ActivateOrCreateForwardRule(domain, guidUser, twsgrefFromPBX, type, callId);
                    error = EError.NoError;
                }
            }
            return error;
        }

        private CForwardInfo BuildForwardInfo(CRule[] rules)
        {
            // The returned info is never null. With null rules every slot stays unset, so only
            // PBX-side numbers can cause rules to be created.
            CForwardInfo fwd = new CForwardInfo();
            if (rules != null)
            {
                for (int r = 0; r < rules.Length; r++)
                {
                    // Encodes the rule's position in the array with its resolved number. For
                    // example, rules[0] forwarding to VM gives "0;" followed by the resolved
                    // voicemail number. A later rule of the same forward type overwrites an
                    // earlier one, and types not listed in the switch leave no slot.
                    string value = r.ToString() + ";" + ResolveVmAndOutNumber(rules[r].DomainGuid,
                            rules[r].UserGuid, rules[r].ForwardNumber);
                    switch (rules[r].ForwardType)
                    {
                        case EForwardType.BusyBoth:
                            fwd.Busy = value;
                            break;
                        case EForwardType.BusyExt:
                            fwd.BusyExt = value;
                            break;
                        case EForwardType.BusyInt:
                            fwd.BusyInt = value;
                            break;
                        case EForwardType.ImmediateBoth:
                            fwd.Imm = value;
                            break;
                        case EForwardType.ImmediateExt:
                            fwd.ImmExt = value;
                            break;
                        case EForwardType.ImmediateInt:
                            fwd.ImmInt = value;
                            break;
                        case EForwardType.NoAnswerBoth:
                            fwd.NoAns = value;
                            break;
                        case EForwardType.NoAnswerExt:
                            fwd.NoAnsExt = value;
                            break;
                        case EForwardType.NoAnswerInt:
                            fwd.NoAnsInt = value;
                            break;
                        case EForwardType.Personal:
                            fwd.PersonnalNumber = value;
                            break;
                    }
                }
            }
            return fwd;
        }

        private bool IsForwardInfoEmpty(CForwardInfo forwardInfo)
        {
            // Returns true when every slot is blank, treating Imm equal to "false" in any letter
            // case as blank. Null returns false, so null info skips the device check in the
            // group-manager overload and goes straight to the query.
            bool isEmpty = true;
            if (forwardInfo != null)
            {
                isEmpty &= string.IsNullOrWhiteSpace(forwardInfo.Busy)
                    && string.IsNullOrWhiteSpace(forwardInfo.BusyExt)
                    && string.IsNullOrWhiteSpace(forwardInfo.BusyInt);

                isEmpty &= (string.IsNullOrWhiteSpace(forwardInfo.Imm) || forwardInfo.Imm.ToLower() == "false")
                    && string.IsNullOrWhiteSpace(forwardInfo.ImmExt)
                    && string.IsNullOrWhiteSpace(forwardInfo.ImmInt);

                isEmpty &= (string.IsNullOrWhiteSpace(forwardInfo.NoAns)
                    && string.IsNullOrWhiteSpace(forwardInfo.NoAnsExt)
                    && string.IsNullOrWhiteSpace(forwardInfo.NoAnsInt));

                isEmpty &= string.IsNullOrWhiteSpace(forwardInfo.PersonnalNumber);
                    
            }
            else
            {
                isEmpty = false;
            }
            return isEmpty;
        }

        private void DeleteUserRules(string guidUser)
        {
            DeleteAllUserRulesAndProfiles(guidUser);
        }

        private void DeactivateRule(CRule rule)
        {
            // Special rules and rules already disabled are skipped. The in-memory ActivationState
            // is updated only when SetRuleActivation reports NoError.
            if (rule.RuleType != ERuleType.Special && rule.ActivationState != ERuleActivationState.Disabled)
            {
                if (this.SetRuleActivation(CTwsApplicationsGuids.CAL, rule, ERuleActivationState.Disabled, true, true, false, false, false, false) == EError.NoError)
                {
                    rule.ActivationState = ERuleActivationState.Disabled;
                }
            }
        }

        private void ActivateRule(CRule rule)
        {
            // Enables the rule; the activation result is not checked and the rule's in-memory
            // state is not changed here.
            this.SetRuleActivation(CTwsApplicationsGuids.CAL, rule, ERuleActivationState.Enabled, false, true, false, false, false, false);
        }

        private void LogDictionary(Dictionary<int, string> callerIds, string log)
        {
            // Logs each caller-id value with the given label as a prefix; a null dictionary logs a
            // single notice instead.
            if (callerIds != null)
            {
                CLogger.Info(" >> Caller Ids (NumberOfCallerIds).", callerIds.Count);
                foreach (var callerId in callerIds)
                {
                    CLogger.Info(log + " >> " + callerId.Value);
                }
            }
            else
            {
                CLogger.Info(" >> Caller Ids Not GIVEN");
            }
        }

        private bool IsNumberResolvedTo(string guidDomain, string guidUser, string ids, string twsgrefFromPBX)
        {
           // The result is exactly whether the resolved rule number equals the PBX string, using
           // ordinal, case-sensitive string equality.
           bool res = false;
            // -------------------------------------------------------------------------------- Compare
            res |= ResolveNumber(guidDomain, guidUser, ids) == twsgrefFromPBX;
            return res;
        }

        #endregion
        /// <summary>
        /// Resolves from AgentNumbers and ServiceDestination based on Settings Dialing Plan INI 
        /// </summary>
        /// <param name="guidUser"></param>
        /// <param name="number"></param>
        /// <returns></returns>
        public string ResolveNumber(string guidDomain, string guidUser, string number)
        {
            ResolveVmAndOutNumber(guidDomain, guidUser, number);
            // The returned value comes from the dialing plan's ResolveNumber applied to the number
            // as given.
            return CContext.Controllers.DialingPlan.ResolveNumber(guidDomain, guidUser, number);
        }

        public string ResolveVmAndOutNumber(string guidDomain, string guidUser,string number)
        {
            // OUT becomes the user's current out number. VM and UNAVAILABLE both resolve through
            // the dialing plan using the VM name. Any other value is returned unchanged. The
            // comparisons are ordinal and case-sensitive.
            string resolvedNumber = number;
            if (number == ETWSGlobalName.OUT.ToString())
            {
                // return user settings
                resolvedNumber = CContext.Controllers.User.GetActualOutNumber(guidUser);
            }
            else if (number == ETWSGlobalName.VM.ToString() || number == ETWSGlobalName.UNAVAILABLE.ToString())
            {
                resolvedNumber = CContext.Controllers.DialingPlan.ResolveVmNumber(guidDomain, guidUser, ETWSGlobalName.VM.ToString());
            }
            return resolvedNumber;
        }

        /// <summary>
        /// Core reconciliation, run under the per-user rules mutex. It builds the rules' forward
        /// info and runs TrySetForward for all ten slots against the PBX info. It saves the rules
        /// when any slot changed, and reports ErrorStandard when nothing changed, including when
        /// the PBX and the rules already agree.
        /// </summary>
        public CResult VerifyUserRulesAndPBXForwardSetAndCreate(string guidUser,
            string domainGuid, CForwardInfo pbxFwdInfo, string device = "")
        {
            CResult result = new CResult();
            CRule[] rules = null;

            CForwardInfo rulesForwardInfo = null;

            IEnumerable<CRule> rulesOrdered = null;

            bool isProfileNotActive = true;

            // ======================================================================================================== EXECUTION

            //--------------------------------------------------------------------------------------------------------------- Acquire Mutex
            using (Mutex mutex = CMutex.CreateOpenMutex(CCst.Mutex_Rules_Get
                + CRulesCache.GetID(CTwsApplicationsGuids.CAL, guidUser)))
            {
                // Uses the same mutex name as the presence method, so reconciliation and presence
                // re-application never run at the same time for one user.
                mutex.WaitOne();
                try
                {
                    CLogger.Info("Setting Rule forwards for user ({0}).", guidUser);
                    //--------------------------------------------------------------------------------------------------------------- Get User Rules
                    var userActiveRules = GetCachedRules(CTwsApplicationsGuids.CAL, guidUser, ERuleType.UserCreated, false);

                    // ----------------------------------------------------------------------------------------------------------- Query PBX Forwards
                    if (pbxFwdInfo == null)
                    {
                        // Queries the PBX only when the caller supplied no forward info; a
                        // non-null argument is used as given.
                        pbxFwdInfo = CWebSvc.Instance.Toolkit_Rules_QueryDeviceForwardInfo(
                            domainGuid, CContext.Controllers.Tokens.MAGIC_TOKEN, guidUser);
                    }

                    if (userActiveRules != null)
                    {
                        // The same active-profile filter as in the presence method. An inactive
                        // profile yields no rules, so every PBX forward number then leads to an
                        // activate-or-create step.
                        isProfileNotActive = userActiveRules.ProfileActive == null || userActiveRules.ProfileActive.RulesGuids == null || userActiveRules.ProfileActive.RulesGuids.Count == 0;
                        rulesOrdered = userActiveRules.Where(delegate (CRule rule)
                        {
                            if (!isProfileNotActive)
                            {
                                return userActiveRules.ProfileActive.RulesGuids.Exists(delegate (string e)
                                {
                                    return e == rule.Guid;
                                });
                            }
                            else
                                return false;
                        }).OrderBy(rule => rule.ForwardType);
                    }

                    if ((rulesOrdered != null) && (rulesOrdered.ToList() != null) && rulesOrdered.ToList().Count() > 0)
                    {
                        // rules stays null when the profile yields nothing. That is safe below,
                        // because an empty rule slot never indexes the array.
                        rules = rulesOrdered.ToList().ToArray();
                    }

                    // ------------------------------------------------------------------------------------------- Preview Rule Forward
                    rulesForwardInfo = BuildForwardInfo(rules);

                    //------------------------------------------------------------------------------------------------------------ Apply PBX Forwards
                    if (rulesForwardInfo != null && pbxFwdInfo != null)
                    {
                        // Each of the ten calls runs whatever the earlier ones returned, because
                        // OR with assignment does not short-circuit. The flag ends true if any
                        // slot changed.
                        bool referenceResult = false;

                        // Slots are processed busy, immediate, no-answer, then personal. The rules
                        // array is not rebuilt between calls, so the indices encoded by
                        // BuildForwardInfo stay valid even after rules are created or disabled.
                        referenceResult |= TrySetForward(domainGuid, guidUser, rules, rulesForwardInfo.Busy, pbxFwdInfo.Busy, EForwardType.BusyBoth, userActiveRules.UserDevicePBXType, device) == EError.NoError;
                        referenceResult |= TrySetForward(domainGuid, guidUser, rules, rulesForwardInfo.BusyExt, pbxFwdInfo.BusyExt, EForwardType.BusyExt, userActiveRules.UserDevicePBXType, device) == EError.NoError;
                        referenceResult |= TrySetForward(domainGuid, guidUser, rules, rulesForwardInfo.BusyInt, pbxFwdInfo.BusyInt, EForwardType.BusyInt, userActiveRules.UserDevicePBXType, device) == EError.NoError;

                        referenceResult |= TrySetForward(domainGuid, guidUser, rules, rulesForwardInfo.Imm, pbxFwdInfo.Imm, EForwardType.ImmediateBoth, userActiveRules.UserDevicePBXType, device) == EError.NoError;
                        referenceResult |= TrySetForward(domainGuid, guidUser, rules, rulesForwardInfo.ImmExt, pbxFwdInfo.ImmExt, EForwardType.ImmediateExt, userActiveRules.UserDevicePBXType, device) == EError.NoError;
                        referenceResult |= TrySetForward(domainGuid, guidUser, rules, rulesForwardInfo.ImmInt, pbxFwdInfo.ImmInt, EForwardType.ImmediateInt, userActiveRules.UserDevicePBXType, device) == EError.NoError;

                        referenceResult |= TrySetForward(domainGuid, guidUser, rules, rulesForwardInfo.NoAns, pbxFwdInfo.NoAns, EForwardType.NoAnswerBoth, userActiveRules.UserDevicePBXType, device) == EError.NoError;
                        referenceResult |= TrySetForward(domainGuid, guidUser, rules, rulesForwardInfo.NoAnsExt, pbxFwdInfo.NoAnsExt, EForwardType.NoAnswerExt, userActiveRules.UserDevicePBXType, device) == EError.NoError;
                        referenceResult |= TrySetForward(domainGuid, guidUser, rules, rulesForwardInfo.NoAnsInt, pbxFwdInfo.NoAnsInt, EForwardType.NoAnswerInt, userActiveRules.UserDevicePBXType, device) == EError.NoError;

                        referenceResult |= TrySetForward(domainGuid, guidUser, rules, rulesForwardInfo.PersonnalNumber, pbxFwdInfo.PersonnalNumber, EForwardType.Personal, userActiveRules.UserDevicePBXType, device) == EError.NoError;

                        if (!referenceResult)
                        {
                            // No slot changed anything, so the result carries ErrorStandard and
                            // the save below is skipped.
                            result.ErrorMessage = EError.ErrorStandard.ToString();
                        }
                    }
                    else
                    {
                        result.ErrorMessage = EError.ErrorStandard.ToString();
                    }
                    if (result.ErrorMessage != EError.ErrorStandard.ToString())
                    {
                        // Runs when some slot succeeded. An exception jumps to the catch block, so
                        // the rules are then not saved.
                        SaveUserRules(CTwsApplicationsGuids.CAL, string.Empty, guidUser, false);
                    }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                    result.ErrorMessage = ex.Message;
                }
                finally
                {
                    CLogger.Info("Release Mutex " + CRulesCache.GetID(CTwsApplicationsGuids.CAL, guidUser));
                    // Released in finally, so a failure anywhere in the reconciliation still frees
                    // the user's rules mutex.
                    mutex.ReleaseMutex();
                }
            }
            //------------------------------------------------------------------------------------------------------------------- 
            //--------------------------------------------------------------------------------------------------------------- Done
            CLogger.Info("End Setting Rule forwards for user ({0}).", guidUser);
            return result;
        }
    }
}
