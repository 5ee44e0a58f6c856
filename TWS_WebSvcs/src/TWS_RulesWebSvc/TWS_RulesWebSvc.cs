using System;
using System.Collections.Generic;
using System.Linq;
using DorsaLix;
using Newtonsoft.Json;
using RaldaNo;
using TWS_Context;
using TWS_Factory;
using TWS_Interfaces;
using TWS_Logger;

namespace TWS_RulesWebSvc
{
    /// <summary>
    /// Rules and profiles over the rules controller. The web operations take a token and an
    /// application short name where the controller takes a user guid and an application guid: the
    /// user comes from the token, the application from its short name. A token that names no
    /// user, or an unknown application, gives an error result (eINVALID_TOKEN or the tokens
    /// controller's message; eINVALID_PARAMETER).
    /// </summary>
    public class TWS_RulesWebSvc : IRulesService
    {
        public TWS_RulesWebSvc()
        {
            CFactory.Init();
        }

        #region Helpers

        private static string userGuidOf(string guidToken)
        {
            return CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
        }

        private static string appGuidOf(string applicationShortName)
        {
            CApplication application = string.IsNullOrEmpty(applicationShortName) ? null : CContext.Controllers.Admin.GetApplicationByShortName(applicationShortName);
            return application != null ? application.Guid : null;
        }

        /// <summary>
        /// Runs call with the token's user guid, or returns eINVALID_TOKEN; exceptions go into the
        /// result.
        /// </summary>
        private static T forUser<T>(string guidToken, Func<string, T> call) where T : CResult, new()
        {
            try
            {
                string userGuid = userGuidOf(guidToken);
                if (string.IsNullOrEmpty(userGuid))
                    return new T { ErrorMessage = EError.eINVALID_TOKEN.ToString() };
                return call(userGuid);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return new T { ErrorMessage = ex.Message };
            }
        }

        /// <summary>
        /// Same as forUser, with the application guid of the short name as well.
        /// </summary>
        private static T forUserAndApp<T>(string guidToken, string applicationShortName, Func<string, string, T> call) where T : CResult, new()
        {
            return forUser(guidToken, userGuid =>
            {
                string appGuid = appGuidOf(applicationShortName);
                if (string.IsNullOrEmpty(appGuid))
                    return new T { ErrorMessage = EError.eINVALID_PARAMETER.ToString() };
                return call(userGuid, appGuid);
            });
        }

        /// <summary>
        /// The rule of the user's active profile that is on now and first in priority, or null.
        /// </summary>
        private static CRule topRule(string guidUserContact)
        {
            CResult<CProfile> active = CContext.Controllers.Rules.GetActiveProfile(guidUserContact);
            if (active == null || !active.Ok || active.Result == null || active.Result.Rules == null)
                return null;
            return active.Result.Rules
                .Where(r => r != null && r.IsEnabled && r.ActivationState == ERuleActivationState.on)
                .OrderBy(r => r.Priority).ThenBy(r => r.PriorityOrder)
                .FirstOrDefault();
        }

        #endregion

        #region Administratif

        public CResult<CRule[]> TWS_SaveAdminRule(string applicationShortName, string guidToken, CRule rule, CMiniData[] whosGuid)
        {
            return forUserAndApp<CResult<CRule[]>>(guidToken, applicationShortName, (userGuid, appGuid) => CContext.Controllers.Rules.SaveAdminRule(appGuid, rule));
        }

        public CResult<CRule[]> TWS_GetAdminRules(string applicationShortName, string guidToken, string guidDomain)
        {
            return forUserAndApp<CResult<CRule[]>>(guidToken, applicationShortName, (userGuid, appGuid) => CContext.Controllers.Rules.GetAdminRules(appGuid, guidDomain));
        }

        public CResult<CRule[]> TWS_SetAdminActivationState(string applicationShortName, string guidToken, string guidDomain, string guidRule, ERuleActivationState state)
        {
            return forUserAndApp<CResult<CRule[]>>(guidToken, applicationShortName, (userGuid, appGuid) => CContext.Controllers.Rules.SetAdminActivationState(appGuid, guidDomain, guidRule, state));
        }

        public CResult<CRule[]> TWS_DeleteAdminRules(string applicationShortName, string guidToken, string guidDomain)
        {
            return forUserAndApp<CResult<CRule[]>>(guidToken, applicationShortName, (userGuid, appGuid) => CContext.Controllers.Rules.DeleteAdminRules(appGuid, guidDomain));
        }

        public CResult<CRule[]> TWS_DeleteAdminRule(string applicationShortName, string guidToken, string guidDomain, string guidRule)
        {
            return forUserAndApp<CResult<CRule[]>>(guidToken, applicationShortName, (userGuid, appGuid) => CContext.Controllers.Rules.DeleteAdminRule(appGuid, guidDomain, guidRule));
        }

        #endregion

        #region Utilisateur

        /// <summary>
        /// The text others see of the user's top rule: its name and where it sends calls
        /// ("vmNumber" for the voice mail, which the client puts in its language); empty when no
        /// rule is on.
        /// </summary>
        public CResult<string> TWS_GetTopUserRuleSharedName(string guidToken, string guidUserContact)
        {
            return forUser<CResult<string>>(guidToken, userGuid =>
            {
                CRule rule = topRule(guidUserContact);
                string sharedName = "";
                if (rule != null)
                    sharedName = rule.Name + " : " + (rule.ForwardToVoiceMail ? "vmNumber" : rule.ForwardNumber);
                return new CResult<string> { Result = sharedName };
            });
        }

        /// <summary>
        /// The user's top rule as the JSON of an SRuleState (RuleGuid, ActivationState, Name,
        /// ForwardNunber), which the client reads back; an empty state when no rule is on.
        /// </summary>
        public CResult<string> TWS_GetTopUserRuleState(string guidToken, string guidUserContact)
        {
            return forUser<CResult<string>>(guidToken, userGuid =>
            {
                CRule rule = topRule(guidUserContact);
                var state = new
                {
                    RuleGuid = rule != null ? rule.Guid : null,
                    ActivationState = rule != null ? rule.ActivationState : ERuleActivationState.disabled,
                    Name = rule != null ? rule.Name : null,
                    ForwardNunber = rule != null ? (rule.ForwardToVoiceMail ? "vmNumber" : rule.ForwardNumber) : null
                };
                return new CResult<string> { Result = JsonConvert.SerializeObject(state) };
            });
        }

        public CResult<CProfile> TWS_GetUserRules(string applicationShortName, string guidProfile, string guidToken)
        {
            return forUserAndApp<CResult<CProfile>>(guidToken, applicationShortName, (userGuid, appGuid) => CContext.Controllers.Rules.GetUserRules(appGuid, guidProfile, userGuid));
        }

        public CResult<CRule[]> TWS_GetModelRules(string guidToken, string domainGuid)
        {
            return forUser<CResult<CRule[]>>(guidToken, userGuid => CContext.Controllers.Rules.GetModelRules(domainGuid));
        }

        public CResult<CProfile> TWS_SaveRule(string applicationShortName, string guidProfile, string guidToken, CRule rule)
        {
            return forUserAndApp<CResult<CProfile>>(guidToken, applicationShortName, (userGuid, appGuid) =>
            {
                if (rule == null)
                    return new CResult<CProfile> { ErrorMessage = EError.eINVALID_PARAMETER.ToString() };
                if (string.IsNullOrEmpty(rule.UserGuid))
                    rule.UserGuid = userGuid;
                return CContext.Controllers.Rules.SaveRule(appGuid, guidProfile, rule);
            });
        }

        public CResult<CProfile> TWS_SetActivationState(string applicationShortName, string guidProfile, string guidToken, string guidRule, ERuleActivationState state)
        {
            return forUserAndApp<CResult<CProfile>>(guidToken, applicationShortName, (userGuid, appGuid) => CContext.Controllers.Rules.SetActivationState(appGuid, guidProfile, userGuid, guidRule, state));
        }

        public CResult<CProfile> TWS_DeleteRules(string applicationShortName, string guidProfile, string guidToken)
        {
            return forUserAndApp<CResult<CProfile>>(guidToken, applicationShortName, (userGuid, appGuid) => CContext.Controllers.Rules.DeleteRules(appGuid, guidProfile, userGuid));
        }

        public CResult<CProfile> TWS_DeleteRule(string applicationShortName, string guidProfile, string guidToken, string guidRule)
        {
            return forUserAndApp<CResult<CProfile>>(guidToken, applicationShortName, (userGuid, appGuid) => CContext.Controllers.Rules.DeleteRule(appGuid, guidProfile, userGuid, guidRule));
        }

        /// <summary>
        /// Brings the forwards of the user's active rules in line with the forwards his PBX
        /// reports.
        /// </summary>
        public CResult TWS_VerifyUserPBXForwards(string guidToken)
        {
            return forUser<CResult>(guidToken, userGuid => CContext.Controllers.Rules.VerifyUserRulesAndPBXForwardSetAndCreate(userGuid, (CContact)null, null, null));
        }

        #endregion

        #region Profiles

        public CResult<CProfile[]> TWS_GetProfiles(string guidToken)
        {
            return forUser<CResult<CProfile[]>>(guidToken, userGuid => CContext.Controllers.Rules.GetProfiles(userGuid));
        }

        public CResult<CProfile> TWS_SetActiveProfile(string guidToken, string guidProfile)
        {
            return forUser<CResult<CProfile>>(guidToken, userGuid => CContext.Controllers.Rules.SetActiveProfile(userGuid, guidProfile));
        }

        public CResult<CProfile> TWS_SetOutNumberInProfile(string guidToken, string guidProfile, string outNumber)
        {
            return forUser<CResult<CProfile>>(guidToken, userGuid => CContext.Controllers.Rules.SetOutNumberInProfile(userGuid, guidProfile, outNumber));
        }

        public CResult<CProfile> TWS_SaveProfile(string guidToken, CProfile profile)
        {
            return forUser<CResult<CProfile>>(guidToken, userGuid => CContext.Controllers.Rules.SaveProfile(userGuid, profile));
        }

        public CResult TWS_DeleteProfile(string guidToken, string guidProfile)
        {
            return forUser<CResult>(guidToken, userGuid => CContext.Controllers.Rules.DeleteProfile(userGuid, guidProfile));
        }

        #endregion

        #region Filter

        public List<CMiniData> TWS_SearchForRulesFilter(string guidToken, EGuidType guidType, string search)
        {
            try
            {
                return CContext.Controllers.User.SearchForRulesFilter(guidToken, guidType, search);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        #endregion
    }
}
