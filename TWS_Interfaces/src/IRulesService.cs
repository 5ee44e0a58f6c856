/*
 * Declares the WCF service contract for rules, with every member marked OperationContract and
 * exposed over HTTP through WebInvoke as GET or POST. Compared with IRulesController, the caller
 * is given by a guidToken and the application by a short name instead of a guid. Operations that
 * carry a CRule or CProfile use POST; the rest take only strings and enums and use GET. Results
 * come back in CResult wrappers, except the filter search, which returns a bare List of CMiniData.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using RaldaNo;
using DorsaLix;

namespace TWS_Interfaces
{
    [ServiceContract]
    public interface IRulesService
    {
        #region Administratif

        [OperationContract]
        [WebInvoke(Method = "POST")]
        CResult<CRule[]> TWS_SaveAdminRule(string applicationShortName, string guidToken, CRule rule, CMiniData[] whosGuid);
        [OperationContract]
        [WebInvoke(Method = "GET")]
        CResult<CRule[]> TWS_GetAdminRules(string applicationShortName, string guidToken, string guidDomain);
        [OperationContract]
        [WebInvoke(Method = "GET")]
        CResult<CRule[]> TWS_SetAdminActivationState(string applicationShortName, string guidToken, string guidDomain, string guidRule, ERuleActivationState state);
        [OperationContract]
        [WebInvoke(Method = "GET")]
        CResult<CRule[]> TWS_DeleteAdminRules(string applicationShortName, string guidToken, string guidDomain);
        [OperationContract]
        [WebInvoke(Method = "GET")]
        CResult<CRule[]> TWS_DeleteAdminRule(string applicationShortName, string guidToken, string guidDomain, string guidRule);

        #endregion

        #region Utilisateur

        [OperationContract]
        [WebInvoke(Method = "GET")]
        CResult<string> TWS_GetTopUserRuleSharedName(string guidToken, string guidUserContact);
        [OperationContract]
        [WebInvoke(Method = "GET")]
        CResult<string> TWS_GetTopUserRuleState(string guidToken, string guidUserContact);
        [OperationContract]
        [WebInvoke(Method = "GET")]
        CResult<CProfile> TWS_GetUserRules(string applicationShortName, string guidProfile, string guidToken);
        [OperationContract]
        [WebInvoke(Method = "GET")]
        CResult<CRule[]> TWS_GetModelRules(string guidToken, string domainGuid);
        [OperationContract]
        [WebInvoke(Method = "POST")]
        CResult<CProfile> TWS_SaveRule(string applicationShortName, string guidProfile, string guidToken, CRule rule);
        [OperationContract]
        [WebInvoke(Method = "GET")]
        CResult<CProfile> TWS_SetActivationState(string applicationShortName, string guidProfile, string guidToken, string guidRule, ERuleActivationState state);
        [OperationContract]
        [WebInvoke(Method = "GET")]
        CResult<CProfile> TWS_DeleteRules(string applicationShortName, string guidProfile, string guidToken);
        [OperationContract]
        [WebInvoke(Method = "GET")]
        CResult<CProfile> TWS_DeleteRule(string applicationShortName, string guidProfile, string guidToken, string guidRule);
        [OperationContract]
        [WebInvoke(Method = "GET")]
        CResult TWS_VerifyUserPBXForwards(string guidToken);

        #endregion

        #region Profiles

        [OperationContract]
        [WebInvoke(Method = "GET")]
        CResult<CProfile[]> TWS_GetProfiles(string guidToken);
        [OperationContract]
        [WebInvoke(Method = "GET")]
        CResult<CProfile> TWS_SetActiveProfile(string guidToken, string guidProfile);
        [OperationContract]
        [WebInvoke(Method = "GET")]
        CResult<CProfile> TWS_SetOutNumberInProfile(string guidToken, string guidProfile, string outNumber);
        [OperationContract]
        [WebInvoke(Method = "POST")]
        CResult<CProfile> TWS_SaveProfile(string guidToken, CProfile profile);
        [OperationContract]
        [WebInvoke(Method = "GET")]
        CResult TWS_DeleteProfile(string guidToken, string guidProfile);
        #endregion

        #region Filter

        [OperationContract]
        [WebInvoke(Method = "GET")]
        List<CMiniData> TWS_SearchForRulesFilter(string guidToken, EGuidType guidType, string search);

        #endregion
    }
}
