using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using RaldaNo;
using DorsaLix;

namespace TWS_Interfaces
{
    /// <summary>
    /// Contract for directory contacts: search, resolution by number or name, saving, presence,
    /// pictures and collaboration server connection state.
    /// </summary>
    public interface IContactsController
    {
        /// <summary>
        /// User searches go through a token, while the ForAdmin variants below take a domain guid
        /// instead. A null directory list leaves the search unrestricted by directory.
        /// </summary>
        CSearchResult SearchPeople(string guidToken, string search, string[] guidsDirectories = null, bool onlyUsers = false);
        CSearchResult SearchPeopleForAdmin(string guidDomain, string search, string[] guidsDirectories = null, bool onlyUsers = false);
        CContact GetPersonForAdmin(string guidDomain, string guidPerson);
        CContact[] GetPeopleForAdmin(string guidDomain, string[] guidsPeople);
        CSearchResult SearchUsersForAdmin(string guidDomain, string search);
        CContact[] GetByDomain(string guidDomain, bool onlyUsers = false);
        CContact[] GetByDirectory(string guidUser, string guidDirectory);
        CContact[] GetPeopleByDirectory(string guidUser, string guidDirectory);
        /// <summary>
        /// Number lookups are scoped to a domain. The optional user guid also brings that user's
        /// own contacts into the lookup.
        /// </summary>
        CContact[] GetByPhoneNumber(string phoneNumber, string guidDomain, bool onlyUsers = false, string guidUser = null);
        CContact[] GetByUserName(string userName, string guidDomain, string guidUser = null);
        CContact[] GetByPerson(string guidUser, string guidPerson);
        /// <summary>
        /// The speaker is passed by reference, so the resolved contact is written back into the
        /// caller's variable.
        /// </summary>
        CResult Resolve(ref CContact speaker, string phoneNumber, string guidUser, string guidDomain);
        CContact ResolveForSupervision(string userGuid, string supervisedNumber, string searchNumber);
        /// <summary>
        /// Saves a contact into the global annuaire database.
        /// </summary>
        /// <param name="contact">Contact to save.</param>
        /// <returns>API result: 0 means no error occured.</returns>
        CResult<CContact> Save(CContact contact, bool index = true);
        /// <summary>
        /// Saves a contact into users' favorites
        /// </summary>
        /// <param name="guidToken">Token</param>
        /// <param name="contact">Contact to save.</param>
        /// <returns>API result: 0 means no error occured.</returns>
        CResult<CContact> SaveFavorite(string guidToken, CContact contact);
        /// <summary>
        /// When the guids are users, set the flag so the user-specific deletion is applied.
        /// </summary>
        CResult Delete(string[] guidsContacts, bool areUsers = false);
        
        /// <summary>
        /// Delete all the disabled users in a domain.
        /// </summary>
        /// <param name="guidDomain">Domain guid</param>
        CResult DeleteDisabledUsers(string guidDomain);

        /// <summary>
        /// Deletes a contact from users' favorites
        /// </summary>
        /// <param name="guidToken">Token</param>
        /// <param name="guidContact">Guid of the contact to delete.</param>
        /// <returns>API result: 0 means no error occured.</returns>
        CResult DeleteFavorite(string guidToken, string guidContact);
        /// <summary>
        /// The user guid is the requester; it decides which personal data of the person can be
        /// seen.
        /// </summary>
        CContact GetPerson(String guidUser, String guidPerson);
        /// <summary>
        /// Personal contacts passed in are merged into the results without being read again.
        /// </summary>
        CContact[] GetPeople(String guidUser, String[] guidsPeople, CPersonalContact[] personalContacts = null);
        /// <summary>
        /// provides the contact from an telephone number
        /// </summary>
        /// <param name="guidDomain">guid of the domain</param>
        /// <param name="guidUser">guid of the user</param>
        /// <param name="guidContact">guid of the contact</param>
        /// <param name="number">telephone number</param>
        CContact GetContactOrSearchByPhoneNumber(string guidDomain, string guidUser, string guidContact, string number);
        /// <summary>
        /// When several contacts share the number, only the first match is returned.
        /// </summary>
        CContact GetFirstContactByPhoneNumber(string guidDomain, string guidUser, string number);
        /// <summary>
        /// Returns only the display name of the contact matching the number.
        /// </summary>
        string GetContactNameByPhoneNumber(string guidDomain, string guidUser, string number);
        /// <summary>
        /// Gets the name of a contact
        /// </summary>
        /// <param name="guidUser">Guid of user requesting for people names.</param>
        /// <param name="guidContact">Guid of contact.</param>
        /// <param name="format">Format of the name: FormatLastFirst (Lastname Firstname) for 0; FormatFirstLast (Firstname Lastname) for 1. </param>
        /// <param name="contact">Contact form local contact list</param>
        /// <returns></returns>
        string ToString(string guidUser, string guidContact, int format = 0, CContact contact = null);
        /// <summary>
        /// Directories available to the given user.
        /// </summary>
        List<CDirectory> GetDirectories(string guidUser);
        /// <summary>
        /// Returns a directory preset for the given server type, to be filled in before saving.
        /// </summary>
        CDirectory GetDiretoryTemplate(EDirectoryServerType serverType);
        /// <summary>
        /// The result covers only the first user; results for the other users arrive later through
        /// the ResultCreated event.
        /// </summary>
        CResult SyncDirectory(string guidDirectory); //call function give result only for the directory for the first user. The result for the others will be available with the event ResultCreated
        /// <summary>
        /// The same ResultCreated rule applies, limited to one user's copy of the directory.
        /// </summary>
        CResult SyncDirectory(string guidDirectory, string guidUser); //call function give result only for the directory for the first user. The result for the others will be available with the event ResultCreated
        /// <summary>
        /// Takes contacts pushed by the client instead of reading them from a server.
        /// </summary>
        CResult SyncDirectory(string guidDirectory, List<object> contacts, string guidUser); // Outlook
        CSyncResult[] GetSyncsResults();
        CSyncResult[] GetSyncsResultByUser(string guidUser, EDirectoryServerType serverType);
        CResult<CSyncResult> GetSyncsResultByDirectory(string guidUser, string directoryGuid);
        /// <summary>
        /// Contacts can be imported in batches. The flags mark the first and last batch, so the
        /// import can be prepared and then finished.
        /// </summary>
        CResult ImportContacts(string guidDirectory, string guidUser, List<object> contacts, bool isFirstCall, bool isLastCall);
        CResult IndexDirectory(string guidDirectory);
        CResult IndexContact(string guidContact);
        /// <summary>
        /// A contact can carry several presences at once, so an array is returned.
        /// </summary>
        CResult<CPresenceInfo[]> GetContactActualPresence(string guidContact);
        CResult<CPresenceInfo> UserIsConnectedByPresence(string guidContact);
        CResult SetUserClientConnectedPresence(string guidContact, bool forceSendEvent = false, bool isInInactivity = false);
        /// <summary>
        /// When a presence already read is passed in, it can be compared without being fetched
        /// again.
        /// </summary>
        CResult SetPresence(string guidContact, CPresenceInfo presence, bool isEventSvcUpdate = false, CPresenceInfo existingPresence = null);
        CResult SetDefaultPhone(string guidToken, string guidPerson, string defaultPhoneKey);
        CContact GetUserByUsername(string username);
        CContact GetUserByEmail(string email);
        /// <summary>
        /// Stores a picture url for the connected user
        /// </summary>
        /// <param name="guidUser">guid of the user</param>
        /// <param name="guidContact">guid of the contact</param>
        /// <param name="picture">picture to store</param>
        string SetPicture(string guidUser, string guidContact, CContactPicture picture);
        /// <summary>
        /// Gets the pictures of a person
        /// </summary>
        /// <param name="guidUser">of the user requesting</param>
        /// <param name="guidPerson">of the user from which we want to get the picture list</param>
        CContactPicture[] GetPictures(string guidUser, string guidPerson);
        /// <summary>
        /// Connection details for the user on a collaboration server of the given type.
        /// </summary>
        CCollaborationInfos GetCollaborationInfo(string userGuid, EServerType serverType);
        /// <summary>
        /// Records a successful connection. The next three overloads record failures, with an
        /// optional exception or message as the cause.
        /// </summary>
        void UpsetConnectWithCollaborationInfo(CCollaborationInfos collaborationsInfos);
        void FailedConnectWithCollaborationInfo(CCollaborationInfos collaborationsInfos);
        void FailedConnectWithCollaborationInfo(CCollaborationInfos collaborationsInfos, WebException ex);
        void FailedConnectWithCollaborationInfo(CCollaborationInfos collaborationsInfos, string errorMessage);
    }
}
