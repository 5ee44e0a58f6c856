/*
 * A view model for the contact edit form. The constructor either clones a contact that belongs to
 * a favorite directory or builds a new CContact from part of the source, and in both cases it sets
 * the type to MyPerson. Name and company setters, phone edits, directory changes and the
 * RAISE_CANSAVECONTACT message all recompute CanSaveContact through canSaveContact. Saving writes
 * the directory, the chosen lists and normalized phone keys into the contact. A contact without a
 * guid is saved once to get one, a pending picture is uploaded under that guid, and then the full
 * save runs and the selected list is refreshed. UnLoaded releases the messenger registration that
 * the constructor takes.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using DorsaLix;
using ZenvoTec;
using System;
using System.Collections.ObjectModel;
using RaldaNo;
using ZenvoTec.Tools;
using System.Linq;
using TWS_Logger;
using BrideNor;
using TWS_Manager;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using ZenvoTec.Extensions;
using ZenvoTec.Messenger;
using ZenvoTec.Enums;
using System.ComponentModel;

namespace DaldaLia.ViewModels.Contacts
{
    public class CEditContact : ViewModelBase, IDataErrorInfo
    {
        /// <summary>
        /// Gates the IDataErrorInfo indexer: until it is true the indexer reports no error. Only
        /// raiseCanSaveContact sets it, and the constructor reaches that through the
        /// CanChangePicture setter.
        /// </summary>
        private bool _isDirty;
        private bool _isNewContact;
        /// <summary>
        /// Set in the constructor to the inverse of the source contact's IsUser flag.
        /// </summary>
        private bool _canChangePicture;
        private readonly List<string> _labels = new List<string>();
        /// <summary>
        /// Null means "not chosen", and the SelectedFavoriteDirectory getter then falls back to the
        /// first favorite directory without storing it.
        /// </summary>
        private CDirectory _selectedFavoriteDirectory;
        /// <summary>
        /// Built lazily once by ContactsListsLight, so later changes to the manager's lists are not
        /// reflected in this edit session.
        /// </summary>
        private ObservableCollection<CContactsListLigth> _contactsListsLight;
        /// <summary>
        /// Picture picked through Command_SetContactPicture; it stays local until onSaveContact
        /// uploads it.
        /// </summary>
        private CContactPictureExt _pictureExt;
        private CContactExt _contactExt;
        private RelayCommand<string> _command_AddContactInfo;
        private RelayCommand<CContactInfo> _command_DeleteContactInfo;
        private RelayCommand _command_SaveContact;
        private RelayCommand _command_CancelEditContact;
        private RelayCommand<CContactPictureExt> _command_SetContactPicture;
        /// <summary>
        /// Cached result of canSaveContact, exposed for binding through CanSaveContact.
        /// </summary>
        private bool _canSaveContact;

        public CContactExt ContactExt
        {
            get
            {
                return _contactExt;
            }
            set
            {
                _contactExt = value;
                RaisePropertyChanged(nameof(ContactExt));
            }
        }

        #region Lists
        /// <summary>
        /// On first read, creates one entry per list the user can add contacts to and preselects
        /// the lists that getListGuidOfThePerson returns. For example, with addable lists A, B and
        /// C and a person already in A and C, entries A and C start selected. A null guid list
        /// leaves every entry unselected.
        /// </summary>
        public ObservableCollection<CContactsListLigth> ContactsListsLight
        {
            get
            {
                if (_contactsListsLight == null)
                {
                    _contactsListsLight = new ObservableCollection<CContactsListLigth>();

                    List<String> ListGuidsOfThePerson = getListGuidOfThePerson();
                    foreach (var list in ViewModelLocator.Instance.ContactsManager.ListsManager.MyListsCanAddContacts)
                    {
                        _contactsListsLight.Add(new CContactsListLigth() { Guid = list.Guid, Name = list.ContactsList.Name, IsSelected = ListGuidsOfThePerson != null && ListGuidsOfThePerson.Contains(list.Guid) });
                    }

                }
                return _contactsListsLight;
            }
        }

        /// <summary>
        /// A contact with no PersonGuid gets the currently viewed list preselected, but only when
        /// that list is a CContactsListExt whose type is not Public. Otherwise the first entry in
        /// MyPeople with the same PersonGuid supplies its ContactsListsGuids. The result is null
        /// when nothing matches or PersonalInfos is null.
        /// </summary>
        private List<string> getListGuidOfThePerson()
        {
            List<string> ListsGuids = null;
            if (string.IsNullOrEmpty(ContactExt.Contact.PersonGuid))
            {
                var PrivateListSelected = ViewModelLocator.Instance.ContactsManager.ListsManager.SelectedTwsViewList as CContactsListExt;
                if (PrivateListSelected != null && PrivateListSelected.ContactsList.Type != ETypeList.Public)
                {
                    ListsGuids = new List<string>();
                    ListsGuids.Add(PrivateListSelected.Guid);
                }
            }
            else
            {
                CContactExt person = null;
                person = ViewModelLocator.Instance.ContactsManager.MyPeople.FirstOrDefault(u => u.Contact.PersonGuid == ContactExt.Contact.PersonGuid);
                if (person != null)
                    ListsGuids = person.Contact.PersonalInfos?.ContactsListsGuids;
            }
            return ListsGuids;
        }
        #endregion

        #region Directories

        public ObservableCollection<CDirectory> FavoriteDirectories
        {
            get
            {
                return ViewModelLocator.Instance.ContactsManager.ListsManager.FavoriteDirectories;
            }
        }

        /// <summary>
        /// A new collection is built on every read, sorted by label. It is null only when there is
        /// no directory at all, since SelectedFavoriteDirectory falls back to the first favorite.
        /// </summary>
        public ObservableCollection<CContactInfo> PrivatePhonesList
        {
            get
            {
                if (SelectedFavoriteDirectory != null)
                    return SelectedFavoriteDirectory.Fields.Phones.OrderBy(u => u.Label).ToObservableCollection();
                return null;
            }
        }

        /// <summary>
        /// The phone labels of the directory in descending order. changeFieldPhones checks each
        /// contact phone label against this list.
        /// </summary>
        public ObservableCollection<string> FieldsPhonesList
        {
            get
            {
                if (SelectedFavoriteDirectory != null)
                    return SelectedFavoriteDirectory.Fields.Phones.OrderByDescending(u => u.Label).Select(u => u.Label).ToObservableCollection();
                return null;
            }
        }

        /// <summary>
        /// Distinct, sorted custom labels with empty and "[Custom]" entries removed, and "[Custom]"
        /// always appended last, even with no directory. For example, labels Zip, Age, Zip and
        /// [Custom] give Age, Zip, [Custom].
        /// </summary>
        public ObservableCollection<string> FieldsCustomsList
        {
            get
            {
                ObservableCollection<string> list = new ObservableCollection<string>();
                if (SelectedFavoriteDirectory != null)
                {
                    List<string> listLabel = SelectedFavoriteDirectory.Fields.Customs.Where(u => !string.IsNullOrEmpty(u.Label) && u.Label != "[Custom]").Select(u => u.Label).ToList();
                    list.AddRange(listLabel.Distinct().OrderBy(u => u).ToObservableCollection());

                }
                list.Add("[Custom]");
                return (list);
            }
        }


        /// <summary>
        /// The setter remaps phone and custom labels to the new directory before notifying the
        /// view.
        /// </summary>
        public CDirectory SelectedFavoriteDirectory
        {
            get
            {
                if (_selectedFavoriteDirectory == null)
                    return FavoriteDirectories.FirstOrDefault();
                return _selectedFavoriteDirectory;
            }
            set
            {
                _selectedFavoriteDirectory = value;
                changeFields();
                RaisePropertyChanged(nameof(SelectedFavoriteDirectory));
            }
        }

        private void changeFields()
        {
            changeFieldPhones();
            changeFieldCustoms();
        }

        /// <summary>
        /// Any phone whose label is not offered by the current directory is reset to "[Work]",
        /// whether or not that directory offers "[Work]". FieldsPhonesList is rebuilt for each
        /// phone. Afterwards the save state is recomputed.
        /// </summary>
        private void changeFieldPhones()
        {
            foreach (CContactInfo info in ContactExt.Contact.Phones)
            {
                if (!FieldsPhonesList.Contains(info.Label))
                {
                    info.Label = "[Work]";
                }
            }
            oncanSaveContact();
        }

        #endregion Directories

        #region Properties
        public string Error { get; set; }

        /// <summary>
        /// Firstname, Lastname and Company write straight into ContactExt.Contact, which the
        /// constructor replaced with a clone or a new contact. Each setter recomputes
        /// CanSaveContact before raising its own change.
        /// </summary>
        public string Firstname
        {
            get
            {
                return ContactExt.Contact.Firstname;
            }
            set
            {
                ContactExt.Contact.Firstname = value;
                oncanSaveContact();
                RaisePropertyChanged(nameof(Firstname));
            }
        }

        public string Lastname
        {
            get
            {
                return ContactExt.Contact.Lastname;

            }
            set
            {
                ContactExt.Contact.Lastname = value;
                oncanSaveContact();
                RaisePropertyChanged(nameof(Lastname));
            }
        }

        public string Company
        {
            get
            {
                return ContactExt.Contact.Company;
            }
            set
            {
                ContactExt.Contact.Company = value;
                oncanSaveContact();
                RaisePropertyChanged(nameof(Company));
            }
        }

        public RelayCommand<string> Command_AddContactInfo
        {
            get
            {
                if (_command_AddContactInfo == null)
                {
                    _command_AddContactInfo = new RelayCommand<string>(onAddContactInfo);
                }
                return _command_AddContactInfo;
            }
        }

        /// <summary>
        /// The parameter selects the collection, and the collection is created if it is null. A new
        /// phone takes the key and label of the first directory phone whose key starts with "work"
        /// in any case; with none, it gets key "0" and an empty label. Only phones are hooked to
        /// Info_PropertyChanged, so typing a phone value re-evaluates saving. Other kinds get a key
        /// of prefix plus current count, so a third email is keyed "email2". An unknown parameter
        /// adds nothing.
        /// </summary>
        private void onAddContactInfo(string parameter)
        {
            if (parameter == "PHONES")
            {
                if (ContactExt.Contact.Phones == null)
                {
                    ContactExt.Contact.Phones = new ObservableCollection<CContactInfo>();
                }

                var info = PrivatePhonesList?.FirstOrDefault(u => u.Key.ToLower().StartsWith("work"));
                CLogger.Debug("CContactInfo info = PrivatePhonesList.FirstOrDefault(u => u.Key.ToLower().StartsWith('work'));");
                var newInfo = new CContactInfo() { Type = EContactInfoType.Phone, Key = info?.Key ?? "0", Label = info?.Label ?? "" };
                newInfo.PropertyChanged += Info_PropertyChanged;
                ContactExt.Contact.Phones.Add(newInfo);

            }
            else if (parameter == "EMAILS")
            {
                if (ContactExt.Contact.Emails == null)
                {
                    ContactExt.Contact.Emails = new ObservableCollection<CContactInfo>();
                }
                var index = ContactExt.Contact.Emails.Count;
                ContactExt.Contact.Emails.Add(new CContactInfo() { Type = EContactInfoType.Mail, Key = "email" + index.ToString() });
            }
            else if (parameter == "CUSTOMS")
            {
                if (ContactExt.Contact.Customs == null)
                {
                    ContactExt.Contact.Customs = new ObservableCollection<CContactInfo>();
                }
                var index = ContactExt.Contact.Customs.Count;
                ContactExt.Contact.Customs.Add(new CContactInfo() { Type = EContactInfoType.Custom, Key = "custom" + index.ToString(), Label = "[Custom]" });

            }
            else if (parameter == "URLS")
            {
                if (ContactExt.Contact.Urls == null)
                {
                    ContactExt.Contact.Urls = new ObservableCollection<CContactInfo>();
                }
                var index = ContactExt.Contact.Urls.Count;
                ContactExt.Contact.Urls.Add(new CContactInfo() { Type = EContactInfoType.Url, Key = "url" + index.ToString() });

            }
            else if (parameter == "ADDRESSES")
            {
                if (ContactExt.Contact.Addresses == null)
                {
                    ContactExt.Contact.Addresses = new ObservableCollection<CContactInfo>();
                }
                var index = ContactExt.Contact.Addresses.Count;
                ContactExt.Contact.Addresses.Add(new CContactInfo() { Type = EContactInfoType.Address, Key = "Address" + index.ToString() });
            }
            RaisePropertyChanged(nameof(ContactExt.Contact));
        }

        /// <summary>
        /// Phones added through Command_AddContactInfo raise this on any property change; phones
        /// present at construction are not hooked.
        /// </summary>
        private void Info_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            oncanSaveContact();
        }

        public RelayCommand<CContactInfo> Command_DeleteContactInfo
        {
            get
            {
                if (_command_DeleteContactInfo == null)
                {
                    _command_DeleteContactInfo = new RelayCommand<CContactInfo>(onDeleteContactInfo);
                }
                return _command_DeleteContactInfo;
            }
        }

        /// <summary>
        /// A null argument and the IM and Social types change nothing. Removal does not recompute
        /// CanSaveContact.
        /// </summary>
        private void onDeleteContactInfo(CContactInfo contactInfo)
        {
            if (contactInfo != null)
            {
                switch (contactInfo.Type)
                {
                    case EContactInfoType.Phone:
                        ContactExt.Contact.Phones.Remove(contactInfo);
                        break;
                    case EContactInfoType.Address:
                        ContactExt.Contact.Addresses.Remove(contactInfo);
                        break;
                    case EContactInfoType.Mail:
                        ContactExt.Contact.Emails.Remove(contactInfo);
                        break;
                    case EContactInfoType.Custom:
                        ContactExt.Contact.Customs.Remove(contactInfo);
                        break;
                    case EContactInfoType.Url:
                        ContactExt.Contact.Urls.Remove(contactInfo);
                        break;
                    case EContactInfoType.IM:
                    case EContactInfoType.Social:

                        break;
                }
            }
        }

        /// <summary>
        /// canSaveContact is also the command's CanExecute. The view re-queries it whenever
        /// onCanSaveContact or the indexer calls RaiseCanExecuteChanged.
        /// </summary>
        public RelayCommand Command_SaveContact
        {
            get
            {
                if (_command_SaveContact == null)
                {
                    _command_SaveContact = new RelayCommand(onSaveContact, canSaveContact);
                }
                return _command_SaveContact;
            }
        }

        public bool CanSaveContact
        {
            get
            {
                return _canSaveContact;
            }
            set
            {
                _canSaveContact = value;
                RaisePropertyChanged(nameof(CanSaveContact));
            }
        }

        /// <summary>
        /// Pushes a fresh canSaveContact result into the bindable property so bound controls
        /// update.
        /// </summary>
        private void oncanSaveContact()
        {
            CanSaveContact = canSaveContact();
        }

        /// <summary>
        /// Any contact needs a non-empty first name, last name or company. A new contact
        /// additionally needs at least one phone or email with a non-blank value. For example,
        /// first name "Ann" with an empty phone and an email "a@b" passes. IsNewContact starts
        /// false and its setter does not recompute, so the constructor's evaluation uses the
        /// existing-contact rule.
        /// </summary>
        private bool canSaveContact()
        {
            if (IsNewContact)
            {
                if (!string.IsNullOrEmpty(ContactExt.Contact.Firstname) || !string.IsNullOrEmpty(ContactExt.Contact.Lastname) || !string.IsNullOrEmpty(ContactExt.Contact.Company) )
                    if (ContactExt.Contact.Phones != null && ContactExt.Contact.Phones.FirstOrDefault(u => !string.IsNullOrWhiteSpace(u.Value)) != null)
                        return true;
                    else if (ContactExt.Contact.Emails != null && ContactExt.Contact.Emails.FirstOrDefault(u => !string.IsNullOrWhiteSpace(u.Value)) != null)
                        return true;
                return false;
            }
            else
            {
                return (!string.IsNullOrEmpty(ContactExt.Contact.Firstname) || !string.IsNullOrEmpty(ContactExt.Contact.Lastname) || !string.IsNullOrEmpty(ContactExt.Contact.Company)) ;
                
            }

            
        }

        /// <summary>
        /// The person's public list guids are read from MyPeople before ContactsListsGuids is
        /// overwritten with the form's selection, then appended after it. For a contact with no
        /// guid, the first save only stores the contact and returns a guid, which becomes both its
        /// Guid and the picture path. The picture upload therefore follows that save, and the final
        /// full save carries both guid and picture.
        /// </summary>
        private async void onSaveContact()
        {
            if (SelectedFavoriteDirectory != null)
                ContactExt.Contact.DirectoryInfos.DirectoryGuid = SelectedFavoriteDirectory.Guid;

            List<string> ListGuidsWhereIsPerson = getPublicListcGuidWhereIsMyContactFromMyPeople(ContactExt.Contact.PersonGuid);

            // Reading ContactsListsLight here builds it if the view never did.
            ContactExt.Contact.PersonalInfos.ContactsListsGuids = ContactsListsLight.Where(c => c.IsSelected).Select(u => u.Guid).ToList();

            // Keys are rewritten after the lists are set and before any save, so both saves send
            // the normalized keys.
            checkPhoneKey();

            if (ListGuidsWhereIsPerson != null && ListGuidsWhereIsPerson.Count > 0) // si le contact fait parti d'une liste public
            {
                // on ajoute dans la liste des listes sélectionnées, les listes publics de mon parents. (le contactsListsGuids définit les listes juste de MOI)
                ContactExt.Contact.PersonalInfos.ContactsListsGuids.AddRange(ListGuidsWhereIsPerson);
            }

            string picturePath = "";
            if (ContactExt.Contact.Guid == null)
            {
                picturePath = await saveContact(ContactExt.Contact, true);
                ContactExt.Contact.Guid = picturePath;
            }
            else
                picturePath = ContactExt.Contact.Guid;

            // Runs only if a picture was chosen. The server path goes into Contact.Picture, and
            // CurrentPicture becomes that path resolved against the user's service address.
            if (_pictureExt != null)
            {
                var serverPath = await CWebServicesManager.Instance.User.TWS_SetContactPictureAsync(ViewModelLocator.Instance.Main.MyUser.Token.Guid, picturePath, _pictureExt.Data, _pictureExt.ImageFormat);
                ContactExt.Contact.Picture = serverPath;
                ContactExt.CurrentPicture = ZenvoTec.Tools.CTools.BuildUri(ViewModelLocator.Instance.Main.MyUser.TWS_URI, ContactExt.Contact.Picture);
            }

            await saveContact(ContactExt.Contact);

            // After saving, the currently viewed list is reloaded with the ADDPERSON action, if
            // that list is a CContactsListExt.
            var selectedList = ViewModelLocator.Instance.ContactsManager.ListsManager.SelectedTwsViewList as CContactsListExt;
            if (selectedList != null)
            {
                await ViewModelLocator.Instance.ContactsManager.UpdateMyContactsList(selectedList.ContactsList, true, EContactsListAction.ADDPERSON);
            }
        }

        /// <summary>
        /// For each phone whose label contains both brackets, the letters of the key part before
        /// the first '_' are replaced by the lowercased letters of the label. Example: key "work_2"
        /// with label "[Mobile]" gives res "work", res1 "work", res2 "Mobile" and the key
        /// "mobile_2". A key part with no letters, such as "0", gives an empty search string, and
        /// string.Replace throws on it. The catch logs it, and the remaining phones keep their
        /// keys.
        /// </summary>
        private void checkPhoneKey()
        {
            try
            {
                foreach (CContactInfo info in ContactExt.Contact.Phones)
                {
                    if (info.Label.Contains("[") && info.Label.Contains("]"))
                    {
                        var res = info.Key.Split('_')[0];
                        var rgx = new Regex("[^a-zA-Z]");
                        var res1 = rgx.Replace(res, "");
                        var res2 = rgx.Replace(info.Label, "");
                        info.Key = info.Key.Replace(res1, res2.ToLower());

                    }

                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

        }

        public RelayCommand Command_CancelEditContact
        {
            get
            {
                if (_command_CancelEditContact == null)
                {
                    _command_CancelEditContact = new RelayCommand(onCancelEditContact);
                }
                return _command_CancelEditContact;
            }
        }

        /// <summary>
        /// Changing this flag does not re-run canSaveContact.
        /// </summary>
        public bool IsNewContact
        {
            get
            {
                return _isNewContact;
            }
            set
            {
                _isNewContact = value;
                RaisePropertyChanged(nameof(IsNewContact));
            }
        }

        /// <summary>
        /// Nothing is rolled back. A new contact, or one with no contact being viewed, closes the
        /// settings panel and broadcasts CONTACTS_UPDATE; otherwise CONTACTSMANAGER_CONTACTSELECTED
        /// returns to the viewed contact.
        /// </summary>
        private void onCancelEditContact()
        {
            if (IsNewContact || ViewModelLocator.Instance.ContactsManager.ContactsManager.ViewContact == null)
            {
                ViewModelLocator.Instance.ContactsManager.SettingsManager.Command_CloseSettings.Execute(null);
                CMessengerManager.CONTACTS_UPDATE.Send();
            }
            else
            {
                CMessengerManager.CONTACTSMANAGER_CONTACTSELECTED.Send();
            }
        }

        public RelayCommand<CContactPictureExt> Command_SetContactPicture
        {
            get
            {
                if (_command_SetContactPicture == null)
                {
                    _command_SetContactPicture = new RelayCommand<CContactPictureExt>(onSetContactPicture);
                }
                return _command_SetContactPicture;
            }
        }

        /// <summary>
        /// The setter marks the form dirty and re-raises the three name properties, so bound
        /// validators query the indexer again. It raises no change for CanChangePicture itself.
        /// </summary>
        public bool CanChangePicture
        {
            get
            {
                return _canChangePicture;
            }
            set
            {
                _canChangePicture = value;
                raiseCanSaveContact();
            }
        }

        private void onSetContactPicture(CContactPictureExt obj)
        {
            _pictureExt = obj;
        }
        #endregion

        /// <summary>
        /// The messenger registration comes first and lasts until UnLoaded. ContactExt is the
        /// caller's own object, so assigning ContactExt.Contact below replaces the contact on the
        /// caller's instance too. An editable contact is cloned and given non-null info
        /// collections, and its matching directory is remembered. Otherwise a new contact copies
        /// names, company, picture, addresses and urls but no phones, emails or customs. It falls
        /// back to the user's domain and links back through PersonGuid, or the source Guid when
        /// that is null.
        /// </summary>
        public CEditContact(CContactExt contactExt)
        {
            CLogger.Trace("CEditContact");

            CMessengerManager.RAISE_CANSAVECONTACT.Receive(this, onCanSaveContact);

            ContactExt = contactExt;

            CanChangePicture = !contactExt.Contact.IsUser;

            if (canEditPerson(ContactExt.Contact))
            {
                ContactExt.Contact = (CContact)contactExt.Contact.Clone();

                if (ContactExt.Contact.Phones == null)
                {
                    ContactExt.Contact.Phones = new ObservableCollection<CContactInfo>();
                }
                if (ContactExt.Contact.Emails == null)
                {
                    ContactExt.Contact.Emails = new ObservableCollection<CContactInfo>();
                }

                if (ContactExt.Contact.Customs == null)
                {
                    ContactExt.Contact.Customs = new ObservableCollection<CContactInfo>();
                }

                if (ContactExt.Contact.Urls == null)
                {
                    ContactExt.Contact.Urls = new ObservableCollection<CContactInfo>();
                }

                if (ContactExt.Contact.Addresses == null)
                {
                    ContactExt.Contact.Addresses = new ObservableCollection<CContactInfo>();
                }



                _selectedFavoriteDirectory = getFavoriteDirectory(ContactExt.Contact);

            }
            else
            {
                var newContact = new CContact()
                {
                    Lastname = contactExt.Contact.Lastname,
                    Firstname = contactExt.Contact.Firstname,
                    Company = contactExt.Contact.Company,
                    DomainGuid = contactExt.Contact.DomainGuid ?? ViewModelLocator.Instance.Main.MyUser.User.DomainGuid,
                    Picture = contactExt.Contact.Picture,
                    Addresses = contactExt.Contact.Addresses,
                    Urls = contactExt.Contact.Urls,
                };

                var directory = FavoriteDirectories.FirstOrDefault();
                if (directory != null)
                {
                    newContact.DirectoryInfos.DirectoryGuid = directory.Guid;
                }
                newContact.PersonGuid = (contactExt.Contact.PersonGuid ?? contactExt.Contact.Guid);
                newContact.Company = contactExt.Contact.Company;

                if (FavoriteDirectories != null && FavoriteDirectories.Count > 0)
                {
                    _selectedFavoriteDirectory = FavoriteDirectories.FirstOrDefault();
                }
                ContactExt.Contact = newContact;
            }
            // Both branches end as MyPerson.
            ContactExt.Contact.Type = EContactType.MyPerson;
            oncanSaveContact();
            // The directory was set through the field to skip the setter's label remapping, so the
            // view is notified here.
            RaisePropertyChanged(nameof(SelectedFavoriteDirectory));
        }

        /// <summary>
        /// Must be called when the view closes; otherwise the messenger keeps invoking
        /// onCanSaveContact on this instance.
        /// </summary>
        public void UnLoaded()
        {
            CMessengerManager.RAISE_CANSAVECONTACT.Unreceive(this, onCanSaveContact);
        }


        /// <summary>
        /// The message payload is ignored: both the command's CanExecute and CanSaveContact are
        /// refreshed.
        /// </summary>
        private void onCanSaveContact(string obj)
        {
            Command_SaveContact.RaiseCanExecuteChanged();
            oncanSaveContact();
        }

        /// <summary>
        /// A contact counts as editable in place only when it belongs to one of the favorite
        /// directories.
        /// </summary>
        private bool canEditPerson(CContact contact)
        {
            return getFavoriteDirectory(contact) != null;
        }


        /// <summary>
        /// A directory matches on the contact's DirectoryGuid or on a guid in
        /// MergedInfos.DirectoriesGuids. The loop does not stop, so the last matching directory
        /// wins. Null is returned when no directory matches or there are none.
        /// </summary>
        private CDirectory getFavoriteDirectory(CContact contact)
        {
            CDirectory direcoryFind = null;
            if (FavoriteDirectories != null && FavoriteDirectories.Count > 0)
            {
                foreach (CDirectory directory in FavoriteDirectories)
                {
                    if (directory != null && directory.Guid == contact.DirectoryInfos.DirectoryGuid || (directory != null && contact.MergedInfos != null && contact.MergedInfos.DirectoriesGuids != null && contact.MergedInfos.DirectoriesGuids.Contains(directory.Guid)))
                    {
                        direcoryFind = directory;
                    }
                }
            }
            return direcoryFind;
        }

        /// <summary>
        /// Returns the second item of the save result, which onSaveContact uses as the guid and
        /// picture path. With noUpdate the method returns right after the server call. Otherwise
        /// the edited PersonalInfos go with the saved contact into
        /// SetPersonInListAndRefreshMyPeople. The panel is closed when the display is not
        /// EDITPERSON, the contact is new, or none is viewed; else a contact with a guid is
        /// reselected. This happens even when the save returned no contact.
        /// </summary>
        private async Task<string> saveContact(CContact contact, bool noUpdate = false)
        {
            var retour = await CTwsManager.PeopleManager.SaveContactAsync(contact);
            CContactExt newContact = retour.Item1;
            if (noUpdate)
            {
                return retour.Item2;
            }
            if (newContact != null)
            {
                newContact.Contact.PersonalInfos = contact.PersonalInfos;
                newContact = await ViewModelLocator.Instance.ContactsManager.SetPersonInListAndRefreshMyPeople(newContact);
                ViewModelLocator.Instance.ContactsManager.UpdateContact(newContact.Contact, true);

                CMessengerManager.CONTACTS_UPDATE.Send();

            }
            else
            {
                CLogger.Warn("newContact not saved");
            }
            if (ViewModelLocator.Instance.ContactsManager.SettingsManager.DisplaySettings != EDisplaySettings.EDITPERSON || IsNewContact || ViewModelLocator.Instance.ContactsManager.ContactsManager.ViewContact == null)
            {
                ViewModelLocator.Instance.ContactsManager.ContactsManager.EditContact = null;
                ViewModelLocator.Instance.ContactsManager.SettingsManager.Command_CloseSettings.Execute(null);
            }
            else if (contact.Guid != null)
            {
                CMessengerManager.CONTACTSMANAGER_CONTACTSELECTED.Send();
            }
            return retour.Item2;
        }


        /// <summary>
        /// Collects guids of lists the matching person already belongs to. These come from
        /// MyContactsList entries flagged IsPublic and from PublicLists, so a list in both sources
        /// is added twice. The result is null when no person matches. With string equality, a null
        /// personGuid matches the first person whose PersonGuid is also null.
        /// </summary>
        private List<string> getPublicListcGuidWhereIsMyContactFromMyPeople(string personGuid)
        {
            CContactExt myperson = null;
            myperson = ViewModelLocator.Instance.ContactsManager.MyPeople.FirstOrDefault(u => u.Contact.PersonGuid == personGuid);
            if (myperson != null)
            {
                List<string> listguid = new List<string>();
                foreach (var list in ViewModelLocator.Instance.ContactsManager.MyContactsList.Where(u => u.IsPublic))
                {
                    if (myperson.Contact.PersonalInfos.ContactsListsGuids.Contains(list.Guid))
                        listguid.Add(list.Guid);
                }
                foreach (var list in ViewModelLocator.Instance.ContactsManager.PublicLists.Select(u => u.Guid))
                {
                    if (myperson.Contact.PersonalInfos.ContactsListsGuids.Contains(list))
                        listguid.Add(list);
                }
                return listguid;

            }
            return null;
        }


        /// <summary>
        /// Same remapping as for phones, with "[Custom]" as the fallback, which FieldsCustomsList
        /// always contains. The final notification refreshes the label choices.
        /// </summary>
        private void changeFieldCustoms()
        {
            foreach (CContactInfo info in ContactExt.Contact.Customs)
            {
                if (!FieldsCustomsList.Contains(info.Label))
                {
                    info.Label = "[Custom]";
                }
            }

            RaisePropertyChanged(nameof(FieldsCustomsList));
        }

        #region IDataErrorInfo Members
        private void raiseCanSaveContact()
        {
            _isDirty = true;
            RaisePropertyChanged(nameof(Lastname));
            RaisePropertyChanged(nameof(Firstname));
            RaisePropertyChanged(nameof(Company));
        }

        #region IDataErrorInfo Members
        /// <summary>
        /// The binding calls this per property, and every call first re-queries the save command.
        /// The result is null before the form is dirty. After that it is "ERROR" when first name,
        /// last name and company are all blank (whitespace counts as blank), otherwise an empty
        /// string. The same answer is given for every columnName.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                Command_SaveContact.RaiseCanExecuteChanged();
                if (!_isDirty)
                    return null;

                string result = string.Empty;
                if (string.IsNullOrWhiteSpace(Firstname) && string.IsNullOrWhiteSpace(Lastname) && string.IsNullOrWhiteSpace(Company))
                    result = "ERROR";

                return result;
            }
        }
        #endregion
        #endregion
    }
}
