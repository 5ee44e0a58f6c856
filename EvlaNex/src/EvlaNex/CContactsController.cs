/*
 * Reads contacts from the database and lets a user identified by a token save or delete non-user
 * contacts in local directories. The constructor sets the instance fields and loads its settings
 * from the parameters controller. The read methods query by domain or by directory, then pass the
 * results through RefreshContacts, and for directories also ApplyPersonalContacts or GetPeople.
 * The write methods resolve the user from the token, check directory authorization and ownership,
 * and hand the actual change to the Save or Delete method of CContext.Controllers.Contacts.
 * Failures are logged and returned as null or as an ErrorMessage instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TWS_Interfaces;
using RaldaNo;
using Telvirex.TWS.GenericClass;
using DorsaLix;
using TWS_Context;
using TWS_Logger;

namespace EvlaNex
{
    public partial class CContactsController : IContactsController
	{
        #region Private properties

        private CFullTextIndexer fullTextIndexer = null;
		/// <summary>
		/// Holds the "_BIsAutoUpdateEnabled" parameter read by the constructor, false when that
		/// call yields its default.
		/// </summary>
		private bool settingFlagOne = false;
        /// <summary>
        /// Holds the "_BIsFullTextIndexationEnabled" parameter read by the constructor.
        /// </summary>
        private bool settingFlagTwo = false;
        /// <summary>
        /// Set to -1 by the constructor.
        /// </summary>
        private int pendingIndex;
        /// <summary>
        /// Starts at 10000 and is then replaced by the "_ICommandsLifeTime" parameter, with 10000
        /// passed as that lookup's default.
        /// </summary>
        private int deleteBatchSize;

        #region statics

        /// <summary>
        /// Static, so this lock object and the cache below are shared by every instance of the
        /// controller.
        /// </summary>
        private static object syncRoot = new object();
        private static Dictionary<string, string> stringCache = new Dictionary<string, string>();

        #endregion

        #region Private cached tables

        /// <summary>
        /// Created empty by the constructor, as is the dictionary below.
        /// </summary>
        private Dictionary<string, List<string>> contactOwners;

		private Dictionary<string, List<object>> _ODicCachedAuths;

        #endregion

		/// <summary>
		/// Left null by the constructor.
		/// </summary>
		private Telvirex.TWS.GenericClass.CGenericSocketClient socketClient = null;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
		public CContactsController()
		{
			fullTextIndexer = new CFullTextIndexer();

            // This value must be set before the parameter lookup at the end of the constructor,
            // which receives it as its default argument.
            deleteBatchSize = 10000;
            pendingIndex = -1;
            contactOwners = new Dictionary<string, List<string>>();
            _ODicCachedAuths = new Dictionary<string, List<object>>();

			settingFlagOne = CContext.Controllers.Parameters.GetValue<bool>("_BIsAutoUpdateEnabled", false);
			settingFlagTwo = CContext.Controllers.Parameters.GetValue<bool>("_BIsFullTextIndexationEnabled", false);
            deleteBatchSize = CContext.Controllers.Parameters.GetValue<int>("_ICommandsLifeTime", deleteBatchSize);
		}

        #endregion

        #region Public methods

        /// <summary>
        /// Gets all the contacts/users in a domain.
        /// </summary>
        /// <param name="guidDomain"></param>
        /// <param name="onlyUsers"></param>
        /// <returns></returns>
        public CContact[] GetByDomain(string guidDomain, bool onlyUsers = false)
        {
            try
            {
                CContact[] contacts = null;

                // Both branches order by UserInfos.Username and differ only in also requiring
                // IsUser.
                if (onlyUsers)
                {
                    contacts = CContext.Database.Queryable<CContact>()
                                                .Where(c => c.DomainGuid == guidDomain && c.IsUser)
                                                .OrderBy(c => c.UserInfos.Username)
                                                .ToArray();
                }
                else
                {
                    contacts = CContext.Database.Queryable<CContact>()
                                                .Where(c => c.DomainGuid == guidDomain)
                                                .OrderBy(c => c.UserInfos.Username)
                                                .ToArray();
                }
                // Sorts each contact's phone list in place with ContactKeyComparer, skipping null
                // contacts and contacts whose Phones list is null.
                foreach (CContact contact in contacts)
                {
                    if (contact != null)
                    {
                        if (contact.Phones != null)
                        {
                            contact.Phones.Sort(new ContactSorting.ContactKeyComparer());
                        }
                    }
                }

                // Runs on the full list, before the optional empty-username filter below removes
                // any entries.
                RefreshContacts(contacts);

                if (CContext.Controllers.Parameters.GetValue<bool>("FilterOutTheUsersWithEmptyUsername", false))
                {
                    if (contacts != null)
                    {
                        // Drops contacts whose username is null, empty or whitespace; for example
                        // a user named "   " is removed.
                        contacts = contacts.Where(ct => !string.IsNullOrWhiteSpace(ct.UserInfos.Username)).ToArray();
                    }
                }

                return contacts;
            }
            catch (Exception e)
            {
                // Any failure, including one from RefreshContacts, gives null, so callers must
                // tell null (failure) apart from an empty array (no match).
                CLogger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Gets the contacts/users of a specific directory. 
        /// </summary>
		/// <param name="guidUser"></param>
        /// <param name="guidDirectory"></param>
        /// <returns></returns>
        public CContact[] GetByDirectory(string guidUser, string guidDirectory)
        {
            try
            {
                // If no directory has this guid, reading directory.Type throws and the catch
                // returns null.
                CDirectory directory = CContext.Database.Queryable<CDirectory>().FirstOrDefault(d => d.Guid == guidDirectory);

                CContact[] contacts = null;

                // Private directories return only the contacts owned by guidUser; all other
                // directory types return every contact in the directory.
                if (directory.Type == EDirectoryType.LocalPrivate)
                {
                    contacts = CContext.Database.Queryable<CContact>().Where(c => c.DirectoryInfos.DirectoryGuid == guidDirectory && c.DirectoryInfos.OwnerGuid == guidUser).ToArray();
                }

                else
                {
                    contacts = CContext.Database.Queryable<CContact>().Where(c => c.DirectoryInfos.DirectoryGuid == guidDirectory).ToArray();
                }

                if (contacts != null)
                {
                    RefreshContacts(contacts);

                    // Runs after RefreshContacts, with guidUser and a null third argument.
                    ApplyPersonalContacts(guidUser, contacts, null);
                }

                return contacts;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Get People by directory
        /// </summary>
        /// <param name="guidUser"></param>
        /// <param name="guidDirectory"></param>
        /// <returns></returns>
        public CContact[] GetPeopleByDirectory(string guidUser, string guidDirectory)
        {
            try
            {
                string[] authorizedDirectories = CContext.Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(guidUser, EGuidType.Directory);

                // Users without access to the directory get a logged warning and a null result.
                if (authorizedDirectories.Contains(guidDirectory))
                {
                    CDirectory directory = CContext.Database.Queryable<CDirectory>().FirstOrDefault(d => d.Guid == guidDirectory);

                    if (directory != null)
                    {
                        string[] people;
                        if (directory.Type == EDirectoryType.LocalPrivate)
                        {
                            // The person guids are deduplicated in memory after the query; for
                            // example, three contacts belonging to two people give two guids.
                            people = CContext.Database.Queryable<CContact>().Where(c => c.DirectoryInfos.DirectoryGuid == guidDirectory && c.DirectoryInfos.OwnerGuid == guidUser).Select(c => c.PersonGuid).ToArray<string>().Distinct().ToArray<string>();
                        }
                        else
                        {
                            people = CContext.Database.Queryable<CContact>().Where(c => c.DirectoryInfos.DirectoryGuid == guidDirectory).Select(c => c.PersonGuid).ToArray<string>().Distinct().ToArray<string>();
                        }
                        // Passes the deduplicated guids to GetPeople with guidUser and a null
                        // third argument.
                        return GetPeople(guidUser, people, null);
                    }
                }
                else
                {
                    CLogger.Warn("GetPeopleByDirectory requested by '" + guidUser + "' for a directory (" + guidDirectory);
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
            // Reached when access is refused, the directory is missing or an exception is caught.
            return null;
        }

        /// <summary>
        /// Save a favorite contact
        /// </summary>
        /// <param name="guidToken"></param>
		/// <param name="contact"></param>
		/// <returns></returns>
        public CResult<CContact> SaveFavorite(string guidToken, CContact contact)
        {
            CResult<CContact> result = new CResult<CContact>();

            try
            {
                // Only non-user contacts can be saved here; this message ends up in
                // result.ErrorMessage.
                if (contact.IsUser) throw new Exception("IsUser can't be true");

                CContact user = CContext.Controllers.Tokens.GetUserByToken(guidToken, true);

                string[] authorizedDirectories = CContext.Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(user.Guid, EGuidType.Directory);

                // With no DirectoryInfos or no access, the empty result is returned with no error
                // set.
                if (contact.DirectoryInfos != null && authorizedDirectories.Contains(contact.DirectoryInfos.DirectoryGuid))
                {
                    CDirectory directory = CContext.Caches.Directory.Get(contact.DirectoryInfos.DirectoryGuid);

                    if (directory != null)
                    {
                        // Only directories with the Local server type are written; for any other
                        // type the result stays empty.
                        if (directory.ServerType == EDirectoryServerType.Local)
                        {
                            // Private contacts are owned by the calling user and shared ones have
                            // no owner; other directory types keep the owner guid the caller sent.
                            if (directory.Type == EDirectoryType.LocalPrivate)
                            {
                                contact.DirectoryInfos.OwnerGuid = user.Guid;
                            }
                            else if (directory.Type == EDirectoryType.LocalShared)
                            {
                                contact.DirectoryInfos.OwnerGuid = null;
                            }
                            
                            // Replaces the local result with the one returned by Contacts.Save.
                            result = CContext.Controllers.Contacts.Save(contact, true);
                            // Turns a save error into an exception, so the catch logs it and sets
                            // ErrorMessage to the exception's message.
                            result.ThrowIfError();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }

            return result;
        }

        /// <summary>
        /// Delete a favorite contact
        /// </summary>
        /// <param name="guidToken"></param>
		/// <param name="guidContact"></param>
		/// <returns></returns>
        public CResult DeleteFavorite(string guidToken, string guidContact)
        {
            CResult result = new CResult();

            try
            {
                CContact user = CContext.Controllers.Tokens.GetUserByToken(guidToken, true);

                string[] authorizedDirectories = CContext.Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(user.Guid, EGuidType.Directory);

                // The IsUser != true filter keeps user records out of this path; if nothing
                // matches, contact is null and reading its DirectoryInfos throws into the catch.
                CContact contact = CContext.Database.Queryable<CContact>().FirstOrDefault(ct => ct.Guid == guidContact && ct.IsUser != true);

                if (contact.DirectoryInfos != null && authorizedDirectories.Contains(contact.DirectoryInfos.DirectoryGuid))
                {
                    CDirectory directory = CContext.Caches.Directory.Get(contact.DirectoryInfos.DirectoryGuid);

                    if (directory != null)
                    {
                        if (directory.ServerType == EDirectoryServerType.Local)
                        {
                            // In a shared directory any authorized user may delete; in a private
                            // one only the owner, matched by OwnerGuid, may.
                            if (directory.Type == EDirectoryType.LocalShared || (directory.Type == EDirectoryType.LocalPrivate && contact.DirectoryInfos.OwnerGuid == user.Guid))
                            {
                                // Deletes through Contacts.Delete with a one-element guid array
                                // and false as the second argument.
                                result = CContext.Controllers.Contacts.Delete(new string[] { guidContact }, false);
                                // As in SaveFavorite, a returned error becomes an exception, which
                                // the catch logs and copies into ErrorMessage.
                                result.ThrowIfError();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }

            return result;
        }
        #endregion
    }
}
