using System.Threading.Tasks;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using DorsaLix;

namespace ZenvoTec.Interfaces.WebServices
{
    /// <summary>
    /// Every call here takes a token string as its first argument, except auto-connect lookup, the
    /// token requests and SetMiniParameter, so a caller needs a token from
    /// TWS_GetMyToken2Async or TWS_GetMyTokenAdminAsync before using the rest.
    /// </summary>
    public interface IUser
    {
        /// <summary>
        /// AcknowledgeNotificationViews
        /// </summary>
        /// <param name="guidToken"></param>
        /// <param name="guidsNotifications"></param>
        /// <returns></returns>
        Task<CResult> TWS_AcknowledgeNotificationsAsync(string guidToken, string[] guidsNotifications);

        /// <summary>
        /// GetAutoConnectInfos
        /// </summary>
        /// <param name="username"></param>
        /// <returns></returns>
        Task<CAutoConnectInfos> TWS_GetAutoConnectInfosAsync(string username);

        /// <summary>
        /// DeleteContact
        /// </summary>
        /// <param name="guidToken"></param>
        /// <param name="guidContact"></param>
        /// <returns></returns>
        Task<CResult> TWS_DeleteContactAsync(string guidToken, string guidContact);

        /// <summary>
        /// DeleteContactsLists
        /// </summary>
        /// <param name="guidToken"></param>
        /// <param name="contactsListsGuid"></param>
        /// <returns></returns>
        Task<CResult> TWS_DeleteContactsListsAsync(string guidToken, ObservableCollection<string> contactsListsGuid);

        /// <summary>
        /// DeleteUserPresences
        /// </summary>
        /// <param name="guidToken"></param>
        /// <param name="guidsPresences"></param>
        /// <returns></returns>
        Task<CResult> TWS_DeleteUserPresencesAsync(string guidToken, ObservableCollection<string> guidsPresences);

        /// <summary>
        /// DeleteUserPhone
        /// </summary>
        /// <param name="guidToken"></param>
        /// <param name="guidPhone"></param>
        /// <returns></returns>
        Task<CResult> TWS_DeleteUserPhoneAsync(string guidToken, string guidPhone);

        /// <summary>
        /// GetAllApplications
        /// </summary>
        /// <param name="guidToken"></param>
        /// <returns></returns>
        Task<CApplication[]> TWS_GetAllApplicationsAsync(string guidToken);

        /// <summary>
        /// GetCollaborationInfos
        /// </summary>
        /// <param name="guidToken"></param>
        /// <returns></returns>
        Task<ObservableCollection<CCollaborationInfos>> TWS_GetCollaborationInfosAsync(string guidToken);

        /// <summary>
        /// GetContactsByDirectory
        /// </summary>
        /// <param name="guidToken"></param>
        /// <param name="guidDirectory"></param>
        /// <returns></returns>
        Task<CContact[]> TWS_GetContactsByDirectoryAsync(string guidToken, string guidDirectory);

        /// <summary>
        /// GetContactsByPerson
        /// </summary>
        /// <param name="guidToken"></param>
        /// <param name="guidPerson"></param>
        /// <param name="caching"></param>
        /// <returns></returns>
        Task<CContact[]> TWS_GetContactsByPersonAsync(string guidToken, string guidPerson, bool caching = false);

        /// <summary>
        /// GetMyAlerter
        /// </summary>
        /// <param name="guidToken"></param>
        /// <returns></returns>
        Task<string> TWS_GetMyAlerterAsync(string guidToken);

        /// <summary>
        /// GetMyCollaborations
        /// </summary>
        /// <param name="guidToken"></param>
        /// <returns></returns>
        Task<ObservableCollection<CCollaborationServer>> TWS_GetMyCollaborationsAsync(string guidToken);

        /// <summary>
        /// GetMyContactsLists
        /// </summary>
        /// <param name="guidToken"></param>
        /// <returns></returns>
        Task<ObservableCollection<CContactsList>> TWS_GetMyContactsListsAsync(string guidToken);

        /// <summary>
        /// GetMyDirectories
        /// </summary>
        /// <param name="guidToken"></param>
        /// <returns></returns>
        Task<ObservableCollection<CDirectory>> TWS_GetMyDirectoriesAsync(string guidToken);

        /// <summary>
        /// GetMyNotificationViews
        /// </summary>
        /// <param name="guidToken"></param>
        /// <returns></returns>
        Task<CNotification[]> TWS_GetMyNotificationsAsync(string guidToken);

        /// <summary>
        /// GetMyPeople
        /// </summary>
        /// <param name="guidToken"></param>
        /// <returns></returns>
        Task<ObservableCollection<CContact>> TWS_GetMyPeopleAsync(string guidToken);

        /// <summary>
        /// GetMyProfile
        /// </summary>
        /// <param name="guidToken"></param>
        /// <returns></returns>
        Task<CUserProfile> TWS_GetMyProfileAsync(string guidToken);

        /// <summary>
        /// GetMyProfileByVersion
        /// </summary>
        /// <param name="guidToken"></param>
        /// <param name="appVersion"></param>
        /// <returns></returns>
        Task<CUserProfile> TWS_GetMyProfileByVersionAsync(string guidToken, string appVersion);

        /// <summary>
        /// GetMyToken2
        /// </summary>
        /// <param name="apiKey"></param>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        Task<CResult<CToken>> TWS_GetMyToken2Async(string apiKey, string username, string password);

        /// <summary>
        /// GetMyTokenAdmin
        /// </summary>
        /// <param name="apiKey"></param>
        /// <param name="adminUsername"></param>
        /// <param name="adminPassword"></param>
        /// <param name="username"></param>
        /// <returns></returns>
        Task<CResult<CToken>> TWS_GetMyTokenAdminAsync(string apiKey, string adminUsername, string adminPassword, string username);

        /// <summary>
        /// GetNotificationViews
        /// </summary>
        /// <param name="guidToken"></param>
        /// <returns></returns>
        Task<CNotification[]> TWS_GetNotificationViewsAsync(string guidToken);

        /// <summary>
        /// GetPeopleByContactsList
        /// </summary>
        /// <param name="guidToken"></param>
        /// <param name="guidList"></param>
        /// <returns></returns>
        Task<ObservableCollection<CContact>> TWS_GetPeopleByContactsList(string guidToken, string guidList);

        /// <summary>
        /// GetPeopleByDirectory
        /// </summary>
        /// <param name="guidToken"></param>
        /// <param name="guidDirectory"></param>
        /// <returns></returns>
        Task<ObservableCollection<CContact>> TWS_GetPeopleByDirectoryAsync(string guidToken, string guidDirectory);

        /// <summary>
        /// GetPerson
        /// </summary>
        /// <param name="guidToken"></param>
        /// <param name="guidPerson"></param>
        /// <param name="caching"></param>
        /// <returns></returns>
        Task<CContact> TWS_GetPersonAsync(string guidToken, string guidPerson, bool caching = false);

        /// <summary>
        /// GetPictures
        /// </summary>
        /// <param name="guidToken"></param>
        /// <param name="guidPerson"></param>
        /// <returns></returns>
        Task<ObservableCollection<CContactPicture>> TWS_GetPicturesAsync(string guidToken, string guidPerson);

        /// <summary>
        /// GetPublicContactsLists
        /// </summary>
        /// <param name="guidToken"></param>
        /// <returns></returns>
        Task<ObservableCollection<CContactsList>> TWS_GetPublicContactsListsAsync(string guidToken);

        /// <summary>
        /// GetUserPhones
        /// </summary>
        /// <param name="guidToken"></param>
        /// <returns></returns>
        Task<ObservableCollection<CUserPhone>> TWS_GetUserPhonesAsync(string guidToken);

        /// <summary>
        /// SaveCollaborationInfos
        /// </summary>
        /// <param name="guidToken"></param>
        /// <param name="collaborationInfos"></param>
        /// <returns></returns>
        Task<CResult<CCollaborationInfos>> TWS_SaveCollaborationInfosAsync(string guidToken, CCollaborationInfos collaborationInfos);

        /// <summary>
        /// SaveContact
        /// </summary>
        /// <param name="guidToken"></param>
        /// <param name="contact"></param>
        /// <returns></returns>
        Task<CResult<CContact>> TWS_SaveContactAsync(string guidToken, CContact contact);

        /// <summary>
        /// SaveContactsList
        /// </summary>
        /// <param name="guidToken"></param>
        /// <param name="contactsLists"></param>
        /// <returns></returns>
        Task<CContactsList> TWS_SaveContactsListAsync(string guidToken, CContactsList contactsLists);

        /// <summary>
        /// SaveContactsLists
        /// </summary>
        /// <param name="guidToken"></param>
        /// <param name="contactsLists"></param>
        /// <returns></returns>
        Task<CContactsList[]> TWS_SaveContactsListsAsync(string guidToken, ObservableCollection<CContactsList> contactsLists);

        /// <summary>
        /// SaveUserPhone
        /// </summary>
        /// <param name="guidToken"></param>
        /// <param name="userPhone"></param>
        /// <returns></returns>
        Task<CResult<CUserPhone>> TWS_SaveUserPhoneAsync(string guidToken, CUserPhone userPhone);

        /// <summary>
        /// SaveUserPresence
        /// </summary>
        /// <param name="guidToken"></param>
        /// <param name="userPresence"></param>
        /// <returns></returns>
        Task<CResult<CUserPresence>> TWS_SaveUserPresenceAsync(string guidToken, CUserPresence userPresence);

        /// <summary>
        /// SearchPeople
        /// </summary>
        /// <param name="guidToken"></param>
        /// <param name="search"></param>
        /// <param name="caching"></param>
        /// <returns></returns>
        Task<CSearchResult> TWS_SearchPeopleAsync(string guidToken, string search, bool caching = false);

        /// <summary>
        /// SearchPeopleAdvanced
        /// </summary>
        /// <param name="guidToken"></param>
        /// <param name="search"></param>
        /// <param name="guidsDirectories"></param>
        /// <returns></returns>
        Task<CSearchResult> TWS_SearchPeopleAdvancedAsync(string guidToken, string search, IEnumerable<string> guidsDirectories);

        /// <summary>
        /// SendEmailTo
        /// </summary>
        /// <param name="guidToken"></param>
        /// <param name="emailTo"></param>
        /// <param name="contactNameTo"></param>
        /// <param name="subject"></param>
        /// <param name="text"></param>
        /// <param name="isHtml"></param>
        /// <returns></returns>
        Task<CResult> TWS_SendEmailToAsync(string guidToken, string emailTo, string contactNameTo, string subject, string text, bool isHtml = true);

        /// <summary>
        /// SetContactPicture
        /// </summary>
        /// <param name="guidToken"></param>
        /// <param name="guidContact"></param>
        /// <param name="pictureData"></param>
        /// <param name="format"></param>
        /// <returns></returns>
        Task<string> TWS_SetContactPictureAsync(string guidToken, string guidContact, byte[] pictureData, string format);

        /// <summary>
        /// SetContactsListsPositions
        /// </summary>
        /// <param name="guidToken"></param>
        /// <param name="orderedListsGuids"></param>
        /// <returns></returns>
        Task<CResult> TWS_SetContactsListsPositions(string guidToken, string[] orderedListsGuids);

        /// <summary>
        /// SetDefaultPhone
        /// </summary>
        /// <param name="guidToken"></param>
        /// <param name="guidPerson"></param>
        /// <param name="defaultPhoneKey"></param>
        /// <returns></returns>
        Task<CResult> TWS_SetDefaultPhoneAsync(string guidToken, string guidPerson, string defaultPhoneKey);

        /// <summary>
        /// SetMiniParameter
        /// </summary>
        /// <param name="userGuid"></param>
        /// <param name="miniParameter"></param>
        /// <returns></returns>
        Task<CResult> TWS_SetMiniParameterAsync(string userGuid, CMiniParameter miniParameter);

        /// <summary>
        /// SetPersonContactsLists
        /// </summary>
        /// <param name="guidToken"></param>
        /// <param name="contactsListsGuid"></param>
        /// <param name="personGuid"></param>
        /// <returns></returns>
        Task<CContact> TWS_SetPersonContactsListsAsync(string guidToken, ObservableCollection<string> contactsListsGuid, string personGuid);

        /// <summary>
        /// SetPersonsContactsLists
        /// </summary>
        /// <param name="guidToken"></param>
        /// <param name="contactsListsGuid"></param>
        /// <param name="personsGuid"></param>
        /// <returns></returns>
        Task<CContact[]> TWS_SetPersonsContactsListsAsync(string guidToken, ObservableCollection<string> contactsListsGuid, ObservableCollection<string> personsGuid);

        /// <summary>
        /// SetUserCulture
        /// </summary>
        /// <param name="guidToken"></param>
        /// <param name="newCulture"></param>
        /// <returns></returns>
        Task<CResult> TWS_SetUserCultureAsync(string guidToken, string newCulture);

        /// <summary>
        /// SetUserDevicePassword
        /// </summary>
        /// <param name="guidToken"></param>
        /// <param name="deviceNumber"></param>
        /// <param name="newPassword"></param>
        /// <returns></returns>
        Task<CResult> TWS_SetUserDevicePasswordAsync(string guidToken, string deviceNumber, string newPassword);

        /// <summary>
        /// SetUserPassword
        /// </summary>
        /// <param name="guidToken"></param>
        /// <param name="newPassword"></param>
        /// <returns></returns>
        Task<CResult> TWS_SetUserPasswordAsync(string guidToken, string newPassword);

        /// <summary>
        /// SetUserPicture2
        /// </summary>
        /// <param name="guidToken"></param>
        /// <param name="contactPicture"></param>
        /// <returns></returns>
        Task<string> TWS_SetUserPicture2Async(string guidToken, CContactPicture contactPicture);

        /// <summary>
        /// SetUserPresence
        /// </summary>
        /// <param name="guidToken"></param>
        /// <param name="presence"></param>
        /// <returns></returns>
        Task<CResult> TWS_SetUserPresenceAsync(string guidToken, CPresenceInfo presence);

        /// <summary>
        /// SetUserVoicemailPassword
        /// </summary>
        /// <param name="guidToken"></param>
        /// <param name="newPassword"></param>
        /// <returns></returns>
        Task<CResult> TWS_SetUserVoicemailPassworddAsync(string guidToken, string newPassword);
    }
}
