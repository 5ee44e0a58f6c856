/*
 * Declares the rules operations offered to in-process callers, grouped into administrative, user,
 * presence, script, profile and forward regions. Administrative calls are scoped by an application
 * guid plus a domain guid and return a CRule array wrapped in CResult. User calls are scoped by
 * profile and user guids and return the owning CProfile instead. The script lookups return a
 * single CRule chosen from a user guid, caller strings and, for two of them, a call date, and they
 * accept optional exclusion lists.
 */
using System;
using RaldaNo;
using DorsaLix;

namespace TWS_Interfaces
{
    public interface IRulesController
    {
        #region Remoting

        int RemotingTest();

        #endregion

        #region Administratif

        CResult<CRule[]> SaveAdminRule(string appGuid, CRule rule);
        CResult<CRule[]> GetAdminRules(string appGuid, string guidDomain);
        /// <summary>
        /// Identifies the rule by domain guid plus rule guid and takes the new
        /// ERuleActivationState, yet returns a rule array rather than only the changed rule.
        /// </summary>
        CResult<CRule[]> SetAdminActivationState(string appGuid, string guidDomain, string guidRule, ERuleActivationState state);
        /// <summary>
        /// The plural form takes only the domain guid, while the singular form below adds a rule
        /// guid.
        /// </summary>
        CResult<CRule[]> DeleteAdminRules(string appGuid, string guidDomain);
        CResult<CRule[]> DeleteAdminRule(string appGuid, string guidDomain, string guidRule);

        #endregion

        #region Utilisateur

        /// <summary>
        /// User-side calls return a CProfile rather than a rule array; GetModelRules is the
        /// exception, scoped by domain guid alone and returning rules.
        /// </summary>
        CResult<CProfile> GetUserRules(string appGuid, string guidProfile, string guidUser);
        CResult<CRule[]> GetModelRules(string domainGuid);
        CResult<CProfile> SaveRule(string appGuid, string guidProfile, CRule rule);
        CResult<CProfile> SetActivationState(string appGuid, string guidProfile, string guidUser, string guidRule, ERuleActivationState state);
        CResult<CProfile> DeleteRule(string appGuid, string guidProfile, string guidUser, string guidRule);
        CResult<CProfile> DeleteRules(string appGuid, string guidProfile, string guidUser);
        /// <summary>
        /// Takes an array of user guids and returns a bare EError rather than a CResult.
        /// </summary>
        EError DeleteUsersRulesAndProfiles(string[] guidsUsers);
        /// <summary>
        /// profileGuid defaults to an empty string, so callers may omit it.
        /// </summary>
        CResult CreateDefaultVoiceMailRule(string guidUser, string domainGuid, string profileGuid = "");
        #endregion

        #region Présence

        /// <summary>
        /// Both overloads map an EPresenceType to an int; this one takes the enum object type as a
        /// string, the next takes the enum value itself as an object.
        /// </summary>
        int GetInstantIntByPresenceString(EPresenceType presence, string enumObjectType);
        int GetInstantInt(EPresenceType presence, object presenceEnumObject);
        CResult DisableUserRulesOnPresence(string userGuid, CPresenceInfo instant);
        /// <summary>
        /// isInactivityUpdate defaults to false, so ordinary calls need not pass it.
        /// </summary>
        CResult ActivateRulesOnPresence(string userGuid, CPresenceInfo instant, bool isInactivityUpdate = false);

        #endregion

        #region Scripts

        /// <summary>
        /// Takes only a DateTime, with no user or domain guid, and returns a CRule array.
        /// </summary>
        CResult<CRule[]> GetAllRulesToActivateOrNotWithGoodOrBadDateTimeInterval(DateTime dateTime);
        /// <summary>
        /// The RUL and MAL lookups share the same inputs (user guid, call date, two caller strings,
        /// a number-map type); the MAL form adds isDeviceBusy. rulesToExclude defaults to null when
        /// omitted.
        /// </summary>
        CResult<CRule> FindTheRuleForRULScript(string userGuid, DateTime callDate, string caller, string caller2, ENumMapNumberType numMap, string[] rulesToExclude = null);
        CResult<CRule> FindTheRuleForMALScript(string userGuid, DateTime callDate, string caller, string caller2, ENumMapNumberType numMap, string[] rulesToExclude = null, bool isDeviceBusy = false);
        /// <summary>
        /// Unlike the two script lookups, takes no call date; forwardTypesFilter and rulesToExclude
        /// default to null and isDeviceBusy to false.
        /// </summary>
        CResult<CRule> FindTheRuleForService(string guidUser, string caller, string caller2, bool isDeviceBusy = false, EForwardType[] forwardTypesFilter = null, string[] rulesToExclude = null);
        /// <summary>
        /// Two overloads: one gives the user context by domain guid, the other by a CContact and a
        /// device guid; both take the PBX CForwardInfo and an optional device string that defaults
        /// to empty.
        /// </summary>
        CResult VerifyUserRulesAndPBXForwardSetAndCreate(string guidUser, string domainGuid, CForwardInfo pbxFwdInfo, string device = "");
        CResult VerifyUserRulesAndPBXForwardSetAndCreate(string guidUser, CContact user, string guidDevice, CForwardInfo pbxFwdInfo, string device = "");
        CResult VerifyUserPresenceRulesAndSet(string guidUser,CContact user);

        #endregion

        #region Profiles

        /// <summary>
        /// These return CResult-wrapped values, whereas IUserController returns GetProfiles and
        /// GetActiveProfile unwrapped.
        /// </summary>
        CResult<CProfile[]> GetProfiles(string guidUser);
        CResult<CProfile> SetActiveProfile(string guidUser, string guidProfile);
        CResult<CProfile> GetActiveProfile(string guidUser);
        CResult<CProfile> SaveProfile(string guidUser, CProfile profile);
        CResult DeleteProfile(string guidUser, string guidProfile);
        /// <summary>
        /// Unlike its neighbours, takes a token guid rather than a user guid.
        /// </summary>
        CResult<CProfile> SetOutNumberInProfile(string guidToken, string guidProfile, string outNumber);
        #endregion

        #region Fwd

        /// <summary>
        /// Takes the forward target as contact guid or CContact, number, phone type string and a
        /// voice-mail flag, and returns a plain string, not a CResult.
        /// </summary>
        string GetOfficialForwardNumber(string guidUser, string fwdContactGuid, CContact fwdContact, string fwdNumber, string fwdPhoneType, bool fwdToVoiceMail);

        #endregion
    }
}
