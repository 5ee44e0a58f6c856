/*
 * Holds one user's rules as an ordered list and answers questions about them: which rule applies
 * first to a call, which domain they belong to, and how to move one rule to a new priority rank.
 * Device facts are resolved from the user's default device, which is fetched on first need and
 * cached in a field shared by the PBX type, softphone and number properties. Parameter-backed
 * flags query the parameters controller on every read. RuleMoveToRank sorts with CRulesSorter,
 * renumbers priorities around the moved rule, marks each changed rule ToBeSaved and sorts again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Telvirex.TWS.GenericClass;
using TWS_Logger;
using TWS_Context;
using DorsaLix;
using RaldaNo;
using TWS_Localizing;


namespace TWS_RulesController
{
    /// <summary>
    /// class to manage servers rules
    /// </summary>
    public class CRules : List<CRule>
    {
        private string _IDUser;
        /// <summary>
        /// Cached default device of _IDUser; once found it is reused by every device property, and
        /// a null result causes a new lookup on the next read.
        /// </summary>
        private CDevice _userDevice;
        private EPbxType _UserDevicePBXType;
        private string _UserDeviceNumber;
        private CProfile _ProfileActive;
        private EUserType _IDUserType;
        private bool bForcePBXActivationForUser;
        private bool bIsUserAuthorizedToCreateWithAdminRuleParameter = true;
        private bool bIsTimeToUpdateCauseNewAdminRule;
        private bool bKeepRulesInCacheWhileAdminUpdateOrMultiUpdates;
        /// <summary>
        /// Null means not resolved yet; it stays null while the user id is empty or no device is
        /// found, so resolution is retried on later reads.
        /// </summary>
        private bool? bIsSoftphoneNotSupervised;
        /// <summary>
        /// Set when the instance is created, through the field initializer.
        /// </summary>
        private DateTime _lastUpdate = DateTime.Now;

        /// <summary>
        /// All Rules
        /// </summary>
        public CRule[] Rules
        {
            get
            {
                // Returns a new array on each read, so adding or removing items in it does not
                // change this list.
                return this.ToArray();
            }
        }

        public string UserGuid
        {
            get
            {
                return _IDUser;
            }

            set
            {
                _IDUser = value;
            }
        }

        public string DomainGuid
        {
            get
            {
                // Takes the DomainGuid of the first non-null rule, even if that value is blank; an
                // empty list, or one holding only nulls, yields an empty string.
                string result = string.Empty;
                if (Count>0)
                {
                    foreach (CRule rule in this)
                    {
                        if (rule!=null 
                            && string.IsNullOrWhiteSpace(result))
                        {
                            result = rule.DomainGuid;
                            break;
                        }
                    }                    
                }

                return result;
            }
        }

        public CProfile ProfileActive
        {
            get
            {
                // Loaded once per instance; if the controller returns null, the next read queries
                // it again.
                if (_ProfileActive == null)
                {
                    _ProfileActive = CContext.Controllers.User.GetActiveProfile(UserGuid);
                }
                return _ProfileActive;
            }
            set
            {
                _ProfileActive = value;
            }
        }

        public DateTime LastUpdate
        {
            get
            {
                return _lastUpdate;
            }

            set
            {
                _lastUpdate = value;
            }
        }

        /// <summary>
        /// Get the UserDevice PBXType to know if we have to send command to phones (Manually PBX / Other PBX / etc..)
        /// </summary>
        public EPbxType UserDevicePBXType
        {
            get
            {
                // Reset on each read, so ManuallyPbx is returned whenever no device exists; when a
                // device exists, the PBX link lookup runs again on every read.
                _UserDevicePBXType = EPbxType.ManuallyPbx;

                if (_userDevice == null)
                {
                    _userDevice = GetUserDevice(_IDUser);
                }

                if (_userDevice != null)
                {
                    _UserDevicePBXType = GetUserDevicePBXType(_userDevice);
                }

                return _UserDevicePBXType;
            }
        }

        /// <summary>
        /// Dis if a Rule should be applted in Rule Engine
        /// </summary>
        public bool RuleShouldBePlayedInSoftphone
        {
            get
            {

                // The && short-circuits, so the standalone parameter is only read when the device
                // is an unsupervised softphone.
                return IsSoftphoneNotSupervised && !ForcePBXActivationForUser;

            }
        }

        public bool IsSoftphoneNotSupervised
        {
            get
            {
                // Resolves the flag only once, from the cached device, and logs the value it
                // found.
                if (!bIsSoftphoneNotSupervised.HasValue
                    && !string.IsNullOrEmpty(this._IDUser))
                {
                    if (_userDevice == null)
                    {
                        _userDevice = GetUserDevice(_IDUser);
                    }

                    if (_userDevice != null)
                    {
                        bIsSoftphoneNotSupervised = _userDevice.IsSoftphoneNotSupervised;
                        CLogger.Debug($"CRules.IsSoftphoneNotSupervised: UserGuid={this._IDUser}, SoftphoneNotSupervised for {_userDevice.Number}={this.bIsSoftphoneNotSupervised}");
                    }
                }

                if (!bIsSoftphoneNotSupervised.HasValue)
                {
                    return false;
                }
                else
                {
                    return bIsSoftphoneNotSupervised.Value;
                }
            }
        }

        public static CDevice GetUserDevice(string userGuid)
        {
            CDevice result = null;
            // Returns the contact's DefaultDevice, or null when no contact has this Guid or the
            // contact has no default device.
            CContact user = CContext.Database.Queryable<CContact>().FirstOrDefault(p => p.Guid == userGuid);
            if (user != null && user.DefaultDevice != null)
            {
                result = user.DefaultDevice;
            }

            return result;
        }

        public static EPbxType GetUserDevicePBXType(CDevice device)
        {
            // ManuallyPbx is the fallback whenever no PBX link can be resolved.
            EPbxType result = EPbxType.ManuallyPbx;

            CPbxLink pbxLink = null;
            CPbxLink[] pbxLinksByDomain = null;
            // There are three lookup routes: a direct lookup by the device's own link Guid, the
            // domain links filtered by protocol for non-Web devices, or all domain links for Web
            // devices.
            if (!string.IsNullOrWhiteSpace(device.PbxLinkGuid))
            {                
                // If this Guid matches no link, pbxLinksByDomain stays null, so the block below is
                // skipped and the result is ManuallyPbx.
                pbxLink = CContext.Database.Queryable<CPbxLink>().FirstOrDefault(p => p.Guid == device.PbxLinkGuid);
            }
            else if(device.Protocole != EProtocol.Web)
            {
                pbxLinksByDomain = CContext.Controllers.Admin.GetPbxLinksByProtocol(device.DomainGuid, device.Protocole);
            }
            else
            {
                pbxLinksByDomain = CContext.Controllers.Admin.GetPbxLinksByDomain(device.DomainGuid);
            }

            if (pbxLink == null && pbxLinksByDomain != null)
            {
                if (!string.IsNullOrWhiteSpace(device.PbxLinkGuid))
                {
                    pbxLink = pbxLinksByDomain.FirstOrDefault(p => p.Guid == device.PbxLinkGuid);
                }
                else if (pbxLinksByDomain.Length > 0 && pbxLinksByDomain[0] != null)
                {
                    // Without an explicit link, the first domain link decides the type, provided
                    // that it is not null.
                    pbxLink = pbxLinksByDomain[0];
                }
            }

            if (pbxLink != null)
            {
                result = pbxLink.PbxType;
            }

            return result;
        }

        /// <summary>
        /// Static form of RuleShouldBePlayedInSoftphone for callers without an instance: it is true
        /// only when the default device is an unsupervised softphone and the user's standalone
        /// parameter (default false) is not set.
        /// </summary>
        public static bool GetRuleShouldBePlayedInSoftphone(string userGuid)
        {
            bool result = false;
            CDevice device = GetUserDevice(userGuid);
            if (device != null)
            {
                result = device.IsSoftphoneNotSupervised;
                if (result)
                {
                    result = !CContext.Controllers.Parameters.GetValue<bool>(CConstantsPHP.PATH_STANDALONE, false, userGuid, CConstantsPHP.CATEGORY_PARAMETERS); //if ForcePBXActivation == true then RuleShouldBePlayedInSoftphone == false
                }

                CLogger.Debug($"GetRuleShouldBePlayedInSoftphone: UserGuid={userGuid}, SoftphoneNotSupervised for {device.Number}={ device.IsSoftphoneNotSupervised},  result={result}"); 
            }
            return result;
        }
        /// <summary>
        /// Get the UserDevice
        /// </summary>
        public string UserDeviceNumber
        {
            get
            {
                    // Reset on each read, so an empty string is returned when the user has no
                    // default device.
                    _UserDeviceNumber = string.Empty;
                
                if (_userDevice == null)
                {
                    _userDevice = GetUserDevice(_IDUser);
                }

                if (_userDevice != null)
                {
                    _UserDeviceNumber = _userDevice.Number;
                }

                return _UserDeviceNumber;
            }
        }

        public bool IsTimeToUpdateCauseNewAdminRule
        {
            get
            {
                return bIsTimeToUpdateCauseNewAdminRule;
            }

            set
            {
                bIsTimeToUpdateCauseNewAdminRule = value;
            }
        }

        public bool KeepRulesInCacheWhileAdminUpdateOrMultiUpdates
        {
            get
            {
                return bKeepRulesInCacheWhileAdminUpdateOrMultiUpdates;
            }

            set
            {
                bKeepRulesInCacheWhileAdminUpdateOrMultiUpdates = value;
            }
        }

        public bool ForcePBXActivationForUser
        {
            get
            {
                // Queried on every read with a default of false; the field only keeps the last
                // value read.
                bForcePBXActivationForUser = CContext.Controllers.Parameters.GetValue<bool>(CConstantsPHP.PATH_STANDALONE, false, UserGuid, CConstantsPHP.CATEGORY_PARAMETERS);
                return bForcePBXActivationForUser;
            }
        }

        public bool IsUserAuthorizedToCreateWithAdminRuleParameter
        {
            get
            {
                // Defaults to true when the parameter is absent; the value is re-read on each
                // access.
                bIsUserAuthorizedToCreateWithAdminRuleParameter = CContext.Controllers.Parameters.GetValue<bool>(CConstantsPHP.PATH_AUTHORIZE_TO_CREATE, true, UserGuid, CConstantsPHP.CATEGORY_PARAMETERS);
                return bIsUserAuthorizedToCreateWithAdminRuleParameter;
            }
        }

        public bool IsUserAuthorizedToActivateInactivityRules
        {
            get
            {
                // Defaults to false, so inactivity rules stay unauthorized unless the parameter is
                // set.
                bool result = CContext.Controllers.Parameters.GetValue<bool>(CConstantsPHP.PATH_INACTIVITY_ACTIVE, false, UserGuid, CConstantsPHP.CATEGORY_PARAMETERS);
                return result;
            }
        }

        /// <summary>
        /// constructor by default
        /// </summary>
        public CRules() : base()
        {
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="guidUser">User Guid</param>
        /// <param name="rules">Rules loaded from database</param>
        public CRules(string guidUser,List<CRule> rules,EUserType userType = EUserType.Unknown) : base()
        {
            _IDUser = guidUser;
            _IDUserType = userType;
            if(rules != null)
            {
                // Adds the loaded rule references in the order given; a null list leaves the
                // collection empty.
                rules.ForEach(r2a => Add(r2a));
            }
        }

        /// <summary>
        /// find the rule that match with parameters
        /// </summary>
        /// <param name="guidUser">Guid of displayed user</param>
        /// <param name="dt">Date to Test against</param>
        /// <param name="caller">Caller number</param>
        /// <param name="caller2">secondary caller number</param>
        /// <param name="userNumberType">number type</param>
        /// <returns></returns>
        public CRule FindTheRule(string guidUser, DateTime dt, string caller, string caller2, ENumMapNumberType userNumberType)
        {
            // Uses an empty contact phone type and an unknown call direction, and does not resolve
            // conflicts.
            return FindTheRule(guidUser, dt, caller, caller2, userNumberType, string.Empty, ECallDirectionType.Unknow, false);
        }
        public CRule FindTheRule(string guidUser, DateTime dt, string numberOfUser, string numberOfUser2, ENumMapNumberType userNumberType, string contactPhoneType, ECallDirectionType callDirection, bool resolveConflict)
        {
            CRule result = null;
            // Checks rules in the current list order, so an earlier rule takes precedence; the
            // result is null if no rule is applicable.
            for (int i = 0; i < this.Count; i++)
            {
                result = this[i];
                if (CRuleIsApplicable.IsApplicable(guidUser, result, dt, numberOfUser, numberOfUser2, userNumberType, contactPhoneType, callDirection, resolveConflict))
                {
                    break;
                }
                result = null;
            }
            return result;
        }

        public CRule GetRuleByGuid(string guid)
        {
            // Returns the first rule with this Guid, or null.
            return this.FirstOrDefault(r => r.Guid == guid);
        }

        public EError RuleMoveToRank(string guid, int newpriority)
        {
            EError result = EError.Success;

            int oldpriority = -1;
            int i = -1;

            IComparer<CRule> cautilRuleCompany2 = new CRulesSorter();
            // Sorted before the lookup, so indices and priorities below are read in CRulesSorter
            // order.
            this.Sort(0, this.Count, cautilRuleCompany2);
            CRule rule = GetRuleByGuid(guid);
            if (rule != null)
            {
                // Rules of the PHP application and rules of type None cannot be moved, and the
                // list is left as it is.
                if (rule.ApplicationGuid == CTwsApplicationsGuids.PHP || rule.RuleType == ERuleType.None)
                {
                    return EError.ActionNotAvailable;
                }
                oldpriority = rule.Priority;
                // A rule without a valid rank (below 1) is treated as if it were in last position.
                if (oldpriority < 1)
                {
                    oldpriority = this.Count;
                }
            }

            if (oldpriority >= 1)
            {
                bool increase;

                // Out-of-range targets, meaning zero or less, or Count and above, are clamped to
                // Count, which is the last rank.
                if (newpriority <= 0 || newpriority >= this.Count)
                {
                    newpriority = this.Count;
                }

                if (oldpriority > newpriority)
                {
                    increase = false;
                }
                else if (oldpriority < newpriority)
                {
                    increase = true;
                }
                else
                {
                    // Same rank: nothing changes and nothing is marked ToBeSaved.
                    return EError.Success;
                }

                // After the next sort the moved rule is expected at index 0, which is where it is
                // taken from below.
                rule.Priority = -100; // ise far from 0
                this.Sort(0, this.Count, cautilRuleCompany2);

                // Finds the rule of the same type that holds the target rank. Example with ranks
                // 1..4: moving rank 3 to rank 1 gives index 1; moving rank 1 to rank 3 gives index
                // 2.
                i = this.FindIndexOfExactPriority(rule.RuleType, newpriority);

                // When moving up (toward a smaller rank), one is subtracted, so the rule found
                // keeps its place after the moved rule; the moving-up example above gives i = 0.
                i = increase ? i : i - 1;

                rule = this[0];
                rule.Priority = newpriority;
                rule.ToBeSaved = true;

                // Rules before the boundary move up to ranks 1..i. In the move from rank 1 to rank
                // 3 they are renumbered 2→1 and 3→2. When i is -1, neither loop runs, and only the
                // moved rule gets its new rank.
                for (int j = 1; i >= 0 && j <= i; j++)
                {
                    rule = this[j];
                    int index = j;
                    if (rule.Priority != index)
                    {
                        rule.Priority = index;
                        rule.ToBeSaved = true;
                    }
                }
                int actual = newpriority;

                // Rules after the boundary continue consecutively from newpriority + 1. In the
                // move from rank 3 to rank 1 they are renumbered 1→2, 2→3 and 4→4.
                for (int k = i + 1; i >= 0 && k < this.Count; k++)
                {
                    rule = this[k];
                    if (rule.Priority != (actual + 1))
                    {
                        rule.Priority = actual + 1;
                        rule.ToBeSaved = true;
                    }
                    actual++;
                }

                // Re-sorts the list so that its order follows the new priorities.
                this.Sort(0, this.Count, cautilRuleCompany2);
            }
            else
            {
                result = EError.NoRule;
            }
            return result;
        }

        /// <summary>
        /// find index Of Exact Priority
        /// </summary>
        /// <param name="rulType"></param>
        /// <param name="priority"></param>
        /// <returns></returns>
        private int FindIndexOfExactPriority(ERuleType rulType, int priority)
        {
            // Returns -1 when no rule of this type has exactly this priority.
            return FindIndex(r => r.RuleType == rulType && r.Priority == priority);
        }

    }
}
