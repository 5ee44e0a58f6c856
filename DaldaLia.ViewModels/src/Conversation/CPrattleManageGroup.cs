/*
 * Runs a form that builds a chat group. Text typed into SearchUsers fills ContactsFound with
 * matching contacts, and picking one moves it into SelectedContacts. A new group is created with
 * the current user plus the selected contacts, and a picture stored by SetPicture is uploaded once
 * the group exists. An existing group can be edited instead: the added and removed members are
 * worked out, applied to the group's member list and sent to the server. A successful save ends in
 * onCancel, which clears the form on the UI thread, while a failed call goes through failed, which
 * opens an error popup and leaves the form unchanged.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using NLog;
using RaldaNo;
using DorsaLix;
using ZenvoTec;
using ZenvoTec.Extensions;
using ZenvoTec.Messenger;
using BrideNor;
using TWS_Manager;
using ZenvoTec.Interfaces;
using TWS_Localizing.Languages;

namespace DaldaLia.ViewModels.Conversation
{
    public class CPrattleManageGroup : ViewModelBase
    {
        #region Field
        #region Private
        private string _searchUser;
        private string _groupName;
        /// <summary>
        /// Chooses the search pool: true limits results to contacts that are users, false to
        /// contacts with at least one email. The parameterless constructor sets true.
        /// </summary>
        private bool _isUser;

        /// <summary>
        /// Picture chosen for a new group. When it is set, onCreateGroup uploads it after the group
        /// exists, and onCancel drops it.
        /// </summary>
        private CContactPictureExt _contactPictureExt;
        private CContactExt _contactForPicture;

        private CContactExt _selectedContact;
        /// <summary>
        /// Read through the locator on every access rather than stored, so it follows whatever user
        /// Main holds at the time of the call.
        /// </summary>
        private CUser _myUser { get { return ViewModelLocator.Instance.Main.MyUser; } }
        private ObservableCollection<CContactExt> _contactsFound;
        private ObservableCollection<CContactExt> _selectedContacts;
        #endregion

        #region Command
        private RelayCommand _commandSelectedContact;
        private RelayCommand<CContactExt> _commandRemoveFromSelectedContacts;
        private RelayCommand _commandCreateGroup;
        private RelayCommand<CCollabGroup> _commandAddParticipantInGroup;
        private RelayCommand<CCollabGroup> _commandLoadGroup;
        private RelayCommand _commandCancel;
        #endregion
        #endregion

        #region Constructor(s)
        public CPrattleManageGroup()
        {
            _isUser = true;
        }

        public CPrattleManageGroup(bool isUser)
        {
            _isUser = isUser;
        }
        #endregion

        #region Public properties

        #region Commands
        public string SearchUsers
        {
            get { return _searchUser; }
            // Each assignment reruns the search before notifying, so the results already match the
            // new text when bindings refresh. onCancel writes the backing field directly so that
            // no search runs.
            set
            {
                _searchUser = value;
                search();
                RaisePropertyChanged("SearchUsers");
            }
        }

        public ObservableCollection<CContactExt> ContactsFound
        {
            get
            {
                if (_contactsFound == null)
                {
                    _contactsFound = new ObservableCollection<CContactExt>();
                }
                return _contactsFound;
            }
        }

        public ObservableCollection<CContactExt> SelectedContacts
        {
            get
            {
                if (_selectedContacts == null)
                {
                    _selectedContacts = new ObservableCollection<CContactExt>();
                }
                return _selectedContacts;
            }
            set
            {
                _selectedContacts = value;
                RaisePropertyChanged("SelectedContacts");
            }
        }

        public RelayCommand CommandSelectedContact
        {
            get
            {
                if (_commandSelectedContact == null)
                {
                    _commandSelectedContact = new RelayCommand(onSelectedContact);
                }
                return _commandSelectedContact;
            }
        }

        public CContactExt SelectedContact
        {
            get { return _selectedContact; }
            // Setting a contact moves it at once into SelectedContacts, so a bound list's
            // selection acts as a pick. onCancel clears the backing field rather than this
            // property.
            set
            {
                _selectedContact = value;
                onSelectedContact();
                RaisePropertyChanged("SelectedContact");
            }
        }

        public RelayCommand<CContactExt> CommandRemoveFromSelectedContacts
        {
            get
            {
                if (_commandRemoveFromSelectedContacts == null)
                {
                    _commandRemoveFromSelectedContacts = new RelayCommand<CContactExt>(onRemoveFromSelectedContacts);
                }
                return _commandRemoveFromSelectedContacts;
            }
        }

        public RelayCommand CommandCreateGroup
        {
            get
            {
                if (_commandCreateGroup == null)
                {
                    _commandCreateGroup = new RelayCommand(onCreateGroup);
                }
                return _commandCreateGroup;
            }
        }

        public RelayCommand CommandCancel
        {
            get
            {
                if (_commandCancel == null)
                {
                    _commandCancel = new RelayCommand(onCancel);
                }
                return _commandCancel;
            }
        }
        public string GroupName
        {
            get { return _groupName; }
            set
            {
                _groupName = value;
                RaisePropertyChanged("GroupName");
            }
        }
        /// <summary>
        /// Created on first read as a blank contact tied to the current user, which gives the view
        /// an object to show the chosen picture on. onCancel clears its CurrentPicture but keeps
        /// the object.
        /// </summary>
        public CContactExt ContactForPicture
        {
            get
            {
                if (_contactForPicture == null)
                {
                    _contactForPicture = new CContactExt(new CContact(), _myUser, null);
                }
                return _contactForPicture;
            }
        }
        public RelayCommand<CCollabGroup> CommandAddParticipantInGroup
        {
            get
            {
                if (_commandAddParticipantInGroup == null)
                {
                    _commandAddParticipantInGroup = new RelayCommand<CCollabGroup>(onAddParticipantInGroup);
                }
                return _commandAddParticipantInGroup;
            }
        }
        public RelayCommand<CCollabGroup> CommandLoadGroup
        {
            get
            {
                if (_commandLoadGroup == null)
                {
                    _commandLoadGroup = new RelayCommand<CCollabGroup>(onLoadGroup);
                }
                return _commandLoadGroup;
            }
        }

        #endregion
        #endregion

        #region Public methods
        /// <summary>
        /// Only stores the picture; nothing is sent until onCreateGroup has created the group.
        /// </summary>
        public void SetPicture(CContactPictureExt contactPictureExt)
        {
            _contactPictureExt = contactPictureExt;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Dispatched to the UI thread because it is also called from task continuations and
        /// touches bound collections. Backing fields are cleared directly so the SearchUsers and
        /// SelectedContact setters neither rerun search nor insert into the selection. The two
        /// notifications at the end let bindings see those cleared values.
        /// </summary>
        private void onCancel()
        {
            //rest all variable
            SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
            {
                _searchUser = null;
                _selectedContact = null;
                _contactPictureExt = null;
                ContactForPicture.CurrentPicture = null;
                GroupName = null;
                ContactsFound.Clear();
                SelectedContacts.Clear();
                RaisePropertyChanged("SearchUsers");
                RaisePropertyChanged("SelectedContacts");
            }
            );
        }

        private void onCreateGroup()
        {
            // A blank or whitespace-only name stops here with no message.
            if (string.IsNullOrWhiteSpace(GroupName))
            {
                return;
            }

            // Add Me in the list
            List<string> guids = new List<string>();
            // The current user's guid goes first, so the creator is a member even when no contact
            // is selected; choosing A and B sends [me, A, B].
            guids.Add(_myUser.Contact.Guid);
            guids.AddRange(SelectedContacts.Select(u => u.Contact.Guid));

            // The call is not awaited, so the method returns at once and the rest runs in a
            // continuation. That is why onCancel dispatches to the UI thread.
            CTwsManager.SignalRManager.CreateGroup(GroupName, guids.ToArray()).ContinueWith(async t =>
            {
                // A failed creation is reported and the form keeps its contents.
                if (failed(t))
                {
                    return;
                }
                if (_contactPictureExt != null)
                {
                    // The first Result is the task's value and the second is the server's payload:
                    // the created group contact, whose Guid keys the picture upload.
                    string guid = t.Result.Result.Guid;
                    // The form is reset only after the upload and the group update have both
                    // finished.
                    await UpdatePicture(guid, _contactPictureExt);
                    onCancel();
                }
                else
                {
                    onCancel();
                }
            });
        }

        /// <summary>
        /// Uploads the picture for the group guid with the current user's token, then sends a group
        /// update with no members added or removed. The second call starts only after the upload
        /// completes.
        /// </summary>
        public async Task UpdatePicture(string groupGuid, CContactPictureExt contactPictureExt)
        {
            // update Picture
            await CWebServicesManager.Instance.User.TWS_SetContactPictureAsync(_myUser.Token.Guid, groupGuid, contactPictureExt.Data, contactPictureExt.ImageFormat);
            await CTwsManager.SignalRManager.UpdateGroup(groupGuid, null, null);
        }

        private void onAddParticipantInGroup(CCollabGroup collabGroup)
        {
            List<string> guids = new List<string>() { _myUser.Contact.Guid };
            guids.AddRange(SelectedContacts.Select(u => u.Contact.Guid));
            // Example: with members [me, A, B] and selection [B, C], added is [C] here and removed
            // is [A] below. The current user is never in removed, because guids holds that guid.
            string[] added = SelectedContacts.Select(u => u.Contact.Guid).Except(collabGroup.GroupCollab.Userguids).ToArray();
            // The assignment below builds a new array, so this reference keeps the old members for
            // the rollback.
            string[] userguids = collabGroup.Contact.GroupCollab.Userguids;
            // Distinct stops a guid that is already a member from being listed twice.
            collabGroup.Contact.GroupCollab.Userguids = collabGroup.Contact.GroupCollab.Userguids.Concat(added).Distinct().ToArray();
            string[] removed = collabGroup.GroupCollab.Userguids.Except(guids).ToArray();
            collabGroup.Contact.GroupCollab.Userguids = collabGroup.Contact.GroupCollab.Userguids.Removes(removed);

            // The server update and the notification run in a continuation. Other views hear
            // GROUP_UPDATED only after the form has been reset. A failed update is reported and
            // puts the members back as they were, with no notification.
            CTwsManager.SignalRManager.UpdateGroup(collabGroup.Guid, added, removed).ContinueWith(t =>
            {
                if (failed(t))
                {
                    collabGroup.Contact.GroupCollab.Userguids = userguids;
                    return;
                }
                onCancel();
                // Notifier les conversation list que la liste des participants à changé
                CMessengerManager.GROUP_UPDATED.Send(collabGroup.Contact);
            });
        }

        /// <summary>
        /// Opens an error popup when the server call threw or answered with an error, and says
        /// whether it did.
        /// </summary>
        private static bool failed(Task<CResult<CContact>> t)
        {
            // IsFaulted is tested first, so t.Result is read only when the call did not throw.
            if (!t.IsFaulted && t.Result.Ok)
            {
                return false;
            }
            // The popup puts the localized server-exception text in front of the inner exception's
            // message when the call threw, or of the server's ErrorMessage otherwise.
            CMessengerManager.OPEN_POPUP.Send(new CNotificationGeneric()
            {
                Id = "PopupErrorGroup",
                Message = Language.serverException + " :  " + (t.IsFaulted ? t.Exception.InnerException.Message : t.Result.ErrorMessage),
                CanManualClose = true
            });
            return true;
        }

        private void onLoadGroup(CCollabGroup collabGroup)
        {
            // The group's other users join the selection, and search reruns so that those contacts
            // leave ContactsFound.
            SelectedContacts.AddRange(collabGroup.OtherUsers);
            search();
        }

        #region ContactsLists Membership
        /// <summary>
        /// Puts every selected contact into the contact list listExt, then creates a group from it.
        /// The user's lists are fetched again from the web service, and the entry with listExt's
        /// Guid is swapped for listExt itself, so its local state is what gets sent.
        /// </summary>
        private void setContactInGroup(CContactsListExt listExt)
        {
            // Rafraichir la liste des contactsList
            CWebServicesManager.Instance.User.TWS_GetMyContactsListsAsync(_myUser.Token.Guid).ContinueWith(async result =>
            {
                // Enlever le contactList grouping
                var tmp = result.Result.Where(u => u.Guid != listExt.Guid);
                // Mettre les listes privé dans des objects ext
                var contactsListExts = tmp.Select(u => new CContactsListExt(u, null, "")).ToList();
                // Rajouter la collabliste du groupe
                contactsListExts.Add(listExt);

                // Eventuels membres ajouté par le groupe
                List<string> added = new List<string>();

                // Pour chaque contact ajouté au groupe
                foreach (CContactExt contact in SelectedContacts)
                {
                    // Si il le contient déjà on le skip
                    if (contact.Contact.PersonalInfos.ContactsListsGuids.Contains(listExt.Guid))
                    {
                        // A contact already in listExt adds nothing to added and is not sent to
                        // the service.
                        continue;
                    }

                    // Autoriser le type de list que on à selectioné meme si count == 0
                    if (!contact.Contact.PersonalInfos.ContactsListsGuids.Contains(listExt.Guid))
                    {
                        contact.Contact.PersonalInfos.ContactsListsGuids.Add(listExt.Guid);
                    }

                    // The flags are computed before the Clear below, which empties the list they
                    // read. For a contact in lists L1 and L2, the flags end true for L1, L2 and
                    // listExt and false for the rest.
                    contactsListExts.ForEach(u => u.CanAddSelectedContact = contact.Contact.PersonalInfos.ContactsListsGuids.Contains(u.ContactsList.Guid));

                    // reset le count par step 1 
                    contact.Contact.PersonalInfos.ContactsListsGuids.Clear();

                    // Update du contact avec ses listes et checking dans le web service.
                    var alreadyExist = (await CTwsManager.PeopleManager.SetPersonInListAsync(contactsListExts, contact));

                    // The guid returned by the service, not the contact's own, is what goes into
                    // the group creation.
                    added.Add(alreadyExist.Guid);

                }

                List<string> ownerguids = new List<string>();
                ownerguids.AddRange(listExt.ContactsList.GroupCollab.GroupCollab.Ownerguids);
                ownerguids.AddRange(SelectedContacts.Select(u => u.Contact.PersonGuid));
                // Userguids becomes the owners followed by every selected contact's PersonGuid,
                // including contacts skipped in the loop above.
                listExt.ContactsList.GroupCollab.GroupCollab.Userguids = ownerguids.ToArray();
                // A failed creation is reported and the form keeps its contents.
                if (!await CTwsManager.SignalRManager.CreateGroup(listExt.ContactsList.GroupCollabGuid, added.ToArray()).ContinueWith(failed))
                {
                    onCancel();
                }
            });
        }
        #endregion

        private void onRemoveFromSelectedContacts(CContactExt contact)
        {
            // A contact that is not in the selection is ignored. Otherwise search reruns, so the
            // removed contact can show in ContactsFound again if it still matches.
            if (SelectedContacts.Contains(contact))
            {
                SelectedContacts.Remove(contact);
                search();
            }
        }

        private void onSelectedContact()
        {
            if (SelectedContact != null)
            {
                // Inserted at the front so the newest pick shows first. Removing it from
                // ContactsFound keeps it from being picked again from the same results.
                SelectedContacts.Insert(0, SelectedContact);
                ContactsFound.Remove(SelectedContact);
            }
        }

        /// <summary>
        /// Cuts the text into words of lowercase a-z and 0-9 and keeps the contacts whose
        /// ToCleanString contains every word. For example, the regex split turns "jean-luc 2" into
        /// jean, luc and 2.
        /// </summary>
        private void search()
        {
            if (string.IsNullOrWhiteSpace(SearchUsers))
            {
                ContactsFound.Clear();
                return;
            }
            string search = CTools.ConvertirChaineSansAccent(SearchUsers.ToLower());
            Regex regex = new Regex("[^a-z0-9]");
            string[] filters = regex.Split(search.ToLower()).Where(u => !string.IsNullOrWhiteSpace(u)).ToArray();
            // Text made only of separators, such as "--", gives no filters and clears the results
            // instead of listing everyone.
            if (filters.Length == 0)
            {
                ContactsFound.Clear();
                return;
            }

            // The current user is left out of both pools.
            IEnumerable<CContactExt> lst = _isUser ?
                ViewModelLocator.Instance.ContactsManager.MyPeople.Where(u => u.Guid != ViewModelLocator.CurrentUser.Contact.Guid && u.Contact.IsUser) :
                ViewModelLocator.Instance.ContactsManager.MyPeople.Where(u => u.Guid != ViewModelLocator.CurrentUser.Contact.Guid && u.Contact.Emails.Count() > 0);

            // The filters are chained, so a contact must contain every word, in any order.
            lst = lst.Where(u => u.ToCleanString().Contains(filters.First()));
            foreach (string filter in filters.Skip(1))
            {
                lst = lst.Where(u => u.ToCleanString().Contains(filter));
            }

            // This query is lazy: it reads SelectedContacts only when ContactsFound is refilled
            // just below.
            IEnumerable<string> contactsGuids = SelectedContacts.Select(u => u.Contact.PersonGuid);

            lst = lst.Where(u => !contactsGuids.Contains(u.Contact.PersonGuid));

            ContactsFound.ClearAndAddRange(lst);
        }
        #endregion
    }
}
