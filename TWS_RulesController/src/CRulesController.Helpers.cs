using System;
using System.Collections.Generic;
using System.Linq;
using RaldaNo;
using DorsaLix;
using TWS_Context;
using TWS_Interfaces;
using TWS_Logger;

namespace TWS_RulesController
{
    /// <summary>
    /// Members of the rules controller that its other files call.
    /// </summary>
    public partial class CRulesController : IRulesController
    {
        /// <summary>
        /// Groups of a domain (admin rules given to a domain reach its groups).
        /// </summary>
        private IEnumerable<string> GetDomainGroupsGuids(string domainGuid)
        {
            return CContext.Database.Queryable<CGroup>().Where(x => x.DomainGuid == domainGuid).Select(x => x.Guid).ToList();
        }

        /// <summary>
        /// Users of a group (admin rules given to a group reach its users).
        /// </summary>
        private IEnumerable<string> GetGroupUsersGuids(string groupGuid)
        {
            CGroup group = CContext.Database.Queryable<CGroup>().FirstOrDefault(x => x.Guid == groupGuid);

            return group?.UsersGuids ?? new List<string>();
        }

        /// <summary>
        /// A user's copy of an admin rule: the admin rule's authorizations and pending marks stay
        /// with the admin rule.
        /// </summary>
        private void InitializeRuleCopy(CRule rule)
        {
            rule.AdminAuthorizations = null;
            rule.AdminAuthorizationsToBeSaved = false;
            rule.IdentifiedForAdminUpdate = false;
            rule.ToBeSaved = false;
            rule.ToBeDeleted = false;
            rule.ToBeAddedInProfile = false;
        }

        /// <summary>
        /// An absence rule is associated with its owner when a rule of the user's set comes from
        /// it (FromId); the user's rule then belongs to the absence rule's user.
        /// </summary>
        private bool TryToAssociateRuleWithItsOwner(CRules userRules, CRule absenceRule)
        {
            CRule owned = userRules.FirstOrDefault(x => x.FromId == absenceRule.Guid);

            if (owned != null && string.IsNullOrEmpty(owned.UserGuid))
            {
                owned.UserGuid = absenceRule.UserGuid;
            }
            return owned != null;
        }

        /// <summary>
        /// The default task of a rule that a profile lists runs on this server: its server is set
        /// and saved. Gives the error text, empty when saved.
        /// </summary>
        private string UpdateDefaultParametersServerTaskParameters(string userGuid, string ruleGuid)
        {
            CRule rule = CContext.Database.Queryable<CRule>().FirstOrDefault(x => x.Guid == ruleGuid && x.UserGuid == userGuid);

            if (rule == null)
            {
                return EError.ERR_250_RULE_NOT_FOUND.ToString();
            }
            if (rule.TasksParameter == null)
            {
                rule.TasksParameter = new CTasksParameter();
            }
            if (rule.TasksParameter.TaskParameterDefault == null)
            {
                rule.TasksParameter.TaskParameterDefault = new CTaskParameter();
            }
            rule.TasksParameter.TaskParameterDefault.Server = Environment.MachineName;
            CResult<CRule> saved = CContext.Database.Save<CRule>(rule);

            return saved.Ok ? string.Empty : saved.ErrorMessage;
        }

        /// <summary>
        /// Activation a presence rule gets from the user's active profile and current presence:
        /// the state asked for when the profile lists the rule (or lists none) and the user's
        /// presence of the rule's presence type is the rule's instant; Disabled otherwise.
        /// </summary>
        private ERuleActivationState SetInstantActivationBasedOnRuleProfile(string guidUser, string guidRule, string appGuid, CRuleInstant ruleInstant, ERuleActivationState activationState, EForwardType forwardType, bool masterRights, bool isAMultipleActivation, bool noPbxActivation)
        {
            CProfile profile = CContext.Controllers.User.GetActiveProfile(guidUser);

            if (profile != null && profile.RulesGuids != null && profile.RulesGuids.Count > 0 && !profile.RulesGuids.Contains(guidRule))
            {
                return ERuleActivationState.Disabled;
            }
            CResult<CPresenceInfo[]> presences = CContext.Controllers.Contacts.GetContactActualPresence(guidUser);

            if (presences == null || !presences.Ok || presences.Result == null)
            {
                return ERuleActivationState.Disabled;
            }
            bool matches = presences.Result.Any(p => p.Type == ruleInstant.PresenceType && ruleInstant.CompareTo(p.Type, p.StatusBusy, p.UserPresenceGuid));

            CLogger.Info("SetInstantActivationBasedOnRuleProfile rule {0} (user {1}, app {2}, forward {3}): instant {4} {5}", guidRule, guidUser, appGuid, forwardType, ruleInstant, matches ? "matches" : "does not match");
            return matches ? activationState : ERuleActivationState.Disabled;
        }
    }
}
