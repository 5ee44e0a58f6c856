/*
 * Declares the WCF service contract that the user web service implements and that clients call
 * over HTTP, so the implementation and every client proxy must match these signatures exactly.
 * Most operations take a string token as their first argument. A smaller set take a username,
 * credentials, an API key, a plain guid or nothing at all. Each operation with an array, byte
 * array or object parameter is marked POST, and each of the rest is marked GET. Results come back
 * as bare values, arrays, collections, or wrapped in CResult or CResult<T>, and the convention
 * varies from one operation to the next.
 */
using System.Collections.Generic;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using RaldaNo;
using DorsaLix;
using DorsaLix.Artifacts;
using System.ServiceModel.Web;
using System.ServiceModel.Activation;



namespace TWS_Interfaces
{
    /// <summary>
    /// Operation names and parameter names make up the messages on the wire, so renaming or
    /// reordering anything here can break clients built against the current contract even when the
    /// service still compiles.
    /// </summary>
    [ServiceContract]
    public interface IUserService
    {
        /// <summary>
        /// Takes only a username and no token, so it can be called before the caller holds one.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        string TWS_Test( string username );

        /// <summary>
        /// Like TWS_Test, this needs no token, only a username.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        CAutoConnectInfos TWS_GetAutoConnectInfos( string username );

        /// <summary>
        /// Returns a bare CToken with no CResult wrapper, unlike the two variants that follow, so a
        /// failure has to show up in the CToken itself or as a service fault.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        CToken TWS_GetMyToken( string username, string password );


        /// <summary>
        /// Same credentials as TWS_GetMyToken plus a leading apiKey, and the token comes back
        /// inside CResult&lt;CToken&gt;.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        CResult<CToken> TWS_GetMyToken2(string apiKey, string username, string password);

        /// <summary>
        /// Takes a second username after the admin credentials, so the token requested concerns
        /// that user rather than the one whose password is supplied.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        CResult<CToken> TWS_GetMyTokenAdmin(string apiKey, string adminUsername, string adminPassword, string username);

        /// <summary>
        /// This and the next two operations all return CUserProfile, so callers handle one type
        /// whichever variant they use.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        CUserProfile TWS_GetMyProfile( string guidToken );

        /// <summary>
        /// Identical to TWS_GetMyProfile except for the extra appVersion string.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        CUserProfile TWS_GetMyProfileByVersion(string guidToken, string appVersion);

        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        CUserProfile TWS_GetMyPorfileLite(string guidToken);

        /// <summary>
        /// Returns the same CContact type that the people and contact lookups below return.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        CContact TWS_GetMyUser(string guidToken);

        /// <summary>
        /// Has no parameters, so no caller identity reaches this operation.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        string TWS_KeepAlive();

        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        string TWS_GetMyApplicationPages(string guidToken);

        /// <summary>
        /// Marked POST because it carries an array. It reports back with an int rather than a
        /// CResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Post)]
        int TWS_SetParametersForUser(string guidToken, CMiniParameter[] miniParameters);

        /// <summary>
        /// WCF serializes ICollection&lt;T&gt; results as plain collections, so generated clients
        /// see them as arrays or lists, not as this interface type.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        ICollection<CContactsList> TWS_GetMyContactsLists( string guidToken );


        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        ICollection<CContact> TWS_GetMyPeople(string guidToken);

        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        ICollection<CDirectory> TWS_GetMyDirectories(string guidToken);

        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        ICollection<CCollaborationServer> TWS_GetMyCollaborations(string guidToken);

        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        string TWS_GetMyAlerter(string guidToken);

        /// <summary>
        /// Returns a raw array, while the matching set, save and delete operations below use
        /// CResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        CProfile[] TWS_GetProfiles(string guidToken);

        /// <summary>
        /// The profile is identified by a guid string, which is why this stays GET while
        /// TWS_SaveProfile, which takes a whole CProfile, is POST.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        CResult TWS_SetActiveProfile(string guidToken, string guidProfile);

        /// <summary>
        /// The result carries a CProfile, so the caller gets an object back from the save rather
        /// than only a status.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Post)]
        CResult<CProfile> TWS_SaveProfile( string guidToken, CProfile profile );

        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        CResult TWS_DeleteProfile( string guidToken, string guidProfile );


        /// <summary>
        /// Follows the same save-returns-object pattern as TWS_SaveProfile, with a guid-only delete
        /// counterpart below.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Post)]
        CResult<CContact> TWS_SaveContact(string guidToken, CContact contact);

        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        CResult TWS_DeleteContact(string guidToken, string guidContact);

        /// <summary>
        /// Same signature and return type as TWS_GetPeopleByDirectory. Only the implementation can
        /// tell the two apart.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        ICollection<CContact> TWS_GetContactsByDirectory(string guidToken, string guidDirectory);

        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        ICollection<CContact> TWS_GetPeopleByDirectory(string guidToken, string guidDirectory);

        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        CResult TWS_SetUserCulture(string guidToken, string newCulture);

        /// <summary>
        /// The Set and Get device password operations share the same parameter list. Only the Get
        /// variant returns data, a CDeviceInfos inside the result.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        CResult TWS_SetUserDevicePassword(string guidToken, string deviceNumber, string newPassword);

        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        CResult<CDeviceInfos> TWS_GetUserDevicePassword(string guidToken, string deviceNumber, string newPassword);

        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        CDevicePbxLink TWS_GetDevicePbxLink(string guidToken);

        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        CResult TWS_SetUserPassword(string guidToken, string newPassword);

        /// <summary>
        /// Keyed by username instead of a token, so it works without an existing session token.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        CResult TWS_GenerateUserPassword(string username);

        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        CResult TWS_SetUserVoicemailPassword(string guidToken, string newVoiceMailPassword);

        /// <summary>
        /// Every argument, including the message body text, is a string, so the operation stays
        /// GET.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        CResult TWS_SendEmailTo(string guidToken, string emailTo, string contactNameTo, string subject, string text);

        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Post)]
        CResult TWS_SetUserPresence(string guidToken, CPresenceInfo presence);

        /// <summary>
        /// This and the next two operations all set a picture and return a string. This one takes a
        /// CContactPicture object, TWS_SetUserPicture takes raw bytes, and TWS_SetContactPicture
        /// takes bytes plus a separate format string for a given contact.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Post)]
        string TWS_SetUserPicture2( string guidToken, CContactPicture picture );

        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Post)]
        string TWS_SetUserPicture(string guidToken, byte[] picture);

        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Post)]
        string TWS_SetContactPicture(string guidToken, string guidContact, byte[] pictureData, string format);

        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        CContactPicture[] TWS_GetPictures(string guidToken, string guidPerson);

        /// <summary>
        /// Overlaps with TWS_SavePersonDefaultPhone below, which takes the same three strings but
        /// returns an int instead of a CResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        CResult TWS_SetDefaultPhone(string guidToken, string guidPerson, string defaultPhoneKey);

        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        CCollaborationInfos[] TWS_GetCollaborationInfos(string guidToken);

        /// <summary>
        /// Returns only a status, while TWS_SaveCollaborationInfos with the same arguments returns
        /// the object inside CResult&lt;CCollaborationInfos&gt;.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Post)]
        CResult TWS_SetCollaborationInfos( string guidToken, CCollaborationInfos collaborationInfos );

        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Post)]
        CResult<CCollaborationInfos> TWS_SaveCollaborationInfos(string guidToken, CCollaborationInfos collaborationInfos);

        /// <summary>
        /// Single and batch saves return bare objects and arrays, not CResult wrappers.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Post)]
        CContactsList TWS_SaveContactsList( string guidToken, CContactsList contactsList );

        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Post)]
        CContactsList[] TWS_SaveContactsLists(string guidToken, CContactsList[] contactsLists);

        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Post)]
        CResult TWS_DeleteContactsLists(string guidToken, string[] guidsContactsLists);

        /// <summary>
        /// Carries the guids as an array, so the element order sent by the client reaches the
        /// service as given.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Post)]
        CResult TWS_SetContactsListsPositions(string guidToken, string[] orderedGuidsContactsLists);

        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        ICollection<CContactsList> TWS_GetPublicContactsLists(string guidToken);

        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        ICollection<CContact> TWS_GetPeopleByContactsList(string guidToken, string guidContactsList);

        /// <summary>
        /// Adds one person to one list. The POST operations below take arrays of lists and, in the
        /// plural forms, arrays of persons.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        CContact TWS_AddPersonToContactsList( string guidToken, string guidContactsList, string guidPerson );

        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Post)]
        CContact TWS_SetPersonContactsLists( string guidToken, string[] guidContactsLists, string guidPerson );

        /// <summary>
        /// Same parameters and return type as TWS_AddPersonsInContactsLists. Only the Set versus
        /// Add naming separates them here.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Post)]
        CContact[] TWS_SetPersonsContactsLists(string guidToken, string[] guidContactsLists, string[] guidPersons);

        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Post)]
        CContact[] TWS_AddPersonsInContactsLists(string guidToken, string[] guidContactsLists, string[] guidPersons);

        /// <summary>
        /// This and the two operations after it return an int count or code rather than a CResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        int TWS_RemovePersonFromContactsList( string guidToken, string guidContactsList, string guidPerson );

        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        int TWS_SavePersonDefaultPhone(string guidToken, string guidPerson, string defaultPhone);

        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        int TWS_SavePersonDisplayName(string guidToken, string guidPerson, string displayName);

        /// <summary>
        /// All three searches return CSearchResult. The Shrinked and Advanced forms take string
        /// arrays, which is why they are POST.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        CSearchResult TWS_SearchPeople( string guidToken, string search );

        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Post)]
        CSearchResult TWS_SearchPeopleShrinked( string guidToken, string search, string[] keepProperties );

        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Post)]
        CSearchResult TWS_SearchPeopleAdvanced( string guidToken, string search, string[] guidsDirectories );

        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        CContact TWS_GetPerson( string guidToken, string guidPerson );

        /// <summary>
        /// Takes an array of guids and is therefore POST, unlike the single-guid TWS_GetPerson
        /// above.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Post)]
        ICollection<CContact> TWS_GetPeople( string guidToken, string[] guidsPeople );

        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        ICollection<CContact> TWS_GetContactsByPerson( string guidToken, string guidPerson );

        /// <summary>
        /// The only operation that returns List&lt;T&gt; rather than an array or
        /// ICollection&lt;T&gt;.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        List<CUserPhone> TWS_GetUserPhones(string guidToken);

        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Post)]
        CResult<CUserPhone> TWS_SaveUserPhone(string guidToken, CUserPhone userPhone);

        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        CResult TWS_DeleteUserPhone(string guidToken, string guidUserPhone);

        /// <summary>
        /// This and TWS_GetNotificationViews return the same CNotification[] type from the same
        /// single token argument.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        CNotification[] TWS_GetMyNotifications(string guidToken);

        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        CDocument[] TWS_GetNewDocuments(string guidToken);

        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        CNotification[] TWS_GetNotificationViews(string guidToken);

        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Post)]
        CResult TWS_AcknowledgeNotifications(string guidToken, string[] guidsNotifications);
        
        /// <summary>
        /// Combines an object and a bool in one POST body. includeOwner is a plain flag alongside
        /// the notification.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Post)]
        CResult TWS_SendNotification(string guidToken, CNotification notification, bool includeOwner);


        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        CUserPresence[] TWS_GetUserPresences(string guidToken);

        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Post)]
        CResult<CUserPresence> TWS_SaveUserPresence(string guidToken, CUserPresence userPresence);

        /// <summary>
        /// Deletes in bulk from a guid array, whereas TWS_DeleteUserPhone above deletes one guid by
        /// GET.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Post)]
        CResult TWS_DeleteUserPresences(string guidToken, string[] guidsUserPresences);

        /// <summary>
        /// Takes a requester guid instead of a token and returns a bare bool.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        bool TWS_IsUserAuthorizedToCallLog(string guidUserRequester, string guidPerson);

        /// <summary>
        /// Neither this nor TWS_GetConfigStandalone takes a token or any other identity argument.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Post)]
        CResult<CConfigStandalone> TWS_SaveConfigStandalone(CConfigStandalone config);


        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        CConfigStandalone TWS_GetConfigStandalone();

        /// <summary>
        /// Files are addressed by a caller-supplied guid with no token. TWS_GetFile returns its
        /// data as a string inside CResult&lt;string&gt;.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        CResult TWS_StoreFile(string guid, string filePath);


        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        CResult<string> TWS_GetFile(string guid);

        /// <summary>
        /// Looked up directly by guid, with no token.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        CResult<CPbxLink> TWS_GetPbxLinkByGuid(string pbxLinkGuid);

        /// <summary>
        /// Admin credentials and the IP in the next operation are passed as GET strings keyed by
        /// deviceNumber.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        CResult TWS_SetDeviceAdminInfo(string guidToken, string deviceNumber, string adminUsername, string adminPassword);
        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        CResult TWS_SetDeviceIp(string guidToken, string deviceNumber, string ip);
        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        string TWS_GetVersion();

        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        CApplication[] TWS_GetAllApplications(string guidToken);

        /// <summary>
        /// Besides the token, this takes a parameter name and a domain guid. TWS_SetMiniParameter
        /// instead posts a whole CMiniParameter, and TWS_SetParametersForUser posts an array of
        /// them.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Get)]
        CMiniParameter TWS_GetMiniParameter(string guidToken, string parameterName, string domainGuid);

        [OperationContract]
        [WebInvoke(Method = WebRequestMethods.Http.Post)]
        CResult TWS_SetMiniParameter(string guidToken, CMiniParameter miniParameter);
    }
}
