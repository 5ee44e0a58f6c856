/*
 * Wraps one pjsua2 call for a SIP account, turning pjsip callbacks into changes of the call's
 * public state fields and pushing each change to the owning MyAccount through UpdateGenericCCo.
 * onCallState sends the CALLING, CONFIRMED and DISCONNECTED states to private handlers. A
 * DISCONNECTED state, or a transfer that reports 200 OK, tears the call down: the player and
 * recorder are disposed, the call leaves myAccount.myCalls, and it is handed back to the account.
 * Media actions such as play, record and the media status query run on PJSIPService.dispatcher.
 * The state handlers and DTMF handling serialize on callEventLocker.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telvirex.TWS.GenericClass;
using Newtonsoft.Json;
using pjsip;
using RaldaNo;
using TWS_Logger;

namespace Telvirex.TWS.Server.SIP
{
    /// <summary>
    /// The account creates this object and keeps it in myCalls while the call is live. Player,
    /// recorder and the state fields live only as long as the call.
    /// </summary>
    public class MyCall : Call
    {
        /// <summary>
        /// Keyed by int and created empty by every constructor. Nothing in this class reads or
        /// fills it.
        /// </summary>
        public Dictionary<int, Call> connectedCalls;
        public int ccoId;
        /// <summary>
        /// The state handlers set this and the fields below before each UpdateGenericCCo(this)
        /// call, so the account sees them together.
        /// </summary>
        public ECCoState eccoState;
        public ECCoType eccoType;
        public EConnectionDirection connectionDirection;
        public EConnectionState connectionState;
        public string callerDisplayName;
        public string caller;
        public string calleeDisplayName;
        public string callee;
        public string diversion;
        public string identity;
        /// <summary>
        /// Set only by the resaid constructor; the callId constructor sets it to null. When it is
        /// not blank, DTMF events carry it as objectName.
        /// </summary>
        public string resaId;
        public Dictionary<string, CGenericUser> genericUsers;

        /// <summary>
        /// At most one player per call. PlayFile disposes any previous player before creating a new
        /// one, and the disconnect teardown disposes it.
        /// </summary>
        private MyPlayer _player;
        private MyRecorder _recorder;

        public MyAccount myAccount;
        /// <summary>
        /// Private to this call, so it serializes this call's state and DTMF handlers only; other
        /// calls are not blocked.
        /// </summary>
        private readonly object callEventLocker;

        /// <summary>
        /// Wraps an existing pjsua call id, as for a received call, and logs the account user with
        /// that id.
        /// </summary>
        public MyCall(MyAccount acc, int callId) : base(acc, callId)
        {
            callEventLocker = new object();

            CLogger.Info("{User} ID:[{id}].", new object[] { acc.myInitAccount.UserName, callId });
            myAccount = acc;
            connectedCalls = new Dictionary<int, Call>();
            genericUsers = new Dictionary<string, CGenericUser>();
            this.resaId = null;
        }
        
        /// <summary>
        /// Creates a new call with no existing call id and leaves resaId at its default.
        /// </summary>
        public MyCall(MyAccount acc) : base(acc)
        {
            callEventLocker = new object();

            CLogger.Info("User: {user}", new object[] { acc.myInitAccount.UserName });
            myAccount = acc;
            connectedCalls = new Dictionary<int, Call>();
            genericUsers = new Dictionary<string, CGenericUser>();
        }

        /// <summary>
        /// Same as the plain constructor, but also stores resaid, which later tags this call's DTMF
        /// events.
        /// </summary>
        public MyCall(MyAccount acc, string resaid) : base(acc)
        {
            callEventLocker = new object();

            CLogger.Info("User: {user}", new object[] { acc.myInitAccount.UserName });
            myAccount = acc;
            connectedCalls = new Dictionary<int, Call>();
            genericUsers = new Dictionary<string, CGenericUser>();
            this.resaId = resaid;
        }

        /// <summary>
        /// Returns the pjsua call id, the same value getSessionId gives.
        /// </summary>
        public int getCcoId()
        {
            return this.getSessionId();
        }

        /// <summary>
        /// Reads the id through getInfo(), which may throw if pjsua no longer knows the call.
        /// </summary>
        public int getSessionId()
        {
            CallInfo ci = getInfo();
            return ci.id;
        }

        #region Calls Events
        /// <summary>
        /// Accepts every SDP offer received during the call by setting the status to 200 OK before
        /// the base handler runs.
        /// </summary>
        public override void onCallRxOffer(OnCallRxOfferParam prm)
        {
            try
            {
                prm.statusCode = pjsip_status_code.PJSIP_SC_OK;
                base.onCallRxOffer(prm);
                CLogger.Info("User:{User}", new object[] { myAccount.myInitAccount.UserName, prm.offer.wholeSdp });
                return;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }

        public override void onCallState(OnCallStateParam prm)
        {
            try
            {
                // The base handler runs first, then getInfo() gives the state that selects the
                // branch below.
                base.onCallState(prm);

                CallInfo ci = getInfo();                

                CLogger.Info("User:{User}, Event:{Event}, State:{State}, Remote Contact:{RemoteContact}", new object[] {
                myAccount.myInitAccount.UserName, prm.e.pjEvent, ci.state, ci.remoteContact});

                CLogger.Info("onCallState Handler user:[{User}], nbrGenericCco:[{NGCCo}], nbrConnexions:[{NC}], nbrConnexions:[{NC}], myCalls:[{MC}]", new object[] {
                    myAccount.myInitAccount.UserName, myAccount.genericCCos?.Count(), myAccount.genericConnexions?.Count(), myAccount.genericConnexions?.Count(), myAccount.myCalls?.Count()});

                string bodyMessageX = prm.e.body.rxMsg.rdata.wholeMsg;
                string bodyMessageY = prm.e.body.txMsg.tdata.wholeMsg;

                switch (ci.state)
                {
                    // PJSIP_INV_STATE_CALLING is handled as the start of an incoming call: it
                    // registers the call in myCalls and marks it Initiated.
                    case pjsip_inv_state.PJSIP_INV_STATE_CALLING:
                        {
                            onCallStateIncomming();

                            break;
                        }
                    case pjsip_inv_state.PJSIP_INV_STATE_CONFIRMED:
                        {
                            onCallStateConfirmed();

                            break;
                        }
                    // Teardown runs before the account is asked to dispose the call, so its
                    // getInfo() calls and map removals use the call while it is still held.
                    case pjsip_inv_state.PJSIP_INV_STATE_DISCONNECTED:
                        {
                            onCallStateDisconnected();
                            onDisposeScheduled();

                            break;
                        }
                        // NULL and any other state, such as EARLY or CONNECTING, change nothing
                        // here.
                        case pjsip_inv_state.PJSIP_INV_STATE_NULL:
                        {

                                break;
                        }
                    default:
                        break;
                }

                CLogger.Info("onCallState Handler user:[{User}], nbrGenericCco:[{NGCCo}], nbrConnexions:[{NC}], nbrConnexions:[{NC}], myCalls:[{MC}]", new object[] {
                    myAccount.myInitAccount.UserName, myAccount.genericCCos?.Count(), myAccount.genericConnexions?.Count(), myAccount.genericConnexions?.Count(), myAccount.myCalls?.Count()});


            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }

        /// <summary>
        /// A transfer that reports 200 OK ends this leg: it runs the same teardown and disposal as
        /// a DISCONNECTED state. Any other status only goes to the base handler.
        /// </summary>
        public override void onCallTransferStatus(OnCallTransferStatusParam prm)
        {
            try
            {
                CallInfo ci = getInfo();
                base.onCallTransferStatus(prm);
                if (prm.statusCode == pjsip_status_code.PJSIP_SC_OK)
                {
                    onCallStateDisconnected();
                    onDisposeScheduled();
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }

        /// <summary>
        /// Hands this call to the account's DisposeCall. Callers run onCallStateDisconnected first.
        /// </summary>
        public void onDisposeScheduled()
        {
            myAccount.DisposeCall(this);
        }

        #endregion

        #region MediaControlActions
        /// <summary>
        /// Runs on the pjsip dispatcher and awaits the queued work, then returns what it read. The
        /// result is the status of the last audio entry in ci.media. It is PJSUA_CALL_MEDIA_NONE if
        /// the call has no audio media or if getInfo throws, because the exception is logged and
        /// swallowed.
        /// </summary>
        public async Task<pjsua_call_media_status> getAudioMediaSatus()
        {
            pjsua_call_media_status audioMediaStatus = pjsua_call_media_status.PJSUA_CALL_MEDIA_NONE;
            await PJSIPService.dispatcher.BeginInvoke(new Action(() =>
            {

                try
                {
                    CallInfo ci = getInfo();

                    foreach (CallMediaInfo mediaInfo in ci.media)
                    {
                        if (mediaInfo.type == pjmedia_type.PJMEDIA_TYPE_AUDIO)
                        {
                            audioMediaStatus = mediaInfo.status;
                        }
                    }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex, true);
                }
                
            }), new object[] { });

            return audioMediaStatus;
        }

        /// <summary>
        /// Returns true only while a player exists and its isActive flag is set. With no player the
        /// result is false.
        /// </summary>
        public bool getPlayState()
        {
            bool isPlaying = false;
            CLogger.Info("User: {user}", new object[] { myAccount.myInitAccount.UserName });

            try
            {
                return _player?.isActive ?? false;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);                
            }

            return isPlaying;
        }

        public override void onCallMediaState(OnCallMediaStateParam prm)
        {
            try
            {
                base.onCallMediaState(prm);
                CallInfo ci = getInfo();
                CLogger.Info("accountId:{accountId} - callstate:{callstate} - mediastate:{mediastate}", new object[] { ci.accId, ci.state, getAudioMediaSatus() });
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }

        }

        /// <summary>
        /// Holds callEventLocker so a digit is not handled at the same time as a state change of
        /// this call.
        /// </summary>
        public override void onDtmfDigit(OnDtmfDigitParam prm)
        {
            lock (callEventLocker)
            {
                try
                {
                    base.onDtmfDigit(prm);
                    CallInfo ci = getInfo();
                    CLogger.Info("DTMF Received method {method} - digit:{digit} - duration:{duration}", new object[] {
                        prm.method, prm.digit, prm.duration });

                    // Any digit interrupts active playback: the player's audio to the call is
                    // stopped and the play-end event is sent as if the file had finished.
                    if (_player != null)
                    {
                        if (_player.isActive)
                        {        
                            // An index of -1 lets pjsua2 choose the call's audio media. If there
                            // is none, the player is not detached, but the play-end event still
                            // goes out.
                            AudioMedia mediaCall = getAudioMedia(-1);
                            if (mediaCall != null)
                            {
                                _player.stopTransmit(mediaCall);
                            }
                            OnPlayEofEvent();
                        }
                    }

                    
                    // success is always true here. A failure only shows up as an exception, which
                    // is logged, and then no event is sent.
                    CGenericDTMFEvent dtmfEvent = new CGenericDTMFEvent
                    {
                        dtmfEvent = prm.digit,
                        success = true
                    };

                    CGenericEvent evt = new CGenericEvent
                    {
                        genericDTMFEvent = dtmfEvent,
                        eventType = "DTMF"
                    };

                    if (!string.IsNullOrWhiteSpace(resaId)) {
                        evt.objectName = resaId; 
                    }
                    
                    // The event is keyed by the pjsua call id as a string, taken from the CallInfo
                    // read before playback was stopped.
                    myAccount.SendGenericEvent(evt, ci.id.ToString());
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex, true);
                }
            }
        }
        #endregion

        /// <summary>
        /// Tears the call down in order: media objects first, then the myCalls entry, then state
        /// reset to Null with UpdateGenericCCo, and last the account's RemoveCall. The player and
        /// recorder are disposed but not set to null.
        /// </summary>
        private void onCallStateDisconnected()
        {
            lock (callEventLocker)
            {
                try

                {
                    CLogger.Info("SessionId:{SI} Number of myCalls:[{NMC}].", new object[] { getInfo().id, myAccount.myCalls.Count() });

                    if (_player != null)
                    {
                        CLogger.Info("Disposing Player", new object[] {});
                        _player.Dispose();
                    }

                    if (_recorder != null)
                    {
                        _recorder.Dispose();
                    }

                    // The removal result is ignored, so a call that was never added, such as an
                    // outgoing call that never passed CALLING, causes no error.
                    myAccount.myCalls.TryRemove(getInfo().id, out MyCall c);

                    connectionState = EConnectionState.EConnectionState_Null;
                    eccoState = ECCoState.ECCoState_Null;
                    myAccount.UpdateGenericCCo(this);

                    myAccount.RemoveCall(getInfo().id);

                    CLogger.Info("After: ID:{getInfoId} Number of myCalls:[{MC}].", new object[] { getInfo().id, myAccount.myCalls.Count() });
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex, true);
                }
            }
        }

        /// <summary>
        /// Unlike the other handlers this one has no try/catch. An exception from UpdateGenericCCo
        /// reaches onCallState's catch, which logs it.
        /// </summary>
        private void onCallStateConfirmed()
        {
            lock (callEventLocker)
            {
                eccoState = ECCoState.ECCoState_Active;
                // A confirmed call is reported as Active with connection state Connected; the
                // account sees these values through UpdateGenericCCo.
                connectionState = EConnectionState.CONNECTED;
                myAccount.UpdateGenericCCo(this);
            }
        }

        /// <summary>
        /// TryAdd keeps the first MyCall stored for an id. A second CALLING callback for the same
        /// id leaves myCalls unchanged, but it still resets the state fields and notifies the
        /// account.
        /// </summary>
        private void onCallStateIncomming()
        {
            lock (callEventLocker)
            {
                try
                {
                    CallInfo ci = getInfo();
                    myAccount.myCalls.TryAdd(ci.id, this);
                    eccoState = ECCoState.ECCoState_Notify;
                    eccoType = ECCoType.ECCoType_Call;
                    connectionDirection = EConnectionDirection.EConnectionDirection_Incoming;
                    connectionState = EConnectionState.EConnectionState_Initiated;
                    myAccount.UpdateGenericCCo(this);

                }
                catch (Exception ex)
                {
                    CLogger.Error(ex, true);
                }
            }
        }

        /// <summary>
        /// Changes no state fields. It only pushes the current ones to the account under the lock,
        /// so callers set the fields first.
        /// </summary>
        public void onIncommingCall()
        {
            lock (callEventLocker)
            {
                try
                {                    
                    myAccount.UpdateGenericCCo(this);
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex, true);
                }

            }

        }

        /// <summary>
        /// Queues the work on the pjsip dispatcher and returns at once. The Func&lt;Task&gt; lets
        /// the body await a one-second delay before it reads the call's media.
        /// </summary>
        public void PlayFile(PlugIn.PlayFileSendStart obj)
        {
            PJSIPService.dispatcher.BeginInvoke(new Func<Task>(async () =>
            {
                try
                {
                    await Task.Delay(1000);

                    CallInfo ci = getInfo();

                    CLogger.Info("accountId:{accountId} - callState:{callState} - filename: {filename}", new object[] { ci.accId, ci.state, obj.FileName });

                    AudioMedia aud_med = getAudioMedia(-1);
                    if (aud_med != null)
                    {

                        // Playback starts only when audio media exists and its status is ACTIVE.
                        // In every other case the result is only logged, and no ack goes back to
                        // the requester.
                        if (await this.getAudioMediaSatus() == pjsua_call_media_status.PJSUA_CALL_MEDIA_ACTIVE)
                        {
                            if (_player != null)
                            {
                                _player.Dispose();
                            }
                            _player = new MyPlayer(this, @obj.FileName);
                            // The option passed to createPlayer is 1 when Loop is false and 0 when
                            // Loop is true. For example, Loop=true creates the player with option
                            // 0.
                            if (!@obj.Loop)
                            {
                                _player.createPlayer(@obj.FileName, (uint)0x1);
                            }
                            else
                            {
                                _player.createPlayer(@obj.FileName, (uint)0x0);
                            }

                            // Audio flows from the player to the call. isActive is set only after
                            // transmit starts, so getPlayState and DTMF interruption see it only
                            // once audio is flowing.
                            _player.startTransmit(aud_med);
                            _player.isActive = true;
                            // The ack is sent with code 0 only on this success path.
                            myAccount.SendAck("PlayFileSendStart", 0);
                            return;
                        }
                        CLogger.Info("PlayFileSendStart - CALL MEDIA NOT ACTIVE", new object[] {});
                        return;
                    }
                    CLogger.Info("PlayFileSendStart - OBJECT AUDIO MEDIA NULL", new object[] {});
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex, true);
                }

            }), new object[] { });
        }

        /// <summary>
        /// Runs on the pjsip dispatcher. If the call has no audio media, nothing is recorded and no
        /// ack is sent.
        /// </summary>
        public void RecordStart(PlugIn.RecordStart obj)
        {
            PJSIPService.dispatcher.BeginInvoke(new Action(() =>
            {
                try
                {
                    CallInfo ci = getInfo();
                    CLogger.Info("accountId:{accountId} - callState:{callState} - filename: {filename}", new object[] { ci.accId, ci.state, obj.FileName });

                    AudioMedia aud_med = getAudioMedia(-1);

                    if (aud_med != null)
                    {
                        // Starting again replaces the earlier recorder. The old one is disposed
                        // without stopping the call's transmit to it.
                        if (_recorder != null)
                        {
                            _recorder.Dispose();
                        }

                        _recorder = new MyRecorder(this, @obj.FileName);
                        _recorder.createRecorder(@obj.FileName);
                        myAccount.endpoint.audDevManager();

                        // The call's audio is sent into the recorder, which is the opposite
                        // direction to playback.
                        aud_med.startTransmit(_recorder);

                        _recorder.isActive = true;
                        myAccount.SendAck("RecordStart", 0);
                    }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex, true);
                }
            }), new object[] { });
        }

        /// <summary>
        /// Stops and releases the recorder on the dispatcher. The recorder is disposed and cleared
        /// even when the call has no audio media, and the ack is sent whether or not a recording
        /// was active.
        /// </summary>
        public void RecordStop(PlugIn.RecordStop obj)
        {
            PJSIPService.dispatcher.BeginInvoke(new Action(() =>
            {
                try
                {
                    CallInfo ci = getInfo();
                    CLogger.Info("accountId:{accountId} - callState:{callState}", new object[] { ci.accId, ci.state });


                    AudioMedia aud_med = getAudioMedia(-1);


                    if (aud_med != null)
                    {
                        if (_recorder != null)
                        {
                            // stopTransmit is called only for an active recorder, so calling
                            // RecordStop twice does not detach it twice.
                            if (_recorder.isActive)
                            {
                                aud_med.stopTransmit(_recorder);
                                _recorder.isActive = false;
                            }
                        }
                    }

                    
                    if (_recorder != null)
                    { 
                            _recorder.Dispose();
                            _recorder = null;
                    }

                    myAccount.SendAck("RecordStop", 0);
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex, true);
                }

            }), new object[] { });
        }

        /// <summary>
        /// Sends the play-finished event for the current player. It needs _player to be set: with
        /// no player the NullReferenceException is caught and logged, and no event is sent.
        /// </summary>
        public void OnPlayEofEvent()
        {
            CLogger.Info("Event PlayEofEvent triggered {user}", new object[] { myAccount.myInitAccount.UserName });

            try
            {
                // Cleared first so getPlayState reports false even if building or sending the
                // event fails.
                _player.isActive = false;
                PlugIn.PlayEofEventResp objPlayEofEventResp = new PlugIn.PlayEofEventResp();

                objPlayEofEventResp.Module = Constants.Constants.ModuleMedia;
                objPlayEofEventResp.Command = Constants.Constants.CommandPlayEofEvent;
                objPlayEofEventResp.AccountId = myAccount.myInitAccount.AccountId;
                // Result is set to success just above, so the check below always picks the
                // finished message.
                objPlayEofEventResp.Result = Constants.Constants.RespSuccess;
                // cid holds the pjsua call id as a string, the same key the DTMF event uses.
                objPlayEofEventResp.cid = getInfo().id.ToString();
                objPlayEofEventResp.FileName = _player.FileName;
                objPlayEofEventResp.DeviceNumber = myAccount.myInitAccount.UserName;

                if (objPlayEofEventResp.Result == Constants.Constants.RespSuccess)
                {
                    objPlayEofEventResp.Message = Constants.Constants.ErrDescPlayFileFinished;
                }
                else
                {
                    objPlayEofEventResp.Message = Constants.Constants.ErrDescPlayFileNotFinished;
                }

                myAccount.SendEvent(objPlayEofEventResp);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }
    }
}
