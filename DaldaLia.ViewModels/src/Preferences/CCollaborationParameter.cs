/*
 * Builds the preferences list of collaboration entries. It merges the user's AD/LDAP collaboration
 * directories with the user's Google/Office365 calendar collaborations by Guid, sorts them by name
 * and attaches each saved infos record to its entry. Each CCollaborationItem keeps the saved infos
 * plus an editable clone whose password has been run through DecrypterChaine. Save runs the
 * clone's password through EncrypterChaine and sends it. Sync asks the server to synchronize and
 * then polls the result every 5 seconds until it reaches FAILED or COMPLETED.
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
using TWS_Localizing;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Extensions;
using TWS_Security;
using BrideNor;

namespace DaldaLia.ViewModels.Preferences
{
    public class CCollaborationParameter : ViewModelBase
    {
        #region Variables

        /// <summary>
        /// Read once at construction and used for all three fetches in initAsync, so
        /// ViewModelLocator.CurrentUser must be set before this class is created.
        /// </summary>
        private readonly string _tokenGuid;
        private ObservableCollection<CCollaborationItem> _collaborationItems;

        /// <summary>
        /// Whitelists: directories of other server types and calendars of other server types are
        /// dropped during loading.
        /// </summary>
        private readonly EDirectoryServerType[] _authorizeDirectories = new[] { EDirectoryServerType.AD, EDirectoryServerType.LDAP };
        private readonly EServerType[] _autorizedCalendars = new[] { EServerType.GOOGLE, EServerType.OFFICE365 };

        #endregion

        #region Constructors

        public CCollaborationParameter()
        {
            _tokenGuid = ViewModelLocator.CurrentUser.Token.Guid;
            init();
        }

        #endregion

        #region Properties

        public ObservableCollection<CCollaborationItem> CollaborationItems
        {
            get
            {
                if (_collaborationItems == null)
                    _collaborationItems = new ObservableCollection<CCollaborationItem>();

                return _collaborationItems;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// TaskMonitor runs loading without blocking the constructor; entries appear in
        /// CollaborationItems as they are added.
        /// </summary>
        private void init() => TaskMonitor.Create(initAsync);

        private async Task initAsync()
        {
            var _collaborationGuids = ViewModelLocator.CurrentUser.UserProfile.CollaborationGuids;

            // Keeps only COLLABORATION directories that are not MANUAL and whose server type is AD
            // or LDAP.
            var directories = (await CWebServicesManager.Instance.User.TWS_GetMyDirectoriesAsync(_tokenGuid)).Where(u => u.Type == EDirectoryType.COLLABORATION && u.ServerType != EDirectoryServerType.MANUAL && _authorizeDirectories.Contains(u.ServerType)).ToObservableCollection();

            foreach (CDirectory d in directories)
            {
                CCollaborationItem item = new CCollaborationItem() { Name = d.Name, Guid = d.Guid, CollaborationType = ECollaborationType.DIRECTORY };

                // Maps the directory server type to EServerType by enum member name; if no member
                // has the same name, ServerType stays at its default value.
                if (Enum.TryParse(d.ServerType.ToString(), out EServerType type))
                    item.ServerType = type;

                CollaborationItems.Add(item);
            }

            var collaborations = (await CWebServicesManager.Instance.User.TWS_GetMyCollaborationsAsync(_tokenGuid)).Where(u => _autorizedCalendars.Contains(u.ServerType)).ToObservableCollection();

            foreach (CCollaborationServer collaboration in collaborations)
            {
                // A calendar whose Guid equals a directory's Guid merges into that entry as BOTH
                // instead of adding a second row; otherwise a CALENDAR entry is named from the
                // localized server type name.
                var _item = CollaborationItems.FirstOrDefault(u => u.Guid == collaboration.Guid);

                if (_item == null)
                {
                    _item = new CCollaborationItem() { Name = collaboration.ServerType.ToString().GetString(), Guid = collaboration.Guid, CollaborationType = ECollaborationType.CALENDAR, ServerType = collaboration.ServerType };
                    CollaborationItems.Add(_item);
                }
                else
                    _item.CollaborationType = ECollaborationType.BOTH;
            }

            // Sorting happens before infos are attached, so the lookups below run on the
            // name-ordered list.
            CollaborationItems.Sort(u => u.Name);

            var informations = await CWebServicesManager.Instance.User.TWS_GetCollaborationInfosAsync(_tokenGuid);

            foreach (CCollaborationInfos collaborationInfo in informations)
            {
                CCollaborationItem item = null;

                // Infos without a DirectoryGuid match the first entry with the same ServerType,
                // e.g. a GOOGLE infos record attaches to the first GOOGLE row; others match by
                // Guid. Infos with no matching entry are ignored.
                if (collaborationInfo.DirectoryGuid == null)
                    item = CollaborationItems.FirstOrDefault(u => u.ServerType == collaborationInfo.ServerType);
                else
                    item = CollaborationItems.FirstOrDefault(u => u.Guid == collaborationInfo.DirectoryGuid);

                if (item != null)
                    item.SetCollaborationInfos(collaborationInfo);
            }
        }

        #endregion
    }

    public class CCollaborationItem : ViewModelBase
    {

        #region Variables

        /// <summary>
        /// Same key for both directions: decrypting loaded passwords and encrypting passwords
        /// before saving.
        /// </summary>
        private readonly CCryptage _cryptage = new CCryptage(SKey.__KEY__COLLABORATION__);

        private string _name;
        private string _guid;
        private EServerType _serverType;
        private ECollaborationType _collaborationType;
        private CCollaborationInfos _collaborationInfos;
        private CCollaborationInfos _editingCollaborationInfos;
        private bool _isSynchronizing;
        /// <summary>
        /// Starts true, so an entry with no saved infos opens in edit mode; SetCollaborationInfos
        /// and onSaveAsync switch it off.
        /// </summary>
        private bool _isEditing = true;

        private RelayCommand _command_Edit;
        private RelayCommand<bool> _command_Save;
        private RelayCommand _command_Delete;
        private RelayCommand _command_Sync;

        #endregion

        #region Constructors

        public CCollaborationItem() { }

        #endregion

        #region Properties

        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                RaisePropertyChanged(() => Name);
            }
        }

        public string Guid
        {
            get => _guid;
            set
            {
                _guid = value;
                RaisePropertyChanged(() => Guid);
            }
        }

        public ECollaborationType CollaborationType
        {
            get => _collaborationType;
            set
            {
                _collaborationType = value;
                RaisePropertyChanged(() => CollaborationType);
            }
        }

        public EServerType ServerType
        {
            get => _serverType;
            set
            {
                _serverType = value;
                RaisePropertyChanged(() => ServerType);
            }
        }

        public bool IsEditing
        {
            get => _isEditing;
            set
            {
                _isEditing = value;
                RaisePropertyChanged(() => IsEditing);
            }
        }

        /// <summary>
        /// Only Google entries show the email field.
        /// </summary>
        public bool DisplayEmailBox
        {
            get
            {
                if (ServerType == EServerType.GOOGLE)
                    return true;

                return false;
            }
        }

        public RelayCommand Command_Edit
        {
            get
            {
                if (_command_Edit == null)
                    _command_Edit = new RelayCommand(onEdit);

                return _command_Edit;
            }
        }

        /// <summary>
        /// When no infos were attached, the first read creates defaults from the current user,
        /// which DisplayError and the edit form rely on.
        /// </summary>
        public CCollaborationInfos EditingCollaborationInfos
        {
            get
            {
                if (_editingCollaborationInfos == null)
                    _editingCollaborationInfos = initCollaborationInfos();

                return _editingCollaborationInfos;
            }
            set
            {
                _editingCollaborationInfos = value;
                RaisePropertyChanged(() => EditingCollaborationInfos);
            }
        }

        public RelayCommand<bool> Command_Save
        {
            get
            {
                if (_command_Save == null)
                    _command_Save = new RelayCommand<bool>(onSave);

                return _command_Save;
            }
        }

        public RelayCommand Command_Delete
        {
            get
            {
                if (_command_Delete == null)
                    _command_Delete = new RelayCommand(onDelete);

                return _command_Delete;
            }
        }

        public RelayCommand Command_Sync
        {
            get
            {
                if (_command_Sync == null)
                    _command_Sync = new RelayCommand(onSync);

                return _command_Sync;
            }
        }

        public bool IsSynchronizing
        {
            get => _isSynchronizing;
            set
            {
                _isSynchronizing = value;
                RaisePropertyChanged(() => IsSynchronizing);
            }
        }

        /// <summary>
        /// Sync is offered only for directory-backed entries (DIRECTORY or BOTH) and only when the
        /// EnabledUserSync parameter is on.
        /// </summary>
        public bool CanSynchronize
        {
            get
            {
                if (CollaborationType == ECollaborationType.BOTH || CollaborationType == ECollaborationType.DIRECTORY)
                    if (ViewModelLocator.Parameters.EnabledUserSync.TypedValue)
                        return true;

                return false;
            }
        }

        /// <summary>
        /// For directory-backed entries without saved infos, the lazily created defaults have
        /// Successful false, so the error shows until a successful sync result arrives.
        /// </summary>
        public bool DisplayError
        {
            get
            {
                if (CollaborationType == ECollaborationType.BOTH || CollaborationType == ECollaborationType.DIRECTORY)
                    if (EditingCollaborationInfos.LastSync.Successful == false)
                        return true;

                return false;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Keeps the saved record untouched for restoring and edits a clone with a decrypted
        /// password. It then polls for the current status without starting a new sync.
        /// </summary>
        public void SetCollaborationInfos(CCollaborationInfos collaborationInfos)
        {
            _collaborationInfos = collaborationInfos;
            EditingCollaborationInfos = collaborationInfos.Clone() as CCollaborationInfos;
            EditingCollaborationInfos.Password = _cryptage.DecrypterChaine(EditingCollaborationInfos.Password);
            IsEditing = false;

            TaskMonitor.Create(() => onSyncAsync(false));
        }

        private void onSync() => TaskMonitor.Create(() => onSyncAsync(true));

        /// <summary>
        /// With startSync true, it first requests a sync and shows PENDING with zeroed counters. It
        /// then polls until the server returns no result or the status is FAILED or COMPLETED, and
        /// finally loads the last sync result.
        /// </summary>
        private async Task onSyncAsync(bool startSync)
        {
            try
            {
                IsSynchronizing = true;

                if (startSync)
                {
                    await CWebServicesManager.Instance.Directory.TWS_SyncDirectoryByUserAsync(EditingCollaborationInfos);

                    // Nested LastSync fields do not notify, so the whole EditingCollaborationInfos
                    // property is raised to refresh the bindings.
                    EditingCollaborationInfos.LastSync.Status = EDirectoryUpdateStatus.PENDING;
                    EditingCollaborationInfos.LastSync.Created = 0;
                    EditingCollaborationInfos.LastSync.Updated = 0;
                    EditingCollaborationInfos.LastSync.Ignored = 0;
                    EditingCollaborationInfos.LastSync.Deleted = 0;
                    RaisePropertyChanged("EditingCollaborationInfos");

                    // Gives the server time before the first poll.
                    await Task.Delay(5000);
                }

                while (true)
                {
                    var result = await CWebServicesManager.Instance.Directory.TWS_GetSyncsByDirectoryResultsAsync(ViewModelLocator.CurrentUser.Token.Guid, EditingCollaborationInfos.DirectoryGuid);

                    // A null result means there is no sync to follow, which ends polling straight
                    // away.
                    if (result.Result == null)
                        break;

                    EditingCollaborationInfos.LastSync = result.Result;
                    RaisePropertyChanged("DisplayError");

                    // The wait comes before the status check, so even a COMPLETED result waits 5
                    // seconds before the final fetch.
                    await Task.Delay(5000);

                    if (EditingCollaborationInfos.LastSync.Status == EDirectoryUpdateStatus.FAILED ||
                       EditingCollaborationInfos.LastSync.Status == EDirectoryUpdateStatus.COMPLETED)
                        break;
                }

                // This call uses the infos' own Guid, unlike the polling call which uses
                // DirectoryGuid; the result is applied only when Ok.
                var lastSync = await CWebServicesManager.Instance.Directory.TWS_GetLastSyncsByDirectoryResultsAsync(ViewModelLocator.CurrentUser.Token.Guid, EditingCollaborationInfos.Guid);
                if (lastSync.Ok)
                    EditingCollaborationInfos.LastSync = lastSync.Result;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            finally
            {
                // Runs even after an exception, so the busy flag is always cleared and the error
                // display is refreshed.
                IsSynchronizing = false;
                RaisePropertyChanged("DisplayError");
            }
        }

        private void onDelete() => TaskMonitor.Create(onDeleteAsync);

        /// <summary>
        /// Clears the credentials and saves them through the normal save path. IsEditing is set
        /// afterwards because onSaveAsync ends by setting it false, and the entry should reopen the
        /// edit form.
        /// </summary>
        private async Task onDeleteAsync()
        {
            EditingCollaborationInfos.Username = null;
            EditingCollaborationInfos.Password = null;
            EditingCollaborationInfos.Email = null;
            await onSaveAsync(true);
            IsEditing = true;
        }

        private void onSave(bool saved) => TaskMonitor.Create(() => onSaveAsync(saved));

        /// <summary>
        /// With saved false this acts as cancel: edits are discarded and replaced by the last saved
        /// record, or by fresh defaults if none exists. With saved true, a failed save leaves
        /// _collaborationInfos unchanged, so the form reverts to the previously saved state.
        /// </summary>
        private async Task onSaveAsync(bool saved)
        {
            if (saved)
            {
                var collaborationToSend = EditingCollaborationInfos.Clone() as CCollaborationInfos;
                collaborationToSend.Password = _cryptage.EncrypterChaine(collaborationToSend.Password);
                // Ties the record to this entry's Guid whatever was in the edited copy.
                collaborationToSend.DirectoryGuid = this.Guid;

                var result = await CWebServicesManager.Instance.User.TWS_SaveCollaborationInfosAsync(ViewModelLocator.CurrentUser.Token.Guid, collaborationToSend);

                if (result.Ok)
                    _collaborationInfos = result.Result;
            }

            if (_collaborationInfos != null)
            {
                EditingCollaborationInfos = _collaborationInfos.Clone() as CCollaborationInfos;
                EditingCollaborationInfos.Password = _cryptage.DecrypterChaine(EditingCollaborationInfos.Password);
            }
            else
                EditingCollaborationInfos = initCollaborationInfos();

            IsEditing = false;
        }

        private CCollaborationInfos initCollaborationInfos()
        {
            // Defaults: the entry's server type and Guid, the user's first email and username, and
            // a LastSync marked unsuccessful with the "never_sync" message.
            return new CCollaborationInfos()
            {
                ServerType = ServerType,
                DirectoryGuid = this.Guid,
                Email = getEmail(),
                Username = ViewModelLocator.CurrentUser.Contact.Contact.UserInfos.Username,
                LastSync = new CSyncResult() { Successful = false, ErrorMessage = "never_sync", Status = default(EDirectoryUpdateStatus) }
            };
        }

        private string getEmail()
        {
            // Returns null when the contact has no email.
            if (ViewModelLocator.CurrentUser.Contact.Contact.Emails.Count > 0)
                return ViewModelLocator.CurrentUser.Contact.Contact.Emails[0].Value;

            return null;
        }

        private void onEdit() => IsEditing = true;

        #endregion
    }
}
