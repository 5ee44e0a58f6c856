/*
 * Keeps the user's phone queues and the callers waiting in each, and exposes them to the views as
 * internal and external lists plus commands to divert, dial, or move a queue between those lists.
 * Queue events from the messenger flow through onCallQueueEvent, which first drives the alerter
 * popup and then adds, updates or removes a waiting entry. Collection edits run through the UI
 * dispatcher. Preference changes set per-queue flags and then call UpdateDisplay, which rebuilds
 * AllCallQueues from the user's queue list while keeping waiting callers by queue Guid. Init must
 * run before any event is expected to match a queue.
 */
namespace DaldaLia.ViewModels.Main
{
    using Telvirex.TWS.GenericClass;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Ioc;
    using GalaSoft.MvvmLight.Messaging;
    using Sharpnado.Tasks;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using RaldaNo;
    using DorsaLix;
    using TWS_Logger;
    using TWS_Localizing.Languages;
    using ZenvoTec;
    using ZenvoTec.Extensions;
    using ZenvoTec.Interfaces;
    using ZenvoTec.Messenger;
    using DaldaLia;
    using DaldaLia.ViewModels.Conversation;
    using DaldaLia.ViewModels.Main.CallManager;
    using DaldaLia.ViewModels.Preferences.Queues;
    public class CCallQueues : ViewModelBase
    {
        /// <summary>
        /// Static, so every instance of this view model shares one lock, and queue events are
        /// handled one at a time across all of them.
        /// </summary>
        private static readonly object _locker = new object();
        private ObservableCollection<CPhoneQueueExt> _allCallQueues;
        private RelayCommand<string> _command_Externalise;
        private RelayCommand<string> _command_Internalise;
        private RelayCommand<string> _command_Intercept;
        private RelayCommand<string> _command_Call;
        private int _callQueuesCount;
        /// <summary>
        /// Master list every other view derives from; created on first read so it is never null for
        /// callers.
        /// </summary>
        public ObservableCollection<CPhoneQueueExt> AllCallQueues
        {
            get
            {
                if (this._allCallQueues is null)
                {
                    this._allCallQueues = new ObservableCollection<CPhoneQueueExt>();
                }

                return this._allCallQueues;
            }
        }

        /// <summary>
        /// Builds a new snapshot on every read, so bindings only see changes after a
        /// property-changed notification such as the one UpdateDisplay raises.
        /// </summary>
        public ObservableCollection<CPhoneQueueExt> ExternalCallQueues
        {
            get
            {
                return this.AllCallQueues.Where(u => u.IsDisplay && u.IsExternal).ToObservableCollection();
            }
        }

        /// <summary>
        /// In smart attendant mode the external test is dropped, so an external queue appears both
        /// here and in ExternalCallQueues; otherwise a displayed queue lands in exactly one of the
        /// two lists.
        /// </summary>
        public ObservableCollection<CPhoneQueueExt> InternalCallQueues
        {
            get
            {
                return this.AllCallQueues.Where(u => u.IsDisplay && (ViewModelLocator.IsSmartAttendant || !u.IsExternal)).ToObservableCollection();
            }
        }

        /// <summary>
        /// The command parameter is the queue Guid, matched against the preference page's queue
        /// list before the preference command persists the change.
        /// </summary>
        public RelayCommand<string> Command_Externalise
        {
            get
            {
                if (this._command_Externalise is null)
                {
                    this._command_Externalise = new RelayCommand<string>(this.onExternalise);
                }

                return this._command_Externalise;
            }
        }

        /// <summary>
        /// Unlike the other commands this one can be replaced through the setter; assigning null
        /// makes the next read build the default command again.
        /// </summary>
        public RelayCommand<string> Command_Internalise
        {
            get
            {
                if (this._command_Internalise is null)
                {
                    this._command_Internalise = new RelayCommand<string>(this.onInternalise);
                }

                return this._command_Internalise;
            }

            set
            {
                this._command_Internalise = value;
            }
        }

        /// <summary>
        /// The parameter is a connection id, not a queue Guid; the queue is found by searching
        /// every queue's waiting callers.
        /// </summary>
        public RelayCommand<string> Command_Intercept
        {
            get
            {
                if (this._command_Intercept is null)
                {
                    this._command_Intercept = new RelayCommand<string>(this.onIntercept);
                }

                return this._command_Intercept;
            }
        }

        public RelayCommand<string> Command_Call
        {
            get
            {
                if (this._command_Call is null)
                {
                    this._command_Call = new RelayCommand<string>(this.onCallCallQueue);
                }

                return this._command_Call;
            }
        }

        /// <summary>
        /// Negative values are clamped to zero, so decrementing from 0 leaves 0 rather than -1. A
        /// change notification is raised on every set, even when the value is unchanged.
        /// </summary>
        public int CallQueuesCount
        {
            get
            {
                return this._callQueuesCount;
            }

            set
            {
                if (value>=0)
                {
                    this._callQueuesCount = value;
                }
                else
                {
                    this._callQueuesCount = 0;
                }

                this.RaisePropertyChanged("CallQueuesCount");
            }
        }

        /// <summary>
        /// The three preference subscriptions are filtered by token, so each handler only sees
        /// changes to its own named setting.
        /// </summary>
        public CCallQueues()
        {
            CMessengerManager.GENERICEVENT_CALLQUEUE.Receive(this, this.onCallQueueEvent);
            CMessengerManager.PREFERENCECHANGED.Receive(this, "DisplayCallQueues", this.onDisplayCallQueuesChanged);
            CMessengerManager.PREFERENCECHANGED.Receive(this, "DisplayCustomsInfosQueues", this.onDisplayCustomsInfosQueuesChanged);
            CMessengerManager.PREFERENCECHANGED.Receive(this, "DisplayExternalCallQueues", this.onDisplayExternalCallQueuesChanged);
            CMessengerManager.ACTIONCALL_INTERCEPT_CALLQUEUE.Receive(this, this.onInterceptCallQueue);
        }

        /// <summary>
        /// Queues are added in the configured position order and null entries are skipped;
        /// UpdateDisplay then rebuilds the list again, carrying over any waiting callers and
        /// publishing both filtered lists.
        /// </summary>
        internal void Init()
        {
            if (ViewModelLocator.Instance.Main.MyUser.PhoneQueues!=null)
            {
                foreach (CPhoneQueue phoneQueue in ViewModelLocator.Instance.Main.MyUser.PhoneQueues.OrderBy(u => u, new ReOrderCallQueues(ZenvoTec.CParameters.Instance.CallQueuesPosition.TypedValue)))
                {
                    if ((object)phoneQueue!=null)
                    {
                        this.AllCallQueues.Add(CPhoneQueueExtension.ToPhoneQueueExt(phoneQueue));
                    }
                }
            }

            UpdateDisplay();
        }

        private void createFakeContactForQueue(int number)
        {
            Random rand = new Random();
            CContactExt getFakeContact()
            {
                CContact result = (CContact)ViewModelLocator.Instance.Main.MyUser.Contact.Contact.Clone();
                result.Firstname = generateRandomWord();
                result.Lastname = generateRandomWord();
                result.Company = generateRandomWord();
                return new CContactExt(result, ViewModelLocator.Instance.Main.MyUser, null);
            }
            string generateRandomWord()
            {
                int stringlength = 7; //Length of string
                char[] charArray = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ".ToCharArray();
                string result = "";
                for (int i = 1; i <= stringlength; i++)
                {
                    int randomValue = rand.Next(0, charArray.Length - 1);
                    result += charArray[randomValue];
                }
                return result;
            }

            CPhoneQueueExt phonequeueext = this.AllCallQueues.FirstOrDefault(u => u.IsDisplay);
            string value1 = ViewModelLocator.Parameters.TimeColorQueueSupervision1.TypedValue;
            string value2 = ViewModelLocator.Parameters.TimeColorQueueSupervision2.TypedValue;
            for (int i=0; i< number; i++)
            {
                phonequeueext.WaitingContacts.Add(new CQueueWaitingContacts(value1, value2, false, phonequeueext.Options) { Contact=getFakeContact() });
            }
        }

        private void onExternalise(string phoneQueueGuid)
        {
            ViewModelLocator.Instance.Preferences.Queue.PhonesQueuesExt.FirstOrDefault(u => u.PhoneQueue.Guid == phoneQueueGuid).IsExternal = true;
            ViewModelLocator.Instance.Preferences.Queue.Command_SetExternal.Execute(null);
        }

        private void onInternalise(string phoneQueueGuid)
        {
            ViewModelLocator.Instance.Preferences.Queue.PhonesQueuesExt.FirstOrDefault(u => u.PhoneQueue.Guid == phoneQueueGuid).IsExternal = false;
            ViewModelLocator.Instance.Preferences.Queue.Command_SetExternal.Execute(null);
        }

        private void onInterceptCallQueue(NotificationMessage<string> obj)
        {
            this.onIntercept(obj.Content);
        }

        /// <summary>
        /// Runs the dial through TaskMonitor instead of awaiting it, so the command returns at
        /// once.
        /// </summary>
        private void onCallCallQueue(string Number)
        {
            TaskMonitor.Create(() => CActionCall.MakeCall.GoAsync(Number));
        }

        private void onIntercept(string connectionId)
        {
            TaskMonitor.Create(() => this.onInterceptAsync(connectionId));
        }

        /// <summary>
        /// A connection id that matches no waiting caller only produces the start and end traces. A
        /// match diverts the call from the queue's device to the user's monitored device.
        /// </summary>
        private async Task onInterceptAsync(string connectionId)
        {
            CLogger.Trace("Start: onInterceptAsync");
            CPhoneQueueExt callQueue = this.AllCallQueues.FirstOrDefault(u => u.WaitingContacts.Any(v => v.Connection.m_connectionId == connectionId));

            if ((object)callQueue!=null)
            {
                CLogger.Trace($"CallQueue !=null => {callQueue}");
                CQueueWaitingContacts waitingContact = callQueue.WaitingContacts.FirstOrDefault(u => u.Connection.m_connectionId == connectionId);
                if ((object)waitingContact!=null)
                {
                    CLogger.Trace($"waitingContact !=null => {waitingContact}");
                    await CActionCall.DivertCallFromQueue.GoAsync(connectionId, waitingContact.Connection.m_deviceNumber, ViewModelLocator.Instance.Main.MyUser.MonitoredDevice.Number);
                }

            }

            CLogger.Trace("End: onInterceptAsync");
        }

        /// <summary>
        /// An event for a device that matches no known queue is ignored. The alerter is updated
        /// before the waiting list.
        /// </summary>
        private void onCallQueueEvent(NotificationMessage<CGenericQueuedCCo> notification)
        {
            lock (_locker)
            {
                try
                {
                    CGenericQueuedCCo queuedCCo = notification.Content;
                    if (queuedCCo != null)
                    {
                        CGenericQueueConnection connection = queuedCCo.m_QueueConnections;
                        // Queues are matched by device number, not by Guid, because the event only
                        // carries the queue connection's device.
                        CPhoneQueueExt phoneQueue = this.AllCallQueues.FirstOrDefault(u => u.PhoneQueue.Device.Number == connection.m_deviceNumber);

                        if ((object)phoneQueue == null)
                        {
                            return;
                        }

                        CLogger.Debug($"avant sendAlerter connId={connection.m_connectionId} - state={connection.m_currentState}");
                        sendAlerter(queuedCCo, phoneQueue);
                        CLogger.Debug($"apres sendAlerter");

                        // Any state other than Connected means the caller has left the queue. The
                        // entry is only removed when the connection carries a user; otherwise it
                        // stays.
                        if (connection.m_currentState != EConnectionState.Connected)
                        {
                            if (connection.m_Users != null)
                            {
                                CQueueWaitingContacts result = phoneQueue.WaitingContacts.FirstOrDefault(u => connection.m_connectionId == u.Connection.m_connectionId);
                                if (result != null)
                                {
                                    result.Clear();
                                    // The removal is queued on the UI thread while the counter
                                    // drops at once, so CallQueuesCount can briefly differ from
                                    // the visible list.
                                    SimpleIoc.Default.GetInstance<ZenvoTec.Interfaces.IDispatcherHelper>().CheckBeginInvokeOnUiAsync(() => phoneQueue.WaitingContacts.Remove(result));
                                    this.CallQueuesCount--;
                                }
                            }
                        }
                        else if (queuedCCo.m_ccoState == ECCoState.Destination && connection.m_currentState == EConnectionState.Connected)
                        {
                            CContact user;
                            if ((user = connection.m_Users) != null)
                            {
                                CContactExt contactExt = new CContactExt(user, ViewModelLocator.Instance.Main.MyUser, null);
                                contactExt.CanCreateNewContact=false;
                                // A caller whose last name is just their public number, for
                                // example both "0123", is treated as unknown; any other last name
                                // marks the contact as known.
                                if (connection.m_Users.m_publicUserNumber == connection.m_Users.Lastname)
                                {
                                    contactExt.ItKnown = false;
                                }
                                else
                                {
                                    contactExt.ItKnown = true;
                                }

                                // Both colour thresholds are read here, before the dispatch, and
                                // the lambda captures these values.
                                string value1 = ViewModelLocator.Parameters.TimeColorQueueSupervision1.TypedValue;
                                string value2 = ViewModelLocator.Parameters.TimeColorQueueSupervision2.TypedValue;

                                SimpleIoc.Default.GetInstance<ZenvoTec.Interfaces.IDispatcherHelper>().CheckBeginInvokeOnUiAsync(() =>
                                       {
                                           // The lookup runs inside the UI callback, so a second
                                           // Connected event for the same connection updates the
                                           // existing entry instead of adding a duplicate.
                                           CQueueWaitingContacts waitingContact = phoneQueue.WaitingContacts.FirstOrDefault(u => u.Connection.m_connectionId == connection.m_connectionId);

                                           if (waitingContact == null)
                                           {
                                               waitingContact = new CQueueWaitingContacts(value1, value2, phoneQueue.IsDisplayCustomInfo, phoneQueue.Options);
                                               phoneQueue.WaitingContacts.Add(waitingContact);
                                               this.CallQueuesCount++;
                                           }

                                           waitingContact.Contact = contactExt;
                                           waitingContact.Connection = connection;

                                           // When popups are off and the queue is external,
                                           // callers are told to show the external queue view, so
                                           // a new caller is still seen.
                                           if (!ViewModelLocator.Parameters.DisplayAlerterInCallQueue.TypedValue && phoneQueue.IsExternal)
                                           {
                                               ZenvoTec.Messenger.CMessengerManager.ACTIVE_EXTERNALIZE_CALLQUEUES.Send();
                                           }
                                       }
                                   );
                            }
                        }
                    }

                    // This pause is taken while holding the lock, so queue events are processed at
                    // least 100 ms apart. The early return for an unknown queue skips it.
                    System.Threading.Thread.Sleep(100);
                }
                catch (Exception ex)
                {
                    // Errors are logged and not rethrown, so one bad event does not stop later
                    // ones from being handled.
                    CLogger.Error(ex, "CallQueueEvent ");
                }
            }
        }

        /// <summary>
        /// Does nothing unless popups are enabled in the parameters and the user has the TWS_ALT
        /// authorization.
        /// </summary>
        private void sendAlerter(CGenericQueuedCCo queuedCCo, CPhoneQueueExt phoneQueue)
        {
            CGenericQueueConnection connection = queuedCCo.m_QueueConnections;
            if (!ViewModelLocator.Parameters.DisplayAlerterInCallQueue.TypedValue)
            {
                return;
            }

            if (ViewModelLocator.Instance.Main.MyUser.Authorizations.TWS_ALT && phoneQueue != null)
            {
                IAlerterInformation result = new CAlerterInformation(ZenvoTec.Enums.EAlerterCallType.CallQueue)
                {
                    Title = Language.CallQueue + " : " + phoneQueue.Name,
                    ConnectionId = connection.m_connectionId,
                    Speaker = new CGenericUserExt()
                    {
                        GenericUser = connection.m_Users
                    },
                    LastSpeaker = new CGenericUserExt()
                    {
                        GenericUser = connection.genericForwardedUser ?? connection.genericLastRedirectedUser
                    },
                    DisplayButtons = "DivertCallFromQueue",
                    Connection = connection,
                    UserData = phoneQueue
                };
                // Queue colours override the popup's defaults only when they are not blank.
                if (!string.IsNullOrWhiteSpace(phoneQueue.Options.TitleColor))
                {
                    result.CurrentColor = phoneQueue.Options.TitleColor;
                }

                if (!string.IsNullOrWhiteSpace(phoneQueue.Options.Background))
                {
                    result.BackgroundColor = phoneQueue.Options.Background;
                }

                // These conditions match onCallQueueEvent, so the popup opens when an entry is
                // added and closes when it is removed. A connected call that is not at the
                // destination leaves the popup as it is.
                if (queuedCCo.m_ccoState == ECCoState.Destination && connection.m_currentState == EConnectionState.Connected)
                {
                    CMessengerManager.ALERTER_OPEN.Send(result);
                }
                else if (connection.m_currentState != EConnectionState.Connected)
                {
                    CMessengerManager.ALERTER_CLOSE.Send(result);
                }
            }
        }

        private void onDisplayCallQueuesChanged(NotificationMessage<CMiniParameter> notification)
        {
            CMiniParameter parameter = notification.Content;
            if ((object)parameter!=null)
            {
                // Every queue is set to hidden or shown according to whether its Guid appears in
                // the new value, so a queue missing from the value is hidden.
                this.AllCallQueues.Where(u => !parameter.Value.Contains(u.PhoneQueue.Guid)).ForEach(u => u.IsDisplay = false);
                this.AllCallQueues.Where(u => parameter.Value.Contains(u.PhoneQueue.Guid)).ForEach(u => u.IsDisplay = true);
                UpdateDisplay();
            }
        }

        private void onDisplayExternalCallQueuesChanged(NotificationMessage<CMiniParameter> notification)
        {
            CMiniParameter parameter = notification.Content;
            if ((object)parameter!=null)
            {
                // Same pattern as the display flags: listed Guids become external and all others
                // internal.
                this.AllCallQueues.Where(u => parameter.Value.Contains(u.PhoneQueue.Guid)).ForEach(u => u.IsExternal = true);
                this.AllCallQueues.Where(u => !parameter.Value.Contains(u.PhoneQueue.Guid)).ForEach(u => u.IsExternal = false);
                UpdateDisplay();
            }
        }

        private void onDisplayCustomsInfosQueuesChanged(NotificationMessage<CMiniParameter> notification)
        {
            CMiniParameter parameter = notification.Content;
            if ((object)parameter!=null)
            {
                // Listed Guids show custom info and all others hide it; the flag is read when a
                // new waiting entry is created.
                this.AllCallQueues.Where(u => parameter.Value.Contains(u.PhoneQueue.Guid)).ForEach(u => u.IsDisplayCustomInfo = true);
                this.AllCallQueues.Where(u => !parameter.Value.Contains(u.PhoneQueue.Guid)).ForEach(u => u.IsDisplayCustomInfo = false);
                UpdateDisplay();
            }
        }

        /// <summary>
        /// Waiting callers are saved by Guid before the list is cleared. Two queues with the same
        /// Guid make Dictionary.Add throw.
        /// </summary>
        public void UpdateDisplay()
        {
            Dictionary<string, ObservableCollection<CQueueWaitingContacts>> all = new Dictionary<string, ObservableCollection<CQueueWaitingContacts>>();
            foreach (CPhoneQueueExt queue in this.AllCallQueues)
            {
                all.Add(queue.PhoneQueue.Guid, queue.WaitingContacts);
            }

            this.AllCallQueues.Clear();

            // Fresh wrappers are built from the user's queue list, so a queue removed from that
            // list also loses its waiting callers.
            foreach (CPhoneQueue phoneQueue in ViewModelLocator.Instance.Main.MyUser.PhoneQueues.OrderBy(u => u, new ReOrderCallQueues(ZenvoTec.CParameters.Instance.CallQueuesPosition.TypedValue)))
            {
                this.AllCallQueues.Add(CPhoneQueueExtension.ToPhoneQueueExt(phoneQueue));
            }

            foreach (CPhoneQueueExt phoneQueue in this.AllCallQueues)
            {
                // A queue that was not in the list before the rebuild has no waiting callers to
                // carry over.
                if (all.TryGetValue(phoneQueue.PhoneQueue.Guid, out ObservableCollection<CQueueWaitingContacts> waitingContacts) && waitingContacts != null)
                {
                    phoneQueue.WaitingContacts.AddRange(waitingContacts);
                }
            }

            // Both filtered lists are rebuilt snapshots, so notifying them here is what makes
            // views re-read the new flags and membership.
            this.RaisePropertyChanged(()=>InternalCallQueues);
            this.RaisePropertyChanged(()=>ExternalCallQueues);
            // Publishes a fresh snapshot of the external queues.
            ZenvoTec.Messenger.CMessengerManager.EXTERNALIZE_CALLQUEUES.Send(this.ExternalCallQueues);
        }
    }
}
