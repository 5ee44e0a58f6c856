/*
 * Decides whether a stored call rule applies to one call at one instant. IsApplicable runs a chain
 * of checks and returns false at the first one that fails: activation state, call direction,
 * forward type against the caller's number type, the date, hour, day and presence window, the
 * exclusion filters, then the inclusion filters. MatchesFilters tests a "from" side against
 * numberOfUser and a "to" side against numberOfUser2. Each side ORs four checks: phone number,
 * contact, contacts list and directory. These checks turn the number into contacts through the
 * dialing plan and contacts controllers reached via CContext. Any exception raised in the chain is
 * logged and counts as not applicable.
 */
using System;
using RaldaNo;
using TWS_Context;
using TWS_Logger;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using DorsaLix;

namespace TWS_RulesController
{
    /// <summary>
    /// Holds only static members and keeps no state, so results depend only on the arguments and on
    /// what the CContext controllers return.
    /// </summary>
    public class CRuleIsApplicable
    {
        /// <summary>
        /// The nested ifs fix the order of the checks, so cheap field tests run before the presence
        /// lookup and the contact lookups. Any check that fails, or any exception, ends at the
        /// final return false.
        /// </summary>
        public static bool IsApplicable(string guidUser, CRule rule, DateTime dt, string numberOfUser, string numberOfUser2, ENumMapNumberType userNumberType, string contactPhoneType, ECallDirectionType callDirection, bool resolveConflict)
        {
            try
            {
                // A forward rule in Partial state passes here only when it carries a presence
                // condition. For example, Partial with InstantType None is rejected.
                if (rule.ActivationState == ERuleActivationState.Active   //the rule must be activated
                    || (rule.RuleType == ERuleType.RuleForward && rule.ActivationState == ERuleActivationState.Partial && rule.InstantType != EPresenceType.None))//the rule must not be in CFA mode, is undefined, or in Ringing
                {
                    // The rule's direction must equal the call's direction, or the rule must cover
                    // both directions.
                    if (rule.CallDirection == callDirection || rule.CallDirection == ECallDirectionType.Both)
                    {
                        if (IsApplicableForForwardAction(rule.ForwardType, userNumberType))//for a forward action the type of the forwardNumber can be use, else just dismiss the rule
                        {
                            if (IsApplicableForTheInstant(rule, dt))
                            {
                                // For an exclusion list this returns true when no exclusion filter
                                // matched, so a caller found in an exclusion filter stops the rule
                                // here.
                                if (MatchesFilters(rule.DomainGuid, guidUser, rule.RuleFiltersExclude, numberOfUser, numberOfUser2, contactPhoneType, ERuleFilterType.Exclusion)) //in case of CFA rule the numberOfUser is not empty
                                {
                                    if (MatchesFilters(rule.DomainGuid, guidUser, rule.RuleFiltersInclude, numberOfUser, numberOfUser2, contactPhoneType, ERuleFilterType.Inclusion))
                                    {
                                        // Rules of the REC application return true as soon as the
                                        // filters pass and skip the forward-number comparison
                                        // below.
                                        if (rule.ApplicationGuid == CTwsApplicationsGuids.REC)
                                        {
                                            return true;
                                        }
                                        if (resolveConflict)
                                        {
                                            return true;
                                        }
                                        if (!resolveConflict)
                                        {
                                            // Rejects the rule when numberOfUser equals the
                                            // forward target computed by
                                            // CRuleForwardAction.GetOfficialForwardNumber from the
                                            // rule's forward fields.
                                            if (numberOfUser == CRuleForwardAction.GetOfficialForwardNumber(guidUser, rule.ForwardPersonGuid, rule.ForwardPerson, rule.ForwardNumber, rule.ForwardPhoneType, rule.ForwardToVoiceMail))//if conflict test if the number is the same
                                            {
                                                return false;
                                            }
                                            return true;
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from any check are logged here and then fall through to the return
                // false below. This includes a null numberOfUser reaching Trim in
                // CheckByPhoneNumber.
                CLogger.Error(ex);
            }
            return false;
        }

        /// <summary>
        /// the forward type can have only numbers that come with the numberType, because we will search the ruleable person by the number
        /// so if we don't have a number type => nothing to forward.
        /// </summary>
        /// <param name="fwdType"></param>
        /// <param name="userNumberType"></param>
        /// <returns></returns>
        public static bool IsApplicableForForwardAction(EForwardType fwdType, ENumMapNumberType userNumberType)
        {
            // Only PstnNum and MobileNum can pass. Every other number type falls to the final
            // return false.
            switch (userNumberType)
            {
                #region case UserNumberType
                case ENumMapNumberType.PstnNum:
                    //for Pstn number
                    switch (fwdType)
                    {
                        // A PSTN caller accepts the generic forward types, their Pstn variants and
                        // StatusBusyOrRingingOrWarping. For example, EternalMobile with PstnNum
                        // reaches return false.
                        case EForwardType.Eternal:
                        case EForwardType.EternalPstn:
                        case EForwardType.RingingTimeout:
                        case EForwardType.RingingTimeoutPstn:
                        case EForwardType.StatusUndefined:
                        case EForwardType.StatusUndefinedPstn:
                        case EForwardType.StatusBusyOrRingingOrWarping:
                            return true;
                    }
                    return false;
                #endregion
                case ENumMapNumberType.MobileNum:
                    //for Mobile number
                    switch (fwdType)
                    {
                        // The same set as for PSTN, but with the Mobile variants in place of the
                        // Pstn ones.
                        case EForwardType.Eternal:
                        case EForwardType.EternalMobile:
                        case EForwardType.RingingTimeout:
                        case EForwardType.RingingTimeoutMobile:
                        case EForwardType.StatusUndefined:
                        case EForwardType.StatusUndefinedMobile:
                        case EForwardType.StatusBusyOrRingingOrWarping:
                            return true;
                    }
                    return false;
            }
            return false;
        }


        /// <summary>
        /// check if the rule is applicable for the instant
        /// check the timeslot
        /// check the instant
        /// </summary>
        /// <param name="rule"></param>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static bool IsApplicableForTheInstant(CRule rule, DateTime dt)
        {
            // ret starts true and is cleared by the time window or by a presence mismatch. Later
            // steps never set it back to true.
            bool ret = true;
            EPresenceType presenceType = rule.InstantType;
            //time range
            if (CRuleRangeDate.IsInsideDate(dt, rule.DateStart, rule.DateEnd) && CRuleRangeDate.IsInsideHour(dt, rule.TimeStart, rule.TimeEnd) && CRuleRangeDate.IsInsideDay(dt, rule.Days))
            {
                // All three range checks must hold. IsInsideDate compares dt converted to UTC
                // against the stored start and end ticks, bounds included. IsInsideHour uses local
                // seconds of the day, where -1 on either bound means no limit and a start after
                // the end wraps past midnight. For example, with start 72000 and end 18000, 02:00
                // gives 7200, which is inside. IsInsideDay uses the UTC weekday, and a null list
                // means any day.
                ret &= true;
            }
            else
            {
                ret = false;
            }

            //presence
            CPresenceInfo[] presences = null;
            // Presence is read only for rules with a presence condition. The read still happens
            // when the time window has already failed, and .Result blocks until the contacts
            // controller answers.
            if (presenceType != EPresenceType.None)
            {
                presences = CContext.Controllers.Contacts.GetContactActualPresence(rule.UserGuid).Result;
                // Without any presence entry, a presence-conditioned rule cannot apply.
                if (presences == null || presences.Length == 0)
                {
                    ClTrace.WriteLine("ruleistoocomplicated.c.dontlikefirstpresenceon8");
                    ret = false;
                }
                if (ret == true)
                {
                    int instantEnum = rule.InstantEnum;
                    // Each entry's StatusBusy is compared, ignoring case, to the name of
                    // InstantEnum cast to the rule's enum. A matching entry leaves ret as it is. A
                    // non-matching entry of the same presence type clears it, and entries of other
                    // types are ignored. So every entry of the rule's type must match.
                    foreach (CPresenceInfo presence in presences)
                    {
                        switch (presenceType)
                        {
                            case EPresenceType.CalendarState:
                                if (presence.StatusBusy.ToUpper() == ((ECalendarState)instantEnum).ToString().ToUpper())
                                {
                                    ret &= true;
                                }
                                else if (presence.Type == presenceType)
                                {
                                    ret = false;
                                }
                                break;
                            case EPresenceType.TwsStatus:
                                if (presence.StatusBusy.ToUpper() == ((ETWSState)instantEnum).ToString().ToUpper())
                                {
                                    ret &= true;
                                }
                                else if (presence.Type == presenceType)
                                {
                                    ret = false;
                                }
                                break;
                            case EPresenceType.None:
                                ret = false;
                                break;
                            // Any other presence type on the rule makes the rule inapplicable.
                            default:
                                ret = false;
                                break;
                        }
                    }
                }
                if (ret == false)
                {
                    return false;
                }
            }
            return ret;
        }

        /// <summary>
        /// Checks the filters of the "From" direction against the calling number, then the filters of the "To" direction against the called number.
        /// Each direction is tested by phone number, by contact, by contacts list and by directory.
        /// </summary>
        /// <param name="domainGuid"></param>
        /// <param name="guidUser">Person guid</param>
        /// <param name="ruleFilters"></param>
        /// <param name="numberOfUser">Phone call</param>
        /// <param name="numberOfUser2">Full number call</param>
        /// <param name="contactPhoneType"></param>
        /// <param name="applyResult">A rule must be triggered at least one exception in result is equal "true" rule not applied</param>
        /// <returns></returns>
        internal static bool MatchesFilters(string domainGuid, string guidUser, List<CRuleFilter> ruleFilters, string numberOfUser, string numberOfUser2, string contactPhoneType, ERuleFilterType applyResult)
        {
            bool fromSideMatch = false;
            bool toSideMatch = false;
            IEnumerable<CRuleFilter> filters;
            CContact[] topContactsForNumber = null;
            CContact[] topContactsForNumber2 = null;

            // A missing or empty filter list passes for both exclusion and inclusion.
            if (ruleFilters == null || ruleFilters.Count == 0)
            {
                return true;
            }
            filters = ruleFilters.Where(ruleFilter => ruleFilter.SearchType == ERuleSearchType.ByNumberFrom || ruleFilter.SearchType == ERuleSearchType.ByNumberFromTo);
            // "From" filters are ByNumberFrom or ByNumberFromTo. With none, the side takes the
            // neutral value: true for inclusion and false for exclusion.
            if (filters == null || filters.ToList().Count() == 0)
            {
                fromSideMatch = (applyResult == ERuleFilterType.Inclusion);
            }
            else
            {
                // The checks short-circuit in this order. topContactsForNumber stays null here
                // because a callee's reassignment of the parameter does not flow back. So each
                // check that needs contacts performs its own lookup.
                fromSideMatch = CheckByContactPhoneNumber(domainGuid, guidUser, topContactsForNumber, numberOfUser, contactPhoneType, filters) ||
                         CheckByContact(domainGuid, guidUser, topContactsForNumber, numberOfUser, filters) ||
                         CheckByContactGroup(domainGuid, guidUser, topContactsForNumber, numberOfUser, filters) ||
                         CheckByDirectory(domainGuid, guidUser, topContactsForNumber, numberOfUser, filters);
            }
            // Ends early when the "from" side already decides: an exclusion match rejects, and an
            // inclusion miss rejects.
            if (fromSideMatch == true && applyResult == ERuleFilterType.Exclusion)
            {
                return !fromSideMatch;
            }
            else if (fromSideMatch == false && applyResult == ERuleFilterType.Inclusion)
            {
                return fromSideMatch;
            }

            //continue with topContactGroupsForAll
            filters = ruleFilters.Where(ruleFilter => ruleFilter.SearchType == ERuleSearchType.ByNumberTo || ruleFilter.SearchType == ERuleSearchType.ByNumberFromTo);
            // "To" filters are ByNumberTo or ByNumberFromTo, tested against numberOfUser2 with the
            // same neutral defaults.
            if (filters == null || filters.ToList().Count() == 0)
            {
                toSideMatch = (applyResult == ERuleFilterType.Inclusion);
            }
            else
            {
                toSideMatch = CheckByContactPhoneNumber(domainGuid, guidUser, topContactsForNumber2, numberOfUser2, contactPhoneType, filters) ||
                          CheckByContact(domainGuid, guidUser, topContactsForNumber2, numberOfUser2, filters) ||
                          CheckByContactGroup(domainGuid, guidUser, topContactsForNumber2, numberOfUser2, filters) ||
                          CheckByDirectory(domainGuid, guidUser, topContactsForNumber2, numberOfUser2, filters);
            }
            // Exclusion passes only when neither side matched. Inclusion needs both sides. For
            // example, inclusion with only a matching ByNumberFrom filter gives from true and to
            // true by default, so it passes.
            if (applyResult == ERuleFilterType.Exclusion)
            {
                return !(fromSideMatch || toSideMatch) ? true : false;
            }
            else
            {
                return (applyResult == ERuleFilterType.Inclusion) ? (fromSideMatch && toSideMatch) : false;
            }

        }

        /// <summary>
        /// handling filter rule type "by contact"
        /// </summary>
        /// <returns></returns>
        private static bool CheckByContact(string domainGuid, string guidUser, CContact[] topContactsForNumber, string numberOfUser, IEnumerable<CRuleFilter> ruleFilters)
        {
            bool result = false;
            // Resolves the number to contacts when none were given. A null or empty number yields
            // an empty array, which matches nothing.
            if (topContactsForNumber == null)
            {
                topContactsForNumber = SearchTopContactsForNumber(domainGuid, guidUser, numberOfUser);
            }
            if (topContactsForNumber != null)
            {
                // Pairs each resolved contact with each Contacts filter and matches when the
                // contact's PersonGuid equals the filter's WhatGuid.
                var contacts = from person in topContactsForNumber
                               from ruleFilter in ruleFilters
                               where ruleFilter.WhatType == ERuleFilterWhatType.Contacts && person.PersonGuid == ruleFilter.WhatGuid
                               select person;
                if (contacts != null)
                {
                    return contacts.ToList().Count() > 0;
                }
            }
            return result;
        }

        /// <summary>
        /// handling filter rule type "by contacts lists"
        /// </summary>
        /// <returns></returns>
        private static bool CheckByContactGroup(string domainGuid, string guidUser, CContact[] topContactsForNumber, string numberOfUser, IEnumerable<CRuleFilter> ruleFilters)
        {
            bool result = false;
            if (topContactsForNumber == null)
            {
                topContactsForNumber = SearchTopContactsForNumber(domainGuid, guidUser, numberOfUser);
            }
            if (topContactsForNumber != null)
            {
                // Gathers the WhatGuid of every ContactsGroup filter. Without any, the check is
                // false and the contacts controller is not asked.
                IEnumerable<string> listGuids = ruleFilters.Where(ruleFilter => ruleFilter.WhatType == ERuleFilterWhatType.ContactsGroup).Select(ruleFilter => ruleFilter.WhatGuid);
                if (listGuids != null && listGuids.ToList().Count() > 0)
                {
                    // A resolved contact matches when the contacts lists controller places it in
                    // any of the gathered lists.
                    IEnumerable<CContact> contacts = topContactsForNumber.Where(person => CContext.Controllers.ContactsLists.IsPersonInContactsLists(person.PersonGuid, listGuids.ToArray()));
                    if (contacts != null)
                    {
                        result = contacts.ToList().Count() > 0;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// handling by directory
        /// </summary>
        /// <returns></returns>
        private static bool CheckByDirectory(string domainGuid, string guidUser, CContact[] topContactsForNumber, string numberOfUser, IEnumerable<CRuleFilter> ruleFilters)
        {
            bool result = false;
            if (topContactsForNumber == null)
            {
                topContactsForNumber = SearchTopContactsForNumber(domainGuid, guidUser, numberOfUser);
            }
            if (topContactsForNumber != null)
            {
                // Pairs every resolved contact with every PhoneBook filter.
                var inclusionRules = from person in topContactsForNumber
                                     from ruleFilter in ruleFilters
                                     where ruleFilter.WhatType == ERuleFilterWhatType.PhoneBook
                                     select new { person, ruleFilter };
                // A pair matches when the contact's merged directory guids include the filter's
                // WhatGuid. Null MergedInfos or a null guid list never match.
                var directoryMatches = inclusionRules.Where(a => (a.person.MergedInfos != null)
                                    && (a.person.MergedInfos.DirectoriesGuids != null)
                                    && (a.person.MergedInfos.DirectoriesGuids.Contains(a.ruleFilter.WhatGuid)));
                result = directoryMatches.Count() > 0;
            }
            return result;
        }

        /// <summary>
        /// True when any PhoneNumber or Contacts filter passes CheckByPhoneNumber. The contacts are
        /// resolved first, even if no filter of those kinds exists.
        /// </summary>
        private static bool CheckByContactPhoneNumber(string domainGuid, string guidUser, CContact[] topContactsForNumber, string numberOfUser, string contactPhoneType, IEnumerable<CRuleFilter> ruleFilters) //modif call numberOfUser for by group, but we need the original user number for the contacts by phone => numberOfUser2
        {
            bool result = false;
            if (topContactsForNumber == null)
            {
                topContactsForNumber = SearchTopContactsForNumber(domainGuid, guidUser, numberOfUser);
            }

            IEnumerable<CRuleFilter> ruleFilterList = ruleFilters.Where(ruleFilter => (ruleFilter.WhatType == ERuleFilterWhatType.PhoneNumber || ruleFilter.WhatType == ERuleFilterWhatType.Contacts) && CheckByPhoneNumber(domainGuid, topContactsForNumber, numberOfUser, contactPhoneType, ruleFilter));
            if (ruleFilterList != null)
            {
                // The filtered sequence is lazy and is evaluated only here, so CheckByPhoneNumber
                // runs during this ToList.
                result = ruleFilterList.ToList().Count() > 0;
            }
            return result;
        }

        private static bool CheckByPhoneNumber(string domainGuid, CContact[] topContactsForNumber, string numberOfUser, string contactPhoneType, CRuleFilter ruleFilter)
        {
            string phoneNumber = ruleFilter.PhoneNumber;
            // A lone "*" filter also matches a number that is empty, blank or made only of '+'
            // signs.
            if (string.IsNullOrWhiteSpace(numberOfUser.Trim('+')) && phoneNumber == "*")
            {
                return true;
            }
            // A '*' whose first occurrence is the last character makes a prefix filter. For
            // example, "0041*" matches "0041221234567". A lone "*" becomes an empty prefix and
            // matches any number.
            if (!string.IsNullOrEmpty(phoneNumber) && phoneNumber.IndexOf('*'.ToString()) == phoneNumber.Length - 1)
            {
                phoneNumber = phoneNumber.Trim('*');
                if (numberOfUser.Length >= phoneNumber.Length && numberOfUser.Substring(0, phoneNumber.Length) == phoneNumber)
                {
                    return true;
                }
            }
            else if (phoneNumber.IndexOf('[') == 0 && phoneNumber.IndexOf(']') == phoneNumber.Length - 1)
            {
                Regex regex = new Regex(phoneNumber.Substring(1, phoneNumber.Length - 2));
                if (regex.IsMatch(numberOfUser))
                {
                    return true;
                }
            }
            else
            {
                // Otherwise both numbers are normalized through the domain's dialing plan before
                // the comparison. An equal number then also needs the call's phone type to be
                // empty or equal to the filter's PersonPhoneType.
                string phoneNumberRule = CContext.Controllers.DialingPlan.NormalizeNumberFromPbxToCaller(domainGuid, phoneNumber);
                string phoneNumberCall = CContext.Controllers.DialingPlan.NormalizeNumberFromPbxToCaller(domainGuid, numberOfUser);
                if (phoneNumberRule == phoneNumberCall)
                {
                    if (string.IsNullOrWhiteSpace(contactPhoneType) || contactPhoneType == ruleFilter.PersonPhoneType)
                    {
                        return true;
                    }
                }
                else if (topContactsForNumber != null && topContactsForNumber.Length != 0)
                {
                    bool found = false;
                    if (string.IsNullOrEmpty(contactPhoneType))
                    {
                        // Applies only when the call gives no phone type. A contact whose
                        // PersonGuid is the filter's WhatGuid matches when the filter has no
                        // PersonPhoneType. If it has one, the contact's phone with the normalized
                        // call number must carry that type as its Key.
                        topContactsForNumber.ToList().ForEach(person =>
                        {
                            if (person.PersonGuid == ruleFilter.WhatGuid && person.Phones != null)
                            {
                                CContactInfo phone = person.Phones.FirstOrDefault(ph => ph.Value == phoneNumberCall);
                                if (string.IsNullOrEmpty(ruleFilter.PersonPhoneType) || (phone != null && phone.Key == ruleFilter.PersonPhoneType))
                                {
                                    found = true;
                                }
                            }
                        });
                    }
                    if (found)
                    {
                        return true;
                    }
                    // A call phone type equal to the filter's PersonPhoneType also matches here,
                    // without any further number comparison.
                    if (!string.IsNullOrEmpty(contactPhoneType) && contactPhoneType == ruleFilter.PersonPhoneType)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private static CContact[] SearchTopContactsForNumber(string domainGuid, string guidUser, string numberOfUser)
        {
            // Defaults to an empty array, so a null or empty number gives the callers a non-null
            // array with no contacts.
            CContact[] topContactsForNumber = new CContact[] { };
            if (!string.IsNullOrEmpty(numberOfUser))
            {
                // Normalizes the number through the domain's dialing plan before the contacts
                // controller looks up contacts for this domain and user.
                numberOfUser = CContext.Controllers.DialingPlan.NormalizeNumberFromPbxToCaller(domainGuid, numberOfUser);
                topContactsForNumber = CContext.Controllers.Contacts.GetByPhoneNumber(numberOfUser, domainGuid, false, guidUser);
            }
            return topContactsForNumber;
        }
    }
}
