namespace BelraRia {
    
    
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="BelraRia.IRulesService")]
    public interface IRulesService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/SELDAREX_SaveAdminRule", ReplyAction="http://tempuri.org/IRulesService/SELDAREX_SaveAdminRuleResponse")]
        DorsaLix.CResult<System.Collections.ObjectModel.ObservableCollection<DorsaLix.CRule>> SELDAREX_SaveAdminRule(string applicationShortName, string guidToken, DorsaLix.CRule rule, DorsaLix.CMiniData[] whosGuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/SELDAREX_SaveAdminRule", ReplyAction="http://tempuri.org/IRulesService/SELDAREX_SaveAdminRuleResponse")]
        System.Threading.Tasks.Task<DorsaLix.CResult<System.Collections.ObjectModel.ObservableCollection<DorsaLix.CRule>>> SELDAREX_SaveAdminRuleAsync(string applicationShortName, string guidToken, DorsaLix.CRule rule, DorsaLix.CMiniData[] whosGuid);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/SELDAREX_GetAdminRules", ReplyAction="http://tempuri.org/IRulesService/SELDAREX_GetAdminRulesResponse")]
        DorsaLix.CResult<System.Collections.ObjectModel.ObservableCollection<DorsaLix.CRule>> SELDAREX_GetAdminRules(string applicationShortName, string guidToken, string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/SELDAREX_GetAdminRules", ReplyAction="http://tempuri.org/IRulesService/SELDAREX_GetAdminRulesResponse")]
        System.Threading.Tasks.Task<DorsaLix.CResult<System.Collections.ObjectModel.ObservableCollection<DorsaLix.CRule>>> SELDAREX_GetAdminRulesAsync(string applicationShortName, string guidToken, string guidDomain);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/SELDAREX_SetAdminActivationState", ReplyAction="http://tempuri.org/IRulesService/SELDAREX_SetAdminActivationStateResponse")]
        DorsaLix.CResult<System.Collections.ObjectModel.ObservableCollection<DorsaLix.CRule>> SELDAREX_SetAdminActivationState(string applicationShortName, string guidToken, string guidDomain, string guidRule, RaldaNo.ERuleActivationState state);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/SELDAREX_SetAdminActivationState", ReplyAction="http://tempuri.org/IRulesService/SELDAREX_SetAdminActivationStateResponse")]
        System.Threading.Tasks.Task<DorsaLix.CResult<System.Collections.ObjectModel.ObservableCollection<DorsaLix.CRule>>> SELDAREX_SetAdminActivationStateAsync(string applicationShortName, string guidToken, string guidDomain, string guidRule, RaldaNo.ERuleActivationState state);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/SELDAREX_DeleteAdminRules", ReplyAction="http://tempuri.org/IRulesService/SELDAREX_DeleteAdminRulesResponse")]
        DorsaLix.CResult<System.Collections.ObjectModel.ObservableCollection<DorsaLix.CRule>> SELDAREX_DeleteAdminRules(string applicationShortName, string guidToken, string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/SELDAREX_DeleteAdminRules", ReplyAction="http://tempuri.org/IRulesService/SELDAREX_DeleteAdminRulesResponse")]
        System.Threading.Tasks.Task<DorsaLix.CResult<System.Collections.ObjectModel.ObservableCollection<DorsaLix.CRule>>> SELDAREX_DeleteAdminRulesAsync(string applicationShortName, string guidToken, string guidDomain);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/SELDAREX_DeleteAdminRule", ReplyAction="http://tempuri.org/IRulesService/SELDAREX_DeleteAdminRuleResponse")]
        DorsaLix.CResult<System.Collections.ObjectModel.ObservableCollection<DorsaLix.CRule>> SELDAREX_DeleteAdminRule(string applicationShortName, string guidToken, string guidDomain, string guidRule);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/SELDAREX_DeleteAdminRule", ReplyAction="http://tempuri.org/IRulesService/SELDAREX_DeleteAdminRuleResponse")]
        System.Threading.Tasks.Task<DorsaLix.CResult<System.Collections.ObjectModel.ObservableCollection<DorsaLix.CRule>>> SELDAREX_DeleteAdminRuleAsync(string applicationShortName, string guidToken, string guidDomain, string guidRule);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/SELDAREX_GetTopUserRuleSharedName", ReplyAction="http://tempuri.org/IRulesService/SELDAREX_GetTopUserRuleSharedNameResponse")]
        DorsaLix.CResult<string> SELDAREX_GetTopUserRuleSharedName(string guidToken, string guidUserContact);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/SELDAREX_GetTopUserRuleSharedName", ReplyAction="http://tempuri.org/IRulesService/SELDAREX_GetTopUserRuleSharedNameResponse")]
        System.Threading.Tasks.Task<DorsaLix.CResult<string>> SELDAREX_GetTopUserRuleSharedNameAsync(string guidToken, string guidUserContact);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/SELDAREX_GetTopUserRuleState", ReplyAction="http://tempuri.org/IRulesService/SELDAREX_GetTopUserRuleStateResponse")]
        DorsaLix.CResult<string> SELDAREX_GetTopUserRuleState(string guidToken, string guidUserContact);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/SELDAREX_GetTopUserRuleState", ReplyAction="http://tempuri.org/IRulesService/SELDAREX_GetTopUserRuleStateResponse")]
        System.Threading.Tasks.Task<DorsaLix.CResult<string>> SELDAREX_GetTopUserRuleStateAsync(string guidToken, string guidUserContact);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/SELDAREX_GetUserRules", ReplyAction="http://tempuri.org/IRulesService/SELDAREX_GetUserRulesResponse")]
        DorsaLix.CResult<DorsaLix.CProfile> SELDAREX_GetUserRules(string applicationShortName, string guidProfile, string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/SELDAREX_GetUserRules", ReplyAction="http://tempuri.org/IRulesService/SELDAREX_GetUserRulesResponse")]
        System.Threading.Tasks.Task<DorsaLix.CResult<DorsaLix.CProfile>> SELDAREX_GetUserRulesAsync(string applicationShortName, string guidProfile, string guidToken);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/SELDAREX_GetModelRules", ReplyAction="http://tempuri.org/IRulesService/SELDAREX_GetModelRulesResponse")]
        DorsaLix.CResult<System.Collections.ObjectModel.ObservableCollection<DorsaLix.CRule>> SELDAREX_GetModelRules(string guidToken, string domainGuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/SELDAREX_GetModelRules", ReplyAction="http://tempuri.org/IRulesService/SELDAREX_GetModelRulesResponse")]
        System.Threading.Tasks.Task<DorsaLix.CResult<System.Collections.ObjectModel.ObservableCollection<DorsaLix.CRule>>> SELDAREX_GetModelRulesAsync(string guidToken, string domainGuid);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/SELDAREX_SaveRule", ReplyAction="http://tempuri.org/IRulesService/SELDAREX_SaveRuleResponse")]
        DorsaLix.CResult<DorsaLix.CProfile> SELDAREX_SaveRule(string applicationShortName, string guidProfile, string guidToken, DorsaLix.CRule rule);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/SELDAREX_SaveRule", ReplyAction="http://tempuri.org/IRulesService/SELDAREX_SaveRuleResponse")]
        System.Threading.Tasks.Task<DorsaLix.CResult<DorsaLix.CProfile>> SELDAREX_SaveRuleAsync(string applicationShortName, string guidProfile, string guidToken, DorsaLix.CRule rule);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/SELDAREX_SetActivationState", ReplyAction="http://tempuri.org/IRulesService/SELDAREX_SetActivationStateResponse")]
        DorsaLix.CResult<DorsaLix.CProfile> SELDAREX_SetActivationState(string applicationShortName, string guidProfile, string guidToken, string guidRule, RaldaNo.ERuleActivationState state);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/SELDAREX_SetActivationState", ReplyAction="http://tempuri.org/IRulesService/SELDAREX_SetActivationStateResponse")]
        System.Threading.Tasks.Task<DorsaLix.CResult<DorsaLix.CProfile>> SELDAREX_SetActivationStateAsync(string applicationShortName, string guidProfile, string guidToken, string guidRule, RaldaNo.ERuleActivationState state);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/SELDAREX_DeleteRules", ReplyAction="http://tempuri.org/IRulesService/SELDAREX_DeleteRulesResponse")]
        DorsaLix.CResult<DorsaLix.CProfile> SELDAREX_DeleteRules(string applicationShortName, string guidProfile, string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/SELDAREX_DeleteRules", ReplyAction="http://tempuri.org/IRulesService/SELDAREX_DeleteRulesResponse")]
        System.Threading.Tasks.Task<DorsaLix.CResult<DorsaLix.CProfile>> SELDAREX_DeleteRulesAsync(string applicationShortName, string guidProfile, string guidToken);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/SELDAREX_DeleteRule", ReplyAction="http://tempuri.org/IRulesService/SELDAREX_DeleteRuleResponse")]
        DorsaLix.CResult<DorsaLix.CProfile> SELDAREX_DeleteRule(string applicationShortName, string guidProfile, string guidToken, string guidRule);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/SELDAREX_DeleteRule", ReplyAction="http://tempuri.org/IRulesService/SELDAREX_DeleteRuleResponse")]
        System.Threading.Tasks.Task<DorsaLix.CResult<DorsaLix.CProfile>> SELDAREX_DeleteRuleAsync(string applicationShortName, string guidProfile, string guidToken, string guidRule);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/SELDAREX_VerifyUserPBXForwards", ReplyAction="http://tempuri.org/IRulesService/SELDAREX_VerifyUserPBXForwardsResponse")]
        DorsaLix.CResult SELDAREX_VerifyUserPBXForwards(string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/SELDAREX_VerifyUserPBXForwards", ReplyAction="http://tempuri.org/IRulesService/SELDAREX_VerifyUserPBXForwardsResponse")]
        System.Threading.Tasks.Task<DorsaLix.CResult> SELDAREX_VerifyUserPBXForwardsAsync(string guidToken);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/SELDAREX_GetProfiles", ReplyAction="http://tempuri.org/IRulesService/SELDAREX_GetProfilesResponse")]
        DorsaLix.CResult<System.Collections.ObjectModel.ObservableCollection<DorsaLix.CProfile>> SELDAREX_GetProfiles(string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/SELDAREX_GetProfiles", ReplyAction="http://tempuri.org/IRulesService/SELDAREX_GetProfilesResponse")]
        System.Threading.Tasks.Task<DorsaLix.CResult<System.Collections.ObjectModel.ObservableCollection<DorsaLix.CProfile>>> SELDAREX_GetProfilesAsync(string guidToken);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/SELDAREX_SetActiveProfile", ReplyAction="http://tempuri.org/IRulesService/SELDAREX_SetActiveProfileResponse")]
        DorsaLix.CResult<DorsaLix.CProfile> SELDAREX_SetActiveProfile(string guidToken, string guidProfile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/SELDAREX_SetActiveProfile", ReplyAction="http://tempuri.org/IRulesService/SELDAREX_SetActiveProfileResponse")]
        System.Threading.Tasks.Task<DorsaLix.CResult<DorsaLix.CProfile>> SELDAREX_SetActiveProfileAsync(string guidToken, string guidProfile);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/SELDAREX_SetOutNumberInProfile", ReplyAction="http://tempuri.org/IRulesService/SELDAREX_SetOutNumberInProfileResponse")]
        DorsaLix.CResult<DorsaLix.CProfile> SELDAREX_SetOutNumberInProfile(string guidToken, string guidProfile, string outNumber);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/SELDAREX_SetOutNumberInProfile", ReplyAction="http://tempuri.org/IRulesService/SELDAREX_SetOutNumberInProfileResponse")]
        System.Threading.Tasks.Task<DorsaLix.CResult<DorsaLix.CProfile>> SELDAREX_SetOutNumberInProfileAsync(string guidToken, string guidProfile, string outNumber);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/SELDAREX_SaveProfile", ReplyAction="http://tempuri.org/IRulesService/SELDAREX_SaveProfileResponse")]
        DorsaLix.CResult<DorsaLix.CProfile> SELDAREX_SaveProfile(string guidToken, DorsaLix.CProfile profile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/SELDAREX_SaveProfile", ReplyAction="http://tempuri.org/IRulesService/SELDAREX_SaveProfileResponse")]
        System.Threading.Tasks.Task<DorsaLix.CResult<DorsaLix.CProfile>> SELDAREX_SaveProfileAsync(string guidToken, DorsaLix.CProfile profile);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/SELDAREX_DeleteProfile", ReplyAction="http://tempuri.org/IRulesService/SELDAREX_DeleteProfileResponse")]
        DorsaLix.CResult SELDAREX_DeleteProfile(string guidToken, string guidProfile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/SELDAREX_DeleteProfile", ReplyAction="http://tempuri.org/IRulesService/SELDAREX_DeleteProfileResponse")]
        System.Threading.Tasks.Task<DorsaLix.CResult> SELDAREX_DeleteProfileAsync(string guidToken, string guidProfile);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/SELDAREX_SearchForRulesFilter", ReplyAction="http://tempuri.org/IRulesService/SELDAREX_SearchForRulesFilterResponse")]
        DorsaLix.CMiniData[] SELDAREX_SearchForRulesFilter(string guidToken, RaldaNo.EGuidType guidType, string search);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/SELDAREX_SearchForRulesFilter", ReplyAction="http://tempuri.org/IRulesService/SELDAREX_SearchForRulesFilterResponse")]
        System.Threading.Tasks.Task<DorsaLix.CMiniData[]> SELDAREX_SearchForRulesFilterAsync(string guidToken, RaldaNo.EGuidType guidType, string search);
    }
}
