/*
 * Shows a callback prompt for incoming ringing calls and schedules the callback the user picks.
 * Two static dictionaries keyed by person guid hold pending callbacks. One holds callbacks timed
 * in minutes and fired by a dispatcher timer; the other holds callbacks waiting for the contact to
 * come online or ring, fed by presence and supervision events. Each pending entry is handed to
 * NotificationRecall.Open when its trigger occurs. Accepting replaces any earlier pending entry
 * for the same person.
 */
using Telvirex.TWS.GenericClass;
using Sharpnado.Tasks;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using QuabeNor;
using QuabeNor.Tools;
using RaldaNo;
using DorsaLix;
using TWS_Manager;
using ZenvoTec;
using ZenvoTec.Enums;
using ZenvoTec.Extensions;
using DradeNix;
using DaldaLia;

namespace TWS_Notification
{
    public partial class NotificationCallBack : NotificationControl
    {
        #region Static functions

        /// <summary>
        /// Holds pending callbacks that wait on a timer, keyed by person guid; each entry owns its
        /// running timer, which is stopped when the entry is removed.
        /// </summary>
        private static Dictionary<string, CWaiterCallBack> _waitingContactByTime = new Dictionary<string, CWaiterCallBack>();

        /// <summary>
        /// Holds pending callbacks that wait for presence or an incoming ring, keyed by person
        /// guid, with no timer.
        /// </summary>
        private static Dictionary<string, CWaiterCallBack> _waitingContactByPresence = new Dictionary<string, CWaiterCallBack>();

        internal static bool Open(CGenericCCo[] genericCCos)
        {
            // A ringing received call qualifies when its end time is at most five seconds after
            // its start, or its start is unset. Its first user must also have a null number or one
            // not starting with "*" or "#". For example, a start at 0 s and an end at 4 s
            // qualifies, but an end at 6 s does not.
            CGenericCCo result = genericCCos.FirstOrDefault(u => u.m_Connections.Any(v => v.m_connectionDirection == EConnectionDirection.Received && v.m_currentState == EConnectionState.Ringing 
                && (v.m_timeStart1.AddSeconds(5) >= v.m_timeEnd || v.m_timeStart1 == DateTime.MinValue) && v.m_Users.Length > 0 && v.m_Users[0] != null && (v.m_Users[0].m_publicUserNumber == null || (!v.m_Users[0].m_publicUserNumber.StartsWith("*") && !v.m_Users[0].m_publicUserNumber.StartsWith("#")))));
            if (result != null)
            {
                Open(result);
                return true;
            }
            else
            {
                // Without a qualifying call, only CCos whose first connection failed transmission
                // drop that person's pending callbacks.
                foreach(CGenericCCo genericCCo in genericCCos)
                {
                    if (genericCCo.m_Connections[0].m_currentState == EConnectionState.TransmissionFailed)
                    {
                        Remove(genericCCo);
                    }
                }

                return false;
            }
        }

        internal static void Open(CGenericCCo genericCCo)
            => CNotificationWindow.Open(new NotificationCallBack(genericCCo.m_ccoId, genericCCo));

        internal static void Open(CGenericPresence presence)
        {
            // Fires only a presence-waiting entry, and only when a status presence reports
            // "ONLINE"; the entry is then removed so it fires once.
            if (_waitingContactByPresence.ContainsKey(presence.ContactGuid) && presence.PresenceType == EPresenceType.STATUS && presence.StatusBusy == "ONLINE")
            {
                onOpenNotificationForMakeCall(_waitingContactByPresence[presence.ContactGuid]);
                _waitingContactByPresence.Remove(presence.ContactGuid);
            }
        }

        internal static void Open(CGenericConnectionSupervision supervision)
        {
            if (supervision.m_Users != null && supervision.m_Users.Length > 0 && supervision.m_Users[0] != null)
            {
                string phone = supervision.m_Users[0].m_publicUserNumber;
                // Matches by phone number rather than guid, taking the first pending presence
                // entry with that number; a ringing state for that number triggers the recall.
                var callback = _waitingContactByPresence.FirstOrDefault(u => u.Value.Phone == phone).Value;
                if (callback != null && supervision.m_currentState == EConnectionState.Ringing)
                {
                    onOpenNotificationForMakeCall(callback);
                    _waitingContactByPresence.Remove(callback.Guid);
                }
            }
        }

        internal static void Remove(CGenericCCo result)
        {
            // Resolves the person guid of the first user on the first connection; with no users,
            // the empty string makes remove do nothing.
            remove(result.m_Connections[0].m_Users != null && result.m_Connections[0].m_Users.Length > 0 ? ((CContact)result.m_Connections[0].m_Users[0])?.PersonGuid : string.Empty);
        }

        private static void remove(string guid)
        {
            // Blank guids are ignored; otherwise both dictionaries are cleared for that person,
            // stopping the timer first so it cannot tick after removal.
            if (!string.IsNullOrWhiteSpace(guid))
            {
                if (_waitingContactByTime.ContainsKey(guid))
                {
                    _waitingContactByTime[guid].Timer.Stop();
                    _waitingContactByTime.Remove(guid);
                }

                if (_waitingContactByPresence.ContainsKey(guid))
                {
                    _waitingContactByPresence.Remove(guid);
                }
            }
        }

        private static void onTimerTickForMakeCall(object sender, EventArgs e)
        {
            // The timer's UserData carries the person guid set in acceptClick, and the timer is
            // stopped so each one ticks only once.
            MyDispatcherTimer timer = sender as MyDispatcherTimer;
            if (timer != null)
            {
                timer.Stop();
                string guid = (string)timer.UserData;
                if (_waitingContactByTime.ContainsKey(guid))
                {
                    onOpenNotificationForMakeCall(_waitingContactByTime[guid]);
                    _waitingContactByPresence.Remove(guid);
                }
            }
        }

        private static void onOpenNotificationForMakeCall(CWaiterCallBack callBack)
        {
            NotificationRecall.Open(callBack);
        }

        #endregion Static functions

        #region NotificationToaster interface implementation

        public override int OpeningTime => 20;

        public override bool CanManualClose => false;

        public override DradeNix.ENotificationType NotificationType => DradeNix.ENotificationType.CALLBACK;

        #endregion NotificationToaster interface implementation

        #region Propertys

        private CCallBackChoice _callBackChoice;

        private ObservableCollection<CCallBackChoice> _callBackChoices;

        private CGenericConnection _connection;

        private CContactExt _contactExt;

        public ObservableCollection<CCallBackChoice> CallBackChoices
        {
            get => _callBackChoices;
            set { _callBackChoices = value; RaisePropertyChanged("CallBackChoices"); }
        }

        public CCallBackChoice CallBackChoice
        {
            get => _callBackChoice;
            set { _callBackChoice = value; RaisePropertyChanged("CallBackChoice"); }
        }

        public string Display => _contactExt.DisplayName;

        #endregion Propertys

        #region Constructors

        /// <summary>
        /// Takes the first connection and its first user as the caller, so both must exist and the
        /// user must be a CContact. Choices load in the background, so CallBackChoices stays null
        /// until getCallBackChoices finishes.
        /// </summary>
        public NotificationCallBack(string id, CGenericCCo genericCCo) : base(id, 30)
        {
            Height = 120;

            _connection = genericCCo.m_Connections[0];
            _contactExt = ((CContact)_connection.m_Users[0]).ToContactExt(ViewModelLocator.CurrentUser);

            InitializeComponent();

            TaskMonitor.Create(getCallBackChoices);
        }

        #endregion Constructors

        #region Events

        private void myListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MyListBox listbox = sender as MyListBox;
            if (listbox != null)
            {
                object removed = null;
                object added = null;

                if (e.RemovedItems.Count > 0)
                    removed = e.RemovedItems[0];
                if (e.AddedItems.Count > 0)
                    added = e.AddedItems[0];

                CCallBackChoice added2 = added as CCallBackChoice;
                // A zero-minute choice that is not the availability option can't stay selected:
                // the previous selection, or the first choice when there was none, is restored.
                if (added2 != null && added2.Time == 0 && !added2.isAvailable)
                {
                    if (removed == null)
                        removed = CallBackChoices[0];
                    listbox.SelectedItem = removed;
                }
            }
        }

        private async Task getCallBackChoices()
        {
            bool isUser = ((CContact)_connection.m_Users[0]).IsUser;
            CContactExt user = await CTwsManager.PeopleManager.GetPersonAsync(((CContact)_connection.m_Users[0]).PersonGuid, false);
            bool isKnown = user != null;
            // isBusy becomes true when the caller's status presence is neither "ONLINE" nor
            // "OFFLINE". Failing that, it is true when a known person's supervision state is
            // CONNECTED.
            bool isBusy = false;
            CPresenceInfo presence = ((CContact)_connection.m_Users[0]).Presences.FirstOrDefault(u => u.Type == EPresenceType.STATUS);
            if (presence != null && presence.StatusBusy != "ONLINE" && presence.StatusBusy != "OFFLINE")
                isBusy = true;
            if (user != null && !isBusy)
                isBusy = user.CurrentSupervisionState?.State == ESupervisionsStates.CONNECTED;
            // The choice list depends on one flag, which needs the caller to be a user, known to
            // the people manager and busy; the first choice becomes the default.
            CallBackChoices = CCallBackChoice.GetChoices(isUser && isKnown && isBusy).ToObservableCollection();
            CallBackChoice = CallBackChoices[0];
        }

        private void refuseClick(object sender, RoutedEventArgs e)
        {
            // Declining also cancels any callback already pending for this person.
            remove(_contactExt.Contact.PersonGuid);
            Close();
        }
        private void acceptClick(object sender, RoutedEventArgs e)
        {
            CWaiterCallBack waiterCallBack = new CWaiterCallBack { Guid = _contactExt.Contact.PersonGuid, Name = _contactExt.DisplayName, Phone = _connection.m_Users[0].m_publicUserNumber };

            // Any earlier pending entry for the same person is dropped first, so the Add calls
            // below cannot hit a duplicate key and only the latest choice survives.
            if (_waitingContactByTime.ContainsKey(waiterCallBack.Guid))
            {
                _waitingContactByTime[waiterCallBack.Guid].Timer?.Stop();
                _waitingContactByTime.Remove(waiterCallBack.Guid);
            }

            if (_waitingContactByPresence.ContainsKey(waiterCallBack.Guid))
            {
                _waitingContactByPresence.Remove(waiterCallBack.Guid);
            }

            // An availability choice waits for presence or a ring. Otherwise a timer of
            // CallBackChoice.Time minutes is started; for example, 15 gives a 15-minute interval.
            if (CallBackChoice.isAvailable)
            {
                _waitingContactByPresence.Add(waiterCallBack.Guid, waiterCallBack);
            }
            else
            {
                waiterCallBack.Timer = new MyDispatcherTimer()
                {
                    Interval = TimeSpan.FromMinutes(CallBackChoice.Time),
                    UserData = waiterCallBack.Guid
                };
                waiterCallBack.Timer.Tick += onTimerTickForMakeCall;
                _waitingContactByTime.Add(waiterCallBack.Guid, waiterCallBack);
                waiterCallBack.Timer.Start();
            }

            Close();
        }

        #endregion Events

    }
}
