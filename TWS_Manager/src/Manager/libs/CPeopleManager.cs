/*
 * Keeps a local database of contacts and contact lists in step with a remote user web service, and
 * keeps live display collections in step with presence, picture, supervision, call and server
 * events. Readers query the local database; the Refresh methods and the Save, Set and Delete
 * methods call the service first and then write its reply into the local tables. Init must run
 * before anything else, since every service call uses the stored user's token and Init also
 * subscribes the event handlers. Display collections registered through SubscribeForEvents form
 * the set that the event handlers search and update in place. Three static semaphores, shared by
 * all instances, serialize refreshes, supervision handling and access to the registered
 * collections.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using GalaSoft.MvvmLight.Messaging;
using Telvirex.TWS.GenericClass;

using Sharpnado.Tasks;
using TWS_Localizing.Languages;
using RaldaNo;
using DorsaLix;
using ZenvoTec;
using ZenvoTec.Extensions;
using ZenvoTec.Interfaces;
using ZenvoTec.LocalDatabase;
using ZenvoTec.Messenger;
using Enums = ZenvoTec.Enums;
using TWS_Logger;
using BrideNor;

namespace TWS_Manager.Manager.libs
{
    public class CPeopleManager
    {
        #region Properties
        /// <summary>
        /// Set only by Init; every service call reads its Token.Guid and the list queries read its
        /// User.Guid, so using the manager before Init fails on a null user.
        /// </summary>
        private CUser _myUser;

        /// <summary>
        /// Taken by RefreshPeopleAsync, RefreshListsAsync and RefreshPeopleByListAsync, so at most
        /// one of them rewrites the local contact or list tables at a time, across all instances.
        /// </summary>
        private static SemaphoreSlim _semaphoreforContact = new SemaphoreSlim(1, 1); 
        /// <summary>
        /// Makes supervision notifications run one after another, so a later state for a device
        /// cannot overtake an earlier one while the database is being written.
        /// </summary>
        private static SemaphoreSlim _semaphoreforSupervision = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Guards additions to the registered display collections and the walk that forwards call
        /// events to them.
        /// </summary>
        private static SemaphoreSlim _semaphoreforCallEvent = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Last server state message seen, kept so onServerEvent can tell a reconnection from a
        /// repeated or first "connected" message; it starts as null.
        /// </summary>
        private string oldServerState;

        /// <summary>
        /// Display collections registered by callers, held as the sequences themselves, so each
        /// lookup sees their contents at that moment. The same instance is added at most once.
        /// </summary>
        List<IEnumerable<ITwsDisplay>> __tampon_tws_display__ = new List<IEnumerable<ITwsDisplay>>();

        #endregion

        /// <summary>
        /// Does no setup; Init has to be called afterwards.
        /// </summary>
        internal CPeopleManager()
        {

        }

        #region Methods

        public void Init(CUser user)
        {
            // The user must be stored before initEvents, because initEvents registers the user's
            // own contact.
            _myUser = user;
            initEvents();
        }

        public void ResetAllContactsOffline()
        {
            try
            {
                // Loads every local contact row into an array so that all of them can be changed
                // and then written back with a single Save.
                var contactDb = CTwsManager.DbLiteManager.GetAll<CContactDb>().ToArray();
                contactDb.ForEach(u =>
                {
                    // A new empty presence collection and a null picture leave each contact with
                    // no live state until the next presence or picture event arrives.
                    u.Contact.Presences = new ObservableCollection<CPresenceInfo>();
                    u.Contact.Picture = null;
                    u.Contact.UpdatedOn = DateTime.Now;
                });
                CTwsManager.DbLiteManager.Save(contactDb);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        public ObservableCollection<CContactExt> GetMyPeople()
        {
            // Keeps only contacts that belong to at least one list; a null list-Guid set makes
            // Count?>0 evaluate to null, which counts as false, so those contacts are left out.
            var contactDbs = CTwsManager.DbLiteManager.GetAll<CContactDb>().Where(u => u.Contact.PersonalInfos.ContactsListsGuids?.Count > 0);
            var ret = contactDbs.ToArray();

            return toContactsExt(contactDbs);
        }
        public ObservableCollection<CContactExt> GetPeople()
        {
            // Returns every local contact, including those that belong to no list.
            var contactDbs = CTwsManager.DbLiteManager.GetAll<CContactDb>();
            var ret = contactDbs.ToArray();

            return toContactsExt(contactDbs);
        }
        public async Task<ObservableCollection<CContactExt>> GetPeopleAsync(bool update)
        {
            if (update)
            {
                // With update true the local table is rebuilt from the server first, so the read
                // afterwards returns the refreshed data.
                await RefreshPeopleAsync();
            }

            return GetPeople();
        }
        public void GetPeople(Action<ObservableCollection<CContactExt>> action)
        {
            // The callback runs on a pool task rather than the caller's thread, so callers that
            // touch the UI have to marshal back themselves.
            Task.Factory.StartNew(() => { action(GetPeople()); });
        }
        public void GetPeople(Action<ObservableCollection<CContactExt>> action, bool update)
        {
            // The async lambda lets the optional refresh finish before the read; the caller is not
            // handed any task for this work.
            Task.Factory.StartNew(async () =>
            {
                if (update)
                {
                    await RefreshPeopleAsync();
                }

                var ret = GetPeople();

                action(ret);
            });
        }

        public ObservableCollection<CContactsListExt> GetAllMyLists()
        {
            // Only lists whose owner is the current user; public lists owned by others are left
            // out.
            var contactsListDb = CTwsManager.DbLiteManager.Get<CContactsListDb>(u => u.ContactsList.OwnerGuid == _myUser.User.Guid);

            return toContactsListExt(contactsListDb);
        }
        public async Task<ObservableCollection<CContactsListExt>> GetAllMyListsAsync(bool update)
        {
            if (update)
            {
                await RefreshListsAsync();
            }

            return GetAllMyLists();
        }
        public void GetAllMyLists(Action<ObservableCollection<CContactsListExt>> action)
        {
            Task.Factory.StartNew(() => { action(GetAllMyLists()); });
        }
        public void GetAllMyLists(Action<ObservableCollection<CContactsListExt>> action, bool update)
        {
            Task.Factory.StartNew(async () =>
            {
                if (update)
                {
                    await RefreshListsAsync();
                }

                var ret = GetAllMyLists();
                action(ret);
            });
        }

        public ObservableCollection<CContactExt> GetPeopleByMyList(string listGuid)
        {
            // Local lookup by list membership; contacts in any number of lists match as long as
            // the set contains this Guid.
            var contactDbs = CTwsManager.DbLiteManager.Get<CContactDb>(u => u.Contact.PersonalInfos.ContactsListsGuids.Contains(listGuid));

            return toContactsExt(contactDbs);
        }
        public async Task<ObservableCollection<CContactExt>> GetPeopleByMyListAsync(string listGuid, bool update)
        {
            if (update)
            {
                await RefreshPeopleByListAsync(listGuid);
            }

            return GetPeopleByMyList(listGuid);
        }
        public void GetPeopleByMyList(string listGuid, Action<ObservableCollection<CContactExt>> action)
        {
            Task.Factory.StartNew(() => { action(GetPeopleByMyList(listGuid)); });
        }
        public void GetPeopleByMyList(string listGuid, Action<ObservableCollection<CContactExt>> action, bool update)
        {
            Task.Factory.StartNew(async () =>
            {
                if (update)
                {
                    await RefreshPeopleByListAsync(listGuid);
                }

                action(GetPeopleByMyList(listGuid));
            });
        }

        public async Task<ObservableCollection<CContactExt>> GetPeopleByDirectoryAsync(string listGuid)
        {
            // Always asks the server and writes nothing locally; directory members do not go into
            // the contact table.
            var contact = await CWebServicesManager.Instance.User.TWS_GetPeopleByDirectoryAsync(_myUser.Token.Guid, listGuid);
            return toContactsExt(contact);
        }
        public async Task<ObservableCollection<CContactExt>> GetAllUsersAsync()
        {
            // Keeps user directories and AGENTS-server directories, then fetches each one in turn,
            // one call per directory.
            var directories = (await CWebServicesManager.Instance.User.TWS_GetMyDirectoriesAsync(_myUser.Token.Guid)).Where(u => u.Type == EDirectoryType.Users || u.ServerType == EDirectoryServerType.AGENTS);
            var users = new List<CContactExt>();
            foreach (var dir in directories)
            {
                var contacts = await CWebServicesManager.Instance.User.TWS_GetPeopleByDirectoryAsync(_myUser.Token.Guid, dir.Guid);
                foreach (var contact in contacts)
                {
                    // Non-user entries are dropped, so the result holds only accounts, sorted by
                    // display name.
                    if (contact.IsUser)
                        users.Add(contact.ToContactExt(_myUser));
                }
            }
            return users.OrderBy(u => u.DisplayName).ToObservableCollection();
        }

        public async Task<ObservableCollection<CContactExt>> GetPeopleByPublicListAsync(string listGuid)
        {
            try
            {
                // Any failure of the service call makes the method return null, while a null reply
                // from the service gives an empty collection through toContactsExt.
                var contact = await CWebServicesManager.Instance.User.TWS_GetPeopleByContactsList(_myUser.Token.Guid, listGuid);
                return toContactsExt(contact);
            }
            catch (Exception)
            {
                return null;
            }
        }
        public ObservableCollection<CContactExt> GetPeopleByPersonGuids(IEnumerable<string> personGuids)
        {
            // Local only; Guids that have no local row simply drop out, so the result can be
            // shorter than the input.
            var contactDbs = CTwsManager.DbLiteManager.Get<CContactDb>(u => personGuids.Contains(u.Contact.PersonGuid));

            return toContactsExt(contactDbs);
        }

        public async Task<CContactExt> GetPersonAsync(string personGuid, bool forceUpdate = false)
        {
            CContactExt contact = null;
            // Unless forceUpdate is set, the local row is tried first; the server is called only
            // when it is missing or when forceUpdate is true.
            if (!forceUpdate)
            {
                var contactDb = CTwsManager.DbLiteManager.GetOne<CContactDb>(u => u.Contact.PersonGuid == personGuid);
                if (contactDb != null)
                {
                    contact = toContactExt(contactDb.Contact, _myUser);
                }
            }

            if (contact == null)
            {
                var remote = await CWebServicesManager.Instance.User.TWS_GetPersonAsync(_myUser.Token.Guid, personGuid, false);
                if (remote != null)
                {
                    // Upsert by PersonGuid: an existing row is reused so the local table keeps a
                    // single row for this person, and its Contact is replaced with the server
                    // copy.
                    var db = CTwsManager.DbLiteManager.GetOne<CContactDb>(u => u.Contact.PersonGuid == personGuid);
                    db = db ?? new CContactDb();
                    db.Contact = remote;
                    db = CTwsManager.DbLiteManager.Save(db);
                    // The wrapper is built from the saved row, so a failed Save leaves the result
                    // null.
                    if (db != null)
                        contact = toContactExt(db.Contact, _myUser);
                }
            }

            return contact;
        }

        public CContactExt GetLocalPerson(string personGuid)
        {
            // Never calls the server; returns null when the person has no local row.
            var contactDb = CTwsManager.DbLiteManager.GetOne<CContactDb>(u => u.Contact.PersonGuid == personGuid);
            if (contactDb == null)
                return null;
            return toContactExt(contactDb.Contact, _myUser);

        }


        public async Task<ObservableCollection<CContactExt>> GetContactsByPersonAsync(string personGuid)
        {
            // Server only; the contacts fetched are not cached.
            var contacts = await CWebServicesManager.Instance.User.TWS_GetContactsByPersonAsync(_myUser.Token.Guid, personGuid, false);
            return toContactsExt(contacts);
        }


        public ObservableCollection<CContactsListExt> GetMyVisibleLists()
        {
            // Like GetAllMyLists but limited to lists flagged IsInCaller.
            var contactsListDb = CTwsManager.DbLiteManager.Get<CContactsListDb>(u => u.ContactsList.OwnerGuid == _myUser.User.Guid && u.ContactsList.IsInCaller);

            return toContactsListExt(contactsListDb);
        }
        public ObservableCollection<CContactsListExt> GetAllPublicLists()
        {
            // PublicIdentifiers of the user's own lists that point at some other list, that is
            // whose Guid differs from their PublicIdentifier. For example, own list X with
            // PublicIdentifier P gives P.
            var ownerGuids = CTwsManager.DbLiteManager.Get<CContactsListDb>(u => u.ContactsList.OwnerGuid == _myUser.User.Guid).Where(u => u.ContactsList.Guid != u.ContactsList.PublicIdentifier && !string.IsNullOrWhiteSpace(u.ContactsList.PublicIdentifier)).Select(u => u.ContactsList.PublicIdentifier).ToArray();
            // Lists owned by others that have a PublicIdentifier; from these, any list whose Guid
            // matches one of the identifiers above is removed next. With the example, the other
            // user's list P is dropped because the user already holds X linked to it.
            var otherContactsListDbs = CTwsManager.DbLiteManager.Get<CContactsListDb>(u => u.ContactsList.OwnerGuid != _myUser.User.Guid && !string.IsNullOrWhiteSpace(u.ContactsList.PublicIdentifier)).ToList();

            foreach (var guid in ownerGuids)
            {
                CContactsListDb deletedValue = otherContactsListDbs.FirstOrDefault(u => u.ContactsList.Guid == guid);
                if (deletedValue != null)
                    otherContactsListDbs.Remove(deletedValue);
            }
            return toContactsListExt(otherContactsListDbs);
        }

        public CContactsListExt GetListByGuid(string ListGuid)
        {
            try
            {
                var CListDb = CTwsManager.DbLiteManager.GetOne<CContactsListDb>(u => u.ContactsList.Guid == ListGuid);
                // A local hit is wrapped with a null user and an empty third argument, unlike
                // toContactsListExt; otherwise GetAllMyLists is searched, and when it has no match
                // First throws, which the catch logs before returning null.
                return CListDb == null ?
                        this.GetAllMyLists().First(l => l.Guid == ListGuid)
                        :
                        new CContactsListExt(CListDb.ContactsList, null, "");
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public async Task<(CContactExt, string)> SaveContactAsync(CContact contact)
        {
            // On success res.Result carries both the saved contact Guid and its PersonGuid; on
            // failure (null, "") comes back and nothing local changes.
            var res = await CWebServicesManager.Instance.User.TWS_SaveContactAsync(_myUser.Token.Guid, contact);
            if (res.Ok)
            {
                // The person is fetched, and the local row is matched, by the PersonGuid the
                // server returned.
                var newPerson = await GetPersonAsync(res.Result.PersonGuid);

                // Upsert by PersonGuid so the person keeps a single local row, now holding the
                // contact as fetched after the save.
                var newContactDb = CTwsManager.DbLiteManager.GetOne<CContactDb>(u => u.Contact.PersonGuid == res.Result.PersonGuid);
                newContactDb = newContactDb == null ? new CContactDb() : newContactDb;
                newContactDb.Contact = newPerson.Contact;
                CTwsManager.DbLiteManager.Save(newContactDb);

                // Returns the person's wrapper together with the Guid of the saved contact entry,
                // which can differ from the PersonGuid.
                return (newPerson, res.Result.Guid);
            }

            return (null, "");
        }


        public async Task<CContactExt> SaveContactInLocalAsync(CContact contact)
        {
            // Goes through GetPersonAsync, so the person comes from the local row when there is
            // one and from the server otherwise; the contact passed in is used only for its
            // PersonGuid.
            var newPerson = await GetPersonAsync(contact.PersonGuid);

            var newContactDb = CTwsManager.DbLiteManager.GetOne<CContactDb>(u => u.Contact.PersonGuid == contact.PersonGuid);
            newContactDb = newContactDb == null ? new CContactDb() : newContactDb;
            newContactDb.Contact = newPerson.Contact;
            CTwsManager.DbLiteManager.Save(newContactDb);

            return newPerson;

        }
        public async Task<CResult> DeleteContactAsync(CContact contact)
        {
            // The server deletes by contact Guid, while the local delete matches PersonGuid and so
            // removes every local row for that person.
            var res = await CWebServicesManager.Instance.User.TWS_DeleteContactAsync(_myUser.Token.Guid, contact.Guid);
            if (res.Ok)
            {
                CTwsManager.DbLiteManager.Delete<CContactDb>(u => u.Contact.PersonGuid == contact.PersonGuid);
            }

            return res;
        }

        public async Task<CContactsList> SaveListAsync(CContactsListExt list)
        {
            // Unwraps the list model and uses the overload below.
            return await SaveListAsync(list.ContactsList);
        }
        public async Task<CContactsList> SaveListAsync(CContactsList list)
        {
            var result = await CWebServicesManager.Instance.User.TWS_SaveContactsListAsync(_myUser.Token.Guid, list);
            // A null reply means the save did not happen, and the local table is left as it was.
            if (result != null)
            {
                // Upsert keyed by the Guid the server returned, so a newly created list gets its
                // server Guid locally.
                var contactsListDb = CTwsManager.DbLiteManager.GetOne<CContactsListDb>(u => u.ContactsList.Guid == result.Guid);
                if (contactsListDb == null)
                {
                    contactsListDb = new CContactsListDb();
                }
                contactsListDb.ContactsList = result;
                CTwsManager.DbLiteManager.Save(contactsListDb);
            }

            return result;
        }
        public async Task<CResult> SetListsPositionAsync(IEnumerable<string> orderedContactsListGuids)
        {
            var result = await CWebServicesManager.Instance.User.TWS_SetContactsListsPositions(_myUser.Token.Guid, orderedContactsListGuids.ToArray());
            if (result.Ok)
            {
                // Positions are stored locally only after the server accepts the order. Every
                // local list is included and numbered from 1 in the order SortBy returns, so a
                // result of B then A gives B position 1 and A position 2.
                var allS = CTwsManager.DbLiteManager.GetAll<CContactsListDb>().SortBy(orderedContactsListGuids, u => u.ContactsList.Guid).ToArray();
                var position = 0;
                foreach (var list in allS)
                {
                    list.ContactsList.Position = ++position;
                }
                CTwsManager.DbLiteManager.Save(allS);
            }
            return result;
        }

        public async Task<ObservableCollection<CContactExt>> AddPeopleInListAsync(IEnumerable<CContactExt> contactExts, string contactsListGuid)
        {
            var all = new ObservableCollection<CContactExt>();
            // Contacts go one at a time in sequence, one service call per contact whose membership
            // actually changes; contacts already in the list are returned unchanged.
            foreach (var c in contactExts)
            {
                var saved = await AddPersonInList(c, contactsListGuid);
                if (saved != null)
                    all.Add(saved);
            }
            return all;
        }

        public async Task<ObservableCollection<CContactExt>> RemovePeopleFromListAsync(IEnumerable<CContactExt> contactExts, string contactsListGuid)
        {
            var all = new ObservableCollection<CContactExt>();
            // Same sequential pattern as AddPeopleInListAsync; a contact not in the list makes no
            // server call and comes back as it was passed.
            foreach (var c in contactExts)
            {
                var saved = await RemovePersonFromListAsync(c, contactsListGuid);
                if (saved != null)
                    all.Add(saved);
            }
            return all;
        }
        
        public async Task<CContactExt> AddPersonInList(CContactExt contactExt, string contactsListGuid)
        {
            // Changes the caller's own list-Guid set before the server call, so the object passed
            // in reflects the new membership even if the call then fails.
            if (!contactExt.Contact.PersonalInfos.ContactsListsGuids.Contains(contactsListGuid))
            {
                contactExt.Contact.PersonalInfos.ContactsListsGuids.Add(contactsListGuid);
                // The returned object is a new wrapper built from the server reply, not the
                // instance passed in.
                contactExt = await setPersonInListAsync(contactExt);
            }
            return contactExt;
        }
        public async Task<CContactExt> RemovePersonFromListAsync(CContactExt contactExt, string contactsListGuid)
        {
            if (contactExt.Contact.PersonalInfos.ContactsListsGuids.Contains(contactsListGuid))
            {
                contactExt.Contact.PersonalInfos.ContactsListsGuids.Remove(contactsListGuid);
                contactExt = await setPersonInListAsync(contactExt);
            }
            return contactExt;
        }
        private async Task<CContactExt> setPersonInListAsync(CContactExt contactExt)
        {
            // Sends the person's complete list-Guid set rather than a delta; the server reply
            // becomes the local row and the result.
            var lst = contactExt.Contact.PersonalInfos.ContactsListsGuids.ToObservableCollection();
            var contact = await CWebServicesManager.Instance.User.TWS_SetPersonContactsListsAsync(_myUser.Token.Guid, lst, contactExt.Contact.PersonGuid);

            // The upsert is keyed by the PersonGuid in the reply, so a new row is created when
            // this person had none locally.
            var contactDb = CTwsManager.DbLiteManager.GetOne<CContactDb>(u => u.Contact.PersonGuid == contact.PersonGuid);
            contactDb = contactDb == null ? new CContactDb() : contactDb;
            contactDb.Contact = contact;
            CTwsManager.DbLiteManager.Save(contactDb);
            contactExt = toContactExt(contact, _myUser);

            return contactExt;
        }

        public async Task<CContactExt> SetPersonInListAsync(IEnumerable<CContactsListExt> contactsLists, CContactExt SelectedContactForSeletectorLists)
        {
            // Single-person form: lists count as checked through CanAddSelectedContact, and lists
            // that are neither checked nor unchecked are not looked at (verifyUncheck false).
            var p = await setPeopleInListsAsync(contactsLists, new ObservableCollection<CContactExt>(new CContactExt[] { SelectedContactForSeletectorLists }), u => u.CanAddSelectedContact, false);

            // An empty result means the person's membership did not change, and the original
            // wrapper is returned.
            if (p.Count > 0)
            {
                return p[0];
            }
            return SelectedContactForSeletectorLists;
        }

        public async Task<ObservableCollection<CContactExt>> SetPeopleInListsAsync(IEnumerable<CContactsListExt> contactsLists, IEnumerable<CContactExt> SelectedContactForSeletectorLists)
        {
            // Multi-person form: a list is checked only when CanAddContacts is true, and lists
            // with a null CanAddContacts keep each person's current membership.
            return await setPeopleInListsAsync(contactsLists, SelectedContactForSeletectorLists, u => u.CanAddContacts == true, true);
        }

        private async Task<ObservableCollection<CContactExt>> setPeopleInListsAsync(
            IEnumerable<CContactsListExt> contactsLists,
            IEnumerable<CContactExt> SelectedPeopleForSeletectorLists,
            Func<CContactsListExt, bool> predicate, bool verifyUncheck)
        {
            // Agent-type lists are filtered out before anything else, so this path never changes
            // them.
            contactsLists = contactsLists.Where(u => u.ContactsList.Type != RaldaNo.ETypeList.Agent);

            var dico = makeListsDico(contactsLists, SelectedPeopleForSeletectorLists, predicate, verifyUncheck);
            if (dico.Count > 0)
            {
                var contacts = new List<CContact>();
                foreach (var item in dico)
                {
                    // One service call per person in the map, sending the full target set; an
                    // empty set removes the person from all lists.
                    var newContact = await CWebServicesManager.Instance.User.TWS_SetPersonContactsListsAsync(_myUser.Token.Guid, item.Value, item.Key);
                    contacts.Add(newContact);
                }
                var guids = contacts.Select(u => u.PersonGuid).ToArray();

                // Loads the existing local rows for every changed person in one query, then
                // updates them in memory or appends new rows, so a single Save writes them all.
                var lst = CTwsManager.DbLiteManager.Get<CContactDb>(u => guids.Contains(u.Contact.PersonGuid)).ToList();
                foreach (var contact in contacts)
                {
                    var contactDb = lst.FirstOrDefault(u => u.Contact.PersonGuid == contact.PersonGuid);
                    if (contactDb == null)
                    {
                        contactDb = new CContactDb();
                        lst.Add(contactDb);
                    }
                    contactDb.Contact = contact;
                }
                CTwsManager.DbLiteManager.Save(lst);

                // After the save, any local contact whose list set is null or empty is deleted, so
                // people taken out of their last list leave the local table.
                CTwsManager.DbLiteManager.Delete<CContactDb>(u => u.Contact.PersonalInfos != null && (u.Contact.PersonalInfos.ContactsListsGuids == null || u.Contact.PersonalInfos.ContactsListsGuids.Count == 0));

                return toContactsExt(contacts);
            }
            return new ObservableCollection<CContactExt>();
        }
        /// <summary>
        /// Builds a map from PersonGuid to the full list-Guid set that person should end up in.
        /// Only people whose set actually changes get an entry, plus people for whom no list was
        /// selected and who are in no public list, who get an empty set so they are removed from
        /// every list.
        /// </summary>
        private Dictionary<string, ObservableCollection<string>> makeListsDico(IEnumerable<CContactsListExt> contactsLists, IEnumerable<CContactExt> SelectedPeopleForSeletectorLists, Func<CContactsListExt, bool> predicate, bool verifyUncheck)
        {
            // Maps PersonGuid to that person's target list-Guid set.
            var dico = new Dictionary<string, ObservableCollection<string>>();
            var empties = new List<string>();
            foreach (CContactExt contact in SelectedPeopleForSeletectorLists)
            {
                // The target starts as the selected lists that pass the predicate; it is the same
                // for every person and is rebuilt for each one so that each gets its own
                // collection.
                var checkedGuids = contactsLists.Where(predicate).Select(u => u.Guid).ToObservableCollection();
                // Lists whose CanAddContacts has no value; through the loop below they keep a
                // person in them only if the person is already a member.
                var uncheckedGuids = verifyUncheck ? contactsLists.Where(u => !u.CanAddContacts.HasValue).Select(u => u.Guid).ToObservableCollection() : new ObservableCollection<string>();

                // With nothing selected, no null-state lists and no public-list membership, the
                // person is queued for an empty set instead of being compared.
                if (checkedGuids.Count == 0 && uncheckedGuids.Count == 0
                    && !contact.Contact.PersonalInfos.ContactsListsGuids.Intersect(GetAllPublicLists().Select(u => u.ContactsList.Guid)).Any())
                {
                    empties.Add(contact.Contact.PersonGuid);
                    continue;
                }

                // Public lists the person already belongs to are added to the target, so choices
                // made in the selector never remove anyone from a public list.
                var publicsList = GetAllPublicLists().Select(u => u.ContactsList.Guid).ToObservableCollection();

                foreach (var listG in uncheckedGuids)
                {
                    if (contact.Contact.PersonalInfos.ContactsListsGuids.Contains(listG))
                    {
                        checkedGuids.Add(listG);
                    }
                }

                foreach (var listPub in publicsList)
                {
                    if (contact.Contact.PersonalInfos.ContactsListsGuids.Contains(listPub))
                    {
                        checkedGuids.Add(listPub);
                    }
                }

                // The person's current memberships with duplicates removed.
                var nocheck = new List<string>();
                foreach (var item in contact.Contact.PersonalInfos.ContactsListsGuids)
                {
                    if (!nocheck.Contains(item))
                        nocheck.Add(item);
                }

                // Differences in both directions are checked. Example: selected list A, null-state
                // list B, public list P; the person is in B, P and C. The target becomes [A, B, P]
                // and the current set is [B, P, C]; C appears only in the current set and A only
                // in the target, so the person gets an entry with [A, B, P].
                var mustBeAdded = nocheck.Except(checkedGuids).ToArray();
                var mustBeDeleted = checkedGuids.Except(nocheck).ToArray();

                if (mustBeAdded.Count() > 0
                    || mustBeDeleted.Count() > 0)
                {
                    dico.Add(contact.Contact.PersonGuid, checkedGuids);
                }
            }

            // Empty sets are added last and only for people without an entry already, which avoids
            // a duplicate-key exception from Add.
            foreach (var item in empties)
            {
                if (!dico.ContainsKey(item))
                    dico.Add(item, new ObservableCollection<string>());
            }

            return dico;
        }

        public async Task<CResult> DeleteListAsync(string contactsListGuid)
        {
            // The service accepts a batch of list Guids; here the batch holds a single Guid.
            var res = await CWebServicesManager.Instance.User.TWS_DeleteContactsListsAsync(_myUser.Token.Guid, new ObservableCollection<string>() { contactsListGuid });
            if (res.Ok)
            {
                // The local row is removed only when the server reports success.
                CTwsManager.DbLiteManager.Delete<CContactsListDb>(u => u.ContactsList.Guid == contactsListGuid);
            }

            return res;
        }


        public async Task RefreshPeopleAsync()
        {
            try
            {
                // The wait is inside the try, so the release in finally always runs once, matching
                // this acquire.
                await _semaphoreforContact.WaitAsync();

                var contacts = await CWebServicesManager.Instance.User.TWS_GetMyPeopleAsync(_myUser.Token.Guid);
                var ret = new List<CContactDb>();
                // The whole local contact table is cleared before the fetched contacts are
                // written, so the table ends up holding only what the server returned.
                CTwsManager.DbLiteManager.DeleteAll<CContactDb>();
                foreach (var contact in contacts)
                {
                    var contactDb = CTwsManager.DbLiteManager.GetOne<CContactDb>(u => u.Contact.PersonGuid == contact.PersonGuid);
                    contactDb = contactDb == null ? new CContactDb() : contactDb;
                    contactDb.Contact = contact;
                    ret.Add(contactDb);
                }
                CTwsManager.DbLiteManager.Save(ret);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            finally
            {
                _semaphoreforContact.Release();
            }
        }
        public async Task RefreshListsAsync()
        {
            try
            {
                await _semaphoreforContact.WaitAsync();

                // Private lists are fetched and then public lists; if a list appears in both, the
                // private copy is kept because it is added first and public lists are added only
                // when their Guid is missing.
                var privatelists = await CWebServicesManager.Instance.User.TWS_GetMyContactsListsAsync(_myUser.Token.Guid);
                var publiclists = await CWebServicesManager.Instance.User.TWS_GetPublicContactsListsAsync(_myUser.Token.Guid);
                // The previous lists are read before the table is cleared, so they can be compared
                // with the new set further down.
                var savedLists = CTwsManager.DbLiteManager.GetAll<CContactsListDb>().ToList();

                CTwsManager.DbLiteManager.DeleteAll<CContactsListDb>();

                List<CContactsList> completeLists = new List<CContactsList>(privatelists);
                foreach (var publicList in publiclists)
                {
                    if (!completeLists.Any(u => u.Guid == publicList.Guid))
                    {
                        completeLists.Add(publicList);
                    }
                }

                var newListsDb = new List<CContactsListDb>();
                foreach (var contactsList in completeLists)
                {
                    CContactsListDb contactListDb = new CContactsListDb();
                    // A list that refers to another list's PublicIdentifier takes its name and
                    // owner names from the referenced list when that list is in the fetched set;
                    // otherwise its owner last name is set to the localized Unknown.
                    if (contactsList.PublicIdentifier != null && contactsList.PublicIdentifier != contactsList.Guid)
                    {
                        var realPublicList = completeLists.FirstOrDefault(u => u.Guid == contactsList.PublicIdentifier);
                        if (realPublicList != null)
                        {
                            contactsList.OwnerFirstname = realPublicList.OwnerFirstname;
                            contactsList.OwnerLastname = realPublicList.OwnerLastname;
                            contactsList.Name = realPublicList.Name;
                        }
                        else
                        {
                            contactsList.OwnerLastname = Language.Unknown;
                        }
                    }

                    newListsDb.Add(new CContactsListDb() { ContactsList = contactsList });
                }

                // Lists whose PublicIdentifier appears in the saved set but not in the new one. A
                // list that disappeared since the last refresh raises a deleted-list popup, one
                // per missing identifier.
                var supp = savedLists.Select(l => l.ContactsList.PublicIdentifier).Except(newListsDb.Select(l => l.ContactsList.PublicIdentifier));
                if (supp.Count() > 0)
                {
                    foreach (var guid in supp)
                    {
                        // Takes the saved copy first, falling back to the new set, to find a name
                        // for the popup about the deleted list.
                        var lstSupp = savedLists.Where(l=>l.ContactsList.PublicIdentifier==guid).Union(newListsDb.Where(l => l.ContactsList.PublicIdentifier == guid)).First();
                        CMessengerManager.OPEN_POPUP.Send(new CNotificationGeneric()
                        {
                            Id = "PopupListeSupprimee",
                            Title = (string.Format(Language.DeletedList, lstSupp.ContactsList.Name) ?? ""),
                            Message = (string.Format(Language.DeletedList, lstSupp.ContactsList.Name) ?? ""),
                            CanManualClose = true,
                            OpeningTime = 30
                        });
                    }
                }

                // Saved after the popups, so the new set replaces the old table contents only at
                // this point.
                CTwsManager.DbLiteManager.Save(newListsDb);

            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            finally
            {
                _semaphoreforContact.Release();
            }
        }

        public async Task RefreshPeopleByListAsync(string listGuid)
        {
            // The outer try has only a finally, so the semaphore is released even though errors
            // are caught and logged inside.
            try
            {
                try
                {
                    await _semaphoreforContact.WaitAsync();

                    var contacts = await CWebServicesManager.Instance.User.TWS_GetPeopleByContactsList(_myUser.Token.Guid, listGuid);

                    // Local rows are deleted by contact Guid and then rebuilt by PersonGuid, so
                    // only this list's members are refreshed and other local contacts stay as they
                    // are.
                    var guids = contacts.Select(u => u.Guid).ToArray();
                    CTwsManager.DbLiteManager.Delete<CContactDb>(u => guids.Contains(u.Contact.Guid));

                    var ret = new List<CContactDb>();
                    foreach (var contact in contacts)
                    {
                        var contactDb = CTwsManager.DbLiteManager.GetOne<CContactDb>(u => u.Contact.PersonGuid == contact.PersonGuid);
                        contactDb = contactDb == null ? new CContactDb() : contactDb;
                        contactDb.Contact = contact;
                        ret.Add(contactDb);
                    }
                    CTwsManager.DbLiteManager.Save(ret);
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                }
            }
            finally
            {
                _semaphoreforContact.Release();
            }
        }

        public async Task<ObservableCollection<CDirectory>> GetDirectoriesAsync()
        {
            // Reads directories straight from the server; nothing is cached.
            return await CWebServicesManager.Instance.User.TWS_GetMyDirectoriesAsync(_myUser.Token.Guid);
        }
        #endregion Methods
        #region Tools
        private CContactExt toContactExt(CContact contact, CUser user)
        {
            return new CContactExt(contact, user);
        }
                
        /// <summary>
        /// A null sequence gives an empty collection, not null.
        /// </summary>
        private ObservableCollection<CContactExt> toContactsExt(IEnumerable<CContactDb> contactDbs)
        {
            List<CContactExt> ret = new List<CContactExt>();
            if (contactDbs != null)
            {
                foreach (var item in contactDbs.Select(u=>u.Contact))
                {
                    ret.Add(toContactExt(item, _myUser));
                }
            }

            return ret.ToObservableCollection();
        }

        /// <summary>
        /// Same as the overload above but for contacts that came from the server; null also gives
        /// an empty collection.
        /// </summary>
        private ObservableCollection<CContactExt> toContactsExt(IEnumerable<CContact> contacts)
        {
            List<CContactExt> ret = new List<CContactExt>();
            if (contacts != null)
            {
                foreach (var item in contacts)
                {
                    ret.Add(toContactExt(item, _myUser));
                }
            }

            return ret.ToObservableCollection();
        }
        private ObservableCollection<CContactsListExt> toContactsListExt(IEnumerable<CContactsListDb> contactDbs)
        {
            contactDbs.ToArray();
            List<CContactsListExt> ret = new List<CContactsListExt>();
            // Each list wrapper is given the user and the raw value of the
            // ShowAlertSupervisionForLists parameter.
            foreach (var item in contactDbs.Select(u=>u.ContactsList))
            {
                ret.Add(new CContactsListExt(item, _myUser, _myUser.Parameters.ShowAlertSupervisionForLists.TypedValue));
            }

            try
            {
                // IsSupervised is set by a substring test of each list Guid against the parameter
                // string; when the string is null or empty the flag is left as the constructor set
                // it.
                var listContactList = _myUser.Parameters.ShowAlertSupervisionForLists.TypedValue;
                if (listContactList != null && listContactList != "")
                {
                    // Each wrapper sets only its own flag, so the parallel pass does not write to
                    // shared state.
                    ret.AsParallel().ForAll(contactListExt =>
                    {
                        contactListExt.IsSupervised = listContactList.Contains(contactListExt.Guid);
                    });
                }
            }
            catch (Exception ex)
            {
                // A failure here is logged at debug level, and the wrappers are still returned.
                CLogger.Debug(ex.Message);
            }

            return ret.ToObservableCollection();
        }
        #endregion
        #region Events
        private void initEvents()
        {
            // Unregisters before registering, so calling Init again does not attach each handler
            // twice.
            CMessengerManager.PICTURECHANGED.Unreceive(this, onPictureChanged);
            CMessengerManager.GENERICEVENT_PRESENCE.Unreceive(this, onPresenceChanged);
            CMessengerManager.GENERICEVENT_SUPERVISION.Unreceive(this, onSupervisionChanged);
            CMessengerManager.GENERICEVENT_CALL.Unreceive(this, onReceiveCall);
            CMessengerManager.GENERICEVENT_SERVER.Unreceive(this, onServerEvent);

            CMessengerManager.PICTURECHANGED.Receive(this, onPictureChanged);
            CMessengerManager.GENERICEVENT_PRESENCE.Receive(this, onPresenceChanged);
            CMessengerManager.GENERICEVENT_SUPERVISION.Receive(this, onSupervisionChanged);
            CMessengerManager.GENERICEVENT_CALL.Receive(this, onReceiveCall);
            CMessengerManager.GENERICEVENT_SERVER.Receive(this, onServerEvent);

            // Registers the user's own contact as a display collection, so presence, picture and
            // supervision events also reach it.
            CTwsManager.PeopleManager.SubscribeForEvents(new List<CContactExt>() { _myUser.Contact });
        }

        /// <summary>
        /// async void: the caller cannot await the registration, and it may finish after the call
        /// returns.
        /// </summary>
        public async void SubscribeForEvents(IEnumerable<ITwsDisplay> collection)
        {
            try
            {
                await _semaphoreforCallEvent.WaitAsync();
                // Registration is by the collection itself; registering it again has no effect.
                if (!__tampon_tws_display__.Contains(collection))
                {
                    __tampon_tws_display__.Add(collection);
                }
            }
            finally
            {
                _semaphoreforCallEvent.Release();
            }
        }

        public CContactExt[] GetContactInTampon(Func<ITwsDisplay, bool> predicate)
        {
            List<CContactExt> contactExts = new List<CContactExt>();
            try
            {
                // Collections are searched in parallel; the shared result list is only ever
                // written under a lock on itself.
                Parallel.ForEach(__tampon_tws_display__, (tampon) =>
                 {
                     try
                     {
                         // Passes on only CContactExt items, so callers' predicates can cast to
                         // CContactExt safely.
                         foreach (var item in tampon.Where(u => u is CContactExt).Where(predicate))
                         {
                             lock (contactExts)
                             {
                                 contactExts.Add((CContactExt)item);
                             }
                         }
                     }
                     catch (Exception ex)
                     {
                         CLogger.Error(ex);
                     }

                     try
                     {
                         // Documents are searched as well, through the contact they carry, so a
                         // person shown only through a document also gets updated.
                         var tamponContact = tampon.Where(u => u is CDocumentExt);
                         foreach (var item in tamponContact)
                         {
                             CDocumentExt docExt = (CDocumentExt)item;
                             if (docExt.Contact != null && predicate(docExt.Contact))
                             {
                                 lock (contactExts)
                                 {
                                     contactExts.Add(docExt.Contact);
                                 }
                             }
                         }
                     }
                     catch (Exception ex)
                     {
                         CLogger.Error(ex);
                     }
                 });
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            // The result can hold the same contact more than once, from several collections or
            // documents; nulls are removed here.
            return contactExts.Where(u=>u!=null).ToArray();
        }

        private void onPictureChanged(NotificationMessage<CPictureChanged> notification)
        {
            // The event's UserGuid is matched against PersonGuid first and then against the
            // contact Guid.
            var db = CTwsManager.DbLiteManager.GetOne<CContactDb>(u => u.Contact.PersonGuid == notification.Content.UserGuid);
            if (db == null)
                db = CTwsManager.DbLiteManager.GetOne<CContactDb>(u => u.Contact.Guid == notification.Content.UserGuid);

            if (db != null)
            {
                db.Contact.Picture = notification.Content.Uri;
                CTwsManager.DbLiteManager.Save(db);
                // In-memory displays are updated only when a local row was found, and they are
                // matched on either Guid.
                var contactTampon = GetContactInTampon(u => ((CContactExt)u).Contact.Guid == notification.Content.UserGuid || ((CContactExt)u).Contact.PersonGuid == notification.Content.UserGuid);
                foreach (var item in contactTampon)
                {
                    item.ChangePicture(notification.Content);
                }
            }
        }

        private async void onServerEvent(NotificationMessage<CServerEvent> obj)
        {
            // Two message spellings both count as connected.
            if (obj.Content.Message == "SERVER_EVENT_CONNECTED" || obj.Content.Message == "Connected")
            {
                // Refreshes only on a change into the connected state from a known other state.
                // For example "Disconnected" then "Connected" refreshes, while null then
                // "Connected", or "Connected" twice, does not.
                if (oldServerState != null && oldServerState != "" && oldServerState != "SERVER_EVENT_CONNECTED" && oldServerState != "Connected")
                {
                    // Stored before the awaits, so a connected message arriving during the refresh
                    // finds the connected state and does not start another one.
                    oldServerState = obj.Content.Message;
                    await GetPeopleAsync(true);
                    CMessengerManager.CONTACTSMANAGER_SELECTIONCHANGED.Send();
                    CMessengerManager.REFRESH_CALLLOG.Send(true);
                    // The two-second pause makes the list-enabling update go out some time after
                    // the selection and call-log refresh messages.
                    await Task.Delay(2000);
                    CMessengerManager.CONTACTSLISTS_ACTION.Send(new CContactsListAction() { Update = true, ActionName = Enums.EContactsListAction.UpdateListEnabling });
                }
            }
            oldServerState = obj.Content.Message;
        }


        private void onPresenceChanged(NotificationMessage<CGenericPresence> notification)
        {
            // Updates the live displays first, matching only on the contact Guid.
            var contactsTampon = GetContactInTampon(u => u != null && ((CContactExt)u).Contact.Guid == notification.Content.ContactGuid);
            foreach (var contactTampon in contactsTampon)
            {
                contactTampon.ChangePresence(notification.Content);
            }

            var contactDb = CTwsManager.DbLiteManager.GetOne<CContactDb>(u => u.Contact.Guid == notification.Content.ContactGuid);
            if (contactDb != null)
            {
                // Saves the same presence change to the local row, so later reads from the
                // database show it.
                contactDb.Contact.ChangePresence(notification.Content);
                CTwsManager.DbLiteManager.Save(contactDb);
            }

            // Other list views are told which contact changed, with Update false.
            CMessengerManager.CONTACTSLISTS_ACTION.Send(new CContactsListAction() { Update = false, ActionName = Enums.EContactsListAction.ChangePresenceOnConcernedLists, ObjectGuid = notification.Content.ContactGuid });

        }

        private void onSupervisionChanged(NotificationMessage<CGenericConnectionSupervision> notification)
        {
            // The handler returns right away, and the async work is handed to TaskMonitor to run.
            TaskMonitor.Create(() => onSupervisionChangedAsync(notification));
        }
        private async Task onSupervisionChangedAsync(NotificationMessage<CGenericConnectionSupervision> notification)
        {
            try
            {
                await _semaphoreforSupervision.WaitAsync();
                var genericSupervision = notification.Content;
                if (genericSupervision != null)
                {
                    // A contact matches when one of its devices or one of its phone values equals
                    // the supervised device number.
                    var contactExts = GetContactInTampon(u => u is CContactExt contactExt && ((contactExt.Contact.Devices.Any(v => v.Number == genericSupervision.m_deviceNumber) || contactExt.Contact.Phones.Any(v => v.Value == genericSupervision.m_deviceNumber))));

                    // The public number of the first user in the event, or "" when there is none;
                    // used below to tell whether the current user is part of the event.
                    var numberRecup = genericSupervision.m_Users is null || genericSupervision.m_Users.Length == 0 ? "" : genericSupervision.m_Users[0]?.m_publicUserNumber ?? "";
                    CLogger.Debug($"SupervisionChanged for user={_myUser?.Contact?.CurrentDefaultNumber?.Value ?? ""} - num={genericSupervision.m_deviceNumber ?? ""}/contact={numberRecup ?? ""} - state={genericSupervision.m_currentState.ToString() ?? ""} - ContactsTampon.Count={contactExts?.Length ?? 0}");
                    if (contactExts != null && contactExts.Length > 0)
                    {
                        // Distinct removes the duplicates GetContactInTampon can return, so each
                        // contact is updated and saved once.
                        foreach (var contactExt in contactExts.Distinct())
                        {
                            CLogger.Debug($"contact supervised : {contactExt}");
                            contactExt.ChangeSupervision(genericSupervision);

                            var contactDb = CTwsManager.DbLiteManager.GetOne<CContactDb>(u => u.Contact.Guid == contactExt.Guid);
                            if (contactDb != null)
                            {
                                CLogger.Debug($"Result GetOne");
                                // The local copy records the supervision as a presence of type
                                // Supervision whose busy status is the connection state's name.
                                var genericPresence = new CGenericPresence()
                                {
                                    PresenceType = RaldaNo.EPresenceType.Supervision,
                                    StatusBusy = genericSupervision.m_currentState.ToString() ?? ""
                                };
                                contactDb.Contact.ChangePresence(genericPresence);

                                CTwsManager.DbLiteManager.Save(contactDb);
                                CLogger.Debug($"Contact Saved in localdb");
                            }
                        }
                    }
                    CLogger.Debug($"Start Intercept Group Mode");
                    try
                    {
                        // Ringing events are filtered only when neither the device number nor the
                        // first user's number is the current user's default number and at least
                        // one displayed contact matched.
                        if (!(_myUser.Contact.CurrentDefaultNumber.Value == genericSupervision.m_deviceNumber
                               || _myUser.Contact.CurrentDefaultNumber.Value == numberRecup
                               ) &&
                               genericSupervision.m_currentState == EConnectionState.David_Ringing
                               && contactExts != null && contactExts.Length > 0)
                        {
                            foreach (var contactExt in contactExts.Distinct())
                            {
                                // A popup is sent only for contacts that are members of one of the
                                // user's supervised lists, leaving out the user's own contact;
                                // there is one popup per qualifying contact.
                                if (GetAllMyLists().Any(list => list.IsSupervised && GetPeopleByMyList(list.Guid).Count(p => p.Guid == contactExt.Guid && p.Guid != _myUser.Contact.Guid) > 0))
                                {
                                    if (genericSupervision.m_Users != null
                                    && genericSupervision.m_Users.Length > 0 && genericSupervision.m_Users[0] != null)
                                    {
                                        ((CContact)genericSupervision.m_Users[0]).Guid = contactExt.Guid;
                                    }
                                    CMessengerManager.OPEN_POPUP.Send(notification);
                                    CLogger.Debug("Supervision open popup send for " + contactExt.DisplayName + "/" + contactExt.DefaultPhoneNumber);
                                }
                            }
                        }
                        else
                        {
                            // In the remaining cases any state other than ringing opens the popup,
                            // while ringing events that include the user's own number open none.
                            if (genericSupervision.m_currentState != EConnectionState.David_Ringing)
                            {
                                CMessengerManager.OPEN_POPUP.Send(notification);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        CLogger.Error(ex);
                    }
                    CLogger.Debug($"End Intercept Group Mode");
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            finally
            {
                _semaphoreforSupervision.Release();
            }
        }

        private void onReceiveCall(NotificationMessage<CGenericCCo[]> notification)
        {
            // Like supervision, the call handling is handed to TaskMonitor so the messenger
            // callback does not block.
            TaskMonitor.Create(() => onReceiveCallAsync(notification));
        }

        private async Task onReceiveCallAsync(NotificationMessage<CGenericCCo[]> notification)
        {
            try
            {
                await _semaphoreforCallEvent.WaitAsync();
                
                foreach (var collection in __tampon_tws_display__)
                {
                    // Each collection is copied to a list before the walk, so it can change while
                    // calls are being forwarded without breaking the loop.
                    foreach (var membre in collection.ToList())
                    {
                        if (membre is CContactExt contactExt)
                        {
                            // Every contact in every registered collection receives the whole call
                            // array, and each contact handles the array itself.
                            contactExt.DisplayCallActions(notification.Content);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            finally
            {
                _semaphoreforCallEvent.Release();
            }
        }
        #endregion Events
    }
}
