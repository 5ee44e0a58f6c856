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

        public DorsaLix.CResult<ObservableCollection<DorsaLix.CRule>> SELDAREX_SaveAdminRule(
        string applicationShortName, string guidToken, DorsaLix.CRule rule, DorsaLix.CMiniData[] whosGuid) {
            return base.Channel.SELDAREX_SaveAdminRule(applicationShortName, guidToken, rule, whosGuid);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CResult<ObservableCollection<DorsaLix.CRule>>> SELDAREX_SaveAdminRuleAsync(
        string applicationShortName, string guidToken, DorsaLix.CRule rule, DorsaLix.CMiniData[] whosGuid) {
            return base.Channel.SELDAREX_SaveAdminRuleAsync(applicationShortName, guidToken, rule, whosGuid);
        }
        
        public DorsaLix.CResult<ObservableCollection<DorsaLix.CRule>> SELDAREX_GetAdminRules(
        string applicationShortName, string guidToken, string guidDomain) {
            return base.Channel.SELDAREX_GetAdminRules(applicationShortName, guidToken, guidDomain);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CResult<ObservableCollection<DorsaLix.CRule>>> SELDAREX_GetAdminRulesAsync(
        string applicationShortName, string guidToken, string guidDomain) {
            return base.Channel.SELDAREX_GetAdminRulesAsync(applicationShortName, guidToken, guidDomain);
        }
        
        public DorsaLix.CResult<ObservableCollection<DorsaLix.CRule>> SELDAREX_SetAdminActivationState(
        string applicationShortName, string guidToken, string guidDomain, string guidRule, 
        RaldaNo.ERuleActivationState state) {
            return base.Channel.SELDAREX_SetAdminActivationState(applicationShortName, guidToken, guidDomain, guidRule, state);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CResult<ObservableCollection<DorsaLix.CRule>>> SELDAREX_SetAdminActivationStateAsync(
        string applicationShortName, string guidToken, string guidDomain, string guidRule, 
        RaldaNo.ERuleActivationState state) {
            return base.Channel.SELDAREX_SetAdminActivationStateAsync(applicationShortName, guidToken, guidDomain, guidRule, state);
        }
        
        public DorsaLix.CResult<ObservableCollection<DorsaLix.CRule>> SELDAREX_DeleteAdminRules(
        string applicationShortName, string guidToken, string guidDomain) {
            return base.Channel.SELDAREX_DeleteAdminRules(applicationShortName, guidToken, guidDomain);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CResult<ObservableCollection<DorsaLix.CRule>>> SELDAREX_DeleteAdminRulesAsync(
        string applicationShortName, string guidToken, string guidDomain) {
            return base.Channel.SELDAREX_DeleteAdminRulesAsync(applicationShortName, guidToken, guidDomain);
        }
        
        public DorsaLix.CResult<ObservableCollection<DorsaLix.CRule>> SELDAREX_DeleteAdminRule(
        string applicationShortName, string guidToken, string guidDomain, string guidRule) {
            return base.Channel.SELDAREX_DeleteAdminRule(applicationShortName, guidToken, guidDomain, guidRule);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CResult<ObservableCollection<DorsaLix.CRule>>> SELDAREX_DeleteAdminRuleAsync(
        string applicationShortName, string guidToken, string guidDomain, string guidRule) {
            return base.Channel.SELDAREX_DeleteAdminRuleAsync(applicationShortName, guidToken, guidDomain, guidRule);
        }
        
        public DorsaLix.CResult<string> SELDAREX_GetTopUserRuleSharedName(string guidToken, string guidUserContact) {
            return base.Channel.SELDAREX_GetTopUserRuleSharedName(guidToken, guidUserContact);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CResult<string>> SELDAREX_GetTopUserRuleSharedNameAsync(string guidToken, string guidUserContact) {
            return base.Channel.SELDAREX_GetTopUserRuleSharedNameAsync(guidToken, guidUserContact);
        }
        
        public DorsaLix.CResult<string> SELDAREX_GetTopUserRuleState(string guidToken, string guidUserContact) {
            return base.Channel.SELDAREX_GetTopUserRuleState(guidToken, guidUserContact);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CResult<string>> SELDAREX_GetTopUserRuleStateAsync(string guidToken, string guidUserContact) {
            return base.Channel.SELDAREX_GetTopUserRuleStateAsync(guidToken, guidUserContact);
        }
        
        public DorsaLix.CResult<DorsaLix.CProfile> SELDAREX_GetUserRules(string applicationShortName, string guidProfile, string guidToken) {
            return base.Channel.SELDAREX_GetUserRules(applicationShortName, guidProfile, guidToken);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CResult<DorsaLix.CProfile>> SELDAREX_GetUserRulesAsync(string applicationShortName, string guidProfile, string guidToken) {
            return base.Channel.SELDAREX_GetUserRulesAsync(applicationShortName, guidProfile, guidToken);
        }
        
        public DorsaLix.CResult<ObservableCollection<DorsaLix.CRule>> SELDAREX_GetModelRules(string guidToken, string domainGuid) {
            return base.Channel.SELDAREX_GetModelRules(guidToken, domainGuid);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CResult<ObservableCollection<DorsaLix.CRule>>> SELDAREX_GetModelRulesAsync(string guidToken, string domainGuid) {
            return base.Channel.SELDAREX_GetModelRulesAsync(guidToken, domainGuid);
        }
        
        public DorsaLix.CResult<DorsaLix.CProfile> SELDAREX_SaveRule(string applicationShortName, string guidProfile, string guidToken, 
                                                                        DorsaLix.CRule rule) {
            return base.Channel.SELDAREX_SaveRule(applicationShortName, guidProfile, guidToken, rule);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CResult<DorsaLix.CProfile>> SELDAREX_SaveRuleAsync(string applicationShortName, 
                                                                                                           string guidProfile, 
                                                                                                           string guidToken, 
                                                                                                           DorsaLix.CRule rule) {
            return base.Channel.SELDAREX_SaveRuleAsync(applicationShortName, guidProfile, guidToken, rule);
        }
        
        public DorsaLix.CResult<DorsaLix.CProfile> SELDAREX_SetActivationState(string applicationShortName, string guidProfile, string guidToken, 
                                                                                  string guidRule, 
                                                                                  RaldaNo.ERuleActivationState state) {
            return base.Channel.SELDAREX_SetActivationState(applicationShortName, guidProfile, guidToken, guidRule, state);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CResult<DorsaLix.CProfile>> SELDAREX_SetActivationStateAsync(string applicationShortName, 
                                                                                                                     string guidProfile, 
                                                                                                                     string guidToken, 
                                                                                                                     string guidRule, 
                                                                                                                     RaldaNo.ERuleActivationState state) {
            return base.Channel.SELDAREX_SetActivationStateAsync(applicationShortName, guidProfile, guidToken, guidRule, state);
        }
        
        public DorsaLix.CResult<DorsaLix.CProfile> SELDAREX_DeleteRules(string applicationShortName, string guidProfile, string guidToken) {
            return base.Channel.SELDAREX_DeleteRules(applicationShortName, guidProfile, guidToken);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CResult<DorsaLix.CProfile>> SELDAREX_DeleteRulesAsync(string applicationShortName, string guidProfile, string guidToken) {
            return base.Channel.SELDAREX_DeleteRulesAsync(applicationShortName, guidProfile, guidToken);
        }
        
        public DorsaLix.CResult<DorsaLix.CProfile> SELDAREX_DeleteRule(string applicationShortName, 
                                                                          string guidProfile, 
                                                                          string guidToken, 
                                                                          string guidRule) {
            return base.Channel.SELDAREX_DeleteRule(applicationShortName, guidProfile, guidToken, guidRule);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CResult<DorsaLix.CProfile>> SELDAREX_DeleteRuleAsync(string applicationShortName, 
                                                                                                             string guidProfile, 
                                                                                                             string guidToken, 
                                                                                                             string guidRule) {
            return base.Channel.SELDAREX_DeleteRuleAsync(applicationShortName, guidProfile, guidToken, guidRule);
        }
        
        public DorsaLix.CResult SELDAREX_VerifyUserPBXForwards(string guidToken) {
            return base.Channel.SELDAREX_VerifyUserPBXForwards(guidToken);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CResult> SELDAREX_VerifyUserPBXForwardsAsync(string guidToken) {
            return base.Channel.SELDAREX_VerifyUserPBXForwardsAsync(guidToken);
        }
        
        public DorsaLix.CResult<ObservableCollection<DorsaLix.CProfile>> SELDAREX_GetProfiles(
        string guidToken) {
            return base.Channel.SELDAREX_GetProfiles(guidToken);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CResult<ObservableCollection<DorsaLix.CProfile>>> SELDAREX_GetProfilesAsync(
        string guidToken) {
            return base.Channel.SELDAREX_GetProfilesAsync(guidToken);
        }
        
        public DorsaLix.CResult<DorsaLix.CProfile> SELDAREX_SetActiveProfile(string guidToken, string guidProfile) {
            return base.Channel.SELDAREX_SetActiveProfile(guidToken, guidProfile);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CResult<DorsaLix.CProfile>> SELDAREX_SetActiveProfileAsync(string guidToken, string guidProfile) {
            return base.Channel.SELDAREX_SetActiveProfileAsync(guidToken, guidProfile);
        }
        
        public DorsaLix.CResult<DorsaLix.CProfile> SELDAREX_SetOutNumberInProfile(string guidToken, string guidProfile, string outNumber) {
            return base.Channel.SELDAREX_SetOutNumberInProfile(guidToken, guidProfile, outNumber);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CResult<DorsaLix.CProfile>> SELDAREX_SetOutNumberInProfileAsync(string guidToken, string guidProfile, string outNumber) {
            return base.Channel.SELDAREX_SetOutNumberInProfileAsync(guidToken, guidProfile, outNumber);
        }

        public DorsaLix.CResult<DorsaLix.CProfile> SELDAREX_SaveProfile(string guidToken, DorsaLix.CProfile profile) {
            return base.Channel.SELDAREX_SaveProfile(guidToken, profile);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CResult<DorsaLix.CProfile>> SELDAREX_SaveProfileAsync(string guidToken, DorsaLix.CProfile profile) {
            return base.Channel.SELDAREX_SaveProfileAsync(guidToken, profile);
        }
        
        public DorsaLix.CResult SELDAREX_DeleteProfile(string guidToken, string guidProfile) {
            return base.Channel.SELDAREX_DeleteProfile(guidToken, guidProfile);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CResult> SELDAREX_DeleteProfileAsync(string guidToken, string guidProfile) {
            return base.Channel.SELDAREX_DeleteProfileAsync(guidToken, guidProfile);
        }

        public DorsaLix.CMiniData[] SELDAREX_SearchForRulesFilter(string guidToken, RaldaNo.EGuidType guidType, string search) {
            return base.Channel.SELDAREX_SearchForRulesFilter(guidToken, guidType, search);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CMiniData[]> SELDAREX_SearchForRulesFilterAsync(string guidToken, RaldaNo.EGuidType guidType, string search) {
            return base.Channel.SELDAREX_SearchForRulesFilterAsync(guidToken, guidType, search);
        }
    }
}
