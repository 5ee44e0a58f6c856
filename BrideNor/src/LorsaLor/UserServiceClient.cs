namespace LorsaLor {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class UserServiceClient : System.ServiceModel.ClientBase<IUserService>, IUserService {
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_TestDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_TestDelegate;
        private System.Threading.SendOrPostCallback onTWS_TestCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetAutoConnectInfosDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetAutoConnectInfosDelegate;
        private System.Threading.SendOrPostCallback onTWS_GetAutoConnectInfosCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetMyTokenDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetMyTokenDelegate;
        private System.Threading.SendOrPostCallback onTWS_GetMyTokenCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetMyToken2Delegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetMyToken2Delegate;
        private System.Threading.SendOrPostCallback onTWS_GetMyToken2CompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetMyTokenAdminDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetMyTokenAdminDelegate;
        private System.Threading.SendOrPostCallback onTWS_GetMyTokenAdminCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetMyProfileDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetMyProfileDelegate;
        private System.Threading.SendOrPostCallback onTWS_GetMyProfileCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetMyProfileByVersionDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetMyProfileByVersionDelegate;
        private System.Threading.SendOrPostCallback onTWS_GetMyProfileByVersionCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetMyPorfileLiteDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetMyPorfileLiteDelegate;
        private System.Threading.SendOrPostCallback onTWS_GetMyPorfileLiteCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetMyUserDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetMyUserDelegate;
        private System.Threading.SendOrPostCallback onTWS_GetMyUserCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_KeepAliveDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_KeepAliveDelegate;
        private System.Threading.SendOrPostCallback onTWS_KeepAliveCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetMyApplicationPagesDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetMyApplicationPagesDelegate;
        private System.Threading.SendOrPostCallback onTWS_GetMyApplicationPagesCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SetParametersForUserDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SetParametersForUserDelegate;
        private System.Threading.SendOrPostCallback onTWS_SetParametersForUserCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetMyContactsListsDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetMyContactsListsDelegate;
        private System.Threading.SendOrPostCallback onTWS_GetMyContactsListsCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetMyPeopleDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetMyPeopleDelegate;
        private System.Threading.SendOrPostCallback onTWS_GetMyPeopleCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetMyDirectoriesDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetMyDirectoriesDelegate;
        private System.Threading.SendOrPostCallback onTWS_GetMyDirectoriesCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetMyCollaborationsDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetMyCollaborationsDelegate;
        private System.Threading.SendOrPostCallback onTWS_GetMyCollaborationsCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetMyAlerterDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetMyAlerterDelegate;
        private System.Threading.SendOrPostCallback onTWS_GetMyAlerterCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetProfilesDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetProfilesDelegate;
        private System.Threading.SendOrPostCallback onTWS_GetProfilesCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SetActiveProfileDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SetActiveProfileDelegate;
        private System.Threading.SendOrPostCallback onTWS_SetActiveProfileCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SaveProfileDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SaveProfileDelegate;
        private System.Threading.SendOrPostCallback onTWS_SaveProfileCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_DeleteProfileDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_DeleteProfileDelegate;
        private System.Threading.SendOrPostCallback onTWS_DeleteProfileCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SaveContactDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SaveContactDelegate;
        private System.Threading.SendOrPostCallback onTWS_SaveContactCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_DeleteContactDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_DeleteContactDelegate;
        private System.Threading.SendOrPostCallback onTWS_DeleteContactCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetContactsByDirectoryDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetContactsByDirectoryDelegate;
        private System.Threading.SendOrPostCallback onTWS_GetContactsByDirectoryCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetPeopleByDirectoryDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetPeopleByDirectoryDelegate;
        private System.Threading.SendOrPostCallback onTWS_GetPeopleByDirectoryCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SetUserCultureDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SetUserCultureDelegate;
        private System.Threading.SendOrPostCallback onTWS_SetUserCultureCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SetUserDevicePasswordDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SetUserDevicePasswordDelegate;
        private System.Threading.SendOrPostCallback onTWS_SetUserDevicePasswordCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetUserDevicePasswordDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetUserDevicePasswordDelegate;
        private System.Threading.SendOrPostCallback onTWS_GetUserDevicePasswordCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetDevicePbxLinkDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetDevicePbxLinkDelegate;
        private System.Threading.SendOrPostCallback onTWS_GetDevicePbxLinkCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SetUserPasswordDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SetUserPasswordDelegate;
        private System.Threading.SendOrPostCallback onTWS_SetUserPasswordCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GenerateUserPasswordDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GenerateUserPasswordDelegate;
        private System.Threading.SendOrPostCallback onTWS_GenerateUserPasswordCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SetUserVoicemailPasswordDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SetUserVoicemailPasswordDelegate;
        private System.Threading.SendOrPostCallback onTWS_SetUserVoicemailPasswordCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SetUserPresenceDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SetUserPresenceDelegate;
        private System.Threading.SendOrPostCallback onTWS_SetUserPresenceCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SetUserPicture2Delegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SetUserPicture2Delegate;
        private System.Threading.SendOrPostCallback onTWS_SetUserPicture2CompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SetUserPictureDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SetUserPictureDelegate;
        private System.Threading.SendOrPostCallback onTWS_SetUserPictureCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SetContactPictureDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SetContactPictureDelegate;
        private System.Threading.SendOrPostCallback onTWS_SetContactPictureCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetPicturesDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetPicturesDelegate;
        private System.Threading.SendOrPostCallback onTWS_GetPicturesCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SetDefaultPhoneDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SetDefaultPhoneDelegate;
        private System.Threading.SendOrPostCallback onTWS_SetDefaultPhoneCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetCollaborationInfosDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetCollaborationInfosDelegate;
        private System.Threading.SendOrPostCallback onTWS_GetCollaborationInfosCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SetCollaborationInfosDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SetCollaborationInfosDelegate;
        private System.Threading.SendOrPostCallback onTWS_SetCollaborationInfosCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SaveContactsListDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SaveContactsListDelegate;
        private System.Threading.SendOrPostCallback onTWS_SaveContactsListCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SaveContactsListsDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SaveContactsListsDelegate;
        private System.Threading.SendOrPostCallback onTWS_SaveContactsListsCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_DeleteContactsListsDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_DeleteContactsListsDelegate;
        private System.Threading.SendOrPostCallback onTWS_DeleteContactsListsCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SetContactsListsPositionsDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SetContactsListsPositionsDelegate;
        private System.Threading.SendOrPostCallback onTWS_SetContactsListsPositionsCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetPublicContactsListsDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetPublicContactsListsDelegate;
        private System.Threading.SendOrPostCallback onTWS_GetPublicContactsListsCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetPeopleByContactsListDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetPeopleByContactsListDelegate;
        private System.Threading.SendOrPostCallback onTWS_GetPeopleByContactsListCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_AddPersonToContactsListDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_AddPersonToContactsListDelegate;
        private System.Threading.SendOrPostCallback onTWS_AddPersonToContactsListCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SetPersonContactsListsDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SetPersonContactsListsDelegate;
        private System.Threading.SendOrPostCallback onTWS_SetPersonContactsListsCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SetPersonsContactsListsDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SetPersonsContactsListsDelegate;
        private System.Threading.SendOrPostCallback onTWS_SetPersonsContactsListsCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_AddPersonsInContactsListsDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_AddPersonsInContactsListsDelegate;
        private System.Threading.SendOrPostCallback onTWS_AddPersonsInContactsListsCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_RemovePersonFromContactsListDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_RemovePersonFromContactsListDelegate;
        private System.Threading.SendOrPostCallback onTWS_RemovePersonFromContactsListCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SavePersonDefaultPhoneDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SavePersonDefaultPhoneDelegate;
        private System.Threading.SendOrPostCallback onTWS_SavePersonDefaultPhoneCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SavePersonDisplayNameDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SavePersonDisplayNameDelegate;
        private System.Threading.SendOrPostCallback onTWS_SavePersonDisplayNameCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SearchPeopleDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SearchPeopleDelegate;
        private System.Threading.SendOrPostCallback onTWS_SearchPeopleCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SearchPeopleShrinkedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SearchPeopleShrinkedDelegate;
        private System.Threading.SendOrPostCallback onTWS_SearchPeopleShrinkedCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SearchPeopleAdvancedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SearchPeopleAdvancedDelegate;
        private System.Threading.SendOrPostCallback onTWS_SearchPeopleAdvancedCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetPersonDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetPersonDelegate;
        private System.Threading.SendOrPostCallback onTWS_GetPersonCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetPeopleDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetPeopleDelegate;
        private System.Threading.SendOrPostCallback onTWS_GetPeopleCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetContactsByPersonDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetContactsByPersonDelegate;
        private System.Threading.SendOrPostCallback onTWS_GetContactsByPersonCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetUserPhonesDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetUserPhonesDelegate;
        private System.Threading.SendOrPostCallback onTWS_GetUserPhonesCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SaveUserPhoneDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SaveUserPhoneDelegate;
        private System.Threading.SendOrPostCallback onTWS_SaveUserPhoneCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_DeleteUserPhoneDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_DeleteUserPhoneDelegate;
        private System.Threading.SendOrPostCallback onTWS_DeleteUserPhoneCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetMyNotificationsDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetMyNotificationsDelegate;
        private System.Threading.SendOrPostCallback onTWS_GetMyNotificationsCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetNewDocumentsDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetNewDocumentsDelegate;
        private System.Threading.SendOrPostCallback onTWS_GetNewDocumentsCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetNotificationViewsDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetNotificationViewsDelegate;
        private System.Threading.SendOrPostCallback onTWS_GetNotificationViewsCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_AcknowledgeNotificationsDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_AcknowledgeNotificationsDelegate;
        private System.Threading.SendOrPostCallback onTWS_AcknowledgeNotificationsCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SendNotificationDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SendNotificationDelegate;
        private System.Threading.SendOrPostCallback onTWS_SendNotificationCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetUserPresencesDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetUserPresencesDelegate;
        private System.Threading.SendOrPostCallback onTWS_GetUserPresencesCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SaveUserPresenceDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SaveUserPresenceDelegate;
        private System.Threading.SendOrPostCallback onTWS_SaveUserPresenceCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_DeleteUserPresencesDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_DeleteUserPresencesDelegate;
        private System.Threading.SendOrPostCallback onTWS_DeleteUserPresencesCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_IsUserAuthorizedToCallLogDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_IsUserAuthorizedToCallLogDelegate;
        private System.Threading.SendOrPostCallback onTWS_IsUserAuthorizedToCallLogCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SaveConfigStandaloneDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SaveConfigStandaloneDelegate;
        private System.Threading.SendOrPostCallback onTWS_SaveConfigStandaloneCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetConfigStandaloneDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetConfigStandaloneDelegate;
        private System.Threading.SendOrPostCallback onTWS_GetConfigStandaloneCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_StoreFileDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_StoreFileDelegate;
        private System.Threading.SendOrPostCallback onTWS_StoreFileCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetFileDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetFileDelegate;
        private System.Threading.SendOrPostCallback onTWS_GetFileCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetPbxLinkByGuidDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetPbxLinkByGuidDelegate;
        private System.Threading.SendOrPostCallback onTWS_GetPbxLinkByGuidCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SetDeviceAdminInfoDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SetDeviceAdminInfoDelegate;
        private System.Threading.SendOrPostCallback onTWS_SetDeviceAdminInfoCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SetDeviceIpDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SetDeviceIpDelegate;
        private System.Threading.SendOrPostCallback onTWS_SetDeviceIpCompletedDelegate;

        public UserServiceClient() {
        }
        
        public UserServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public UserServiceClient(string endpointConfigurationName, string remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
        }
        
        public UserServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
        }
        
        public UserServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(binding, remoteAddress) {
        }
        
        public event System.EventHandler<TWS_TestCompletedEventArgs> TWS_TestCompleted;

        public event System.EventHandler<TWS_GetAutoConnectInfosCompletedEventArgs> TWS_GetAutoConnectInfosCompleted;

        public event System.EventHandler<TWS_GetMyTokenCompletedEventArgs> TWS_GetMyTokenCompleted;

        public event System.EventHandler<TWS_GetMyToken2CompletedEventArgs> TWS_GetMyToken2Completed;

        public event System.EventHandler<TWS_GetMyTokenAdminCompletedEventArgs> TWS_GetMyTokenAdminCompleted;

        public event System.EventHandler<TWS_GetMyProfileCompletedEventArgs> TWS_GetMyProfileCompleted;

        public event System.EventHandler<TWS_GetMyProfileByVersionCompletedEventArgs> TWS_GetMyProfileByVersionCompleted;

        public event System.EventHandler<TWS_GetMyPorfileLiteCompletedEventArgs> TWS_GetMyPorfileLiteCompleted;

        public event System.EventHandler<TWS_GetMyUserCompletedEventArgs> TWS_GetMyUserCompleted;

        public event System.EventHandler<TWS_KeepAliveCompletedEventArgs> TWS_KeepAliveCompleted;

        public event System.EventHandler<TWS_GetMyApplicationPagesCompletedEventArgs> TWS_GetMyApplicationPagesCompleted;

        public event System.EventHandler<TWS_SetParametersForUserCompletedEventArgs> TWS_SetParametersForUserCompleted;

        public event System.EventHandler<TWS_GetMyContactsListsCompletedEventArgs> TWS_GetMyContactsListsCompleted;

        public event System.EventHandler<TWS_GetMyPeopleCompletedEventArgs> TWS_GetMyPeopleCompleted;

        public event System.EventHandler<TWS_GetMyDirectoriesCompletedEventArgs> TWS_GetMyDirectoriesCompleted;

        public event System.EventHandler<TWS_GetMyCollaborationsCompletedEventArgs> TWS_GetMyCollaborationsCompleted;

        public event System.EventHandler<TWS_GetMyAlerterCompletedEventArgs> TWS_GetMyAlerterCompleted;

        public event System.EventHandler<TWS_GetProfilesCompletedEventArgs> TWS_GetProfilesCompleted;

        public event System.EventHandler<TWS_SetActiveProfileCompletedEventArgs> TWS_SetActiveProfileCompleted;

        public event System.EventHandler<TWS_SaveProfileCompletedEventArgs> TWS_SaveProfileCompleted;

        public event System.EventHandler<TWS_DeleteProfileCompletedEventArgs> TWS_DeleteProfileCompleted;

        public event System.EventHandler<TWS_SaveContactCompletedEventArgs> TWS_SaveContactCompleted;
    }
}
