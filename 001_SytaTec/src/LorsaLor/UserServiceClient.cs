namespace LorsaLor {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class UserServiceClient : System.ServiceModel.ClientBase<IUserService>, IUserService {
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_TestDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_TestDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_TestCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_GetAutoConnectInfosDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_GetAutoConnectInfosDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_GetAutoConnectInfosCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_GetMyTokenDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_GetMyTokenDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_GetMyTokenCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_GetMyToken2Delegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_GetMyToken2Delegate;
        private System.Threading.SendOrPostCallback onSELDAREX_GetMyToken2CompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_GetMyTokenAdminDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_GetMyTokenAdminDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_GetMyTokenAdminCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_GetMyProfileDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_GetMyProfileDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_GetMyProfileCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_GetMyProfileByVersionDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_GetMyProfileByVersionDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_GetMyProfileByVersionCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_GetMyPorfileLiteDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_GetMyPorfileLiteDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_GetMyPorfileLiteCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_GetMyUserDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_GetMyUserDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_GetMyUserCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_KeepAliveDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_KeepAliveDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_KeepAliveCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_GetMyApplicationPagesDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_GetMyApplicationPagesDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_GetMyApplicationPagesCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_SetParametersForUserDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_SetParametersForUserDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_SetParametersForUserCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_GetMyContactsListsDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_GetMyContactsListsDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_GetMyContactsListsCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_GetMyPeopleDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_GetMyPeopleDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_GetMyPeopleCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_GetMyDirectoriesDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_GetMyDirectoriesDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_GetMyDirectoriesCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_GetMyCollaborationsDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_GetMyCollaborationsDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_GetMyCollaborationsCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_GetMyAlerterDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_GetMyAlerterDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_GetMyAlerterCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_GetProfilesDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_GetProfilesDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_GetProfilesCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_SetActiveProfileDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_SetActiveProfileDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_SetActiveProfileCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_SaveProfileDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_SaveProfileDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_SaveProfileCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_DeleteProfileDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_DeleteProfileDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_DeleteProfileCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_SaveContactDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_SaveContactDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_SaveContactCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_DeleteContactDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_DeleteContactDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_DeleteContactCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_GetContactsByDirectoryDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_GetContactsByDirectoryDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_GetContactsByDirectoryCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_GetPeopleByDirectoryDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_GetPeopleByDirectoryDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_GetPeopleByDirectoryCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_SetUserCultureDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_SetUserCultureDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_SetUserCultureCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_SetUserDevicePasswordDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_SetUserDevicePasswordDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_SetUserDevicePasswordCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_GetUserDevicePasswordDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_GetUserDevicePasswordDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_GetUserDevicePasswordCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_GetDevicePbxLinkDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_GetDevicePbxLinkDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_GetDevicePbxLinkCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_SetUserPasswordDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_SetUserPasswordDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_SetUserPasswordCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_GenerateUserPasswordDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_GenerateUserPasswordDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_GenerateUserPasswordCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_SetUserVoicemailPasswordDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_SetUserVoicemailPasswordDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_SetUserVoicemailPasswordCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_SetUserPresenceDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_SetUserPresenceDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_SetUserPresenceCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_SetUserPicture2Delegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_SetUserPicture2Delegate;
        private System.Threading.SendOrPostCallback onSELDAREX_SetUserPicture2CompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_SetUserPictureDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_SetUserPictureDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_SetUserPictureCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_SetContactPictureDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_SetContactPictureDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_SetContactPictureCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_GetPicturesDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_GetPicturesDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_GetPicturesCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_SetDefaultPhoneDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_SetDefaultPhoneDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_SetDefaultPhoneCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_GetCollaborationInfosDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_GetCollaborationInfosDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_GetCollaborationInfosCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_SetCollaborationInfosDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_SetCollaborationInfosDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_SetCollaborationInfosCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_SaveContactsListDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_SaveContactsListDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_SaveContactsListCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_SaveContactsListsDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_SaveContactsListsDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_SaveContactsListsCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_DeleteContactsListsDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_DeleteContactsListsDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_DeleteContactsListsCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_SetContactsListsPositionsDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_SetContactsListsPositionsDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_SetContactsListsPositionsCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_GetPublicContactsListsDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_GetPublicContactsListsDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_GetPublicContactsListsCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_GetPeopleByContactsListDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_GetPeopleByContactsListDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_GetPeopleByContactsListCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_AddPersonToContactsListDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_AddPersonToContactsListDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_AddPersonToContactsListCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_SetPersonContactsListsDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_SetPersonContactsListsDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_SetPersonContactsListsCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_SetPersonsContactsListsDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_SetPersonsContactsListsDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_SetPersonsContactsListsCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_AddPersonsInContactsListsDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_AddPersonsInContactsListsDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_AddPersonsInContactsListsCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_RemovePersonFromContactsListDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_RemovePersonFromContactsListDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_RemovePersonFromContactsListCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_SavePersonDefaultPhoneDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_SavePersonDefaultPhoneDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_SavePersonDefaultPhoneCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_SavePersonDisplayNameDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_SavePersonDisplayNameDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_SavePersonDisplayNameCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_SearchPeopleDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_SearchPeopleDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_SearchPeopleCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_SearchPeopleShrinkedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_SearchPeopleShrinkedDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_SearchPeopleShrinkedCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_SearchPeopleAdvancedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_SearchPeopleAdvancedDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_SearchPeopleAdvancedCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_GetPersonDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_GetPersonDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_GetPersonCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_GetPeopleDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_GetPeopleDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_GetPeopleCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_GetContactsByPersonDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_GetContactsByPersonDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_GetContactsByPersonCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_GetUserPhonesDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_GetUserPhonesDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_GetUserPhonesCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_SaveUserPhoneDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_SaveUserPhoneDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_SaveUserPhoneCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_DeleteUserPhoneDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_DeleteUserPhoneDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_DeleteUserPhoneCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_GetMyNotificationsDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_GetMyNotificationsDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_GetMyNotificationsCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_GetNewDocumentsDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_GetNewDocumentsDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_GetNewDocumentsCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_GetNotificationViewsDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_GetNotificationViewsDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_GetNotificationViewsCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_AcknowledgeNotificationsDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_AcknowledgeNotificationsDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_AcknowledgeNotificationsCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_SendNotificationDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_SendNotificationDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_SendNotificationCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_GetUserPresencesDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_GetUserPresencesDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_GetUserPresencesCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_SaveUserPresenceDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_SaveUserPresenceDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_SaveUserPresenceCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_DeleteUserPresencesDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_DeleteUserPresencesDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_DeleteUserPresencesCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_IsUserAuthorizedToCallLogDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_IsUserAuthorizedToCallLogDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_IsUserAuthorizedToCallLogCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_SaveConfigStandaloneDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_SaveConfigStandaloneDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_SaveConfigStandaloneCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_GetConfigStandaloneDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_GetConfigStandaloneDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_GetConfigStandaloneCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_StoreFileDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_StoreFileDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_StoreFileCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_GetFileDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_GetFileDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_GetFileCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_GetPbxLinkByGuidDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_GetPbxLinkByGuidDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_GetPbxLinkByGuidCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_SetDeviceAdminInfoDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_SetDeviceAdminInfoDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_SetDeviceAdminInfoCompletedDelegate;
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginSELDAREX_SetDeviceIpDelegate;
        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndSELDAREX_SetDeviceIpDelegate;
        private System.Threading.SendOrPostCallback onSELDAREX_SetDeviceIpCompletedDelegate;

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
        
        public event System.EventHandler<SELDAREX_TestCompletedEventArgs> SELDAREX_TestCompleted;

        public event System.EventHandler<SELDAREX_GetAutoConnectInfosCompletedEventArgs> SELDAREX_GetAutoConnectInfosCompleted;

        public event System.EventHandler<SELDAREX_GetMyTokenCompletedEventArgs> SELDAREX_GetMyTokenCompleted;

        public event System.EventHandler<SELDAREX_GetMyToken2CompletedEventArgs> SELDAREX_GetMyToken2Completed;

        public event System.EventHandler<SELDAREX_GetMyTokenAdminCompletedEventArgs> SELDAREX_GetMyTokenAdminCompleted;

        public event System.EventHandler<SELDAREX_GetMyProfileCompletedEventArgs> SELDAREX_GetMyProfileCompleted;

        public event System.EventHandler<SELDAREX_GetMyProfileByVersionCompletedEventArgs> SELDAREX_GetMyProfileByVersionCompleted;

        public event System.EventHandler<SELDAREX_GetMyPorfileLiteCompletedEventArgs> SELDAREX_GetMyPorfileLiteCompleted;

        public event System.EventHandler<SELDAREX_GetMyUserCompletedEventArgs> SELDAREX_GetMyUserCompleted;

        public event System.EventHandler<SELDAREX_KeepAliveCompletedEventArgs> SELDAREX_KeepAliveCompleted;

        public event System.EventHandler<SELDAREX_GetMyApplicationPagesCompletedEventArgs> SELDAREX_GetMyApplicationPagesCompleted;

        public event System.EventHandler<SELDAREX_SetParametersForUserCompletedEventArgs> SELDAREX_SetParametersForUserCompleted;

        public event System.EventHandler<SELDAREX_GetMyContactsListsCompletedEventArgs> SELDAREX_GetMyContactsListsCompleted;

        public event System.EventHandler<SELDAREX_GetMyPeopleCompletedEventArgs> SELDAREX_GetMyPeopleCompleted;

        public event System.EventHandler<SELDAREX_GetMyDirectoriesCompletedEventArgs> SELDAREX_GetMyDirectoriesCompleted;

        public event System.EventHandler<SELDAREX_GetMyCollaborationsCompletedEventArgs> SELDAREX_GetMyCollaborationsCompleted;

        public event System.EventHandler<SELDAREX_GetMyAlerterCompletedEventArgs> SELDAREX_GetMyAlerterCompleted;

        public event System.EventHandler<SELDAREX_GetProfilesCompletedEventArgs> SELDAREX_GetProfilesCompleted;

        public event System.EventHandler<SELDAREX_SetActiveProfileCompletedEventArgs> SELDAREX_SetActiveProfileCompleted;

        public event System.EventHandler<SELDAREX_SaveProfileCompletedEventArgs> SELDAREX_SaveProfileCompleted;

        public event System.EventHandler<SELDAREX_DeleteProfileCompletedEventArgs> SELDAREX_DeleteProfileCompleted;

        public event System.EventHandler<SELDAREX_SaveContactCompletedEventArgs> SELDAREX_SaveContactCompleted;
    }
}
