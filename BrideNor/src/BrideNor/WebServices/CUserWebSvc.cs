/*
 * Gives callers an awaitable client for the remote user service. Each public method forwards its
 * arguments to the matching synchronous operation on the inherited Channel and runs that blocking
 * call on the thread pool with Task.Run. The constructor passes the connection settings to the
 * base class and sets the address pattern before calling SetRemoteAddress. Some operations turn
 * array results into ObservableCollection instances and others return the arrays as they are.
 * Collection arguments are turned into arrays before the call. TWS_SearchPeopleAsync and
 * TWS_GetPersonAsync can go through the ZenvoTec caching helper instead of calling the service
 * directly.
 */
using System.Linq;
using System.Threading.Tasks;
using RaldaNo;
using DorsaLix;
using ZenvoTec.Extensions;
using ZenvoTec.Interfaces.WebServices;
using BelmeRa;

namespace BrideNor.WebServices
{
	/// <summary>
	/// Implements IUser on top of CBaseWebSvc&lt;IUserService&gt;. Every method reaches the service
	/// through the inherited Channel, and this class keeps no fields of its own.
	/// </summary>
	public class CUserWebSvc : CBaseWebSvc<IUserService>, IUser
    {
        #region    Properties  ---------------------------------------------------

        /// <summary>
        /// Returns the instance itself, so code written against a Client member calls the TWS_
        /// methods on this same object; no separate proxy is created.
        /// </summary>
        public CUserWebSvc Client { get => this; }

        #endregion    Properties  ---------------------------------------------------

        #region    Constructor  ---------------------------------------------------

        /// <summary>
        /// Connection type, server name and port go only to the base constructor; this body never
        /// reads them itself.
        /// </summary>
        public CUserWebSvc(WEBSERVICES_CONNECTION_TYPE connectionType, string servername, int port) : base(connectionType, servername, port)
        {
            remoteAddress = "{0}://{1}:{2}/tws/BelmeRa/BelmeRa.svc";
            SetRemoteAddress();
        }

        #endregion    Constructor  ---------------------------------------------------

        #region    Web Services  ---------------------------------------------------

        /// <summary>
        /// Takes only a user name, with no guidToken, unlike most calls below. Task.Run moves the
        /// blocking Channel call onto a thread-pool thread. Because the task is awaited, any
        /// exception from the channel is rethrown to the caller of this method.
        /// </summary>
        public async Task<CAutoConnectInfos> TWS_GetAutoConnectInfosAsync(string username) => await Task.Run(() => Channel.TWS_GetAutoConnectInfos(username));

        /// <summary>
        /// The ByVersion form on the next line sends the same profile request with an application
        /// version string added.
        /// </summary>
        public async Task<CUserProfile> TWS_GetMyProfileAsync(string guidToken) => await Task.Run(() => Channel.TWS_GetMyProfile(guidToken));

        public async Task<CUserProfile> TWS_GetMyProfileByVersionAsync(string guidToken, string appVersion) => await Task.Run(() => Channel.TWS_GetMyProfileByVersion(guidToken, appVersion));

        /// <summary>
        /// This method and the admin variant below take an API key and credentials instead of a
        /// token, and return the CToken wrapped in CResult. The admin form also takes a separate
        /// username next to the admin credentials.
        /// </summary>
        public async Task<CResult<CToken>> TWS_GetMyToken2Async(string apiKey, string username, string password) => await Task.Run(() => Channel.TWS_GetMyToken2(apiKey, username, password));

        public async Task<CResult<CToken>> TWS_GetMyTokenAdminAsync(string apiKey, string adminUsername, string adminPassword, string username) => await Task.Run(() => Channel.TWS_GetMyTokenAdmin(apiKey, adminUsername, adminPassword, username));

        /// <summary>
        /// ToObservableCollection runs inside the Task.Run lambda, so the service array is
        /// converted on the pool thread before the awaited result comes back. Each method here that
        /// returns an ObservableCollection follows the same pattern.
        /// </summary>
        public async Task<System.Collections.ObjectModel.ObservableCollection<CDirectory>> TWS_GetMyDirectoriesAsync(string guidToken) => await Task.Run(() => Channel.TWS_GetMyDirectories(guidToken).ToObservableCollection());

        public async Task<string> TWS_GetMyAlerterAsync(string guidToken) => await Task.Run(() => Channel.TWS_GetMyAlerter(guidToken));

        public async Task<CResult> TWS_SetUserPresenceAsync(string guidToken, CPresenceInfo presence) => await Task.Run(() => Channel.TWS_SetUserPresence(guidToken, presence));

        public async Task<System.Collections.ObjectModel.ObservableCollection<CContact>> TWS_GetPeopleByDirectoryAsync(string guidToken, string guidDirectory) => await Task.Run(() => Channel.TWS_GetPeopleByDirectory(guidToken, guidDirectory).ToObservableCollection());

        public async Task<System.Collections.ObjectModel.ObservableCollection<CCollaborationServer>> TWS_GetMyCollaborationsAsync(string guidToken) => await Task.Run(() => Channel.TWS_GetMyCollaborations(guidToken).ToObservableCollection());

        public async Task<System.Collections.ObjectModel.ObservableCollection<CContactsList>> TWS_GetMyContactsListsAsync(string guidToken) => await Task.Run(() => Channel.TWS_GetMyContactsLists(guidToken).ToObservableCollection());

        public async Task<System.Collections.ObjectModel.ObservableCollection<CContactsList>> TWS_GetPublicContactsListsAsync(string guidToken) => await Task.Run(() => Channel.TWS_GetPublicContactsLists(guidToken).ToObservableCollection());

        public async Task<System.Collections.ObjectModel.ObservableCollection<CContact>> TWS_GetPeopleByContactsList(string guidToken, string guidList) => await Task.Run(() => Channel.TWS_GetPeopleByContactsList(guidToken, guidList).ToObservableCollection());

        public async Task<System.Collections.ObjectModel.ObservableCollection<CContact>> TWS_GetMyPeopleAsync(string guidToken) => await Task.Run(() => Channel.TWS_GetMyPeople(guidToken).ToObservableCollection());

        /// <summary>
        /// Saves a single list and returns the CContactsList that the service sends back, not the
        /// object passed in.
        /// </summary>
        public async Task<CContactsList> TWS_SaveContactsListAsync(string guidToken, CContactsList contactsLists) => await Task.Run(() => Channel.TWS_SaveContactsList(guidToken, contactsLists));

        /// <summary>
        /// The collection is turned into an array inside the lambda, so a null collection makes
        /// ToArray throw ArgumentNullException, which surfaces when the task is awaited. The reply
        /// stays an array, unlike the collection-returning reads above.
        /// </summary>
        public async Task<CContactsList[]> TWS_SaveContactsListsAsync(string guidToken, System.Collections.ObjectModel.ObservableCollection<CContactsList> contactsLists) => await Task.Run(() => Channel.TWS_SaveContactsLists(guidToken, contactsLists.ToArray()));

        public async Task<CResult> TWS_SetUserCultureAsync(string guidToken, string newCulture) => await Task.Run(() => Channel.TWS_SetUserCulture(guidToken, newCulture));

        public async Task<System.Collections.ObjectModel.ObservableCollection<CContactPicture>> TWS_GetPicturesAsync(string guidToken, string guidPerson) => await Task.Run(() => Channel.TWS_GetPictures(guidToken, guidPerson).ToObservableCollection());

        public async Task<string> TWS_SetUserPicture2Async(string guidToken, CContactPicture contactPicture) => await Task.Run(() => Channel.TWS_SetUserPicture2(guidToken, contactPicture));

        public async Task<CSearchResult> TWS_SearchPeopleAsync(string guidToken, string search, bool caching = false)
        {
            // Caching is keyed on the token and the search text, so a cached result is only served
            // back to the same token; the 10 is
            // passed straight to the cache helper. The fetch delegate passes caching false so a
            // cache miss runs the real remote call instead of re-entering the cache path.
            if (caching)
                return await ZenvoTec.Tools.Caching.GetObjectFromCacheAsync(guidToken + "|" + search, 10, () => TWS_SearchPeopleAsync(guidToken, search, false));

            return await Task.Run(() => Channel.TWS_SearchPeople(guidToken, search));
        }    
        
        /// <summary>
        /// guidsDirectories may be a lazy sequence. ToArray enumerates it on the pool thread just
        /// before the remote call, and a null sequence throws ArgumentNullException through the
        /// awaited task.
        /// </summary>
        public async Task<CSearchResult> TWS_SearchPeopleAdvancedAsync(string guidToken, string search, System.Collections.Generic.IEnumerable<string> guidsDirectories) => await Task.Run(() => Channel.TWS_SearchPeopleAdvanced(guidToken, search, guidsDirectories.ToArray()));

        public async Task<CResult> TWS_DeleteUserPresencesAsync(string guidToken, System.Collections.ObjectModel.ObservableCollection<string> guidsPresences) => await Task.Run(() => Channel.TWS_DeleteUserPresences(guidToken, guidsPresences.ToArray()));

        public async Task<CResult<CUserPresence>> TWS_SaveUserPresenceAsync(string guidToken, CUserPresence userPresence) => await Task.Run(() => Channel.TWS_SaveUserPresence(guidToken, userPresence));

        public async Task<CResult> TWS_DeleteContactsListsAsync(string guidToken, System.Collections.ObjectModel.ObservableCollection<string> contactsListsGuid) => await Task.Run(() => Channel.TWS_DeleteContactsLists(guidToken, contactsListsGuid.ToArray()));

        /// <summary>
        /// Sends the list guids as an array together with one person guid and returns the CContact
        /// from the service. The plural form below takes a collection of person guids and returns a
        /// CContact array.
        /// </summary>
        public async Task<CContact> TWS_SetPersonContactsListsAsync(string guidToken, System.Collections.ObjectModel.ObservableCollection<string> contactsListsGuid, string personGuid) => await Task.Run(() => Channel.TWS_SetPersonContactsLists(guidToken, contactsListsGuid.ToArray(), personGuid));

        public async Task<CContact[]> TWS_SetPersonsContactsListsAsync(string guidToken, System.Collections.ObjectModel.ObservableCollection<string> contactsListsGuid, System.Collections.ObjectModel.ObservableCollection<string> personsGuid) => await Task.Run(() => Channel.TWS_SetPersonsContactsLists(guidToken, contactsListsGuid.ToArray(), personsGuid.ToArray()));

        public async Task<CResult> TWS_DeleteContactAsync(string guidToken, string guidContact) => await Task.Run(() => Channel.TWS_DeleteContact(guidToken, guidContact));

        public async Task<CResult<CContact>> TWS_SaveContactAsync(string guidToken, CContact contact) => await Task.Run(() => Channel.TWS_SaveContact(guidToken, contact));

        public async Task<CContact[]> TWS_GetContactsByDirectoryAsync(string guidToken, string guidDirectory) => await Task.Run(() => Channel.TWS_GetContactsByDirectory(guidToken, guidDirectory));

        /// <summary>
        /// Returns a task like the others despite having no Async suffix. The caller's array goes
        /// to the service as given, with no ToArray step, so its order is the order sent.
        /// </summary>
        public async Task<CResult> TWS_SetContactsListsPositions(string guidToken, string[] orderedListsGuids) => await Task.Run(() => Channel.TWS_SetContactsListsPositions(guidToken, orderedListsGuids));

        public async Task<CContact> TWS_GetPersonAsync(string guidToken, string guidPerson, bool caching = false)
        {
            // The cache key combines the token and the person guid, so a cached contact is only
            // returned to the token it was fetched under. The delegate passes caching
            // false so a miss goes to the remote call rather than looping back through the cache.
            if (caching)
                return await ZenvoTec.Tools.Caching.GetObjectFromCacheAsync(guidToken + "|" + guidPerson, 10, () => TWS_GetPersonAsync(guidToken, guidPerson, false));

            return await Task.Run(() => Channel.TWS_GetPerson(guidToken, guidPerson));
        }

        /// <summary>
        /// Returns the service array as it is, without the ObservableCollection conversion used by
        /// TWS_GetPicturesAsync and similar reads.
        /// </summary>
        public async Task<CContact[]> TWS_GetContactsByPersonAsync(string guidToken, string guidPerson, bool caching = false) => await Task.Run(() => Channel.TWS_GetContactsByPerson(guidToken, guidPerson));

        public async Task<CNotification[]> TWS_GetNotificationViewsAsync(string guidToken) => await Task.Run(() => Channel.TWS_GetNotificationViews(guidToken));

        /// <summary>
        /// The guidsNotifications array is passed straight to the channel. The notification reads
        /// around this method also return plain arrays rather than collections.
        /// </summary>
        public async Task<CResult> TWS_AcknowledgeNotificationsAsync(string guidToken, string[] guidsNotifications) => await Task.Run(() => Channel.TWS_AcknowledgeNotifications(guidToken, guidsNotifications));

        public async Task<CNotification[]> TWS_GetMyNotificationsAsync(string guidToken) => await Task.Run(() => Channel.TWS_GetMyNotifications(guidToken));

        /// <summary>
        /// Sends raw picture bytes and a format string, and returns the service's string reply.
        /// TWS_SetUserPicture2Async instead sends a whole CContactPicture object.
        /// </summary>
        public async Task<string> TWS_SetContactPictureAsync(string guidToken, string guidContact, byte[] pictureData, string format) => await Task.Run(() => Channel.TWS_SetContactPicture(guidToken, guidContact, pictureData, format));

        public async Task<System.Collections.ObjectModel.ObservableCollection<CUserPhone>> TWS_GetUserPhonesAsync(string guidToken) => await Task.Run(() => Channel.TWS_GetUserPhones(guidToken).ToObservableCollection());

        public async Task<CResult<CUserPhone>> TWS_SaveUserPhoneAsync(string guidToken, CUserPhone userPhone) => await Task.Run(() => Channel.TWS_SaveUserPhone(guidToken, userPhone));

        public async Task<CResult> TWS_DeleteUserPhoneAsync(string guidToken, string userPhoneGuid) => await Task.Run(() => Channel.TWS_DeleteUserPhone(guidToken, userPhoneGuid));

        public async Task<CResult> TWS_SetMiniParameterAsync(string guidToken, CMiniParameter miniParameter) => await Task.Run(() => Channel.TWS_SetMiniParameter(guidToken, miniParameter));

        public async Task<CApplication[]> TWS_GetAllApplicationsAsync(string guidToken) => await Task.Run(() => Channel.TWS_GetAllApplications(guidToken));

        public async Task<CResult> TWS_SetDefaultPhoneAsync(string guidToken, string guidPerson, string defaultPhoneKey) => await Task.Run(() => Channel.TWS_SetDefaultPhone(guidToken, guidPerson, defaultPhoneKey));

        public async Task<System.Collections.ObjectModel.ObservableCollection<CCollaborationInfos>> TWS_GetCollaborationInfosAsync(string guidToken) => await Task.Run(() => Channel.TWS_GetCollaborationInfos(guidToken).ToObservableCollection());

        public async Task<CResult<CCollaborationInfos>> TWS_SaveCollaborationInfosAsync(string guidToken, CCollaborationInfos collaborationInfos) => await Task.Run(() => Channel.TWS_SaveCollaborationInfos(guidToken, collaborationInfos));

        /// <summary>
        /// Password changes for the account, the voicemail and a device are separate operations.
        /// Each one sends the new value in the request and returns only a CResult.
        /// </summary>
        public async Task<CResult> TWS_SetUserPasswordAsync(string guidToken, string newPassword) => await Task.Run(() => Channel.TWS_SetUserPassword(guidToken, newPassword));

        public async Task<CResult> TWS_SetUserVoicemailPassworddAsync(string guidToken, string newPassword) => await Task.Run(() => Channel.TWS_SetUserVoicemailPassword(guidToken, newPassword));

        /// <summary>
        /// isHtml defaults to true, so a caller sending plain text must pass false explicitly.
        /// </summary>
        public async Task<CResult> TWS_SendEmailToAsync(string guidToken, string emailTo, string contactNameTo, string subject, string text, bool isHtml = true) => await Task.Run(() => Channel.TWS_SendEmailTo(guidToken, emailTo, contactNameTo, subject, text, isHtml));

        /// <summary>
        /// deviceNumber picks the device whose password is set. This method passes it and the new
        /// password on with no checks of its own.
        /// </summary>
        public async Task<CResult> TWS_SetUserDevicePasswordAsync(string guidToken, string deviceNumber, string newPassword) => await Task.Run(() => Channel.TWS_SetUserDevicePassword(guidToken, deviceNumber, newPassword));

        #endregion    Web Services  ---------------------------------------------------
    }
}
