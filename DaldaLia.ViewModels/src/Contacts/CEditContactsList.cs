/*
 * Edits one contacts list for a view. Init loads a CContactsListExt into bindable properties. The
 * edit and cancel commands save and restore the name and picture. The update, change, save and
 * delete commands write the edits back into the shared CContactsList and persist them through the
 * contacts and people managers. Sort criteria are held as nullable booleans (null off, false
 * ascending, true descending), and changeESort rebuilds the list's SortContact from them. Much of
 * the persistence is started through TaskMonitor or ContinueWith without being awaited by the
 * command, so results are announced through messenger broadcasts. Several paths behave differently
 * when ViewModelLocator.IsSmartAttendant is set.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Sharpnado.Tasks;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using RaldaNo;
using DorsaLix;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Enums;
using ZenvoTec.Messenger;
using TWS_Localizing;
using TWS_Manager;
using BrideNor;

namespace DaldaLia.ViewModels.Contacts
{
  public class CEditContactsList : ViewModelBase
  {
    private string _name;
    private bool _isSortByName;
    /// <summary>
    /// For the tel, company and availability sorts, null means the criterion is off, false means
    /// ascending and true means descending. Name sorting is a plain bool because a name criterion
    /// is always written.
    /// </summary>
    private bool? _isSortByTel;
    private bool? _isSortByCompany;
    private bool? _isSortByAvailability;
    private bool _isInCallerPublic;
    private bool _isPublic;
    private bool _isInEditMode;
    private bool _isSupervised;
    private CContactExt _groupCollabExt;
    private CContactsListExt _contactsListExt;
    /// <summary>
    /// Picture chosen during editing that has not been uploaded yet. saveAfterChangeAsync uploads
    /// it when set, and cancelling clears it.
    /// </summary>
    private CContactPictureExt _contactPictureExt;
    private ObservableCollection<CContactsListLigth> _contactsListsLight;

    #region CanAction
    /// <summary>
    /// These three flags depend on IsInEditMode, so its setter raises change notifications for each
    /// of them.
    /// </summary>
    public bool CanEdit { get { return IsInEditMode && ContactsListExt.CanEdit; } }
    public bool CanDelete { get { return IsInEditMode && ContactsListExt.CanDelete; } }
    public bool CanPublic { get { return IsInEditMode && ContactsListExt.CanPublic; } }
    #endregion CanAction

    public CContactExt GroupCollabExt { get { return _groupCollabExt; } set { _groupCollabExt = value; RaisePropertyChanged(() => GroupCollabExt); } }
    public DorsaLix.CContactsList ContactsList { get { return ContactsListExt?.ContactsList; } }
    public CContactsListExt ContactsListExt { get { return _contactsListExt; } set { _contactsListExt = value; RaisePropertyChanged(() => ContactsListExt); } }
    public string Name { get { return _name; } set { _name = value; RaisePropertyChanged(() => Name); } }
    public bool IsSortByName { get { return _isSortByName; } set { _isSortByName = value; RaisePropertyChanged(() => IsSortByName); } }

    private bool _isEnableSortAvaibility;
    private bool _isEnableSortTel;
    private bool _isEnableSortCompany;
    public bool IsEnableSortTel
    {
      get
      {
        return _isEnableSortTel;
      }
      set
      {
        _isEnableSortTel = value;
        // The stored value does not itself feed changeESort, but in SmartAttendant mode any change
        // still rebuilds SortContact from the current sort values and may save the list.
        if (ViewModelLocator.IsSmartAttendant) changeESort();
        RaisePropertyChanged(() => IsEnableSortTel);
      }
    }

    /// <summary>
    /// In SmartAttendant mode each of these three setters rebuilds SortContact and may trigger a
    /// save. Setting several in a row therefore rebuilds and saves once per assignment.
    /// </summary>
    public bool? IsSortByTel { get { return _isSortByTel; } set { _isSortByTel = value; if(ViewModelLocator.IsSmartAttendant) changeESort(); RaisePropertyChanged(() => IsSortByTel); } }
    public bool? IsSortByCompany { get { return _isSortByCompany; } set { _isSortByCompany = value; if (ViewModelLocator.IsSmartAttendant) changeESort(); RaisePropertyChanged(() => IsSortByCompany); } }
    public bool? IsSortByAvailability { get { return _isSortByAvailability; } set { _isSortByAvailability = value; if (ViewModelLocator.IsSmartAttendant) changeESort(); RaisePropertyChanged(() => IsSortByAvailability); } }
    /// <summary>
    /// Per-list display can only be changed while editing and when the global display setting is
    /// None. compareWithGlobalData resets the global setting to None when a list diverges from it.
    /// </summary>
    public bool CanChangeDisplay { get { return ViewModelLocator.Parameters.GlobalContactDisplays.TypedValue == EDisplayContact.None && IsInEditMode; } }
    public bool IsDisplayContact_Classic
    {
      get
      {
        // SmartAttendant mode always reports Classic, and a missing list also counts as Classic.
        if (ViewModelLocator.IsSmartAttendant)
          return true;

        return (ContactsList == null || ContactsList.DisplayContact == EDisplayContact.Classic);
      }
      set
      {
        // Only a true value writes the list, so the false sent to the deselected option of the
        // Classic/Small pair does not overwrite the choice.
        if (value) ContactsList.DisplayContact = EDisplayContact.Classic;

        compareWithGlobalData();
      }
    }
    public bool IsDisplayContact_Small
    {
      get
      {
        if (ViewModelLocator.IsSmartAttendant)
          return false;

        return (ContactsList != null && ContactsList.DisplayContact == EDisplayContact.Small);
      }
      set
      {
        if (value) ContactsList.DisplayContact = EDisplayContact.Small;

        compareWithGlobalData();
      }
    }
    /// <summary>
    /// Outside SmartAttendant mode only Normal lists may be shown in the caller. A null list gives
    /// false, because null is not equal to Normal.
    /// </summary>
    public bool CanDisplayInCaller { get { return !ViewModelLocator.IsSmartAttendant ? ContactsList?.Type == ETypeList.Normal : true; } }

    public bool IsInEditMode
    {
      get
      {
        return _isInEditMode;
      }
      set
      {
        _isInEditMode = value;
        this.RaisePropertyChanged(() => this.CanEdit);
        this.RaisePropertyChanged(() => this.CanDelete);
        this.RaisePropertyChanged(() => this.CanPublic);
        this.RaisePropertyChanged(() => this.CanChangeDisplay);
        this.RaisePropertyChanged(() => this.IsInEditMode);
      }
    }
    public bool IsInCallerPublic { get { return _isInCallerPublic; } set { _isInCallerPublic = value; RaisePropertyChanged(() => IsInCallerPublic); } }
    public bool IsPublic { get { return _isPublic; } set { Set(ref _isPublic, value); } }
    public bool IsSupervised { get { return _isSupervised; } set { Set(ref _isSupervised, value); } }
    public string Mode { get { return _mode; } set { _mode = value; RaisePropertyChanged(() => Mode); } }

    public CEditContactsList()
    {
      CLogger.Trace("new CEditContactsList");
    }

    /// <summary>
    /// contactsListExt and its ContactsList must be non-null, since both are dereferenced. Backing
    /// fields such as _name and the sort fields are written directly and notified in one batch at
    /// the end, so no sort setter fires changeESort or a save while loading.
    /// </summary>
    public void Init(CContactsListExt contactsListExt)
    {
      CLogger.Trace("Init CEditContactsList");

      // Edit mode is reset first so that reusing this instance for another list never starts in
      // edit mode.
      IsInEditMode = false;

      ContactsListExt = contactsListExt;
      // When the list has no GroupCollab, GroupCollabExt is not cleared and keeps whatever an
      // earlier Init set.
      if (ContactsList != null && ContactsList.GroupCollab != null)
        GroupCollabExt = new CContactExt(ContactsList.GroupCollab, ViewModelLocator.CurrentUser);

      _name = ContactsList.Name;
      // The caller flag is only shown as set for lists the current user owns.
      IsInCallerPublic = contactsListExt.ContactsList.IsInCaller && ContactsListExt.IsMine;
      IsPublic = contactsListExt.IsPublic;
      IsSupervised = contactsListExt.IsSupervised;

      initSortSettings();

      RaisePropertyChanged(() => ContactsListExt);
      RaisePropertyChanged(() => ContactsList);
      RaisePropertyChanged(() => IsSortByAvailability);
      RaisePropertyChanged(() => IsSortByCompany);
      RaisePropertyChanged(() => IsSortByName);
      RaisePropertyChanged(() => IsSortByTel);
      RaisePropertyChanged(() => Name);
      RaisePropertyChanged(() => CanChangeDisplay);
      RaisePropertyChanged(() => CanDisplayInCaller);
      RaisePropertyChanged(() => IsDisplayContact_Classic);
      RaisePropertyChanged(() => IsDisplayContact_Small);
      RaisePropertyChanged(() => GroupCollabExt);
    }

    /// <summary>
    /// Maps the stored SortContact entries onto the nullable fields. For example,
    /// [AvailabilityDesc, NameAsc] gives availability true, company and tel null, and name false.
    /// </summary>
    private void initSortSettings()
    {
      if (ContactsList.SortContact.Contains(ESortContact.AvailabilityAsc) || ContactsList.SortContact.Contains(ESortContact.AvailabilityDesc))
      {
        _isEnableSortAvaibility = true;
        _isSortByAvailability = ContactsList.SortContact.Contains(ESortContact.AvailabilityAsc) ? false : true;
      }
      else
      {
        _isSortByAvailability = null;
        _isEnableSortAvaibility = false;
      }

      if (ContactsList.SortContact.Contains(ESortContact.ExtensionAsc) || ContactsList.SortContact.Contains(ESortContact.ExtensionDesc))
      {
        _isSortByCompany = ContactsList.SortContact.Contains(ESortContact.ExtensionAsc) ? false : true;
        _isEnableSortCompany = true;
      }
      else
      {
        _isSortByCompany = null;
        _isEnableSortCompany = false;
      }

      if (ContactsList.SortContact.Contains(ESortContact.TelAsc) || ContactsList.SortContact.Contains(ESortContact.TelDesc))
      {
        _isSortByTel = ContactsList.SortContact.Contains(ESortContact.TelAsc) ? false : true;
        _isEnableSortTel = true;
      }
      else
      {
        _isEnableSortTel = false;
        _isSortByTel = null;
      }

      // If no name entry exists, _isSortByName keeps its previous value rather than being reset.
      if (ContactsList.SortContact.Contains(ESortContact.NameAsc) || ContactsList.SortContact.Contains(ESortContact.NameDesc))
        _isSortByName = ContactsList.SortContact.Contains(ESortContact.NameAsc) ? false : true;
    }

    /// <summary>
    /// Rebuilds SortContact in a fixed order: availability, extension (company), tel, then name.
    /// For example, in SmartAttendant mode with availability true, tel false and name false, the
    /// result is [AvailabilityDesc, TelAsc, NameAsc].
    /// </summary>
    private void changeESort()
    {
      if (ContactsList == null) return;

      ContactsList.SortContact.Clear();

      if (IsSortByAvailability.HasValue)
      {
        if (!IsSortByAvailability.Value)
        {
          ContactsList.SortContact.Add(ESortContact.AvailabilityAsc);
        }
        else
        {
          ContactsList.SortContact.Add(ESortContact.AvailabilityDesc);
        }
      }

      // Extension and tel criteria are only written in SmartAttendant mode. Elsewhere they are
      // dropped from SortContact even when the fields hold values.
      if (IsSortByCompany.HasValue && ViewModelLocator.IsSmartAttendant)
      {
        if (!IsSortByCompany.Value)
        {
          ContactsList.SortContact.Add(ESortContact.ExtensionAsc);
        }
        else
        {
          ContactsList.SortContact.Add(ESortContact.ExtensionDesc);
        }
      }

      if (IsSortByTel.HasValue && ViewModelLocator.IsSmartAttendant)
      {
        if (!IsSortByTel.Value)
        {
          ContactsList.SortContact.Add(ESortContact.TelAsc);
        }
        else
        {
          ContactsList.SortContact.Add(ESortContact.TelDesc);
        }
      }

      // A name entry is always appended, so SortContact is never left empty after a rebuild.
      if (IsSortByName)
        ContactsList.SortContact.Add(ESortContact.NameDesc);
      if (!IsSortByName)
        ContactsList.SortContact.Add(ESortContact.NameAsc);

      // Lists with no Guid that are not public are only changed in memory here. Their sort is
      // stored when the list itself is saved.
      if (!string.IsNullOrEmpty(ContactsList.Guid) || ContactsList.Type == ETypeList.TypePublic)
      {
        saveAfterChange(update: false, action: EContactsListAction.UpdateSortList);
      }
    }

    #region Commands
    /// <summary>
    /// Each command is created on first read and cached in the field below it, so bindings always
    /// receive the same instance.
    /// </summary>
    public RelayCommand<string> Command_CancelEditList { get { if (_command_CancelEditList == null) _command_CancelEditList = new RelayCommand<string>((f) => onCancelEditList(f)); return _command_CancelEditList; } }
    private RelayCommand<string> _command_CancelEditList = null;

    public RelayCommand Command_Edit { get { if (_command_Edit == null) _command_Edit = new RelayCommand(() => onCommand_Edit()); return _command_Edit; } }
    private RelayCommand _command_Edit = null;

    public RelayCommand<EContactsListAction> Command_Change { get { if (_command_Change == null) _command_Change = new RelayCommand<EContactsListAction>((f) => onChange(f)); return _command_Change; } }
    private RelayCommand<EContactsListAction> _command_Change = null;

    public RelayCommand<CContactPictureExt> Command_SetContactPicture { get { if (_command_SetContactPicture == null) _command_SetContactPicture = new RelayCommand<CContactPictureExt>((f) => onSetContactPicture(f)); return _command_SetContactPicture; } }
    private RelayCommand<CContactPictureExt> _command_SetContactPicture = null;
    
    public RelayCommand Command_Update { get { if (_command_Update == null) _command_Update = new RelayCommand(() => onUpdate()); return _command_Update; } }
    private RelayCommand _command_Update = null;

    public RelayCommand Command_IsEnableSort
    {
      get
      {
        if (_command_IsEnableSort == null) _command_IsEnableSort = new RelayCommand(() => onIsEnableSort());
        // In SmartAttendant mode, every read of this property rebuilds SortContact and may start a
        // save, not only executions of the command.
        if (ViewModelLocator.IsSmartAttendant) changeESort();
        return _command_IsEnableSort;
      }
    }
    private RelayCommand _command_IsEnableSort = null;

    public RelayCommand Command_Delete { get { if (_command_Delete == null) _command_Delete = new RelayCommand(() => onDelete()); return _command_Delete; } }
    private RelayCommand _command_Delete = null;

    /// <summary>
    /// Save is only executable while canSave holds, which requires a list and a non-empty Name.
    /// </summary>
    public RelayCommand Command_Save { get { if (_command_Save == null) _command_Save = new RelayCommand(() => onSave(), canSave); return _command_Save; } }
    private RelayCommand _command_Save = null;
    #endregion Commands

    #region private methods

    /// <summary>
    /// GroupCollabExt must already be set, which Init only does for lists with a GroupCollab. The
    /// picture is shown at once, but it is only uploaded on the next saveAfterChangeAsync.
    /// </summary>
    private void onSetContactPicture(CContactPictureExt contactPictureExt)
    {
      _contactPictureExt = contactPictureExt;
      GroupCollabExt.CurrentPicture = contactPictureExt.Fullpath;
    }

    /// <summary>
    /// Turns each active descending criterion into ascending and leaves inactive (null) ones alone.
    /// Each change goes through the property setter, so in SmartAttendant mode SortContact may be
    /// rebuilt and saved up to three times.
    /// </summary>
    private void onIsEnableSort()
    {
      if (IsSortByAvailability != null)
      {
        if ((bool)IsSortByAvailability)
          IsSortByAvailability = false;
      }

      if (IsSortByCompany != null)
      {
        if ((bool)IsSortByCompany)
          IsSortByCompany = false;
      }

      if (IsSortByTel != null)
      {
        if ((bool)IsSortByTel)
          IsSortByTel = false;
      }
    }

    /// <summary>
    /// Saves the name and picture so that onCancelEditList can put them back.
    /// </summary>
    private void onCommand_Edit()
    {
      IsInEditMode = true;
      _savedName = Name;
      _savedPicture = GroupCollabExt?.CurrentPicture;
    }

    private string _savedName;
    private string _savedPicture;
    private string _mode;
    /// <summary>
    /// Restores the saved values and drops any pending picture, so a later save will not upload the
    /// abandoned choice.
    /// </summary>
    private void onCancelEditList(string obj)
    {
      IsInEditMode = false;
      Name = _savedName;
      if (GroupCollabExt != null)
      {
        GroupCollabExt.CurrentPicture = _savedPicture;
      }
      _savedName =_savedPicture = null;
      _contactPictureExt = null;
    }

    /// <summary>
    /// Copies the edited name and caller flag into the model. For an existing list (Guid set) it
    /// adjusts the public identity and saves. It then handles subscription or removal of a public
    /// list the user cannot edit, and finally leaves edit mode.
    /// </summary>
    private void onUpdate()
    {
      ContactsList.Name = Name;

      var eAction = EContactsListAction.EUpdateMyContactsList;
      ContactsList.IsInCaller = IsInCallerPublic;
      
      if(ContactsList.Guid != null)
      {
        if (ContactsListExt.IsPublic && ContactsListExt.IsMine)
        {
          // A public list of the user's that is not in MyLists gets a fresh position after the
          // Normal lists, and its Guid is cleared. For example, with 3 Normal lists in MyLists the
          // position becomes 3.
          if (ViewModelLocator.Instance.ContactsManager.ListsManager.MyLists.FirstOrDefault(u => u.ContactsList.Guid == ContactsList.Guid) == null)
          {
            ContactsList.Position = ViewModelLocator.Instance.ContactsManager.ListsManager.MyLists.Where(l => l.ContactsList.Type == ETypeList.Normal).Count();
            ContactsList.Guid = null;
          }
          else if (string.IsNullOrEmpty(ContactsList.PublicIdentifier) || string.IsNullOrEmpty(ContactsList.OwnerFirstname + ContactsList.OwnerLastname))
          {
            ContactsList.PublicIdentifier = ContactsList.Guid;
            ContactsList.OwnerFirstname = ViewModelLocator.Instance.Main.MyUser.User.Firstname;
            ContactsList.OwnerLastname = ViewModelLocator.Instance.Main.MyUser.User.Lastname;
          }

        }
        else if(!string.IsNullOrEmpty(ContactsList.PublicIdentifier) && ContactsListExt.IsMine)
        {
          ContactsList.PublicIdentifier = null;
        }

        saveAfterChange(update: true, action: eAction);
      }
      
      // Runs whether or not Guid was set. For a public list the user cannot edit, clearing the
      // caller flag deletes it. Keeping the flag subscribes it when it is not yet in MyLists.
      if (ContactsListExt.IsPublic && !ContactsListExt.CanEdit && ContactsList.PublicIdentifier != "")
      {
        if (!IsInCallerPublic)
          onDelete();
        else if (ViewModelLocator.Instance.ContactsManager.ListsManager.MyLists.FirstOrDefault(u => u.ContactsList.Guid == ContactsList.Guid) == null)
          onSubscribePublicContactsList();
      }

      IsInEditMode = false;
    }

    /// <summary>
    /// Only lists that already have a Guid react. Each action decides whether the save passes
    /// update true or false to UpdateMyContactsList.
    /// </summary>
    private void onChange(EContactsListAction eAction)
    {      
      if(ContactsList.Guid != null)
      {
        switch(eAction)
        {
          case EContactsListAction.EUpdateMyContactsList_ReloadNameContactsAndPictures:
            saveAfterChange(update: false, action: eAction);
            break;
          // Same public-identity rules as onUpdate, except that here only an empty
          // PublicIdentifier triggers stamping the owner names.
          case EContactsListAction.UpdatePublicList:
            if (ContactsListExt.IsPublic)
            {
              if (ViewModelLocator.Instance.ContactsManager.ListsManager.MyLists.FirstOrDefault(u => u.ContactsList.Guid == ContactsList.Guid) == null)
              {
                ContactsList.Position = ViewModelLocator.Instance.ContactsManager.ListsManager.MyLists.Where(l => l.ContactsList.Type == ETypeList.Normal).Count();
                ContactsList.Guid = null;
              }
              else if (string.IsNullOrEmpty(ContactsList.PublicIdentifier))
              {
                ContactsList.PublicIdentifier = ContactsList.Guid;
                ContactsList.OwnerFirstname = ViewModelLocator.Instance.Main.MyUser.User.Firstname;
                ContactsList.OwnerLastname = ViewModelLocator.Instance.Main.MyUser.User.Lastname;
              }
            }
            else if (!string.IsNullOrEmpty(ContactsList.PublicIdentifier) && ContactsListExt.IsMine)
            {
              ContactsList.PublicIdentifier = null;
            }
            saveAfterChange(update: true, action: eAction);
            break;
          case EContactsListAction.UpdateCallerList:
            ContactsList.IsInCaller = IsInCallerPublic;
            // For a public list the user cannot edit, the caller flag decides between
            // unsubscribing (delete) and subscribing. No save of the original list is made on this
            // path.
            if (ContactsListExt.IsPublic && !ContactsListExt.CanEdit)
            {
              if (!ContactsList.IsInCaller)
                onDelete();
              else if (ViewModelLocator.Instance.ContactsManager.ListsManager.MyLists.FirstOrDefault(u => u.ContactsList.Guid == ContactsList.Guid) == null)
                onSubscribePublicContactsList();
            }
            else
              saveAfterChange(update: false, action: eAction);
            break;
          case EContactsListAction.UpdateListsSupervised:
            // Only rewrites the comma-separated Guids of the supervised lists in MyLists into the
            // user parameter. Nothing is saved through the contacts manager.
            ViewModelLocator.Instance.Main.MyUser.Parameters.ShowAlertSupervisionForLists.TypedValue = String.Join(",", ViewModelLocator.Instance.ContactsManager.ListsManager.MyLists.Where(u => u.IsSupervised).Select(u => u.Guid));
            break;
          case EContactsListAction.UpdateSortList:
          default:
            saveAfterChange(update: true, action: eAction);
            break;
        }
      }
    }

    /// <summary>
    /// Once a list's display differs from the global setting, the global setting becomes None. A
    /// null list compares as different.
    /// </summary>
    private void compareWithGlobalData()
    {
      if (ViewModelLocator.Parameters.GlobalContactDisplays.TypedValue != ContactsList?.DisplayContact)
        ViewModelLocator.Parameters.GlobalContactDisplays.TypedValue = EDisplayContact.None;
    }

    private bool canSave()
    {
      if (ContactsList == null) return false;

      return !string.IsNullOrEmpty(Name);
    }

    /// <summary>
    /// The end-of-edit message is sent once onSaveAsync has finished, whatever its outcome, because
    /// the continuation has no completion filter. onSave itself returns before the save completes.
    /// </summary>
    private void onSave()
    {
      onSaveAsync().ContinueWith(t =>
      {
        CMessengerManager.CONTACTSMANAGER_ENDEDITLIST.Send();
      });
    }

    /// <summary>
    /// Copies every edited value into the model, rebuilds the supervision parameter and saves the
    /// list. Public lists are saved a second time with their identity stamped. Any exception,
    /// including one rethrown from a failed save through Result, is only logged.
    /// </summary>
    private async Task onSaveAsync()
    {
      try
      {
        ContactsList.Name = Name;
        ContactsList.IsInCaller = IsInCallerPublic;
        ContactsListExt.IsPublic = IsPublic;
        ContactsListExt.IsSupervised = IsSupervised;

        // Built before saving, so a list that has no Guid yet is missing here. It is appended
        // after the first save below.
        ViewModelLocator.Instance.Main.MyUser.Parameters.ShowAlertSupervisionForLists.TypedValue = String.Join(",", ViewModelLocator.Instance.ContactsManager.ListsManager.TwsViewLists
          .Where(l => l is CContactsListExt cCl && cCl.IsSupervised)
          .Select(l => l.Guid));

        // A list at position 0 is placed after the last Normal list. For example, a last position
        // of 4 gives 5. When no Normal list exists, the position stays 0.
        if (ContactsList.Position == 0 && ViewModelLocator.Instance.ContactsManager.MyContactsList.Any(l => l.ContactsList.Type == ETypeList.Normal))
          ContactsList.Position = ViewModelLocator.Instance.ContactsManager.MyContactsList.Last(l => l.ContactsList.Type == ETypeList.Normal).ContactsList.Position + 1;

        // Unwrap makes the await cover the async continuation, including the second save of a
        // public list. changeESort below therefore runs only after those saves.
        await CTwsManager.PeopleManager.SaveListAsync(ContactsList).ContinueWith(async u =>
        {
          if (ContactsList.Guid == null && u.Result != null && IsSupervised)
            ViewModelLocator.Instance.Main.MyUser.Parameters.ShowAlertSupervisionForLists.TypedValue += "," + u.Result.Guid;

          // The public identifier is set to the Guid returned by the first save, and the list is
          // saved again before being announced.
          if (ContactsListExt.IsPublic)
          {
            var list = u.Result;
            // When the first save returns null for a public list, nothing is announced.
            if (list != null)
            {
              list.PublicIdentifier = list.Guid;
              list.OwnerFirstname = ViewModelLocator.Instance.Main.MyUser.User.Firstname;
              list.OwnerLastname = ViewModelLocator.Instance.Main.MyUser.User.Lastname;

              await CTwsManager.PeopleManager.SaveListAsync(list).ContinueWith(l =>
              {
                sendSavesMessenger(new CContactsListExt(l.Result, ViewModelLocator.Instance.Main.MyUser, ViewModelLocator.Parameters.ShowAlertSupervisionForLists.TypedValue));

              });
            }
          }
          else
          {
            sendSavesMessenger(new CContactsListExt(u.Result, ViewModelLocator.Instance.Main.MyUser, ViewModelLocator.Parameters.ShowAlertSupervisionForLists.TypedValue));
          }
        }).Unwrap();

        // Rebuilds SortContact from the current sort fields. For a list that now has a Guid or is
        // public, this also starts a background save.
        changeESort();
      }
      catch (Exception ex)
      {
        CLogger.Error(ex);
      }
    }

    /// <summary>
    /// Starts the delete through TaskMonitor without awaiting it.
    /// </summary>
    private void onDelete()
    {
      TaskMonitor.Create(deleteAsync);
    }

    private async Task deleteAsync()
    {
      // The messages and the closing of the settings only happen after the delete call completes.
      await ViewModelLocator.Instance.ContactsManager.DeleteContactsList(ContactsList.Guid, ContactsListExt.IsPublic);

      CMessengerManager.CONTACTSLISTS_ACTION.Send(new CContactsListAction() { Update = true, ActionName = EContactsListAction.EDeleteMyContactsList });
      CMessengerManager.REMOVE_CONTACTS_LIST.Send(ContactsListExt);
      ViewModelLocator.Instance.ContactsManager.SettingsManager.Command_CloseSettings.Execute(null);
    }

    /// <summary>
    /// Adds the saved list to MyContactsList and refreshes the people manager's lists once that add
    /// finishes. The caller does not wait for either step. The create broadcast, the lookup by Guid
    /// and ADD_CONTACTS_LIST run immediately, so they may run before the add and refresh are done.
    /// </summary>
    private void sendSavesMessenger(CContactsListExt contactsListExt)
    {
      ViewModelLocator.Instance.ContactsManager.AddContactsListExtInMyContactsList(contactsListExt, false).ContinueWith(async t =>
      {
        await CTwsManager.PeopleManager.RefreshListsAsync();
      });
      CMessengerManager.CONTACTSLISTS_ACTION.Send(new CContactsListAction() { Update = true, ActionName = EContactsListAction.ECreateMyContactsList });
      var contatcsList = CTwsManager.PeopleManager.GetListByGuid(contactsListExt.Guid);
      ViewModelLocator.Instance.ContactsManager.SettingsManager.Command_CloseSettings.Execute(null);
      CMessengerManager.ADD_CONTACTS_LIST.Send(contatcsList);
    }

    private void saveAfterChange(bool update = true, EContactsListAction action = EContactsListAction.EUpdateMyContactsList)
    {
      // Starts the save through TaskMonitor and does not wait for it. Callers continue before the
      // save finishes.
      TaskMonitor.Create(() => saveAfterChangeAsync(update, action));
    }

    private async Task saveAfterChangeAsync(bool update = true, EContactsListAction action = EContactsListAction.EUpdateMyContactsList)
    {
      // A pending picture is uploaded only when the list has a GroupCollab Guid. The returned
      // Base64 text replaces the GroupCollab picture before the list is saved. _contactPictureExt
      // is not cleared here.
      if (_contactPictureExt != null && !String.IsNullOrWhiteSpace(ContactsList.GroupCollabGuid))
      {
        var pictureBase64 = await CWebServicesManager.Instance.User.TWS_SetContactPictureAsync(ViewModelLocator.Instance.Main.MyUser.Token.Guid,ContactsList.GroupCollabGuid, _contactPictureExt.Data, _contactPictureExt.ImageFormat);
        ContactsList.GroupCollab.Picture = pictureBase64;
      }

      // The lists are refreshed only after the contacts manager has finished updating.
      await saveContactsListAsync(ContactsList,update, action);
      ViewModelLocator.Instance.ContactsManager.ListsManager.RefreshContactsLists();
    }

    /// <summary>
    /// The shared path for saving both the edited list and a new subscription list.
    /// </summary>
    private async Task saveContactsListAsync(CContactsList contactsList, bool update, EContactsListAction action)
    {
      await ViewModelLocator.Instance.ContactsManager.UpdateMyContactsList(contactsList, update, action);
    }

    private void onSubscribePublicContactsList()
    {
      TaskMonitor.Create(onSubscribePublicContactsListAsync);
    }

    /// <summary>
    /// Subscribing creates a new list with no Guid that points at the public list through
    /// PublicIdentifier. It is placed after the Normal lists, appears in the caller, and is saved
    /// with the ESubscribePublicContactsList action.
    /// </summary>
    private async Task onSubscribePublicContactsListAsync()
    {
      var contactsList = new CContactsList()
      {
        Name = ContactsList.Name,
        PublicIdentifier = ContactsList.Guid,
        Position = ViewModelLocator.Instance.ContactsManager.ListsManager.MyLists.Where(u => u.ContactsList.Type == ETypeList.Normal).Count(),
        OwnerFirstname = ContactsList.OwnerFirstname,
        OwnerLastname = ContactsList.OwnerLastname,
        IsInCaller = true
      };

      await saveContactsListAsync(contactsList, true, EContactsListAction.ESubscribePublicContactsList);
    }

    #endregion private methods

  }
}
