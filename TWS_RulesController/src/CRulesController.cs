/*
 * Keeps the activation states of a user's cached call rules in line with presence changes and with
 * rules switched on by another application, and sends forward-on and forward-off requests to a web
 * service toolkit. Most methods load the user's rule set with GetCachedRules under the CAL
 * application guid and filter it with LINQ by application guid, priority, instant type, activation
 * state and forward type. They then call SetRuleActivation on each match, and the presence methods
 * also call SaveUserRules. Forward-type lists come from CRuleForwardAction and depend on whether
 * the triggering application is PHP or RUL. The two presence methods share one named mutex per
 * user, so their read-change-save sequences never overlap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TWS_Logger;
using DorsaLix;
using TWS_Localizing;
using RaldaNo;
using TWS_Context;
using System.Collections;
using TWS_Interfaces;


namespace TWS_RulesController
{
    public partial class CRulesController : IRulesController
    {
        /// <summary>
        /// Shared manual-presence instants with values 4 and 0, built on first use by
        /// GetInstantValue4 and GetInstantValue0. Because they are static, every controller
        /// compares against the same objects.
        /// </summary>
        private static CRuleInstant instantValue4;
        private static CRuleInstant instantValue0;

        /// <summary>
        /// Static queue of four-part activation tuples. It is created on the first
        /// GetActivationQueue call and is shared by all instances.
        /// </summary>
        private static Queue<Tuple<ERuleActivationState, string, int, string>> activationQueue;
        /// <summary>
        /// One static CRulesSorter instance kept as the comparer for ordering CRule objects.
        /// </summary>
        private static IComparer<CRule> RuleComparer = new CRulesSorter();
        private static CRulesController instance;

        /// <summary>
        /// Lazily created singleton. The first read runs the constructor, which starts the rules
        /// database prefetch.
        /// </summary>
        public static CRulesController Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new CRulesController();
                }
                return instance;
            }
        }

        /// <summary>
        /// Returns the shared manual instant with value 4, creating it on the first call so later
        /// calls reuse the same object.
        /// </summary>
        private static CRuleInstant GetInstantValue4()
        {
            if (instantValue4 == null)
            {
                instantValue4 = new CRuleInstant(EPresenceType.MANUAL, 4, false);
            }
            return instantValue4;
        }

        /// <summary>
        /// Returns the shared manual instant with value 0. The level 2 checks in
        /// DisableUserRulesCauseCALRuleActivationByPresenceAndForwardType compare rule instants
        /// against it.
        /// </summary>
        private static CRuleInstant GetInstantValue0()
        {
            if (instantValue0 == null)
            {
                instantValue0 = new CRuleInstant(EPresenceType.MANUAL, 0, false);
            }
            return instantValue0;
        }

        /// <summary>
        /// Returns the static activation queue, creating an empty one on first access.
        /// </summary>
        private static Queue<Tuple<ERuleActivationState, string, int, string>> GetActivationQueue()
        {
            if (activationQueue == null)
            {
                activationQueue = new Queue<Tuple<ERuleActivationState, string, int, string>>();
            }
            return activationQueue;
        }


        /// <summary>
        /// Static backing list, so every instance reads and writes the same list through the
        /// instance property below.
        /// </summary>
        private static List<string> userGuidsToSignal;

        /// <summary>
        /// Getter creates an empty list when none exists. Setting null therefore makes the next
        /// read start a fresh empty list, and setting a list replaces it for all instances.
        /// </summary>
        public List<string> UserGuidsToSignalForAdminRuleUpdate
        {
            get 
            {
                if (userGuidsToSignal == null)
                {
                    userGuidsToSignal = new List<string>();
                }
                return userGuidsToSignal; 
            }
            set { userGuidsToSignal = value; }
        }

        /// <summary>
        /// Null means the parameter has not been read yet. After the first read the value is kept
        /// for the life of the process, so later parameter changes are not seen.
        /// </summary>
        private static bool? sendActivationEventCache;
        public bool SendRuleActivationEventForAll
        {
            get 
            {
                if (sendActivationEventCache == null)
                {
                    // Reads the "_rule_activation_for_all" parameter, with false passed as the
                    // default value.
                    sendActivationEventCache = CContext.Controllers.Parameters.GetValue<bool>("_rule_activation_for_all", false);
                }
                return (bool)sendActivationEventCache; 
            }
        }

        /// <summary>
        /// Each construction prefetches the rules database objects, so building the singleton has
        /// that cost.
        /// </summary>
        public CRulesController()
        {
            CRulesDatabaseObjectsHelper.PreFetch();
        }

        /// <summary>
        /// Returns true when at least one contact guid authorized for the user is non-blank. An
        /// empty list, or a list of only blank or whitespace entries, gives false.
        /// </summary>
        private bool HasAuthorizedGuids(string userGuid)
        {
            var authSGuids = CContext.Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(userGuid, EGuidType.CONTACT);

            return authSGuids.Any(x => !string.IsNullOrWhiteSpace(x));
        }

        /// <summary>
        /// Retrieves the official forwarding number from given user with given parameters.
        /// </summary>
        /// <param name="guidUser">Target user's guid</param>
        /// <param name="fwdContactGuid">Target contact's guid.</param>
        /// <param name="fwdContact">Target contact.</param>
        /// <param name="fwdNumber">Target forward phone number.</param>
        /// <param name="fwdPhoneType">Target forward phone type(cell,company,home,etc...)</param>
        /// <param name="fwdToVoiceMail">True if it is a forward to voiceMail, false if not.</param>
        /// <returns>Return an official forward number or offical message</returns>
        public string GetOfficialForwardNumber(string guidUser, string fwdContactGuid, CContact fwdContact, string fwdNumber,
                                        string fwdPhoneType, bool fwdToVoiceMail)
        {
            // Pure delegation; the number or message is built entirely by CRuleForwardAction.
            return CRuleForwardAction.GetOfficialForwardNumber(guidUser, fwdContactGuid, fwdContact, fwdNumber, fwdPhoneType, fwdToVoiceMail);
        }


        #region PUBLIC RULES IN CAL MANIPULATION MAIN METHODS

        /// <summary>
        /// Enables Forward rule (but temporary, no save in Database) for a single barring guid.
        /// </summary>
        /// <param name="uLogin">user's login</param>
        /// <param name="targetFwdNumber">target forward phone number</param>
        /// <param name="barringGuid">guid the forward is enabled for</param>
        /// <param name="statusBusys">presences the forward conditions are built from</param>
        /// <returns> EError.NO_ERROR if no error, else another error.</returns>
        private EError EnableForwardOnSingle(string uLogin, string targetFwdNumber, string barringGuid, int[] statusBusys)
        {
            // Starts as INVALID_PARAMETER, so a blank barring guid or null presences return that
            // error without calling the web service.
            EError res = EError.INVALID_PARAMETER;
            int[] cal_statusBusy = null;

            try
            {
                CLogger.Info("SetAllPBXForwardONByLogin targetFwdNumber: {0} ", targetFwdNumber, barringGuid);

                if (!string.IsNullOrWhiteSpace(barringGuid) && statusBusys != null)
                {

                    // Turns the given presence values into the condition codes the toolkit call
                    // expects.
                    cal_statusBusy = CRuleForwardAction.GetConditions(statusBusys, true);

                    // Wraps the single guid in a one-element array so it goes through the same
                    // toolkit call as EnableForwardOnAll.
                    res = CWebSvc.Instance.Toolkit_Rules_SetAllPBXForwardON(uLogin, targetFwdNumber, cal_statusBusy, new string[] { barringGuid });
                }

            }
            catch (Exception ex)
            {
                // Any exception, whether from the conversion or the web service, is logged and
                // reported as UNKNOWN instead of being thrown.
                CLogger.Error(ex);
                res = EError.UNKNOWN;
            }

            return res;
        }

        /// <summary>
        /// Enables Forward rule (but temporary, no save in Database) for the given barring guids.
        /// </summary>
        /// <param name="uLogin">user's login</param>
        /// <param name="targetFwdNumber">target forward phone number</param>
        /// <param name="barringsGuids">guids the forward is enabled for</param>
        /// <param name="statusBusys">presences the forward conditions are built from</param>
        /// <returns> EError.NO_ERROR if no error, else another error.</returns>
        private EError EnableForwardOnAll(string uLogin, string targetFwdNumber, string[] barringsGuids, int[] statusBusys)
        {
            // A null guid array or null presences return INVALID_PARAMETER. An empty array is not
            // rejected and is passed on to the toolkit.
            EError res = EError.INVALID_PARAMETER;
            int[] cal_statusBusy = null;

            
            try
            {
                CLogger.Info("SetAllPBXForwardONByLogin targetFwdNumber: {0} ", targetFwdNumber);

                if (barringsGuids != null && statusBusys != null)
                {

                    cal_statusBusy = CRuleForwardAction.GetConditions(statusBusys, true);

                    res = CWebSvc.Instance.Toolkit_Rules_SetAllPBXForwardON(uLogin, targetFwdNumber, cal_statusBusy, barringsGuids);
                }

            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                res = EError.UNKNOWN;
            }

            return res;
        }

        /// <summary>
        /// Turns off Forward rule on ALL phones.
        /// </summary>
        /// <param name="uLogin">user's login</param>
        /// <param name="targetFwdNumber">target forward phone number</param>
        /// <param name="statusBusys">conditions of current rules needed to be turned off.</param>
        /// <returns> EError.NO_ERROR if no error, else another error.</returns>
        private EError DisableForwardOnAll(string uLogin, string targetFwdNumber, int[] statusBusys)
        {
            // Starts as NO_ERROR, unlike the enable methods, so null conditions count as success
            // and nothing is sent.
            EError res = EError.NO_ERROR;
            int[] cal_statusBusy = null;
            

            try
            {
                CLogger.Info("SetAllPBXForwardONByLogin targetFwdNumber: {0} ", targetFwdNumber);

                if (statusBusys != null)
                {
                    cal_statusBusy = CRuleForwardAction.GetConditions(statusBusys, true);

                    // The off call takes no barring guids. It is scoped only by login, target
                    // number and converted conditions.
                    res = CWebSvc.Instance.Toolkit_Rules_SetAllPBXForwardOFF(uLogin, targetFwdNumber, cal_statusBusy);
                }

            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                res = EError.UNKNOWN;
            }


            return res;
        }

        /// <summary>
        /// Delegates the string-to-instant-value mapping to CRuleInstant.
        /// </summary>
        public int GetInstantIntByPresenceString(EPresenceType presence, string enumObjectType)
        {
            return CRuleInstant.GetInstantIntByString(presence, enumObjectType);
        }

        /// <summary>
        /// Delegates to CRuleInstant to turn a presence enum object into its instant value.
        /// </summary>
        public int GetInstantInt(EPresenceType presence, object presenceEnumObject)
        {

            return CRuleInstant.GetInstantInt(presence, presenceEnumObject);
        }

        #endregion

        #region PRIVATE RULES IN CAL MANIPULATION METHODS
        /// <summary>
        /// Verify if given user is in presence, using given presence instant parameters.
        /// </summary>
        /// <param name="uLogin">Presence user login</param>
        /// <param name="instantObj">Instant object used as parameter to compare</param>
        /// <returns> True if user is in presence defined in given parameters</returns>
        private bool IsContactPresentAt(string uLogin, CRuleInstant instantObj, DateTime now, string presenceUserGuid="")
        {
            var res = false;

            CPresenceInfo[] presences = null;
            // Reads the contact's current presences. A null result, or one that is not Ok, leaves
            // presences null and the method returns false.
            var result = CContext.Controllers.Contacts.GetContactActualPresence(uLogin);

            if (result != null && result.Ok)
            {
                presences = result.Result;
            }
            else
            {
                // Logs the error message only when a result object came back; a null result is
                // silent.
                if ( result != null ) CLogger.Info("IsUserInPresenceInstantRule {0}: No presence in webservice cache : {1}", uLogin, result.ErrorMessage);
            }

            if (presences == null) return res;

            // Look if user is in presence.
            foreach (var presence in presences)
            {
                // Replaces a null presence guid with an empty string on the returned presence
                // object itself, so the instant built next never holds null.
                if (string.IsNullOrEmpty(presence.UserPresenceGuid))
                {
                    presence.UserPresenceGuid = string.Empty;
                }
                var p_item = new CRuleInstant(presence.Type, presence.StatusBusy, presence.UserPresenceGuid);

                // Matching uses CRuleInstant.Equals between the requested instant and one built
                // from this presence's type, status and guid.
                if (instantObj.Equals(p_item))
                {
                    // Check if the presence is in schedule or not
                    if (presence.Type == EPresenceType.SCHEDULE)
                    {
                        // A schedule presence counts only when now falls within Start..End
                        // inclusive, compared in UTC ticks. For example, with Start 08:00 and End
                        // 10:00, a now of 10:30 fails this check and the loop moves on to the next
                        // presence.
                        if( presence.Start.Ticks > now.ToUniversalTime().Ticks ) continue;
                        if( presence.End.Ticks < now.ToUniversalTime().Ticks ) continue;
                    }

                    // The first matching presence ends the search.
                    res = true;
                    break;
                }
            }


            return res;
        }

        public int CountPHPConflictedPHPUserRulesActiveByPresenceAndForward(string guidUser, EPresenceType presenceType,
            EForwardType ruleFwdType, CRuleInstant ruleInstantObj)
        {

            // Returns 0 when the login is not a guid, when no cached rules exist, or on any
            // exception, because cTotal keeps its initial value.
            CLogger.Info("CountPHPConflictedPHPUserRulesActiveByPresenceAndForward [{0},{1}] {2} ",
                                                                                guidUser, presenceType, ruleFwdType.ToString());

            string login = guidUser;

            int cTotal = 0;
            List<EForwardType> phpForwardTypesRemoveFilter = null; //boot with no intentionnal forward.
            List<EForwardType> rulRulesFilter = null;
            bool noActiveProfile = true;

            try
            {
                // Only validates the format: a non-guid string throws a FormatException, which the
                // catch turns into a count of 0.
                new Guid(login);

            	// Loads the user's cached rule collection stored under the CAL application. It is
            	// enumerable as CRule and also carries the active profile.
            	var allProfileRulesPHP = GetCachedRules(CTwsApplicationsGuids.CAL, login, default(ERuleType), false);

                int delayPriority = CRulesDatabaseObjectsHelper.PRIORITY_ACTIVATION_DELAY;

                // True when the rule's instant is a schedule and the presence being checked is
                // manual. Only in that case are INACTIVITY rules counted alongside rules of the
                // same instant type.
                bool isManualPresence = ruleInstantObj.PresenceType == EPresenceType.SCHEDULE && presenceType == EPresenceType.MANUAL;
                // PHP forward types that conflict with the given forward type, plus the RUL
                // forward types ranked lower than it. Together they decide which PHP deviation
                // rules drop out of the count.
                phpForwardTypesRemoveFilter = CRuleForwardAction.GetPHPForwardTypeListConflictPriorityCompareToPHP(ruleFwdType);
                rulRulesFilter = CRuleForwardAction.GetRULForwardTypeListLowPriorityCompareToPHP(ruleFwdType);

                if (allProfileRulesPHP != null)
                {
                    noActiveProfile = allProfileRulesPHP.ProfileActive == null || allProfileRulesPHP.ProfileActive.RulesGuids == null || allProfileRulesPHP.ProfileActive.RulesGuids.Count == 0;

                    // Counts PHP rules that are not at the activation-delay priority, have the
                    // matching instant type, are neither out of schedule nor off, and are not
                    // all-day. A PHP deviation rule whose forward type is in the conflict list is
                    // not counted when a live RUL rule in the low-priority list has the same
                    // forward type. For example, a PHP deviation of type X is left out when an
                    // active non-delay RUL rule also forwards with X. The inner RUL query is
                    // re-run for every PHP rule.
                    cTotal = allProfileRulesPHP
                            .Where(x =>
                                x.ApplicationGuid == CTwsApplicationsGuids.PHP &&
                                x.PriorityOrder != delayPriority &&
                                (x.InstantType == presenceType ||
                                  (isManualPresence && x.InstantType == EPresenceType.INACTIVITY)
                                ) &&
                                x.ActivationState != ERuleActivationState.RULE_OUT_OF_SCHEDULE &&
                                x.ActivationState != ERuleActivationState.RULE_ACTIVATION_OFF &&
                                x.InstantType != CInstantType.CInstantForType(EPresenceType.ALLDAY) &&
                                  !(x.Forward.Action == (int)EActionType.DEVIATION &&
                                    phpForwardTypesRemoveFilter.Contains(x.Forward.ForwardType) &&
                                            allProfileRulesPHP.Where(y =>
                                                                y.ApplicationGuid == CTwsApplicationsGuids.RUL &&
                                                                y.PriorityOrder != delayPriority &&
                                                                rulRulesFilter.Contains(y.Forward.ForwardType) &&
                                                                y.ActivationState != ERuleActivationState.RULE_OUT_OF_SCHEDULE &&
                                                                y.ActivationState != ERuleActivationState.RULE_ACTIVATION_OFF &&
                                                                y.InstantType != CInstantType.CInstantForType(EPresenceType.ALLDAY)
                                                )
                                                .Select(y => y.Forward.ForwardType)
                                                .Contains(x.Forward.ForwardType))
                                )
                               .ToList().Count;
                }

                CLogger.Info("CountPHPConflictedPHPUserRulesActiveByPresenceAndForward {0} ", cTotal);

            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

            return cTotal;
        }

        public int CountPHPConflictedRULUserRulesActiveByPresenceAndForward(string guidUser, EPresenceType presenceType,
                                                               EForwardType ruleFwdType, CRuleInstant ruleInstantObj)
        {
            CLogger.Info("CountPHPConflictedPHPUserRulesActiveByPresenceAndForward [{0},{1}] {2} ",
                                                                                guidUser, presenceType, ruleFwdType.ToString());
            // Same gating as the PHP variant; a bad guid, missing rules or an exception all give
            // 0.
            string login = guidUser;

            int cTotal = 0;
            List<EForwardType> phpForwardTypesRemoveFilter = null; //boot with no intentionnal forward.
            bool noActiveProfile = true;

            try
            {
                new Guid(login);

            	var allProfileRulesPHP = GetCachedRules(CTwsApplicationsGuids.CAL, login, default(ERuleType), false);

                int delayPriority = CRulesDatabaseObjectsHelper.PRIORITY_ACTIVATION_DELAY;

                // Decides whether PHP deviation rules in the top-priority list are excluded. When
                // this is false, every matching active PHP rule is counted.
                bool isManualPresence = ruleInstantObj.PresenceType == EPresenceType.SCHEDULE && presenceType == EPresenceType.MANUAL;

                // PHP forward types ranked above the given RUL forward type.
                phpForwardTypesRemoveFilter = CRuleForwardAction.GetPHPForwardTypeListTopPriorityCompareToRUL(ruleFwdType);


                if (allProfileRulesPHP != null)
                {
                    noActiveProfile = allProfileRulesPHP.ProfileActive == null || allProfileRulesPHP.ProfileActive.RulesGuids == null || allProfileRulesPHP.ProfileActive.RulesGuids.Count == 0;

                    // Counts the same PHP rule set as the PHP variant but with no RUL cross-check.
                    // Under a manual presence on a schedule rule, it leaves out deviations whose
                    // forward type is in the top-priority list.
                    cTotal = allProfileRulesPHP
                            .Where(x =>
                                x.ApplicationGuid == CTwsApplicationsGuids.PHP &&
                                x.PriorityOrder != delayPriority &&
                                (x.InstantType == presenceType ||
                                  (isManualPresence && x.InstantType == EPresenceType.INACTIVITY)
                                ) &&
                                x.ActivationState != ERuleActivationState.RULE_OUT_OF_SCHEDULE &&
                                x.ActivationState != ERuleActivationState.RULE_ACTIVATION_OFF &&
                                x.InstantType != CInstantType.CInstantForType(EPresenceType.ALLDAY) &&
                                 (!isManualPresence ||
                                    !(x.Forward.Action == (int)EActionType.DEVIATION &&
                                      phpForwardTypesRemoveFilter.Contains(x.Forward.ForwardType)))
                                )
                               .ToList().Count;
                }

                CLogger.Info("CountPHPConflictedPHPUserRulesActiveByPresenceAndForward {0} ", cTotal);

            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

            return cTotal;
        }

        /// <summary>
        /// If CAL Rule Activation is on : Disable user's rules with instants greather than {instantObj}
        /// Else (CAL Activation rule is off) Disable user's rules with EQUALS instants than {instantObj}
        /// </summary>
        /// <param name="guidUser">user's guid</param>
        /// <param name="ruleGuid">CAL rule that trigerred the event </param>
        /// <param name="instantObj">Instant that need to be compare with user's CAL Rules</param>
        public EError DisableUserRulesCauseCALRuleActivationByPresenceAndForwardType(string guidUser, string ruleGuid, string appGuid,
                                                     ERuleActivationState activationState, CRuleInstant instantObj,
                                                     EForwardType ruleFwdType)
        {
            // Picks the PHP rules that compete with the triggering rule's forward type, then
            // changes their states in three levels: the trigger's instant value 0 (level 0), equal
            // instants for PHP triggers (level 1), and forced manual activation (level 2). Nothing
            // is saved here; callers keep working on the cached rule objects.
            string login = guidUser;
            string CAL_GuidRule = ruleGuid;
            var calInstantObj = instantObj;

            EError resError = EError.NO_ERROR;
            bool hasSetActiveRule = false;
            IEnumerable<CRule> rulesToDisable = null;
            List<EForwardType> phpForwardTypesRemoveFilter = null; //boot with no intentionnal forward.
            List<EForwardType> rulRulesFilter = null;
            bool noActiveProfile = true;

            CLogger.Info("DisableUserRulesCauseCALRuleActivationByPresenceAndForwardType {0} {1} {2} ",
                                                                                CAL_GuidRule, activationState.ToString(), calInstantObj.PresenceType.ToString());

            try
            {
                // Guid format check; a bad login is caught below and returns UNKNOWN.
                new Guid(login);

            	var allProfileRulesPHP = GetCachedRules(CTwsApplicationsGuids.CAL, login, default(ERuleType), false);

                int delayPriority = CRulesDatabaseObjectsHelper.PRIORITY_ACTIVATION_DELAY;

                // The filter lists depend on the triggering application. Any appGuid other than
                // PHP or RUL leaves them null, so no rule is selected and ERROR_NO_RULE_FOUND is
                // returned.
                if (appGuid == CTwsApplicationsGuids.PHP)
                {
                    phpForwardTypesRemoveFilter = CRuleForwardAction.GetPHPForwardTypeListConflictPriorityCompareToPHP(ruleFwdType);
                    rulRulesFilter = CRuleForwardAction.GetRULForwardTypeListLowPriorityCompareToPHP(ruleFwdType);
                }
                else if (appGuid == CTwsApplicationsGuids.RUL)
                {
                    phpForwardTypesRemoveFilter = CRuleForwardAction.GetPHPForwardTypeListTopPriorityCompareToRUL(ruleFwdType); 
                }

                if (allProfileRulesPHP != null)
                {
                    noActiveProfile = allProfileRulesPHP.ProfileActive == null || allProfileRulesPHP.ProfileActive.RulesGuids == null || allProfileRulesPHP.ProfileActive.RulesGuids.Count == 0;

                    // For a PHP trigger, selects non-delay, non-all-day PHP deviation rules whose
                    // forward type is in the conflict list and is also used by a non-delay RUL
                    // rule in the low-priority list. Unlike the count methods, activation states
                    // are not tested here.
                    if ( appGuid == CTwsApplicationsGuids.PHP && phpForwardTypesRemoveFilter != null && rulRulesFilter != null)
                    {
                        rulesToDisable = allProfileRulesPHP
                               .Where(x =>
                                   x.ApplicationGuid == appGuid &&
                                   x.PriorityOrder != delayPriority &&
                                   x.InstantType != CInstantType.CInstantForType(EPresenceType.ALLDAY) &&
                                   x.Forward.Action == (int)EActionType.DEVIATION &&
                                   phpForwardTypesRemoveFilter.Contains(x.Forward.ForwardType) &&
                                   allProfileRulesPHP.Where(y =>
                                                       y.ApplicationGuid == CTwsApplicationsGuids.RUL &&
                                                       y.PriorityOrder != delayPriority &&
                                                       rulRulesFilter.Contains(y.Forward.ForwardType)
                                                   )
                                       .Select(y => y.Forward.ForwardType)
                                       .Contains(x.Forward.ForwardType)
                               );
                    }
                    else if (appGuid == CTwsApplicationsGuids.RUL && phpForwardTypesRemoveFilter != null)
                    {
                        // For a RUL trigger, selects every non-delay, non-all-day PHP deviation
                        // rule whose forward type is in the top-priority list.
                        rulesToDisable = allProfileRulesPHP
                               .Where(x =>
                                   x.ApplicationGuid == CTwsApplicationsGuids.PHP &&
                                   x.PriorityOrder != delayPriority &&
                                   x.InstantType != CInstantType.CInstantForType(EPresenceType.ALLDAY) &&
                                   x.Forward.Action == (int)EActionType.DEVIATION &&
                                   phpForwardTypesRemoveFilter.Contains(x.Forward.ForwardType)
                               );
                    }
                }

                // ToList runs the query once for the size check, and the foreach runs it again.
                // The filters do not test ActivationState, so the state changes made in the loop
                // do not change which rules the query yields.
                if ( rulesToDisable != null && rulesToDisable.ToList().Count() > 0 )
                {
                    foreach (CRule rule in rulesToDisable)
                    {
                        //PRIORITY SOLVING CONDITIONS
                        var ruleInstantToDisable = new CRuleInstant(rule.InstantType, rule.InstantEnum, rule.InstantCustom);

                        //LEVEL 0 CONDITIONS : SOLVE EVENTS CONCERNING ON NO PRESENCE RULES
                        if (calInstantObj.InstantInt == 0)
                        {
                            hasSetActiveRule = true;
                            var stateCAL = ERuleActivationState.RULE_ACTIVATION_OFF;
                            if (rule.ApplicationGuid == CTwsApplicationsGuids.PHP && (int)rule.InstantType == 0)
                            {
                                stateCAL = ERuleActivationState.RULE_ACTIVATION_ON;
                            }

                            SetRuleActivation(CTwsApplicationsGuids.CAL, rule, stateCAL, /*noForward=*/ true);
                        }
                        else
                        {

                            //LEVEL 1 CONDITIONS : SOLVE EVENTS CONCERNING PRESENCE RULES (ON EQUALITY ONLY)
                            if (appGuid == CTwsApplicationsGuids.PHP)
                            {
                                if ( (activationState == ERuleActivationState.RULE_OUT_OF_SCHEDULE ||
                                     activationState == ERuleActivationState.RULE_FORCED_MANUAL_ACTIVATION_ON))
                                {
                                    if (ruleInstantToDisable.Equals(calInstantObj))
                                    {
                                        hasSetActiveRule = true;
                                        // Rules selected for a PHP trigger all carry the PHP
                                        // application guid, so this path sets ON.
                                        var stateCAL = ERuleActivationState.RULE_ACTIVATION_ON;
                                        if (rule.ApplicationGuid == CTwsApplicationsGuids.RUL)
                                        {
                                            stateCAL = ERuleActivationState.RULE_ACTIVATION_OFF;
                                        }

                                        resError = SetRuleActivation(CTwsApplicationsGuids.CAL, rule, stateCAL, /*noForward=*/ true);
                                        // The cached rule's state is changed only after the store
                                        // call succeeds, so the object matches what was stored.
                                        if (resError == EError.NO_ERROR)
                                        {
                                            rule.ActivationState = stateCAL;
                                        }
                                    }
                                }
                            }

                            //LEVEL 2 CONDITIONS : SOLVE EVENTS CONCERNING MANUAL RULES
                            if ( activationState == ERuleActivationState.RULE_FORCED_MANUAL_ACTIVATION_ON)
                            {
                                if (rule.InstantType == calInstantObj.PresenceType)
                                {
                                    // Together these two tests let a rule through when its instant
                                    // differs from the trigger's, or when appGuid is neither RUL
                                    // nor PHP. Rules with an equal instant are not put out of
                                    // schedule here.
                                    if (!(appGuid == CTwsApplicationsGuids.RUL) || !ruleInstantToDisable.Equals(calInstantObj))
                                    {
                                        if (!(appGuid == CTwsApplicationsGuids.PHP) || !ruleInstantToDisable.Equals(calInstantObj))
                                        {
                                            hasSetActiveRule = true;
                                            // Rules of the same presence type with a different
                                            // instant are parked as out of schedule.
                                            var state = ERuleActivationState.RULE_OUT_OF_SCHEDULE;

                                            resError = SetRuleActivation(CTwsApplicationsGuids.CAL, rule, state, /*noForward=*/ true);
                                            if (resError == EError.NO_ERROR)
                                            {
                                                rule.ActivationState = state;
                                            }
                                        }
                                    }
                                }

                                // A rule still forced on with a non-zero instant is switched off
                                // when it equals the shared value-0 instant or has a lower instant
                                // value than the trigger. For example, a rule at 2 against a
                                // trigger at 5 goes off, while one at 7 stays. A rule moved out of
                                // schedule just above no longer passes this check.
                                if (rule.ActivationState == ERuleActivationState.RULE_FORCED_MANUAL_ACTIVATION_ON && ruleInstantToDisable.InstantInt != 0)
                                {
                                    if (ruleInstantToDisable.Equals(GetInstantValue0()) || ruleInstantToDisable.InstantInt < calInstantObj.InstantInt)
                                    {
                                        hasSetActiveRule = true;
                                        var state = ERuleActivationState.RULE_ACTIVATION_OFF;

                                        resError = SetRuleActivation(CTwsApplicationsGuids.CAL, rule, state, /*noForward=*/ true);
                                        if (resError == EError.NO_ERROR)
                                        {
                                            rule.ActivationState = state;
                                        }
                                    }
                                }
                            } 
                        }

                        // The flag is never reset, so once any rule has been changed the message
                        // stops being logged for the rest of the loop.
                        if (!hasSetActiveRule) CLogger.Info("DisableUserRulesCauseCALRuleActivationByPresenceAndForwardType: no (active) rule found to set state.");
                        // The first failed level 1 or level 2 call stops the loop and returns that
                        // error, leaving later rules untouched. Level 0 results do not set
                        // resError.
                        if ( resError != EError.NO_ERROR ) return resError;

                    }

                } else
                {
                    CLogger.Info("DisableUserRulesCauseCALRuleActivationByPresenceAndForwardType no (active) rule with instant {0} found to set type forward.", calInstantObj.PresenceType.ToString());
                    // An empty selection, including an unsupported appGuid or missing cached
                    // rules, is reported as ERROR_NO_RULE_FOUND.
                    resError = EError.ERROR_NO_RULE_FOUND;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a non-guid login, is logged and reported as UNKNOWN.
                CLogger.Error(ex);
                resError = EError.UNKNOWN;
            }

            return resError;
        }

        /// <summary>
        /// Resets the activation state of user's rules conflicting with the given forward type.
        /// </summary>
        /// <param name="guidUser">user's guid</param>
        /// <param name="appGuid">application of the rule that trigerred the event</param>
        /// <param name="ruleFwdType">forward type that need to be compare with user's CAL Rules</param>
        public EError DisableOrTempDisableUserRulesCauseManualRulesActivation(string guidUser, 
                                                                                                    string appGuid,
                                                                                                     EForwardType ruleFwdType)
        {
            string login = guidUser;

            EError resError = EError.NO_ERROR;
            IEnumerable<CRule> rulesToDisable = null;
            List<EForwardType> phpForwardTypesFilter = null;
            List<EForwardType> rulForwardTypesFilter = null;
            bool noActiveProfile = true;

            CLogger.Info("DisableOrTempDisableUserRulesCauseManualRulesActivation {0}",
                                                                                login);
            
            try
            {
                // Guid format check; a failure goes to the catch and returns UNKNOWN.
                new Guid(login);

            	var allProfileRulesPHP = GetCachedRules(CTwsApplicationsGuids.CAL, login, default(ERuleType), false);

                // Fixed to forced manual on, so the first test in the RUL filter below is always
                // false and the RUL cross-check is always evaluated.
                ERuleActivationState activationState = ERuleActivationState.RULE_FORCED_MANUAL_ACTIVATION_ON;

                if (appGuid == CTwsApplicationsGuids.PHP)
                {
                    phpForwardTypesFilter = CRuleForwardAction.GetPHPForwardTypeListConflictPriorityCompareToPHP(ruleFwdType);
                    rulForwardTypesFilter = CRuleForwardAction.GetRULForwardTypeListLowPriorityCompareToPHP(ruleFwdType);
                }
                else if (appGuid == CTwsApplicationsGuids.RUL)
                {
                    phpForwardTypesFilter = CRuleForwardAction.GetPHPForwardTypeListTopPriorityCompareToRUL(ruleFwdType);
                }

                if (allProfileRulesPHP != null)
                {
                    noActiveProfile = allProfileRulesPHP.ProfileActive == null || allProfileRulesPHP.ProfileActive.RulesGuids == null || allProfileRulesPHP.ProfileActive.RulesGuids.Count == 0;

                    if (appGuid == CTwsApplicationsGuids.PHP && phpForwardTypesFilter != null && rulForwardTypesFilter != null)
                    {
                        // For a PHP trigger, selects non-all-day PHP rules that are not
                        // conflicting deviations and whose forward type matches a non-delay,
                        // non-all-day RUL rule. That RUL rule must have an instant of INTANT_OFF,
                        // or INTANT_NEVER while out of schedule.
                        rulesToDisable = allProfileRulesPHP
                               .Where(x =>
                                   x.ApplicationGuid == appGuid &&
                                   x.InstantType != CInstantType.CInstantForType(EPresenceType.ALLDAY) &&
                                   !(x.Forward.Action == (int)EActionType.DEVIATION &&
                                     phpForwardTypesFilter.Contains(x.Forward.ForwardType)) &&
                                               allProfileRulesPHP.Where(y =>
                                                                   y.ApplicationGuid == CTwsApplicationsGuids.RUL &&
                                                                   y.PriorityOrder != CRulesDatabaseObjectsHelper.PRIORITY_ACTIVATION_DELAY &&
                                                                   (((int)y.InstantEnum == CRuleInstant.INTANT_OFF) || 
                                                                    ((int)y.InstantEnum == CRuleInstant.INTANT_NEVER && y.ActivationState == ERuleActivationState.RULE_OUT_OF_SCHEDULE)) &&
                                                                   y.InstantType != CInstantType.CInstantForType(EPresenceType.ALLDAY)
                                                   )
                                           .Select(y => y.Forward.ForwardType)
                                           .Contains(x.Forward.ForwardType)
                               );
                    }
                    else if (appGuid == CTwsApplicationsGuids.RUL && phpForwardTypesFilter != null)
                    {
                        // For a RUL trigger, selects non-all-day PHP rules whose forward type
                        // matches a RUL rule that is non-delay and non-all-day, has a forward type
                        // in the top-priority list and an INTANT_OFF instant, and is not out of
                        // schedule.
                        rulesToDisable = allProfileRulesPHP
                               .Where(x =>
                                   x.ApplicationGuid == CTwsApplicationsGuids.PHP &&
                                   x.InstantType != CInstantType.CInstantForType(EPresenceType.ALLDAY) &&
                                    (activationState != ERuleActivationState.RULE_FORCED_MANUAL_ACTIVATION_ON ||
                                        (allProfileRulesPHP.Where(y =>
                                                            y.ApplicationGuid == CTwsApplicationsGuids.RUL &&
                                                            y.PriorityOrder != CRulesDatabaseObjectsHelper.PRIORITY_ACTIVATION_DELAY &&
                                                            phpForwardTypesFilter.Contains(y.Forward.ForwardType) &&
                                                            (int)y.InstantEnum == CRuleInstant.INTANT_OFF &&
                                                            y.ActivationState != ERuleActivationState.RULE_OUT_OF_SCHEDULE &&
                                                            y.InstantType != CInstantType.CInstantForType(EPresenceType.ALLDAY))
                                          .Select(y => y.Forward.ForwardType)
                                          .Contains(x.Forward.ForwardType)))
                               );
                    }
                }

                if (rulesToDisable != null && rulesToDisable.ToList().Count() > 0)
                {
                    foreach (CRule rule in rulesToDisable)
                    {
                        // Off by default, but a PHP rule whose instant type casts to 0 is switched
                        // on. Each SetRuleActivation result is ignored, so the method still
                        // returns NO_ERROR if a call fails.
                        var state = ERuleActivationState.RULE_ACTIVATION_OFF;
                        if (rule.ApplicationGuid == CTwsApplicationsGuids.PHP && (int)rule.InstantType == 0)
                        {
                            state = ERuleActivationState.RULE_ACTIVATION_ON;
                        }

                        SetRuleActivation(CTwsApplicationsGuids.CAL, rule, state, /*noForward=*/ true);
                    }

                }
                else
                {
                    CLogger.Info("DisableOrTempDisableUserRulesCauseManualRulesActivation no (active) rule found.");
                    // Reported when no rule matched, including when appGuid is neither PHP nor
                    // RUL.
                    resError = EError.ERROR_NO_RULE_FOUND;
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                resError = EError.UNKNOWN;
            }

            return resError;

        }

        /// <summary>
        /// Disables user's rules with a presence instant matching the given presence.
        /// </summary>
        /// <param name="guidUser">user's guid</param>
        /// <param name="presence">Presence instant search</param>
        /// <returns></returns>
        public CResult DisableUserRulesOnPresence(string guidUser, CPresenceInfo presence)
        {
            string userGuid = guidUser;
            var result = new CResult();
            IEnumerable<CRule> presenceRules = null;
            bool noActiveProfile = true;
            // The presence is turned into an instant whose InstantInt is matched against each
            // rule's InstantEnum below.
            var instantObj = new CRuleInstant(presence.Type, presence.StatusBusy, presence.UserPresenceGuid);
            
            CLogger.Info("DisableUserRulesOnPresence {0} {1}",
                                                    userGuid, instantObj);

            // Named per user from the CAL cache id. ActivateRulesOnPresence uses the same name, so
            // the two serialize their read, change and save of that user's rules. WaitOne has no
            // timeout.
            using (var mtx = CMutex.CreateOpenMutex(EMutex.RuleUpdate + CRulesCache.GetID(CTwsApplicationsGuids.CAL, userGuid)))
            {
                mtx.WaitOne();

                try
                {
                    // A non-guid user throws here. The catch sets UNKNOWN and the finally still
                    // releases the mutex.
                    new Guid(userGuid);

                    var allProfileRulesPHP = GetCachedRules(CTwsApplicationsGuids.CAL, userGuid, default(ERuleType), false);

                    ERuleActivationState activationState = ERuleActivationState.RULE_FORCED_MANUAL_ACTIVATION_ON;

                    if (allProfileRulesPHP != null)
                    {
                        noActiveProfile = allProfileRulesPHP.ProfileActive == null || allProfileRulesPHP.ProfileActive.RulesGuids != null && allProfileRulesPHP.ProfileActive.RulesGuids.Count == 0;

                        // Selects non-delay, non-all-day PHP rules that are not out of schedule
                        // and whose instant value equals the presence's. The instant type must
                        // match the presence type, or be INACTIVITY when the presence is a
                        // schedule.
                        presenceRules = allProfileRulesPHP
                                .Where(x =>
                                    x.ApplicationGuid == CTwsApplicationsGuids.PHP &&
                                    x.PriorityOrder != CRulesDatabaseObjectsHelper.PRIORITY_ACTIVATION_DELAY &&
                                    (int)x.InstantEnum== instantObj.InstantInt &&
                                    (x.InstantType == presence.Type || (presence.Type == EPresenceType.SCHEDULE && x.InstantType == EPresenceType.INACTIVITY)) &&
                                    x.ActivationState != ERuleActivationState.RULE_OUT_OF_SCHEDULE &&
                                    x.InstantType != CInstantType.CInstantForType(EPresenceType.ALLDAY)
                            );
                    }

                    if (presenceRules != null && presenceRules.ToList().Count() > 0)
                    {
                        // Each match is set to forced manual activation with forwarding
                        // suppressed; individual results are ignored.
                        presenceRules.ToList().ForEach(rule => SetRuleActivation(CTwsApplicationsGuids.CAL, rule, activationState, /*noForward=*/ true));

                        // Saves the user's CAL rules with an empty profile guid and the true flag,
                        // after all states are set and while the mutex is still held.
                        SaveUserRules(CTwsApplicationsGuids.CAL, string.Empty, userGuid, true);
                    }
                    else
                    {
                        CLogger.Info("DisableRulesByPresence no rule found for the given instant {0}", instantObj);
                        // Errors are returned as the enum name in ErrorMessage; on success
                        // ErrorMessage is left at the CResult default.
                        result.ErrorMessage = EError.ERROR_NO_RULE_FOUND.ToString();
                    }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                    result.ErrorMessage = EError.UNKNOWN.ToString();
                }
                finally
                {
                    CLogger.Info("mutex release " + CRulesCache.GetID(CTwsApplicationsGuids.CAL, userGuid));
                    // Released in finally so an exception cannot leave the named mutex held. The
                    // using block then disposes the handle.
                    mtx.ReleaseMutex();
                }
            }

            CLogger.Info("OnPresence end");

            return result;
        }

        /// <summary>
        /// Enables next user's rules containing with a presence instant matching the given presence.
        /// </summary>
        /// <param name="guidUser">user's guid</param>
        /// <param name="presence">Presence instant search</param>
        /// <param name="isInactivityUpdate">Inform if the presence status id from an inactivity update</param>
        /// <returns></returns>
        public CResult ActivateRulesOnPresence(string guidUser, CPresenceInfo presence, bool isInactivityUpdate = false)
        {
            string userGuid = guidUser;
            var result = new CResult();
            IEnumerable<CRule> presenceRules = null;
            // Same instant construction as DisableUserRulesOnPresence, so both methods select
            // rules by the same value.
            var instantObj = new CRuleInstant(presence.Type, presence.StatusBusy, presence.UserPresenceGuid);

            CLogger.Info("ActivateRulesOnPresence {0} {1}",
                                                    userGuid, instantObj);

            // Same per-user mutex name as DisableUserRulesOnPresence, so activation and disabling
            // for one user never interleave.
            using (var mtx = CMutex.CreateOpenMutex(EMutex.RuleUpdate + CRulesCache.GetID(CTwsApplicationsGuids.CAL, userGuid)))
            {
                mtx.WaitOne();

                try
                {
                    new Guid(userGuid);

                    var allProfileRulesPHP = GetCachedRules(CTwsApplicationsGuids.CAL, userGuid, default(ERuleType), false);

                    
                    if (allProfileRulesPHP != null)
                    {
                        // Same selection as DisableUserRulesOnPresence: non-delay, non-all-day PHP
                        // rules matching the presence value and type, and not out of schedule.
                        presenceRules = allProfileRulesPHP
                                .Where(x =>
                                    x.ApplicationGuid == CTwsApplicationsGuids.PHP &&
                                    x.PriorityOrder != CRulesDatabaseObjectsHelper.PRIORITY_ACTIVATION_DELAY &&
                                    (int)x.InstantEnum == instantObj.InstantInt &&
                                    (x.InstantType == presence.Type || (presence.Type == EPresenceType.SCHEDULE && x.InstantType == EPresenceType.INACTIVITY)) &&
                                    x.ActivationState != ERuleActivationState.RULE_OUT_OF_SCHEDULE &&
                                    x.InstantType != CInstantType.CInstantForType(EPresenceType.ALLDAY)
                            );
                    }

                    var sorter = new CRulesSorter();
                    
                    // Sorts the whole cached collection in place. presenceRules is a deferred
                    // query over this collection, so the matches are enumerated, and activated, in
                    // sorter order.
                    allProfileRulesPHP.Sort(0, allProfileRulesPHP.Count, sorter);


                    if ( presenceRules != null && presenceRules.ToList().Count() > 0 )
                    {
                        // Activates each match with forwarding allowed and passes the inactivity
                        // flag on; individual results are ignored.
                        presenceRules.ToList().ForEach(rule => SetRuleActivation(CTwsApplicationsGuids.CAL, rule, ERuleActivationState.RULE_ACTIVATION_ON, false, isInactivityUpdate));
                        
                        // The active profile's guid is used when there is one, else an empty guid.
                        SaveUserRules(CTwsApplicationsGuids.CAL, allProfileRulesPHP.ProfileActive != null ? allProfileRulesPHP.ProfileActive.Guid : string.Empty, userGuid, false);
                    }
                    else
                    {
                        // No matching rule leaves the rules unsaved and reports
                        // ERROR_NO_RULE_FOUND.
                        result.ErrorMessage = EError.ERROR_NO_RULE_FOUND.ToString();
                    }

                    // Logs an empty string when ErrorMessage was never set, which is the success
                    // case.
                    CLogger.Info("ActivateRulesOnPresence Global result {0} {1} {2}", userGuid, instantObj, result.ErrorMessage ?? string.Empty);
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                    result.ErrorMessage = EError.UNKNOWN.ToString();
                }
                finally
                {
                    CLogger.Info("mutex release " + CRulesCache.GetID(CTwsApplicationsGuids.CAL, userGuid));
                    // Released in finally so the mutex is freed even after an exception.
                    mtx.ReleaseMutex();
                }
            }

            CLogger.Info("OnPresence end");

            return result;
        }
        #endregion
    }
}
