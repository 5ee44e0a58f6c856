/*
 * Loader exported through MEF that, once Run is called, listens on messenger channels for opening,
 * refreshing and closing alerters and for showing or focusing a detached call-queue window. Each
 * handler marshals its work onto the UI thread through the IDispatcherHelper from SimpleIoc. An
 * alerter for an unanswered call is dropped when both call-queue display parameters are on and the
 * window showing that queue is already displayed; otherwise a CAlerterView wrapping the
 * information and the Alerter control type goes to CNotificationWindow. The detached PhoneQueues
 * window sits in one field shared by the externalize and activate handlers.
 */
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using System.Linq;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using QuabeNor;
using QuabeNor.Xaml;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Display;
using ZenvoTec.Enums;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;
using DradeNix;
using DaldaLia;
using DaldaLia.ViewModels.Conversation;

namespace TWS_Alerter
{
    [Export(typeof(ILoader))]
    public class AlerterLoader : ILoader
    {
        #region Private functions

        /// <summary>
        /// The detached call-queue window. It stays null until the first non-empty externalize
        /// message and returns to null when an empty collection arrives.
        /// </summary>
        PhoneQueues _externalWindowPhoneQueues = null;

        /// <summary>
        /// Messages are handled only after this registration. Close is empty, so these
        /// subscriptions stay in place.
        /// </summary>
        public void Run(object parameter)
        {
            CMessengerManager.ALERTER_OPEN.Receive(this, this.onOpen);
            CMessengerManager.ALERTER_REFRESH.Receive(this, this.onRefresh);
            CMessengerManager.ALERTER_CLOSE.Receive(this, this.onClose);
            CMessengerManager.EXTERNALIZE_CALLQUEUES.Receive(this, this.onExternalizeCallQueues);
            CMessengerManager.ACTIVE_EXTERNALIZE_CALLQUEUES.Receive(this, this.onActiveExternalizeCallQueues);
        }

        /// <summary>
        /// The string argument is ignored. The handler only restores and focuses an existing window
        /// and does nothing when none is held.
        /// </summary>
        private void onActiveExternalizeCallQueues(string obj)
        {
            SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
            {
                if (_externalWindowPhoneQueues != null)
                {
                    _externalWindowPhoneQueues.WindowState = WindowState.Normal;
                    _externalWindowPhoneQueues.Activate();
                }
            });
        }

        private void onExternalizeCallQueues(NotificationMessage<ObservableCollection<CPhoneQueueExt>> obj)
        {
            SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
            {
                ObservableCollection<CPhoneQueueExt> collections = obj.Content;
                // Null content leaves the window untouched. An empty collection closes it and
                // clears the field.
                if (collections != null)
                {
                    if (collections == null || collections.Count == 0)
                    {
                        _externalWindowPhoneQueues?.Close();
                        _externalWindowPhoneQueues = null;
                    }
                    else if (_externalWindowPhoneQueues == null || (!_externalWindowPhoneQueues.IsActive && !_externalWindowPhoneQueues.IsVisible))
                    {
                        // A new window replaces the stored one when none exists or the old one is
                        // neither active nor visible. An existing, shown window is only activated.
                        _externalWindowPhoneQueues = new PhoneQueues();
                        _externalWindowPhoneQueues.Show();
                    }
                    else
                    {
                        _externalWindowPhoneQueues.Activate();
                    }
                }
            });
        }

        /// <summary>
        /// Returns true when the window content shows call queues in either layout: the selected
        /// tab has command parameter "CALLQUEUES", or a visible Grid named MyDisplayCallQueues
        /// exists. Content that is not a FrameworkElement gives false.
        /// </summary>
        private bool isDisplayCallQueue(WindowBase windowBase)
        {
            FrameworkElement fe = windowBase.Content as FrameworkElement;
            if (fe != null)
            {
                // in case of taskpane mode
                if (fe.FindName("myTabControl") is MyTabControl myTabControlActive)
                {
                    MyTabItem myTabItem = myTabControlActive.LucHeader.FirstOrDefault((MyTabItem item) => item.IsSelected);
                    if (myTabItem.CommandParameter != null && myTabItem.CommandParameter.ToString() == "CALLQUEUES")
                    {
                        return true;
                    }
                }

                // In docked mode
                if (fe.FindName("MyDisplayCallQueues") is Grid MyDisplayCallQueues && MyDisplayCallQueues.IsVisible)
                {
                    return true;
                }
            }

            return false;
        }

        #endregion

        #region impl ILoader

        public void Close()
        {

        }

        #endregion

        #region MessageHandler

        /// <summary>
        /// Content is read on the UI thread, and null content is ignored.
        /// </summary>
        private void onOpen(NotificationMessage<IAlerterInformation> obj)
        {
            SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUiAsync(() =>
            {
                IAlerterInformation alerterInformation = obj.Content;
                if(alerterInformation != null)
                {
                    this.onOpenAlerter(alerterInformation);
                }
            });    
        }

        /// <summary>
        /// Opens the alerter unless it is suppressed. Suppression applies only to NOT_ANSWERED
        /// calls with both parameters on and a CPhoneQueueExt as UserData, when the window that
        /// shows that queue is currently displaying it.
        /// </summary>
        private void onOpenAlerter(IAlerterInformation alerterInformation)
        {
            try
            {
                // If item, the call wasn't answered
                if (alerterInformation.CallType == EAlerterCallType.NOT_ANSWERED && ViewModelLocator.Parameters.DisplayAlerterInCallQueue.TypedValue && ViewModelLocator.Parameters.DisplayAlerterInCallQueueInactiveWindow.TypedValue)
                {
                    // Any other UserData skips the checks and the alerter opens.
                    CPhoneQueueExt phoneQueue = alerterInformation.UserData as CPhoneQueueExt;
                    if (phoneQueue != null)
                    {
                        // External queues, outside smart attendant mode, are checked against the
                        // PhoneQueues window; all others against the MyCaller window, which must
                        // also show call queues. Windows are matched by type name.
                        if (phoneQueue.IsExternal && !ViewModelLocator.IsSmartAttendant)
                        {
                            foreach (Window window in Application.Current.Windows)
                            {
                                if (window.GetType().Name == "PhoneQueues")
                                {
                                    WindowBase windowBase = window as WindowBase;
                                    if (windowBase != null)
                                    {
                                        if (windowBase.IsDisplaying())
                                        {
                                            return;
                                        }
                                        // Only the first matching window counts: if it is not
                                        // displaying, the search stops and the alerter opens.
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            foreach (Window window in Application.Current.Windows)
                            {
                                if (window.GetType().Name == "MyCaller")
                                {
                                    WindowBase windowBase = window as WindowBase;
                                    if (windowBase != null)
                                    {
                                        bool isIsDisplaying = windowBase.IsDisplaying();
                                        bool isDisplayqueue = this.isDisplayCallQueue(windowBase);
                                        // Both must hold: a MyCaller window that is displaying but
                                        // shows another tab still lets the alerter open.
                                        if (isIsDisplaying && isDisplayqueue)
                                        {
                                            return;
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                // Open the alerter
                CNotificationWindow.Open(new QuabeNor.Xaml.CAlerterView(alerterInformation, typeof(Alerter)));
            }
            catch (Exception ex)
            {
                // Exceptions while deciding or opening are logged and swallowed, so no alerter
                // appears for that message.
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Builds the view the same way as opening and passes it to CNotificationWindow.Refresh,
        /// with no suppression check.
        /// </summary>
        private void onRefresh(NotificationMessage<IAlerterInformation> obj)
        {
            SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUiAsync(() =>
            {
                IAlerterInformation alerterInformation = obj.Content;
                if (alerterInformation != null)
                {
                    CNotificationWindow.Refresh(new QuabeNor.Xaml.CAlerterView(alerterInformation, typeof(Alerter)));
                }
            });
        }

        /// <summary>
        /// Only CAlerterInformation content is handled. The key is ConnectionId, or CcoId when
        /// ConnectionId is null, passed with the ALERTER notification type.
        /// </summary>
        private void onClose(NotificationMessage<IAlerterInformation> obj)
        {
            SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUiAsync(() =>
            {
                CAlerterInformation alerterInformation = obj.Content as CAlerterInformation;
                if (alerterInformation != null)
                {
                    CNotificationWindow.Close(alerterInformation.ConnectionId ?? alerterInformation.CcoId, ENotificationType.ALERTER);
                }
            });
        }

        #endregion
    }
}
