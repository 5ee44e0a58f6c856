
namespace ZenvoTec.LocalDatabase
{
    using System.Collections.Generic;
    using LiteDB;

    using RaldaNo;
    using TWS_Logger;
    using ZenvoTec.Interfaces;
    using ILiteDatabase = ZenvoTec.Interfaces.ILiteDatabase;
    using ZenvoTec.Tools;

    /// <summary>
    /// CUserSettingsDb
    /// </summary>
    /// <seealso cref="Dirty" />
    /// <seealso cref="ILiteDatabase" />
    public class CUserSettingsDb : Dirty
                                   , ILiteDatabase
    {
        #region Properties

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        [BsonId]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the settings windows.
        /// </summary>
        /// <value>
        /// The settings windows.
        /// </value>
        public List<CSettingsWindow> SettingsWindows
        {
            // Set comes from the Dirty base; a setter that assigns the field directly skips
            // whatever change tracking Set performs.
            get => _settingsWindows;
            set => Set(ref _settingsWindows, value);
        }

        /// <summary>
        /// Starts as an empty list rather than null, so callers can add windows to a fresh instance
        /// without a null check.
        /// </summary>
        private List<CSettingsWindow> _settingsWindows = new List<CSettingsWindow>();

        /// <summary>
        /// Gets or sets a value indicating whether [display contacts manager settings large].
        /// </summary>
        /// <value>
        /// <c>true</c> if [display contacts manager settings large]; otherwise, <c>false</c>.
        /// </value>
        public bool DisplayContactsManagerSettingsLarge
        {
            get => _displayContactsManagerSettingsLarge;
            set => Set(ref _displayContactsManagerSettingsLarge, value);
        }

        /// <summary>
        ///     Obtient ou définit le scale de l'application
        /// </summary>
        /// <value>
        ///     La valeur
        /// </value>
        public double ApplicationScale
        {
            get => _applicationScale;
            set => Set(ref _applicationScale, value);
        }

        /// <summary>
        /// Defaults to 100.0, which reads as a percentage scale, not a factor of 1.0.
        /// </summary>
        private double _applicationScale = 100.0d;

        /// <summary>
        ///     Gets or sets a value indicating whether [prefer call voip].
        /// </summary>
        /// <value>
        ///     <c>true</c> if [prefer call voip]; otherwise, <c>false</c>.
        /// </value>
        public bool PreferCallVoip
        {
            get => _preferCallVoip;
            set => Set(ref _preferCallVoip, value);
        }

        /// <summary>
        /// VoIP is the preferred call route on a fresh instance, while PreferCTI and PreferGSM
        /// start false.
        /// </summary>
        private bool _preferCallVoip = true;

        private bool _displayContactsManagerSettingsLarge;


        /// <summary>
        ///     Obtient ou définit le mode de préférence d'appel: VOIP/GSM
        /// </summary>
        public bool PreferCTI { get => _preferCTI; set => Set(ref _preferCTI, value); }

        private bool _preferCTI;


        /// <summary>
        ///     Obtient ou définit le mode de préférence d'appel: VOIP/GSM
        /// </summary>
        public bool PreferGSM { get => _preferGSM; set => Set(ref _preferGSM, value); }

        private bool _preferGSM;


        /// <summary>
        ///     Obtient ou définit si les réponses doivent être mémorisées
        /// </summary>
        public bool? RememberCallWay { get => _rememberCallWay; set => Set(ref _rememberCallWay, value); }

        /// <summary>
        /// Null means no answer has been recorded yet, as distinct from an explicit true or false.
        /// </summary>
        private bool? _rememberCallWay = null;


        /// <summary>
        /// Gets or sets a value indicating whether [can pass popup call].
        /// </summary>
        /// <value>
        /// <c>true</c> if [can pass popup call]; otherwise, <c>false</c>.
        /// </value>
        public bool CanPassPopupCall { get => _canPassPopupCall; set => Set(ref _canPassPopupCall, value); }

        private bool _canPassPopupCall = false;

        /// <summary>
        ///     Obtient ou défint si l'appel est un appel voip
        /// </summary>
        public bool IsVoIp { get => _isVoIp; set => Set(ref _isVoIp, value); }

        private bool _isVoIp = false;

        /// <summary>
        ///     Obtient ou définit si un appel est en cours
        /// </summary>
        public bool IsCallOn { get => _isCallOn; set => Set(ref _isCallOn, value); }

        private bool _isCallOn = false;

        /// <summary>
        ///     Obtient ou définit une valeur indiquant si l'utilisateur peux répondre
        /// </summary>
        public bool IsAnswer
        {
            get => _isAnswer;
            set
            {
                // The new value is stored before the test, so the check reads the updated state;
                // setting false leaves the stored button flag as it was.
                Set(ref _isAnswer, value);
                if (this.IsAnswer)
                {
                    ShowCallButton = true;
                }
            }
        }

        private bool _isAnswer;


        /// <summary>
        /// Gets or sets a value indicating whether this instance is dtmf.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is dtmf; otherwise, <c>false</c>.
        /// </value>
        public bool IsDTMF
        {
            get => _isDTMF;
            set
            {
                Set(ref _isDTMF, value);
                // Any assignment, true or false, clears the stored button flag.
                ShowCallButton = false;
            }
        }

        private bool _isDTMF;

        /// <summary>
        /// Gets or sets a value indicating whether [show call button].
        /// </summary>
        /// <value>
        /// <c>true</c> if [show call button]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowCallButton
        {
            // The getter ignores the stored flag and recomputes it from IsDTMF and IsAnswer on
            // every read, so the setter's value only lasts until the next read.
            get
            {
                // DTMF mode always wins: the button is hidden even when IsAnswer is true.
                if (this.IsDTMF)
                {
                    _showCallButton = false;
                }
                else
                {
                    _showCallButton = IsAnswer;
                }

                return _showCallButton;
            }
            // The assignment is overwritten by the next get and raises no change notification.
            set => _showCallButton = value;
        }

        private bool _showCallButton = false;

        /// <summary>
        ///     Obtient ou définit une valeur indiquant si un appel est en cours
        /// </summary>
        public bool IsCallActive { get => _isCallActive; set => _isCallActive = value; }

        private bool _isCallActive = false;

        /// <summary>
        ///     Obtient ou définit le thème utilisé
        /// </summary>
        public string UseTheme { get => _useTheme; set => Set(ref _useTheme, value); }

        private string _useTheme = null;

        /// <summary>
        /// Gets or sets a value indicating whether [remember network message popup].
        /// </summary>
        /// <value>
        /// <c>true</c> if [remember network message popup]; otherwise, <c>false</c>.
        /// </value>
        public bool RememberNetworkMessagePopup
        {
            get => _rememberNetworkMessagePopup;
            set => _rememberNetworkMessagePopup = value;
        }

        private bool _rememberNetworkMessagePopup = true;

        /// <summary>
        /// Gets or sets the device selected at the conference audio.
        /// </summary>
        /// <value>
        /// The selected conference audio device.
        /// </value>
        public CComputerDevice SelectedConfAudioDevice
        {
            get => _selectedConfAudioDevice;
            set => Set(ref _selectedConfAudioDevice, value);
        }
        /// <summary>
        /// Gets or sets the device selected at the conference speaker.
        /// </summary>
        /// <value>
        /// The selected speaker device.
        /// </value>
        public CSoundDeviceInfo SelectedSpeakerDevice
        {
            get => _selectedSpeakerDevice;
            set => Set(ref _selectedSpeakerDevice, value);
        }

        /// <summary>
        /// Gets or sets the device selected at the conference microphone.
        /// </summary>
        /// <value>
        /// The selected conference micro device.
        /// </value>
        public CComputerDevice SelectedConfMicroDevice
        {
            get => _selectedConfMicroDevice;
            set => Set(ref _selectedConfMicroDevice, value);
        }

        /// <summary>
        /// Gets or sets the device selected at the conference camera.
        /// </summary>
        /// <value>
        /// The selected video device.
        /// </value>
        public CComputerDevice SelectedVideoDevice
        {
            get => _selectedVideoDevice;
            set => Set(ref _selectedVideoDevice, value);
        }

        /// <summary>
        /// Gets or sets the device selected at the conference video.
        /// </summary>
        /// <value>
        /// The selected conference video device.
        /// </value>
        public CComputerDevice SelectedConfVideoDevice
        {
            get => _selectedConfVideoDevice;
            set => Set(ref _selectedConfVideoDevice, value);
        }

        private CSoundDeviceInfo _selectedSpeakerDevice;
        private CComputerDevice _selectedVideoDevice;
        private CComputerDevice _selectedConfAudioDevice;
        private CComputerDevice _selectedConfMicroDevice;
        private CComputerDevice _selectedConfVideoDevice;

        /// <summary>
        /// Gets or sets the volume speaker.
        /// </summary>
        /// <value>
        /// The volume speaker.
        /// </value>
        public int SpeakerVolume
        {
            get => _speakerVolume;
            set => Set(ref _speakerVolume, value);
        }
        /// <summary>
        /// -1 marks a volume that has not been chosen yet; a real level is expected to be zero or
        /// more.
        /// </summary>
        private int _speakerVolume = -1;

        /// <summary>
        /// Gets or sets a value indicating whether [audio library test].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [audio library test]; otherwise, <c>false</c>.
        /// </value>
        public bool AudioLibraryTestOnSpeaker
        {
            get => this._audioLibraryTestOnSpeaker;
            set => this.Set(ref this._audioLibraryTestOnSpeaker, value);
        }
        private bool _audioLibraryTestOnSpeaker;

        /// <summary>
        /// Gets or sets a value indicating whether [remember choosed application].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [remember choosed application]; otherwise, <c>false</c>.
        /// </value>
        public bool RememberChoosedApplication
        {
            get => _rememberChoosedApplication;
            set => Set(ref _rememberChoosedApplication, value);
        }
        private bool _rememberChoosedApplication;

        /// <summary>
        /// Gets or sets a value indicating whether [webcam on start conf].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [webcam on start conf]; otherwise, <c>false</c>.
        /// </value>
        public bool WebcamOnStartConf
        {
            get => _webcamOnStartConf;
            set => Set(ref _webcamOnStartConf, value);
        }
        private bool _webcamOnStartConf;

        /// <summary>
        /// Gets or sets a value indicating whether [micro on start conf].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [micro on start conf]; otherwise, <c>false</c>.
        /// </value>
        public bool MicroOnStartConf
        {
            get => _microOnStartConf;
            set => Set(ref _microOnStartConf, value);
        }
        private bool _microOnStartConf;
        /// <summary>
        /// Gets or sets a value indicating whether [on start conf choice].
        /// </summary>
        /// <value>
        /// <c>true</c> if [on start conf choice]; otherwise, <c>false</c>.
        /// </value>
        public bool OnStartConfChoice
        {
            get => _onstartConfChoice;
            set => Set(ref _onstartConfChoice, value);
        }
        private bool _onstartConfChoice;

        /// <summary>
        /// Gets or sets the choosed application.
        /// </summary>
        /// <value>
        /// The choosed application.
        /// </value>
        public EApplication ChoosedApplication
        {
            get => _choosedApplication;
            set => this.Set(ref _choosedApplication, value);
        }
        private EApplication _choosedApplication;

        /// <summary>
        /// Gets or sets the selected audio devices.
        /// </summary>
        /// <value>
        /// The selected audio devices.
        /// </value>
        public List<CComputerDevice> SelectedAudioDevices
        {
            get => _selectedAudioDevices;
            set => Set(ref _selectedAudioDevices, value);
        }
        /// <summary>
        /// The four device lists start empty, never null, and a setter replaces the whole list
        /// through Set.
        /// </summary>
        private List<CComputerDevice> _selectedAudioDevices = new List<CComputerDevice>();

        /// <summary>
        /// Gets or sets the selected micro devices.
        /// </summary>
        /// <value>
        /// The selected micro devices.
        /// </value>
        public List<CComputerDevice> SelectedMicroDevices
        {
            get => _selectedMicroDevices;
            set => Set(ref _selectedMicroDevices, value);
        }
        private List<CComputerDevice> _selectedMicroDevices = new List<CComputerDevice>();

        /// <summary>
        /// Gets or sets the selected handfree audio devices.
        /// </summary>
        /// <value>
        /// The selected handfree audio devices.
        /// </value>
        public List<CComputerDevice> SelectedHandfreeAudioDevices
        {
            get => _selectedHandfreeAudioDevices;
            set => Set(ref _selectedHandfreeAudioDevices, value);
        }
        private List<CComputerDevice> _selectedHandfreeAudioDevices = new List<CComputerDevice>();

        /// <summary>
        /// Gets or sets the selected handfree micro devices.
        /// </summary>
        /// <value>
        /// The selected handfree micro devices.
        /// </value>
        public List<CComputerDevice> SelectedHandfreeMicroDevices
        {
            get => _selectedHandfreeMicroDevices;
            set => Set(ref _selectedHandfreeMicroDevices, value);
        }
        private List<CComputerDevice> _selectedHandfreeMicroDevices = new List<CComputerDevice>();

        #endregion
    }
}
