/*
 * Drives Jabra headsets through the Jabra SDK. Init builds device and integration services from a
 * ServiceFactory, stores them in static fields and subscribes to scan, attach, detach, button and
 * logging events. Attached Jabra devices are kept in a dictionary keyed by electronic serial
 * number. IsMyDevice picks one of them as SelectedDevice, which the call-control methods and the
 * mute button then act on. Translated hook and mute presses become headset events sent through the
 * messenger. The call methods keep cached hook, ringer and audio-link flags in step with the
 * device and record the call phase in eState.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using JabraSDK;
using TWS_Logger;
using ZenvoTec.Interfaces;
using ZenvoTec;
using ZenvoTec.Enums;
using ZenvoTec.Messenger;

namespace TelriVel
{
   
    public enum ButtonStates
    {
        Undefined = 0,
        OffHook = 1,
        Ringer = 2,
        Mute = 3,
        OnHold = 4,
        AudioLink = 5,
        BusyLight = 6
    };

    public class SELDAREX_JabraManager : IHeadsetManager
    {
        #region Variables	        

        #region Setters/Getters
        #endregion Setters/Getters

        #region Public       

        /// <summary>
        /// Static, so each Init call replaces the services that all instances share.
        /// </summary>
        public static IDeviceService DeviceService;
        public static IIntegrationService IntegrationServices;
        #endregion Public

        #region Private
        private ServiceFactory serviceFactory;

        private string appId = "YOUR_JABRA_CLIENT_ID";

        /// <summary>
        /// Static lock that serialises DeviceAttached across all instances.
        /// </summary>
        private static readonly object lockObject = new object();
        private bool _isFirstScanDone;
        /// <summary>
        /// Attached Jabra devices keyed by ElectronicSerialNumber; an entry already stored under
        /// that key is kept, not replaced.
        /// </summary>
        private Dictionary<string, IDevice> devices;
        /// <summary>
        /// The device that call-control methods and mute presses act on; IsMyDevice sets it and
        /// DeviceDetached clears it when that device is removed.
        /// </summary>
        private IDevice SelectedDevice;
        /// <summary>
        /// Cached device states let the code skip repeated SDK calls; for example,
        /// SetAudioLinkState does nothing when the cached value already equals the request.
        /// </summary>
        private bool hookState;
        private bool ringerState;
        private bool audioLinkState;
        /// <summary>
        /// Call phase; OnIcommingCall sets it to incomming and OnAnswerCall to oncall.
        /// </summary>
        private EState eState;
        #endregion Private

        #endregion Variables

        #region Setters/Getters

        /// <summary>
        /// Set from outside with the result of this manager's Init.
        /// </summary>
        public bool jabraPresent
        {
            get;
            set;
        }

        public bool plantronicPresent
        {
            get;
            set;
        }

        public bool HookState
        { 
            get => hookState;
        
            set 
            {
                if (hookState != value)
                {
                    hookState = value;
                }
            }
        }

        public bool RingerState
        {
            get => ringerState;
            
            set
            {
                if (ringerState != value)
                {
                    ringerState = value;
                }
            }
        }

        public bool AudioLinkState
        {
            get => audioLinkState;
            
            set
            {
                if (audioLinkState != value)
                {
                    audioLinkState = value;
                }
            }
        }

        /// <summary>
        /// Becomes true once the device service reports that its first scan has finished; only that
        /// event handler sets it.
        /// </summary>
        public bool IsFirstScanDone
        {
            get
            {
                return this._isFirstScanDone;
            }

            private set
            {
                this._isFirstScanDone = value;
            }
        }
        #endregion Setters/Getters

        #region Public Methods
        public SELDAREX_JabraManager()
        {
            this.devices = new Dictionary<string, IDevice>();
        }

        /// <summary>
        /// Formats value as 0x-prefixed uppercase hex. The type is matched case-insensitively, so
        /// "X2" and "x2" both pad to two digits, and type must not be null. Example: 11 with "X4"
        /// gives 0x000B, while any other type gives 0xB.
        /// </summary>
        public string ConvertToHex(int value, string type)
        {
            string result = null;

            switch (type.ToLower(System.Globalization.CultureInfo.InvariantCulture))
            {
                case "x2":
                    result = string.Format("0x{0:X2}", value);
                    break;
                case "x4":
                    result = string.Format("0x{0:X4}", value);
                    break;
                default:
                    result = string.Format("0x{0:X}", value);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Returns true only if the factory, both services and every subscription complete. Any
        /// exception is swallowed and yields false, possibly after some handlers were already
        /// attached.
        /// </summary>
        public bool Init()
        {
            bool result = false;

            try
            {
                this.serviceFactory = new ServiceFactory();
                this.serviceFactory.SetClientId(this.appId);

                SELDAREX_JabraManager.DeviceService = this.serviceFactory.CreateDeviceService();
                SELDAREX_JabraManager.IntegrationServices = this.serviceFactory.CreateIntegrationService();

                // subscribe to events
                SELDAREX_JabraManager.DeviceService.FirstScanDone += this.OnFirstScanDone;
                SELDAREX_JabraManager.DeviceService.DeviceRemoved += this.DeviceDetached;
                SELDAREX_JabraManager.DeviceService.DeviceAdded += this.DeviceAttached;
                SELDAREX_JabraManager.DeviceService.RawButtonInput += this.ButtonInDataRawHid;
                SELDAREX_JabraManager.DeviceService.TranslatedButtonInput += this.ButtonInDataTranslated;
                SELDAREX_JabraManager.DeviceService.DeviceLoggingInput += DeviceLoggingData;

                result = true;
            }
            catch
            {
            }

            return result;
        }

        private void DeviceLoggingData(object sender, DeviceLoggingEventArgs e)
        {
            Console.WriteLine("JabraLog: {0}", e.Data);
        }

        private void OnFirstScanDone(object sender, EventArgs e)
        {
            IsFirstScanDone = true;
        }

        /// <summary>
        /// Registers a newly attached Jabra device, turns its hook, ringer and audio link off where
        /// supported, and then clears the cached hook and ringer flags.
        /// </summary>
        private void DeviceAttached(object sender, DeviceAddedEventArgs deviceAddedEventArgs)
        {
            IDevice device = deviceAddedEventArgs.Device;

            // Dictionary updates and state resets from concurrent attach events run one at a time.
            lock (lockObject)
            {
                if (string.IsNullOrEmpty(device.Name) || device.VendorId != 0x0B0E) // 0x0B0E for jabra
                {
                    return;
                }

                if (!this.devices.ContainsKey(device.ElectronicSerialNumber))
                {
                    this.devices.Add(device.ElectronicSerialNumber, device);
                }

                if (device.IsHookStateSupported)
                {
                    device.SetHookState(false);
                }

                if (device.IsInBandRingerSupported)
                {
                    device.SetRinger(false);
                }

                if (device.IsAudioLinkSupported)
                {
                    device.SetAudioLinkState(false);
                    AudioLinkState = false;
                }

                // AudioLinkState is reset above only when the attached device supports an audio
                // link.
                HookState = false;
                RingerState = false;
            }
        }

        /// <summary>
        /// Removes the device from the dictionary and clears SelectedDevice if it was the removed
        /// one, so later call methods skip it through their null checks.
        /// </summary>
        private void DeviceDetached(object sender, DeviceRemovedEventArgs deviceRemovedEventArgs)
        {
            IDevice device = deviceRemovedEventArgs.Device;

            if (string.IsNullOrEmpty(device.Name))
            {
                return;
            }

            if (this.devices.ContainsKey(device.ElectronicSerialNumber))
            {
                this.devices.Remove(device.ElectronicSerialNumber);
            }

            if (SelectedDevice != null && device.ElectronicSerialNumber == SelectedDevice.ElectronicSerialNumber)
            {
                SelectedDevice = null;
            }
        }

        /// <summary>
        /// Formats the raw HID report as "device: usagePage, usage, value" in hex; for example,
        /// device 3, page 11, usage 32 and value 1 give "0x03: 0x000B, 0x0020, 0x0001".
        /// </summary>
        private void ButtonInDataRawHid(object sender, RawButtonInputEventArgs rawButtonInputEventArgs)
        {
            string dataString = ConvertToHex(rawButtonInputEventArgs.DeviceId, "X2") + ": " + ConvertToHex(rawButtonInputEventArgs.UsagePage, "X4") + ", " +
                ConvertToHex(rawButtonInputEventArgs.Usage, "X4") + ", " + ConvertToHex(Convert.ToInt32(rawButtonInputEventArgs.Value), "X4");
        }

        /// <summary>
        /// A null Value counts as a release (false). The button id's enum name is passed on as the
        /// key, and any exception during handling is swallowed.
        /// </summary>
        private void ButtonInDataTranslated(object sender, TranslatedButtonInputEventArgs translatedButtonInputEventArgs)
        {
            try
            {
                bool buttonInData = (translatedButtonInputEventArgs.Value.HasValue && translatedButtonInputEventArgs.Value.GetValueOrDefault());

                this.SetRccButtonStatus((ushort)translatedButtonInputEventArgs.DeviceId, translatedButtonInputEventArgs.ButtonId.ToString(), buttonInData);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Maps a case-insensitive button name to a headset event. OffHook sends OFFHOOK or ONHOOK
        /// only when the hook state actually changes. Mute sends MUTE or UNMUTE on every report and
        /// applies it to the selected device. Every other name, PseudoOffHook included, is ignored.
        /// </summary>
        public void SetRccButtonStatus(ushort deviceId, string translatedInData, bool buttonInData)
        {
            switch (translatedInData.ToLower(CultureInfo.InvariantCulture))
            {
                case "offhook":
                    {
                        // Comparing first suppresses repeats: two OffHook-true reports in a row
                        // send OFFHOOK only once.
                        if (HookState != buttonInData)
                        {
                            HookState = buttonInData;

                            if (HookState)
                            {
                                CMessengerManager.HEADSET_EVENT.Send(new CHeadsetEvent
                                                                     {
                                                                         headsetEvent = EHeadsetEvent.OFFHOOK
                                                                     }, "HeadsetEvent");
                            }
                            else
                            {
                                CMessengerManager.HEADSET_EVENT.Send(new CHeadsetEvent
                                                                     {
                                                                         headsetEvent = EHeadsetEvent.ONHOOK
                                                                     }, "HeadsetEvent");
                            }
                        }
                    }

                    break;
                case "mute":
                    {
                        if (buttonInData)
                        {
                            CMessengerManager.HEADSET_EVENT.Send(new CHeadsetEvent
                                                                 {
                                                                     headsetEvent = EHeadsetEvent.MUTE
                                                                 }, "HeadsetEvent");
                            SelectedDevice.SetMicrophoneMuted(true);
                        }
                        else
                        {
                            CMessengerManager.HEADSET_EVENT.Send(new CHeadsetEvent
                                                                 {
                                                                     headsetEvent = EHeadsetEvent.UNMUTE
                                                                 }, "HeadsetEvent");
                            SelectedDevice.SetMicrophoneMuted(false);
                        }
                    }

                    break;
                case "pseudooffhook":
                default:
                    break;
            }
        }

        /// <summary>
        /// Name must contain "jabra" in any letter case. The code then selects the first stored
        /// device whose name appears inside Name; for example, "USB Jabra Device" matches a stored
        /// "Jabra Device". The result is true when the selected device's name contains "jabra".
        /// </summary>
        public bool IsMyDevice(string Name)
        {
            if (!Name.ToLower().Contains("jabra"))
            {
                return false;
            }

            foreach (IDevice device in this.devices.Values)
            {
                if (Name.ToLower().Contains(device.Name.ToLower()))
                {
                    this.SelectedDevice = device;
                    break;
                }
            }

            if (SelectedDevice != null && SelectedDevice.Name.ToLower().Contains("jabra"))
            {
                return true;
            }

            return false;
        }

        public void SetActiveDevice(string name)
        {
        }
        #endregion Public Methods

        #region Plantronics Spec Abstraction

        /// <summary>
        /// Writes the hook state to the device only if it supports it, but updates the cached
        /// HookState whenever a device is selected; with no device selected, nothing changes.
        /// </summary>
        public void SetHookState(bool on)
        {
            Console.WriteLine("Jabra: SetHookState: {0}", on);

            if (SelectedDevice != null)
            {
                if (SelectedDevice.IsHookStateSupported)
                {
                    SelectedDevice.SetHookState(on);
                }

                HookState = on;
            }
        }

        /// <summary>
        /// Skips the SDK call when the cached state already equals on, so repeated requests reach
        /// the device only once.
        /// </summary>
        public void SetAudioLinkState(bool on)
        {
            if (SelectedDevice != null &&
                AudioLinkState != on &&
                SelectedDevice.IsAudioLinkSupported)
            {
                SelectedDevice.SetAudioLinkState(on);
                AudioLinkState = on;
            }
        }
        #endregion Plantronics Spec Abstraction

        #region Move Towards Existing API for BLM

        /// <summary>
        /// Mute requests are ignored unless the selected device supports microphone mute; the
        /// cached states are not touched.
        /// </summary>
        public void OnMuteCall()
        {
            if (SelectedDevice != null && SelectedDevice.IsMicrophoneMuteSupported)
            {
                SelectedDevice.SetMicrophoneMuted(true);
            }
        }

        public void OnUnmuteCall()
        {
            if (SelectedDevice != null && SelectedDevice.IsMicrophoneMuteSupported)
            {
                SelectedDevice.SetMicrophoneMuted(false);
            }
        }

        /// <summary>
        /// Starts the in-band ringer unless the device is already ringing, marks RingerState, and
        /// goes on-hook where supported. eState becomes incomming even when no device is selected.
        /// </summary>
        public void OnIcommingCall(int callid)
        {
            if (SelectedDevice != null)
            {
                if (SelectedDevice.IsInBandRingerSupported && !SelectedDevice.IsRinging)
                {
                    SelectedDevice.SetRinger(true); // ring
                }

                RingerState = true;

                if (SelectedDevice.IsHookStateSupported)
                {
                    SetHookState(false); // set hook status as false. (Assuming call is on speaker at this point.
                }
            }

            this.eState = EState.incomming;
        }

        /// <summary>
        /// Stops any ringing, clears RingerState, opens the audio link and stays on-hook; eState is
        /// left unchanged.
        /// </summary>
        public void OnOutgoingCall(int callid)
        {
            if (SelectedDevice != null)
            {
                if (RingerState && SelectedDevice.IsInBandRingerSupported) // Is alarming status is ON? that should be off.
                {
                    SelectedDevice.SetRinger(false);
                }

                RingerState = false;

                if (SelectedDevice.IsAudioLinkSupported)
                {
                    SetAudioLinkState(true);
                }

                if (SelectedDevice.IsHookStateSupported)
                {
                    SetHookState(false);
                }
            }
        }

        /// <summary>
        /// Stops ringing, opens the audio link and goes off-hook. RingerState keeps its value until
        /// OnOutgoingCall or OnTerminateCall clears it.
        /// </summary>
        public void OnAnswerCall(int callid)
        {
            if (SelectedDevice != null)
            {
                if (RingerState && SelectedDevice.IsInBandRingerSupported) // Is alarming status is ON? that should be off.
                {
                    SelectedDevice.SetRinger(false);
                }

                if (SelectedDevice.IsAudioLinkSupported)
                {
                    SetAudioLinkState(true);
                }

                if (SelectedDevice.IsHookStateSupported)
                {
                    SetHookState(true);
                }
            }

            this.eState = EState.oncall;
        }

        public void OnHoldCall(int callid)
        {
            //We don't need to do any operation. 
        }

        public void OnResumeCall(int callid)
        {
            //We don't need to do any operation
        }

        /// <summary>
        /// Stops the ringer if RingerState marks it as ringing, returns to on-hook and clears
        /// RingerState; the audio link and eState are left as they are.
        /// </summary>
        public void OnTerminateCall(int callid)
        {
            if (SelectedDevice != null)
            {
                if (RingerState) // Is alarming status is ON? that should be off.
                {
                    if (SelectedDevice.IsInBandRingerSupported)
                    {
                        SelectedDevice.SetRinger(false);
                    }
                }

                if (SelectedDevice.IsHookStateSupported)
                {
                    SetHookState(false);
                }

                RingerState = false;
            }
        }

        #endregion Move Towards Existing API for BLM
    }
}
