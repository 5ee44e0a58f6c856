namespace BelraRia {
    using System.Threading.Tasks;
    using System.ServiceModel;
    using System.Collections.ObjectModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class RulesServiceClient : System.ServiceModel.ClientBase<IRulesService>, IRulesService {
        
        public RulesServiceClient() {
        }
        
        public RulesServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public RulesServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RulesServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RulesServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public DorsaLix.CResult<ObservableCollection<DorsaLix.CRule>> TWS_SaveAdminRule(
        string applicationShortName, string guidToken, DorsaLix.CRule rule, DorsaLix.CMiniData[] whosGuid) {
            return base.Channel.TWS_SaveAdminRule(applicationShortName, guidToken, rule, whosGuid);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CResult<ObservableCollection<DorsaLix.CRule>>> TWS_SaveAdminRuleAsync(
        string applicationShortName, string guidToken, DorsaLix.CRule rule, DorsaLix.CMiniData[] whosGuid) {
            return base.Channel.TWS_SaveAdminRuleAsync(applicationShortName, guidToken, rule, whosGuid);
        }
        
        public DorsaLix.CResult<ObservableCollection<DorsaLix.CRule>> TWS_GetAdminRules(
        string applicationShortName, string guidToken, string guidDomain) {
            return base.Channel.TWS_GetAdminRules(applicationShortName, guidToken, guidDomain);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CResult<ObservableCollection<DorsaLix.CRule>>> TWS_GetAdminRulesAsync(
        string applicationShortName, string guidToken, string guidDomain) {
            return base.Channel.TWS_GetAdminRulesAsync(applicationShortName, guidToken, guidDomain);
        }
        
        public DorsaLix.CResult<ObservableCollection<DorsaLix.CRule>> TWS_SetAdminActivationState(
        string applicationShortName, string guidToken, string guidDomain, string guidRule, 
        RaldaNo.ERuleActivationState state) {
            return base.Channel.TWS_SetAdminActivationState(applicationShortName, guidToken, guidDomain, guidRule, state);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CResult<ObservableCollection<DorsaLix.CRule>>> TWS_SetAdminActivationStateAsync(
        string applicationShortName, string guidToken, string guidDomain, string guidRule, 
        RaldaNo.ERuleActivationState state) {
            return base.Channel.TWS_SetAdminActivationStateAsync(applicationShortName, guidToken, guidDomain, guidRule, state);
        }
        
        public DorsaLix.CResult<ObservableCollection<DorsaLix.CRule>> TWS_DeleteAdminRules(
        string applicationShortName, string guidToken, string guidDomain) {
            return base.Channel.TWS_DeleteAdminRules(applicationShortName, guidToken, guidDomain);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CResult<ObservableCollection<DorsaLix.CRule>>> TWS_DeleteAdminRulesAsync(
        string applicationShortName, string guidToken, string guidDomain) {
            return base.Channel.TWS_DeleteAdminRulesAsync(applicationShortName, guidToken, guidDomain);
        }
        
        public DorsaLix.CResult<ObservableCollection<DorsaLix.CRule>> TWS_DeleteAdminRule(
        string applicationShortName, string guidToken, string guidDomain, string guidRule) {
            return base.Channel.TWS_DeleteAdminRule(applicationShortName, guidToken, guidDomain, guidRule);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CResult<ObservableCollection<DorsaLix.CRule>>> TWS_DeleteAdminRuleAsync(
        string applicationShortName, string guidToken, string guidDomain, string guidRule) {
            return base.Channel.TWS_DeleteAdminRuleAsync(applicationShortName, guidToken, guidDomain, guidRule);
        }
        
        public DorsaLix.CResult<string> TWS_GetTopUserRuleSharedName(string guidToken, string guidUserContact) {
            return base.Channel.TWS_GetTopUserRuleSharedName(guidToken, guidUserContact);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CResult<string>> TWS_GetTopUserRuleSharedNameAsync(string guidToken, string guidUserContact) {
            return base.Channel.TWS_GetTopUserRuleSharedNameAsync(guidToken, guidUserContact);
        }
        
        public DorsaLix.CResult<string> TWS_GetTopUserRuleState(string guidToken, string guidUserContact) {
            return base.Channel.TWS_GetTopUserRuleState(guidToken, guidUserContact);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CResult<string>> TWS_GetTopUserRuleStateAsync(string guidToken, string guidUserContact) {
            return base.Channel.TWS_GetTopUserRuleStateAsync(guidToken, guidUserContact);
        }
        
        public DorsaLix.CResult<DorsaLix.CProfile> TWS_GetUserRules(string applicationShortName, string guidProfile, string guidToken) {
            return base.Channel.TWS_GetUserRules(applicationShortName, guidProfile, guidToken);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CResult<DorsaLix.CProfile>> TWS_GetUserRulesAsync(string applicationShortName, string guidProfile, string guidToken) {
            return base.Channel.TWS_GetUserRulesAsync(applicationShortName, guidProfile, guidToken);
        }
        
        public DorsaLix.CResult<ObservableCollection<DorsaLix.CRule>> TWS_GetModelRules(string guidToken, string domainGuid) {
            return base.Channel.TWS_GetModelRules(guidToken, domainGuid);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CResult<ObservableCollection<DorsaLix.CRule>>> TWS_GetModelRulesAsync(string guidToken, string domainGuid) {
            return base.Channel.TWS_GetModelRulesAsync(guidToken, domainGuid);
        }
        
        public DorsaLix.CResult<DorsaLix.CProfile> TWS_SaveRule(string applicationShortName, string guidProfile, string guidToken, 
                                                                        DorsaLix.CRule rule) {
            return base.Channel.TWS_SaveRule(applicationShortName, guidProfile, guidToken, rule);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CResult<DorsaLix.CProfile>> TWS_SaveRuleAsync(string applicationShortName, 
                                                                                                           string guidProfile, 
                                                                                                           string guidToken, 
                                                                                                           DorsaLix.CRule rule) {
            return base.Channel.TWS_SaveRuleAsync(applicationShortName, guidProfile, guidToken, rule);
        }
        
        public DorsaLix.CResult<DorsaLix.CProfile> TWS_SetActivationState(string applicationShortName, string guidProfile, string guidToken, 
                                                                                  string guidRule, 
                                                                                  RaldaNo.ERuleActivationState state) {
            return base.Channel.TWS_SetActivationState(applicationShortName, guidProfile, guidToken, guidRule, state);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CResult<DorsaLix.CProfile>> TWS_SetActivationStateAsync(string applicationShortName, 
                                                                                                                     string guidProfile, 
                                                                                                                     string guidToken, 
                                                                                                                     string guidRule, 
                                                                                                                     RaldaNo.ERuleActivationState state) {
            return base.Channel.TWS_SetActivationStateAsync(applicationShortName, guidProfile, guidToken, guidRule, state);
        }
        
        public DorsaLix.CResult<DorsaLix.CProfile> TWS_DeleteRules(string applicationShortName, string guidProfile, string guidToken) {
            return base.Channel.TWS_DeleteRules(applicationShortName, guidProfile, guidToken);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CResult<DorsaLix.CProfile>> TWS_DeleteRulesAsync(string applicationShortName, string guidProfile, string guidToken) {
            return base.Channel.TWS_DeleteRulesAsync(applicationShortName, guidProfile, guidToken);
        }
        
        public DorsaLix.CResult<DorsaLix.CProfile> TWS_DeleteRule(string applicationShortName, 
                                                                          string guidProfile, 
                                                                          string guidToken, 
                                                                          string guidRule) {
            return base.Channel.TWS_DeleteRule(applicationShortName, guidProfile, guidToken, guidRule);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CResult<DorsaLix.CProfile>> TWS_DeleteRuleAsync(string applicationShortName, 
                                                                                                             string guidProfile, 
                                                                                                             string guidToken, 
                                                                                                             string guidRule) {
            return base.Channel.TWS_DeleteRuleAsync(applicationShortName, guidProfile, guidToken, guidRule);
        }
        
        public DorsaLix.CResult TWS_VerifyUserPBXForwards(string guidToken) {
            return base.Channel.TWS_VerifyUserPBXForwards(guidToken);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CResult> TWS_VerifyUserPBXForwardsAsync(string guidToken) {
            return base.Channel.TWS_VerifyUserPBXForwardsAsync(guidToken);
        }
        
        public DorsaLix.CResult<ObservableCollection<DorsaLix.CProfile>> TWS_GetProfiles(
        string guidToken) {
            return base.Channel.TWS_GetProfiles(guidToken);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CResult<ObservableCollection<DorsaLix.CProfile>>> TWS_GetProfilesAsync(
        string guidToken) {
            return base.Channel.TWS_GetProfilesAsync(guidToken);
        }
        
        public DorsaLix.CResult<DorsaLix.CProfile> TWS_SetActiveProfile(string guidToken, string guidProfile) {
            return base.Channel.TWS_SetActiveProfile(guidToken, guidProfile);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CResult<DorsaLix.CProfile>> TWS_SetActiveProfileAsync(string guidToken, string guidProfile) {
            return base.Channel.TWS_SetActiveProfileAsync(guidToken, guidProfile);
        }
        
        public DorsaLix.CResult<DorsaLix.CProfile> TWS_SetOutNumberInProfile(string guidToken, string guidProfile, string outNumber) {
            return base.Channel.TWS_SetOutNumberInProfile(guidToken, guidProfile, outNumber);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CResult<DorsaLix.CProfile>> TWS_SetOutNumberInProfileAsync(string guidToken, string guidProfile, string outNumber) {
            return base.Channel.TWS_SetOutNumberInProfileAsync(guidToken, guidProfile, outNumber);
        }

        public DorsaLix.CResult<DorsaLix.CProfile> TWS_SaveProfile(string guidToken, DorsaLix.CProfile profile) {
            return base.Channel.TWS_SaveProfile(guidToken, profile);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CResult<DorsaLix.CProfile>> TWS_SaveProfileAsync(string guidToken, DorsaLix.CProfile profile) {
            return base.Channel.TWS_SaveProfileAsync(guidToken, profile);
        }
        
        public DorsaLix.CResult TWS_DeleteProfile(string guidToken, string guidProfile) {
            return base.Channel.TWS_DeleteProfile(guidToken, guidProfile);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CResult> TWS_DeleteProfileAsync(string guidToken, string guidProfile) {
            return base.Channel.TWS_DeleteProfileAsync(guidToken, guidProfile);
        }

        public DorsaLix.CMiniData[] TWS_SearchForRulesFilter(string guidToken, RaldaNo.EGuidType guidType, string search) {
            return base.Channel.TWS_SearchForRulesFilter(guidToken, guidType, search);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CMiniData[]> TWS_SearchForRulesFilterAsync(string guidToken, RaldaNo.EGuidType guidType, string search) {
            return base.Channel.TWS_SearchForRulesFilterAsync(guidToken, guidType, search);
        }
    }
}
