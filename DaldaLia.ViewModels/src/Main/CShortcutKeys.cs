/*
 * Keeps a user's list of call shortcut buttons. It stores the list as JSON in the user's settings
 * and keeps each button's on/off state in step with softphone events and with other UI instances.
 * The view model loads the list at construction and makes every entry save through `save`. It then
 * listens for plain softphone messages and UI-sync messages. Incoming text is matched against each
 * entry's validate strings, or against its dialled values when a call connects, and the matching
 * entry's checked state is set on the UI thread. A triggered entry dials its on or off value,
 * saves, and broadcasts its JSON so other instances can mirror the toggle.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RaldaNo;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Extensions;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;
using ZenvoTec.Tools;

namespace DaldaLia.ViewModels.Main
{
    public class CShortcutKeys : ViewModelBase
    {
        /// <summary>
        /// Key used both to send entry updates in `SendSync` and to filter the sync messages
        /// received in the constructor.
        /// </summary>
        public const string MessageType = "CShortcutKeys";

        private ObservableCollection<ShortcutKeysParameter> _shortcutKeysParameters;
        /// <summary>
        /// Set when entries are added or removed, so `save` writes even when no single entry is
        /// dirty; `save` clears it after writing.
        /// </summary>
        private bool _collectionChanged;
        public ObservableCollection<ShortcutKeysParameter> ShortcutKeysParameters
        {
            get
            {
                // Created lazily, so callers never get null; `load` relies on this empty list when
                // the stored settings are not valid JSON.
                if (_shortcutKeysParameters == null)
                    _shortcutKeysParameters = new();
                return _shortcutKeysParameters;
            }
            set
            {
                // Replacing the collection does not move the `CollectionChanged` subscription made
                // in the constructor to the new collection.
                _shortcutKeysParameters = value;
                RaisePropertyChanged();
            }
        }

        public bool IsExternal
        {
            get
            {
                // Held in an application-wide parameter rather than in the per-user JSON list.
                return ViewModelLocator.Parameters.ShortcutKeysExternal.TypedValue;
            }
            set
            {
                ViewModelLocator.Parameters.ShortcutKeysExternal.TypedValue = value;

                RaisePropertyChanged();
                // `ShowShortcutKeys` depends on this value, so its binding is refreshed too.
                RaisePropertyChanged(nameof(ShowShortcutKeys));
            }
        }

        /// <summary>
        /// For example, three entries with `IsExternal` false show the bar, while zero entries or
        /// `IsExternal` true hide it.
        /// </summary>
        public bool ShowShortcutKeys => ShortcutKeysParameters.Count > 0 && !IsExternal;

        public CShortcutKeys()
        {
            // `load` runs before the change handler is attached, so filling the list at startup
            // does not trigger a save.
            ShortcutKeysParameters = load();
            ShortcutKeysParameters.CollectionChanged += new NotifyCollectionChangedEventHandler(shortcutKeysParameters_CollectionChanged);
            CMessengerManager.SOFTPHONE_PLAINMESSAGE.Receive(this, onReceivePlainMessage);
            CMessengerManager.SYNC_MY_UI_EVENT.Receive(this, MessageType, onUiUpdate);
        }

        /// <summary>
        /// The content is one entry's JSON from `SendSync`, matched by `Name`. Unknown names and
        /// non-toggle entries are ignored. Setting `IsChecked` directly, rather than through
        /// `SetManualChecked`, keeps the update from being broadcast again.
        /// </summary>
        private void onUiUpdate(GalaSoft.MvvmLight.Messaging.NotificationMessage<CSyncMyUIMessage> message)
        {
            SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
            {
                var shortcutKeys = ShortcutKeysParameter.FromJson(message.Content.Message);
                var shortcutKeysParameter = ShortcutKeysParameters.FirstOrDefault(u => u.Name == shortcutKeys.Name);
                if (shortcutKeysParameter is not null && shortcutKeysParameter.IsToggle)
                {
                    shortcutKeysParameter.IsChecked = shortcutKeys.IsChecked;
                }
            });
        }

        /// <summary>
        /// Blocks the calling thread while each checked entry marked `DesactivateOnQuit` is
        /// switched off. Iterating over `ToList()` works on a snapshot of the collection.
        /// </summary>
        public void OnClose()
        {
            if (ShortcutKeysParameters is not null && ShortcutKeysParameters.Count() > 0)
            {
                foreach (var shortcutKeys in ShortcutKeysParameters.ToList())
                {
                    CLogger.Debug($"DesactivateOnQuit={shortcutKeys.DesactivateOnQuit} - IsChecked ={shortcutKeys.IsChecked}");
                    if (shortcutKeys.DesactivateOnQuit && shortcutKeys.IsChecked)
                    {
                        // Unchecking first makes `OnAction` dial `ValueOff` for a toggle entry.
                        shortcutKeys.SetManualChecked(false);
                        Task.Run(() => shortcutKeys.OnAction());
                        // Make sure all calls have been release
                        Thread.Sleep((shortcutKeys.DurationToValidate - 1000) > 2000 ? shortcutKeys.DurationToValidate - 1000 : 2000);
                    }
                }
            }
        }

        private void onReceivePlainMessage(GalaSoft.MvvmLight.Messaging.NotificationMessage<string> obj)
        {
            // Content is pipe-separated: session id, message, caller, call state. Missing trailing
            // fields become empty, and the first field must parse as a long or `long.Parse`
            // throws.
            string[] array = obj.Content.Split('|');
            long sessionid = long.Parse(array[0]);
            string message = (array.Length > 1) ? array[1] : "";
            string caller = (array.Length > 2) ? array[2] : "";
            string callState = (array.Length > 3) ? array[3] : "";
            message = message.Correct();

            if (!string.IsNullOrWhiteSpace(callState))
            {
                // On a connected call, an entry whose `ValueOn` contains the caller is unchecked,
                // and otherwise one whose `ValueOff` contains it is checked. The method returns
                // whether or not a match is found, so validate messages are not checked for
                // connected events. An empty caller matches the first entry with a non-null value.
                if (callState == EConnectionState.Connected.ToString())
                {
                    bool? valueIsON = null;
                    var skp = this.ShortcutKeysParameters.Where((sK) => sK.ValueOn != null).FirstOrDefault((sK) => sK.ValueOn.Trim().Contains(caller.Trim()));
                    if (skp is null)
                    {
                        skp = this.ShortcutKeysParameters.Where((sK) => sK.ValueOff != null).FirstOrDefault((sK) => sK.ValueOff.Trim().Contains(caller.Trim()));
                        if (skp is not null)
                        {
                            valueIsON = false;
                        }
                    }
                    else
                    {
                        valueIsON = true;
                    }

                    if (valueIsON != null)
                    {
                        CLogger.Debug($"Set button value {!valueIsON.Value}");
                        SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() => skp.SetManualChecked(!valueIsON.Value));
                    }
                    return;
                }
            }

            {
                // The plain, on and off patterns are tried in that order. The first entry whose
                // trimmed pattern appears in the message wins, and later searches are skipped.
                var shortcutKeys = (from sK in this.ShortcutKeysParameters where sK.ValidateMessage != null where message.Trim().Contains(sK.ValidateMessage.Trim()) select sK).FirstOrDefault();
                if (shortcutKeys is not null)
                {
                    CLogger.Debug("Shortcut '" + shortcutKeys.Name + "' associated with message : in '" + message + "'");
                    // `validate` runs on a pool thread because it may sleep before releasing the
                    // call.
                    Task.Run(() => validate(sessionid, "", shortcutKeys));
                    return;
                }
            }
            {
                ShortcutKeysParameter shortcutKeysOn = this.ShortcutKeysParameters.Where((sK) => sK.ValidateMessageOn != null).FirstOrDefault((sK) => message.Trim().Contains(sK.ValidateMessageOn.Trim()));
                if (shortcutKeysOn is not null)
                {
                    CLogger.Debug("Shortcut '" + shortcutKeysOn.Name + "' associated with message (On): in '" + message + "'");
                    Task.Run(() => validate(sessionid, "on", shortcutKeysOn, caller));
                    return;
                }
            }
            {
                ShortcutKeysParameter shortcutKeysOff = this.ShortcutKeysParameters.Where((sK) => sK.ValidateMessageOff != null).FirstOrDefault((sK) => message.Trim().Contains(sK.ValidateMessageOff.Trim()));
                if (shortcutKeysOff is not null)
                {
                    CLogger.Debug("Shortcut '" + shortcutKeysOff.Name + "' associated with message (Off): in '" + message + "'");
                    Task.Run(() => validate(sessionid, "off", shortcutKeysOff, caller));
                    return;
                }
            }
            CLogger.Debug("No shortcut associated with message : in '" + message + "'");
            // When nothing matches, every entry's patterns are logged to help explain the miss.
            foreach (var p in ShortcutKeysParameters)
            {
                CLogger.Debug("validatemessage '" + p.ValidateMessage + "' _validatemessageon '" + p.ValidateMessageOn + "' _validatemessageoff '" + p.ValidateMessageOff + "'");
            }
        }


        /// <summary>
        /// Releases the call only when the entry has a positive `DurationToValidate`, a caller is
        /// given, and the caller exactly equals `ValueOn` in "on" mode or `ValueOff` in "off" mode.
        /// This is stricter than the `Contains` match used to pick the entry. It then moves a
        /// toggle's checked state to match the mode.
        /// </summary>
        private void validate(long sessionId, string v, ShortcutKeysParameter shortcutKeys, string caller = "")
        {
            CLogger.Debug($"sessionId={sessionId}, v={v}, caller={caller}, IsToggle={shortcutKeys?.IsToggle}, IsChecked={shortcutKeys?.IsChecked}, DurationToValidate={shortcutKeys?.DurationToValidate}");
            if (shortcutKeys?.DurationToValidate > 0 && !string.IsNullOrWhiteSpace(caller))
            {
                if ((v == "on" && caller == shortcutKeys.ValueOn) || (v == "off" && caller == shortcutKeys.ValueOff))
                {
                    // Blocks this pool thread for `DurationToValidate` milliseconds before
                    // releasing the session.
                    Thread.Sleep(shortcutKeys.DurationToValidate);
                    CLogger.Debug($"To ReleaseCall sessionId={sessionId}, OutNumber={ViewModelLocator.CurrentUser.SelectedProfile.OutNumber}");
                    CSoftphoneManager.GetSoftphoneInstance().ReleaseCall(sessionId.ToString(), ViewModelLocator.CurrentUser.SelectedProfile.OutNumber);
                }
            }

            if (v == "on" && shortcutKeys.IsToggle && !shortcutKeys.IsChecked)
            {
                SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() => shortcutKeys.SetManualChecked(true));
            }
            else if (v == "off" && shortcutKeys.IsToggle && shortcutKeys.IsChecked)
            {
                SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() => shortcutKeys.SetManualChecked(false));
            }
        }

        /// <summary>
        /// Any change to the list's membership saves at once and refreshes `ShowShortcutKeys`,
        /// since `Count` may have changed.
        /// </summary>
        private void shortcutKeysParameters_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            _collectionChanged = true;
            save();
            RaisePropertyChanged(nameof(ShowShortcutKeys));
        }

        private ObservableCollection<ShortcutKeysParameter> load()
        {
            string val = ViewModelLocator.CurrentUser.Parameters.ShortcutKeys.TypedValue;
            // If the stored text is not valid JSON, the current collection is kept, which is empty
            // on first use.
            if (val.IsValidJson())
            {
                // Assigning through the property also raises its change notification; the
                // constructor then assigns the returned collection again.
                ShortcutKeysParameters = Newtonsoft.Json.JsonConvert.DeserializeObject<ObservableCollection<ShortcutKeysParameter>>(val);
            }
            // Gives every entry `save` as its save action, so `OnAction` persists changes.
            ShortcutKeysParameters.ForEach((u) => u.SetSaveAction(save));
            return ShortcutKeysParameters;
        }

        /// <summary>
        /// Writes the whole list to the user's settings only if some entry is dirty or the list
        /// itself has changed, then clears every dirty flag so the next save starts clean.
        /// </summary>
        private void save()
        {
            bool dirty = _collectionChanged;
            foreach (var shortcutKeys in ShortcutKeysParameters)
            {
                if (shortcutKeys.IsDirty())
                {
                    dirty = true;
                    break;
                }
            }

            if (dirty)
            {
                // Properties marked `JsonIgnore` (`IsToggle`, `CommandAction`, `IsEnabled`) are
                // left out of the stored JSON.
                string val = Newtonsoft.Json.JsonConvert.SerializeObject(ShortcutKeysParameters);
                ViewModelLocator.CurrentUser.Parameters.ShortcutKeys.TypedValue = val;
                _collectionChanged = false;
                foreach (var shortcutKeys in ShortcutKeysParameters)
                {
                    shortcutKeys.Reset();
                }
            }
        }
    }

    /// <summary>
    /// One shortcut button. Its settings properties are serialized into the user's JSON list, while
    /// `IsDirty` and `Reset` come from the `Dirty` base.
    /// </summary>
    public class ShortcutKeysParameter : Dirty
    {
        private string _name;
        private string _tooltip;
        private string _valueOn;
        private string _validateMessageOn;
        private string _valueOff;
        private string _validateMessageOff;
        private string _validateMessage;
        private bool _isChecked;
        private bool _desactivateOnQuit;
        private int _durationToValidate;
        private RelayCommand _commandAction;
        private Action _actionSave;

        /// <summary>
        /// The `true` initializers apply whenever a stored entry has no key for these properties,
        /// because Newtonsoft fills an already-constructed object.
        /// </summary>
        private bool _canEdit = true;
        private bool _isVisible = true;
        private bool _isEnabled = true;

        public string Name
        {
            get { return _name; }
            set { Set(ref _name, value); }
        }
        public string Tooltip
        {
            get { return _tooltip; }
            set { Set(ref _tooltip, value); }
        }

        public bool IsChecked
        {
            get { return _isChecked; }
            set { Set(ref _isChecked, value); }
        }

        public bool CanEdit
        {
            get { return _canEdit; }
            set { Set(ref _canEdit, value); }
        }

        public bool DesactivateOnQuit
        {
            get { return _desactivateOnQuit; }
            set { Set(ref _desactivateOnQuit, value); }
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set { Set(ref _isVisible, value); }
        }

        public string ValueOn
        {
            get { return _valueOn; }
            set { Set(ref _valueOn, value); }
        }
        public string ValidateMessageOn
        {
            get { return _validateMessageOn; }
            set { Set(ref _validateMessageOn, value); }
        }
        public string ValueOff
        {
            get { return _valueOff; }
            set { Set(ref _valueOff, value); }
        }

        public string ValidateMessageOff
        {
            get { return _validateMessageOff; }
            set { Set(ref _validateMessageOff, value); }
        }

        public string ValidateMessage
        {
            get { return _validateMessage; }
            set { Set(ref _validateMessage, value); }
        }

        public int DurationToValidate
        {
            get { return _durationToValidate; }
            set { Set(ref _durationToValidate, value); }
        }

        [JsonIgnore]
        public bool IsToggle => !string.IsNullOrEmpty(ValueOff);

        [JsonIgnore]
        public RelayCommand CommandAction => this._commandAction ??= new RelayCommand(() => OnAction());

        [JsonIgnore]
        public bool IsEnabled
        {
            get { return _isEnabled; }
            // Temporary UI state, set without `Set` and never persisted; `setEnabled` drives it.
            set
            {
                _isEnabled = value;
                RaisePropertyChanged(nameof(IsEnabled));
            }
        }

        /// <summary>
        /// Disables the button, then dials. A toggle that is unchecked dials `ValueOff`, while a
        /// checked toggle or a non-toggle dials `ValueOn`. It then saves through the injected
        /// action and broadcasts its state.
        /// </summary>
        public void OnAction()
        {
            setEnabled();
            string val = (IsToggle && !IsChecked) ? ValueOff : ValueOn;
            ViewModelLocator.Instance.Main.CTIActions.Command_MakeCall.Execute(val);
            _actionSave?.Invoke();
            SendSync();
        }

        /// <summary>
        /// Used for local state changes that other instances should mirror, unlike the direct
        /// `IsChecked` assignment in `onUiUpdate`.
        /// </summary>
        public void SetManualChecked(bool value)
        {
            IsChecked = value;
            SendSync();
        }

        public void SendSync()
        {
            // Sends the whole entry as JSON; receivers use only `Name` and `IsChecked`.
            ViewModelLocator.Instance.Main.SyncMyUI.SendUpdate(CShortcutKeys.MessageType, this.ToJson());
        }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }

        public static ShortcutKeysParameter FromJson(string json)
        {
            return JsonConvert.DeserializeObject<ShortcutKeysParameter>(json);
        }

        public void SetSaveAction(Action actionSave)
        {
            _actionSave = actionSave;
        }

        /// <summary>
        /// Disables the button on the UI thread and re-enables it 3000 ms later. The re-enable is
        /// dispatched again because the continuation need not run on the UI thread.
        /// </summary>
        private void setEnabled()
        {
            SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
            {
                IsEnabled = false;
                Task.Delay(3000).ContinueWith(t =>
                {
                    SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() => IsEnabled = true);
                });
            });

        }
    }
}
