/*
 * Lists the computer's speakers, microphones and webcams and keeps the user's choice of device and
 * volume for the normal, handsfree and conference roles. Each list is built on first read and kept
 * until a device change clears it. It comes from the softphone service, or from the audio manager
 * or camera service for conference lists and when the softphone has none. Every selection or
 * volume setter goes through one path: it finds the device in its list, keeps a history of the
 * last five devices in the user settings, and passes the device to the softphone. When a device is
 * plugged or unplugged, OnReceiveChangedDevice rebuilds the lists and, one second later, restores
 * each selection from that history.
 */
#region using

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using TWS_Logger;
using TWS_Manager;
using ZenvoTec;
using ZenvoTec.Enums;
using ZenvoTec.Extensions;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;

#endregion using

namespace DaldaLia.ViewModels.Preferences
{
    public class CDevicesParameters : ViewModelBase
    {
        #region attributes
        /// <summary>
        /// Cache read through AudioDevices and used by the speaker, conference speaker and
        /// handsfree speaker selections. Null means the list is rebuilt on the next read.
        /// </summary>
        private ObservableCollection<ZenvoTec.CComputerDevice> _audioDevices;
        /// <summary>
        /// Cache read through MicroDevices and used by both the normal and the handsfree microphone
        /// selections.
        /// </summary>
        private ObservableCollection<ZenvoTec.CComputerDevice> _microDevices;
        /// <summary>
        /// Cache for the conference microphone list, which is always built from the audio manager's
        /// input devices and never from the softphone.
        /// </summary>
        private ObservableCollection<ZenvoTec.CComputerDevice> _microDevicesConf;
        /// <summary>
        /// Cache for the webcam list, shared by the normal and conference webcam selections.
        /// OnReceiveChangedDevice does not clear it, so it stays as first built.
        /// </summary>
        private ObservableCollection<ZenvoTec.CComputerDevice> _videoDevices;
        /// <summary>
        /// Static, so the lock is shared by every instance of this view model, not held per
        /// instance.
        /// </summary>
        private static readonly object _locker = new object();
        /// <summary>
        /// Static flag that is true from the start of a device-change pass until its delayed
        /// restore has finished. Notifications that arrive in that time are dropped, not queued.
        /// </summary>
        private static bool _flagLocker = false;

        /// <summary>
        /// Selected ids are CComputerDevice.Id values from the matching list. A value that matches
        /// no entry makes getComputerDevice fall back to the list's first device.
        /// </summary>
        private int _selectedAudioDeviceId;
        private int _selectedMicroDeviceId;
        private int _selectedConfAudioDeviceId;
        private int _selectedConfMicroDeviceId;
        /// <summary>
        /// Loaded from the saved conference microphone setting in setSelectedDevice. No property in
        /// this class reads it.
        /// </summary>
        private int _volumeConfMicroDevice;

        private int _selectedHandsfreeAudioId;
        private int _selectedHandsfreeMicroId;

        /// <summary>
        /// Volume fields are written both by their setters and by setComputerDevice. They hold -1
        /// between the reset in OnReceiveChangedDevice and the delayed restore.
        /// </summary>
        private int _volumeAudioDevice;
        private int _volumeMicroDevice;
        private int _volumeHandsfreeAudioDevice;
        private int _volumeHandsfreeMicroDevice;

        private int _selectedVideoDeviceId;
        private int _selectedConfVideoDeviceId;
        #endregion

        #region properties
        /// <summary>
        /// Passes straight through to the current user's local settings and raises no change
        /// notification. The same holds for the two properties below.
        /// </summary>
        public bool WebcamOnStartConf
        {
            get
            {
                return ViewModelLocator.CurrentUser.LocalSettings.WebcamOnStartConf;
            }
            set
            {
                ViewModelLocator.CurrentUser.LocalSettings.WebcamOnStartConf = value;
            }
        }

        public bool MicroOnStartConf
        {
            get
            {
                return ViewModelLocator.CurrentUser.LocalSettings.MicroOnStartConf;
            }
            set
            {
                ViewModelLocator.CurrentUser.LocalSettings.MicroOnStartConf = value;
            }
        }

        public bool OnStartConfChoice
        {
            get
            {
                return ViewModelLocator.CurrentUser.LocalSettings.OnStartConfChoice;
            }
            set
            {
                ViewModelLocator.CurrentUser.LocalSettings.OnStartConfChoice = value;
            }
        }
        /// <summary>
        /// Built on the first read after the cache is null. Binding refreshes after
        /// OnReceiveChangedDevice therefore pick up the devices present at that moment.
        /// </summary>
        public ObservableCollection<ZenvoTec.CComputerDevice> AudioDevices
        {
            get
            {
                if (_audioDevices == null)
                {
                    _audioDevices = getComputerDevices(EComputerDeviceType.Audio);
                }

                return _audioDevices;
            }
        }

        public ObservableCollection<ZenvoTec.CComputerDevice> MicroDevices
        {
            get
            {
                if (_microDevices == null)
                {
                    _microDevices = getComputerDevices(EComputerDeviceType.Micro);
                }

                return _microDevices;
            }
        }

        /// <summary>
        /// Cached in its own field, separate from the MicroDevices list.
        /// </summary>
        public ObservableCollection<ZenvoTec.CComputerDevice> MicroDevicesConf
        {
            get
            {
                if (_microDevicesConf == null)
                {
                    // Passing conference: true skips the softphone, so this list always holds the
                    // audio manager's input devices with ids 0, 1, 2 and so on.
                    _microDevicesConf = getComputerDevices(EComputerDeviceType.MicroConf, conference: true);
                }

                return _microDevicesConf;
            }
        }

        public ObservableCollection<ZenvoTec.CComputerDevice> VideoDevices
        {
            get
            {
                if (_videoDevices == null)
                {
                    // Uses WebcamConf with conference: true, so the webcam list comes from the
                    // camera service for both the normal and the conference webcam selections.
                    _videoDevices = getComputerDevices(EComputerDeviceType.WebcamConf, conference: true);
                }

                return _videoDevices;
            }
        }

        /// <summary>
        /// Setting an id applies the matching device, or the first one if the id is unknown.
        /// setComputerDevice then overwrites _volumeAudioDevice with that device's stored volume
        /// and raises VolumeAudioDevice, so the volume follows the selection.
        /// </summary>
        public int SelectedAudioDeviceId
        {
            get
            {
                return _selectedAudioDeviceId;
            }

            set
            {
                _selectedAudioDeviceId = value;

                setComputerDevices(_selectedAudioDeviceId, AudioDevices, EComputerDeviceType.Audio);

                RaisePropertyChanged("SelectedAudioDeviceId");
            }
        }

        /// <summary>
        /// The conference speaker is chosen from the same AudioDevices list. Its volume is written
        /// into _volumeAudioDevice, the same field the normal speaker uses.
        /// </summary>
        public int SelectedConfAudioDeviceId
        {
            get
            {
                return _selectedConfAudioDeviceId;
            }

            set
            {
                _selectedConfAudioDeviceId = value;

                // The conference speaker selection is applied with the ConferenceAudio type.
                setComputerDevices(_selectedConfAudioDeviceId, AudioDevices, EComputerDeviceType.ConferenceAudio);

                RaisePropertyChanged("SelectedConfAudioDeviceId");
            }
        }

        /// <summary>
        /// Applying the device through setComputerDevice also replaces _volumeMicroDevice with the
        /// selected device's stored volume.
        /// </summary>
        public int SelectedMicroDeviceId
        {
            get
            {
                return _selectedMicroDeviceId;
            }

            set
            {
                _selectedMicroDeviceId = value;

                setComputerDevices(_selectedMicroDeviceId, MicroDevices, EComputerDeviceType.Micro);

                RaisePropertyChanged("SelectedMicroDeviceId");
            }
        }

        /// <summary>
        /// Draws from the conference microphone list. setComputerDevice stores it as
        /// SelectedConfMicroDevice and also overwrites _volumeMicroDevice.
        /// </summary>
        public int SelectedConfMicroDeviceId
        {
            get
            {
                return _selectedConfMicroDeviceId;
            }

            set
            {
                _selectedConfMicroDeviceId = value;
                setComputerDevices(_selectedConfMicroDeviceId, MicroDevicesConf, EComputerDeviceType.MicroConf);

                // Sent only after the device is applied and saved, so listeners that read the
                // conference setting see the new choice.
                CMessengerManager.CONFERENCE_DEVICES_UPDATED.Send("audio");

                RaisePropertyChanged("SelectedConfMicroDeviceId");
            }
        }

        /// <summary>
        /// Handsfree speaker selection draws from the same AudioDevices list as the normal speaker,
        /// but it is saved to its own history list under the Handsfree type.
        /// </summary>
        public int SelectedHandsfreeAudioId
        {
            get
            {
                return _selectedHandsfreeAudioId;
            }

            set
            {
                _selectedHandsfreeAudioId = value;

                setComputerDevices(_selectedHandsfreeAudioId, AudioDevices, EComputerDeviceType.Handsfree);

                RaisePropertyChanged("SelectedHandsfreeAudioId");
            }
        }

        public int SelectedHandsfreeMicroId
        {
            get
            {
                return _selectedHandsfreeMicroId;
            }

            set
            {
                _selectedHandsfreeMicroId = value;

                setComputerDevices(_selectedHandsfreeMicroId, MicroDevices, EComputerDeviceType.HandsfreeMicro);

                RaisePropertyChanged("SelectedHandsfreeMicroId");
            }
        }

        /// <summary>
        /// setVolume applies the volume to the currently selected speaker, or to the first speaker
        /// if the selected id is not in the list. setComputerDevice then writes the same value back
        /// and raises VolumeAudioDevice a second time.
        /// </summary>
        public int VolumeAudioDevice
        {
            get
            {
                return _volumeAudioDevice;
            }

            set
            {
                _volumeAudioDevice = value;

                setVolume(value, _selectedAudioDeviceId, AudioDevices, EComputerDeviceType.Audio);

                RaisePropertyChanged("VolumeAudioDevice");
            }
        }

        /// <summary>
        /// Works like VolumeAudioDevice, but for the selected microphone and its own history list.
        /// </summary>
        public int VolumeMicroDevice
        {
            get
            {
                return _volumeMicroDevice;
            }

            set
            {
                _volumeMicroDevice = value;

                setVolume(value, _selectedMicroDeviceId, MicroDevices, EComputerDeviceType.Micro);

                RaisePropertyChanged("VolumeMicroDevice");
            }
        }

        /// <summary>
        /// Works like VolumeAudioDevice, but for the handsfree speaker, saved to the handsfree
        /// speaker history list.
        /// </summary>
        public int VolumeHandsfreeAudioDevice
        {
            get
            {
                return _volumeHandsfreeAudioDevice;
            }

            set
            {
                _volumeHandsfreeAudioDevice = value;

                setVolume(value, _selectedHandsfreeAudioId, AudioDevices, EComputerDeviceType.Handsfree);

                RaisePropertyChanged("VolumeHandsfreeAudioDevice");
            }
        }

        /// <summary>
        /// Works like VolumeAudioDevice, but for the handsfree microphone, saved to the handsfree
        /// microphone history list.
        /// </summary>
        public int VolumeHandsfreeMicroDevice
        {
            get
            {
                return _volumeHandsfreeMicroDevice;
            }

            set
            {
                _volumeHandsfreeMicroDevice = value;

                setVolume(value, _selectedHandsfreeMicroId, MicroDevices, EComputerDeviceType.HandsfreeMicro);

                RaisePropertyChanged("VolumeHandsfreeMicroDevice");
            }
        }

        /// <summary>
        /// The normal webcam is chosen from the camera-service list. setComputerDevice stores it as
        /// SelectedVideoDevice and keeps no volume for it.
        /// </summary>
        public int SelectedVideoDeviceId
        {
            get
            {
                return _selectedVideoDeviceId;
            }

            set
            {
                _selectedVideoDeviceId = value;

                setComputerDevices(_selectedVideoDeviceId, VideoDevices, EComputerDeviceType.Webcam);

                RaisePropertyChanged("SelectedVideoDeviceId");
            }
        }

        /// <summary>
        /// Same webcam list as SelectedVideoDeviceId, but stored as SelectedConfVideoDevice.
        /// Conference listeners are told after the store.
        /// </summary>
        public int SelectedConfVideoDeviceId
        {
            get
            {
                return _selectedConfVideoDeviceId;
            }

            set
            {
                _selectedConfVideoDeviceId = value;
                setComputerDevices(_selectedConfVideoDeviceId, VideoDevices, EComputerDeviceType.WebcamConf);
                CMessengerManager.CONFERENCE_DEVICES_UPDATED.Send("video");

                RaisePropertyChanged("SelectedConfVideoDeviceId");
            }
        }
        #endregion

        #region methods
        /// <summary>
        /// Permet de récupérer les périphériques audio
        /// </summary>
        public CDevicesParameters()
        {
            // Only loads ids and volumes into the fields. Nothing is applied to the softphone and
            // no change notification is raised at construction.
            setSelectedDevice();
        }

        /// <summary>
        /// Runs one full refresh for any device notification. The message payload is not read, so
        /// the device type it carries makes no difference.
        /// </summary>
        public void OnReceiveChangedDevice(NotificationMessage<EComputerDeviceType> obj)
        {
            // The first check skips the lock when a pass is already running. The second check,
            // inside the lock, lets only one thread set the flag when two notifications arrive at
            // once.
            if (!_flagLocker)
            {
                lock (_locker)
                {
                    if (!_flagLocker)
                    {
                        _flagLocker = true;

                        // Refreshes the fields from the softphone's current selections before they
                        // are buffered below. The buffered values are what the softphone reports
                        // now, not what the user last chose.
                        setSelectedDevice();

                        // Clearing the caches makes the next read of AudioDevices or MicroDevices
                        // rebuild the list from the devices now present. The conference microphone
                        // list is cleared too, so it is rebuilt as well.
                        _audioDevices = null;
                        _microDevices = null;
                        _microDevicesConf = null;

                        // These buffered values are passed to the restore methods. Each method
                        // uses them only as a fallback, when no device from its saved history is
                        // present.
                        int tamponIdAudioDevice = SelectedAudioDeviceId;
                        int tamponVolAudioDevice = VolumeAudioDevice;
                        int tamponIdMicroDevice = SelectedMicroDeviceId;
                        int tamponVolMicroDevice = VolumeMicroDevice;
                        int tamponIdHFAudioDevice = SelectedHandsfreeAudioId;
                        int tamponVolHfAudioDevice = VolumeHandsfreeAudioDevice;
                        int tamponIdHFMicroDevice = SelectedHandsfreeMicroId;
                        int tamponVolHFMicroDevice = VolumeHandsfreeMicroDevice;

                        // Writes the fields directly, not through the setters, so -1 reaches
                        // nothing but the bindings. No device is applied and no history is saved
                        // during the reset.
                        _selectedAudioDeviceId = -1;
                        _volumeAudioDevice = -1;
                        _selectedMicroDeviceId = -1;
                        _volumeMicroDevice = -1;
                        _selectedHandsfreeAudioId = -1;
                        _volumeHandsfreeAudioDevice = -1;
                        _selectedHandsfreeMicroId = -1;
                        _volumeHandsfreeMicroDevice = -1;

                        RaisePropertyChanged("SelectedAudioDeviceId");
                        RaisePropertyChanged("VolumeAudioDevice");
                        RaisePropertyChanged("SelectedMicroDeviceId");
                        RaisePropertyChanged("VolumeMicroDevice");
                        RaisePropertyChanged("SelectedHandsfreeAudioId");
                        RaisePropertyChanged("VolumeHandsfreeAudioDevice");
                        RaisePropertyChanged("SelectedHandsfreeMicroId");
                        RaisePropertyChanged("VolumeHandsfreeMicroDevice");

                        // Raising these makes bound views read the getters again. With the caches
                        // now null, the getters rebuild both lists from the devices present. The
                        // conference microphone list rebuilds only on its next read.
                        RaisePropertyChanged("AudioDevices");
                        RaisePropertyChanged("MicroDevices");

                        // After a one-second wait, the four selections are restored on a
                        // background task. The first continuation catches and logs any exception,
                        // so the next step still runs.
                        Task.Delay(1000).ContinueWith(t =>
                        {
                            try
                            {
                                // Runs in this order. An exception in one restore skips the ones
                                // after it, but the selections already restored stay applied.
                                setAudioDevice(tamponIdAudioDevice, tamponVolAudioDevice);
                                setMicroDevice(tamponIdMicroDevice, tamponVolMicroDevice);
                                setHandsFreeAudioDevice(tamponIdHFAudioDevice, tamponVolHfAudioDevice);
                                setHandsFreeMicroDevice(tamponIdHFMicroDevice, tamponVolHFMicroDevice);
                            }
                            catch (Exception ex)
                            {
                                CLogger.Error(ex);
                            }
                        }).ContinueWith<bool>(t =>
                        {
                            // Clears the shared flag so the next device notification is handled.
                            // This continuation runs once the restore task completes, whether or
                            // not an exception was logged.
                            return _flagLocker = false;
                        });
                    }
                }
            }
        }

        #region private methods
        /// <summary>
        /// Permet de choisir le device audio à afficher
        /// </summary>
        /// <param name="savedDevices">saved devices</param>
        /// <param name="deviceType">type</param>
        /// <param name="deviceId">id</param>
        /// <param name="deviceVolume">volume</param>
        private void setDevice(List<CComputerDevice> savedDevices, ZenvoTec.Enums.EComputerDeviceType deviceType, ref int deviceId, ref int deviceVolume)
        {
            // Takes the id from the softphone's current selection for this type. The volume comes
            // from the saved history entry with the same name, or from the live device. If the
            // softphone has no selection, both ref fields keep their old values.
            ZenvoTec.CComputerDevice device = SimpleIoc.Default.GetInstance<ISoftphone>()?.GetSelectedDevice(deviceType);

            if (device != null)
            {
                deviceId = device.Id;

                CComputerDevice savedComputerDevice = savedDevices.FirstOrDefault(u => u.Name == device.Name);

                if (savedComputerDevice != null)
                {
                    deviceVolume = savedComputerDevice.Volume;
                }
                else
                {
                    deviceVolume = device.Volume;
                }
            }
        }

        /// <summary>
        /// Permet de modifier le device selectionne
        /// </summary>
        /// <param name="computerDevice">device</param>
        /// <param name="deviceActionType">action</param>
        private void setDevice(CComputerDevice computerDevice, ZenvoTec.Enums.EComputerDeviceActionType deviceActionType)
        {
            // Sends the device straight to the softphone. Unlike setComputerDevice, it does not
            // save history or touch the volume fields.
            if (SimpleIoc.Default.IsRegistered<ISoftphone>() == true)
            {
                SimpleIoc.Default.GetInstance<ISoftphone>()?.SetDevice(computerDevice, deviceActionType);
            }
        }

        /// <summary>
        /// The softphone-backed fields load only when the softphone is registered. The conference
        /// microphone and conference webcam always load from the saved user settings.
        /// </summary>
        private void setSelectedDevice()
        {
            if (SimpleIoc.Default.IsRegistered<ISoftphone>() == true)
            {
                setDevice(ViewModelLocator.UserLocalSettings.SelectedAudioDevices, ZenvoTec.Enums.EComputerDeviceType.Audio, ref _selectedAudioDeviceId, ref _volumeAudioDevice);

                setDevice(ViewModelLocator.UserLocalSettings.SelectedMicroDevices, ZenvoTec.Enums.EComputerDeviceType.Micro, ref _selectedMicroDeviceId, ref _volumeMicroDevice);

                setDevice(ViewModelLocator.UserLocalSettings.SelectedHandfreeAudioDevices, ZenvoTec.Enums.EComputerDeviceType.Handsfree, ref _selectedHandsfreeAudioId, ref _volumeHandsfreeAudioDevice);

                setDevice(ViewModelLocator.UserLocalSettings.SelectedHandfreeMicroDevices, ZenvoTec.Enums.EComputerDeviceType.HandsfreeMicro, ref _selectedHandsfreeMicroId, ref _volumeHandsfreeMicroDevice);

                // Only the id of the current webcam is kept. Webcams have no volume field.
                CComputerDevice selectedVideoDevice = SimpleIoc.Default.GetInstance<ISoftphone>()?.GetSelectedDevice(ZenvoTec.Enums.EComputerDeviceType.Webcam);
                if (selectedVideoDevice != null)
                {
                    _selectedVideoDeviceId = selectedVideoDevice.Id;
                }

            }

            CComputerDevice selectedConfDevice = ViewModelLocator.Instance.Main.MyUser.LocalSettings.SelectedConfMicroDevice;
            if (selectedConfDevice != null)
            {
                _selectedConfMicroDeviceId = selectedConfDevice.Id;
                _volumeConfMicroDevice = selectedConfDevice.Volume;
            }
            CComputerDevice selectedVideoConfDevice = ViewModelLocator.Instance.Main.MyUser.LocalSettings.SelectedConfVideoDevice;
            if (selectedVideoConfDevice != null)
            {
                _selectedConfVideoDeviceId = selectedVideoConfDevice.Id;
            }
        }

        /// <summary>
        /// For a non-conference list, asks the softphone when it is registered and initialised.
        /// Conference lists, and a softphone list that comes back empty, fall back to the camera
        /// service for WebcamConf and to the audio manager's input devices for any other type.
        /// </summary>
        private ObservableCollection<CComputerDevice> getComputerDevices(EComputerDeviceType computerDeviceType, bool conference = false)
        {
            ObservableCollection<CComputerDevice> devices = new ObservableCollection<CComputerDevice>();
            if (!conference)
            {
                if (SimpleIoc.Default.IsRegistered<ISoftphone>() == true)
                {
                    if (SimpleIoc.Default.GetInstance<ISoftphone>().IsInit() == true)
                    {
                        devices = SimpleIoc.Default.GetInstance<ISoftphone>()?.GetDevices(computerDeviceType);
                    }
                }
            }
            if (conference || devices.Count == 0)
            {
                devices = new ObservableCollection<CComputerDevice>();
                if (computerDeviceType.Equals(EComputerDeviceType.WebcamConf))
                {
                    devices = SimpleIoc.Default.GetInstance<ZenvoTec.Interfaces.ICamera>().GetWebcams();
                }
                else { 
                    if (SimpleIoc.Default.IsRegistered<ZenvoTec.Interfaces.IAudioManager>() == true)
                    {
                        List<ZenvoTec.CSoundDeviceInfo> deviceAudios = SimpleIoc.Default.GetInstance<ZenvoTec.Interfaces.IAudioManager>().GetInputSoundDeviceInfos();
                        // The list is added when it is not null. An empty list adds nothing, and
                        // the result stays empty.
                        if (deviceAudios != null || deviceAudios?.Count > 0)
                        {
                            // Each id is the count of devices added so far, so three input devices
                            // get ids 0, 1 and 2. Every entry is typed MicroConf and named after
                            // the device description.
                            deviceAudios.ForEach(device => devices.Add(new CComputerDevice() {ComputerDeviceType = ZenvoTec.Enums.EComputerDeviceType.MicroConf, Id = devices.Count, Name = device.Description }));
                        }
                        CLogger.Info(string.Format(" GetInputSoundDeviceInfos() = {0}", deviceAudios));
                    }
                }
            }

            // Sorts by Id ascending before returning. The order users see does not depend on the
            // order the source returned.
            return devices.OrderBy(u => u.Id).ToObservableCollection();
        }

        /// <summary>
        /// Choisi le compute dispositif à mettre à jour
        /// </summary>
        /// <param name="computerDeviceId">l'identifiant du dispositif à modifier</param>
        /// <param name="computerDevices">les dispositifs</param>
        /// <param name="deviceType">le type du dispositif</param>
        private void setComputerDevices(int computerDeviceId, ObservableCollection<CComputerDevice> computerDevices, EComputerDeviceType deviceType)
        {
            // Resolves the id with the first-device fallback and passes on the Clone() result, not
            // the list entry. setComputerDevice writes the new type onto that result and stores
            // it.
            CComputerDevice computerDevice = getComputerDevice(computerDeviceId, computerDevices).Clone();

            setComputerDevice(computerDevice, deviceType, ZenvoTec.Enums.EComputerDeviceActionType.update);
        }

        /// <summary>
        /// Looks up by Id first, then falls back to the list's first entry. For ids 0, 1 and 2, a
        /// request for 5 or -1 returns device 0. The result is null only when the list is empty.
        /// </summary>
        private CComputerDevice getComputerDevice(int computerDeviceId, ObservableCollection<CComputerDevice> computerDevices)
        {
            CComputerDevice computerDevice = computerDevices.FirstOrDefault(u => u.Id == computerDeviceId);

            if (computerDevice == null)
            {
                computerDevice = computerDevices.FirstOrDefault();
            }

            return computerDevice;
        }

        /// <summary>
        /// Met à jour un équipement
        /// </summary>
        /// <param name="computerDevice">informations sur l'équipemebt</param>
        /// <param name="deviceType">type de l'équipement</param>
        /// <param name="deviceActionType">action sur l'équipement</param>
        private void setComputerDevice(CComputerDevice computerDevice, EComputerDeviceType deviceType, EComputerDeviceActionType deviceActionType)
        {
            CLogger.Info(string.Format("set Computer device : {0} - {1} - {2}", computerDevice.Name, deviceType, deviceActionType));
            // The device is stamped with the role it is being applied for, because one list entry
            // can be applied as Audio, Handsfree or ConferenceAudio.
            computerDevice.ComputerDeviceType = deviceType;
            switch (deviceType)
            {
                case EComputerDeviceType.Audio:
                    // The four history-based types save into their own list through saveDevice.
                    // They then copy the device's volume into the matching field, so the slider
                    // shows the stored volume.
                    saveDevice(computerDevice, "SelectedAudioDevices");

                    _volumeAudioDevice = computerDevice.Volume;
                    RaisePropertyChanged(() => VolumeAudioDevice);
                    break;
                case EComputerDeviceType.Micro:
                    saveDevice(computerDevice, "SelectedMicroDevices");

                    _volumeMicroDevice = computerDevice.Volume;
                    RaisePropertyChanged(() => VolumeMicroDevice);
                    break;
                case EComputerDeviceType.Handsfree:
                    saveDevice(computerDevice, "SelectedHandfreeAudioDevices");

                    _volumeHandsfreeAudioDevice = computerDevice.Volume;
                    RaisePropertyChanged(() => VolumeHandsfreeAudioDevice);
                    break;

                case EComputerDeviceType.HandsfreeMicro:
                    saveDevice(computerDevice, "SelectedHandfreeMicroDevices");

                    _volumeHandsfreeMicroDevice = computerDevice.Volume;
                    RaisePropertyChanged(() => VolumeHandsfreeMicroDevice);
                    break;

                // Selecting a normal webcam writes to the normal video setting. No webcam
                // history list is kept.
                case EComputerDeviceType.Webcam:
                    ViewModelLocator.Instance.Main.MyUser.LocalSettings.SelectedVideoDevice = computerDevice;
                    break;

                // The conference speaker and conference microphone keep no history. They store one
                // device in settings and share the normal speaker and microphone volume fields.
                case EComputerDeviceType.ConferenceAudio:
                    ViewModelLocator.Instance.Main.MyUser.LocalSettings.SelectedConfAudioDevice = computerDevice;
                    _volumeAudioDevice = computerDevice.Volume;
                    RaisePropertyChanged(() => VolumeAudioDevice);
                    break;
                case EComputerDeviceType.MicroConf:
                    ViewModelLocator.Instance.Main.MyUser.LocalSettings.SelectedConfMicroDevice = computerDevice;
                    _volumeMicroDevice = computerDevice.Volume;
                    RaisePropertyChanged(() => VolumeMicroDevice);
                    break;

                case EComputerDeviceType.WebcamConf:
                    ViewModelLocator.Instance.Main.MyUser.LocalSettings.SelectedConfVideoDevice = computerDevice;
                    break;
            }

            // Sent to the softphone last, after the settings and fields are updated. The action is
            // update when a selection setter calls this and volume when setVolume does.
            if (SimpleIoc.Default.IsRegistered<ISoftphone>() == true)
            {
                SimpleIoc.Default.GetInstance<ISoftphone>()?.SetDevice(computerDevice, deviceActionType);
            }
        }

        /// <summary>
        /// Permet de garder uniquement 5 devices
        /// correspondant à la liste
        /// </summary>
        /// <param name="computerDevice">device</param>
        /// <param name="deviceSettingsName">liste parcours</param>
        private void saveDevice(CComputerDevice computerDevice, string deviceSettingsName)
        {
            CLogger.Info($"Set Device {deviceSettingsName} - {computerDevice.Name} - {computerDevice.ComputerDeviceType}");
            // The settings property is found by its name through reflection. A misspelt name or a
            // property that is not a List<CComputerDevice> leaves the history unchanged, and
            // settings are still saved below.
            PropertyInfo devicesListInfo = ViewModelLocator.UserLocalSettings.GetType().GetProperty(deviceSettingsName);
            if (devicesListInfo != null)
            {
                List<CComputerDevice> devicesList = devicesListInfo.GetValue(ViewModelLocator.UserLocalSettings) as List<CComputerDevice>;

                if (devicesList != null)
                {
                    List<CComputerDevice> devicesListCopy = new List<CComputerDevice>(devicesList);

                    // Works on a copy, so the setting is replaced in one assignment. Any entry
                    // with the same name is removed before the new one is put at the front, so
                    // each name appears at most once.
                    devicesListCopy.RemoveAll(u => u.Name == computerDevice.Name);
                    devicesListCopy.Insert(0, computerDevice.Clone());

                    // Removes one entry at most. For [A,B,C,D,E], saving F gives [F,A,B,C,D],
                    // while saving C gives [C,A,B,D,E] with nothing dropped.
                    if (devicesListCopy.Count() > 5)
                    {
                        devicesListCopy.RemoveAt(devicesListCopy.Count() - 1);
                    }
                    CLogger.Info("Computer devices list : ");
                    devicesListCopy.ForEach(u => CLogger.Info($"{u.Name} - {u.ComputerDeviceType}"));
                    devicesListInfo.SetValue(ViewModelLocator.UserLocalSettings, devicesListCopy);
                }
            }

            // Persists the whole local settings object every time, even when no history list was
            // changed.
            CTwsManager.UsersManager.SaveSettings(ViewModelLocator.UserLocalSettings);
        }

        /// <summary>
        /// Permet de changer le volume d'un device
        /// </summary>
        /// <param name="volume">pourcentage de volume</param>
        /// <param name="computerDeviceId">id du devive</param>
        /// <param name="computerDevices">liste des devices</param>
        /// <param name="deviceType">type du devices</param>
        private void setVolume(int volume, int computerDeviceId, ObservableCollection<CComputerDevice> computerDevices, EComputerDeviceType deviceType)
        {
            // Unlike setComputerDevices, no clone is taken here. The cached list entry itself gets
            // the new volume and then the new type.
            CComputerDevice computerDevice = getComputerDevice(computerDeviceId, computerDevices);

            if (computerDevice != null)
            {
                computerDevice.Volume = volume;

                setComputerDevice(computerDevice, deviceType, ZenvoTec.Enums.EComputerDeviceActionType.volume);
            }
        }

        /// <summary>
        /// Permet de choisir quel device audio afficher
        /// </summary>
        /// <param name="tamponId">id tampon</param>
        /// <param name="tamponVol">volume tampon</param>
        private void setAudioDevice(int tamponId, int tamponVol)
        {
            CComputerDevice computerDevice = null;
            // History lists keep the most recent device first, so the first saved device still
            // present wins. For each saved device, a match on both name and id is tried before a
            // match on name alone.
            foreach (CComputerDevice audioDevice in ViewModelLocator.UserLocalSettings.SelectedAudioDevices)
            {
                computerDevice = AudioDevices.FirstOrDefault(u => u.Name == audioDevice.Name && u.Id == audioDevice.Id);

                if (computerDevice == null)
                {
                    computerDevice = AudioDevices.FirstOrDefault(u => u.Name == audioDevice.Name);
                }

                if (computerDevice != null)
                {
                    break;
                }
            }

            if (computerDevice != null)
            {
                // device already plugged
                _selectedAudioDeviceId = computerDevice.Id;
                // A buffered volume of zero or below, including the -1 reset value, is replaced by
                // the live device's own volume.
                _volumeAudioDevice = tamponVol <= 0 ? computerDevice.Volume : tamponVol;
            }
            else
            {
                // computerDevice becomes default
                _selectedAudioDeviceId = tamponId;
                _volumeAudioDevice = tamponVol;
            }

            // Only the softphone is told. saveDevice is not called, so restoring leaves the
            // history order unchanged.
            CComputerDevice computerDeviceTampon = getComputerDevice(_selectedAudioDeviceId, AudioDevices).Clone();
            setDevice(computerDeviceTampon, EComputerDeviceActionType.set);
            RaisePropertyChanged("SelectedAudioDeviceId");

            setDevice(computerDeviceTampon, EComputerDeviceActionType.volume);
            RaisePropertyChanged("VolumeAudioDevice");
        }

        /// <summary>
        /// Permet de choisir quel device micro afficher
        /// </summary>
        /// <param name="tamponId">id tampon</param>
        /// <param name="tamponVol">volume tampon</param>
        private void setMicroDevice(int tamponId, int tamponVol)
        {
            CComputerDevice computerDevice = null;
            foreach (CComputerDevice audioDevice in ViewModelLocator.UserLocalSettings.SelectedMicroDevices)
            {
                computerDevice = MicroDevices.FirstOrDefault(u => u.Name == audioDevice.Name && u.Id == audioDevice.Id);

                if (computerDevice == null)
                {
                    computerDevice = MicroDevices.FirstOrDefault(u => u.Name == audioDevice.Name);
                }

                if (computerDevice != null)
                {
                    break;
                }
            }

            if (computerDevice != null)
            {
                // device already plugged
                _selectedMicroDeviceId = computerDevice.Id;
                _volumeMicroDevice = tamponVol <= 0 ? computerDevice.Volume : tamponVol;
            }
            else
            {
                // computerDevice becomes default
                _selectedMicroDeviceId = tamponId;
                _volumeMicroDevice = tamponVol;
            }

            CComputerDevice computerDeviceTampon = getComputerDevice(_selectedMicroDeviceId, MicroDevices).Clone();
            // For microphones, the selection action is sent where setAudioDevice sends set. The
            // volume action follows it as before.
            setDevice(computerDeviceTampon, EComputerDeviceActionType.selection);
            RaisePropertyChanged("SelectedMicroDeviceId");

            setDevice(computerDeviceTampon, EComputerDeviceActionType.volume);
            RaisePropertyChanged("VolumeMicroDevice");
        }

        /// <summary>
        /// Permet de choisir quel device audio afficher
        /// </summary>
        /// <param name="tamponId">id tampon</param>
        /// <param name="tamponVol">volume tampon</param>
        private void setHandsFreeAudioDevice(int tamponId, int tamponVol)
        {
            CComputerDevice computerDevice = null;
            foreach (CComputerDevice audioDevice in ViewModelLocator.UserLocalSettings.SelectedHandfreeAudioDevices)
            {
                computerDevice = AudioDevices.FirstOrDefault(u => u.Name == audioDevice.Name && u.Id == audioDevice.Id);

                if (computerDevice == null)
                {
                    computerDevice = AudioDevices.FirstOrDefault(u => u.Name == audioDevice.Name);
                }

                if (computerDevice != null)
                {
                    break;
                }
            }

            if (computerDevice != null)
            {
                // device already plugged
                _selectedHandsfreeAudioId = computerDevice.Id;
                _volumeHandsfreeAudioDevice = tamponVol <= 0 ? computerDevice.Volume : tamponVol;
            }
            else
            {
                // computerDevice becomes default
                _selectedHandsfreeAudioId = tamponId;
                _volumeHandsfreeAudioDevice = tamponVol;
            }

            CComputerDevice computerDeviceTampon = getComputerDevice(_selectedHandsfreeAudioId, AudioDevices).Clone();
            // The clone is retyped before it is sent, so the softphone applies it to the handsfree
            // role rather than to the type it had in the list.
            computerDeviceTampon.ComputerDeviceType = ZenvoTec.Enums.EComputerDeviceType.Handsfree;
            setDevice(computerDeviceTampon, EComputerDeviceActionType.set);
            RaisePropertyChanged("SelectedHandsfreeAudioId");

            setDevice(computerDeviceTampon, EComputerDeviceActionType.volume);
            RaisePropertyChanged("VolumeHandsfreeAudioDevice");
        }

        /// <summary>
        /// Permet de choisir quel device audio afficher
        /// </summary>
        /// <param name="tamponId">id tampon</param>
        /// <param name="tamponVol">volume tampon</param>
        private void setHandsFreeMicroDevice(int tamponId, int tamponVol)
        {
            CComputerDevice computerDevice = null;
            foreach (CComputerDevice audioDevice in ViewModelLocator.UserLocalSettings.SelectedHandfreeMicroDevices)
            {
                computerDevice = MicroDevices.FirstOrDefault(u => u.Name == audioDevice.Name && u.Id == audioDevice.Id);

                if (computerDevice == null)
                {
                    computerDevice = MicroDevices.FirstOrDefault(u => u.Name == audioDevice.Name);
                }

                if (computerDevice != null)
                {
                    break;
                }
            }

            if (computerDevice != null)
            {
                // device already plugged
                _selectedHandsfreeMicroId = computerDevice.Id;
                _volumeHandsfreeMicroDevice = tamponVol <= 0 ? computerDevice.Volume : tamponVol;
            }
            else
            {
                // computerDevice becomes default
                _selectedHandsfreeMicroId = tamponId;
                _volumeHandsfreeMicroDevice = tamponVol;
            }

            CComputerDevice computerDeviceTampon = getComputerDevice(_selectedHandsfreeMicroId, MicroDevices).Clone();
            // Retyped to HandsfreeMicro for the same reason, then sent with the selection action,
            // as for the normal microphone.
            computerDeviceTampon.ComputerDeviceType = ZenvoTec.Enums.EComputerDeviceType.HandsfreeMicro;
            setDevice(computerDeviceTampon, EComputerDeviceActionType.selection);
            RaisePropertyChanged("SelectedHandsfreeMicroId");

            setDevice(computerDeviceTampon, EComputerDeviceActionType.volume);
            RaisePropertyChanged("VolumeHandsfreeMicroDevice");
        }
        #endregion private methods
        #endregion methods
    }
}
