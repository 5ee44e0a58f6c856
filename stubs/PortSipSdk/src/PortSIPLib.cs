// Stand-in for the PortSIP SDK engine (not served): the calls the softphone makes. No SIP stack and
// no media: the engine keeps its state in memory and raises on the callback sink, synchronously, the
// events that follow from the caller's own requests (register -> onRegisterSuccess, call ->
// onInviteTrying, refer -> onReferAccepted). Return values follow the SDK: 0 = success, a negative
// number = error; call() returns the new session id.
using System.Collections.Generic;
using System.Text;

namespace PortSIP
{
    public class PortSIPLib
    {
        public const int ECoreErrorNone = 0;
        public const int INVALID_SESSION_ID = -1;
        public const int ECoreNotInitialized = -60001;
        public const int ECoreNotRegistered = -60002;
        public const int ECoreSessionNotFound = -60098;

        private readonly SIPCallbackEvents _events;
        private bool _initialized;
        private bool _registered;
        private string _userName;
        private string _userDomain;
        private string _localIP;
        private int _localPort;
        private int _nextSessionId = 1;
        private readonly HashSet<long> _sessions = new HashSet<long>();
        private readonly HashSet<long> _conference = new HashSet<long>();
        private bool _conferenceCreated;
        private int _playoutDeviceId;
        private int _recordingDeviceId;

        public PortSIPLib(SIPCallbackEvents callbackEvents)
        {
            _events = callbackEvents;
        }

        /// <summary>
        /// A call the engine placed, or one it announced through onInviteIncoming (raised by the SIP
        /// side, which this stand-in does not have): any positive id.
        /// </summary>
        private bool known(long sessionId)
        {
            return sessionId > 0 && sessionId < int.MaxValue;
        }

        private bool forget(long sessionId)
        {
            _sessions.Remove(sessionId);
            return known(sessionId);
        }

        public void createCallbackHandlers()
        {
        }

        public void releaseCallbackHandlers()
        {
        }

        public int initialize(TRANSPORT_TYPE transport, string localIP, int localSIPPort, PORTSIP_LOG_LEVEL logLevel,
            string logFilePath, int maxLines, string agent, int audioDeviceLayer, int videoDeviceLayer,
            string TLSCertificatesRootPath, string TLSCipherList, bool verifyTLSCertificate)
        {
            _localIP = localIP;
            _localPort = localSIPPort;
            _initialized = true;
            return ECoreErrorNone;
        }

        public void unInitialize()
        {
            _registered = false;
            _initialized = false;
            _sessions.Clear();
            _conference.Clear();
        }

        public int setUser(string userName, string displayName, string authName, string password, string userDomain,
            string sipServer, int sipServerPort, string stunServer, int stunServerPort, string outboundServer, int outboundServerPort)
        {
            if (!_initialized) return ECoreNotInitialized;
            _userName = userName;
            _userDomain = string.IsNullOrEmpty(userDomain) ? sipServer : userDomain;
            return ECoreErrorNone;
        }

        public int registerServer(int expires, int retryTimes)
        {
            if (!_initialized || _userName == null) return ECoreNotInitialized;
            _registered = true;
            _events.onRegisterSuccess("OK", 200, new StringBuilder());
            return ECoreErrorNone;
        }

        public int unRegisterServer()
        {
            _registered = false;
            return ECoreErrorNone;
        }

        public int getLocalSipAddress(StringBuilder address)
        {
            if (!_initialized) return ECoreNotInitialized;
            address.Append("sip:" + _userName + "@" + _localIP + ":" + _localPort);
            return ECoreErrorNone;
        }

        public int call(string callee, bool sendSdp, bool videoCall)
        {
            if (!_registered) return ECoreNotRegistered;
            long sessionId = _nextSessionId++;
            _sessions.Add(sessionId);
            _events.onInviteTrying((int)sessionId);
            return (int)sessionId;
        }

        public int answerCall(long sessionId, bool videoCall)
        {
            if (!known(sessionId)) return ECoreSessionNotFound;
            _events.onInviteConnected((int)sessionId);
            return ECoreErrorNone;
        }

        public int rejectCall(long sessionId, int code)
        {
            return forget(sessionId) ? ECoreErrorNone : ECoreSessionNotFound;
        }

        public int hangUp(long sessionId)
        {
            _conference.Remove(sessionId);
            return forget(sessionId) ? ECoreErrorNone : ECoreSessionNotFound;
        }

        public int forwardCall(long sessionId, string forwardTo)
        {
            return forget(sessionId) ? ECoreErrorNone : ECoreSessionNotFound;
        }

        public int hold(long sessionId)
        {
            return known(sessionId) ? ECoreErrorNone : ECoreSessionNotFound;
        }

        public int unHold(long sessionId)
        {
            return known(sessionId) ? ECoreErrorNone : ECoreSessionNotFound;
        }

        public int refer(long sessionId, string referTo)
        {
            if (!known(sessionId)) return ECoreSessionNotFound;
            _events.onReferAccepted((int)sessionId);
            return ECoreErrorNone;
        }

        public int attendedRefer(long sessionId, long replaceSessionId, string referTo)
        {
            if (!known(sessionId) || !known(replaceSessionId)) return ECoreSessionNotFound;
            _events.onReferAccepted((int)sessionId);
            return ECoreErrorNone;
        }

        public int sendDtmf(long sessionId, DTMF_METHOD dtmfMethod, int code, int dtmfDuration, bool playDtmfTone)
        {
            return known(sessionId) ? ECoreErrorNone : ECoreSessionNotFound;
        }

        public int muteSession(long sessionId, bool muteIncomingAudio, bool muteOutgoingAudio, bool muteIncomingVideo, bool muteOutgoingVideo)
        {
            return known(sessionId) ? ECoreErrorNone : ECoreSessionNotFound;
        }

        public int createAudioConference()
        {
            _conferenceCreated = true;
            return ECoreErrorNone;
        }

        public void destroyConference()
        {
            _conferenceCreated = false;
            _conference.Clear();
        }

        public int joinToConference(long sessionId)
        {
            if (!_conferenceCreated) return ECoreNotInitialized;
            if (!known(sessionId)) return ECoreSessionNotFound;
            _conference.Add(sessionId);
            return ECoreErrorNone;
        }

        public int removeFromConference(long sessionId)
        {
            return _conference.Remove(sessionId) ? ECoreErrorNone : ECoreSessionNotFound;
        }

        public int startRecord(long sessionId, string recordFilePath, string recordFileName, bool appendTimeStamp,
            AUDIO_RECORDING_FILEFORMAT audioFileFormat, RECORD_MODE audioRecordMode)
        {
            return known(sessionId) ? ECoreErrorNone : ECoreSessionNotFound;
        }

        public int stopRecord(long sessionId)
        {
            return known(sessionId) ? ECoreErrorNone : ECoreSessionNotFound;
        }

        public int setAudioDeviceId(int recordingDeviceId, int playoutDeviceId)
        {
            _recordingDeviceId = recordingDeviceId;
            _playoutDeviceId = playoutDeviceId;
            return ECoreErrorNone;
        }

        public int setSpeakerVolume(int volume)
        {
            return ECoreErrorNone;
        }

        public int setMicVolume(int volume)
        {
            return ECoreErrorNone;
        }
    }
}
