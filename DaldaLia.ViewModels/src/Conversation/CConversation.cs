/*
 * Mirrors one telephony conversation for a WPF-style view. Update copies a CCo and connection
 * snapshot into the participants, type, state and allowed call actions, then recomputes duration,
 * color and the state flags. Commands from the view go to Main.CallManager.CActionCall, using the
 * first participant's connection unless the command carries one. A one-second timer counts
 * Duration on the UI thread while any participant is established. Recordings start and stop
 * through the registered ISoftphone, and a stopped recording is converted to MP3, uploaded and
 * attached to the call log in the background.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Telvirex.TWS.GenericClass;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using RaldaNo;
using DorsaLix;
using TWS_Logger;
using TWS_Manager;
using ZenvoTec;
using ZenvoTec.Enums;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;
using ZenvoTec.Structs;
using ZenvoTec.Tools;
using DaldaLia.ViewModels.Main;
using BrideNor;
using System.IO;
using Timer = System.Timers.Timer;


namespace DaldaLia.ViewModels.Conversation
{
    /// <summary>
    /// Participants should be added before Update runs, because getParticipant throws on an empty
    /// list and Update then only logs the error.
    /// </summary>
    public class CConversation : ViewModelBase, IConversation
    {
        /// <summary>
        /// Stays "White" until setColor first runs, either from Update or from a change in
        /// ViewModelLocator.Parameters.
        /// </summary>
        private string _currentColor = "White";
        private ECCoState _cCoState;
        private RelayCommand<CActionCallParameter> _command_ActionCall;

        private RelayCommand<ZenvoTec.CMenuItem> _command_ActionCallFromMenu;
        private RelayCommand<string> _command_Call;


        private RelayCommand<SDtmf> _command_Dtmf;
        private ObservableCollection<CParticipant> _participants;
        /// <summary>
        /// Only the conversationId constructor creates the timer, so every later use checks it for
        /// null.
        /// </summary>
        private Timer _timer;
        /// <summary>
        /// Seconds of talk time: setRealDuration sets it from the connection start, then each timer
        /// tick adds one.
        /// </summary>
        private int _duration;
        private bool _showDuration;
        /// <summary>
        /// Filled by Update. CallActionDispo reflects over this object, so read that list only
        /// after the first Update.
        /// </summary>
        private CCallActionExt _callAction;
        private bool _showOptions = true;
        private bool _muted;
        private bool _recording;
        /// <summary>
        /// Holds the value returned by StartCallRecord, which saveRecord uses as the WAV file path.
        /// It is null while nothing is recording.
        /// </summary>
        private string _currentRecording;

        public int Duration
        {
            get => _duration;
            set
            {
                _duration = value;
                RaisePropertyChanged(nameof(Duration));
            }
        }

        /// <summary>
        /// Every set sends a mute or unmute command, even when the value does not change. The
        /// messenger handlers write the field directly so that an incoming event is not sent back
        /// out as a new command.
        /// </summary>
        public bool Muted
        {
            get => _muted;
            set
            {
                _muted = value;
                RaisePropertyChanged(nameof(Muted));
                mute();
            }
        }
        /// <summary>
        /// The value lives on the shared Communications object, so every conversation reads and
        /// writes the same hands-free state.
        /// </summary>
        public bool HandsFree
        {
            get => ViewModelLocator.Instance.Main.Communications.HandsFree;
            set
            {
                ViewModelLocator.Instance.Main.Communications.HandsFree = value;
                RaisePropertyChanged(nameof(HandsFree));
                Main.CallManager.CActionCall.HandsFree.Go(ViewModelLocator.Instance.Main.Communications.HandsFree);
            }

        }

        /// <summary>
        /// The getter reports false whenever the user cannot record, whatever the field holds. The
        /// setter does nothing for such users. Both branches use Participants[0], so at least one
        /// participant must exist.
        /// </summary>
        public bool Recording
        {
            get => ViewModelLocator.CurrentUser.CanRecord && _recording;
            set
            {
                if (ViewModelLocator.CurrentUser.CanRecord)
                {
                _recording = value;
                RaisePropertyChanged(nameof(Recording));
                if (_recording)
                {
                    _currentRecording = getSoftphone().StartCallRecord(Participants[0].GenericConnection.m_connectionId);
                    CLogger.Info("Start conversation record : " + _currentRecording);
                }
                else
                {
                    getSoftphone().StopCallRecord(Participants[0].GenericConnection.m_connectionId);
                    CLogger.Info("Manual stop conversation record : " + _currentRecording);
                    // saveRecord is async void, so this call returns at its first await. Clearing
                    // _currentRecording next does not affect it, because the path has already been
                    // passed as an argument.
                    saveRecord(_currentRecording, Participants[0].GenericConnection?.m_callLogId);
                    _currentRecording = null;
                }
                    }
                }
        }

        public bool ShowOptions
        {
            get => _showOptions;
            set
            {
                _showOptions = value;
                RaisePropertyChanged(nameof(ShowOptions));
            }
        }
        public bool ShowDuration
        {
            get => _showDuration;
            set
            {
                _showDuration = value;
                RaisePropertyChanged(nameof(ShowDuration));
            }
        }
        public string CcoId { get; set; }
        /// <summary>
        /// Set by Update and compared with the message content in the mute and unmute handlers to
        /// pick out this conversation's events.
        /// </summary>
        public string ConnectionId { get; set; }
        public string ConversationId { get; set; }

        public string CurrentColor
        {
            get => _currentColor;
            set
            {
                _currentColor = value;
                RaisePropertyChanged(nameof(CurrentColor));
            }
        }

        public ECCoType CcoType { get; set; }

        /// <summary>
        /// MvvmLight's Set raises PropertyChanged only when the new value differs from the stored
        /// one.
        /// </summary>
        public ECCoState CcoState
        {
            get => _cCoState;
            set => Set(() => CcoState, ref _cCoState, value);
        }

        /// <summary>
        /// Lists the name of every bool property of the call action that is currently true, and
        /// builds a new collection on each read. Example: after Update builds the multi-transfer
        /// menu, MultiTransfer is true and Transfer false, so "MultiTransfer" appears in the list
        /// and "Transfer" does not.
        /// </summary>
        public ObservableCollection<string> CallActionDispo
        {
            get
            {
                return new ObservableCollection<string>(_callAction.GetType().GetProperties()
                    .Where(u => u.PropertyType == typeof(bool) && (bool) u.GetValue(_callAction))
                    .Select(u => u.Name));
            }
        }


        /// <summary>
        /// Created lazily. After Dispose sets the field to null, the next read creates a new empty
        /// collection.
        /// </summary>
        public ObservableCollection<CParticipant> Participants => _participants ??
                                                                  (_participants = new ObservableCollection<CParticipant>());

        public CContactExt FirstParticipant
        {
            get
            {
                if (Participants.Count > 0)
                {
                    return Participants[0].ContactExt;
                }

                return null;
            }
        }

        public CContactExt SecondParticipant
        {
            get
            {
                if (Participants.Count > 1)
                {
                    return Participants[1].ContactExt;
                }

                return null;
            }
        }

        public CCallActionExt CallAction
        {
            get => _callAction;
            set
            {
                _callAction = value;
                RaisePropertyChanged(nameof(CallAction));
            }
        }



        /// <summary>
        /// The three action commands are created once each and route by parameter type to the
        /// matching onActionCall overload.
        /// </summary>
        public RelayCommand<CActionCallParameter> Command_ActionCall => _command_ActionCall ?? (_command_ActionCall =
                                                                            new RelayCommand<CActionCallParameter>(onActionCall));

        public RelayCommand<string> Command_Call =>
            _command_Call ?? (_command_Call = new RelayCommand<string>(onActionCall));


        public RelayCommand<SDtmf> Command_Dtmf =>
            _command_Dtmf ?? (_command_Dtmf = new RelayCommand<SDtmf>(onDtmf));

        public RelayCommand<ZenvoTec.CMenuItem> Command_ActionCallFromMenu =>
            _command_ActionCallFromMenu ?? (_command_ActionCallFromMenu = new RelayCommand<ZenvoTec.CMenuItem>(onActionCall));

        /// <summary>
        /// Creates no timer and no subscriptions, and leaves ConversationId null.
        /// </summary>
        public CConversation()
        {
        }

        /// <summary>
        /// The timer is created stopped; showDuration turns it on. Elapsed fires on a pool thread,
        /// so the increment is sent to the UI dispatcher.
        /// </summary>
        public CConversation(string conversationId)
        {
            ConversationId = conversationId;

            _timer = new Timer(1000);
            _timer.Elapsed += (s, e) => 
            { 
                SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
                {
                    Duration++;
                }); 
            };

            // Colors come from Parameters, so any change there recolors the conversation.
            // Dispose(true) removes this handler.
            ViewModelLocator.Parameters.PropertyChanged += parametersPropertyChanged;
            initMessenger();
        }

        private void initMessenger()
        {
            CMessengerManager.SOFTPHONE_MUTED_EVENT.Receive(this, onMutedEvent);
            CMessengerManager.SOFTPHONE_UNMUTED_EVENT.Receive(this, onUnmutedEvent);
        }

        /// <summary>
        /// Reacts only to events whose content equals this conversation's ConnectionId, and writes
        /// the field instead of the property so that mute() is not called again.
        /// </summary>
        private void onMutedEvent(NotificationMessage<string> obj)
        {
            if (obj.Content != null && obj.Content == ConnectionId)
            {
                _muted = true;
                RaisePropertyChanged(() => Muted);
            }
        }

        private void onUnmutedEvent(NotificationMessage<string> obj)
        {
            if (obj.Content != null && obj.Content == ConnectionId)
            {
                _muted = false;
                RaisePropertyChanged(() => Muted);
            }
        }

        private void parametersPropertyChanged(object sender,PropertyChangedEventArgs e)
        {
            setColor();
        }

        /// <summary>
        /// Dispose(false) does nothing, because every cleanup step sits inside the disposing
        /// branch.
        /// </summary>
        ~CConversation()
        {
            Dispose(false);

        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Drops the command, timer and participant references and unsubscribes from Parameters.
        /// Only Dispose() reaches this branch.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _command_ActionCall = null;
                _timer = null;
                _participants = null;
                ViewModelLocator.Parameters.PropertyChanged -= parametersPropertyChanged;
            }
        }

        public void OnClose()
        {
        }

        /// <summary>
        /// Runs AddParticipant on the UI thread, because it changes the collection the view is
        /// bound to.
        /// </summary>
        public async Task AddParticipantAsync(CGenericConnection genericConnection)
        {
            await SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUiAsync(() => AddParticipant(genericConnection));
        }

        public void AddParticipant(CGenericConnection genericConnection)
        {
            // Reads m_Users[0], so a connection without users throws here before anything is
            // added.
            CBlacklist.Add(genericConnection.m_connectionId, genericConnection.m_Users[0].m_publicUserNumber, "","");

            var contact = genericConnection.m_Users[0];

            // Reuses a cached CContactExt keyed by the contact's PersonGuid, or builds one from
            // the contact and the current user.
            var contactExt = Caching.GetObjectFromCache(contact.PersonGuid, 5, () => new CContactExt(contact, ViewModelLocator.Instance.Main.MyUser));
            CTwsManager.PeopleManager.SubscribeForEvents(new[] { contactExt });
            // A contact whose public number equals its last name is marked with ItKnown set to
            // false.
            if (contact.m_publicUserNumber == contact.Lastname) contactExt.ItKnown = false;
           
            // Each participant gets its own release command, which sends RELEASE_CALL for the
            // connection passed to it.
            var participant = new CParticipant()
            {
                ContactExt = contactExt,
                GenericConnection = genericConnection,
                Command_ReleaseCall = new RelayCommand<CGenericConnection>(onReleaseCall)
            };

            // Duplicates are matched by PersonGuid, so a second connection of the same person is
            // not added. The blacklist entry and the event subscription above have already been
            // made by then.
            if (!Participants.Any(u =>
                   u.ContactExt.Contact.PersonGuid == contact
                       .PersonGuid)) Participants.Add(participant);
        }

        /// <summary>
        /// Acts only when there is exactly one participant. If the connection's first user has a
        /// different Guid, that participant is replaced. With zero or several participants nothing
        /// changes.
        /// </summary>
        public void UpdateParticipant(CGenericConnection genericConnection)
        {
            if (Participants.Count == 1)
            {
                var genericUser = genericConnection.m_Users[0];

                if (Participants[0].ContactExt.Guid != genericUser.Guid)
                {
                    Participants.Clear();
                    AddParticipant(genericConnection);
                }
            }
        }

        /// <summary>
        /// Order matters: the participant is replaced first so that getParticipant finds the right
        /// entry, and the flags are raised last, after CcoType and CcoState hold their new values.
        /// </summary>
        public void Update(CGenericCCo genericCCo, CGenericConnection genericConnection)
        {
            try
            {
                UpdateParticipant(genericConnection);
                // Stores the result of Clone() rather than the object passed in.
                getParticipant(genericConnection).GenericConnection = (CGenericConnection) genericConnection.Clone();
                CcoId = genericCCo.m_ccoId;
                CcoType = genericCCo.m_ccoType;
                CcoState = genericCCo.m_ccoState;
                ConnectionId = genericConnection.m_connectionId;
                // The CCo's call action takes priority, and the connection's is used only when the
                // CCo's is null. CopyObject converts it into the extended type that the view binds
                // to.
                var callAction = genericCCo.m_callAction ?? genericConnection.m_callAction;
                CallAction = ZenvoTec.Tools.CTools.CopyObject<CCallActionExt, CCallAction>(callAction);

                var isSingleCall = genericCCo.m_ccoType == ECCoType.DBL_CONSULT;
                var MultiTransferOk = ViewModelLocator.Instance.Main.Communications.ConversationsHeld.Count > 1;
                var isSip = ViewModelLocator.CurrentUser.MonitoredDevice.Type == (int)EDeviceType.SIP;
                var isSipContact = ViewModelLocator.CurrentUser.MonitoredDevice.Protocole==EProtocol.SIPCTI;
                var isWrapup = genericConnection.m_currentState == EConnectionState.WRAPUP;
                

                // The multi-transfer menu needs more than one held conversation, a CCo that is not
                // a double consult, a SIP device or SIPCTI protocol, and an established
                // connection. Example: with two held conversations the menu gets two items, each
                // pointing at that conversation's first connection.
                if (MultiTransferOk && !isSingleCall && ((isSip || isSipContact) && genericConnection.m_currentState == EConnectionState.ESTABLISHED))
                {
                    CallAction.MultiTransfer = true;
                    CallAction.Transfer = false;

                    CallAction.TransferSipMenu = new ObservableCollection<IMenuItem>();
                    foreach (var conversation in ViewModelLocator.Instance.Main.Communications.ConversationsHeld)
                    {
                        CallAction.TransferSipMenu.Add(new ZenvoTec.CMenuItem()
                        {
                            Text = conversation.Participants[0].ContactExt.DisplayName,
                            UserData = conversation.Participants[0].GenericConnection,
                            Parameter = "MultiTransfer"
                        });
                    }
                }

                // Call options are hidden while the connection is in wrap-up.
                ShowOptions = !isWrapup;
                setRealDuration(genericConnection);
                showDuration();
                setColor();
                Raise();
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }

        /// <summary>
        /// The state flags are computed and have no backing fields, so they need explicit
        /// notifications. These are sent on the UI thread.
        /// </summary>
        public void Raise()
        {
            SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
            {
                RaisePropertyChanged(nameof(Participants));
            RaisePropertyChanged(nameof(FirstParticipant));
            RaisePropertyChanged(nameof(SecondParticipant));
            RaisePropertyChanged(nameof(IsIncoming));
            RaisePropertyChanged(nameof(IsEstablished));
            RaisePropertyChanged(nameof(IsHeld));
            RaisePropertyChanged(nameof(IsDoubleCall));
            RaisePropertyChanged(nameof(IsBusy));
            RaisePropertyChanged(nameof(IsDoubleCallHeld));
            RaisePropertyChanged(nameof(IsHeldDoubleCall));
            RaisePropertyChanged(nameof(IsConferenceEstablished));
            RaisePropertyChanged(nameof(IsConferenceHeld));
        });
        }

        public void ClearCall()
        {
            try
            {
                // Any recording still running is stopped and saved before the participants are cleared,
                // because its call log id is read from the first participant. With no participants
                // an empty id is passed instead.
                if (!String.IsNullOrWhiteSpace(_currentRecording) && Participants != null && Participants.Count > 0 && Participants[0]?.GenericConnection != null)
                    getSoftphone().StopCallRecord(Participants[0].GenericConnection.m_connectionId);
                // Called even when nothing is recording; saveRecord returns at once on a null or
                // blank path.
                saveRecord(_currentRecording, Participants != null && Participants.Count > 0 && Participants[0] != null ? Participants[0].GenericConnection?.m_callLogId : "");
                _currentRecording = null;
                _recording = false;
                RaisePropertyChanged(nameof(Recording));

                // With CcoType and CcoState set to CCO_NONE and no participants, every state flag
                // evaluates to false. Duration keeps its last value, and only the timer and its
                // display are turned off.
                Participants.Clear();
                CcoType = ECCoType.CCO_NONE;
                CcoState = ECCoState.CCO_NONE;
                if (_timer != null) _timer.Enabled = false;
                ShowDuration = false;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }

        /// <summary>
        /// A null connection in the parameter falls back to the first participant's connection,
        /// which must exist.
        /// </summary>
        private void onActionCall(CActionCallParameter parameter)
        {
            try
            {
                CLogger.Trace("ActionCall:" + parameter.ActionCall + " -> " + parameter.Number + " - " +
                              parameter.GenericConnection);
                var genericConnection = parameter.GenericConnection == null
                    ? Participants[0].GenericConnection
                    : (CGenericConnection) parameter.GenericConnection;
                Main.CallManager.CActionCall.Run(parameter.ActionCall, genericConnection);
                CLogger.Trace("ActionCall:" + parameter.ActionCall + " -> " + parameter.Number + " - " +
                              parameter.GenericConnection + " Terminated");
                RaisePropertyChanged(nameof(onActionCall));
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }

        /// <summary>
        /// Text that Enum.TryParse cannot turn into an EActionCall is ignored. Numeric text is also
        /// accepted by TryParse.
        /// </summary>
        private void onActionCall(string action)
        {
            if (Enum.TryParse(action, out EActionCall actionCall))
                Main.CallManager.CActionCall.Run(actionCall, Participants[0].GenericConnection);
        }
        /// <summary>
        /// UserData must be a CGenericConnection, as it is for the menu items built in Update, or
        /// the cast throws.
        /// </summary>
        private void onActionCall(ZenvoTec.CMenuItem menuItem)
        {
            if (Enum.TryParse(menuItem.Parameter.ToString(), out EActionCall actionCall))
                Main.CallManager.CActionCall.Run(actionCall, (CGenericConnection) menuItem.UserData);
        }

        /// <summary>
        /// Sends the code's ToString() text to the first participant. Nothing is sent when there
        /// are no participants.
        /// </summary>
        private void onDtmf(SDtmf actionCall)
        {
            try
            {
                if (Participants.Count > 0)
                    Main.CallManager.CActionCall.SendDtmf.Go(Participants[0].GenericConnection,
                        actionCall.Code.ToString());
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }

        /// <summary>
        /// Whole seconds from m_timeStart1 to now, rounded down. Example: a start 12.7 s ago gives
        /// 12. A start in the future gives a negative value, which is clamped to 0. Nothing changes
        /// when the start is DateTime.MinValue or the connection is DELIVERED.
        /// </summary>
        private void setRealDuration(CGenericConnection genericConnection)
        {
            var timeStart = genericConnection.m_timeStart1;
            if (genericConnection.m_timeStart1!=DateTime.MinValue && genericConnection.m_currentState != EConnectionState.DELIVERED)
            {
                Duration = int.Parse(Math.Floor((DateTime.Now - genericConnection.m_timeStart1).TotalSeconds).ToString());
                if (Duration < 0) Duration = 0;
            }
        }

        /// <summary>
        /// Counts as established only when a participant is in plain ESTABLISHED state, not
        /// ESTABLISHED_nbx, and starts or stops the timer to match.
        /// </summary>
        private void showDuration()
        {
            var isEstablished = Participants.Any(u => u.GenericConnection.m_currentState == EConnectionState.ESTABLISHED);

            SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
            {
                ShowDuration = isEstablished;
                if (_timer != null) _timer.Enabled = isEstablished;
            });
        }


        /// <summary>
        /// During an established conference, the whole conference is muted without a connection id.
        /// Otherwise the first participant's connection is muted, and nothing happens without
        /// participants.
        /// </summary>
        private void mute()
        {
            if (IsConferenceEstablished)

            {
                if (Muted)
                    Main.CallManager.CActionCall.MuteConference.Go();
                else
                    Main.CallManager.CActionCall.UnmuteConference.Go();
            }
            else
            {
                if (Participants != null && Participants.Count > 0)
                {
                    if (Muted)
                        Main.CallManager.CActionCall.Mute.Go(Participants[0].GenericConnection.m_connectionId);
                    else
                        Main.CallManager.CActionCall.Unmute.Go(Participants[0].GenericConnection.m_connectionId);
                }
            }
        }

        private void onReleaseCall(CGenericConnection genericConnection)
        {
            Main.CallManager.CActionCall.Run(EActionCall.RELEASE_CALL, genericConnection);
        }

        /// <summary>
        /// With a single participant it is returned whatever the connection id. With several, the
        /// match is by m_connectionId. Example: two participants with ids A and B and a connection
        /// with id C throws "Participant not found".
        /// </summary>
        private CParticipant getParticipant(CGenericConnection genericConnection)
        {
            if (Participants.Count == 0)
                throw new Exception("Add Participant First");

            if (Participants.Count == 1) return Participants[0];

            var participant = Participants.FirstOrDefault(u =>
                u.GenericConnection != null && u.GenericConnection.m_connectionId == genericConnection.m_connectionId);

            if (participant == null)
                throw new Exception("Participant not found");

            return participant;
        }

        /// <summary>
        /// Held, incoming, busy and cleared conversations all get the delivered color. Only
        /// established calls, established conferences and current double calls get the established
        /// color.
        /// </summary>
        private void setColor()
        {
            if (IsEstablished || IsConferenceEstablished || IsDoubleCall)
                CurrentColor = ViewModelLocator.Parameters.EstablishedCallColor.TypedValue;
            else
                CurrentColor = ViewModelLocator.Parameters.DeliveredCallColor.TypedValue;
        }

        /// <summary>
        /// Both the Recording setter and ClearCall get the softphone here, so they throw when no
        /// ISoftphone is registered.
        /// </summary>
        private ISoftphone getSoftphone()
        {
            if (SimpleIoc.Default.IsRegistered<ISoftphone>())
                return SimpleIoc.Default.GetInstance<ISoftphone>();
            throw new Exception("ISoftphone not register. Please add SimpleIoc.Default.Register<ISoftphone, SoftphoneManager>(); in launcher program");
        }

        private IAkioUnified getAkioUnifiedManager()
        {
            if (SimpleIoc.Default.IsRegistered<IAkioUnified>())
                return SimpleIoc.Default.GetInstance<IAkioUnified>();
            throw new Exception("IAkioUnified not register. Please add SimpleIoc.Default.Register<IAkioUnified, AkioUnifiedManager>(); in launcher program");
        }

        /// <summary>
        /// Converts the WAV to an MP3 beside it, uploads it, adds it as an F_RECORD child document
        /// of the call log fetched by callLogGuid, deletes both local files and saves the call log.
        /// The files are deleted before the save, so a failed save leaves only the uploaded copy.
        /// Errors are logged and never reach the caller.
        /// </summary>
        private async void saveRecord(string fileRecording, string callLogGuid)
        {
            try
            {
                if (!String.IsNullOrWhiteSpace(fileRecording))
                {
                    // Only the extension changes; for example, rec/a.wav becomes rec/a.mp3 in the
                    // same folder.
                    var mp3Filename = Path.ChangeExtension(fileRecording, "mp3");

                    CLogger.Info("End recording -> Convert MP3 : " + mp3Filename);

                    var bytes = SimpleIoc.Default
                        .GetInstance<IAudioManager>()
                        .ConvertWavToMp3(fileRecording);

                    File.WriteAllBytes(mp3Filename, bytes);

                    CLogger.Info("MP3 Conversion completed");

                    var fileInfo = new FileInfo(mp3Filename);
                    var mimetype = MimeTypes.GetContentType(mp3Filename);
                    var file = new CFile()
                    {
                        Size = fileInfo.Length,
                        Name = fileInfo.Name,
                        MimeType = mimetype
                    };

                    var resultUpload = await CWebServicesManager.Instance.FileApi.Upload(mp3Filename);
                    // The upload result's Result value becomes the file's Guid in the child
                    // document.
                    file.Guid = resultUpload.Result;
                    CLogger.Info("MP3 Uploaded: " + mp3Filename + "/" + file.Guid);

                    CLogger.Info("Update callog : " + callLogGuid);

                    var callLog = await CWebServicesManager.Instance.SocialCollaboration.TWS_GetDocument(
                        ViewModelLocator.CurrentUser.User.Guid,
                        callLogGuid);

                    var childDocument = new CDocument()
                    {
                        Files = new[] { file }.ToList(),
                        CreateOn = DateTime.Now,
                        ActionType = EActionType.F_RECORD,
                        OwnerGuid = callLog.OwnerGuid
                    };

                    // Call logs without child documents get an empty collection before the
                    // recording is added.
                    if (callLog.ChildDocuments == null) callLog.ChildDocuments = new ObservableCollection<CDocument>();
                    callLog.ChildDocuments.Add(childDocument);

                    CLogger.Info("Delete audio temporary files");
                    File.Delete(fileRecording);
                    File.Delete(mp3Filename);

                    // A thrown save error is stored as the result's ErrorMessage, so it goes
                    // through the same Ok check. Otherwise ThrowIfError is called, and anything it
                    // throws is logged by the outer catch.
                    var categoryResult = new CResult<CDocument>();
                    try
                    {
                        categoryResult =
                            await CWebServicesManager.Instance.SocialCollaboration.TWS_SaveDocument(callLog);
                    }
                    catch (Exception e)
                    {
                        CLogger.Error(e);
                        categoryResult.ErrorMessage = e.Message;
                    }

                    if (categoryResult.Ok)
                    {
                        callLog = categoryResult.Result;
                        CLogger.Info("Callog : " + callLog.Guid + " saved");
                    }
                    else
                        categoryResult.ThrowIfError();
                    
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        #region STATES

        // IConversation.State is called by nothing.
        bool IConversation.State() => throw new NotImplementedException();

        /// <summary>
        /// True for a first connection that is INITIATED and INBOUND, i.e. ringing in.
        /// </summary>
        public bool IsIncoming => Participants.Count > 0 && Participants[0].GenericConnection?.m_currentState == EConnectionState.INITIATED
                                  && Participants[0].GenericConnection?.m_connectionDirection == EConnectionDirection.INBOUND;

        /// <summary>
        /// Outbound INITIATED counts as established, so a call being dialed already gets the
        /// established color.
        /// </summary>
        public bool IsEstablished => CcoType == ECCoType.PURE && Participants.Count > 0 &&
                                     (Participants[0].GenericConnection?.m_currentState == EConnectionState.ESTABLISHED
                                      || Participants[0].GenericConnection?.m_currentState == EConnectionState.ESTABLISHED_nbx
                                      || (Participants[0].GenericConnection?.m_currentState == EConnectionState.INITIATED
                                          && Participants[0].GenericConnection?.m_connectionDirection == EConnectionDirection.OUTBOUND));

        /// <summary>
        /// Like IsBusy and IsDoubleCallHeld, this reads Participants[0] without a count check once
        /// the type matches. After ClearCall the CCO_NONE type short-circuits before the index.
        /// </summary>
        public bool IsHeld => CcoType == ECCoType.PURE && Participants[0].GenericConnection.m_currentState == EConnectionState.HELD;

        /// <summary>
        /// A double consult counts only while its CCo state is CURRENT; a held one is reported by
        /// IsHeldDoubleCall.
        /// </summary>
        public bool IsDoubleCall => CcoType == ECCoType.DBL_CONSULT && CcoState == ECCoState.CURRENT;

        public bool IsBusy =>
            CcoType == ECCoType.PURE && Participants[0].GenericConnection.m_currentState == EConnectionState.QUEUED &&
            Participants[0].GenericConnection.m_currentReason == EStateReason.SR_NONE;

        public bool IsDoubleCallHeld => CcoType == ECCoType.DBL_CONSULT && CcoState == ECCoState.CURRENT &&
                                        Participants[0].GenericConnection.m_currentState == EConnectionState.HELD;

        public bool IsHeldDoubleCall => CcoType == ECCoType.DBL_CONSULT && CcoState == ECCoState.HELD;
        public bool IsConferenceEstablished => CcoType == ECCoType.CONFERENCE && CcoState == ECCoState.CURRENT;
        public bool IsConferenceHeld => CcoType == ECCoType.CONFERENCE && CcoState == ECCoState.HELD;

        public bool IsWrapUp => Participants != null && Participants.Count > 0 && Participants[0].GenericConnection?.m_currentState == EConnectionState.WRAPUP;
        #endregion

        /// <summary>
        /// Appends the first participant's text when there is one, otherwise uses only the base
        /// type text.
        /// </summary>
        public override string ToString()
        {
            if (FirstParticipant != null) return $"{base.ToString()}+{FirstParticipant}";
            return base.ToString();
        }
    }
}
