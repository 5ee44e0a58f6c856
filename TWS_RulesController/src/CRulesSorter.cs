using System;
using System.Linq;
using System.Collections.Generic;
using DorsaLix;
using RaldaNo;

namespace TWS_RulesController
{
    /// <summary>
    /// Priority update for sorted list:
    /// 4 A not enabled rule of a greater precedence over a of a lesser one, how does that look like in the sorted list?
    /// 5 Two respective enabled rules (from different applications) same presence. Other things being equal, TWS rule gets more priority ( these rules should be instead removed from the db, so might be never an issue). Also according to member formula "TWS!CPBX$FOCIM" each PC user should have max one each forwarding rule, Journey and FocusTracking ( and no Voicemail/RUL of course ).
    /// 6 Two respective enabled rules of the same application atm bears an error, so still neither consider nor up to this moment.
    /// 
    /// 2 A enabled PHP default-rule vs a disabled RUL forwarding high precedence rule we'll presume this :
    ///     -> PHP has priority over RUL, PHP hast priority over RUL also after disabling of this rule
    /// 2 B Two enabled opening rules. TWS considers an active and disableable Journey as of higher precedence (not including PBX) if set for the same state and RUL as well of higher priority if set for Other.
    ///     -> Priority is like this: TWS (Rules) > PHP > RUL; RUL inactive Rules are sorted to the end  
    /// </summary>
    public class CRulesSorter : IComparer<CRule>
    {
        /// <summary>
        /// Forwarding rules from either PHP or RUL count as "top" for comparison by instant value.
        /// </summary>
        private bool IsPhpTop(CRule a)
        {
            bool retBool = false;
            if ((a != null) && (a.RuleType == ERuleType.Forwarding))
            {
                if ((a.ApplicationGuid == CTwsApplicationsGuids.PHP) || (a.ApplicationGuid == CTwsApplicationsGuids.RUL))
                {
                    retBool = true;
                }
            }
            return retBool;
        }

        private bool IsRULJourney(CRule a)
        {
            bool retBool = false;
            if ((a != null) && (a.RuleType == ERuleType.Opening) && (a.ApplicationGuid == CTwsApplicationsGuids.RUL))
            {
                retBool = true;
            }
            return retBool;
        }

        /// <summary>
        /// Builds a weight from the activation state (2048 per step), the instant type (shifted by
        /// 8) and 1 if a custom name exists. For example, state 1 with type 2 and a custom name
        /// gives 2048 + 512 + 1 = 2561.
        /// </summary>
        private int InstantValue(CRule pRule)
        {
            int iReturn = 0x00;
            int iInstantEnums = (int)pRule.InstantType;

            if (iInstantEnums == 0)  // == any instant
            {
                // "Any instant" (0) is given the count of enum members, so it outranks every
                // specific type.
                iInstantEnums = System.Enum.GetValues(pRule.InstantType.GetType()).Length;
            }

            // TWS:Available is weighted like no type, so a specific sub-presence wins over it.
            if (CRuleInstant.GetInstantInt(pRule.InstantType, pRule.InstantEnum) == CRuleInstant.GetInstantInt(EPresenceType.TWS, ETWSState.Available))
            {
                // if instant type is by default os tws:available, this will have no priority against a sub instant, ex. during meeting prs:30, prs:24
                iInstantEnums = 0;
            }

            int iInstantValue = 0
                + (2048 * (int)pRule.ActivationState)
                // example, we can ignore this for default tws avail, cause priority is by default then for the other presence types:
                + (iInstantEnums << 8)
                + (String.IsNullOrEmpty(pRule.InstantCustom) ? 0 : 1);

            iReturn += iInstantValue;
            return iReturn;
        }

        private int IsPhpDefaultRule(CRule pRule)
        {
            if (pRule.ApplicationGuid == CTwsApplicationsGuids.PHP)
            {
                // The bonus of 2 is too small to outweigh any instant difference; it only breaks
                // ties.
                return 2;
            }
            return 0;
        }

        private int RulePriority(CRule a, CRule b)
        {
            int iReturn = 0x00;
            CRule checkRule1 = a;
            CRule checkRule2 = b;

            // Puts the PHP rule first when the applications differ, so the forward-action check is
            // always asked from the PHP side.
            if ((a.ApplicationGuid != b.ApplicationGuid) && (b.ApplicationGuid == CTwsApplicationsGuids.PHP)) {

                checkRule1 = b;
                checkRule2 = a;
            }

            // sorted order should be like this:
            // va, vm (<- order is not given for this right now), fwd, rem, opn, cls ->
            bool retBool = CRuleForwardAction.IsRULTopPriorityCompareToPHP(checkRule1.ForwardType, checkRule2.ForwardType, (checkRule1.ApplicationGuid == checkRule2.ApplicationGuid));
            if ((a.ApplicationGuid == b.ApplicationGuid) && (a.ForwardType == b.ForwardType))
            {
                iReturn = 0x00;
            }
            else if (retBool == false)
            {
                iReturn = 0x01;

                if (checkRule2 == a)
                {
                    iReturn = -1;
                }
            }
            else if ((a.ApplicationGuid != b.ApplicationGuid) && (checkRule2.ApplicationGuid == CTwsApplicationsGuids.RUL) && ((int)checkRule2.ForwardType >= 12) && ((int)checkRule2.ForwardType <= 16))
            {
                iReturn = -1;
                if (checkRule2 == a)
                {
                    iReturn = 1;
                }
            }
            else
            {
                retBool = CRuleForwardAction.IsRULTopPriorityCompareToPHP(checkRule2.ForwardType, checkRule1.ForwardType, (checkRule1.ApplicationGuid == checkRule2.ApplicationGuid));
                if (retBool == false)
                {
                    iReturn = -1;
                    if (checkRule2 == a)
                    {
                        iReturn = 1;
                    }
                }
            }

            // Any remaining tie between different rules is broken by forward type, so 0 only comes
            // back for the same application and forward type.
            if ((a.ApplicationGuid != b.ApplicationGuid) || (a.ForwardType != b.ForwardType)) {
                if (iReturn == 0)
                {
                    iReturn = a.ForwardType < b.ForwardType ? 1 : -1;
                }
            }
            return iReturn;
        }

        /// <summary>
        /// Chckout function comment
        /// </summary>
        /// <param name="x">Rule 1</param>
        /// <param name="y">Rule 2</param>
        /// <returns>If result == 0</returns>
        int IComparer<CRule>.Compare(CRule x, CRule y)
        {
            int iReturn = 0;

            // The same GUID counts as equal even if other fields differ.
            if (x.Guid == y.Guid)
            {
                iReturn = 0;
            }
            else if ((x.ActivationState == ERuleActivationState._RuleDisabled) &&
                    (y.ActivationState == ERuleActivationState._RuleDisabled))
            {
                // Two disabled rules are ordered by name only; y before x in the call, together
                // with the final negation, makes the order ascending.
                iReturn = String.Compare(y.Name, x.Name);
            }
            else if (
                    (IsPhpTop(x) && IsPhpTop(y)) ||
                    ((IsRULJourney(x)) && IsPhpTop(y)) ||
                    (IsRULJourney(y) && IsPhpTop(x))

                )
            {

                // both are enabled rules (but without defaults)
                int iPriX = InstantValue(x);
                int iPriY = InstantValue(y);

                // Instant equal values means there are major changes to reflect this
                if (iPriX == iPriY)
                {
                    // either one of us is the PHP default rule:
                    iPriX += IsPhpDefaultRule(x);
                    iPriY += IsPhpDefaultRule(y);

                    int iPriorityCheck = RulePriority(x, y);
                    if (iPriorityCheck == 1)
                    {
                        // 64 outweighs the 32 modification-time bonus and the 2 PHP bonus, so
                        // forward-action priority decides ties before recency does.
                        iPriX += 64;
                    }
                    else if (iPriorityCheck == -1)
                    {
                        iPriY += 64;
                    }
                }
                // if two rules state the same everything and the modufued forward number user forward number to sort operates on date modified;
                if (x.LastTimeModified > y.LastTimeModified) { 
                    iPriX += 32;
                }           
                else if (y.LastTimeModified > x.LastTimeModified)
                {
                    iPriY += 32;
                }

                iReturn = iPriX - iPriY; 
            } 
            else if ((x != null) && (y != null))
            {
                // The fallback uses the stored Priority field. If either rule is null, it returns
                // 0.
                iReturn = y.Priority - x.Priority;
            } 
            // The negation sorts the larger weight first; every branch above computes "x over y"
            // as a positive value.
            return -1 * iReturn;
        }
    }
}
