/*
 * Adapts the PortSIP SIPCallbackEvents interface to SoftphoneManager. Each callback method
 * forwards its arguments to the manager method of the same name and returns that method's int
 * result unchanged, so the manager decides the value handed back to the SDK. The adapter keeps no
 * state besides the manager reference set once in the constructor. On the way it turns every
 * StringBuilder argument into a string, using string.Empty when the builder is null. It also
 * widens some int ids to long and fills a few manager parameters that have no SDK counterpart with
 * string.Empty.
 */
using System;
using System.Text;
using TWS_Localizing.Languages;
using PortSIP;

namespace DorraRex
{
    /// <summary>
    /// Holds no data of its own beyond the manager reference, so one instance can serve every
    /// callback.
    /// </summary>
    public class SoftphoneSipEvents : SIPCallbackEvents
    {
        #region Properties
        /// <summary>
        /// Target of every forwarded callback; readonly, so it cannot be swapped after
        /// construction. It is not checked for null, so a null manager surfaces as a
        /// NullReferenceException on the first callback rather than in the constructor.
        /// </summary>
        readonly SoftphoneManager _manager;
        #endregion

        #region Constructors

        public SoftphoneSipEvents(SoftphoneManager manager)
        {
            _manager = manager;
        }
        #endregion

        #region SoftphoneSipEvents Members

        public int onRegisterSuccess(string statusText, int statusCode, StringBuilder sipMessage)
        {
            // The null check matters because calling ToString on a null StringBuilder would throw
            // out of this callback. The manager therefore receives an empty string, never null,
            // for the raw message.
            return _manager.onRegisterSuccess( statusText, statusCode, (sipMessage != null ? sipMessage.ToString() : string.Empty) );
        }


        public int onRegisterFailure(string statusText, int statusCode, StringBuilder sipMessage)
        {
            // Same conversion as onRegisterSuccess; statusText and statusCode pass through
            // unchanged, so the manager sees exactly the failure reason the SDK reported.
            return _manager.onRegisterFailure( statusText, statusCode, (sipMessage != null ? sipMessage.ToString() : string.Empty) );
        }


        public int onInviteIncoming(int sessionId, string callerDisplayName, string caller,
    				string calleeDisplayName, string callee, string audioCodecNames, string videoCodecNames,
    				bool existsAudio, bool existsVideo, StringBuilder sipMessage)
        {
            // sessionId is cast to long, a lossless widening: 7 stays 7 and a negative id keeps
            // its sign. The six strings and two bools are positional, and swapping two of the same
            // type would still compile, so argument order must match the manager signature.
            return
                _manager.onInviteIncoming(
                    (long)sessionId,
                    callerDisplayName,
                    caller,
                    calleeDisplayName,
                    callee,
                    audioCodecNames,
                    videoCodecNames,
                    existsAudio,
                    existsVideo,
                    (sipMessage != null ? sipMessage.ToString() : string.Empty) 
                    );
        }


        /// <summary>
        /// sessionId is passed as int, without the explicit long cast used in the callbacks that
        /// carry a raw message; the compiler converts it to whatever the manager parameter
        /// declares.
        /// </summary>
        public int onInviteTrying(int sessionId)
        {
            return _manager.onInviteTrying( sessionId );
        }


        public int onInviteSessionProgress(int sessionId, string audioCodecNames, string videoCodecNames,
    				bool existsEarlyMedia, bool existsAudio, bool existsVideo, StringBuilder sipMessage)
        {
            // existsEarlyMedia precedes existsAudio and existsVideo. Three adjacent bools would
            // still compile if reordered, so their positions must stay in step with the manager
            // method.
            return
                _manager.onInviteSessionProgress(
                    (long)sessionId,
                    audioCodecNames,
                    videoCodecNames,
                    existsEarlyMedia,
                    existsAudio,
                    existsVideo,
                    (sipMessage != null ? sipMessage.ToString() : string.Empty) 
                    );
        }


        public int onInviteRinging(int sessionId, string statusText, int statusCode, StringBuilder sipMessage)
        {
            // statusText and statusCode come before the raw message, in the SDK's order; the
            // message text is empty when the SDK supplies none.
            return
                _manager.onInviteRinging(
                    (long)sessionId,
                    statusText,
                    statusCode, 
                    (sipMessage != null ? sipMessage.ToString() : string.Empty) 
                    );
        }


        public int onInviteAnswered(int sessionId, string callerDisplayName, string caller,
    				string calleeDisplayName, string callee, string audioCodecNames, string videoCodecNames,
    				bool existsAudio, bool existsVideo, StringBuilder sipMessage)
        {
            // Same argument layout as onInviteIncoming, so any change to one manager signature has
            // to be mirrored in the other call.
            return
                _manager.onInviteAnswered(
                    (long)sessionId,
                    callerDisplayName,
                    caller,
                    calleeDisplayName,
                    callee,
                    audioCodecNames,
                    videoCodecNames,
                    existsAudio,
                    existsVideo,
                    (sipMessage != null ? sipMessage.ToString() : string.Empty));
        }


        public int onInviteFailure(int sessionId, string reason, int code, StringBuilder sipMessage)
        {
            // The SDK's reason and code keep their positions; the raw failure response becomes an
            // empty string when the builder is null.
            return
                _manager.onInviteFailure(
                    (long)sessionId,
                    reason,
                    code,
                    (sipMessage != null ? sipMessage.ToString() : string.Empty) 
                    );
        }


        public int onInviteUpdated(int sessionId, string audioCodecNames, string videoCodecNames,
                    bool existsAudio, bool existsVideo, bool existsScreen, StringBuilder sipMessage)
        {
            // existsScreen is the only flag here that onInviteIncoming lacks. It sits between
            // existsVideo and the message text.
            return
                _manager.onInviteUpdated(
                    (long)sessionId,
                    audioCodecNames,
                    videoCodecNames,
                    existsAudio,
                    existsVideo,
                    existsScreen,
                    (sipMessage != null ? sipMessage.ToString() : string.Empty) 
                    );
        }


        public int onInviteConnected(int sessionId)
        {
            return _manager.onInviteConnected( sessionId );
        }


        public int onInviteBeginingForward(string forwardTo)
        {
            // Carries no session id, only the forward target string, so these arguments alone do
            // not tie the event to a session.
            return _manager.onInviteBeginingForward( forwardTo );
        }


        public int onInviteClosed(int sessionId)
        {
            // The SDK supplies only the session id, so string.Empty fills the manager's second
            // argument; the manager gets an empty string there, not null.
            return _manager.onInviteClosed( sessionId, string.Empty );
        }


        public int onDialogStateUpdated(string BLFMonitoredUri, string BLFDialogState, string BLFDialogId, string BLFDialogDirection)
        {
            // The four BLF strings are forwarded unchanged and in the SDK's order.
            return _manager.onDialogStateUpdated( BLFMonitoredUri, BLFDialogState, BLFDialogId, BLFDialogDirection );
        }


        public int onRemoteHold(int sessionId)
        {
            return _manager.onRemoteHold( sessionId );
        }


        public int onRemoteUnHold(int sessionId, string audioCodecNames, string videoCodecNames,
    				bool existsAudio, bool existsVideo)
        {
            // Unhold carries codec names and media flags, while onRemoteHold carries only the id,
            // so renegotiated media details reach the manager only through this callback.
            return _manager.onRemoteUnHold( sessionId, audioCodecNames, videoCodecNames, existsAudio, existsVideo );
        }


        public int onReceivedRefer(int sessionId, int referId, string to, string from, StringBuilder referSipMessage)
        {
            // Both sessionId and referId are widened to long. The refer message text is empty when
            // the SDK passes a null builder.
            return
                _manager.onReceivedRefer(
                    (long)sessionId,
                    (long)referId,
                    to,
                    from,
                    (referSipMessage != null ? referSipMessage.ToString() : string.Empty) 
                    );
        }


        public int onReferAccepted(int sessionId)
        {
            // This and the following transfer callbacks pass the session id, plus the reason and
            // code on failures, straight through with no conversion.
            return _manager.onReferAccepted( sessionId );
        }


        public int onReferRejected(int sessionId, string reason, int code)
        {
            return _manager.onReferRejected( sessionId, reason, code );
        }


        public int onTransferTrying(int sessionId)
        {
            return _manager.onTransferTrying( sessionId );
        }


        public int onTransferRinging(int sessionId)
        {
            return _manager.onTransferRinging( sessionId );
        }


        public int onACTVTransferSuccess(int sessionId)
        {
            return _manager.onACTVTransferSuccess( sessionId );
        }


        public int onACTVTransferFailure(int sessionId, string reason, int code)
        {
            return _manager.onACTVTransferFailure( sessionId, reason, code );
        }


        public int onReceivedSignaling(int sessionId, StringBuilder signaling)
        {
            // Received and sent signaling text get the same null-to-empty conversion, so the
            // manager can treat both directions without checking for null.
            return _manager.onReceivedSignaling( (long)sessionId, (signaling != null ? signaling.ToString() : string.Empty) );
        }


        public int onSendingSignaling(int sessionId, StringBuilder signaling)
        {
            return _manager.onSendingSignaling( (long)sessionId, (signaling != null ? signaling.ToString() : string.Empty) );
        }


        public int onWaitingVoiceMessage(string messageAccount, int urgentNewMessageCount,
                    int urgentOldMessageCount, int newMessageCount, int oldMessageCount)
        {
            // The four counters keep the SDK order: urgent new, urgent old, new, old. Swapping any
            // two would still compile and silently mislabel the counts.
            return _manager.onWaitingVoiceMessage( messageAccount, urgentNewMessageCount, urgentOldMessageCount, newMessageCount, oldMessageCount );
        }


        public int onWaitingFaxMessage(string messageAccount, int urgentNewMessageCount,
                    int urgentOldMessageCount, int newMessageCount, int oldMessageCount)
        {
            // Same counter order and pass-through as onWaitingVoiceMessage.
            return _manager.onWaitingFaxMessage( messageAccount, urgentNewMessageCount, urgentOldMessageCount, newMessageCount, oldMessageCount );
        }


        public int onRecvDtmfTone(int sessionId, int tone)
        {
            // The tone arrives and leaves as a plain int; no mapping to a digit happens here.
            return _manager.onRecvDtmfTone( sessionId, tone );
        }


        public int onRecvOptions(StringBuilder optionsMessage)
        {
            // OPTIONS and INFO messages arrive only as builder text, and both become empty strings
            // when null.
            return _manager.onRecvOptions( (optionsMessage != null ? optionsMessage.ToString() : string.Empty) );
        }

        public int onRecvInfo(StringBuilder infoMessage)
        {
            return _manager.onRecvInfo( (infoMessage != null ? infoMessage.ToString() : string.Empty) );
        }

        public int onRecvNotifyOfSubscription(int subscribeId, StringBuilder notifyMsg, byte[] contentData, int contentLenght)
        {
            // Only the notify text is converted. contentData and contentLenght pass through
            // untouched, and the length is not compared with contentData.Length here, so the
            // manager gets whatever the SDK reported.
            return
                _manager.onRecvNotifyOfSubscription(
                    (long)subscribeId,
                    (notifyMsg != null ? notifyMsg.ToString() : string.Empty),
                    contentData,
                    contentLenght
                    );
        }

        public int onSubscriptionFailure(int subscribeId, int statusCode)
        {
            return _manager.onSubscriptionFailure( subscribeId, statusCode );
        }

        public int onSubscriptionTerminated(int subscribeId)
        {
            return _manager.onSubscriptionTerminated( subscribeId );
        }

        public int onPresenceRecvSubscribe(int subscribeId, string fromDisplayName, string from, string subject)
        {
            return _manager.onPresenceRecvSubscribe( subscribeId, fromDisplayName, from, subject );
        }

        public int onPresenceOnline(string fromDisplayName, string from, string stateText)
        {
            return _manager.onPresenceOnline( fromDisplayName, from, stateText );
        }

        public int onPresenceOffline(string fromDisplayName, string from)
        {
            return _manager.onPresenceOffline( fromDisplayName, from );
        }

        public int onRecvMessage(int sessionId, string mimeType, string subMimeType,
                    byte[] messageData, int messageDataLength)
        {
            // messageData and messageDataLength are forwarded as given, without checking that the
            // length fits the array.
            return _manager.onRecvMessage( sessionId, mimeType, subMimeType, messageData, messageDataLength );
        }

        public int onRecvOutOfDialogMessage(string fromDisplayName, string from,
                    string toDisplayName, string to, string mimeType, string subMimeType,
                    byte[] messageData, int messageDataLength)
        {
            // string.Empty fills the manager's last parameter, which has no counterpart among the
            // SDK arguments.
            return
                _manager.onRecvOutOfDialogMessage(
                    fromDisplayName,
                    from,
                    toDisplayName,
                    to,
                    mimeType,
                    subMimeType,
                    messageData,
                    messageDataLength,
                    string.Empty
                    );
        }

        public int onSendMessageSuccess(int sessionId, int messageId)
        {
            return _manager.onSendMessageSuccess( sessionId, messageId );
        }

        public int onSendMessageFailure(int sessionId, int messageId, string reason, int code)
        {
            return _manager.onSendMessageFailure( sessionId, messageId, reason, code );
        }

        public int onSendOutOfDialogMessageSuccess(int messageId,
                        string fromDisplayName, string from, string toDisplayName, string to)
        {
            // Out-of-dialog send results carry the message id and both parties' display names and
            // URIs, but no session id.
            return _manager.onSendOutOfDialogMessageSuccess( messageId, fromDisplayName, from, toDisplayName, to );
        }

        public int onSendOutOfDialogMessageFailure(int messageId,
                        string fromDisplayName, string from, string toDisplayName, string to,
                        string reason, int code)
        {
            return _manager.onSendOutOfDialogMessageFailure( messageId, fromDisplayName, from, toDisplayName, to, reason, code );
        }

        public int onPlayAudioFileFinished(int sessionId, string fileName)
        {
            return _manager.onPlayAudioFileFinished( sessionId, fileName );
        }

        public int onPlayVideoFileFinished(int sessionId)
        {
            return _manager.onPlayVideoFileFinished( sessionId );
        }

        public int onRTPPacketCallback(IntPtr callbackObject, int sessionId, int mediaType, int direction,
                                            byte[] RTPPacket, int packetSize)
        {
            // callbackObject is dropped. direction is cast to DIRECTION_MODE without a range
            // check, so 1 becomes DIRECTION_SEND_RECV, while a value such as 9 is passed on as an
            // unnamed enum value.
            return _manager.onRTPPacketCallback( sessionId, mediaType, (DIRECTION_MODE)direction, RTPPacket, packetSize );
        }


        public int onAudioRawCallback(IntPtr callbackObject, int sessionId, int callbackType, byte[] data,
                                           int dataLength, int samplingFreqHz)
        {
            // callbackObject is dropped, as in onRTPPacketCallback; the sampling rate is passed
            // through in Hz.
            return _manager.onAudioRawCallback( sessionId, callbackType, data, dataLength, samplingFreqHz );
        }

        public int onVideoRawCallback(IntPtr callbackObject, int sessionId, int callbackType, int width, int height,
                                           byte[] data, int dataLength)
        {
            // callbackObject is dropped here too; width and height precede the frame data, in the
            // SDK's order.
            return _manager.onVideoRawCallback( sessionId, callbackType, width, height, data, dataLength );
        }

        public int onScreenRawCallback(IntPtr callbackObject, int sessionId, int callbackType, int width, int height,
                                           byte[] data, int dataLength)
        {
            // This is the only callback that forwards callbackObject to the manager; the pointer
            // is passed on as is.
            return _manager.onScreenRawCallback( callbackObject, sessionId, callbackType, width, height, data, dataLength );
        }
        #endregion
    }
}
