using System;
using System.Collections.Generic;
using System.Linq;
using RaldaNo;
using DorsaLix;
using TWS_Context;

namespace TWS_RulesController
{
    // Names the rules controller uses.

    /// <summary>
    /// Marker put in a field of a CForwardInfo sent to the toolkit: that forward is to be dropped
    /// on the line.
    /// </summary>
    internal static class CStringDefs
    {
        internal const string HELPER_LINE_DROP = "LINE_DROP";
    }

    /// <summary>
    /// Separator of the parts of a rules cache key (application guid, user guid).
    /// </summary>
    internal static class CGlobals
    {
        internal const string SEPERATOR = "_";
    }

    /// <summary>
    /// Presence type a rule stores for an instant type; a rule without an instant constraint has
    /// none.
    /// </summary>
    internal static class CInstantType
    {
        internal const EPresenceType NoInstant = EPresenceType.NONE;

        internal static EPresenceType CInstantForType(EPresenceType presenceType)
        {
            return presenceType;
        }
    }

    /// <summary>
    /// Parameters of the phone application (PHP) that the rules controller reads.
    /// </summary>
    internal static class CConstantsPHP
    {
        internal const string CATEGORY_PARAMETERS = "PHP";
        internal const string PATH_STANDALONE = "ForcePBXActivation";
        internal const string PATH_AUTHORIZE_TO_CREATE = "AuthorizeToCreateWithAdminRule";
        internal const string PATH_INACTIVITY_ACTIVE = "InactivityActive";
    }

    /// <summary>
    /// Parameter of the caller application (JCL): the telephone is its sound device.
    /// </summary>
    internal static class GlobalApplicationParameters
    {
        internal const string SOUND_DEVICE_TYPE_TELEPHONE = "SoundDeviceTypeTelephone";
    }

    /// <summary>
    /// Prefixes of the names of the mutexes that guard a user's rules.
    /// </summary>
    internal static class CCst
    {
        internal const string Mutex_Rules_Get = "TWS_Rules_Get_";
    }

    internal static class CTwsMutexId
    {
        internal const string RULCONTROLLER_APPGUID_PREFIX = "TWS_RulController_";
    }

    internal enum EMutex
    {
        RuleUpdate
    }

    internal enum EMultimachineParameters
    {
        RuleController_Mutex
    }

    /// <summary>
    /// Presence state names that stand for another state.
    /// </summary>
    internal static class CCommunicationState
    {
        /// <summary>
        /// Upper case, as it is compared with an upper-cased state name.
        /// </summary>
        internal const string DoNotDisturbOverride = "DONOTDISTURBOVERRIDE";
    }

    /// <summary>
    /// Log texts of CMutex.
    /// </summary>
    internal static class Resources
    {
        private static readonly Dictionary<string, string> _texts = new Dictionary<string, string>
        {
            { "MUTEXERROR", "Mutex {0} could not be created (thread {1}): {2}" },
            { "MUTEXOPENERROR", "Mutex {0} could not be opened (thread {1}): {2}" },
        };

        internal static string GetResource(string name)
        {
            string text;

            return _texts.TryGetValue(name, out text) ? text : name;
        }
    }

    /// <summary>
    /// Forward types a PBX can carry itself; the others are played by the rules (RUL).
    /// </summary>
    internal static class ERuleForwardPBXLimit
    {
        internal static bool IsForwardAbleOnPBX(EForwardType type, EPbxType pbxType)
        {
            // The PBX forwards are the ten that EForwardPBXType also names (IMMEDIATE_ALL to
            // PERSONAL_NUMBER); a phone queue forward or one with the Caller flag is none.
            return type >= EForwardType.IMMEDIATE_ALL && type <= EForwardType.PERSONAL_NUMBER;
        }
    }

    /// <summary>
    /// Number kinds for the rules' call filters (internal / external callers).
    /// </summary>
    internal static class DalFunc
    {
        /// <summary>
        /// The number as it is compared: without "+", "*" and blanks.
        /// </summary>
        internal static string GetInfos(string number)
        {
            return (number ?? string.Empty).Replace("+", "").Replace(" ", "").Trim('*');
        }

        /// <summary>
        /// Internal: no longer than the internal length of the dialing plans stored (the longest
        /// one, as the number comes with no domain), as the dialing plan controller tells it.
        /// </summary>
        internal static bool IsInternalNumber(string number)
        {
            if (string.IsNullOrWhiteSpace(number))
            {
                return false;
            }
            int internalLength = CContext.Database.Queryable<CDialingPlan>().Select(x => x.InternalLength).ToList().DefaultIfEmpty(0).Max();
            return number.Length <= internalLength;
        }

        internal static bool IsExternalNumber(string number)
        {
            return !string.IsNullOrWhiteSpace(number) && !IsInternalNumber(number);
        }
    }
}

namespace TWS_RulesController
{
    /// <summary>
    /// The rules' database objects.
    /// </summary>
    internal static class CRulesDatabaseObjectsHelper
    {
        /// <summary>
        /// PriorityOrder of the rule that stands for an activation delay; it is left out of the
        /// forward conflicts. The value is out of the range of the priorities given to rules.
        /// </summary>
        internal const int PRIORITY_ACTIVATION_DELAY = -1;

        /// <summary>
        /// Reads the rules' collections once, so that the first request does not also pay for
        /// the database connection and the class maps.
        /// </summary>
        internal static void PreFetch()
        {
            try
            {
                CContext.Database.Queryable<CRule>().Take(1).ToList();
                CContext.Database.Queryable<CProfile>().Take(1).ToList();
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
            }
        }
    }

    /// <summary>
    /// Actions the rules controller applies to every rule of a set.
    /// </summary>
    internal class RuleDelegateCache
    {
        internal static readonly RuleDelegateCache Default = new RuleDelegateCache();

        /// <summary>
        /// The rule is played by the rules application (RUL).
        /// </summary>
        internal void SetRuleApplicationRulValue(CRule rule)
        {
            rule.ApplicationGuid = CTwsApplicationsGuids.RUL;
            rule.ApplicationShortName = CTwsApplicationsShortNames.RUL;
        }
    }

    /// <summary>
    /// Who sets a user's rules: the user, or the administration (a user of type APPADMIN).
    /// </summary>
    internal enum ERuleApplicationType
    {
        USER,
        ADMIN
    }

    internal class CRuleUser
    {
        internal ERuleApplicationType RuleApplicationType { get; set; }
    }

    internal static class CRuleUserExtensions
    {
        /// <summary>
        /// The user as the rules see it, or null when no user has this guid.
        /// </summary>
        internal static CRuleUser GetUser(this TWS_Interfaces.IUserController users, string guidUser)
        {
            CContact user = CContext.Database.Queryable<CContact>().FirstOrDefault(x => x.Guid == guidUser);

            if (user == null)
            {
                return null;
            }
            return new CRuleUser { RuleApplicationType = user.UserInfos != null && user.UserInfos.Type == EUserType.APPADMIN ? ERuleApplicationType.ADMIN : ERuleApplicationType.USER };
        }
    }

    /// <summary>
    /// Keys of the rules' texts in the localized resources (TWS_Localizing), each with the text
    /// used when the resources lack it.
    /// </summary>
    internal static class CTwsClientConstants
    {
        internal const string CPS_RULE_AS = "CPS_RULE_AS";
        internal const string CPS_RULE_AT = "Voicemail";
        internal const string CPS_RULE_AU = "CPS_RULE_AU";
        internal const string CPS_RULE_AV = "Fax to mail";
        internal const string CPS_RULE_AW = "CPS_RULE_AW";
        internal const string CPS_RULE_AX = "Fax pull";
        internal const string CPS_RULE_AY = "CPS_RULE_AY";
        internal const string CPS_RULE_AZ = "Audio and video";
        internal const string CPS_RULE_BA = "CPS_RULE_BA";
        internal const string CPS_RULE_BB = "Video";
        internal const string CPS_RULE_BC = "CPS_RULE_BC";
        internal const string CPS_RULE_BD = "Audio";
        internal const string CPS_RULE_BE = "CPS_RULE_BE";
        internal const string CPS_RULE_BF = "Forward";
        internal const string CPS_RULE_BG = "CPS_RULE_BG";
        internal const string CPS_RULE_BH = "Phone queue invitation";
        internal const string CPS_RULE_BI = "CPS_RULE_BI";
        internal const string CPS_RULE_BJ = "Voicemail direct access";
    }
}
