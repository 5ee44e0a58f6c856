namespace BelraRia {
    
    
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="BelraRia.IRulesService")]
    public interface IRulesService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_SaveAdminRule", ReplyAction="http://tempuri.org/IRulesService/TWS_SaveAdminRuleResponse")]
        DorsaLix.CResult<System.Collections.ObjectModel.ObservableCollection<DorsaLix.CRule>> TWS_SaveAdminRule(string applicationShortName, string guidToken, DorsaLix.CRule rule, DorsaLix.CMiniData[] whosGuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_SaveAdminRule", ReplyAction="http://tempuri.org/IRulesService/TWS_SaveAdminRuleResponse")]
        System.Threading.Tasks.Task<DorsaLix.CResult<System.Collections.ObjectModel.ObservableCollection<DorsaLix.CRule>>> TWS_SaveAdminRuleAsync(string applicationShortName, string guidToken, DorsaLix.CRule rule, DorsaLix.CMiniData[] whosGuid);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_GetAdminRules", ReplyAction="http://tempuri.org/IRulesService/TWS_GetAdminRulesResponse")]
        DorsaLix.CResult<System.Collections.ObjectModel.ObservableCollection<DorsaLix.CRule>> TWS_GetAdminRules(string applicationShortName, string guidToken, string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_GetAdminRules", ReplyAction="http://tempuri.org/IRulesService/TWS_GetAdminRulesResponse")]
        System.Threading.Tasks.Task<DorsaLix.CResult<System.Collections.ObjectModel.ObservableCollection<DorsaLix.CRule>>> TWS_GetAdminRulesAsync(string applicationShortName, string guidToken, string guidDomain);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_SetAdminActivationState", ReplyAction="http://tempuri.org/IRulesService/TWS_SetAdminActivationStateResponse")]
        DorsaLix.CResult<System.Collections.ObjectModel.ObservableCollection<DorsaLix.CRule>> TWS_SetAdminActivationState(string applicationShortName, string guidToken, string guidDomain, string guidRule, RaldaNo.ERuleActivationState state);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_SetAdminActivationState", ReplyAction="http://tempuri.org/IRulesService/TWS_SetAdminActivationStateResponse")]
        System.Threading.Tasks.Task<DorsaLix.CResult<System.Collections.ObjectModel.ObservableCollection<DorsaLix.CRule>>> TWS_SetAdminActivationStateAsync(string applicationShortName, string guidToken, string guidDomain, string guidRule, RaldaNo.ERuleActivationState state);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_DeleteAdminRules", ReplyAction="http://tempuri.org/IRulesService/TWS_DeleteAdminRulesResponse")]
        DorsaLix.CResult<System.Collections.ObjectModel.ObservableCollection<DorsaLix.CRule>> TWS_DeleteAdminRules(string applicationShortName, string guidToken, string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_DeleteAdminRules", ReplyAction="http://tempuri.org/IRulesService/TWS_DeleteAdminRulesResponse")]
        System.Threading.Tasks.Task<DorsaLix.CResult<System.Collections.ObjectModel.ObservableCollection<DorsaLix.CRule>>> TWS_DeleteAdminRulesAsync(string applicationShortName, string guidToken, string guidDomain);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_DeleteAdminRule", ReplyAction="http://tempuri.org/IRulesService/TWS_DeleteAdminRuleResponse")]
        DorsaLix.CResult<System.Collections.ObjectModel.ObservableCollection<DorsaLix.CRule>> TWS_DeleteAdminRule(string applicationShortName, string guidToken, string guidDomain, string guidRule);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_DeleteAdminRule", ReplyAction="http://tempuri.org/IRulesService/TWS_DeleteAdminRuleResponse")]
        System.Threading.Tasks.Task<DorsaLix.CResult<System.Collections.ObjectModel.ObservableCollection<DorsaLix.CRule>>> TWS_DeleteAdminRuleAsync(string applicationShortName, string guidToken, string guidDomain, string guidRule);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_GetTopUserRuleSharedName", ReplyAction="http://tempuri.org/IRulesService/TWS_GetTopUserRuleSharedNameResponse")]
        DorsaLix.CResult<string> TWS_GetTopUserRuleSharedName(string guidToken, string guidUserContact);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_GetTopUserRuleSharedName", ReplyAction="http://tempuri.org/IRulesService/TWS_GetTopUserRuleSharedNameResponse")]
        System.Threading.Tasks.Task<DorsaLix.CResult<string>> TWS_GetTopUserRuleSharedNameAsync(string guidToken, string guidUserContact);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_GetTopUserRuleState", ReplyAction="http://tempuri.org/IRulesService/TWS_GetTopUserRuleStateResponse")]
        DorsaLix.CResult<string> TWS_GetTopUserRuleState(string guidToken, string guidUserContact);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_GetTopUserRuleState", ReplyAction="http://tempuri.org/IRulesService/TWS_GetTopUserRuleStateResponse")]
        System.Threading.Tasks.Task<DorsaLix.CResult<string>> TWS_GetTopUserRuleStateAsync(string guidToken, string guidUserContact);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_GetUserRules", ReplyAction="http://tempuri.org/IRulesService/TWS_GetUserRulesResponse")]
        DorsaLix.CResult<DorsaLix.CProfile> TWS_GetUserRules(string applicationShortName, string guidProfile, string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_GetUserRules", ReplyAction="http://tempuri.org/IRulesService/TWS_GetUserRulesResponse")]
        System.Threading.Tasks.Task<DorsaLix.CResult<DorsaLix.CProfile>> TWS_GetUserRulesAsync(string applicationShortName, string guidProfile, string guidToken);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_GetModelRules", ReplyAction="http://tempuri.org/IRulesService/TWS_GetModelRulesResponse")]
        DorsaLix.CResult<System.Collections.ObjectModel.ObservableCollection<DorsaLix.CRule>> TWS_GetModelRules(string guidToken, string domainGuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_GetModelRules", ReplyAction="http://tempuri.org/IRulesService/TWS_GetModelRulesResponse")]
        System.Threading.Tasks.Task<DorsaLix.CResult<System.Collections.ObjectModel.ObservableCollection<DorsaLix.CRule>>> TWS_GetModelRulesAsync(string guidToken, string domainGuid);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_SaveRule", ReplyAction="http://tempuri.org/IRulesService/TWS_SaveRuleResponse")]
        DorsaLix.CResult<DorsaLix.CProfile> TWS_SaveRule(string applicationShortName, string guidProfile, string guidToken, DorsaLix.CRule rule);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_SaveRule", ReplyAction="http://tempuri.org/IRulesService/TWS_SaveRuleResponse")]
        System.Threading.Tasks.Task<DorsaLix.CResult<DorsaLix.CProfile>> TWS_SaveRuleAsync(string applicationShortName, string guidProfile, string guidToken, DorsaLix.CRule rule);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_SetActivationState", ReplyAction="http://tempuri.org/IRulesService/TWS_SetActivationStateResponse")]
        DorsaLix.CResult<DorsaLix.CProfile> TWS_SetActivationState(string applicationShortName, string guidProfile, string guidToken, string guidRule, RaldaNo.ERuleActivationState state);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_SetActivationState", ReplyAction="http://tempuri.org/IRulesService/TWS_SetActivationStateResponse")]
        System.Threading.Tasks.Task<DorsaLix.CResult<DorsaLix.CProfile>> TWS_SetActivationStateAsync(string applicationShortName, string guidProfile, string guidToken, string guidRule, RaldaNo.ERuleActivationState state);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_DeleteRules", ReplyAction="http://tempuri.org/IRulesService/TWS_DeleteRulesResponse")]
        DorsaLix.CResult<DorsaLix.CProfile> TWS_DeleteRules(string applicationShortName, string guidProfile, string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_DeleteRules", ReplyAction="http://tempuri.org/IRulesService/TWS_DeleteRulesResponse")]
        System.Threading.Tasks.Task<DorsaLix.CResult<DorsaLix.CProfile>> TWS_DeleteRulesAsync(string applicationShortName, string guidProfile, string guidToken);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_DeleteRule", ReplyAction="http://tempuri.org/IRulesService/TWS_DeleteRuleResponse")]
        DorsaLix.CResult<DorsaLix.CProfile> TWS_DeleteRule(string applicationShortName, string guidProfile, string guidToken, string guidRule);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_DeleteRule", ReplyAction="http://tempuri.org/IRulesService/TWS_DeleteRuleResponse")]
        System.Threading.Tasks.Task<DorsaLix.CResult<DorsaLix.CProfile>> TWS_DeleteRuleAsync(string applicationShortName, string guidProfile, string guidToken, string guidRule);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_VerifyUserPBXForwards", ReplyAction="http://tempuri.org/IRulesService/TWS_VerifyUserPBXForwardsResponse")]
        DorsaLix.CResult TWS_VerifyUserPBXForwards(string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_VerifyUserPBXForwards", ReplyAction="http://tempuri.org/IRulesService/TWS_VerifyUserPBXForwardsResponse")]
        System.Threading.Tasks.Task<DorsaLix.CResult> TWS_VerifyUserPBXForwardsAsync(string guidToken);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_GetProfiles", ReplyAction="http://tempuri.org/IRulesService/TWS_GetProfilesResponse")]
        DorsaLix.CResult<System.Collections.ObjectModel.ObservableCollection<DorsaLix.CProfile>> TWS_GetProfiles(string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_GetProfiles", ReplyAction="http://tempuri.org/IRulesService/TWS_GetProfilesResponse")]
        System.Threading.Tasks.Task<DorsaLix.CResult<System.Collections.ObjectModel.ObservableCollection<DorsaLix.CProfile>>> TWS_GetProfilesAsync(string guidToken);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_SetActiveProfile", ReplyAction="http://tempuri.org/IRulesService/TWS_SetActiveProfileResponse")]
        DorsaLix.CResult<DorsaLix.CProfile> TWS_SetActiveProfile(string guidToken, string guidProfile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_SetActiveProfile", ReplyAction="http://tempuri.org/IRulesService/TWS_SetActiveProfileResponse")]
        System.Threading.Tasks.Task<DorsaLix.CResult<DorsaLix.CProfile>> TWS_SetActiveProfileAsync(string guidToken, string guidProfile);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_SetOutNumberInProfile", ReplyAction="http://tempuri.org/IRulesService/TWS_SetOutNumberInProfileResponse")]
        DorsaLix.CResult<DorsaLix.CProfile> TWS_SetOutNumberInProfile(string guidToken, string guidProfile, string outNumber);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_SetOutNumberInProfile", ReplyAction="http://tempuri.org/IRulesService/TWS_SetOutNumberInProfileResponse")]
        System.Threading.Tasks.Task<DorsaLix.CResult<DorsaLix.CProfile>> TWS_SetOutNumberInProfileAsync(string guidToken, string guidProfile, string outNumber);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_SaveProfile", ReplyAction="http://tempuri.org/IRulesService/TWS_SaveProfileResponse")]
        DorsaLix.CResult<DorsaLix.CProfile> TWS_SaveProfile(string guidToken, DorsaLix.CProfile profile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_SaveProfile", ReplyAction="http://tempuri.org/IRulesService/TWS_SaveProfileResponse")]
        System.Threading.Tasks.Task<DorsaLix.CResult<DorsaLix.CProfile>> TWS_SaveProfileAsync(string guidToken, DorsaLix.CProfile profile);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_DeleteProfile", ReplyAction="http://tempuri.org/IRulesService/TWS_DeleteProfileResponse")]
        DorsaLix.CResult TWS_DeleteProfile(string guidToken, string guidProfile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_DeleteProfile", ReplyAction="http://tempuri.org/IRulesService/TWS_DeleteProfileResponse")]
        System.Threading.Tasks.Task<DorsaLix.CResult> TWS_DeleteProfileAsync(string guidToken, string guidProfile);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_SearchForRulesFilter", ReplyAction="http://tempuri.org/IRulesService/TWS_SearchForRulesFilterResponse")]
        DorsaLix.CMiniData[] TWS_SearchForRulesFilter(string guidToken, RaldaNo.EGuidType guidType, string search);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_SearchForRulesFilter", ReplyAction="http://tempuri.org/IRulesService/TWS_SearchForRulesFilterResponse")]
        System.Threading.Tasks.Task<DorsaLix.CMiniData[]> TWS_SearchForRulesFilterAsync(string guidToken, RaldaNo.EGuidType guidType, string search);
    }
}
