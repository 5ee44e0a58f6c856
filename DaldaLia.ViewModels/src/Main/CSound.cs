/*
 * Plays call-related audio alerts in response to call and queue notifications from the messenger.
 * Init subscribes the two handlers and resolves the audio manager. Each handler starts as a
 * background task and then takes a static one-slot semaphore, so call and queue updates are
 * processed one at a time and cannot interleave their play and stop calls. Built-in alerts come
 * from embedded mp3 resources. Incoming-call and queue sounds are media identified by GUID and are
 * fetched from the server into the local file store on first use. The _isTonePlaying and
 * _currentSound fields are shared by every path and keep play and stop from being repeated.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ZenvoTec;
using ZenvoTec.Enums;
using ZenvoTec.Extensions;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;
using DaldaLia.ViewModels.Main;
using Telvirex.TWS.GenericClass;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using RaldaNo;
using TWS_Logger;
using GalaSoft.MvvmLight.Ioc;
using ZenvoTec.Tools;
using System.IO;
using TWS_Manager;
using System.Threading;
using Sharpnado.Tasks;
using BrideNor;
using DorsaLix;

namespace DaldaLia.ViewModels.Main
{
    public class CSound
    {

        /// <summary>
        /// Static with a count of 1, so the call and queue handlers of every CSound instance run
        /// one at a time; each handler releases it in its finally block.
        /// </summary>
        private static SemaphoreSlim _semaphoreSlim = new SemaphoreSlim(1, 1);

        private IAudioManager _audioManager;
        private static readonly object _locker = new object();
        /// <summary>
        /// Names of the built-in alerts. Value is passed to the embedded-resource loader in
        /// playSoundCallAlert and compared with _currentSound to skip an alert that is already the
        /// current one.
        /// </summary>
        private struct SoundAlert
        {
            // Path where mp3 file embedded in resources
            public static readonly SoundAlert OutgoingCall = new SoundAlert("DaldaLia.Assets.deliveredOut.mp3");
            public static readonly SoundAlert Busy = new SoundAlert("DaldaLia.Assets.busy.mp3");
            public static readonly SoundAlert EndCall = new SoundAlert("DaldaLia.Assets.endcall.mp3");
            public static readonly SoundAlert Error = new SoundAlert("DaldaLia.Assets.error.mp3");
            public static readonly SoundAlert Held = new SoundAlert("DaldaLia.Assets.Held.mp3");
            public static readonly SoundAlert IncomingCall = new SoundAlert("DaldaLia.Assets.DefaultIncomingCall.mp3");

            public string Value { get; set; }

            public SoundAlert(string value)
            {
                Value = value;
            }

            public override string ToString()
            {
                return Value;
            }
        }
        /// <summary>
        /// Resource name of the alert last started by playSoundCallAlert. stopSound resets it to
        /// empty, which lets the same alert be started again; sounds started through play() leave
        /// it unchanged.
        /// </summary>
        private string _currentSound;
        /// <summary>
        /// True between a successful playSound and the next stopSound, which makes repeated play or
        /// stop requests do nothing.
        /// </summary>
        private bool _isTonePlaying = false;

        /// <summary>
        /// Must run before notifications arrive. When no IAudioManager is registered the field
        /// stays null, and playSound and stopSound then do nothing.
        /// </summary>
        public void Init()
        {
            CMessengerManager.GENERICEVENT_CALL.Receive((object)this, new Action<NotificationMessage<Telvirex.TWS.GenericClass.CGenericCCo[]>>(this.onReceiveCall));
            CMessengerManager.GENERICEVENT_CALLQUEUE.Receive((object)this, new Action<NotificationMessage<Telvirex.TWS.GenericClass.CGenericQueuedCCo>>(this.onReceiveCallQueue));
            if (SimpleIoc.Default.IsRegistered<IAudioManager>())
            {
                this._audioManager = SimpleIoc.Default.GetInstance<IAudioManager>();
            }
        }

        /// <summary>
        /// Returns true when the media is already in the local file store or has just been saved
        /// there. Returns false when the info request fails or yields no media record, and play
        /// then skips playback.
        /// </summary>
        public async Task<bool> DownloadMedia(string mediaGuid)
        {
            if (!CTwsManager.FilesManager.Exists(mediaGuid))
            {
                CResult<CMediaFile> result = await CWebServicesManager.Instance.Audio.TWS_GetMediaInfoAsync(mediaGuid);
                if (result.Ok)
                {
                    CMediaFile mediaFile = result.Result;
                    if (mediaFile != null)
                    {
                        // The media record's URL is combined with the base server URL before the
                        // stream is fetched.
                        string url = ZenvoTec.Tools.CTools.BuildUri(CTwsManager.TWS_Url, mediaFile.URL);
                        CLogger.Trace("CSOUND - mediaFile url=" + url);
                        Stream stream = await RaldaNo.CTools.GetStreamFromUrlAsync(url);
                        CTwsManager.FilesManager.Save(mediaFile.Guid, mediaFile.Name, stream);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Messenger callbacks are synchronous, so the async handler is handed to TaskMonitor
        /// instead of being awaited here.
        /// </summary>
        private void onReceiveCall(NotificationMessage<CGenericCCo[]> obj)
        {
            TaskMonitor.Create(() => onReceiveCallAsync(obj));
        }

        private async Task onReceiveCallAsync(NotificationMessage<CGenericCCo[]> obj)
        {
            try
            {
                // Held until the finally block so that a queue update cannot start or stop a sound
                // in the middle of this decision.
                await _semaphoreSlim.WaitAsync();

                CGenericCCo[] cgenericCCos = obj.Content;

                // A null payload changes nothing. The branches below are checked in order, and the
                // first one that matches decides.
                if (cgenericCCos != null)
                {
                    // Every CCo is disconnected and every connection is disconnected: the end-call
                    // alert plays for 500 ms and is then stopped. An empty array also takes this
                    // branch, because All is true when there are no elements.
                    if (cgenericCCos.All(u => u.m_ccoState == ECCoState.CCO_ST_DISCONNECTED && u.m_Connections.All(v => v != null && v.m_currentState == EConnectionState.CST_Disconnected)))
                    {
                        playSoundCallAlert(SoundAlert.EndCall);
                        await Task.Delay(500);
                        stopSound();

                    }
                    else if (cgenericCCos.Any(u => u.m_Connections.Any(v => v != null && v.m_currentState == EConnectionState.CST_Terminating))
                             && ViewModelLocator.Instance.Main.Communications.AllConversations.Count(u => u.IsEstablished) >= 1)
                    {
                        // A connection in CST_Terminating while at least one conversation is
                        // already established plays the incoming-call alert once, without looping.
                        playSoundCallAlert(SoundAlert.IncomingCall, false);
                    }
                    else
                    if (cgenericCCos.Any(u => u.m_Connections.Any(v =>
                                                                    v != null &&
                                                                    (v.m_currentState == EConnectionState.CST_Terminating || v.m_currentState == EConnectionState.ECS_Held) &&
                                                                    v.m_connectionDirection == EConnectionDirection.CD_Received)))
                    {
                        // Reached when a CD_Received connection is Terminating or Held. The
                        // looping outgoing alert plays if any connection, whatever its direction,
                        // is Terminating; when the connections are only held, the current sound is
                        // stopped.
                        if (cgenericCCos.Any(u => u.m_Connections.Any(v => v != null && v.m_currentState == EConnectionState.CST_Terminating)))
                        {
                            playSoundCallAlert(SoundAlert.OutgoingCall, true);
                        }
                        else
                            stopSound();

                    }
                    else
                    {
                        // Busy is checked before the CD_Emitted case, so a busy connection wins
                        // even when another connection is Terminating.
                        if (cgenericCCos.Any(u => u.m_Connections.Any(v => v != null && v.m_currentState == EConnectionState.CST_Busy)))
                        {
                            playSoundCallAlert(SoundAlert.Busy, true);
                        }
                        else
                        if (cgenericCCos.Any(u => u.m_Connections.Any(v => v != null && v.m_currentState == EConnectionState.CST_Terminating && v.m_connectionDirection == EConnectionDirection.CD_Emitted)))
                        {
                            // The user is taken from the first CCo's first connection that passes
                            // the same test. Its public number decides, through
                            // canPlayIncomingCallSound, whether the configured incoming-call media
                            // plays.
                            CGenericUser user = cgenericCCos.First().m_Connections.First(v => v != null && v.m_currentState == EConnectionState.CST_Terminating && v.m_connectionDirection == EConnectionDirection.CD_Emitted).m_Users[0];

                            if (canPlayIncomingCallSound(user.m_publicUserNumber))
                            {
                                await playIncomingCall();
                            }
                        }
                        else
                            stopSound();
                    }
                }

            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
            finally
            {
                _semaphoreSlim.Release();
            }
        }

        /// <summary>
        /// With a softphone, the ring is suppressed only when auto-answer is on, the number passes
        /// CAutoAnswer.CheckNumber and ringing on auto-answer is disabled. Without a softphone, it
        /// rings only when all three of those are set. For example, auto-answer on, a valid number
        /// and ring enabled gives true in both cases, while auto-answer off gives true with a
        /// softphone and false without one.
        /// </summary>
        private bool canPlayIncomingCallSound(string number)
        {
            bool isAutoAnswerActive = ViewModelLocator.Parameters.Plugin_AutoAnswer.TypedValue;
            bool isUsingSoftphone = ViewModelLocator.CurrentUser.IsUsingSoftphone;
            bool isAutoanswerEnableRing = ViewModelLocator.Parameters.Plugin_AutoAnswerEnableRing.TypedValue;
            bool isNumberValid = CAutoAnswer.CheckNumber(number);

            if (isUsingSoftphone)
            {
                if (isAutoAnswerActive && isNumberValid && !isAutoanswerEnableRing)
                    return false;
                else
                    return true;
            }
            else
            {
                if (isAutoAnswerActive && isNumberValid && isAutoanswerEnableRing)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Plays only for softphone users, only when this alert is not already the current one, and
        /// only when the audio manager is not already playing. Otherwise the request is dropped,
        /// not queued.
        /// </summary>
        private void playSoundCallAlert(SoundAlert soundAlert, bool enableLooping = false)
        {
            if (ViewModelLocator.Instance.Main.MyUser.IsUsingSoftphone && _currentSound != soundAlert.Value)
            {
                if (_audioManager?.State != EPlaybackState.Playing)
                {
                    stopSound();
                    _currentSound = soundAlert.Value;
                    CComputerDevice SoftphoneDevice = null;
                    CSoundDeviceInfo speakerDevice = this._audioManager.GetSoundDeviceInfos().FirstOrDefault((CSoundDeviceInfo u) => SoftphoneDevice != null && u.Description == SoftphoneDevice.Name);
                    // Falls back to the first device the audio manager reports.
                    if (speakerDevice == null)
                    {
                        speakerDevice = this._audioManager.GetSoundDeviceInfos().First();
                    }
                    this._audioManager.SetSoundDevice(speakerDevice);
                    // The mp3 bytes are read by name from the assembly's embedded resources and
                    // wrapped in a memory stream for the audio manager.
                    MemoryStream mp3 = new MemoryStream(ResourceHelper.GetEmbeddedResourceAsBytes(soundAlert.Value));
                    // Every looped built-in alert, including Busy, uses the outgoing-call blank
                    // interval parameter as its gap between repetitions.
                    this._audioManager.SetAudioFile(mp3, enableLooping, ViewModelLocator.Parameters.LoopOutgoingCallWaitingBlankInMs.TypedValue);
                    this.playSound();
                }
            }
        }

        private async Task playIncomingCall()
        {
            // Stopping first clears _isTonePlaying; otherwise playSound would skip the new media.
            // The file id, looping and gap all come from the incoming-call parameters.
            stopSound();
            await play(ViewModelLocator.Parameters.IncomingCallFileId.TypedValue, ViewModelLocator.Parameters.LoopIncomingCallSound.TypedValue, ViewModelLocator.Parameters.LoopIncomingCallWaitingBlankInMs.TypedValue);
        }

        private void onReceiveCallQueue(NotificationMessage<CGenericQueuedCCo> obj)
        {
            TaskMonitor.Create(() => onReceiveCallQueueAsync(obj));
        }

        private async Task onReceiveCallQueueAsync(NotificationMessage<CGenericQueuedCCo> obj)
        {
            try
            {
                await _semaphoreSlim.WaitAsync();

                CGenericQueuedCCo genericQueuedCCo = obj.Content;
                if (genericQueuedCCo != null)
                {

                    // A conversation whose first participant's connection is accepted stops any
                    // queue sound instead of starting one.
                    if (ViewModelLocator.Instance.Main.Communications.AllConversations.Any(u => u.Participants != null && u.Participants.Count > 0 && u.Participants[0].GenericConnection.m_currentState == EConnectionState.CST_Accepted))
                    {
                        stopSound();
                    }
                    else
                    {
                        CGenericQueuedCCo cgenericCCos = obj.Content;
                        if (cgenericCCos != null)
                        {
                            CGenericQueueConnection connection = cgenericCCos.m_QueueConnections;
                            // The queue is matched to the notification by device number. When no
                            // queue matches, nothing is played or stopped.
                            CPhoneQueueExt queue = ViewModelLocator.Instance.Main.CallQueues.AllCallQueues.FirstOrDefault(u => u.PhoneQueue.Device.Number == connection.m_deviceNumber);

                            if (queue != null)
                            {
                                // The queue sound plays only for displayed queues, and only while
                                // the CCo is queued and its queue connection is Terminating. Any
                                // other state stops the current sound.
                                if (queue.IsDisplay &&
                                    genericQueuedCCo.m_ccoState == ECCoState.CCO_ST_QUEUED &&
                                    genericQueuedCCo.m_QueueConnections.m_currentState == EConnectionState.CST_Terminating)
                                {
                                    await playQueue(queue);
                                }
                                else
                                {
                                    stopSound();
                                }

                            }
                        }

                    }
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
            finally
            {
                _semaphoreSlim.Release();
            }
        }

        /// <summary>
        /// Starts from the global queue sound parameters, then lets the queue's own Alert option
        /// override the file id.
        /// </summary>
        private async Task playQueue(CPhoneQueueExt phoneQueue)
        {
            string fileId = ViewModelLocator.Parameters.CallingQueueFileId.TypedValue;
            bool loopSound = ViewModelLocator.Parameters.LoopCallQueueSound.TypedValue;
            int delay = ViewModelLocator.Parameters.LoopCallQueueWaitingBlankInMs.TypedValue;

            if (phoneQueue.Options != null && !string.IsNullOrWhiteSpace(phoneQueue.Options.Alert))
            {
                // An Alert that is not a GUID is treated as a name from the user's alert list. For
                // example, Alert "chime" matching a media with Guid G makes fileId G, while an
                // unmatched name keeps the global default.
                if (!phoneQueue.Options.Alert.IsGUID())
                {
                    CMediaFile media = ViewModelLocator.Instance.Preferences.Audio.MySoundsAlertList.FirstOrDefault(u => u.Name == phoneQueue.Options.Alert);
                    if (media != null)
                    {
                        fileId = media.Guid;
                    }
                }
                else
                {
                    fileId = phoneQueue.Options.Alert;
                }
            }

            // Stopping first clears _isTonePlaying, so playSound does not skip the new file.
            stopSound();
            await play(fileId, loopSound, delay);
        }

        /// <summary>
        /// A blank GUID or a failed download leaves the current sound state as it is. Playback uses
        /// the user's selected speaker device and volume, and any exception is logged with the
        /// arguments instead of being thrown.
        /// </summary>
        private async Task play(string mediaGuid, bool loop, int delay)
        {
            try
            {
                CLogger.Info($"CSOUND - Play media:{mediaGuid} ; loop:{loop} ; delay:{delay}");

                if (!string.IsNullOrWhiteSpace(mediaGuid))
                {
                    CLogger.Debug("CSOUND - DownloadMedia");
                    if (await DownloadMedia(mediaGuid))
                    {

                        CLogger.Info($"CSOUND - SetSoundDevice on {ViewModelLocator.Instance.Main.MyUser.LocalSettings.SelectedSpeakerDevice.ModuleName}-{ViewModelLocator.Instance.Main.MyUser.LocalSettings.SelectedSpeakerDevice.Description}");
                        _audioManager.SetSoundDevice(ViewModelLocator.Instance.Main.MyUser.LocalSettings.SelectedSpeakerDevice);
                        Stream stream = CTwsManager.FilesManager.Load(mediaGuid).Stream;
                        CLogger.Debug("CSOUND - SetAudioFile");

                        // Only looping playback passes the delay, which is used as the gap between
                        // repetitions.
                        if (loop)
                        {
                            _audioManager.SetAudioFile(stream, true, delay);
                        }
                        else
                        {
                            _audioManager.SetAudioFile(stream);
                        }

                        CLogger.Debug("CSOUND - SetVolume");
                        _audioManager.SetVolume(ViewModelLocator.Instance.Main.MyUser.LocalSettings.SpeakerVolume);

                        CLogger.Debug("CSOUND - Play Media " + mediaGuid);
                        playSound();
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, "play {0} loop={1} delay={2}", mediaGuid, loop.ToString(), delay.ToString());
            }
        }

        /// <summary>
        /// The flag is set before Play is called so that a repeated request is skipped. If Play
        /// throws, the flag is cleared so that a later request can try again.
        /// </summary>
        private void playSound()
        {
            try
            {
                if (_audioManager != null && !_isTonePlaying)
                {
                    CLogger.Debug("CSOUND - Play start");
                    _isTonePlaying = true;
                    _audioManager.Play();
                }

            }
            catch (Exception e)
            {
                CLogger.Error(e);
                _isTonePlaying = false;
            }

        }


        /// <summary>
        /// Does nothing unless a sound is marked as playing. Clearing _currentSound lets
        /// playSoundCallAlert start the same alert again later, and the flag stays false even when
        /// Stop throws.
        /// </summary>
        private void stopSound()
        {
            try
            {
                if (_audioManager != null && _isTonePlaying)
                {
                    CLogger.Debug("CSOUND - Play stop current=" + _currentSound);
                    _currentSound = string.Empty;
                    _isTonePlaying = false;
                    _audioManager.Stop();

                }
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                _isTonePlaying = false;
            }

        }

    }
}
