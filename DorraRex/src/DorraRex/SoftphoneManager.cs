using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using DorsaLix;
using PortSIP;
using RaldaNo;
using Telvirex.TWS.GenericClass;
using TWS_Localizing.Languages;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Enums;
using ZenvoTec.Interfaces;
using ZenvoTec.Interfaces.WebServices;
using ZenvoTec.Messenger;

namespace DorraRex
{
    /// <summary>
    /// The softphone of the client (ISoftphone, registered as such by the launcher): call commands go
    /// to the PortSIP engine, and the engine's callbacks (through SoftphoneSipEvents) update one
    /// SessionExt per call, which is published as a CGenericCCo on CMessengerManager.GENERICEVENT_CALL.
    /// Registration results go out on SOFTPHONE_STATES, mute changes on SOFTPHONE_MUTED_EVENT /
    /// SOFTPHONE_UNMUTED_EVENT and text messages on SOFTPHONE_PLAINMESSAGE
    /// ("sessionId|message|caller|callState").
    /// </summary>
    public class SoftphoneManager : ISoftphone
    {
        #region members
        private PortSIPLib _sdkLib;
        private CUser _user;
        private CDevice _device;
        private IWebServicesManager _webServicesManager;
        private bool _isInit;
        private bool _isRegister;
        private bool _isAgentMode;
        private bool _conferenceCreated;
        private readonly ConcurrentDictionary<long, SessionExt> _sessions = new ConcurrentDictionary<long, SessionExt>();
        private readonly HashSet<long> _mutedSessions = new HashSet<long>();
        private readonly List<CComputerDevice> _devices = new List<CComputerDevice>();
        private readonly Dictionary<EComputerDeviceType, CComputerDevice> _selectedDevices = new Dictionary<EComputerDeviceType, CComputerDevice>();
        private string _recordPath;

        public const int LOCAL_SIP_PORT = 5060;
        public const int MAX_LINES = 8;
        #endregion

        #region properties
        public bool? IsConnected { get; private set; }

        /// <summary>The calls the softphone holds now, by session id.</summary>
        public IEnumerable<SessionExt> Sessions => _sessions.Values;
        #endregion

        #region ISoftphone: life cycle
        public void Init(CUser user, IWebServicesManager webServicesManager, CComputerDevice[] devicesOptions, string enableSoftphoneParams, NLog.LogLevel logLevel, string logPath)
        {
            _user = user;
            _webServicesManager = webServicesManager;
            _device = user.User.Devices[0];
            _devices.Clear();
            if (devicesOptions != null)
            {
                _devices.AddRange(devicesOptions);
                foreach (var device in devicesOptions)
                {
                    _selectedDevices[device.ComputerDeviceType] = device;
                }
            }
            _recordPath = logPath;

            _sdkLib = new PortSIPLib(new SoftphoneSipEvents(this));
            _sdkLib.createCallbackHandlers();
            int rt = _sdkLib.initialize(getTransport(_device.SipConfiguration), "0.0.0.0", LOCAL_SIP_PORT, getLogLevel(logLevel), logPath, MAX_LINES, "TWS Softphone", 0, 0, string.Empty, string.Empty, false);
            if (rt != PortSIPLib.ECoreErrorNone)
            {
                sendState(false, rt.ToString(), Language.SoftphoneGenericErrorMessage);
                return;
            }
            _isInit = true;
            Register();
        }

        public void UnInit()
        {
            if (!_isInit)
                return;
            Unregister();
            _sdkLib.unInitialize();
            _sdkLib.releaseCallbackHandlers();
            _sessions.Clear();
            _isInit = false;
        }

        public bool IsInit()
        {
            return _isInit;
        }

        public bool IsRegister()
        {
            return _isRegister;
        }

        public void SetAgentMode(bool isAgentMode)
        {
            _isAgentMode = isAgentMode;
        }

        public void Register()
        {
            if (!_isInit)
                return;
            var sip = _device.SipConfiguration;
            string userName = String.IsNullOrEmpty(sip.Username) ? _device.Number : sip.Username;
            int rt = _sdkLib.setUser(userName, userName, userName, String.IsNullOrEmpty(sip.Password) ? _device.Pass : sip.Password,
                sip.Realm, sip.Proxy, sip.ProxyPort, sip.Stun, 0, string.Empty, 0);
            if (rt == PortSIPLib.ECoreErrorNone)
                rt = _sdkLib.registerServer(sip.ExpireInterval, 0);
            if (rt != PortSIPLib.ECoreErrorNone)
            {
                IsConnected = false;
                sendState(false, rt.ToString(), Language.SoftphoneGenericErrorMessage);
            }
        }

        public void Unregister()
        {
            if (!_isInit)
                return;
            foreach (var session in _sessions.Values.ToArray())
            {
                _sdkLib.hangUp(session.getSessionId());
                closeSession(session, EConnectionState.cleared);
            }
            _sdkLib.unRegisterServer();
            _isRegister = false;
            IsConnected = false;
        }

        public string getMyLocalSipAddress()
        {
            var address = new StringBuilder();
            if (_sdkLib == null || _sdkLib.getLocalSipAddress(address) != PortSIPLib.ECoreErrorNone)
                return string.Empty;
            return address.ToString();
        }
        #endregion

        #region ISoftphone: devices
        public ObservableCollection<CComputerDevice> GetDevices(EComputerDeviceType computerDeviceType)
        {
            return new ObservableCollection<CComputerDevice>(_devices.Where(d => d.ComputerDeviceType == computerDeviceType));
        }

        public CComputerDevice GetSelectedDevice(EComputerDeviceType computerDeviceType)
        {
            CComputerDevice device;
            return _selectedDevices.TryGetValue(computerDeviceType, out device) ? device : null;
        }

        public void SetDevice(CComputerDevice computerDevice, EComputerDeviceActionType deviceActionType)
        {
            if (computerDevice == null)
                return;
            if (deviceActionType == EComputerDeviceActionType.volume)
            {
                if (computerDevice.ComputerDeviceType == EComputerDeviceType.Micro || computerDevice.ComputerDeviceType == EComputerDeviceType.HandsfreeMicro)
                    _sdkLib?.setMicVolume(computerDevice.Volume);
                else
                    _sdkLib?.setSpeakerVolume(computerDevice.Volume);
                return;
            }
            _selectedDevices[computerDevice.ComputerDeviceType] = computerDevice;
            ActivateAudioDevices();
        }

        public void ActivateHandsFreeDevices()
        {
            applyDevices(EComputerDeviceType.HandsfreeMicro, EComputerDeviceType.Handsfree);
        }

        public void ActivateAudioDevices()
        {
            applyDevices(EComputerDeviceType.Micro, EComputerDeviceType.Audio);
        }

        public void SpeakerCallMode(bool StateSpeaker)
        {
            if (StateSpeaker) ActivateAudioDevices();
        }

        public void BluetoothCallMode(bool StateBluetooth)
        {
            if (StateBluetooth) ActivateHandsFreeDevices();
        }

        public void WiredHeadsetCallMode(bool StateWiredHeadset)
        {
            if (StateWiredHeadset) ActivateHandsFreeDevices();
        }

        public void SmartphoneCallMode(bool StateSmartphone)
        {
            if (StateSmartphone) ActivateAudioDevices();
        }
        #endregion

        #region ISoftphone: call control
        public void MakeCall(string number, CContactExt contactExt)
        {
            if (!_isRegister || String.IsNullOrWhiteSpace(number))
                return;
            int sessionId = _sdkLib.call(number, true, false);
            if (sessionId <= 0)
            {
                sendState(false, sessionId.ToString(), Language.SoftphoneGenericErrorMessage);
                return;
            }
            var session = getOrAddSession(sessionId);
            session.connectionDirection = EConnectionDirection.outgoing;
            session.caller = _device.Number;
            session.callee = number;
            session.calleeDisplayName = number;
            if (session.connectionState == EConnectionState.idle)
                session.connectionState = EConnectionState.initiated;
            session.eccoState = ECCoState.active;
            publish(session);
        }

        public void AnswerCall(string connectionId, bool enabledVideo)
        {
            var session = findSession(connectionId);
            if (session == null)
                return;
            if (_sdkLib.answerCall(session.getSessionId(), enabledVideo) != PortSIPLib.ECoreErrorNone)
                return;
            setEstablished(session);
        }

        public void CallBack()
        {
            var session = _sessions.Values.Where(s => s.connectionState == EConnectionState.cleared || s.connectionDirection == EConnectionDirection.incoming)
                .OrderByDescending(s => s.timeStart).FirstOrDefault();
            if (session != null)
                MakeCall(session.caller, null);
        }

        public void DivertCall(string connectionId, string deviceNumber, string number)
        {
            var session = findSession(connectionId);
            if (session == null)
                return;
            if (_sdkLib.forwardCall(session.getSessionId(), number) == PortSIPLib.ECoreErrorNone)
            {
                session.diversion = number;
                closeSession(session, EConnectionState.diverted);
            }
        }

        public void DivertCallFromQueue(string deviceFrom, string phoneTo, object gc)
        {
            var connection = gc as CGenericConnection;
            DivertCall(connection != null ? connection.m_connectionId : deviceFrom, deviceFrom, phoneTo);
        }

        public void InterceptCall(string connectionId, string deviceNumber, string number)
        {
            // Pickup of a call ringing elsewhere: the PBX takes the pickup code prefixed to the number.
            MakeCall(number, null);
        }

        public void HoldCall(string connectionId, string deviceNumber)
        {
            var session = findSession(connectionId);
            if (session == null || session.getHoldState())
                return;
            if (_sdkLib.hold(session.getSessionId()) != PortSIPLib.ECoreErrorNone)
                return;
            session.setHoldState(true);
            session.connectionState = EConnectionState.held;
            session.eccoState = ECCoState.held;
            publish(session);
        }

        public void UnHoldCall(string connectionId, string deviceNumber)
        {
            var session = findSession(connectionId);
            if (session == null || !session.getHoldState())
                return;
            if (_sdkLib.unHold(session.getSessionId()) != PortSIPLib.ECoreErrorNone)
                return;
            session.setHoldState(false);
            session.connectionState = EConnectionState.established;
            session.eccoState = ECCoState.active;
            publish(session);
        }

        public void RecoverCall(string connectionId, string deviveNumber, string number)
        {
            UnHoldCall(connectionId, deviveNumber);
        }

        public void IgnoreCall(string connectionId, string deviveNumber)
        {
            RejectCall(connectionId, deviveNumber);
        }

        public void RejectCall(string connectionId, string deviveNumber)
        {
            var session = findSession(connectionId);
            if (session == null)
                return;
            // 486 Busy Here.
            _sdkLib.rejectCall(session.getSessionId(), 486);
            closeSession(session, EConnectionState.cleared);
        }

        public void ReleaseCall(string connectionId, string deviveNumber)
        {
            var session = findSession(connectionId);
            if (session == null)
                return;
            if (session.connectionDirection == EConnectionDirection.incoming && session.connectionState == EConnectionState.delivered)
                _sdkLib.rejectCall(session.getSessionId(), 486);
            else
                _sdkLib.hangUp(session.getSessionId());
            closeSession(session, EConnectionState.cleared);
        }

        public void SingleStepTransfer(string connectionId, string deviveNumber, string number)
        {
            var session = findSession(connectionId);
            if (session == null)
                return;
            _sdkLib.refer(session.getSessionId(), number);
        }

        public void TransferCall(string sourceConnectionId, string deviveNumberSource, string destinationConnectionId, string deviceNumberDestination)
        {
            var source = findSession(sourceConnectionId);
            var destination = findSession(destinationConnectionId);
            if (source == null || destination == null)
                return;
            _sdkLib.attendedRefer(source.getSessionId(), destination.getSessionId(), destination.callee ?? destination.caller);
        }

        public void SwapHoldCall(string sourceConnectionId, string deviveNumber, string destinationConnectionId)
        {
            HoldCall(sourceConnectionId, deviveNumber);
            UnHoldCall(destinationConnectionId, deviveNumber);
        }
        #endregion

        #region ISoftphone: conference
        public void MakeConference(string connectionId, string heldConnectionId)
        {
            var active = findSession(connectionId);
            var held = findSession(heldConnectionId);
            if (active == null || held == null)
                return;
            if (!_conferenceCreated)
            {
                if (_sdkLib.createAudioConference() != PortSIPLib.ECoreErrorNone)
                    return;
                _conferenceCreated = true;
            }
            foreach (var session in new[] { active, held })
            {
                if (session.getHoldState())
                    UnHoldCall(session.getSessionId().ToString(), null);
                if (_sdkLib.joinToConference(session.getSessionId()) == PortSIPLib.ECoreErrorNone)
                {
                    session.eccoType = ECCoType.Merger;
                    session.ccoId = (int)active.getSessionId();
                    session.connectionState = EConnectionState.conferenced;
                    publish(session);
                }
            }
        }

        public void AddToConference(string connectionId, string deviceNumber)
        {
            var session = findSession(connectionId);
            var first = _sessions.Values.FirstOrDefault(s => s.eccoType == ECCoType.Merger);
            if (session == null || first == null)
                return;
            if (session.getHoldState())
                UnHoldCall(connectionId, deviceNumber);
            if (_sdkLib.joinToConference(session.getSessionId()) == PortSIPLib.ECoreErrorNone)
            {
                session.eccoType = ECCoType.Merger;
                session.ccoId = first.ccoId;
                session.connectionState = EConnectionState.conferenced;
                publish(session);
            }
        }

        public void DropConference(string connectionId, string deviceNumber)
        {
            foreach (var session in conferenceSessions())
            {
                _sdkLib.hangUp(session.getSessionId());
                closeSession(session, EConnectionState.cleared);
            }
            _sdkLib.destroyConference();
            _conferenceCreated = false;
        }

        public void HoldConference(string connectionId, string deviceNumber)
        {
            foreach (var session in conferenceSessions())
                HoldCall(session.getSessionId().ToString(), deviceNumber);
        }

        public void UnHoldConference(string connectionId, string deviceNumber)
        {
            foreach (var session in conferenceSessions())
                UnHoldCall(session.getSessionId().ToString(), deviceNumber);
        }

        public void MuteConference()
        {
            foreach (var session in conferenceSessions())
                MuteCall(session.getSessionId().ToString());
        }

        public void UnmuteConference()
        {
            foreach (var session in conferenceSessions())
                UnmuteCall(session.getSessionId().ToString());
        }
        #endregion

        #region ISoftphone: media
        public bool IsMuteCall(string connectionId)
        {
            var session = findSession(connectionId);
            return session != null && _mutedSessions.Contains(session.getSessionId());
        }

        public void MuteCall(string connectionId)
        {
            var session = findSession(connectionId);
            if (session == null || _sdkLib.muteSession(session.getSessionId(), false, true, false, true) != PortSIPLib.ECoreErrorNone)
                return;
            _mutedSessions.Add(session.getSessionId());
            CMessengerManager.SOFTPHONE_MUTED_EVENT.Send(connectionId);
        }

        public void UnmuteCall(string connectionId)
        {
            var session = findSession(connectionId);
            if (session == null || _sdkLib.muteSession(session.getSessionId(), false, false, false, false) != PortSIPLib.ECoreErrorNone)
                return;
            _mutedSessions.Remove(session.getSessionId());
            CMessengerManager.SOFTPHONE_UNMUTED_EVENT.Send(connectionId);
        }

        public string StartCallRecord(string connectionId)
        {
            var session = findSession(connectionId);
            if (session == null)
                return null;
            string fileName = session.callLogId;
            if (_sdkLib.startRecord(session.getSessionId(), _recordPath, fileName, false, AUDIO_RECORDING_FILEFORMAT.FILEFORMAT_WAVE, RECORD_MODE.RECORD_BOTH) != PortSIPLib.ECoreErrorNone)
                return null;
            return System.IO.Path.Combine(_recordPath ?? string.Empty, fileName + ".wav");
        }

        public void StopCallRecord(string connectionId)
        {
            var session = findSession(connectionId);
            if (session != null)
                _sdkLib.stopRecord(session.getSessionId());
        }

        public void SendDTMF(string connectionId, int code)
        {
            var session = findSession(connectionId);
            if (session == null)
                return;
            var method = _device.SipConfiguration.DtmfMethod == EDtmfMethod.Info ? DTMF_METHOD.DTMF_INFO : DTMF_METHOD.DTMF_RFC2833;
            _sdkLib.sendDtmf(session.getSessionId(), method, code, 160, true);
        }

        /// <summary>
        /// A toolkit event on a call this softphone holds (the server monitors the device too) only
        /// refreshes the call log id, so both sides log the call under the same id.
        /// </summary>
        public void OnToolkitMessageEvent(object evt)
        {
            var genericEvent = evt as CGenericEvent;
            if (genericEvent?.genericCallEvent == null)
                return;
            foreach (var cco in genericEvent.genericCallEvent)
            {
                foreach (var connection in cco?.m_Connections ?? new CGenericConnection[0])
                {
                    if (connection == null || connection.m_callLogId == null)
                        continue;
                    var session = findSession(connection.m_connectionId);
                    if (session != null)
                        session.callLogId = connection.m_callLogId;
                }
            }
        }
        #endregion

        #region engine callbacks (SoftphoneSipEvents)
        public int onRegisterSuccess(string statusText, int statusCode, string sipMessage)
        {
            _isRegister = true;
            IsConnected = true;
            sendState(true, Language.SoftphoneRegistered, null);
            return 0;
        }

        public int onRegisterFailure(string statusText, int statusCode, string sipMessage)
        {
            _isRegister = false;
            IsConnected = false;
            sendState(false, statusCode.ToString(), statusText);
            return 0;
        }

        public int onInviteIncoming(long sessionId, string callerDisplayName, string caller, string calleeDisplayName, string callee,
            string audioCodecNames, string videoCodecNames, bool existsAudio, bool existsVideo, string sipMessage)
        {
            var session = getOrAddSession(sessionId);
            session.connectionDirection = EConnectionDirection.incoming;
            session.callerDisplayName = callerDisplayName;
            session.caller = caller;
            session.calleeDisplayName = calleeDisplayName;
            session.callee = callee;
            session.identity = getHeader(sipMessage, "P-Asserted-Identity");
            session.diversion = getHeader(sipMessage, "Diversion");
            session.connectionState = EConnectionState.delivered;
            session.eccoState = ECCoState.delivered;
            publish(session);
            return 0;
        }

        public int onInviteTrying(long sessionId)
        {
            var session = getOrAddSession(sessionId);
            session.connectionDirection = EConnectionDirection.outgoing;
            session.connectionState = EConnectionState.originated;
            return 0;
        }

        public int onInviteSessionProgress(long sessionId, string audioCodecNames, string videoCodecNames, bool existsEarlyMedia, bool existsAudio, bool existsVideo, string sipMessage)
        {
            return onInviteRinging(sessionId, null, 183, sipMessage);
        }

        public int onInviteRinging(long sessionId, string statusText, int statusCode, string sipMessage)
        {
            SessionExt session;
            if (!_sessions.TryGetValue(sessionId, out session) || session.connectionState == EConnectionState.delivered)
                return 0;
            session.connectionState = EConnectionState.delivered;
            publish(session);
            return 0;
        }

        public int onInviteAnswered(long sessionId, string callerDisplayName, string caller, string calleeDisplayName, string callee,
            string audioCodecNames, string videoCodecNames, bool existsAudio, bool existsVideo, string sipMessage)
        {
            SessionExt session;
            if (!_sessions.TryGetValue(sessionId, out session))
                return 0;
            if (!String.IsNullOrEmpty(calleeDisplayName))
                session.calleeDisplayName = calleeDisplayName;
            setEstablished(session);
            return 0;
        }

        public int onInviteFailure(long sessionId, string reason, int code, string sipMessage)
        {
            SessionExt session;
            if (_sessions.TryGetValue(sessionId, out session))
                closeSession(session, EConnectionState.cleared);
            CLogger.Info("Softphone call {0} failed: {1} {2}", sessionId, code, reason);
            return 0;
        }

        public int onInviteUpdated(long sessionId, string audioCodecNames, string videoCodecNames, bool existsAudio, bool existsVideo, bool existsScreen, string sipMessage)
        {
            return 0;
        }

        public int onInviteConnected(long sessionId)
        {
            SessionExt session;
            if (_sessions.TryGetValue(sessionId, out session) && session.connectionState != EConnectionState.established)
                setEstablished(session);
            return 0;
        }

        public int onInviteBeginingForward(string forwardTo)
        {
            CLogger.Info("Softphone call forwarding to {0}", forwardTo);
            return 0;
        }

        public int onInviteClosed(long sessionId, string reason)
        {
            SessionExt session;
            if (_sessions.TryGetValue(sessionId, out session))
                closeSession(session, EConnectionState.cleared);
            return 0;
        }

        public int onDialogStateUpdated(string BLFMonitoredUri, string BLFDialogState, string BLFDialogId, string BLFDialogDirection)
        {
            return 0;
        }

        public int onRemoteHold(long sessionId)
        {
            SessionExt session;
            if (_sessions.TryGetValue(sessionId, out session))
            {
                session.connectionSubState = EConnectionState.held;
                publish(session);
            }
            return 0;
        }

        public int onRemoteUnHold(long sessionId, string audioCodecNames, string videoCodecNames, bool existsAudio, bool existsVideo)
        {
            SessionExt session;
            if (_sessions.TryGetValue(sessionId, out session))
            {
                session.connectionSubState = EConnectionState.established;
                publish(session);
            }
            return 0;
        }

        public int onReceivedRefer(long sessionId, long referId, string to, string from, string referSipMessage)
        {
            CLogger.Info("Softphone REFER on call {0} from {1} to {2}", sessionId, from, to);
            return 0;
        }

        /// <summary>The other party took over the transfer: this side of the call ends.</summary>
        public int onReferAccepted(long sessionId)
        {
            SessionExt session;
            if (_sessions.TryGetValue(sessionId, out session))
            {
                _sdkLib.hangUp(sessionId);
                closeSession(session, EConnectionState.transfered);
            }
            return 0;
        }

        public int onReferRejected(long sessionId, string reason, int code)
        {
            CLogger.Info("Softphone transfer of call {0} rejected: {1} {2}", sessionId, code, reason);
            return 0;
        }

        public int onTransferTrying(long sessionId)
        {
            return 0;
        }

        public int onTransferRinging(long sessionId)
        {
            return 0;
        }

        public int onACTVTransferSuccess(long sessionId)
        {
            SessionExt session;
            if (_sessions.TryGetValue(sessionId, out session))
                closeSession(session, EConnectionState.transfered);
            return 0;
        }

        public int onACTVTransferFailure(long sessionId, string reason, int code)
        {
            CLogger.Info("Softphone attended transfer of call {0} failed: {1} {2}", sessionId, code, reason);
            return 0;
        }

        public int onReceivedSignaling(long sessionId, string signaling)
        {
            return 0;
        }

        public int onSendingSignaling(long sessionId, string signaling)
        {
            return 0;
        }

        public int onWaitingVoiceMessage(string messageAccount, int urgentNewMessageCount, int urgentOldMessageCount, int newMessageCount, int oldMessageCount)
        {
            return 0;
        }

        public int onWaitingFaxMessage(string messageAccount, int urgentNewMessageCount, int urgentOldMessageCount, int newMessageCount, int oldMessageCount)
        {
            return 0;
        }

        public int onRecvDtmfTone(long sessionId, int tone)
        {
            return 0;
        }

        public int onRecvOptions(string optionsMessage)
        {
            return 0;
        }

        public int onRecvInfo(string infoMessage)
        {
            return 0;
        }

        public int onRecvNotifyOfSubscription(long subscribeId, string notifyMsg, byte[] contentData, int contentLenght)
        {
            return 0;
        }

        public int onSubscriptionFailure(long subscribeId, int statusCode)
        {
            return 0;
        }

        public int onSubscriptionTerminated(long subscribeId)
        {
            return 0;
        }

        public int onPresenceRecvSubscribe(long subscribeId, string fromDisplayName, string from, string subject)
        {
            return 0;
        }

        public int onPresenceOnline(string fromDisplayName, string from, string stateText)
        {
            return 0;
        }

        public int onPresenceOffline(string fromDisplayName, string from)
        {
            return 0;
        }

        /// <summary>A text message in a call goes to the client as "sessionId|message|caller|callState".</summary>
        public int onRecvMessage(long sessionId, string mimeType, string subMimeType, byte[] messageData, int messageDataLength)
        {
            SessionExt session;
            if (mimeType != "text" || subMimeType != "plain" || messageData == null || !_sessions.TryGetValue(sessionId, out session))
                return 0;
            string text = Encoding.UTF8.GetString(messageData, 0, Math.Min(messageDataLength, messageData.Length));
            CMessengerManager.SOFTPHONE_PLAINMESSAGE.Send(sessionId + "|" + text + "|" + session.caller + "|" + session.connectionState);
            return 0;
        }

        public int onRecvOutOfDialogMessage(string fromDisplayName, string from, string toDisplayName, string to, string mimeType, string subMimeType,
            byte[] messageData, int messageDataLength, string sipMessage)
        {
            if (mimeType != "text" || subMimeType != "plain" || messageData == null)
                return 0;
            string text = Encoding.UTF8.GetString(messageData, 0, Math.Min(messageDataLength, messageData.Length));
            CMessengerManager.SOFTPHONE_PLAINMESSAGE.Send("0|" + text + "|" + from + "|");
            return 0;
        }

        public int onSendMessageSuccess(long sessionId, long messageId)
        {
            return 0;
        }

        public int onSendMessageFailure(long sessionId, long messageId, string reason, int code)
        {
            return 0;
        }

        public int onSendOutOfDialogMessageSuccess(long messageId, string fromDisplayName, string from, string toDisplayName, string to)
        {
            return 0;
        }

        public int onSendOutOfDialogMessageFailure(long messageId, string fromDisplayName, string from, string toDisplayName, string to, string reason, int code)
        {
            return 0;
        }

        public int onPlayAudioFileFinished(long sessionId, string fileName)
        {
            return 0;
        }

        public int onPlayVideoFileFinished(long sessionId)
        {
            return 0;
        }

        public int onRTPPacketCallback(long sessionId, int mediaType, DIRECTION_MODE direction, byte[] RTPPacket, int packetSize)
        {
            return 0;
        }

        public int onAudioRawCallback(long sessionId, int callbackType, byte[] data, int dataLength, int samplingFreqHz)
        {
            return 0;
        }

        public int onVideoRawCallback(long sessionId, int callbackType, int width, int height, byte[] data, int dataLength)
        {
            return 0;
        }

        public int onScreenRawCallback(IntPtr callbackObject, long sessionId, int callbackType, int width, int height, byte[] data, int dataLength)
        {
            return 0;
        }
        #endregion

        #region helpers
        private SessionExt getOrAddSession(long sessionId)
        {
            return _sessions.GetOrAdd(sessionId, id =>
            {
                var session = new SessionExt();
                session.setSessionId(id);
                session.eccoType = ECCoType.simplecall;
                session.timeStart = DateTime.Now;
                return session;
            });
        }

        private SessionExt findSession(string connectionId)
        {
            long sessionId;
            SessionExt session;
            if (long.TryParse(connectionId, out sessionId) && _sessions.TryGetValue(sessionId, out session))
                return session;
            return null;
        }

        private IEnumerable<SessionExt> conferenceSessions()
        {
            return _sessions.Values.Where(s => s.eccoType == ECCoType.Merger).ToArray();
        }

        private void setEstablished(SessionExt session)
        {
            session.connectionState = EConnectionState.established;
            session.eccoState = ECCoState.active;
            session.timeStart1 = DateTime.Now;
            publish(session);
        }

        private void closeSession(SessionExt session, EConnectionState state)
        {
            SessionExt removed;
            _sessions.TryRemove(session.getSessionId(), out removed);
            _mutedSessions.Remove(session.getSessionId());
            session.connectionState = state;
            session.eccoState = ECCoState.free;
            session.timeEnd = DateTime.Now;
            publish(session);
        }

        private void applyDevices(EComputerDeviceType recordingType, EComputerDeviceType playoutType)
        {
            var recording = GetSelectedDevice(recordingType);
            var playout = GetSelectedDevice(playoutType);
            _sdkLib?.setAudioDeviceId(recording?.Id ?? 0, playout?.Id ?? 0);
        }

        /// <summary>The session as the client's call event: one CCo holding this connection.</summary>
        private void publish(SessionExt session)
        {
            if (!session.updateUI)
                return;
            try
            {
                var connection = new CGenericConnection()
                {
                    m_connectionId = session.getSessionId().ToString(),
                    m_ccoId = session.getCcoId().ToString(),
                    m_callLogId = session.callLogId,
                    m_connectionDirection = session.connectionDirection,
                    m_currentState = session.connectionState,
                    m_currentSubState = session.connectionSubState,
                    m_deviceNumber = _device?.Number,
                    m_domainGuid = _user?.User?.DomainGuid,
                    m_userGuid = _user?.User?.Guid,
                    m_timeStart = session.timeStart,
                    m_timeStart1 = session.timeStart1,
                    m_timeEnd = session.timeEnd,
                };
                string other = session.connectionDirection == EConnectionDirection.incoming ? session.caller : session.callee;
                connection.m_Users = new CGenericUser[] { new CGenericUser(_user?.User?.DomainGuid, session.connectionDirection, other) };
                var cco = new CGenericCCo();
                cco.m_ccoId = connection.m_ccoId;
                cco.m_ccoState = session.eccoState;
                cco.m_ccoType = session.eccoType;
                cco.m_Connections = new CGenericConnection[] { connection };
                CMessengerManager.GENERICEVENT_CALL.Send(new CGenericCCo[] { cco });
            }
            catch (Exception exception)
            {
                CLogger.Error(exception);
            }
        }

        private void sendState(bool ok, string infoMessage, string errorMessage)
        {
            CMessengerManager.SOFTPHONE_STATES.Send(new CResult() { Ok = ok, InfoMessage = infoMessage, ErrorMessage = ok ? null : errorMessage, WasNew = true });
        }

        private static string getHeader(string sipMessage, string name)
        {
            if (String.IsNullOrEmpty(sipMessage))
                return null;
            foreach (var line in sipMessage.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None))
            {
                if (line.StartsWith(name + ":", StringComparison.OrdinalIgnoreCase))
                    return line.Substring(name.Length + 1).Trim();
            }
            return null;
        }

        private static TRANSPORT_TYPE getTransport(CSipConfiguration sip)
        {
            switch (sip.SipTransport)
            {
                case ESipTransport.TCP: return TRANSPORT_TYPE.TRANSPORT_TCP;
                case ESipTransport.TLS: return TRANSPORT_TYPE.TRANSPORT_TLS;
                default: return TRANSPORT_TYPE.TRANSPORT_UDP;
            }
        }

        private static PORTSIP_LOG_LEVEL getLogLevel(NLog.LogLevel logLevel)
        {
            if (logLevel == null || logLevel == NLog.LogLevel.Off) return PORTSIP_LOG_LEVEL.PORTSIP_LOG_NONE;
            if (logLevel <= NLog.LogLevel.Debug) return PORTSIP_LOG_LEVEL.PORTSIP_LOG_DEBUG;
            if (logLevel == NLog.LogLevel.Info) return PORTSIP_LOG_LEVEL.PORTSIP_LOG_INFO;
            if (logLevel == NLog.LogLevel.Warn) return PORTSIP_LOG_LEVEL.PORTSIP_LOG_WARNING;
            return PORTSIP_LOG_LEVEL.PORTSIP_LOG_ERROR;
        }
        #endregion
    }
}
