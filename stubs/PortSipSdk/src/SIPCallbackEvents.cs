// Stand-in for the PortSIP SDK (not served): the callback interface the engine raises its events on.
using System;
using System.Text;

namespace PortSIP
{
    /// <summary>
    /// Events of the engine; every handler returns 0 when handled.
    /// </summary>
    public interface SIPCallbackEvents
    {
        int onRegisterSuccess(string statusText, int statusCode, StringBuilder sipMessage);
        int onRegisterFailure(string statusText, int statusCode, StringBuilder sipMessage);
        int onInviteIncoming(int sessionId, string callerDisplayName, string caller, string calleeDisplayName, string callee, string audioCodecNames, string videoCodecNames, bool existsAudio, bool existsVideo, StringBuilder sipMessage);
        int onInviteTrying(int sessionId);
        int onInviteSessionProgress(int sessionId, string audioCodecNames, string videoCodecNames, bool existsEarlyMedia, bool existsAudio, bool existsVideo, StringBuilder sipMessage);
        int onInviteRinging(int sessionId, string statusText, int statusCode, StringBuilder sipMessage);
        int onInviteAnswered(int sessionId, string callerDisplayName, string caller, string calleeDisplayName, string callee, string audioCodecNames, string videoCodecNames, bool existsAudio, bool existsVideo, StringBuilder sipMessage);
        int onInviteFailure(int sessionId, string reason, int code, StringBuilder sipMessage);
        int onInviteUpdated(int sessionId, string audioCodecNames, string videoCodecNames, bool existsAudio, bool existsVideo, bool existsScreen, StringBuilder sipMessage);
        int onInviteConnected(int sessionId);
        int onInviteBeginingForward(string forwardTo);
        int onInviteClosed(int sessionId);
        int onDialogStateUpdated(string BLFMonitoredUri, string BLFDialogState, string BLFDialogId, string BLFDialogDirection);
        int onRemoteHold(int sessionId);
        int onRemoteUnHold(int sessionId, string audioCodecNames, string videoCodecNames, bool existsAudio, bool existsVideo);
        int onReceivedRefer(int sessionId, int referId, string to, string from, StringBuilder referSipMessage);
        int onReferAccepted(int sessionId);
        int onReferRejected(int sessionId, string reason, int code);
        int onTransferTrying(int sessionId);
        int onTransferRinging(int sessionId);
        int onACTVTransferSuccess(int sessionId);
        int onACTVTransferFailure(int sessionId, string reason, int code);
        int onReceivedSignaling(int sessionId, StringBuilder signaling);
        int onSendingSignaling(int sessionId, StringBuilder signaling);
        int onWaitingVoiceMessage(string messageAccount, int urgentNewMessageCount, int urgentOldMessageCount, int newMessageCount, int oldMessageCount);
        int onWaitingFaxMessage(string messageAccount, int urgentNewMessageCount, int urgentOldMessageCount, int newMessageCount, int oldMessageCount);
        int onRecvDtmfTone(int sessionId, int tone);
        int onRecvOptions(StringBuilder optionsMessage);
        int onRecvInfo(StringBuilder infoMessage);
        int onRecvNotifyOfSubscription(int subscribeId, StringBuilder notifyMsg, byte[] contentData, int contentLenght);
        int onSubscriptionFailure(int subscribeId, int statusCode);
        int onSubscriptionTerminated(int subscribeId);
        int onPresenceRecvSubscribe(int subscribeId, string fromDisplayName, string from, string subject);
        int onPresenceOnline(string fromDisplayName, string from, string stateText);
        int onPresenceOffline(string fromDisplayName, string from);
        int onRecvMessage(int sessionId, string mimeType, string subMimeType, byte[] messageData, int messageDataLength);
        int onRecvOutOfDialogMessage(string fromDisplayName, string from, string toDisplayName, string to, string mimeType, string subMimeType, byte[] messageData, int messageDataLength);
        int onSendMessageSuccess(int sessionId, int messageId);
        int onSendMessageFailure(int sessionId, int messageId, string reason, int code);
        int onSendOutOfDialogMessageSuccess(int messageId, string fromDisplayName, string from, string toDisplayName, string to);
        int onSendOutOfDialogMessageFailure(int messageId, string fromDisplayName, string from, string toDisplayName, string to, string reason, int code);
        int onPlayAudioFileFinished(int sessionId, string fileName);
        int onPlayVideoFileFinished(int sessionId);
        int onRTPPacketCallback(IntPtr callbackObject, int sessionId, int mediaType, int direction, byte[] RTPPacket, int packetSize);
        int onAudioRawCallback(IntPtr callbackObject, int sessionId, int callbackType, byte[] data, int dataLength, int samplingFreqHz);
        int onVideoRawCallback(IntPtr callbackObject, int sessionId, int callbackType, int width, int height, byte[] data, int dataLength);
        int onScreenRawCallback(IntPtr callbackObject, int sessionId, int callbackType, int width, int height, byte[] data, int dataLength);
    }
}
