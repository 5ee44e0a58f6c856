/*
 * Keeps one shared view model for the audio preferences: the user's sounds, the announcement list
 * derived from them, the speaker and microphone device lists, the alert-sound defaults and the
 * online voicemail announcement. Init must run once before the rest is used: it resolves the audio
 * manager from the IoC container, starts the background sound load, subscribes to sound-file and
 * device-change messages, picks default devices and alert sounds, and starts loading the voicemail
 * selection. Sound data comes from web service calls run through TaskMonitor without waiting. When
 * they finish, the handlers refill the collections in place and raise change notifications. Device
 * and volume values are read from and written to the current user's local settings through
 * ViewModelLocator, while the audio manager applies them.
 */
using System.Linq;
using System;
using System.Collections.ObjectModel;
using DorsaLix;
using ZenvoTec;
using TWS_Localizing.Languages;
using TWS_Logger;
using DaldaLia.ViewModels.Main;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ZenvoTec.Interfaces;
using GalaSoft.MvvmLight.Ioc;
using ZenvoTec.Messenger;
using System.IO;
using GalaSoft.MvvmLight.Messaging;
using ZenvoTec.Extensions;
using ZenvoTec.Tools;
using ZenvoTec.Enums;
using TWS_Manager;
using System.Threading.Tasks;

using Sharpnado.Tasks;
using RaldaNo;

namespace DaldaLia.ViewModels.Preferences.AudioLibrary
{

    /// <summary>
    /// The constructor is private, so the single instance comes from Instance, and it holds no data
    /// until Init runs.
    /// </summary>
    public class CAudioLibrary : ObservableObject
    {

        #region private variables
        /// <summary>
        /// Assigned only in Init, and only when IAudioManager is registered; otherwise it stays
        /// null.
        /// </summary>
        private IAudioManager _audioManager;
        /// <summary>
        /// Device caches filled lazily on the first read of SpeakerDevices or MicroDevices that
        /// finds the audio manager registered.
        /// </summary>
        private ObservableCollection<CSoundDeviceInfo> _speakerDevices;
        private ObservableCollection<CSoundDeviceInfo> _microDevices;
        private ObservableCollection<CMediaFile> _mySoundsList;
        /// <summary>
        /// Lazy&lt;T&gt; with its default thread-safety mode builds the instance once, on the first
        /// read of Instance, even when several threads read it together.
        /// </summary>
        private static readonly Lazy<CAudioLibrary> _instance = new Lazy<CAudioLibrary>(() => new CAudioLibrary());
        private RelayCommand<string> _commandDownloadAudio;
        private RelayCommand<CMediaFile> _commandDeleteSound;
        private bool _isPlaying;
        /// <summary>
        /// Set to "Loading" while an upload runs and to an empty string when the upload ends.
        /// </summary>
        private string _loadingNewSoundMessage;
        private ObservableCollection<CMediaFile> _myAnnouncementList;
        /// <summary>
        /// Written by setSelectedVoiceMailMediaGuid and reset to null by the
        /// SelectedVoiceMailMediaGuid getter.
        /// </summary>
        private string _selectedVoiceMailMediaGuid;
        #endregion

        public static CAudioLibrary Instance => _instance.Value;

        #region Constructors

        private CAudioLibrary()
        {

        }

        #endregion
        /// <summary>
        /// The getter creates an empty collection on first read so bindings never receive null.
        /// getAllSoundAsync refills this same instance with ClearAndAddRange rather than calling
        /// the setter.
        /// </summary>
        public ObservableCollection<CMediaFile> MySoundsList
        {
            get
            {
                if (_mySoundsList == null)
                {
                    _mySoundsList = new ObservableCollection<CMediaFile>();
                }
                return _mySoundsList;
            }
            set
            {
                _mySoundsList = value;
                RaisePropertyChanged(nameof(MySoundsList));
            }
        }

        /// <summary>
        /// Builds a new collection on every read from the sounds whose MediaReferenceGuid is null.
        /// Edits to the returned collection do not reach MySoundsList, and bindings refresh only
        /// when getAllSoundAsync raises its change notification.
        /// </summary>
        public ObservableCollection<CMediaFile> MySoundsListNoActive
        {
            get { return MySoundsList.Where(l => l.MediaReferenceGuid == null).ToObservableCollection(); }
        }

        /// <summary>
        /// Recomputed on every read, and getSoundAlerts waits on a web call, so each read blocks
        /// until the server answers.
        /// </summary>
        public ObservableCollection<CMediaFile> MySoundsAlertList
        {
            get
            {
                return getSoundAlerts();

            }
        }




        /// <summary>
        /// onStoppedPlayEvent sets this to false when the audio manager reports that playback
        /// stopped.
        /// </summary>
        public bool IsPlaying
        {
            get { return _isPlaying; }
            set { _isPlaying = value; RaisePropertyChanged(nameof(IsPlaying)); }
        }

        public string LoadingNewSoundMessage
        {
            get { return _loadingNewSoundMessage; }
            set { _loadingNewSoundMessage = value; RaisePropertyChanged(nameof(LoadingNewSoundMessage)); }
        }


        #region commands


        /// <summary>
        /// Created once on first read; each execution starts a background delete through
        /// onDeleteSound.
        /// </summary>
        public RelayCommand<CMediaFile> CommandDeleteSound
        {
            get
            {
                if (_commandDeleteSound == null)
                {
                    _commandDeleteSound = new RelayCommand<CMediaFile>(onDeleteSound);
                }
                return _commandDeleteSound;
            }

        }


        #endregion




        #region Speaker and Micro



        /// <summary>
        /// While IAudioManager is not registered the getter returns null and does not cache that
        /// result, so a later read tries again. Assigning a collection replaces the cache and
        /// notifies bindings.
        /// </summary>
        public ObservableCollection<CSoundDeviceInfo> SpeakerDevices
        {
            get
            {
                if (_speakerDevices == null)
                {
                    if (SimpleIoc.Default.IsRegistered<IAudioManager>())
                    {
                        _speakerDevices = _audioManager.GetSoundDeviceInfos().ToObservableCollection();
                    }
                }

                return _speakerDevices;
            }
            set { _speakerDevices = value; RaisePropertyChanged(nameof(SpeakerDevices)); }
        }

        /// <summary>
        /// Same lazy pattern as SpeakerDevices, filled from the audio manager's microphone list.
        /// </summary>
        public ObservableCollection<CSoundDeviceInfo> MicroDevices
        {
            get
            {
                if (_microDevices == null)
                {
                    if (SimpleIoc.Default.IsRegistered<IAudioManager>())
                    {
                        _microDevices = _audioManager.GetMicroDeviceInfos().ToObservableCollection();
                    }
                }
                return _microDevices;
            }
            set { _microDevices = value; RaisePropertyChanged(nameof(MicroDevices)); }
        }

        /// <summary>
        /// The getter returns the device stored in local settings, while the setter only hands the
        /// value to the audio manager. The stored setting is written by SelectedSpeakerDevice
        /// instead.
        /// </summary>
        public CSoundDeviceInfo CurrentSpeakerDevice
        {
            get { return ViewModelLocator.Instance.Main.MyUser.LocalSettings.SelectedSpeakerDevice; }
            set
            {
                _audioManager.SetSoundDevice(value);
                RaisePropertyChanged(nameof(CurrentSpeakerDevice));
            }
        }
        /// <summary>
        /// Reads the stored volume but only applies a new value through the audio manager;
        /// VolumeSpeakerDevice stores it as well.
        /// </summary>
        public Int32 CurrentVolumeSpeakerDevice
        {
            get { return ViewModelLocator.Instance.Main.MyUser.LocalSettings.SpeakerVolume; }
            set { _audioManager.SetVolume(value); RaisePropertyChanged(nameof(CurrentVolumeSpeakerDevice)); }
        }

        /// <summary>
        /// Stores the choice in the user's local settings without passing it to the audio manager.
        /// </summary>
        public CSoundDeviceInfo SelectedSpeakerDevice
        {
            get { return ViewModelLocator.Instance.Main.MyUser.LocalSettings.SelectedSpeakerDevice; }
            set
            {
                ViewModelLocator.Instance.Main.MyUser.LocalSettings.SelectedSpeakerDevice = value;
                RaisePropertyChanged(nameof(SelectedSpeakerDevice));
            }
        }
        /// <summary>
        /// Stores the volume in local settings and applies it through the audio manager in the same
        /// step. A stored value of -1 is treated as unset by selectDefaultSoundDevice.
        /// </summary>
        public Int32 VolumeSpeakerDevice
        {
            get { return ViewModelLocator.Instance.Main.MyUser.LocalSettings.SpeakerVolume; }
            set
            {
                ViewModelLocator.Instance.Main.MyUser.LocalSettings.SpeakerVolume = value;
                _audioManager.SetVolume(value); RaisePropertyChanged(nameof(VolumeSpeakerDevice));
            }
        }
        /// <summary>
        /// The setter raises no change notification; buildAnnouncementList raises it after filling
        /// the collection.
        /// </summary>
        public ObservableCollection<CMediaFile> MyAnnouncementList
        {
            get
            {
                if (_myAnnouncementList == null)
                {
                    _myAnnouncementList = new ObservableCollection<CMediaFile>();
                }
                return _myAnnouncementList;
            }
            set => _myAnnouncementList = value;
        }

        /// <summary>
        /// A fresh filtered copy on each read, holding only the announcements whose
        /// MediaReferenceGuid is null.
        /// </summary>
        public ObservableCollection<CMediaFile> MyAnnouncementListNoActive
        {
            get { return MyAnnouncementList.Where(l => l.MediaReferenceGuid == null).ToObservableCollection(); }
        }

        public String SelectedVoiceMailMediaGuid
        {
            get
            {
                // Once announcements are loaded, any GUID that is not among the unreferenced ones resets the selection,
                // including null and a stale value. The reset also sends a null voicemail
                // selection to the server, so reading this property can issue a web call.
                if (MyAnnouncementList.Count > 0 && !MyAnnouncementList.Where(l => l.MediaReferenceGuid == null).Select(a => a.Guid).Contains(_selectedVoiceMailMediaGuid))
                {
                    setVoiceMailMedia(null);
                    _selectedVoiceMailMediaGuid = null;
                }
                return _selectedVoiceMailMediaGuid;
            }

            // Setting only starts the server call. The backing field changes after
            // setVoiceMailMediaAsync succeeds, so a read right after a set still returns the
            // previous value.
            set
            {
                setVoiceMailMedia(value);
            }
        }

        /// <summary>
        /// Created once on first read; each execution starts a background download of the media
        /// with the given guid.
        /// </summary>
        public RelayCommand<String> CommandDownloadMediaFile
        {
            get
            {
                if (_commandDownloadAudio == null)
                {
                    _commandDownloadAudio = new RelayCommand<string>(downloadMediaFile);
                }
                return _commandDownloadAudio;
            }
        }

        #endregion
        /// <summary>
        /// Order matters: the audio manager must be resolved before selectDefaultSoundDevice reads
        /// SpeakerDevices. Any exception is logged and skips every step after it.
        /// </summary>
        public void Init()
        {
            try
            {
                if (SimpleIoc.Default.IsRegistered<IAudioManager>())
                {
                    _audioManager = SimpleIoc.Default.GetInstance<IAudioManager>();
                    // The event handler is attached on each call, so calling Init a second time
                    // would attach onStoppedPlayEvent twice.
                    _audioManager.OnStoppedEvent += onStoppedPlayEvent;
                }
                // Starts the load without waiting, so the alert defaults chosen below usually see
                // an empty list. getAllSoundAsync repeats that step once the sounds arrive.
                getAllSound();

                // File paths arriving through SEND_SOUND_FILE go to onReceiveSoundToSave, which
                // uploads them.
                CMessengerManager.SEND_SOUND_FILE.Receive(this, onReceiveSoundToSave);

                CMessengerManager.COMPUTERDEVICE_CHANGED.Receive(this, onComputerDevicesChanged);
                selectDefaultSoundDevice();
                selectDefaultSoundAlerts();
                initVoiceMailMedia();
            }
            catch (Exception x)
            {
                CLogger.Error(x);
            }
        }

        private void initVoiceMailMedia()
        {
            // Started in the background; Init does not wait for the voicemail selection.
            TaskMonitor.Create(initVoiceMailMediaAsync);
        }

        /// <summary>
        /// Asks the server which announcement is online for the current user and stores its
        /// MediaReferenceGuid as the selection. If the call is not Ok, the selection stays as it
        /// was.
        /// </summary>
        private async Task initVoiceMailMediaAsync()
        {
            CResult<CMediaFile> result = await BrideNor.CWebServicesManager.Instance.Audio.TWS_MailGetOnlineAnnouncementByUserAsync(ViewModelLocator.CurrentUser.Token.Guid);
            if (result.Ok)
            {
                setSelectedVoiceMailMediaGuid(result.Result.MediaReferenceGuid);
            }
        }

        /// <summary>
        /// Runs the server update in the background so the SelectedVoiceMailMediaGuid accessors
        /// return at once.
        /// </summary>
        private void setVoiceMailMedia(string selectedVoiceMailMediaGuid)
        {
            TaskMonitor.Create(() => setVoiceMailMediaAsync(selectedVoiceMailMediaGuid));
        }

        /// <summary>
        /// After the server accepts the new announcement, both lists are updated in the same way.
        /// With a previous selection, the entry referencing it is removed, every IsOnline flag is
        /// cleared and the newly chosen Guid is marked online. The file returned by the server is
        /// then added. For example, with old selection "A" and new value "B", the entry referencing
        /// "A" goes, the entry with Guid "B" becomes online, the server's file is appended and the
        /// field becomes "B". With no previous selection, the returned file is added but the field
        /// is not updated here.
        /// </summary>
        private async Task setVoiceMailMediaAsync(string selectedVoiceMailMediaGuid)
        {
            var result = await BrideNor.CWebServicesManager.Instance.Audio.TWS_MailSetOnlineAnnouncementByGuidAsync(ViewModelLocator.CurrentUser.Token.Guid, selectedVoiceMailMediaGuid);
            if (result.Ok)
            {
                if(_selectedVoiceMailMediaGuid!=null)
                {
                    // The entry is looked up in the announcement list. buildAnnouncementList fills
                    // that list with items taken from _mySoundsList, so the same object is removed
                    // here.
                    _mySoundsList.Remove(_myAnnouncementList.FirstOrDefault(ann => ann.MediaReferenceGuid == _selectedVoiceMailMediaGuid));

                    // ToList forces the deferred Select to run; without it the lambda that clears
                    // IsOnline would never run.
                    _mySoundsList.Select(ann => { ann.IsOnline = false; return ann; }).ToList();
                    _mySoundsList.FirstOrDefault(ann => ann.Guid == selectedVoiceMailMediaGuid).IsOnline = true;
                }
                _mySoundsList.Add(result.Result);
                RaisePropertyChanged(nameof(MySoundsList));

                if(_selectedVoiceMailMediaGuid != null)
                {
                    _myAnnouncementList.Remove(_myAnnouncementList.FirstOrDefault(ann => ann.MediaReferenceGuid == _selectedVoiceMailMediaGuid));

                    _myAnnouncementList.Select(ann => { ann.IsOnline = false; return ann; }).ToList();
                    _myAnnouncementList.FirstOrDefault(ann => ann.Guid == selectedVoiceMailMediaGuid).IsOnline = true;
                }
                _myAnnouncementList.Add(result.Result);
                RaisePropertyChanged(nameof(MyAnnouncementList));

                if(_selectedVoiceMailMediaGuid != null)
                {
                    setSelectedVoiceMailMediaGuid(selectedVoiceMailMediaGuid);
                }

            }
        }

        /// <summary>
        /// Sets the selection and notifies bindings without passing through the public setter, so
        /// no server call is made for values that already came from the server.
        /// </summary>
        private void setSelectedVoiceMailMediaGuid(string value)
        {
            _selectedVoiceMailMediaGuid = value;
            RaisePropertyChanged(nameof(SelectedVoiceMailMediaGuid));
        }

        private void selectDefaultSoundDevice()
        {
            // Falls back to the first device when nothing is stored or the stored device is no
            // longer present, or to null when SpeakerDevices is empty. A null SpeakerDevices
            // fails here.
            if (SelectedSpeakerDevice == null || !SpeakerDevices.Any(u => u.Guid == SelectedSpeakerDevice.Guid))
            {
                SelectedSpeakerDevice = SpeakerDevices.FirstOrDefault();
            }
            else
            {
                // Replaces the stored object with the instance from the current list that has the
                // same Guid, so the setting refers to the listed device object.
                SelectedSpeakerDevice = SpeakerDevices.FirstOrDefault(u => u.Guid == SelectedSpeakerDevice.Guid);
            }

            // -1 marks an unset volume; the setter stores 80 and applies it through the audio
            // manager.
            if (VolumeSpeakerDevice == -1)
            {
                VolumeSpeakerDevice = 80;
            }

            RaisePropertyChanged(nameof(SelectedSpeakerDevice));

        }

        private void selectDefaultSoundAlerts()
        {
            // Only empty settings are filled, from the sound with the matching default name. If no
            // such sound is loaded yet, the setting stays null until the sound list has loaded.
            if (string.IsNullOrWhiteSpace(ViewModelLocator.Parameters.IncomingCallFileId.TypedValue))
            {
                ViewModelLocator.Parameters.IncomingCallFileId.TypedValue = MySoundsList.FirstOrDefault(u => u.Name == "DefaultIncomingCall")?.Guid;
            }
            if (string.IsNullOrWhiteSpace(ViewModelLocator.Parameters.CallingQueueFileId.TypedValue))
            {
                ViewModelLocator.Parameters.CallingQueueFileId.TypedValue = MySoundsList.FirstOrDefault(u => u.Name == "DefaultIncomingCallInQueue")?.Guid;
            }

            // Unlike the other three settings, NotificationFileId is checked for null before its
            // value is read.
            if (ViewModelLocator.Parameters.NotificationFileId != null && string.IsNullOrWhiteSpace(ViewModelLocator.Parameters.NotificationFileId.TypedValue))
            {
                ViewModelLocator.Parameters.NotificationFileId.TypedValue = MySoundsList.FirstOrDefault(u => u.Name == "DefaultNotification")?.Guid;
            }
            if (string.IsNullOrWhiteSpace(ViewModelLocator.Parameters.AddMessageInChatFileId.TypedValue))
            {
                ViewModelLocator.Parameters.AddMessageInChatFileId.TypedValue = MySoundsList.FirstOrDefault(u => u.Name == "DefaultSoundChat")?.Guid;
            }
        }

        #region Save Sound File

        /// <summary>
        /// Starts the upload in the background so the message handler returns at once.
        /// </summary>
        private void saveSound(string fileName)
        {
            TaskMonitor.Create(() => saveSoundAsync(fileName));
        }


        /// <summary>
        /// Reads the whole file into memory and uploads it as an ANNOUNCEMENT_SIMPLE named after
        /// the file. File read errors end the task before the upload.
        /// </summary>
        private async Task saveSoundAsync(string fileName)
        {
            LoadingNewSoundMessage = "Loading";

            CMediaFile file = new CMediaFile()
            {
                Name = Path.GetFileName(fileName),
                MediaType =  EMediaTWSType.ANNOUNCEMENT_SIMPLE

            };

            DorsaLix.CResult<CMediaFile> result = await BrideNor.CWebServicesManager.Instance.Audio.TWS_SaveAnnouncementAsync(ViewModelLocator.Instance.Main.MyUser.Token.Guid, ViewModelLocator.Instance.Main.MyUser.Token.DomainGuid, file, File.ReadAllBytes(fileName));

            // Success is judged by a non-null Result rather than by Ok.
            if (result.Result != null)
            {
                // getAllSound starts the reload and returns at once, so the message below is
                // cleared before the refreshed list arrives.
                getAllSound();
            }
            else
            {
                LoadingNewSoundMessage = result.ErrorMessage;

            }
            LoadingNewSoundMessage = string.Empty;

        }

        #endregion

        #region getAllSound

        /// <summary>
        /// Background wrapper; callers do not wait for the list to load.
        /// </summary>
        private void getAllSound()
        {
            TaskMonitor.Create(getAllSoundAsync);
        }

        private async Task getAllSoundAsync()
        {
            try
            {
                // Requests only media for the "TWS-CAL" application. A failed or null result
                // leaves the current list untouched.
                var result = await BrideNor.CWebServicesManager.Instance.Audio.TWS_GetUserMediaInfoByAppAsync("TWS-CAL", ViewModelLocator.Instance.Main.MyUser.Token.Guid);
                if (result.Ok)
                {

                    if (result.Result != null)
                    {
                        foreach (var mediaFile in result.Result)
                        {
                            try
                            {
                                // Turns the server-relative URL into a full URI based on TWS_Url.
                                // The per-file try block logs a bad URL and keeps going, leaving
                                // that file's URL unchanged.
                                mediaFile.URL = ZenvoTec.Tools.CTools.BuildUri(CTwsManager.TWS_Url, mediaFile.URL);
                                CLogger.Info("Load MediaFile " + mediaFile.Name + " URI : " + mediaFile.URL);
                            }
                            catch (Exception x)
                            {
                                CLogger.Error(x);
                            }
                        }
                        // Sorted by MediaType descending (higher enum values first), then by name.
                        // Two sounds of the same type named "b" and "a" end up as "a", "b".
                        MySoundsList.ClearAndAddRange(result.Result.OrderByDescending(u => u.MediaType).ThenBy(u => u.Name));
                        // Must follow the refill, since the announcement list is built from
                        // _mySoundsList.
                        buildAnnouncementList();
                        // Empty alert settings are filled once the default sounds are in the list.
                        selectDefaultSoundAlerts();
                        // Both properties are computed on read, so these notifications make
                        // bindings rebuild them from the new list.
                        RaisePropertyChanged(nameof(MySoundsAlertList));
                        RaisePropertyChanged(nameof(MySoundsListNoActive));
                    }
                }
            }
            catch (Exception x)
            {
                CLogger.Error(x);
            }

        }


        #endregion



        #region Events

        /// <summary>
        /// Messages with null content are ignored.
        /// </summary>
        private void onReceiveSoundToSave(NotificationMessage<string> notification)
        {
            string fileName = notification.Content;
            if (fileName != null)
            {
                saveSound(fileName);
            }
        }

        private void onDeleteSound(CMediaFile mediaFile)
        {
            TaskMonitor.Create(() => onDeleteSoundAsync(mediaFile));
        }

        /// <summary>
        /// The sound leaves MySoundsList only after the server confirms the delete; on failure the
        /// list is unchanged. The announcement list is not touched here.
        /// </summary>
        private async Task onDeleteSoundAsync(CMediaFile mediaFile)
        {
            var resultDelete = await BrideNor.CWebServicesManager.Instance.Audio.TWS_DeleteMediaFileAsync(mediaFile);
            if (resultDelete.Ok)
            {
                MySoundsList.Remove(mediaFile);
            }
        }

        private void onStoppedPlayEvent(object sender, EventArgs e)
        {
            IsPlaying = false;
        }


        #endregion

        #region Sound Alert

        /// <summary>
        /// Get Sounds files choose by the user for application alert
        /// </summary>
        /// <returns></returns>
        private ObservableCollection<CMediaFile> getSoundAlerts()
        {
            ObservableCollection<CMediaFile> files = new ObservableCollection<CMediaFile>();
            // The "None" entry has a non-empty Guid, so an alert setting that holds it counts as
            // filled and selectDefaultSoundAlerts will not replace it.
            CMediaFile none = new CMediaFile() { Name = Language.None, Guid = "None" };

            // AsyncHelpers.RunSync blocks the calling thread until the application list arrives.
            var applications = AsyncHelpers.RunSync(() => BrideNor.CWebServicesManager.Instance.User.TWS_GetAllApplicationsAsync(ViewModelLocator.Instance.Main.MyUser.Token.Guid));

            files.Add(none);
            // Keeps sounds of 40000 or less in Duration that belong to the "TWS-CAL"
            // application or to no application.
            files.AddRange(MySoundsList.Where(u => u.Duration <= 40000 && (u.ApplicationGuid == applications.FirstOrDefault(v => v.ShortName == "TWS-CAL").Guid || u.ApplicationGuid == null)).ToObservableCollection());
            return files;
        }
        #endregion

        #region Speaker
        /// <summary>
        /// The work is moved to the UI thread, since it changes a collection that bindings observe.
        /// </summary>
        private void onComputerDevicesChanged(NotificationMessage<EComputerDeviceType> obj)
        {
            SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
            {
                // The selection is read before the list is cleared, so it can be matched by Guid
                // in the refreshed list.
                CSoundDeviceInfo selected = ViewModelLocator.Instance.Main.MyUser.LocalSettings.SelectedSpeakerDevice;
                // Cleared and refilled in place, so bindings keep the same collection instance.
                SpeakerDevices.Clear();
                SpeakerDevices.AddRange(_audioManager.GetSoundDeviceInfos());
                if (selected != null)
                {
                    // If the device is no longer present, this stores null and
                    // selectDefaultSoundDevice then falls back to the first device.
                    SelectedSpeakerDevice = SpeakerDevices.FirstOrDefault(u => u.Guid == selected.Guid);
                }
                selectDefaultSoundDevice();
            });
        }
        #endregion


        /// <summary>
        /// Rebuilds the announcement list from _mySoundsList. Clear goes through the property,
        /// which creates the collection if needed. After it the count is zero, so the "None" entry
        /// is added first on every rebuild. Unlike the alert "None", this entry has no Guid.
        /// </summary>
        private void buildAnnouncementList()
        {
            MyAnnouncementList.Clear();
            try
            {
                if (_myAnnouncementList == null)
                {
                    _myAnnouncementList = new ObservableCollection<CMediaFile>();
                }

                if (_myAnnouncementList.Count == 0)
                {
                    CMediaFile none = new CMediaFile() { Name = Language.None };
                    _myAnnouncementList.Add(none);
                }

                // Sounds of 2000 or more in Duration qualify, as do sounds of type ANNOUNCEMENT.
                // For example, a 1500 ANNOUNCEMENT_SIMPLE sound is left out, a 1500 ANNOUNCEMENT
                // is included and a 2500 sound of any type is included.
                int presetDuration = 2000;
                if (_mySoundsList != null && _mySoundsList.Where(m => m.Duration >= presetDuration || m.MediaType == EMediaTWSType.ANNOUNCEMENT).Count() > 0)
                {
                    _myAnnouncementList.AddRange(_mySoundsList.Where(m => m.Duration >= presetDuration || m.MediaType == EMediaTWSType.ANNOUNCEMENT).ToObservableCollection());
                }

                if (_myAnnouncementList != null)
                {
                    // Reorders the entries, "None" included, with CompareSoundsList.
                    _myAnnouncementList.Sort(x => x, new CompareSoundsList());
                }

                RaisePropertyChanged(nameof(MyAnnouncementList));
            }
            catch (Exception x)
            {
                CLogger.Error(x);
            }
        }

        /// <summary>
        /// Hands the download to the main view model's Sound object in the background.
        /// </summary>
        private void downloadMediaFile(String guid)
        {
            TaskMonitor.Create(async () => await ViewModelLocator.Instance.Main.Sound.DownloadMedia(guid));
        }
    }

}
