using System;
using Telvirex.TWS.GenericClass;
using System.Collections.ObjectModel;
using ZenvoTec.Interfaces.WebServices;
using ZenvoTec.Enums;

namespace ZenvoTec.Interfaces
{
    /// <summary>
    /// IsConnected is nullable, so it can report an unknown state besides connected and
    /// disconnected. Lifecycle: Init, Register, then call control, then Unregister and UnInit.
    /// </summary>
    public interface ISoftphone
    {
        bool? IsConnected { get; }

        /// <summary>
        /// Init softphone.
        /// </summary>
        /// <param name="user">current user</param>
        /// <param name="webServicesManager">web services</param>
        /// <param name="devicesOptions">computer device</param>
        /// <param name="enableSoftphoneParams">key value (ex: vad=0&amp;AMR)</param>
        /// <param name="logLevel">nlog</param>
        /// <param name="logPath">log file path</param>
        void Init(CUser user, IWebServicesManager webServicesManager, CComputerDevice[] devicesOptions, string enableSoftphoneParams, NLog.LogLevel logLevel, string logPath);

        /// <summary>
        /// UnInit softphone.
        /// </summary>
        void UnInit();

        /// <summary>
        /// Returns true if softphone is initialized.
        /// </summary>
        /// <returns></returns>
        bool IsInit();

        /// <summary>
        /// Returns true if softphone is logged on, otherwise false.
        /// </summary>
        /// <returns></returns>
        bool IsRegister();

        /// <summary>
        /// set agent mode.
        /// </summary>
        /// <param name="isAgentMode">true for CCo (agent) mode,false for Idc (personal) mode</param>
        void SetAgentMode(bool isAgentMode);

        /// <summary>
        /// Logon softphone, etablish the connection to the SIP server.
        /// You should give method to callback the this instance.
        /// void method(bool isConnected)
        /// Register operation is asynchrone.
        /// </summary>
        void Register();

        /// <summary>
        /// Logoff the login,.
        /// </summary>
        void Unregister();

        /// <summary>
        /// Returns the current local SIP Uri address.
        /// ex. returns sip:agent1@192.168.24.19:5060
        /// </summary>
        /// <returns></returns>
        string getMyLocalSipAddress();

        /// <summary>
        /// Get devices by computer device type.
        /// </summary>
        /// <returns></returns>
        ObservableCollection<CComputerDevice> GetDevices(EComputerDeviceType computerDeviceType);

        /// <summary>
        /// Get actived devices by computer device type.
        /// </summary>
        /// <returns></returns>
        CComputerDevice GetSelectedDevice(EComputerDeviceType computerDeviceType);

        /// <summary>
        /// Define the devices by CComputerdDevice.Type property.
        /// </summary>
        /// <param name="computerDevice">Device data</param>
        void SetDevice(CComputerDevice computerDevice, EComputerDeviceActionType deviceActionType);

        /// <summary>
        /// When incoming call, user want to answer.
        /// </summary>
        /// <param name="connectionId">connection id</param>
        /// <param name="enabledVideo">enabled video</param>
        void AnswerCall(string connectionId, bool enabledVideo);

        /// <summary>
        /// To call back a CCO forwarded to the current agent.
        /// </summary>
        void CallBack();

        /// <summary>
        /// To divert an incoming call.
        /// </summary>
        /// <param name="connectionId">connection id</param>
        /// <param name="deviceNumber">device number</param>
        /// <param name="number">phone number</param>
        void DivertCall(string connectionId, string deviceNumber, string number);

        /// <summary>
        /// To hold active call
        /// </summary>
        /// <param name="connectionId">connection id</param>
        /// <param name="deviceNumber">device number</param>
        void HoldCall(string connectionId, string deviceNumber);

        /// <summary>
        /// To reject an incoming call
        /// </summary>
        /// <param name="connectionId">connection id</param>
        /// <param name="deviveNumber">device number</param>
        void IgnoreCall(string connectionId, string deviveNumber);

        /// <summary>
        /// To intercept an incoming call.
        /// </summary>
        /// <param name="connectionId">connection id</param>
        /// <param name="deviceNumber">device number</param>
        /// <param name="number">phone number</param>
        void InterceptCall(string connectionId, string deviceNumber, string number);

        /// <summary>
        /// To make a call.
        /// </summary>
        /// <param name="number">phone number destination</param>
        /// <param name="contactExt">contact called</param>
        void MakeCall(string number, CContactExt contactExt);

        /// <summary>
        /// To recover a call.
        /// </summary>
        /// <param name="connectionId">connection id</param>
        /// <param name="deviveNumber">device number</param>
        /// <param name="number">number</param>
        void RecoverCall(string connectionId, string deviveNumber, string number);

        /// <summary>
        /// To hangup current call.
        /// </summary>
        /// <param name="connectionId">connection id</param>
        /// <param name="deviveNumber">device number</param>
        void ReleaseCall(string connectionId, string deviveNumber);

        /// <summary>
        /// To reject an incoming call.
        /// </summary>
        /// <param name="connectionId">connection id</param>
        /// <param name="deviveNumber">device number</param>
        void RejectCall(string connectionId, string deviveNumber);

        /// <summary>
        /// Transfer a call to destination.
        /// </summary>
        /// <param name="connectionId">current active call number</param>
        /// <param name="deviveNumber">device number</param>
        /// <param name="number">phone number</param>
        void SingleStepTransfer(string connectionId, string deviveNumber, string number);

        /// <summary>
        /// Swap hold call, current active becomes a held cal, and held call become active.
        /// Akio Unified support using 3 distinct phone numbers, soft content task can handle 2 distinct phone numbers.
        /// </summary>
        /// <param name="sourceConnectionId">source connection id</param>
        /// <param name="deviveNumber">device number</param>
        /// <param name="destinationConnectionId">destination connection id (held)</param>
        void SwapHoldCall(string sourceConnectionId, string deviveNumber, string destinationConnectionId);

        /// <summary>
        /// To split an established call and held two calls and create an independant call.
        /// The old topmost call becomes the connected call and the oldest held call becomes the active call.
        ///  To split an established call and held two calls
        ///  and create an independant call.
        ///  The held call is released.
        /// This operation is asynchrone, await response.MakeCallResponse.
        ///  String sourceConnectionId   call to release connection id
        ///  String deviveNumber device number
        ///  String destinationConnectionId call to establish connction id
        /// </summary>
        /// <param name="sourceConnectionId">source connection id</param>
        /// <param name="deviveNumberSource">device number</param>
        /// <param name="destinationConnectionId">destination connection id</param>
        /// <param name="deviceNumberDestination">device number</param>
        void TransferCall(string sourceConnectionId, string deviveNumberSource, string destinationConnectionId, string deviceNumberDestination);

        /// <summary>
        /// To restore held cal.
        /// </summary>
        /// <param name="connectionId">connection id</param>
        /// <param name="deviceNumber">device number</param>
        void UnHoldCall(string connectionId, string deviceNumber);

        /// <summary>
        /// To release a conference.
        /// </summary>
        /// <param name="connectionId">connection id</param>
        /// <param name="deviceNumber">device number</param>
        void DropConference(string connectionId, string deviceNumber);

        /// <summary>
        /// To hold conference.
        /// </summary>
        /// <param name="connectionId">connection id</param>
        /// <param name="deviceNumber">device number</param>
        void HoldConference(string connectionId, string deviceNumber);

        /// <summary>
        /// To make a conference.
        /// </summary>
        /// <param name="connectionId">connection id</param>
        /// <param name="heldConnectionId">held connection id</param>
        void MakeConference(string connectionId, string heldConnectionId);

        /// <summary>
        /// To unhold conference.
        /// </summary>
        /// <param name="connectionId">connection id</param>
        /// <param name="deviceNumber">device number</param>
        void UnHoldConference(string connectionId, string deviceNumber);

        /// <summary>
        /// Adds the given connection to the current conference.
        /// </summary>
        void AddToConference(string connectionId, string deviceNumber);

        /// <summary>
        /// To divert an incoming call from the queue to a destination.
        /// </summary>
        /// <param name="deviceFrom">device used by the agent to communicate with the caller from the queue</param>
        /// <param name="phoneTo">phone number destination</param>
        /// <param name="gc">Generic call of the user from the queue to divert</param>
        void DivertCallFromQueue(string deviceFrom, string phoneTo, object gc);

        /// <summary>
        /// Choose the audio device to use: Speaker.
        /// </summary>
        /// <param name="StateSpeaker">state speaker</param>
        void SpeakerCallMode(bool StateSpeaker);

        /// <summary>
        /// Choose the audio device to use: Bluetooth.
        /// </summary>
        /// <param name="StateBluetooth">state bluetooth</param>
        void BluetoothCallMode(bool StateBluetooth);

        /// <summary>
        /// Choose the audio device to use: HeadSet.
        /// </summary>
        /// <param name="StateWiredHeadset">state headset</param>
        void WiredHeadsetCallMode(bool StateWiredHeadset);

        /// <summary>
        /// Choose the audio device to use: SmartPhone.
        /// </summary>
        void SmartphoneCallMode(bool StateSmartphone);

        /// <summary>
        /// To check if the call is muted(ex: hide the voice of the caller).
        /// </summary>
        /// <param name="connectionId">connection id</param>
        bool IsMuteCall(string connectionId);

        /// <summary>
        /// To mute current call(ex: hide the voice of the caller).
        /// </summary>
        /// <param name="connectionId">connection id</param>
        void MuteCall(string connectionId);

        /// <summary>
        /// To unmute current call.
        /// </summary>
        /// <param name="connectionId">comnnection id</param>
        void UnmuteCall(string connectionId);

        /// <summary>
        /// To mute the call conference.
        /// </summary>
        void MuteConference();

        /// <summary>
        /// To unmute the call conference.
        /// </summary>
        void UnmuteConference();

        /// <summary>
        /// If use a hands free device at first then MakeCall etc.. will not use the microphone and speaker.
        /// you should call this method when you receive the enableHandsFreeDevices event
        /// </summary>
        void ActivateHandsFreeDevices();

        /// <summary>
        /// After call MakeCall , ... will not use the hands free device by default you have to call this method to enable the microphone and the speaker.
        /// If you call this method you should avoid calling HandsFree devices
        /// </summary>
        void ActivateAudioDevices();

        /// <summary>
        /// To start a recording of a received or send voice.
        /// </summary>
        /// <param name="connectionId">comnnection id</param>
        string StartCallRecord(string connectionId);

        /// <summary>
        /// To stop current recording.
        /// </summary>
        /// <param name="connectionId">comnnection id</param>
        void StopCallRecord(string connectionId);

        /// <summary>
        /// To send a DTMF value.
        /// </summary>
        /// <param name="connectionId">comnnection id</param>
        /// <param name="code">dtmf 0-12</param>
        void SendDTMF(string connectionId, int code);

        /// <summary>
        /// Entry point for toolkit events; the event object is untyped and the implementation must
        /// check its type.
        /// </summary>
        void OnToolkitMessageEvent(object evt);
    }
}
