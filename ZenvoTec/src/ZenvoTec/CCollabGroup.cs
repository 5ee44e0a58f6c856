/*
 * Wraps a group or conference contact for the UI, adding the member list, typing indicators,
 * attached files and document notifications on top of the base contact's presence tracking. The
 * constructor subscribes three messenger channels keyed by the contact Guid, and Dispose removes
 * them before the base clears Contact. Typing events pass through onWriting into SetWriter, which
 * keeps one entry per writer and uses a single 60-second timer to drop a writer whose stop event
 * never arrives. Notifications stay unique by NotifGuid because AddNotification replaces any entry
 * with the same id.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Telvirex.TWS.GenericClass;
using RaldaNo;
using DorsaLix;
using ZenvoTec.Extensions;
using ZenvoTec.Files;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;
using ZenvoTec.Tools;
using TWS_Logger;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;

// ReSharper disable once CheckNamespace
namespace ZenvoTec
{
    public class CCollabGroup : CContactBase, IDisposable
    {
        private string _currentMessage = string.Empty;

        public bool IsEnabled { get; set; } = true;
        public bool IsVisible { get; set; } = true;
        public bool HasVideo { get; set; }
        /// <summary>
        /// Read from the wrapped contact on every access, so it throws once Dispose has set Contact
        /// to null.
        /// </summary>
        public new EContactType Type 
        {
            get 
            {
                return GetContact().Type;
            }
        }
        public CGroupCollab GroupCollab {
            get {
                return GetContact().GroupCollab;
            }
        }
        /// <summary>
        /// Hides the base property, so code holding a CContactBase reference gets the base rule,
        /// which ignores attached files; here one attached file makes it false even when SMS is
        /// authorized and a mobile number exists.
        /// </summary>
        public new bool CanSendSMS {
            get {
                return base.CanSendSMS && DropFiles.Count == 0;
            }
        }


        #region PROPERTIES
        private ObservableCollection<CNotification> _notifications;
        private ObservableCollection<CContactExt> _users;
        private ObservableCollection<CPrattleWriter> _writers;
        private ObservableCollection<IDropFile> _dropFiles;
        private bool _isInConference;
        private string _usersNames;
        private string _displayName;
        private MyTimer _writerTimer;
        /// <summary>
        /// Cleared by AddFile, so attaching a file drops any pending reply target.
        /// </summary>
        private IMessage _currentReplyMessage;

        /// <summary>
        /// Is Infos Group Call available via onPresenceChanged
        /// </summary>
        public bool IsInConference
        {
            get { return this._isInConference; }
            set
            {
                this._isInConference = value;
                this.RaisePropertyChanged("IsInConference");
            }
        }

        public IMessage CurrentReplyMessage
        {
            get { return this._currentReplyMessage; }
            set
            {
                _currentReplyMessage = value;
                RaisePropertyChanged("CurrentReplyMessage");
            }
        }

        public ObservableCollection<CNotification> Notifications
        {
            get
            {
                if (_notifications == null)
                {
                    _notifications = new ObservableCollection<CNotification>();
                }

                return this._notifications;
            }
        }

        public string CurrentMessage
        {
            get { return this._currentMessage; }
            set
            {
                // Raises only on a real change, so setting the same text twice notifies once.
                if (this._currentMessage != value)
                {
                    this._currentMessage = value;
                    this.RaisePropertyChanged("CurrentMessage");
                }
            }
        }

        public ObservableCollection<CPrattleWriter> Writer
        {
            get
            {
                if (this._writers == null)
                {
                    this._writers = new ObservableCollection<CPrattleWriter>();
                }
                return this._writers;
            }
            set
            {
                this._writers = value;
                this.RaisePropertyChanged("Writer");
            }
        }

        public ObservableCollection<CContactExt> Users
        {
            get { return _users ?? (_users = new ObservableCollection<CContactExt>()); }
            // AdminUsers and OtherUsers are computed from Users, so replacing the collection must
            // also announce them or their bindings would keep the old lists.
            set
            {
                _users = value;
                RaisePropertyChanged("Users");
                RaisePropertyChanged("AdminUsers");
                RaisePropertyChanged("OtherUsers");
            }
        }

        public string UsersNames
        {
            get { return _usersNames; } 
            set
            {
                this._usersNames = value;
                this.RaisePropertyChanged("UsersNames");
            }
        }

        public ObservableCollection<CContactExt> AdminUsers
        {
            get
            {
                // Builds a new collection on each read from the members whose Guid is in the
                // group's Ownerguids, skipping null entries; changes appear only through the
                // notifications the Users setter raises.
                return Users.Where(u => u != null && GroupCollab.Ownerguids.Contains(u.Guid)).ToObservableCollection();
            }
        }

        public ObservableCollection<CContactExt> OtherUsers
        {
            get
            {
                // Except compares with CContactExt's default equality, and AdminUsers holds the
                // same instances taken from Users, so admins are removed before sorting by
                // DisplayName.
                return Users.Except(AdminUsers).OrderBy(u => u.DisplayName).ToObservableCollection();
            }
        }

        public bool IAmAdmin
        {
            get
            {
                // True when the owning user's Guid is among the admins; SetUsers raises it because
                // the value depends on the member list.
                return AdminUsers.Any(u => u.Guid == OwnerUser.User.Guid);
            }
        }

        public string DisplayName
        {
            get { return this._displayName; }
            set
            {
                this._displayName = value;
                this.RaisePropertyChanged("DisplayName");
            }
        }

        public ObservableCollection<IDropFile> DropFiles
        {
            get { return _dropFiles ?? (_dropFiles = new ObservableCollection<IDropFile>()); }
            set
            {
                _dropFiles = value;
                RaisePropertyChanged("DropFiles");
            }
        }
        #endregion

        /// <summary>
        /// The base constructor runs first, so Contact, Guid and the presence subscription exist
        /// before addMessenger keys its channels on Guid.
        /// </summary>
        public CCollabGroup(CContact contact, CUser ownerUser)
            : base(contact, ownerUser)
        {
            this.addMessenger();

            // In conference only when a Conference presence exists and its Status is exactly
            // "ONLINE"; a missing entry or any other status gives false.
            IsInConference = Contact.Presences.FirstOrDefault(u => u.Type == EPresenceType.Conference) != null
                && Contact.Presences.FirstOrDefault(u => u.Type == EPresenceType.Conference).Status == "ONLINE";
            // Takes a copy of the base computed name into this class's settable DisplayName, which
            // hides the base property and keeps its own value.
            DisplayName = base.DisplayName;
        }

        protected override void Dispose(bool disposing)
        {
            // Must run before base.Dispose, which sets Contact to null; removeMessenger then skips
            // unsubscribing and the handlers would stay registered.
            this.removeMessenger();

            base.Dispose(disposing);
        }

        private void addMessenger()
        {
            // Unsubscribing first means a second call does not register the three handlers twice.
            this.removeMessenger();
            try
            {
                CMessengerManager.DOCUMENT_ADD_NOTIFICATION.Receive(this,Guid, onReceiveNotification);
                CMessengerManager.DOCUMENT_REMOVE_NOTIFICATION.Receive(this,Guid, onRemoveNotification);

                CMessengerManager.CHAT_WRITING.Receive(this,Guid, onWriting);
            }
            catch (Exception exception)
            {
                CLogger.Error(exception);
            }
        }

        private void removeMessenger()
        {
            try
            {
				// Guid reads Contact.Guid, so this check avoids a NullReferenceException when
				// called after the base has cleared Contact.
				if(Contact != null) {
					CMessengerManager.DOCUMENT_ADD_NOTIFICATION.Unreceive(this,Guid, onReceiveNotification);
					CMessengerManager.DOCUMENT_REMOVE_NOTIFICATION.Unreceive(this,Guid, onRemoveNotification);

					CMessengerManager.CHAT_WRITING.Unreceive(this,Guid, onWriting);
				}
            }
            catch (Exception exception)
            {
                CLogger.Error(exception);
            }
        }

        ~CCollabGroup()
        {
            // Runs only when Dispose() was not called, since that call suppresses finalization;
            // the false path still unsubscribes the messenger handlers here but leaves the base
            // presence subscription alone.
            this.Dispose(false);
        }

        private void onWriting(NotificationMessage<CPrattleWriter> obj)
        {
            var prattleWriter = obj.Content;

            // The payload's GroupGuid is checked again, so typing events for another group never
            // reach SetWriter.
            if (prattleWriter != null && Guid == prattleWriter.GroupGuid)
            {
                SetWriter(prattleWriter);
            }
        }

        public void SetUsers(IEnumerable<CContactExt> users)
        {
            // Copies the sequence into a new collection so the setter raises Users, AdminUsers and
            // OtherUsers together.
            Users = new ObservableCollection<CContactExt>(users);

            // Only Conferenced groups get a name summary; members Ann (an owner) and Bob give "Ann
            // (A), Bob".
            if (Type == EContactType.Conferenced)
            {
                UsersNames = string.Join(", ", Users.Select(contact => contact.DisplayName + (GroupCollab.Ownerguids.Contains(contact.Guid) ? " (A)" : "")));
            }

            RaisePropertyChanged("IAmAdmin");
        }

        public void AddFile(string file)
        {
            DropFiles.Add(new DropFile(file));
            CurrentReplyMessage = null;
            // CanSendSMS depends on DropFiles, which raises no notification for it, so each file
            // change announces it by hand.
            RaisePropertyChanged("CanSendSMS");
        }

        public void RemoveFile(DropFile dropFile)
        {
            DropFiles.Remove(dropFile);
            RaisePropertyChanged("CanSendSMS");
        }

        /// <summary>
        /// Called for local and timer-driven updates: a writing event adds the writer once and
        /// restarts the timer, a stop event removes the matching entry; exceptions are logged and
        /// swallowed.
        /// </summary>
        public void SetWriter(CPrattleWriter prattleWriting)
        {
            try
            {
                // One timer per group, created on first use; 60000 ms means a writer with no
                // further events is reset after one minute.
                if (_writerTimer == null)
                {
                    _writerTimer = new MyTimer();
                    _writerTimer.Elapsed += ontimerElapsed;
                    _writerTimer.Interval = 60000; // in milliseconds
                }
                // Writers are matched by OwnerGuid, not by instance, because each event carries a
                // new CPrattleWriter object.
                var exists = Writer.Any(u => u.OwnerGuid == prattleWriting.OwnerGuid);
                if(prattleWriting.IsWriting)
                {
                    // Stop then Start restarts the full minute; UserData is overwritten, so on
                    // expiry only the most recent writer is reset.
                    _writerTimer.Stop();
                    _writerTimer.UserData = prattleWriting;
                    _writerTimer.Start();
                    if(!exists)
                    {
                        Writer.Add(prattleWriting);
                        CLogger.Debug("SetWriter -> ADD WRITER : " + prattleWriting.DisplayName);
                    }
                }
                else if(!prattleWriting.IsWriting && exists)
                {
                    // Removes the stored instance found by OwnerGuid, then stops the timer even if
                    // other writers remain in the list.
                    Writer.Remove(Writer.First(u => u.OwnerGuid == prattleWriting.OwnerGuid));
                    _writerTimer.Stop();
                    CLogger.Debug("SetWriter -> REMOVE WRITER : " + prattleWriting.DisplayName);
                }
                RaisePropertyChanged("Writer");
            }
            catch (Exception exception)
            {
                CLogger.Error(exception);
            }
        }

        /// <summary>
        /// System.Timers fires on a worker thread, so the reset is marshalled to the UI thread
        /// where Writer is bound; marking the writer not writing and calling SetWriter takes the
        /// removal branch, e.g. writing starts at 0 s and with no stop event it disappears at 60 s.
        /// </summary>
        private void ontimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            _writerTimer.Stop();
            SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
            {
                var prattleWriter = _writerTimer.UserData as CPrattleWriter;
                if (prattleWriter != null)
                {
                    prattleWriter.IsWriting = false;
                    CLogger.Debug("SetWriter -> RESET WRITER : " + prattleWriter.DisplayName);
                    SetWriter(prattleWriter);
                }
            });
        }

        public void AddNotifications(IEnumerable<CNotification> notifications)
        {
            // Each item goes through AddNotification, so duplicates by NotifGuid are replaced and
            // every item raises its own notification.
            foreach (var notif in notifications)
            {
                AddNotification(notif);
            }
        }

        private void onReceiveNotification(NotificationMessage<CNotification> obj)
        {
            // Adds on the calling thread, whereas removal is dispatched to the UI thread.
            this.AddNotification(obj.Content);
            this.RaisePropertyChanged("Notifications");
        }

        private void onRemoveNotification(NotificationMessage<CNotification> obj)
        {
            SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
            {
                // Remove matches by CNotification equality, not by NotifGuid as AddNotification
                // does.
                this.Notifications.Remove(obj.Content);
                this.RaisePropertyChanged("Notifications");
            });
        }

        /// <summary>
        /// Replaces instead of duplicating: an incoming notification with an existing NotifGuid
        /// removes the old entry and is appended at the end, so an updated notification moves to
        /// the bottom.
        /// </summary>
        public void AddNotification(CNotification notification)
        {
            var notif = Notifications.FirstOrDefault(u => u.NotifGuid == notification.NotifGuid);
            if (notif != null)
            {
                this.Notifications.Remove(notif);
            }

            this.Notifications.Add(notification);
            this.RaisePropertyChanged("Notifications");
        }
    }
}
