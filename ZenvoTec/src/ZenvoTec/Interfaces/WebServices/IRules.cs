/*
 * Web service calls for user profiles and the rules inside them. Each call takes the user's token,
 * and profiles are addressed by guid. Rule calls also take an application short name and the
 * profile guid, and most of them return the whole updated CProfile inside a CResult. Profiles can
 * be listed, saved, deleted, made active or given an out number. Rules can be read, saved, deleted
 * or have their activation state set.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using RaldaNo;
using DorsaLix;

namespace ZenvoTec.Interfaces.WebServices
{
    public interface IRules
    {
        Task<CResult> TWS_DeleteProfileAsync(string guidToken, string guidProfile);

        Task<CResult<CProfile>> TWS_DeleteRuleAsync(string applicationShortName, string guidProfile, string guidToken, string guidRule);

        Task<CResult<ObservableCollection<CProfile>>> TWS_GetProfilesAsync(string guidToken);

        /// <summary>
        /// These two return a string for one user contact: a shared rule name and a rule state.
        /// </summary>
        Task<CResult<string>> TWS_GetTopUserRuleSharedNameAsync(string guidToken, string guidUserContact);

        Task<CResult<string>> TWS_GetTopUserRuleStateAsync(string guidToken, string guidUserContact);

        Task<CResult<CProfile>> TWS_SaveProfileAsync(string guidToken, CProfile profile);

        Task<CResult<CProfile>> TWS_SaveRuleAsync(string applicationShortName, string guidProfile, string guidToken, CRule rule);

        /// <summary>
        /// Unlike the other calls, this one returns a bare collection without a CResult.
        /// </summary>
        Task<ObservableCollection<CMiniData>> TWS_SearchForRulesFilterAsync(string guidToken, EGuidType guidType, string search);

        Task<CResult<CProfile>> TWS_SetActiveProfileAsync(string guidToken, string guidProfile);

        Task<CResult<CProfile>> TWS_SetActivationStateAsync(string applicationShortName, string guidProfile, string guidToken, string guidRule, ERuleActivationState state);

        Task<CResult<CProfile>> TWS_SetOutNumberInProfileAsync(string guidToken, string guidProfile, string outNumber);

        Task<CResult<CProfile>> TWS_GetUserRulesAsync(string appShortName, string guidProfile, string guidToken);
    }    
}
