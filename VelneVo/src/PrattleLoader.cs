/*
 * Opens the application's windows in response to messenger notifications and handles remote
 * assistance requests. Run either opens the main view at once on the UI thread, or registers six
 * handlers. Those handlers open or reuse the main view, per-group conversation windows and a
 * remote session window. Each window field holds at most one live instance and is cleared when
 * that window closes, so the next message creates a new one. The assistance handler asks the user,
 * starts or reuses a session URL, sends it back through SignalRManager and shows a popup whose
 * Close button ends the session. Closing the main view opened by open shuts the whole application
 * down.
 */
using QuabeNor.Xaml;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.Wpf;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Threading;
using System.Windows;
using IxlaTec.Camera;
using QuabeNor;
using IxlaTec;
using TWS_Localizing.Languages;
using TWS_Logger;
using TWS_Manager;
using ZenvoTec;
using ZenvoTec.Enums;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;
using DradeNix;
using DaldaLia;
using DorsaLix;
using System.IO;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.CommandWpf;

namespace VelneVo
{
    /// <summary>
    /// The MEF export lets a composition container supply this class wherever an ILoader is
    /// imported.
    /// </summary>
    [Export(typeof(ILoader))]
    public class PrattleLoader : ILoader
    {
        /// <summary>
        /// The single main view. It is null until first opened. The messenger path only clears it
        /// on close, while the open path also shuts the application down.
        /// </summary>
        private MyView _myView;
        /// <summary>
        /// Held around each window close in _myView_Closed.
        /// </summary>
        private static readonly object _locker = new object();
        /// <summary>
        /// Static one-slot semaphore shared by all loader instances, so only one remote access
        /// prompt is handled at a time; onSendRemoteUrl waits up to five seconds for it.
        /// </summary>
        private static SemaphoreSlim _semaphoreSlim = new SemaphoreSlim(1, 1);
        /// <summary>
        /// The one remote session window, or null once its Closed event has fired.
        /// </summary>
        private RemoteSession _myRemoteSession;
        /// <summary>
        /// notification pop up used to display message after connexion is established
        /// </summary>
        private CNotificationGeneric PopupEstablished;
        /*
        Closes this instance.
        */
        public void Close()
        {
        }
        /// <summary>
        /// Runs the specified parameter.
        /// recupere l'instance IsVisio pour la connaitre son resultat en dehors de l'asynchrone sinon on obtient null dessus
        /// </summary>
        /// <param name="parameter">true to open the main view directly.</param>
        public void Run(object parameter)
        {
            // Only a boxed true takes this path; false, null or any other type falls through to
            // the messenger registrations.
            if (parameter is bool && (bool)parameter)
            {
                // Windows are created on the UI thread through the dispatcher helper; returning
                // here means none of the messenger handlers below get registered.
                SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() => open());
                return;
            }
            // Each registration uses this instance as recipient and routes one message type to one
            // handler below.
            CMessengerManager.PRATTLEWINDOW_OPEN.Receive(this, onOpen);
            CMessengerManager.CONVERSATIONWINDOW_OPEN.Receive(this, onOpenConversation);
            CMessengerManager.PRATTLEWINDOW_OPEN_VIDEO.Receive(this, onOpenVideo);
            CMessengerManager.REMOTEWINDOW_OPEN.Receive(this, onRemoteOpen);
            CMessengerManager.SENDREMOTEURL.Receive(this, onSendRemoteUrl);
            CMessengerManager.REMOTE_CLOSE.Receive(this, onRemoteClose);
            // The WebView2 check and update runs only on the messenger path, after the handlers
            // are registered.
            CheckWebView2.Instance.CheckAndUpdate();
            VideoConference videoConference = SimpleIoc.Default.GetInstance<IVideoConference>() as VideoConference;
        }

        /// <summary>
        /// remote access from Assistant with Client receiving info about server
        /// </summary>
        /// <param name="obj"></param>
        private void onRemoteOpen(NotificationMessage<object> obj)
        {
            // Window work is marshalled to the UI thread, since messages may arrive on any thread.
            SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
            {
                if (_myRemoteSession == null)
                {
                    // The message content is read only when no session exists, so later messages
                    // with different content reuse the existing window unchanged.
                    _myRemoteSession = new RemoteSession(((GenericMessage<object>)obj).Content.ToString());
                    // Clearing the field on close makes the next message build a fresh session
                    // window.
                    _myRemoteSession.Closed += (s, e) => _myRemoteSession = null;
                }
                if (!_myRemoteSession.IsVisible)
                {
                    _myRemoteSession.Show();
                }
                // Restore and Activate run even when the window is already visible, so a repeated
                // message brings it forward.
                _myRemoteSession.Restore();
                _myRemoteSession.Activate();
            });
        }

        /// <summary>
        /// conversation MyConversation sur un CCollabGroup
        /// ouvre MyConversation a partir de PrattleView sur click person, ou a partir de ConversationView sur chat click
        /// ouvre MyConversation a partir de MyView sur click person from updated List
        /// </summary>
        /// <param name="obj">CollabGroup demanded, or array of CollabGroup, video flag and room name</param>
        private void onOpenConversation(NotificationMessage<object> obj)
        {
            // Defaults for a bare CCollabGroup: video on and no room name.
            CCollabGroup collabGroup = null;
            bool activateVideo = true;
            string roomName = null;
            if (((GenericMessage<object>)obj).Content is CCollabGroup)
            {
                collabGroup = ((GenericMessage<object>)obj).Content as CCollabGroup;
            }
            else if (((GenericMessage<object>)obj).Content is object[])
            {
                object[] param = ((GenericMessage<object>)obj).Content as object[];
                // Arrays shorter than two are ignored, which leaves collabGroup null so nothing
                // opens. For example, { group, false } opens without video and a null room, and {
                // group, true, "r" } also passes room "r".
                if (param.Length >= 2)
                {
                    collabGroup = param[0] as CCollabGroup;
                    activateVideo = (bool)param[1];
                    roomName = param.Length > 2 ? (string)param[2] : null;
                }
            }
            if (collabGroup != null)
            {
                // A new window opens only when CurrentGroups has no tuple whose first item's
                // string equals the group's Guid; comparing the FirstOrDefault result to default
                // detects that no-match case.
                if (PrattleLocator.Instance.PrattleViewModel.CurrentGroups.FirstOrDefault(g => g.Item1.ToString() == collabGroup.Guid).Equals(default))
                {
                    MyConversation myConversation = new MyConversation(collabGroup, activateVideo, roomName);
                    myConversation.Closed += _myConversation_Closed;
                    // Tracked so later messages for the same Guid can find the window and the
                    // Closed handler can remove it.
                    myConversations.Add(myConversation);
                    myConversation.Show();
                }
                else
                {
                    // If the group is listed but no tracked window has its Guid, the message has
                    // no effect.
                    MyConversation myConversation = myConversations.FirstOrDefault(mc => mc.GroupGuid == collabGroup.Guid);
                    if (myConversation != null)
                    {
                        // The room name is passed even when null, which happens for a bare
                        // CCollabGroup or a two-element array.
                        myConversation.ChangeParameter(roomName);
                        if (activateVideo)
                        {
                            myConversation.EnableVideo();
                        }
                        myConversation.Activate();
                    }
                }
            }
        }

        /// <summary>
        /// Runs when a conversation window closes: it disposes the window, then removes it by Guid
        /// from both the window list and CurrentGroups.
        /// </summary>
        private void _myConversation_Closed(object sender, EventArgs e)
        {
            MyConversation conversation = (MyConversation)sender;
            // The Guid is read before Dispose, so the lookups below don't touch the disposed
            // window.
            string groupGuid = conversation.GroupGuid;
            conversation.Dispose();
            myConversations.Remove(myConversations.First(mc => mc.GroupGuid == groupGuid));
            // Removing the group's tuple lets a later message for the same group open a new window
            // instead of looking for a closed one.
            PrattleLocator.Instance.PrattleViewModel.CurrentGroups.Remove(PrattleLocator.Instance.PrattleViewModel.CurrentGroups.FirstOrDefault(g => g.Item1.ToString() == groupGuid));
        }


        /// <summary>
        /// Open conversation windows, looked up by GroupGuid to reuse or remove them.
        /// </summary>
        List<MyConversation> myConversations = new List<MyConversation>();
        /// <summary>
        /// ouverture de MyView depuis PrattleView et IntellincorieView
        /// </summary>
        /// <param name="obj">int selected tabitem </param>
        private void onOpen(NotificationMessage<object> obj)
        {
            // On this path the view's Closed handler only clears the field and leaves the
            // application running.
            if (_myView == null)
            {
                _myView = new MyView();
                _myView.Closed += (s, e) => _myView = null;
            }
            if (!_myView.IsVisible)
            {
                _myView.Show();
                // The side grid widens to 300 only when the view is newly shown while video is
                // selected.
                if (ViewModelLocator.Instance.Main.Prattle.IsVideoSelected)
                {
                    (_myView.FindName("sideGrid") as MyGrid).Width = 300d;
                }
            }
            // Restore and Activate run even if the view was already visible, bringing it forward.
            _myView.Restore();
            _myView.Activate();
        }

        /// <summary>
        /// receipt message for video back on during remote
        /// </summary>
        /// <param name="obj"></param>
        private void onOpenVideo(NotificationMessage<object> obj)
        => ViewModelLocator.Instance.Main.Prattle.IsVideoSelected = true;


        /// <summary>
        /// Opens the main view.
        /// </summary>
        private void open()
        {
            // On this path the view's Closed event is wired to _myView_Closed, which ends the
            // application.
            if (_myView == null)
            {
                _myView = new MyView();
                _myView.Closed += _myView_Closed;
            }
            if (!_myView.IsVisible)
            {
                _myView.Show();
            }
            _myView.Activate();
        }
        /// <summary>
        /// Closes every other window in Application.Current.Windows, then shuts down the
        /// application.
        /// </summary>
        private void _myView_Closed(object sender, EventArgs e)
        {
            _myView = null;
            foreach (Window window in Application.Current.Windows)
            {
                lock (_locker)
                {
                    // The sender is skipped because it is already closing.
                    if (window != (Window)sender)
                    {
                        // A WindowBase is closed through its own type, so a Close it declares
                        // itself is the one called.
                        if (window is WindowBase windowBase)
                        {
                            windowBase.Close();
                        }
                        else
                        {
                            window.Close();
                        }
                    }
                }
            }

            // Shutdown runs after the other windows have been asked to close.
            Application.Current.Shutdown();

        }

        /// <summary>
        /// execute closing notif when close from user
        /// </summary>
        /// <param name="obj">string received</param>
        private void onRemoteClose(string obj)
                        => CloseConnexion("");

        /// <summary>
        /// Notification received
        /// </summary>
        /// <param name="obj">Guid of user and Guid of group split</param>
        private async void onSendRemoteUrl(NotificationMessage<string> obj)
        {
            // Content is expected as "userGuid,groupGuid": guid[0] is the requesting person and
            // guid[1] is the target for replies.
            string[] guid = obj.Content.Split(',');
            ObservableCollection<CContactExt> contacts = await CTwsManager.PeopleManager.GetContactsByPersonAsync(guid[0]);
            // If no contact is found, cContact is null and the prompt starts with only a space
            // before the request text.
            CContactExt cContact = contacts.FirstOrDefault();
            // Requests whose user Guid is the current user's are ignored.
            if (guid[0] != ViewModelLocator.CurrentUser.Contact.Guid)
            {
                await _semaphoreSlim.WaitAsync(5000);
                try
                {
                    // The prompt is posted to the UI thread through the dispatcher helper; the
                    // semaphore is released in finally once this task completes.
                    await Task.Factory.StartNew(() =>
                    {
                        SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(async () =>
                        {
                            // A yes/no popup centered on screen; any result other than true counts
                            // as a refusal.
                            bool? resultat = MyPopup.Open(cContact?.DisplayName + " " + Language.WishAccessComputer, null, MyPopup.EPopupAction.YesNo, MyPopup.EPlacementPopup.CenterScreen, Language.Assistance);
                            if (resultat == true)
                            {
                                IRemoteAccessClient remoteAccessClient = SimpleIoc.Default.GetInstance<IRemoteAccessClient>();
                                string x = remoteAccessClient.SessionUrl;
                                // An existing SessionUrl is reused; a new session is started only
                                // when none is present.
                                if (String.IsNullOrEmpty(remoteAccessClient.SessionUrl))
                                {
                                    try
                                    {
                                        // The session starts against an https URL built from
                                        // CTwsManager.Ports.REMOTE. On failure a five-second popup
                                        // is shown and the method returns without replying to the
                                        // requester.
                                        x = await remoteAccessClient.Start($"https://{CTwsManager.Ports.REMOTE}");
                                    }
                                    catch (Exception e)
                                    {
                                        CNotificationGeneric Popup = new CNotificationGeneric
                                        {
                                            Id = "PopupAssistance",
                                            OpeningTime = 5,
                                            Title = Language.Assistance,
                                            Message = Language.ImpossibleAssistance
                                        };
                                        // A FileNotFoundException adds a missing-files note to the
                                        // message.
                                        if (e is FileNotFoundException)
                                        {
                                            Popup.Message += " , Missing Files.";
                                        }
                                        CMessengerManager.OPEN_POPUP.Send(Popup);
                                        return;
                                    }
                                }
                                if (x != "" && x != null)
                                {
                                    // Sends "user|url|group" to the group, so input "u1,g1" with
                                    // URL U gives "u1|U|g1".
                                    CTwsManager.SignalRManager.SendNotificationAsync(guid[1], new CNotification { Parameter = guid[0] + "|" + x + "|" + guid[1] });
                                    // Kept in a field so CloseConnexion can later close this popup
                                    // by its Id.
                                    PopupEstablished = new CNotificationGeneric
                                    {
                                        Id = "PopupAssistance",
                                        OpeningTime = 0,
                                        Title = Language.Assistance,
                                        Message = Language.Connection_established + ".",
                                        DisplayValidationButtons = true,
                                        DisplayCancelButton = false,
                                        ValidButtonContent = Language.Close,
                                        Action = CloseConnexion
                                    };
                                    
                                    CMessengerManager.OPEN_POPUP.Send(PopupEstablished);
                                }
                                else
                                {
                                    // An empty URL gets the same close action as success, plus a
                                    // logged error, and nothing is sent to the requester.
                                    CNotificationGeneric Popup = new CNotificationGeneric
                                    {
                                        Id = "PopupAssistance",
                                        OpeningTime = 0,
                                        Title = Language.Assistance,
                                        Message = Language.serverException + ".",
                                        DisplayValidationButtons = true,
                                        DisplayCancelButton = false,
                                        ValidButtonContent = Language.Close,
                                        Action = CloseConnexion
                                    };
                                    CMessengerManager.OPEN_POPUP.Send(Popup);
                                    CLogger.Error(new Exception("empty remote URL"));
                                }
                            }
                            else
                            {
                                // A refusal replies "userGuid|NO", for example "u1|NO".
                                CTwsManager.SignalRManager.SendMessageAsync(guid[1], $"{guid[0]}|NO");
                            }
                        });
                    });
                }
                finally
                {
                    _semaphoreSlim.Release();
                    
                }
            }
        }
        /// <summary>
        /// Ends an assistance session. It kills every process with the given name, logging each
        /// failure without stopping the others, then closes the established popup on the UI thread.
        /// Both the popup buttons and onRemoteClose route here.
        /// </summary>
        private void CloseConnexion(object Choix)
        {
            IRemoteAccessClient remoteAccessClient = SimpleIoc.Default.GetInstance<IRemoteAccessClient>();
            Process.GetProcessesByName("Desktop.WPF").AsParallel().ForAll(p => { try { p.Kill(); } catch (Exception e){ CLogger.Error(e); } });
            if (PopupEstablished != null)
            {
                SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() => CNotificationWindow.Close(PopupEstablished.Id, ENotificationType.Information));
            }
        }

    }
}
