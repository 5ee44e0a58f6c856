/*
 * Loader exported through MEF that turns messenger traffic into popups. Run subscribes to the
 * OPEN_POPUP and GENERICEVENT_CALL channels, and every incoming message is handled on the UI
 * thread. The content type decides whether a chat, supervision, presence or generic message
 * toaster is opened or closed, or whether the callback feature shows or recalls. Presence and
 * supervision toasters first look people up asynchronously through the people manager, so they
 * appear after the handler returns. Settings in ViewModelLocator.Parameters gate the presence
 * toasts and all callback handling.
 */
using Telvirex.TWS.GenericClass;
using GalaSoft.MvvmLight.Messaging;
using Sharpnado.Tasks;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using QuabeNor;
using QuabeNor.Extensions;
using RaldaNo;
using DorsaLix;
using TWS_Logger;
using TWS_Manager;
using ZenvoTec;
using ZenvoTec.Enums;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;
using DradeNix;
using DaldaLia;

namespace TWS_Notification
{
    [Export(typeof(ILoader))]
    public class NotificationLoader : ILoader
    {
        public void Close()
        {

        }

        public void Run(object parameter)
        {
            // Both channels use onOpenPopup; the compiler picks the overload whose message type
            // matches each channel's handler signature.
            CMessengerManager.OPEN_POPUP.Receive(this, onOpenPopup);
            CMessengerManager.GENERICEVENT_CALL.Receive(this, onOpenPopup);
        }

        private void onOpenPopup(NotificationMessage<CGenericCCo[]> obj)
        {
            Application.Current.ExecOnUiThread
                          (() =>
                {
                    // Null content is dropped; only a non-null array reaches the callback.
                    CGenericCCo[] result = obj.Content;
                    if (result != null)
                    {
                        openCallback(result);
                    }
                });
        }

        private void onOpenPopup(NotificationMessage<object> obj)
        {
            // This code must be absolutely executed on from UI thread
            Application.Current.ExecOnUiThread
                          (() =>
                          {
                              object result = obj.Content;

                              // Branches are tried in order and only the first match runs. A
                              // presence starts its toast lookup in the background and also goes
                              // to the callback, while an array or a bare supervision object only
                              // goes to the callback.
                              if (result is CGenericPresence presence)
                              {
                                  TaskMonitor.Create(() => openNotificationPresenceAsync(presence));
                                  openCallback(presence);
                              }
                              else if (obj.Content is CNotification notification && notification.ActionType == EActionType.CHAT)
                              {
                                  // CHAT, MESSAGE and CHANGEPRESENCE notifications all open a
                                  // NotificationChat; other action types fall through to the later
                                  // checks.
                                  CNotificationWindow.Open(new NotificationChat(notification));
                              }
                              else if (obj.Content is CNotification notification1 && notification1.ActionType == EActionType.MESSAGE)
                              {
                                  CNotificationWindow.Open(new NotificationChat(notification1));
                              }
                              else if (obj.Content is CNotification notification2 && notification2.ActionType == EActionType.CHANGEPRESENCE)
                              {
                                  CNotificationWindow.Open(new NotificationChat(notification2));
                              }
                              else if (obj.Content is NotificationMessage<CGenericConnectionSupervision> notSupervision)
                              {
                                  // Only the OFFER state opens a supervision toaster; every other
                                  // state closes the one opened for the same connection and
                                  // device.
                                  if (notSupervision.Content.m_currentState == EConnectionState.OFFER)
                                  {
                                      TaskMonitor.Create(() => openNotificationSupervisionAsync(notSupervision.Content));
                                  }
                                  else
                                  {
                                      closeNotificationSupervision(notSupervision.Content);
                                  }
                              }
                              else if (result is CGenericCCo[] cCoResult)
                              {
                                  openCallback(cCoResult);
                              }
                              else if (result is CGenericConnectionSupervision connectionSupervision)
                              {
                                  openCallback(connectionSupervision);
                              }
                              else if (result is CNotificationGeneric notificationGeneric)
                              {
                                  CNotificationWindow.Open(new NotificationMessage(notificationGeneric));
                              }
                          });
        }

        private void closeNotificationSupervision(CGenericConnectionSupervision notSupervision)
        {
            // The id is built the same way as in openNotificationSupervisionAsync and must stay in
            // step with it for the close to find the toaster.
            CNotificationWindow.Close(notSupervision.m_connectionId + notSupervision.m_deviceNumber, DradeNix.ENotificationType.Supervision);
        }

        private async Task openNotificationSupervisionAsync(CGenericConnectionSupervision notSupervision)
        {
            // Contact and sender come from the first user's Guid and PersonGuid. Without a usable
            // first user the toaster still opens, with both set to null.
            if (notSupervision.m_Users != null && notSupervision.m_Users.Length > 0 && notSupervision.m_Users[0] != null)
            {
                var id = notSupervision.m_connectionId + notSupervision.m_deviceNumber;
                var contact = await CTwsManager.PeopleManager.GetPersonAsync(notSupervision.m_Users[0].Guid, false);
                var sender = await CTwsManager.PeopleManager.GetPersonAsync(notSupervision.m_Users[0].PersonGuid, false);
                CNotificationWindow.Open(new NotificationSupervision(id, contact, sender, notSupervision));
            }
            else
            {
                CLogger.Debug($"CallSupervision Event contact is null");
                CNotificationWindow.Open(new NotificationSupervision(notSupervision.m_connectionId + notSupervision.m_deviceNumber, null, null, notSupervision));
            }
        }

        private async Task openNotificationPresenceAsync(CGenericPresence presence)
        {
            // Two gates apply: the presence setting must enable this busy status, and the type
            // must be NETWORK. After that, changes to the current user's own contact are ignored.
            if (getNotificationPresences(presence.StatusBusy) && presence.PresenceType == EPresenceType.NETWORK)
            {
                if (presence.ContactGuid == ViewModelLocator.CurrentUser.Contact.Contact.PersonGuid)
                {
                    return;
                }
                CNotificationWindow.Open(new NotificationPresence(await CTwsManager.PeopleManager.GetPersonAsync(presence.ContactGuid, false), presence));
            }
        }

        private bool getNotificationPresences(string presenceName)
        {
            // The setting is a ';'-separated list of name:bool entries. For example, with
            // "busy:true;away:false" and StatusBusy "Busy", the lowered name "busy" matches
            // "busy:true" and TryParse yields true.
            var notificationPresenceKeys = ViewModelLocator.Parameters.NotificationPresences.TypedValue.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            // Matching is a substring test against the lowercased name, so entries must be in
            // lower case, and the first entry containing the name wins.
            var key = notificationPresenceKeys.FirstOrDefault(u => u.Contains(presenceName.ToLower()));
            if (!string.IsNullOrWhiteSpace(key))
            {
                string[] values = key.Split(':');

                if (bool.TryParse(values[1], out var result))
                {
                    return result;
                }
            }

            // No matching entry, or a value that does not parse, counts as disabled.
            return false;
        }

        private void openCallback(CGenericCCo[] genericCCos)
        {
            if (ViewModelLocator.Parameters.ActivateCallBack.TypedValue)
            {
                // When the callback toaster does not open, the same contacts go to
                // NotificationRecall instead.
                bool open = NotificationCallBack.Open(genericCCos);
                if (!open)
                {
                    NotificationRecall.Call(genericCCos);
                }
            }
        }

        private void openCallback(CGenericPresence presence)
        {
            if (ViewModelLocator.Parameters.ActivateCallBack.TypedValue)
            {
                // The return value of Open is ignored here; presence and supervision have no
                // recall fallback.
                NotificationCallBack.Open(presence);
            }

        }

        private void openCallback(CGenericConnectionSupervision supervision)
        {
            if (ViewModelLocator.Parameters.ActivateCallBack.TypedValue)
            {
                NotificationCallBack.Open(supervision);
            }
        }
    }
}
