/*
 * Declares user-facing operations keyed by a token guid or a user guid: profile and culture
 * settings, passwords, collaboration infos, named profiles and the rules attached to them, phones,
 * presences and files. Return types mix bare values, EError codes and CResult wrappers, so each
 * kind must be checked in its own way.
 */
using System.Collections.Generic;
using RaldaNo;
using DorsaLix;
using DorsaLix.Artifacts;


namespace TWS_Interfaces
{
    public interface IUserController
    {
        #region Profile

        CUserProfile GetProfile(string guidToken);
        /// <summary>
        /// This overload adds an ESystemVersion argument alongside the token.
        /// </summary>
        CUserProfile GetProfile(string guidToken, ESystemVersion TWSAppVersion);
        CContact Get(string guidToken);
        CResult SetCulture(string guidToken, string newCulture);
        CResult SetVoiceMailPassword(string guidUser, string newVoiceMailPassword);
        CResult SetDevicePassword(string guidUser, string deviceNumber, string newPassword);
        CResult SetPassword(string guidUser, string newPassword);
        /// <summary>
        /// Takes a username rather than a guid, unlike the other password setters.
        /// </summary>
        CResult GenerateNewPassword(string username);
        CCollaborationInfos[] GetCollaborationInfos(string guidToken);
        /// <summary>
        /// SetCollaborationInfos returns a bare CResult, whereas SaveCollaborationInfos returns the
        /// CCollaborationInfos inside a CResult.
        /// </summary>
        CResult SetCollaborationInfos(string guidToken, CCollaborationInfos collaborationInfos);
        CResult<CCollaborationInfos> SaveCollaborationInfos(string guidToken, CCollaborationInfos collaborationInfos);
        string GetMyApplicationPages(string guidToken);

        #endregion

        #region Profiles

        /// <summary>
        /// GetProfiles and GetActiveProfile return unwrapped values here, while the
        /// IRulesController versions wrap them in CResult.
        /// </summary>
        CProfile[] GetProfiles(string guidUser);
        CResult<CProfile> SetActiveProfile(string guidUser, string guidProfile);
        CProfile GetActiveProfile(string guidUser);
        CProfile GetDefaultProfile(string guidUser);
        CProfile CreateDefaultProfile(string guidUser);
        CResult<CProfile> SaveProfile(string guidUser, CProfile profile);
        CResult DeleteProfile(string guidUser, string guidProfile);
        string GetActualOutNumber(string guidUser);
        #endregion

        #region Rules
        /// <summary>
        /// Rule-to-profile edits return EError instead of CResult; the AllProfile variants take no
        /// profile guid.
        /// </summary>
        EError AddRuleToProfile(string guidUser, string guidProfile, string guidRule);
        EError RemoveRuleFromProfile(string guidUser, string guidProfile, string guidRule);
        EError RemoveRuleFromAllProfile(string guidUser, string guidRule);
        EError RemoveRulesFromAllProfile(string guidUser, string[] guidRules);
        #endregion

        #region Revue

        List<CMiniData> SearchForRulesFilter(string guidToken, EGuidType guidType, string search);
        string GetAlerterContent(string guidToken);
        /// <summary>
        /// Takes no arguments and returns a token string.
        /// </summary>
        string GetAdminTLKUserToken();

        #endregion

        #region Phones

        List<CUserPhone> GetUserPhones(string guidToken);
        CResult<CUserPhone> SaveUserPhone(string guidToken, CUserPhone userPhone);
        CResult DeleteUserPhone(string guidToken, string guidUserPhone);

        #endregion
        #region Presence
        CUserPresence[] GetUserPresences(string guidUser);
        /// <summary>
        /// Takes only the CUserPresence, with no token or user guid.
        /// </summary>
        CResult<CUserPresence> SaveUserPresence(CUserPresence userPresence);
        CResult DeleteUserPresences(string[] guidsUserPresences);

        #endregion
        #region File

        /// <summary>
        /// GetFile takes a bare guid, while GetDevicePbxLink takes a token.
        /// </summary>
        CResult<string> GetFile(string guid);
        CResult<CDevicePbxLink> GetDevicePbxLink(string guidToken);

        #endregion


    }
}
