/*
 * View model for a contacts screen. It holds the contacts shown for the selected list or
 * selection, extra search hits from other sources, a multi-selection that persists across lists,
 * the contact being viewed and the contact being edited. Messages registered in init drive most of
 * the work. A list choice or a search goes through displayContactsBySelectITwsdisplay, which
 * builds a collection for the list type, enables or greys items for the search, and passes it to
 * refreshDisplayContactsExt to be sorted on the UI dispatcher. Picking a contact, directly or from
 * an established call, ends in selectedContactExtChanged, which loads that person's editable
 * contacts and documents. Static semaphores serialize refreshes and list actions, and a 250 ms
 * timer debounces re-sorting.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.AspNet.SignalR.Client;
using Sharpnado.Tasks;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using RaldaNo;
using DorsaLix;
using TWS_Localizing.Languages;
using TWS_Logger;
using TWS_Manager;
using ZenvoTec;
using ZenvoTec.Enums;
using ZenvoTec.Extensions;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;
using DaldaLia.ViewModels.Main;
using BrideNor;
using Telvirex.TWS.GenericClass;

namespace DaldaLia.ViewModels.Contacts
{
    /// <summary>
    /// Much of the shared state is read through ViewModelLocator.Instance.ContactsManager and not
    /// through this instance. Examples are MyPeople, ListsManager, the search header and its
    /// ContactsManager property. Code here must therefore not assume that those references point
    /// back to itself.
    /// </summary>
    public class CContactsManager : ViewModelBase
    {
        /// <summary>
        /// Stays empty until setNumbersOfContacts writes a label such as "3 contacts" after a
        /// display or a search refresh.
        /// </summary>
        private string _numberOfContacts = string.Empty;
        private string _nameFilteredContactsList = string.Empty;

        /// <summary>
        /// Grid column of the contacts area. onRefreshItemWidth sets it to 1 when lists are
        /// displayed and to 0 when they are not.
        /// </summary>
        private int _colContactsManager_Contacts = 1;
        /// <summary>
        /// Column span of the contacts area. onRefreshItemWidth picks 1, 2 or 3 from DisplayLists
        /// and the display settings.
        /// </summary>
        private int _colspanContactsManager_Contacts = 1;

        /// <summary>
        /// Starting size of the first column. onRefreshItemWidth later replaces it with 250x32 when
        /// lists are shown, or 45x200 when they are not.
        /// </summary>
        private int _firstColumnWidth = 252;
        private int _firstColumnHeight = 32;

        public int FirstColumnWidth { get => _firstColumnWidth; set { _firstColumnWidth = value; RaisePropertyChanged("FirstColumnWidth"); } }
        public int FirstColumnHeight { get => _firstColumnHeight; set { _firstColumnHeight = value; RaisePropertyChanged("FirstColumnHeight"); } }

        /// <summary>
        /// Calls init, so every message handler is registered as soon as the object exists, before
        /// any view binds to it.
        /// </summary>
        public CContactsManager()
        {
            CLogger.Debug("Instanciation de CContactsManager");

            init();
        }

        public void onDropContact(CContactExt cContactExt)
        {
        }

        private CContactExt _viewContact;

        /// <summary>
        /// The setter raises CanDeleteViewContact and CanEditViewContact before ViewContact itself.
        /// Both are computed on each read from the viewed contact, so bindings must re-query them
        /// whenever it changes.
        /// </summary>
        public CContactExt ViewContact
        {
            get => _viewContact;
            set
            { _viewContact = value;
                RaisePropertyChanged(nameof(CanDeleteViewContact));
                RaisePropertyChanged(nameof(CanEditViewContact));
                RaisePropertyChanged(nameof(ViewContact));

            }
        }

        public CContact ContactModified { get => _contactModified; set { _contactModified = value; RaisePropertyChanged("ContactModified"); } }

        private ObservableCollection<CContactExt> _displayContactsExt;

        /// <summary>
        /// The getter creates an empty collection on first read, so bindings never get null.
        /// refreshDisplayContactsExt and the sort timer replace the whole collection rather than
        /// editing it. Anything holding the old instance must follow the property change to see the
        /// new contents.
        /// </summary>
        public ObservableCollection<CContactExt> DisplayContactsExt
        {
            get {
                if (_displayContactsExt == null)
                    _displayContactsExt = new ObservableCollection<CContactExt>();

                return _displayContactsExt;
            }
            set { _displayContactsExt = value; RaisePropertyChanged("DisplayContactsExt"); }
        }

        private CEditContact _editContact;

        /// <summary>
        /// extraActionOnDisplay clears the backing field directly after unloading the editor. That
        /// path does not run this setter and raises no EditContact notification.
        /// </summary>
        public CEditContact EditContact
        {
            get => _editContact;
            set
            {
                _editContact = value;
                Console.WriteLine("_editContact=" + value);
                if (value == null)
                {
                    Console.WriteLine("editcontact null");
                }

                RaisePropertyChanged("EditContact");
            }
        }

        /// <summary>
        /// True only when at least one favorite directory exists, Parameters is set, and
        /// AuthorizeContactFavorite is on. It is computed on each read and this class never raises
        /// a change for it.
        /// </summary>
        public bool CanCreateOrUpdateContact => ViewModelLocator.Instance.ContactsManager.ListsManager.FavoriteDirectories.Count > 0 && ViewModelLocator.Parameters != null && ViewModelLocator.Parameters.AuthorizeContactFavorite.TypedValue;

        private CContactExt _selectedContactExt;

        public CContactExt SelectedContactExt
        {
            get => _selectedContactExt;
            set
            {
                _selectedContactExt = value;
                RaisePropertyChanged("SelectedContactExt");
            }
        }

        private CDocuments _documentsViewContact;

        public CDocuments DocumentsViewContact
        {
            get => _documentsViewContact;
            set
            {
                _documentsViewContact = value;
                RaisePropertyChanged("DocumentsViewContact");
            }
        }

        public int ColcontactsManager_Contacts { get => _colContactsManager_Contacts; set { _colContactsManager_Contacts = value; RaisePropertyChanged("ColcontactsManager_Contacts"); } }
        public int ColspancontactsManager_Contacts { get => _colspanContactsManager_Contacts; set { _colspanContactsManager_Contacts = value; RaisePropertyChanged("ColspancontactsManager_Contacts"); } }

        private ObservableCollection<CContactExt> _searchedContactsExt;

        /// <summary>
        /// On first read the collection is created and passed to PeopleManager.SubscribeForEvents.
        /// A collection assigned through the setter is not subscribed here.
        /// </summary>
        public ObservableCollection<CContactExt> SearchedContactsExt
        {
            get {
                if (_searchedContactsExt == null)
                {
                    _searchedContactsExt = new ObservableCollection<CContactExt>();
                    CTwsManager.PeopleManager.SubscribeForEvents(_searchedContactsExt);
                }

                return _searchedContactsExt;
            }
            set { _searchedContactsExt = value; RaisePropertyChanged("SearchedContactsExt"); }
        }

        /// <summary>
        /// Last raw result received through SEARCH_DISPLAY, before displayContactFromSearch drops
        /// entries already in DisplayContactsExt.
        /// </summary>
        ObservableCollection<CContactExt> _resultSearch = new ObservableCollection<CContactExt>();

        private bool _isActiveSearch;

        public bool IsActiveSearch
        {
            get => _isActiveSearch;
            set { _isActiveSearch = value; RaisePropertyChanged("IsActiveSearch"); }
        }

        private ObservableCollection<CContactExt> _selectionContactsExt;

        /// <summary>
        /// Contacts the user has checked, gathered across lists and searches. Code here matches
        /// members by Contact.PersonGuid, not by reference, so two objects for one person count
        /// once. Like SearchedContactsExt, it is subscribed to PeopleManager events only when the
        /// getter creates it.
        /// </summary>
        public ObservableCollection<CContactExt> SelectionContactsExt
        {
            get
            {
                if (_selectionContactsExt == null)
                {
                    _selectionContactsExt = new ObservableCollection<CContactExt>();
                    CTwsManager.PeopleManager.SubscribeForEvents(_selectionContactsExt);
                }
                return _selectionContactsExt;
            } set { _selectionContactsExt = value; RaisePropertyChanged("SelectionContactsExt"); }
        }

        private bool _isCheckedAllOrNoneContacts;

        public bool IsCheckedAllOrNoneContacts { get => _isCheckedAllOrNoneContacts; set { _isCheckedAllOrNoneContacts = value; RaisePropertyChanged("IsCheckedAllOrNoneContacts"); } }

        public string NumberOfContacts { get => _numberOfContacts; set { _numberOfContacts = value; RaisePropertyChanged("NumberOfContacts"); } }

        /// <summary>
        /// True when the viewed person has two or more contacts in favorite directories.
        /// loadContactsFromPerson raises this after rebuilding EditableContactsOfSelectedPerson.
        /// </summary>
        public bool CanEditSeveralContacts => EditableContactsOfSelectedPerson.Count > 1;

        /// <summary>
        /// canEditContact does not look at its argument, so this depends only on the current user's
        /// CanCreateContact authorization, whatever contact is viewed.
        /// </summary>
        public bool CanEditViewContact => canEditContact(ViewContact);

        /// <summary>
        /// True when the viewed contact's merged directory Guids contain any favorite directory's
        /// Guid. See canDeleteContact.
        /// </summary>
        public bool CanDeleteViewContact => canDeleteContact(ViewContact);

        private ObservableCollection<CContactExt> _editableContactsOfSelectedPerson;
        private CContact _contactModified;

        /// <summary>
        /// Filled by loadContactsFromPerson with the viewed person's contacts that sit in a
        /// favorite directory. On a load error it is set to null, and the getter then recreates an
        /// empty collection on the next read.
        /// </summary>
        public ObservableCollection<CContactExt> EditableContactsOfSelectedPerson
        {
            get
            {
                if (_editableContactsOfSelectedPerson == null)
                    _editableContactsOfSelectedPerson = new ObservableCollection<CContactExt>();
                return _editableContactsOfSelectedPerson;
            }
            set
            {
                _editableContactsOfSelectedPerson = value;
                RaisePropertyChanged("EditableContactsOfSelectedPerson");
            }
        }

        /// <summary>
        /// The suffix is added on read while a search is active, so the stored name is never
        /// suffixed. For example, "CLIENTS" reads as "CLIENTS (Filtrée)" during a search and as
        /// "CLIENTS" after it.
        /// </summary>
        public string NameFilteredContactsList
        {
            get
            {
                if (!IsActiveSearch)
                    return _nameFilteredContactsList;
                else
                    return _nameFilteredContactsList + " (Filtrée)";
            }
            set { _nameFilteredContactsList = value; RaisePropertyChanged("NameFilteredContactsList"); }
        }

        private double _itemWidth;
        private double _contaimerItemWidth;

        /// <summary>
        /// Width of one contact tile, computed by calculateItemWidth and kept between 250 and 500.
        /// </summary>
        public double ItemWidth { get => _itemWidth; set { _itemWidth = value; RaisePropertyChanged("ItemWidth"); } }
        /// <summary>
        /// Last container width received through CONTACTSMANAGER_ITEMWIDTH or onRefreshItemWidth.
        /// </summary>
        public double ContaimerItemWidth { get => _contaimerItemWidth; set { _contaimerItemWidth = value; RaisePropertyChanged("ContaimerItemWidth"); } }

        RelayCommand _command_NewContactTWS;

        /// <summary>
        /// The command is created on first read and then reused. It opens the editor on a blank
        /// contact with no phone number.
        /// </summary>
        public RelayCommand Command_NewContactTWS
        {
            get
            {
                if (_command_NewContactTWS == null)
                    _command_NewContactTWS = new RelayCommand(onNewContactTWS);
                return _command_NewContactTWS;
            }
        }

        private void onNewContactTWS()
        {
            onNewContact();
        }

        /// <summary>
        /// Builds an editor around an empty contact owned by the current user and flags it as new.
        /// When a number is given, it first runs the editor's "PHONES" add command so that
        /// Phones[0] exists before writing to it. When the selected list is a directory, that
        /// directory is preselected, and First() throws if the editor has no directory with that
        /// Guid. NEW_CONTACT is sent last, once the editor is ready.
        /// </summary>
        private void onNewContact(string phoneNumber = null)
        {
            EditContact = new CEditContact(new CContactExt(new CContact(), ViewModelLocator.Instance.Main.MyUser));
            EditContact.IsNewContact = true;
            if (!string.IsNullOrEmpty(phoneNumber))
            {
                EditContact.Command_AddContactInfo.Execute("PHONES");
                EditContact.ContactExt.Contact.Phones[0].Value = phoneNumber;
            }

            if (ViewModelLocator.Instance.ContactsManager.ListsManager.SelectedTwsViewList is CContactsListExt contactListExt && contactListExt.IsDirectory)
            {
                EditContact.SelectedFavoriteDirectory = EditContact.FavoriteDirectories.Where(d => d.Guid == ViewModelLocator.Instance.ContactsManager.ListsManager.SelectedTwsViewList.Guid).First();
            }
            CMessengerManager.NEW_CONTACT.Send();

        }

        private RelayCommand<string> _command_NewContactTWSFromCallLog;

        public RelayCommand<string> Command_NewContactTWSFromCallLog
        {
            get
            {
                if (_command_NewContactTWSFromCallLog == null)
                    _command_NewContactTWSFromCallLog = new RelayCommand<string>(onNewContactTWSFromCallLog, canNewContactTWSFromCallLog);
                return _command_NewContactTWSFromCallLog;
            }
        }

        /// <summary>
        /// Opens the editor prefilled with the call log number, then sends CONTACTSMANAGER_OPEN
        /// with an empty string so the contacts manager is shown.
        /// </summary>
        private void onNewContactTWSFromCallLog(string number)
        {
            onNewContact(number);
            CMessengerManager.CONTACTSMANAGER_OPEN.Send("");
        }

        /// <summary>
        /// The number is not used; the command is enabled whenever the current user may create
        /// contacts.
        /// </summary>
        bool canNewContactTWSFromCallLog(string number)
        {
            return ViewModelLocator.Instance.Main.MyUser.Authorizations.CanCreateContact;
        }

        private RelayCommand<CContactExt> _command_DeleteContact;

        public RelayCommand<CContactExt> Command_DeleteContact
        {
            get
            {
                if (_command_DeleteContact == null)
                    _command_DeleteContact = new RelayCommand<CContactExt>(onDeleteContact, canDeleteContact);
                return _command_DeleteContact;
            }
        }

        /// <summary>
        /// Checks ViewContact, not the argument, so Command_DeleteContact's enabled state follows
        /// the viewed contact whatever parameter is bound. It returns true at the first favorite
        /// directory whose Guid is in the viewed contact's MergedInfos.DirectoriesGuids. It returns
        /// false when there are no directories, no viewed contact, or when an exception is logged.
        /// </summary>
        private bool canDeleteContact(CContactExt contact)
        {
            try
            {
                if (ViewModelLocator.Instance.ContactsManager.ListsManager.FavoriteDirectories != null)
                {
                    foreach (CDirectory directory in ViewModelLocator.Instance.ContactsManager.ListsManager.FavoriteDirectories)
                    {
                        if (ViewContact != null && ViewContact.Contact.MergedInfos.DirectoriesGuids.Contains(directory.Guid))
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

            return false;
        }

        /// <summary>
        /// Does nothing for a null contact or one with an empty Guid. Only when the server reply is
        /// Ok does it remove the contact locally, re-send CONTACTSMANAGER_LISTSELECTED so the
        /// current list is rebuilt, and close the settings panel. A failed delete leaves the view
        /// unchanged.
        /// </summary>
        private async void onDeleteContact(CContactExt contactExt)
        {
            if (contactExt != null && !string.IsNullOrEmpty(contactExt.Guid))
            {
                var checkReturn = await CTwsManager.PeopleManager.DeleteContactAsync(contactExt.Contact);
                if (checkReturn.Ok)
                {
                    ViewModelLocator.Instance.ContactsManager.DeleteContactExt(contactExt);
                    CMessengerManager.CONTACTSMANAGER_LISTSELECTED.Send(ViewModelLocator.Instance.ContactsManager.ListsManager.SelectedTwsViewList as CContactsListExt);
                    ViewModelLocator.Instance.ContactsManager.SettingsManager.Command_CloseSettings.Execute(null);
                }
            }
        }

        private RelayCommand<CContactExt> _command_EditContact;

        public RelayCommand<CContactExt> Command_EditContact
        {
            get
            {
                if (_command_EditContact == null)
                    _command_EditContact = new RelayCommand<CContactExt>(onEditContact, canEditContact);
                return _command_EditContact;
            }
        }

        private bool canEditContact(CContactExt arg)
        {
            return ViewModelLocator.Instance.Main.MyUser.Authorizations.CanCreateContact;
        }

        /// <summary>
        /// A null argument means "add a contact record for the viewed person". It copies the viewed
        /// contact's identity fields into a new CContact, and PersonGuid falls back to the
        /// contact's own Guid when absent. A null ViewContact then throws, and the exception is
        /// logged. In every case the editor wraps the object returned by CTools.CopyRecursive, not
        /// the argument's contact itself, and a null copy leaves EditContact unchanged.
        /// </summary>
        private void onEditContact(CContactExt contactExt)
        {
            try
            {
                if (contactExt == null)
                {
                    CContact contact = ViewContact.Contact;
                    contactExt = new CContactExt(new CContact()
                    {
                        Lastname = contact.Lastname,
                        Firstname = contact.Firstname,
                        Company = contact.Company,
                        DomainGuid = contact.DomainGuid,
                        Picture = contact.Picture,
                        IsUser = contact.IsUser,
                        PersonGuid = contact.PersonGuid != null ? contact.PersonGuid : contact.Guid
                    },
         ViewModelLocator.Instance.Main.MyUser);
                }

                var contactModifed = CTools.CopyRecursive<CContact, CContact>(contactExt.Contact);

                if (contactModifed != null)
                {
                    CContactExt currentContactExt = new CContactExt(contactModifed, ViewModelLocator.Instance.Main.MyUser);

                    EditContact = new CEditContact(currentContactExt);

                    CMessengerManager.NEW_CONTACT.Send();
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private RelayCommand<CContactExt> _command_RemoveContactToSelectedList;

        public RelayCommand<CContactExt> Command_RemoveContactToSelectedList
        {
            get
            {
                if (_command_RemoveContactToSelectedList == null)
                    _command_RemoveContactToSelectedList = new RelayCommand<CContactExt>(onRemoveContactToSelectedList);
                return _command_RemoveContactToSelectedList;
            }
        }

        /// <summary>
        /// After removing the contact from the selected list, a contact that carries a SearchValue
        /// during an active search is put back into SearchedContactsExt. The search is then re-run
        /// with RunSearch(true), so it can reappear among the results from other sources.
        /// </summary>
        private async void onRemoveContactToSelectedList(CContactExt cContactExt)
        {
            //On retire le contact de la liste actuellement sélectionnée
            ViewModelLocator.Instance.ContactsManager.ListsManager.RemoveConcatExtToContactListExt(cContactExt, ViewModelLocator.Instance.ContactsManager.ListsManager.SelectedTwsViewList as CContactsListExt);
            if (IsActiveSearch && cContactExt.SearchValue != null)
            {
                SearchedContactsExt.Add(cContactExt);
                if (IsActiveSearch)
                    ViewModelLocator.Instance.ContactsManager.HeaderManager.Search.RunSearch(true);
            }
        }

        private RelayCommand<CContactExt> _command_AddContactToSelectedList;

        public RelayCommand<CContactExt> Command_AddContactToSelectedList
        {
            get
            {
                if (_command_AddContactToSelectedList == null)
                    _command_AddContactToSelectedList = new RelayCommand<CContactExt>(onAddContactToSelectedList);
                return _command_AddContactToSelectedList;
            }
        }

        /// <summary>
        /// Returns without change when no list is selected. After adding the contact to the list,
        /// it removes the contact from the search results of ContactsManager.ContactsManager, so
        /// the contact is not shown both in the list and among the extra hits.
        /// </summary>
        private void onAddContactToSelectedList(CContactExt cContactExt)
        {
            try
            {
                if (ViewModelLocator.Instance.ContactsManager.ListsManager.SelectedTwsViewList == null)
                    return;

                ViewModelLocator.Instance.ContactsManager.ListsManager.AddConcatExtToContactListExt(cContactExt, ViewModelLocator.Instance.ContactsManager.ListsManager.SelectedTwsViewList as CContactsListExt);
                ViewModelLocator.Instance.ContactsManager.ContactsManager.SearchedContactsExt.Remove(cContactExt);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private RelayCommand _command_ChangeSelection;

        public RelayCommand Command_ChangeSelection
        {
            get
            {
                if (_command_ChangeSelection == null)
                    _command_ChangeSelection = new RelayCommand(onChangeSelection);
                return _command_ChangeSelection;
            }
        }

        /// <summary>
        /// Reconciles SelectionContactsExt with the IsSelected flags. It removes entries now
        /// unchecked, then adds checked searched contacts (during a search), then adds checked
        /// MyPeople and displayed contacts, skipping any PersonGuid already present. For example,
        /// with selection {A,B}, unchecking B and checking C in the list gives {A,C}. With exactly
        /// one selected contact that is also displayed, that contact becomes the selected and
        /// viewed one. CONTACTSMANAGER_SELECTIONCHANGED is sent last.
        /// </summary>
        private async void onChangeSelection()
        {
            //Parcour de ma sélection
            foreach (CContactExt contact in SelectionContactsExt.Where(u => !u.IsSelected).ToList())
            {
                // Removes the first member with the same PersonGuid, which may be a different
                // object from the unchecked one.
                SelectionContactsExt.Remove(SelectionContactsExt.FirstOrDefault(c => c.Contact.PersonGuid == contact.Contact.PersonGuid));
            }

            if (IsActiveSearch)
            {
                foreach (CContactExt searchContactSelected in SearchedContactsExt.Where(u => u.IsSelected))
                {
                    if (SelectionContactsExt.FirstOrDefault(u => u.Contact.PersonGuid == searchContactSelected.Contact.PersonGuid) == null)
                    {
                        SelectionContactsExt.Add(searchContactSelected);
                    }
                }
            }

            // MyPeople and the displayed list can hold different objects for one person, so both
            // are scanned, and the PersonGuid check below keeps one entry per person.
            List<CContactExt> ContactsExtSelected = ViewModelLocator.Instance.ContactsManager.MyPeople.Where(u => u.IsSelected).ToList();
            ContactsExtSelected.AddRange(DisplayContactsExt.Where(u => u.IsSelected));
            foreach (CContactExt contactSelected in ContactsExtSelected)
            {
                if (SelectionContactsExt.FirstOrDefault(u => u.Contact.PersonGuid == contactSelected.Contact.PersonGuid) == null)
                {
                    SelectionContactsExt.Add(contactSelected);
                }
            }

            IsCheckedAllOrNoneContacts = getCheckedAllOrNoneContacts();

            // A single selection drives the detail panel only when that person is in the displayed
            // list. Otherwise the viewed contact is left as it was.
            if (SelectionContactsExt.Count == 1)
            {
                CContactExt contactExt2 = DisplayContactsExt.FirstOrDefault(c => c.Contact.PersonGuid == SelectionContactsExt.First().Contact.PersonGuid);
                if (contactExt2 != null)
                {
                    SelectedContactExt = contactExt2;
                    if (SelectedContactExt != null)
                    {
                        SelectedContactExt.IsSelected = true;
                        this.selectedContactExtChanged(SelectedContactExt);
                    }
                }
            }

            CMessengerManager.CONTACTSMANAGER_SELECTIONCHANGED.Send();
        }

        private RelayCommand _command_CancelSelection;

        public RelayCommand Command_CancelSelection
        {
            get
            {
                if (_command_CancelSelection == null)
                    _command_CancelSelection = new RelayCommand(onCancelSelection);
                return _command_CancelSelection;
            }
        }

        /// <summary>
        /// Clears the selection and every IsSelected flag in MyPeople, the displayed list and the
        /// search results. It then notifies, closes the settings panel and recomputes the header
        /// checkbox. With an empty selection getCheckedAllOrNoneContacts returns false in each
        /// branch, so the checkbox ends unchecked.
        /// </summary>
        private void onCancelSelection()
        {
            SelectionContactsExt.Clear();
            if (ViewModelLocator.Instance.ContactsManager.MyPeople != null && ViewModelLocator.Instance.ContactsManager.MyPeople.Count > 0)
                ViewModelLocator.Instance.ContactsManager.MyPeople.ForEach(u => u.IsSelected = false);

            DisplayContactsExt.ForEach(u => u.IsSelected = false);
            this.RaisePropertyChanged("DisplayContactsExt");

            SearchedContactsExt.ForEach(u => u.IsSelected = false);
            RaisePropertyChanged("SearchedContactsExt");
            CMessengerManager.CONTACTSMANAGER_SELECTIONCHANGED.Send();

            ViewModelLocator.Instance.ContactsManager.SettingsManager.Command_CloseSettings.Execute(null);

            IsCheckedAllOrNoneContacts = getCheckedAllOrNoneContacts();
        }

        RelayCommand _command_SelectAllOrNoneContacts;

        public RelayCommand Command_SelectAllOrNoneContacts
        {
            get
            {
                if (_command_SelectAllOrNoneContacts == null)
                    _command_SelectAllOrNoneContacts = new RelayCommand(onSelectAllOrNoneContacts);
                return _command_SelectAllOrNoneContacts;
            }
        }

        /// <summary>
        /// IsCheckedAllOrNoneContacts already holds the new checkbox state from the binding when
        /// this runs. The state is copied onto searched contacts (only during a search) and
        /// displayed contacts. onChangeSelection then rebuilds SelectionContactsExt from those
        /// flags.
        /// </summary>
        private void onSelectAllOrNoneContacts()
        {
            if (IsActiveSearch)
                SearchedContactsExt.ForEach(u => u.IsSelected = IsCheckedAllOrNoneContacts);
            DisplayContactsExt.ForEach(u => u.IsSelected = IsCheckedAllOrNoneContacts);

            RaisePropertyChanged("SelectionContactsExt");
            onChangeSelection();
        }

        private RelayCommand<CDocumentExt> _command_DeleteCallLog;

        public RelayCommand<CDocumentExt> Command_DeleteCallLog
        {
            get
            {
                if (_command_DeleteCallLog == null)
                    _command_DeleteCallLog = new RelayCommand<CDocumentExt>(onDeleteCallLog);
                return _command_DeleteCallLog;
            }
        }

        /// <summary>
        /// Ignores a null document. Otherwise it asks the web service to delete the document for
        /// the current user, then sends REFRESH_CALLLOG with true straight after the call.
        /// </summary>
        private void onDeleteCallLog(CDocumentExt documentExt)
        {
            if (documentExt != null)
            {
                CWebServicesManager.Instance.SocialCollaboration.TWS_DeleteDocument(ViewModelLocator.Instance.Main.MyUser.User.Guid, documentExt.Guid);
                CMessengerManager.REFRESH_CALLLOG.Send(true);
            }
        }

        private RelayCommand<CContactExt> _command_OpenContactFromCall;

        public RelayCommand<CContactExt> Command_OpenContactFromCall
        {
            get
            {
                if (_command_OpenContactFromCall == null)
                    _command_OpenContactFromCall = new RelayCommand<CContactExt>(onOpenContactFromCall);
                return _command_OpenContactFromCall;
            }
        }

        /// <summary>
        /// Opens the contacts manager before selecting the contact. fromCall is false, so the
        /// DisplayContactPanelOnCall setting does not block it and the contact tab is shown rather
        /// than the call log.
        /// </summary>
        private void onOpenContactFromCall(CContactExt contactExt)
        {
            if (contactExt != null)
            {
                ViewModelLocator.Instance.Main.Command_OpenContactsManager.Execute(null);
                setSelectedContactFromCall(contactExt, false);
            }
        }

        private RelayCommand<(object, object)> _command_DropCContactExt;

        public RelayCommand<(object, object)> Command_DropCContactExt
        {
            get
            {
                if (_command_DropCContactExt == null)
                    _command_DropCContactExt = new RelayCommand<(object, object)>(onDropCContactExt);
                return _command_DropCContactExt;
            }
        }

        /// <summary>
        /// Item1 is the drop target and Item2 the dragged contact; anything other than a
        /// CContactExt in Item2 is ignored. The action value is the contact's current default
        /// number, or null. An attendant connection gives ATTENDANT and a queue connection gives
        /// QUEUE, each with the target as Data. Any other target is still sent, with ContactAction
        /// at its default and no Data.
        /// </summary>
        private void onDropCContactExt((object, object) DroppedObject)
        {

            CContactExt _CContactExt = DroppedObject.Item2 as CContactExt;
            if (_CContactExt != null)
            {
                CContactAction _CContactAction = new CContactAction();
                _CContactAction.Value = _CContactExt.CurrentDefaultNumber?.Value;

                //DESTINATION DROPPED
                //It s a CGenericConnection
                CGenericConnection _CGenericConnection = DroppedObject.Item1 as CGenericConnection;
                if (_CGenericConnection != null)
                {
                    _CContactAction.ContactAction = EContactAction.ATTENDANT;
                    _CContactAction.Data = _CGenericConnection;
                }
                else
                {
                    //It s a CGenericQueueConnection
                    CGenericQueueConnection _CGenericQueueConnection = DroppedObject.Item1 as CGenericQueueConnection;
                    if (_CGenericQueueConnection != null)
                    {
                        _CContactAction.ContactAction = EContactAction.QUEUE;
                        _CContactAction.Data  = _CGenericQueueConnection;
                    }
                    
                }
                CMessengerManager.CONTACT_ACTION.Send(_CContactAction);
            }
        }

        /// <summary>
        /// Static, so it is shared by every instance. Cancelling it in
        /// displayContactsBySelectITwsdisplay affects a list load started by any instance.
        /// </summary>
        static CancellationTokenSource src = new CancellationTokenSource();
        /// <summary>
        /// Per-instance flag that is true while a CContactsListExt load is awaited. It decides
        /// whether the previous token gets cancelled.
        /// </summary>
        bool taskRunning = false;
        /// <summary>
        /// Latest sort criteria handed to sortDisplayContactsExt. The debounced tick reads it, so
        /// only the last request in a burst is applied.
        /// </summary>
        List<ESortContact> _eSortsWaiting;

        /// <summary>
        /// SEARCHING is filtered by the ContactsManager search owner and PREFERENCECHANGED by the
        /// "IsLastNameFirst" key, so other searches and preferences do not reach these handlers.
        /// </summary>
        void init()
        {
            CMessengerManager.CONTACTS_UPDATE.Receive(this, u => onContactUpdate(u));
            CMessengerManager.CONTACTSMANAGER_LISTSELECTED.Receive(this, onDisplayContacts);
            CMessengerManager.SEARCHING.Receive(this, ESearchOwner.ContactsManager.ToString(), onSearching);
            CMessengerManager.SEARCH_DISPLAY.Receive(this, u => onDisplaySearch(u));
            CMessengerManager.PREFERENCECHANGED.Receive(this, "IsLastNameFirst", onPreferenceChanged);
            CMessengerManager.CONTACTSMANAGER_ITEMWIDTH.Receive(this, onSetItemWidth);
            CMessengerManager.CONTACTSMANAGER_CHANGEUI.Receive(this, onRefreshItemWidth);
            CMessengerManager.CONTACTSLISTS_ACTION.Receive(this, u => onContactsListsAction(u));
            CMessengerManager.CONVSERSATION_OPEN.Receive(this, u => onConversationUpdate(u));
            CMessengerManager.CONTACTSMANAGER_VIEWCONTACTSELECTED.Receive(this, u => onViewSelectedContactExt(u));
            CMessengerManager.OPEN_CONTACT_IN_NOTES_PAGE.Receive(this, u => onOpenContactInNotesPage(u));
        }

        /// <summary>
        /// Stores the width before recomputing the layout. onRefreshItemWidth stores it again
        /// through refreshItemWidth.
        /// </summary>
        private void onSetItemWidth(NotificationMessage<double> obj)
        {
            ContaimerItemWidth = obj.Content;
            onRefreshItemWidth(obj);
        }

        private void onViewSelectedContactExt(NotificationMessage<CContactExt> obj)
        {
            if (obj != null && obj.Content != null)
            {
                selectedContactExtChanged(obj.Content);
            }
        }

        /// <summary>
        /// Handled like opening from the call log: the contacts manager opens and the contact tab
        /// is shown.
        /// </summary>
        private void onOpenContactInNotesPage(NotificationMessage<CContactExt> obj)
        {
            onOpenContactFromCall(obj.Content);
        }

        /// <summary>
        /// Acts only on established conversations with a first participant. For a single call, if
        /// that person is already viewed, it switches to the call log tab and sends
        /// CONTACTSMANAGER_CONTACTSELECTED; otherwise it selects the participant. For a double
        /// call, it flips to the call log only when the same person is viewed and the log is not
        /// yet shown. In every other case, including the log already being shown, it reselects
        /// through setSelectedContactFromCall. IsDoubleCall makes the two blocks exclusive.
        /// </summary>
        private void onConversationUpdate(NotificationMessage<IConversation> obj)
        {
            try
            {
                if (obj != null)
                {
                    IConversation conversation = obj.Content;
                    if (conversation != null)
                    {
                        if (conversation.IsEstablished && !conversation.IsDoubleCall && conversation.FirstParticipant != null)
                        {
                            if (ViewContact != null && ViewContact.Contact.PersonGuid == obj.Content.FirstParticipant?.Contact.PersonGuid)
                            {
                                ViewContact.SelectCallLog = true;
                                CMessengerManager.CONTACTSMANAGER_CONTACTSELECTED.Send();
                            }
                            else
                            {
                                setSelectedContactFromCall(obj.Content.FirstParticipant);
                            }
                        }

                        if (conversation.IsEstablished && conversation.IsDoubleCall && conversation.FirstParticipant != null)
                        {
                            CContactExt participant = obj.Content.FirstParticipant;

                            if (ViewContact != null && ViewContact.Contact.PersonGuid == participant.Contact.PersonGuid &&  ViewContact.SelectCallLog==false)
                            {
                                ViewContact.SelectCallLog = true;
                            }
                            else
                            {
                                setSelectedContactFromCall(obj.Content.FirstParticipant);
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Stops on a null contact, or for calls when DisplayContactPanelOnCall is off.
        /// SelectedContactExt is looked up by PersonGuid in the displayed list, then in
        /// PeopleManager.GetMyPeople, then fetched with GetPersonAsync, blocking until it returns.
        /// The object passed on is the MyPeople entry when one exists, else the argument. With
        /// fromCall true the call log tab is flagged, with false the contact tab, before
        /// selectedContactExtChanged runs.
        /// </summary>
        private void setSelectedContactFromCall(CContactExt contactExtFromCall, bool fromCall = true)
        {
            if (contactExtFromCall == null || (ViewModelLocator.Parameters.DisplayContactPanelOnCall.TypedValue == false && fromCall == true))
                return;

            lock (DisplayContactsExt)
            {
                SelectedContactExt = DisplayContactsExt.FirstOrDefault(u => u.Contact.PersonGuid == contactExtFromCall.Contact.PersonGuid);
                if (SelectedContactExt == null)
                {
                    SelectedContactExt = CTwsManager.PeopleManager.GetMyPeople().FirstOrDefault(p => p.Contact.PersonGuid == contactExtFromCall.Contact.PersonGuid);
                }
                if (SelectedContactExt == null)
                {
                    SelectedContactExt = Task.Run(async () =>
                    {
                        return await CTwsManager.PeopleManager.GetPersonAsync(contactExtFromCall.Contact.PersonGuid, false);
                    }).Result;
                }
                CContactExt contactExtWithPhoto = ViewModelLocator.Instance.ContactsManager.MyPeople.FirstOrDefault(u => u.Contact.PersonGuid == contactExtFromCall.Contact.PersonGuid);
                if (contactExtWithPhoto == null)
                {
                    contactExtWithPhoto = contactExtFromCall;
                }
                contactExtWithPhoto.SelectContact = false;
                if (fromCall == false || ViewModelLocator.Parameters.DisplayContactPanelOnCall != null && ViewModelLocator.Parameters.DisplayContactPanelOnCall.TypedValue)
                {
                    contactExtWithPhoto.SelectContact = !fromCall;
                    contactExtWithPhoto.SelectCallLog = fromCall;
                    selectedContactExtChanged(contactExtWithPhoto);
                }
            }
        }

        /// <summary>
        /// Order matters: people are refreshed first so the rebuilt list reads up-to-date MyPeople,
        /// and the loading indicator is hidden last.
        /// </summary>
        private async void onContactUpdate(string obj)
        {
            await CTwsManager.PeopleManager.RefreshPeopleAsync();
            await displayContactsBySelectITwsdisplay(ViewModelLocator.Instance.ContactsManager.ListsManager.SelectedTwsViewList);
            await ViewModelLocator.Instance.ContactsManager.HideLoading();
        }

        /// <summary>
        /// Static, so list actions from all instances run one at a time and a state update cannot
        /// interleave with a sort request.
        /// </summary>
        static SemaphoreSlim _semaphoreSlimSort = new SemaphoreSlim(1, 1);

        /// <summary>
        /// CHANGE_STATE copies presences from the local copy of each colleague (IsUser) in the
        /// displayed list and recomputes availability. A missing local person throws, and the
        /// exception is logged. The sort actions only schedule a debounced re-sort with the edited
        /// list's criteria, and only when a list is being edited. The semaphore is released in
        /// finally, whatever the outcome.
        /// </summary>
        private async void onContactsListsAction(NotificationMessage<CContactsListAction> obj)
        {
            try
            {
                await _semaphoreSlimSort.WaitAsync();

                switch (obj.Content.ActionName)
                {
                    case EContactsListAction.CHANGE_STATE:
                        //Mise à jour des état de téléphonie des contacts de mon entreprise
                        foreach (CContactExt contactExt in DisplayContactsExt.Where(c => c.Contact.IsUser))
                        {
                            CContactExt contact = CTwsManager.PeopleManager.GetLocalPerson(contactExt.Contact.PersonGuid);
                            contactExt.Contact.Presences = contact.Contact.Presences;
                            contactExt.IsAvailable = ViewModelLocator.Instance.ContactsManager.PresenceManager.GetAvailabilityByContactExt(contactExt);
                            contactExt.UpdatePresence();
                        }

                        RaisePropertyChanged("DisplayContactsExt");

                        break;

                    case EContactsListAction.SORT_BY_LASTNAME:
                    case EContactsListAction.CALLLOG_SORT:
                    case EContactsListAction.ADD_SORT:
                        if (ViewModelLocator.Instance.ContactsManager.ListsManager.EditContactsList != null)
                        {
                            sortDisplayContactsExt(ViewModelLocator.Instance.ContactsManager.ListsManager.EditContactsList.ContactsList?.SortContact);
                        }

                        break;
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            finally
            {
                _semaphoreSlimSort.Release();
            }
        }

        /// <summary>
        /// Guards only the scheduling in onDisplayContacts. TaskMonitor.Create starts the load, and
        /// the semaphore is released without waiting for it. Overlapping list loads are handled by
        /// the token in displayContactsBySelectITwsdisplay instead.
        /// </summary>
        static SemaphoreSlim _semaphoreSlim = new SemaphoreSlim(1, 1);

        private async void onDisplayContacts(NotificationMessage<ITwsDisplay> obj)
        {
            await _semaphoreSlim.WaitAsync().ConfigureAwait(false);
            try
            {
                // The loading indicator is shown here only outside a search and only when the
                // content is a CContactsList.
                if(IsActiveSearch==false && obj.Content is CContactsList)
                {
                    ViewModelLocator.Instance.ContactsManager.DisplayLoading();

                }

                if (obj != null && obj.Content != null)
                {
                    TaskMonitor.Create(() => displayContactsBySelectITwsdisplay(obj.Content));
                }
                else
                {
                    await ViewModelLocator.Instance.ContactsManager.HideLoading();
                }
            }
            finally
            {
                _semaphoreSlim.Release();
            }
        }

        /// <summary>
        /// With lists displayed, contacts take column 1 with span 2 in standard display or 1
        /// otherwise, and the first column is 250x32. Without lists, they take column 0 with span 3
        /// or 2, and the first column is 45x200. The tile width is then recomputed from the message
        /// width and the displayed count.
        /// </summary>
        private void onRefreshItemWidth(NotificationMessage<double> obj)
        {
            if (ViewModelLocator.Parameters.DisplayLists.TypedValue == true)
            {
                ColcontactsManager_Contacts = 1;
                ColspancontactsManager_Contacts = ViewModelLocator.Instance.ContactsManager.SettingsManager.DisplaySettings == EDisplaySettings.Standard ? 2 : 1;
                FirstColumnWidth = 250;
                FirstColumnHeight = 32;
            }
            else
            {
                FirstColumnWidth = 45;
                FirstColumnHeight = 200;
                ColcontactsManager_Contacts = 0;
                ColspancontactsManager_Contacts = ViewModelLocator.Instance.ContactsManager.SettingsManager.DisplaySettings == EDisplaySettings.Standard ? 3 : 2;
            }

            RaisePropertyChanged("onRefreshItemWidth");
            refreshItemWidth(obj.Content, DisplayContactsExt.Count);
        }

        /// <summary>
        /// A width of zero or less is stored but leaves ItemWidth at its previous value.
        /// </summary>
        private void refreshItemWidth(double w, int countContact)
        {
            ContaimerItemWidth = w;
            if (w > 0)
            {
                ItemWidth = calculateItemWidth(w, countContact);
            }
        }

        double minItemWidth = 250;

        /// <summary>
        /// Count is the displayed count, or the searched count during a search if larger. The
        /// usable width is the container minus 20, at least 1. nb tiles of 250 fit in a row. When
        /// the contacts fill the row, tiles split the row; otherwise they split by count, with 0
        /// treated as 1. The result is clamped to 250..500. For example, 1320 px and 10 contacts
        /// give usable 1300, nb 5, width 260. 1020 px and 2 contacts give 1000/2 = 500.
        /// </summary>
        private double calculateItemWidth(double size, int countContact)
        {
            double containerW = size > 0 ? size : 1;
            double count = countContact;

            if (IsActiveSearch && SearchedContactsExt.Count > count)
                count = SearchedContactsExt.Count;

            double wtoCalculate = containerW - 20;
            if (wtoCalculate < 1)
                wtoCalculate = 1;

            double nb = Math.Floor(wtoCalculate / minItemWidth);

            double maxWidth = minItemWidth * 2;
            double w;
            if (nb <= count)
            {
                w = Math.Floor(wtoCalculate / nb);
            }
            else
            {
                w = Math.Floor(wtoCalculate / (count == 0 ? 1 : count));
            }

            if (w > maxWidth)
                w = maxWidth;
            else if (w < minItemWidth)
                w = minItemWidth;

            return w;
        }

        /// <summary>
        /// Only the naming order changed, so DisplayName is re-raised on displayed and searched
        /// contacts instead of rebuilding the lists.
        /// </summary>
        private void onPreferenceChanged(NotificationMessage<CMiniParameter> obj)
        {
            DisplayContactsExt.ForEach(u => u.RaisePropertyChanged("DisplayName"));
            SearchedContactsExt.ForEach(u => u.RaisePropertyChanged("DisplayName"));
        }

        /// <summary>
        /// The search is active exactly when the text is non-empty. The selected list is rebuilt,
        /// which applies or drops the filter. When the text is cleared, SearchValue is reset on
        /// MyPeople and on the relation-call contacts.
        /// </summary>
        private async void onSearching(NotificationMessage<string> obj)
        {
            CLogger.Trace("onSearching");

            IsActiveSearch = !string.IsNullOrEmpty(obj.Content);
            ViewModelLocator.Instance.ContactsManager.DisplayLoading();

            if (ViewModelLocator.Instance.ContactsManager.ListsManager.SelectedTwsViewList != null)
                await displayContactsBySelectITwsdisplay(ViewModelLocator.Instance.ContactsManager.ListsManager.SelectedTwsViewList);

            if (IsActiveSearch == false)
                resetSearchValue(ViewModelLocator.Instance.ContactsManager.MyPeople);
        }

        private async void onDisplaySearch(NotificationMessage<ObservableCollection<CContactExt>> obj)
        {
            TWS_Logger.CLogger.Trace("onDisplaySearch");

            // Kept in a field, so the last result received stays available after it is displayed.
            _resultSearch = obj.Content;
            await displayContactFromSearch(_resultSearch);
        }

        /// <summary>
        /// Marks each result as selected when its PersonGuid is in the selection. It then keeps
        /// only results not already in the displayed list. If _displayContactsExt is null, no
        /// result is kept. When every result was filtered out, the header shows a "no other result"
        /// message, and the survivors replace SearchedContactsExt.
        /// </summary>
        private async Task displayContactFromSearch(ObservableCollection<CContactExt> resultSearchContactsExt)
        {
            ObservableCollection<CContactExt> contactsExt = new ObservableCollection<CContactExt>();
            foreach (CContactExt contact in resultSearchContactsExt)
            {
                if (_selectionContactsExt != null && _selectionContactsExt.FirstOrDefault(u => u.Contact.PersonGuid == contact.Contact.PersonGuid) != null)
                {
                    contact.IsSelected = true;
                }

                //The search did not check if already Display then we verify now
                if (_displayContactsExt != null && _displayContactsExt.FirstOrDefault(u => u.Contact.PersonGuid == contact.Contact.PersonGuid) == null)
                {
                    contactsExt.Add(contact);
                }
            }

            if (contactsExt.Count == 0 && resultSearchContactsExt.Count > 0)
                 await ViewModelLocator.Instance.ContactsManager.HeaderManager.DisplayMessageSearch("Pas d'autre résultat dans les bases de données");

            await refreshSearchedContactsExt(contactsExt);
        }

        /// <summary>
        /// Case-insensitive substring match on display name, company, or any phone value. For
        /// example, "dup" matches a contact named "Dupont" or a company "Dupuis SA". Matching
        /// contacts get SearchValue set to the text. Any exception, such as from a null text or a
        /// null source, is logged, and null is returned.
        /// </summary>
        private ObservableCollection<CContactExt> getFilteredContacts(ObservableCollection<CContactExt> contacts, string searchText)
        {
            ObservableCollection<CContactExt> contactsFiltered = null;
            try
            {
                contactsFiltered = contacts.Where(u =>
                (!string.IsNullOrEmpty(u.DisplayName) && u.DisplayName.ToLower().Contains(searchText.ToLower())) //Nom du contact
                || (!string.IsNullOrEmpty(u.Contact.Company) && u.Contact.Company.ToLower().Contains(searchText.ToLower())) //Nom de la société du contact
                || u.Contact.Phones.FirstOrDefault(p => !string.IsNullOrEmpty(p.Value) && p.Value.ToLower().Contains(searchText.ToLower())) != null   //Numéro de téléphone du contact
                   ).ToObservableCollection();

                updateSearchValue(searchText, contactsFiltered);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

            return contactsFiltered;
        }

        /// <summary>
        /// Sets the same text on each contact; an empty string is used to clear the marker.
        /// </summary>
        private void updateSearchValue(string searchText, ObservableCollection<CContactExt> contactsFiltered)
        {
            contactsFiltered.ForEach(u => u.SearchValue = searchText);
        }

        /// <summary>
        /// MyPeople is always reset. The relation-call contacts are reset only when that collection
        /// exists and is not empty.
        /// </summary>
        private void resetSearchValue(ObservableCollection<CContactExt> contacts)
        {
            updateSearchValue(string.Empty, contacts);

            if (ViewModelLocator.Instance.ContactsManager.RelationsCallsManager.ContactsRelationsCalls != null && ViewModelLocator.Instance.ContactsManager.RelationsCallsManager.ContactsRelationsCalls.Count > 0)
                updateSearchValue(string.Empty, ViewModelLocator.Instance.ContactsManager.RelationsCallsManager.ContactsRelationsCalls);
        }

        /// <summary>
        /// For a public list whose own Guid differs from its PublicIdentifier, it first checks that
        /// a public list with that identifier still exists. If none does, it shows a closable
        /// 30-second popup naming the list and its owner, calls ChangeContactsListPublic and
        /// refreshes the lists. The display then continues. Dispatch uses the exact runtime type
        /// name, so only CContactsListExt and CSelectionExt are handled and other types, subclasses
        /// included, do nothing.
        /// </summary>
        private async Task displayContactsBySelectITwsdisplay(ITwsDisplay obj)
        {
            if (obj is CContactsListExt cContactsLists && cContactsLists.IsPublic && cContactsLists.ContactsList.Guid != cContactsLists.ContactsList.PublicIdentifier)
            {
                CContactsList cContactsListPublic = (await CWebServicesManager.Instance.User.TWS_GetPublicContactsListsAsync(ViewModelLocator.CurrentUser.Token.Guid)).FirstOrDefault(l => l.Guid == cContactsLists.ContactsList.PublicIdentifier);

                if (cContactsListPublic == null)
                {
                    CNotificationGeneric cNotification = new CNotificationGeneric()
                    {
                        Id = "PopupListeSupprimee",
                        Title = string.Format(TWS_Localizing.Languages.Language.DeletedList, cContactsLists.ContactsList.Name) ?? "",
                        Message = string.Format(TWS_Localizing.Languages.Language.DeletedList, cContactsLists.ContactsList.Name + " (" + cContactsLists.ContactsList.OwnerFirstname + " " + cContactsLists.ContactsList.OwnerLastname + ")") ?? "",
                        CanManualClose = true,
                        OpeningTime = 30
                    };

                    CMessengerManager.OPEN_POPUP.Send(cNotification);

                    ViewModelLocator.Instance.ContactsManager.ListsManager.ChangeContactsListPublic(cContactsLists);
                    await CTwsManager.PeopleManager.RefreshListsAsync();
                }
            }

            // A null target only hides the loading indicator; nothing is displayed.
            if (obj == null)
            {
                await ViewModelLocator.Instance.ContactsManager.HideLoading();
                return;
            }

            try
            {
                switch (obj.GetType().Name)
                {
                    case "CContactsListExt":
                        //Something is running
                        if (taskRunning)
                        {
                            // A newer list load cancels the token of the one still running and
                            // starts a fresh source. The older load checks the token before
                            // setting the title and before refreshing the list, so it stops there.
                            src.Cancel();
                            src = new CancellationTokenSource();
                        }

                        CancellationToken ct = src.Token;
                        // The registered callback writes a console line when this load's token is
                        // cancelled.
                        ct.Register(() =>

                        {
                            Console.WriteLine("annulation des Tasks");
                        });

                        taskRunning = true;

                        await ViewModelLocator.Instance.ContactsManager.DisplayLoading();

                        // The load runs on the thread pool with the token, and the indicator is
                        // hidden only after it is awaited.
                        Task t = Task.Run(async () => await displayContactFromCContactsListExt((CContactsListExt)obj, ct), ct);

                        await t;
                        taskRunning = false;
                        await ViewModelLocator.Instance.ContactsManager.HideLoading();

                        Console.WriteLine("Canceled: {0} . Finished: {1} . Error: {2}", t.IsCanceled, t.IsCompleted, t.IsFaulted);
                        break;

                    case "CSelectionExt":
                        await displayContactFromSelection((CSelectionExt)obj);
                        break;
                }
            }
            catch (Exception exc)
            {
                CLogger.Error(exc);
            }
        }

        /// <summary>
        /// Process selection
        /// </summary>
        private async Task displayContactFromSelection(CSelectionExt obj)
        {
            // The selection's name becomes the title. The "my selection" entry shows the user's
            // selection with the default sort. Any other selection shows relation-call contacts
            // sorted by CALL. During a search, both are filtered through getFilteredContacts.
            NameFilteredContactsList = obj.Name;

            ObservableCollection<CContactExt> contactsExt;

            if (obj.Name == Language.MySelection)
            {
                //Search on SelectionContactExt
                contactsExt = getSelectionContactsExt();
                await refreshDisplayContactsExt(contactsExt, GetDefaultSort());
                return;
            }

            contactsExt = getRelationsCallsContactsExt();
            await refreshDisplayContactsExt(contactsExt, new List<ESortContact>() { ESortContact.CALL });
        }

        /// <summary>
        /// During a search, returns a filtered copy, which may be null on error; otherwise it
        /// returns the manager's collection itself.
        /// </summary>
        private ObservableCollection<CContactExt> getRelationsCallsContactsExt()
        {
            ObservableCollection<CContactExt>  contactsExt;
            if (IsActiveSearch)
            {
                contactsExt = getFilteredContacts(ViewModelLocator.Instance.ContactsManager.RelationsCallsManager.ContactsRelationsCalls, ViewModelLocator.Instance.ContactsManager.HeaderManager.Search.ValueToSearch);
            }
            else
            {
                contactsExt = ViewModelLocator.Instance.ContactsManager.RelationsCallsManager.ContactsRelationsCalls;
            }

            return contactsExt;
        }

        /// <summary>
        /// The search branch filters the backing field, which may still be null. The other branch
        /// goes through the getter, which creates and subscribes the collection.
        /// </summary>
        private ObservableCollection<CContactExt> getSelectionContactsExt()
        {
            ObservableCollection<CContactExt> contactsExt;
            if (IsActiveSearch)
            {
                contactsExt = getFilteredContacts(_selectionContactsExt, ViewModelLocator.Instance.ContactsManager.HeaderManager.Search.ValueToSearch);
            }
            else
            {
                contactsExt = SelectionContactsExt;
            }

            return contactsExt;
        }

        /// <summary>
        /// Clears the display at once, then polls every 250 ms until ContactsManager.IsInit. The
        /// source follows the list type: the whole directory (the MyPeople collection itself),
        /// colleagues only, relation calls, another user's public list, a favorite directory
        /// fetched from the server, or MyPeople entries tagged with this list's Guid. During a
        /// search, non-matching contacts stay in the list but are disabled. Directories and the
        /// main directory sort by last name, and other lists use their own sort.
        /// </summary>
        private async Task displayContactFromCContactsListExt(CContactsListExt contactsList, CancellationToken ct)
        {
            try
            {
                DisplayContactsExt = new ObservableCollection<CContactExt>();
                
                while (ViewModelLocator.Instance.ContactsManager.IsInit == false)
                {
                    await Task.Delay(250);
                }

                if (ct.IsCancellationRequested == false)
                    NameFilteredContactsList = contactsList.ContactsList.Name == null ? "" : contactsList.ContactsList.Name.ToUpper();

                ObservableCollection<CContactExt> contactsExt = new ObservableCollection<CContactExt>();
                if (contactsList.ContactsList.Type == ETypeList.CONTACTS_ANNUAIRE)
                {
                    contactsExt = ViewModelLocator.Instance.ContactsManager.MyPeople;
                }
                else if (contactsList.ContactsList.Type == ETypeList.COLLEAGUES)
                {
                    contactsExt = ViewModelLocator.Instance.ContactsManager.MyPeople.Where(p => p.Contact.IsUser).ToObservableCollection();
                }
                else if (contactsList.ContactsList.Type == ETypeList.CALLLOGSTOCONTACTS)
                {
                    contactsExt = ViewModelLocator.Instance.ContactsManager.RelationsCallsManager.ContactsRelationsCalls;

                }
                //Cas des listes publiques définies par l'utilisateur
                else if (contactsList.IsPublic && !contactsList.IsMine)
                {
                    ObservableCollection<CContactExt> peopleExt = await CTwsManager.PeopleManager.GetPeopleByPublicListAsync(contactsList.Guid);
                    // When a selection exists, a person already selected is represented by the
                    // selection's object, so their checked state carries into this public list.
                    if (SelectionContactsExt != null && SelectionContactsExt.Count > 0)
                    {
                        foreach (CContactExt contactExt in peopleExt)
                        {
                            if (contactExt != null)
                            {
                                CContactExt contactExtExist = SelectionContactsExt.FirstOrDefault(u => u.Contact.PersonGuid == contactExt.Contact.PersonGuid);

                                if (contactExtExist == null)
                                {
                                    //Si il n'est pas dans la selection, on l'ajoute
                                    contactsExt.Add(contactExt);
                                }
                                else
                                {
                                    contactsExt.Add(contactExtExist);
                                }
                            }
                        }
                    }
                    else
                        contactsExt.AddRange(peopleExt);
                }
                else if (ViewModelLocator.Instance.ContactsManager.ListsManager.FavoriteDirectories.Select(dir => dir.Guid).Contains(contactsList.Guid))
                {
                    contactsExt = await CTwsManager.PeopleManager.GetPeopleByDirectoryAsync(contactsList.Guid);
                }
                else
                {
                    contactsExt = ViewModelLocator.Instance.ContactsManager.MyPeople.Where(u => u.Contact.PersonalInfos.ContactsListsGuids.Contains(contactsList.ContactsList.Guid)).ToObservableCollection();
                }

                //Filtered by searchValue
                if (IsActiveSearch && ViewModelLocator.Instance.ContactsManager.HeaderManager.Search.ValueToSearch != null)
                {
                    var searchResult = getFilteredContacts(contactsExt, ViewModelLocator.Instance.ContactsManager.HeaderManager.Search.ValueToSearch);

                    // Every contact is disabled first, then those in the search result are enabled
                    // again. Searching greys out the rest instead of hiding it.
                    contactsExt.AsParallel().ForAll(c => c.IsEnabled = false);
                    contactsExt.Where(c => searchResult.Contains(c)).AsParallel().ForAll(c => c.IsEnabled = true);
                }
                else
                {
                    contactsExt.AsParallel().ForAll(c => c.IsEnabled = true);
                }

                List<ESortContact> eSorts = new List<ESortContact>();
                if (contactsList.IsDirectory || contactsList.ContactsList.Type == ETypeList.CONTACTS_ANNUAIRE)
                {
                    eSorts.Add(ESortContact.LASTNAME);
                }
                else
                    eSorts = contactsList.ContactsList.SortContact;

                if (ct.IsCancellationRequested == false)
                    await refreshDisplayContactsExt(contactsExt, eSorts);
            }
            catch (Exception ex)
            {
                CLogger.Error("Impossible de recupérer les contacts de la liste " + contactsList.ContactsList.Name + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Re-points SelectedContactExt to the displayed item with the viewed person's PersonGuid
        /// when it differs. It becomes null when that person is not in the displayed list.
        /// </summary>
        private void selectModifiedContact()
        {
            if (ViewContact != null)
            {
                if (SelectedContactExt == null || SelectedContactExt.Contact.PersonGuid != ViewContact.Contact.PersonGuid)
                {
                    SelectedContactExt = DisplayContactsExt.FirstOrDefault(u => u.Contact.PersonGuid == ViewContact.Contact.PersonGuid);
                }
            }
        }

        /// <summary>
        /// True only when the selection is not empty and contains, by PersonGuid, every searched
        /// contact during a search and every displayed contact. Both checks return false early when
        /// the selection is smaller than SearchedContactsExt. For example, with display {A,B}, no
        /// search, and an empty search list, selection {A,B} gives true and {A} gives false.
        /// </summary>
        private bool getCheckedAllOrNoneContacts()
        {
            if (IsActiveSearch)
            {
                if (SelectionContactsExt.Count >= SearchedContactsExt.Count)
                {
                    foreach (CContactExt contactExt in SearchedContactsExt)
                    {
                        //one loop
                        if (SelectionContactsExt.FirstOrDefault(c => c.Contact.PersonGuid == contactExt.Contact.PersonGuid) == null)
                            return false;
                    }
                }
                else
                    return false;
            }

            //foreach loop
            if (SelectionContactsExt.Count >= SearchedContactsExt.Count)
            {
                foreach (CContactExt contactExt in DisplayContactsExt)
                {
                    //one loop
                    if (SelectionContactsExt.FirstOrDefault(c => c.Contact.PersonGuid == contactExt.Contact.PersonGuid) == null)
                        return false;
                }
            }
            else
                return false;

            return SelectionContactsExt.Count > 0;
        }

        private async Task setNumbersOfContacts(int count)
        {
            // The label is set through the UI dispatcher. Only counts above 1 take the plural: 0
            // gives "0 contact", 1 gives "1 contact", 5 gives "5 contacts".
            await GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUiAsync(() =>
            {
                NumberOfContacts = (count > 1 ? (count.ToString() + " contacts") : (count.ToString() + " contact"));
            });
        }

        /// <summary>
        /// A null contact only clears the view and closes the settings panel. Otherwise it aligns
        /// SelectedContactExt with the displayed item for that person when a different person was
        /// selected. It then sends CONTACTSMANAGER_CONTACTSELECTED and loads the person's editable
        /// contacts. Documents are dropped for the current user's own person. For others, they are
        /// created, or switched to the new person after saving the first editing document that has
        /// an open child with text, and then refreshed.
        /// </summary>
        private async void selectedContactExtChanged(CContactExt contactExt)
        {
            ViewContact = contactExt;
            if (contactExt != null)
            {
                if (SelectedContactExt != null && SelectedContactExt.Contact != null && SelectedContactExt.Contact.PersonGuid != contactExt.Contact.PersonGuid)
                {
                    SelectedContactExt = DisplayContactsExt.FirstOrDefault(u => u.Contact.PersonGuid == contactExt.Contact.PersonGuid);
                }

                CMessengerManager.CONTACTSMANAGER_CONTACTSELECTED.Send();
                await loadContactsFromPerson(contactExt.Contact.PersonGuid, contactExt.Contact.IsUser);

                if (ViewModelLocator.Instance.Main.MyUser.User.PersonGuid != contactExt.Contact.PersonGuid)
                {
                    if (DocumentsViewContact == null)
                    {
                        DocumentsViewContact = new CDocuments(contactExt.Contact.PersonGuid);
                    }
                    else if (DocumentsViewContact.CurrentPersonGuid != contactExt.Contact.PersonGuid)
                    {
                        if (DocumentsViewContact.CurrentsDocumentsExtEditing.Count > 0)
                        {
                            Func<CDocumentExt, bool> hasOpenText = d => d.Document.IsOpen && d.Document.ChildDocuments != null && d.Document.ChildDocuments.FirstOrDefault(u => u.IsOpen && !string.IsNullOrWhiteSpace(u.Text)) != null;
                            CDocumentExt documentToSave = DocumentsViewContact.CurrentsDocumentsExtEditing.FirstOrDefault(hasOpenText);
                            if (documentToSave != null)
                            {
                                DocumentsViewContact.Command_SaveDocument.Execute(documentToSave);
                            }
                        }

                        DocumentsViewContact.CurrentPersonGuid = contactExt.Contact.PersonGuid;
                    }
                }
                else
                {
                    DocumentsViewContact = null;
                }

                DocumentsViewContact?.CommandRefresh.Execute(default(ELoadingAction));
            }
            else
            {
                ViewModelLocator.Instance.ContactsManager.SettingsManager.Command_CloseSettings.Execute(null);
            }
        }

        private async Task loadContactsFromPerson(string personGuid, bool isUser)
        {
            // The whole load runs through the UI dispatcher, because it clears and fills a
            // collection bound to the view.
            await GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUiAsync(async () =>
            {
                try
                {
                    ObservableCollection<CContactExt> contactsOfPerson = await CTwsManager.PeopleManager.GetContactsByPersonAsync(personGuid);
                    EditableContactsOfSelectedPerson.Clear();
                    foreach (CContactExt contact in contactsOfPerson)
                    {
                        // Only contacts whose directory is a favorite directory are kept, and that
                        // directory's name is appended to the contact's
                        // MergedInfos.DirectoriesNames.
                        CDirectory directory = ViewModelLocator.Instance.ContactsManager.ListsManager.FavoriteDirectories.FirstOrDefault(u => u.Guid == contact.Contact.DirectoryInfos.DirectoryGuid);
                        if (directory != null)
                        {
                            contact.Contact.MergedInfos.DirectoriesNames.Add(directory.Name);
                            EditableContactsOfSelectedPerson.Add(contact);
                        }
                    }
                }
                catch (Exception ex)
                {
                    EditableContactsOfSelectedPerson = null;
                    CLogger.Error(ex);
                }
                finally
                {
                    // Raised in finally so the view and CanEditSeveralContacts refresh after
                    // success or failure alike.
                    RaisePropertyChanged("EditableContactsOfSelectedPerson");
                    RaisePropertyChanged("CanEditSeveralContacts");
                }
            });
        }

        System.Timers.Timer _timerToSortDisplayContactsExt;

        /// <summary>
        /// Exposes the backing field, not the getter, so it is null until DisplayContactsExt is
        /// first read or assigned. It is raised after each refreshDisplayContactsExt.
        /// </summary>
        public IReadOnlyCollection<CContactExt> MobileDisplayContactsExt => _displayContactsExt;

        /// <summary>
        /// Each call stores the latest criteria and restarts a 250 ms timer. Several requests
        /// within 250 ms therefore produce one sort using the last criteria. The timer is created
        /// on first use.
        /// </summary>
        private void sortDisplayContactsExt(List<ESortContact> eSorts)
        {
            if (_timerToSortDisplayContactsExt == null)
            {
                _timerToSortDisplayContactsExt = new System.Timers.Timer();
                _timerToSortDisplayContactsExt.Interval = 250;
                _timerToSortDisplayContactsExt.Elapsed += ontimerToSortDisplayContactsExt_Tick;
            }
            _eSortsWaiting = eSorts;
            _timerToSortDisplayContactsExt.Stop();
            _timerToSortDisplayContactsExt.Start();
        }

        /// <summary>
        /// System.Timers.Timer repeats by default, so it is stopped first to make each request sort
        /// once. Elapsed is raised off the UI thread, so the reorder is marshalled through the
        /// dispatcher. The previous SelectedContactExt of ContactsManager.ContactsManager is
        /// reassigned after the collection is replaced.
        /// </summary>
        private async void ontimerToSortDisplayContactsExt_Tick(object sender, ElapsedEventArgs e)
        {
            _timerToSortDisplayContactsExt.Stop();

            await GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUiAsync(() =>
            {
                try
                {
                    CLogger.Debug("Sort Contacts");
                    CContactExt oldContactExt = null;
                    if (ViewModelLocator.Instance.ContactsManager.ContactsManager.SelectedContactExt != null)
                        oldContactExt = ViewModelLocator.Instance.ContactsManager.ContactsManager.SelectedContactExt;

                    DisplayContactsExt = DisplayContactsExt.OrderBy(c => c
                    , new CompareContactExt(_eSortsWaiting)).ToObservableCollection();

                    if (oldContactExt != null)
                        ViewModelLocator.Instance.ContactsManager.ContactsManager.SelectedContactExt = oldContactExt;
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                }
            });
        }

        /// <summary>
        /// Static, so display refreshes from all instances are applied one at a time.
        /// </summary>
        static SemaphoreSlim _refreshDisplayContactsExtSemaphoreSlim = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Sorting and assignment run on the UI dispatcher. extraActionOnDisplay is chained with
        /// ContinueWith, and awaiting that returns once its async body reaches its first await, so
        /// the semaphore may be released before the extra actions finish. The count passed on is
        /// the full source count, including contacts disabled by a search.
        /// </summary>
        private async Task refreshDisplayContactsExt(ObservableCollection<CContactExt> contactsExt, List<ESortContact> eSorts)
        {
            try
            {
                await _refreshDisplayContactsExtSemaphoreSlim.WaitAsync();

                await GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUiAsync(() =>
                {
                    DisplayContactsExt = contactsExt.OrderBy(c => c
                 , new CompareContactExt(eSorts)).ToObservableCollection();
                }).ContinueWith(async u =>
                {
                    await extraActionOnDisplay(eSorts, contactsExt.Count);
                });
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            finally
            {
                _refreshDisplayContactsExtSemaphoreSlim.Release();
                RaisePropertyChanged(nameof(MobileDisplayContactsExt));
            }
        }

        /// <summary>
        /// Returns CHANGE_STATE then LASTNAME, or only LASTNAME when running as smart attendant.
        /// </summary>
        public List<ESortContact> GetDefaultSort()
        {
            List<ESortContact> eSorts = new List<ESortContact>();

            if(!ViewModelLocator.IsSmartAttendant)
            {
                eSorts.Add(ESortContact.CHANGE_STATE);
            } 

            eSorts.Add(ESortContact.LASTNAME);

            return eSorts;
        }

        /// <summary>
        /// After a refresh it updates the count label and unloads any pending editor, clearing the
        /// field without an EditContact notification. It then re-points the selection to the viewed
        /// contact and raises DisplayContactsExt.
        /// </summary>
        private async Task extraActionOnDisplay(List<ESortContact> eSorts, int countContact)
        {
            await setNumbersOfContacts(countContact);
            if (_editContact != null)
            {
                _editContact.UnLoaded();
                _editContact = null;
            }
            selectModifiedContact();
            RaisePropertyChanged("DisplayContactsExt");
        }

        /// <summary>
        /// Action on UI display
        /// </summary>
        private async Task removeContactOfDisplayCollection(ObservableCollection<CContactExt> displayCollection, CContactExt contact)
        {
            // The removal runs through IDispatcherHelper, so the collection change is raised on
            // the UI thread.
            await GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUiAsync(() =>
            {
                displayCollection.Remove(contact);
            });
        }

        /// <summary>
        /// Action on UI display
        /// </summary>
        private async Task addContactToDisplayCollection(ObservableCollection<CContactExt> displayCollection, CContactExt contact)
        {
            // The insertion runs through IDispatcherHelper, so the collection change is raised on
            // the UI thread.
            await GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUiAsync(() =>
            {
                displayCollection.Add(contact);
            });
        }

        /// <summary>
        /// Replaces the extra search hits after computing each hit's availability. The count label
        /// covers the displayed and searched contacts together, for example 12 + 3 gives "15
        /// contacts". The loading indicator is hidden last.
        /// </summary>
        private async Task refreshSearchedContactsExt(ObservableCollection<CContactExt> contactsExt)
        {
            if (SearchedContactsExt.Count > 0)
                SearchedContactsExt.Clear();

            foreach (CContactExt contactExt in contactsExt)
            {
                contactExt.IsAvailable = ViewModelLocator.Instance.ContactsManager.PresenceManager.GetAvailabilityByContactExt(contactExt);
            }

            SearchedContactsExt.AddRange(contactsExt);

            await setNumbersOfContacts(DisplayContactsExt.Count + SearchedContactsExt.Count);

            await ViewModelLocator.Instance.ContactsManager.HideLoading();
        }
    }
}
