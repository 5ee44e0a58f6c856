using RaldaNo;
using DorsaLix;

namespace TWS_Interfaces
{
    /// <summary>
    /// When an type action.L (that means "licensed action" (with a license) is added into this system, please
    /// check all TWS_Controllers.dll because some actions.L could not work as awaited. For example,
    /// when a user is deleted, all the authorizations granted to this user must be deleted. But
    /// if an IDE was not added in DeleteUsers method, the action.L is not recognized and all the authorizations for
    /// this are not deleted. Fortunately, due to the design of the actions.L which are recognized
    /// as authorized by default and by the fact that despite unreachable guids in 
    /// global tables do not impact negatively the system, this lack is not a big deal ; except if 
    /// the deleted user/users/entity/entities is (are) present in at least one loaded licence ...
    /// (or if you install a SVP Standard Edition, because all XXX.L actions are loaded into the licence cinfig)
    /// To solve this problem we will create Uninstall methods for all classes where the actions.L are defined
    /// in order to delete authorizations and actions into the tables. Of corse, for actions that will no
    /// more exist after that method was called. That is not the purpose of remediating of all actions.L
    /// delete problems; indeed, always due to the design of the actions.L, if a XXX.L is not in the 
    /// following list it's because its presence in all the following method cannot drive to a
    /// negative impact. Below we will enumerate all the actions.L for each method called by DeleteUsers:
    /// 
    /// SAA.Actions_Core_Eventssys :	Actions.GetEventSys
    /// SAA.Actions_Authentified :	    Actions.CheckAuthenticityOfChallengedClientSessionGuid, Actions.UploadMediaFile,
    ///                                 Actions.GetFileContent, Actions.SetClientOption, Actions.SetClientOptionClick2Call, Actions.SetClientPictureURL,
    ///                                 Actions.SetPresence, Actions.CreatePersonalContactsList, Actions.SavePersonalContactsList, Actions.SavePersonalContact,
    ///                                 Actions.ETPinEventLog, Actions.GetChangedConfigurationsKey, Actions.GetChallengeCodeForPasswordChange, Actions.SavePassword,
    ///                                 Actions.GenerateRandomPassword, Actions.GetAnnouncementRule,  Actions.DeletePersonalContactsList, Actions.DeletePersonalContact,
    ///                                 Actions.GetPersonalContactsLists, Actions.GetPersonalContactsListPersons, Actions.SetPersonalContactsListPositions, Actions.GetConnectedClients,
    ///                                 Actions.SubscribeToEvents, Actions.UnsubscribeFromEvents, Actions.GetContextList, Actions.SendFileToMessage,
    ///                                 Actions.SendFileToUser, Actions.SetUserOnlineMedia, Actions.GetUserOnlineMedia.L, Actions.GetMediaListByUser.L,
    ///                                 Actions.UploadAggregationEvents, Actions.GetExtendedPresenceGrammar
    /// SAA.Actions_Authentified_ROBA: Actions.SetIsRobaActive
    /// SAA.Actions_Administrator :	    Actions.GetUsers, Actions.GetUserByGuid, Actions.GetUserByLogin, Actions.GetGroups,
    ///                                 Actions.GetGroup, Actions.GetOptions, Actions.GetGroupAuthorization, Actions.GetUserAuthorization,
    ///                                 Actions.DeleteUserAuthorization, Actions.DeleteGroupAuthorization, Actions.GetContextAuthorizationsByUser,
    ///                                 Actions.AddContextAuthorizationsByUser, Actions.AddUserAuthorization, Actions.AddGroupAuthorization, Actions.GenerateUserPassword, Actions.RefreshConfig,
    ///                                 Actions.RefreshGroupConfig, Actions.RefreshUserConfig, Actions.GetUserEntityBookmarksETP,Actions.GetUserEntityBookmarksXC, Actions.SetUserEntityBookmarks,
    ///                                 Actions.DelUserEntityBookmarks, Actions.GetUserBookmarksStatus, Actions.GetGroupsForUserByGuid, Actions.SetUserClientGWInformations, Actions.GetCloseContact,
    ///                                 Actions.GetCloudProxyForContext, Actions.SetCloudProxyForContext, Actions.GetAllCloudProxies, Actions.ZTAIsAuthorized, Actions.DelegateRole, Actions.UndelegateRole,
    ///                                 Actions.GetMedia, Actions.GetProgram, Actions.GetAnnoucementVM, Actions.AddTelvirexMedia, Actions.SetMedia, Actions.SetProgram, Actions.SetAnnoucementVM, Actions.DeleteMedia,
    ///                                 Actions.DeleteProgram, Actions.DeleteAnnoucementVM
    /// SAA.BkWeb_Actions :			    Actions.GetBkxWebAppGrammar
    /// SAA.Actions_Invitation :	    Actions.GetInvitation, Actions.SetInvitation, Actions.CopyInvitationToGroup
    /// SAA.Actions_WorkGroup :		    Actions.GetWorkGroups, Actions.DelWorkGroup, Actions.GetWorkGroup, Actions.SetWorkGroup,
    ///                                 Actions.SetWorkGroupMembers, Actions.SetMembersInVirtualWorkGroup, Actions.GetUpdateStatusAboutWorkGroupsConfiguration,
    ///                                 Actions.GetWorkGroupMembers, Actions.GetWorkGroupNoMembers, Actions.GetTrendWorkGroup, Actions.GetMyWorkGroups,
    ///                                 Actions.AddConnectedUserInSpecialWorkGroup, Actions.RemoveConnectedUserInSpecialWorkGroup,Actions.GetTimeFromClientView,
    ///                                 Actions.GetWorkGroupUserPresence, Actions.GetWorkGroupUserEvents, Actions.GetWorkGroupUserSsyEvents, Actions.CanSubScribeOrUnsubscribePresenceAndEvent,
    ///                                 Actions.GetWorkGroupStatus, Actions.SetWorkGroupStatus
    /// SAA.Actions_External :		    Actions.GetExtCtiClient, Actions.GetSyslogForVirtualExtension
    /// SAA.Actions_Annuaire :		    Actions.AnnuairePhoneSearch, Actions.AnnuaireSearch, Actions.AnnuaireFiltre, Actions.ResolveSingleCaller, Actions.ResolveCallers, Actions.GetPersonsResolve,
    ///                                 Actions.ResolvePersons, Actions.AnnuairePersonsSearch, Actions.AddFavoritesPerson,Actions.RemoveFavoritesPerson, Actions.UpdateAllPersonsInPersonLog,
    ///                                 Actions.UpdateAllPersonsInPersonLogFordom, Actions.DepersonalizationZTP, Actions.GetFavorisRedirection, Actions.GetFavorisPlage Actions.GetUserPicturesList,
    ///                                 Actions.GetStateSibTable, Actions.GetStateSibTableEvent, Actions.GetLogAnnuaireTable
    /// SAA.CentreSupervision :		    Actions.supervision, Actions.supervisionwg
    /// SAA.Actions_WebService :	    Actions.AddApplication, Actions.GetApplications,
    ///                                 Actions.GetApplication, Actions.GetCollaborationInfo
    /// SAA.Actions_CRM :			    Actions.AddNewRelationship, Actions.GetPersonCallLog
    /// SAA.Actions_To_Variables :	    Actions.svp
    /// SAA.Actions_To_Reports:		    Actions.invitation
    /// SAA.Action_Domain:			    Actions.MPDesignation, Actions.MPDesignationNoLog, Actions.GetMPSFromNumber
    /// SPA.Actions_Parameters:		    Actions.GetCacheConfig, Actions.SetCacheConfig, Actions.ModifyBlfConfig, Actions.GetBlfConfig
    /// SPA.Actions_TrkInv:			    Actions.GetStatsTrackingPresences, Actions.GetDetailsPresenceTrackingByPeriod, Actions.PurgeTrackingPresence, Actions.AddPresenceTrackingByPeriod,
    ///                                 Actions.GetStatsTrackingInvitations, Actions.PurgeTrackingInvitation, Actions.AddInvitationTracking, Actions.PurgeAllTrackings, Actions.GetLoadBalancingInformation
    /// SPA.Actions_GetDBStats:		    Actions.GetDBStats
    /// SPA.Actions_GetVersions:	    Actions.GetVersions
    /// SPA.Actions_GetTransLogs:	    Actions.GetTransLogs
    /// SPA.Actions_ETPShufflePools:    Actions.ETPShufflePools
    /// SPA.Actions_QSSVStats:		    Actions.CurrentQssvConfiguration, Actions.QSSVServerRestart, Actions.SendAlertSNMP
    /// SPA.Actions_VirtualExtensions:	Actions.GetVirtualExtensions
    /// SPA.Actions_PresenceEvents:	    Actions.GetPresenceEventsForServer
    /// SPA.Actions_CollaborationServers: Actions.SetCollaborationServer, Actions.GetCollaborationServers, Actions.DelCollaborationServers, Actions.CreateTelvirexCollaborationServer
    /// SPA.Actions_RULServer:          Actions.GetRULServer, Actions.SetRULServer
    /// </summary>
    public interface IAuthorizationsController
    {
        /// <summary>
        /// Clears the authorizations LRU cache.
        /// </summary>
        void ClearAuthorizationsCache();
        /// <summary>
        /// Returns the authorized items of one type and guid, restricted to the listed grantee
        /// types and to one domain.
        /// </summary>
        CMiniData[] GetAuthorizedMiniDataBySomething(EGuidType guidWhatType, string guidWhat, EGuidType[] guidWhoTypes, string guidDomain);
        /// <summary>
        /// adds a list of authorizations. An error occurs if one of them already exists 
        /// in the database. The returned value is 0 if all authorizations were successfully added.
        /// </summary>
        /// <param name="authorizations">Authorizations to add.</param>
        CResult AddAuthorizations(CAuthorization[] authorizations, bool skipLicencesCheck = false);
        /// <summary>
        /// Removes the grants that the listed grantees hold on a single target of the given type.
        /// </summary>
        CResult RemoveAuthorizations(string[] guidsWho, string guidWhat, EGuidType guidWhatType);
        /// <summary>
        /// Removes every grant on the listed targets, whoever holds it.
        /// </summary>
        CResult RemoveAuthorizations(string[] guidsWhat, EGuidType guidWhatType);
        /// <summary>
        /// Deletes a list of authorizations.
        /// </summary>
        /// <param name="guidsAuthorizations">Authorizations guids.</param>
        CResult DeleteAuthorizations(string[] guidsAuthorizations);
        /// <summary>
        /// Checks if a user can access at least one application/function. 
        /// </summary>
        /// <param name="guidUser">User guid</param>
        /// <returns>true if the user can access one or more applications/functions; false otherwise</returns>
        bool IsUserAuthorizedToRULApplication(string guidUser);
        /// <summary>
        /// Checks if a user can access an application/function. 
        /// </summary>
        /// <param name="guidApp">Application/function guid</param>
        /// <param name="guidUser">User guid</param>
        /// <returns>true if the user can access the application/function; false otherwise</returns>
        bool IsUserAuthorizedToApplication(string guidApp, string guidUser);
        /// <summary>
        /// Checks if a user can access the C2C applications
        /// </summary>
        /// <param name="guidUser">User guid</param>
        /// <param name="allClickToCallApps">if true the method will check the access to the other Click2Call applications otherwise only SVP access wil be considered</param>
        /// <returns>true if the user can access C2C applications; false otherwise</returns>
        bool IsUserAuthorizedToClientApplications(string guidUser, bool allClickToCallApps);
        /// <summary>
        /// Checks if a user has already access to the call log of a person
        /// </summary>
        /// <param name="guidUserRequester">User guid</param>
        /// <returns>true if the user can access the call log of the person; false otherwise</returns>
        bool IsUserAuthorizedToCallLog(string guidUserRequester, string guidPerson);
        /// <summary>
        /// Removes all non authorized monitorable users
        /// </summary>
        /// <param name="guidUser">User guid</param>
        /// <param name="contacts">contacts used</param>
        /// <returns>true if at least one monitorable user has been removed;
        /// false otherwise</returns>
        bool DropUnauthorizedPresences(string guidUser, CContact[] contacts);
        /// <summary>
        /// Gets the authorized somethings guids for a user for a given something type.
        /// </summary>
        /// <param name="guidUser">user guid</param>
        /// <param name="guidSomethingsType">type of the something</param>
        /// <returns>An array of somethings guids.</returns>
        string[] GetAuthorizedSomethingsGuidsByUser(string guidUser, EGuidType guidSomethingsType);
        /// <summary>
        /// Gets the authorized somethings guids for a user for a given something type.
        /// </summary>
        /// <param name="guidUser">user guid</param>
        /// <param name="guidSomethingsType">type of the something</param>
        /// <param name="useCache">if false, it forces the reset of the authorizations for that user
        /// and that something to get a fresh hotline authorized
        /// members list</param>
        /// <returns></returns>
        string[] GetAuthorizedSomethingsGuidsByUser(string guidUser, EGuidType guidSomethingsType, bool useCache);
        /// <summary>
        /// Gets the authorized users guids for something for a given something type.
        /// </summary>
        /// <param name="guidSomething">something guid for which we want to get authorized users</param>
        /// <param name="guidSomethingType">type of the something</param>
        /// <returns></returns>
        string[] GetAuthorizedUsersGuidsBySomething(string guidSomething, EGuidType guidSomethingType);
        /// <summary>
        /// Gets the authorized users guids for something for a given something type.
        /// </summary>
        /// <param name="guidSomething">something guid for which we want to get authorized users</param>
        /// <param name="guidSomethingType">type of the something</param>
        /// <param name="useCache">if false, it forces the reset of the authorizations for that user
        /// and that something to get a fresh hotline authorized
        /// members list</param>
        /// <returns></returns>
        string[] GetAuthorizedUsersGuidsBySomething(string guidSomething, EGuidType guidSomethingType, bool useCache);
        /// <summary>
        /// Gets the authorized users guids for something for a given something type and a domain.
        /// </summary>
        /// <param name="guidDomain">domain guid for which we want to get authorized users</param>
        /// <param name="guidSomething">something guid for which we want to get authorized users</param>
        /// <param name="guidSomethingType">type of the something</param>
        /// <returns></returns>
        string[] GetAuthorizedUsersGuidsBySomething(string guidDomain, string guidSomething, EGuidType guidSomethingType);
        /// <summary>
        /// Clears the authorized users cache.
        /// </summary>
        /// <param name="type">type of the something</param>
        /// <param name="guidSomething">something guid for which we want to get authorized users</param>
        void ClearAuthorizedUsersCache(EGuidType type, string guidSomething);
        /// <summary>
        /// Clears the authorized users cache.
        /// </summary>
        /// <param name="type">type of the something</param>
        /// <param name="guidsSomethings">somethings guids for which we want to get authorized users</param>
        void ClearAuthorizedUsersCache(EGuidType type, string[] guidsSomethings);
        /// <summary>
        /// Builds a text report of the loaded licences.
        /// </summary>
        string GenerateLicencesReport();
    }
}
