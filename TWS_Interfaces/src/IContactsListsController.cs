using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using RaldaNo;
using DorsaLix;

namespace TWS_Interfaces
{
    /// <summary>
    /// Contract for a user's personal contacts lists: lists, their order, their members, and public
    /// lists.
    /// </summary>
    public interface IContactsListsController
    {
        /// <summary>
        /// Gets all contacts lists defined by the connected user
        /// </summary>
        /// <param name="guidToken">Token</param>
        /// <param name="getGroupCollab">Allows to merge group collaboration into the result</param>
        /// <returns>A collection of contacts lists</returns>
        ICollection<CContactsList> Get(string guidToken, bool getGroupCollab = false);
        /// <summary>
        /// Same as Get, but keyed by the user guid for callers that hold no token.
        /// </summary>
        ICollection<CContactsList> GetByUser(string guiduser, bool getGroupCollab = false);
        /// <summary>
        /// Saves a contacts list.
        /// </summary>
        /// <param name="guidToken">Token</param>
        /// <param name="contactsList">Contacts list to save as New or Edit.</param>
        /// <returns>The saved contacts lists with its server-defined guid. Null if an error occurs</returns>
        CContactsList Save(string guidToken, CContactsList contactsList);
        /// <summary>
        /// Overload for callers that already hold the user object instead of a token.
        /// </summary>
        CContactsList Save(CContact user, CContactsList contactsList);
        /// <summary>
        /// Deletes a contacts list
        /// </summary>
        /// <param name="guidToken">Token</param>
        /// <param name="guidsContactsLists">Guids of the contacts list to delete.</param>
        /// <returns>Returns nothing.</returns>
        CResult Delete(string guidToken, string[] guidsContactsLists);
        /// <summary>
        /// Save positions of a list of contacts list
        /// </summary>
        /// <param name="guidToken">Token</param>
        /// <param name="guidsContactsLists">Guids of the ordered contacts lists.</param>
        /// <returns>Returns nothing.</returns>
        CResult SetPositions(String guidToken, string[] guidsContactsLists);
        /// <summary>
        /// Gets all persons in all contacts list.
        /// </summary>
        /// <param name="guidToken">Token</param>
        /// <returns>A list of persons in the source user's combined contacts lists. Redundancies removed.</returns>
        ICollection<CContact> GetPeople(string guidToken);
        /// <summary>
        /// Adds a person as favorite in a contact list
        /// </summary>
        /// <param name="guidToken">Token</param>
        /// <param name="guidContactsList">Guid of the contacts list</param>
        /// <param name="guidPerson">Guid of the person to add to personal contacts list.</param>
        /// <returns>The saved person.</returns>
        CContact AddPerson(string guidToken, string guidContactsList, string guidPerson);
        /// <summary>
        /// Overload of AddPerson for callers that already hold the user object.
        /// </summary>
        CContact AddPerson(CContact user, string guidContactsList, string guidPerson);
        /// <summary>
        /// Removes a person from a contact list.
        /// </summary>
        /// <param name="guidToken">Token</param>
        /// <param name="guidContactsList">Guid of contacts list</param>
        /// <param name="guidPerson">Guid of the person to remove from contacts list.</param>
        /// <returns>Number of person removed, 0 or if person was not in contacts list.</returns>
        int RemovePerson(string guidToken, string guidContactsList, string guidPerson);
        /// <summary>
        /// Saves the default phone of a person already in a contacts list.
        /// </summary>
        /// <param name="guidToken">Token</param>
        /// <param name="guidPerson">Guid of the person</param>
        /// <param name="defaultPhone">Default phone</param>
        /// <returns>Number of person saved.</returns>
        int SavePersonDefaultPhone(string guidToken, string guidPerson, string defaultPhone);
        /// <summary>
        /// Saves the display name of a person already in a contacts list.
        /// </summary>
        /// <param name="guidToken">Token</param>
        /// <param name="guidPerson">Guid of the person</param>
        /// <param name="displayName">the new display name</param>
        /// <returns>Number of rows impacted.</returns>
        int SavePersonDisplayName(string guidToken, string guidPerson, string displayName);

        /// <summary>
        /// Gets all public contacts lists
        /// </summary>
        /// <param name="guidToken">Token</param>
        /// <returns>A collection of public contacts list.</returns>
        ICollection<CContactsList> GetPublic(string guidToken);

        /// <summary>
        /// Gets people in all contacts for a specific list.
        /// </summary>
        /// <param name="guidToken">Token</param>
        /// <param name="guidContactsList">Guid of the contact list</param>
        /// <returns>A list of persons in the contacts list.</returns>
        ICollection<CContact> GetPeopleByContactsList(string guidToken, string guidContactsList);

        /// <summary>
        /// Gets people in all contacts for a specific list.
        /// </summary>
        /// <param name="guidUser">Guid of the user</param>
        /// <param name="guidContactsList">Guid of the contact list</param>
        /// <returns>A list of persons in the contacts list.</returns>
        ICollection<CContact> GetPeopleByContactsListByUser(string guidUser, string guidContactsList);
        /// <summary>
        /// True when the person is a member of at least one of the given lists.
        /// </summary>
        bool IsPersonInContactsLists(string guidPerson, string[] guidsContactsLists);

    }
}
