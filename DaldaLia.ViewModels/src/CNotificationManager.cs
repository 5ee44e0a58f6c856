/*
 * Keeps an in-memory map of one user's notifications, keyed by NotifGuid, in step with the server
 * and the messenger. Entries arrive in two ways: from the DOCUMENT_ADD_NOTIFICATION message, which
 * filters them and may open a popup, and from GetAsync, which loads the server list. They leave
 * through the DOCUMENT_READ_NOTIFICATION message or after the server acknowledges ReadNotification
 * or ReadNotifications. Every removal goes through removeNotification, which announces it on
 * DOCUMENT_REMOVE_NOTIFICATION, and each change raises CountChatNotification.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq;
using System.Threading.Tasks;
using RaldaNo;
using DorsaLix;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;
using BrideNor;

namespace DaldaLia.ViewModels
{
    public class CNotificationManager : ViewModelBase
    {
        private readonly CUser _myUser;
        private double _percentProgress;
        private string _infoProgress;

        public System.Collections.Generic.Dictionary<string, CNotification> AllNotifications => _allNotifications;

        /// <summary>
        /// Returns 0 whenever chat is not authorized, else counts entries of type eNewTask,
        /// eNewEvent or eInvitation. The filter matters because GetAsync stores server items
        /// without validNotification, so three stored items of which one has another type give 2.
        /// </summary>
        public int CountChatNotification => !ViewModelLocator.Instance.Preferences.Parameters.AuthorizeChat.TypedValue
            ? 0
            : _allNotifications.Count(u =>
                u.Value.ActionType == EActionType.eNewTask ||
                u.Value.ActionType == EActionType.eNewEvent ||
                u.Value.ActionType == EActionType.eInvitation
            );

        public double PercentProgress
        {
            get => _percentProgress;
            set
            {
                _percentProgress = value;
                RaisePropertyChanged(nameof(PercentProgress));
            }
        }

        public string InfoProgress
        { get => _infoProgress;
            set
            {
                _infoProgress = value;
                RaisePropertyChanged(nameof(InfoProgress));
            }
        }

        /// <summary>
        /// Add throws on a key already present, which is why GetAsync removes an entry before
        /// adding it.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, CNotification> _allNotifications = new System.Collections.Generic.Dictionary<string, CNotification>();

        public CNotificationManager(CUser user)
        {
            _myUser = user;

            // The add and read handlers are registered once, when the manager is constructed.
            CMessengerManager.DOCUMENT_ADD_NOTIFICATION.Receive(this, onReceiveNotification);
            CMessengerManager.DOCUMENT_READ_NOTIFICATION.Receive(this, onReadNotification);
        }

        /// <summary>
        /// Rejects anything owned by the current user. Otherwise it accepts a new task, a new
        /// event, or an invitation whose Summary equals "($invitation)" exactly; any other
        /// invitation or action type is rejected.
        /// </summary>
        private bool validNotification(CNotification notification)
        {
            if (notification.OwnerGuid == ViewModelLocator.CurrentUser.Contact.Guid)
            {
                return false;
            }

            if (notification.ActionType == EActionType.eNewTask)
            {
                return true;
            }
            else if (notification.ActionType == EActionType.eNewEvent)
            {
                return true;
            }
            else if (notification.ActionType == EActionType.eInvitation && notification.Summary == "($invitation)")
            {
                return true;
            }

            return false;
        }

        private void onReceiveNotification(NotificationMessage<CNotification> obj)
        {
            // Filters on the UI thread, awaits the contact lookup for ToGuid, then dispatches
            // again so the dictionary and groups change on the UI thread. Exceptions from the
            // filter and the lookup are logged by the catch below.
            SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(async () =>
            {
                try
                {
                    var notification = obj.Content;
                    if (notification != null && validNotification(notification))
                    {
                        var contact = await CWebServicesManager.Instance.User.TWS_GetPersonAsync(ViewModelLocator.CurrentUser.Token.Guid, notification.ToGuid, false);

                        SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
                        {
                            bool isVisible = SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckVisibleWindow("VelneVo");
                            CLogger.Trace($@"VelneVo isVisible:{isVisible}");

                            // A NotifGuid already stored makes Add throw here, before any popup is
                            // sent.
                            _allNotifications.Add(notification.NotifGuid, notification);
                            update();

                            // A popup is sent unless the user is viewing this group and the
                            // VelneVo window is visible. For example, with CurrentGroup.Guid equal
                            // to ToGuid but the window hidden, the matching group still gets the
                            // notification and the popup opens.
                            if (ViewModelLocator.Instance.Main.Prattle.CurrentGroup.Guid != notification.ToGuid || !isVisible)
                            {
                                var group = ViewModelLocator.Instance.Main.Prattle.MyGroups.FirstOrDefault(u => u.Guid == notification.ToGuid);
                                if (group != null)
                                {
                                    group.AddNotification(notification);
                                }

                                CNotificationExt notificationTEmp = CNotificationExt.Instanciate(notification);
                                // The popup carries the contact looked up for ToGuid.
                                notificationTEmp.UserData = contact;
                                ((CMessenger<System.Object>)CMessengerManager.OPEN_POPUP).Send(notificationTEmp);
                            }
                        });
                    }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                }
            });
        }

        public System.Collections.Generic.IEnumerable<CNotification> GetNotifications(string ToGuid)
        {
            // A lazy LINQ query: it reads the dictionary when enumerated, not when called.
            return _allNotifications.Where(u => u.Value.ToGuid == ToGuid).Select(u => u.Value);
        }

        public System.Collections.Generic.IEnumerable<string> GetNotificationGuidsForDocument(string RootDocGuid)
        {
            return _allNotifications.Where(u => u.Value.RootDoc == RootDocGuid).Select(u => u.Value.NotifGuid);
        }

        public async Task GetAsync()
        {
            try
            {
                var lst = await CWebServicesManager.Instance.User.TWS_GetNotificationViewsAsync(_myUser.Token.Guid);
                if (lst != null)
                {
                    foreach (var item in lst)
                    {
                        // Each server item replaces any local entry with the same NotifGuid. The
                        // old one is announced on DOCUMENT_REMOVE_NOTIFICATION, then the new one
                        // is stored unfiltered. A null list leaves the map unchanged.
                        removeNotification(item.NotifGuid);

                        _allNotifications.Add(item.NotifGuid, item);
                        update();
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private void onReadNotification(NotificationMessage<string> obj)
        {
            removeNotification(obj.Content);
        }

        /// <summary>
        /// async void: a failed acknowledgement is logged here, and the local entry is then
        /// kept.
        /// </summary>
        public async void ReadNotification(string notificationGuid)
        {
            try
            {
                await CWebServicesManager.Instance.User.TWS_AcknowledgeNotificationsAsync(_myUser.Token.Guid, new[] { notificationGuid });

                removeNotification(notificationGuid);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        public async void ReadNotifications(System.Collections.Generic.IEnumerable<string> notificationGuids)
        {
            try
            {
                // All GUIDs, nulls included, go to the server in one call. Only after it returns
                // are the non-null ones removed locally, since ContainsKey throws on a null key; a
                // failed call removes nothing.
                await CWebServicesManager.Instance.User.TWS_AcknowledgeNotificationsAsync(_myUser.Token.Guid, notificationGuids.ToArray());

                foreach (var item in notificationGuids.Where(u => u != null))
                {
                    removeNotification(item);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Unknown GUIDs are ignored. For a known one, the removal is announced with the
        /// notification and its ToGuid before the entry is deleted, and then the count is
        /// refreshed.
        /// </summary>
        private void removeNotification(string notificationGuid)
        {
            if (_allNotifications.ContainsKey(notificationGuid))
            {
                CMessengerManager.DOCUMENT_REMOVE_NOTIFICATION.Send(_allNotifications[notificationGuid], _allNotifications[notificationGuid].ToGuid);
                _allNotifications.Remove(notificationGuid);
                update();
            }
        }

        private void update()
        {
            // Only the count is announced; AllNotifications raises no change event.
            RaisePropertyChanged(nameof(CountChatNotification));
        }
    }
}
