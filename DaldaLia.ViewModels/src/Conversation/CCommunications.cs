/*
 * Keeps the current user's list of live call conversations up to date from call-control
 * notifications, and exposes filtered views of that list (established, conference, incoming, held,
 * held double call) for binding. Init subscribes the handlers to messenger channels. Each handler
 * queues its work through TaskMonitor.Create, and that work first takes one shared single-slot
 * semaphore, so call updates, manual closes and chat or conversation opening run one at a time.
 * onReceiveCallAsync walks the CCos in a notification, updates the blacklist and alerter pop-ups,
 * and creates or finds conversations. proceedConversation then removes ended conversations and
 * sends close messages, or updates the rest and sends open messages. The derived views are rebuilt
 * on every read, so property-change notifications are raised after each batch.
 */
using Telvirex.TWS.GenericClass;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Sharpnado.Tasks;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RaldaNo;
using DorsaLix;
using TWS_Logger;
using TWS_Manager;
using ZenvoTec;
using ZenvoTec.Enums;
using ZenvoTec.Extensions;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;
using ZenvoTec.Tools;
using DaldaLia.ViewModels.Main.CallManager;
using BrideNor;
using Messaging = GalaSoft.MvvmLight.Messaging;

namespace DaldaLia.ViewModels.Conversation
{
    public class CCommunications : ViewModelBase
    {
        /// <summary>
        /// Created lazily by AllConversations; read it only through that property so it is never
        /// null.
        /// </summary>
        private ObservableCollection<IConversation> _allConversations;
        private ObservableCollection<IDisplayConversation> _displayConversations;

        public ObservableCollection<IConversation> AllConversations => _allConversations ?? (_allConversations = new ObservableCollection<IConversation>());

        /// <summary>
        /// Picks the first conversation that is established, in a double call or in wrap-up, and
        /// that is neither in a conference nor held in any form. Returns null when none qualifies.
        /// </summary>
        public IConversation ConversationEstablished => AllConversations.FirstOrDefault(u => (u.IsEstablished || u.IsDoubleCall || u.IsWrapUp) && !u.IsConferenceEstablished && !u.IsHeld && !u.IsDoubleCallHeld);

        public IConversation ConversationConference => AllConversations.Where(u => u.IsConferenceEstablished && !u.IsConferenceHeld).FirstOrDefault();

        /// <summary>
        /// This and the other collection-valued views build a new collection on each read. Bindings
        /// only see changes when UpdateConversatoinsDisplay raises their names.
        /// </summary>
        public ObservableCollection<IConversation> ConferencesHeld => AllConversations.Where(u => u.IsConferenceHeld).ToObservableCollection();

        public IConversation ConversationHeldDoubleCall => AllConversations.FirstOrDefault(u => u.IsDoubleCallHeld);

        public ObservableCollection<IConversation> ConversationsIncoming => AllConversations.Where(u => u.IsIncoming).ToObservableCollection();

        public ObservableCollection<IConversation> ConversationsHeld => AllConversations.Where(u => u.IsHeld).ToObservableCollection();

        /// <summary>
        /// Pairs the two legs of a held double call that share a CcoId. The first item is the leg
        /// whose first participant's call action allows UnHold. The second item is the first leg
        /// with the same CcoId that does not allow it.
        /// </summary>
        public ObservableCollection<IConversation[]> ConversationsHeldDoubleCall
        {
            get
            {
                // Reads Participants[0], so a conversation flagged IsHeldDoubleCall is expected to
                // have at least one participant.
                IConversation[] heOriginalConversations = AllConversations.Where(u => u.IsHeldDoubleCall && u.Participants[0].GenericConnection.m_callAction.UnHold).ToArray();
                ObservableCollection<IConversation[]> result = new ObservableCollection<IConversation[]>();

                foreach (IConversation conversation in heOriginalConversations)
                {
                    // If several legs with this CcoId lack UnHold, only the first one found is
                    // paired.
                    IConversation newConversation = AllConversations.First(u => u.CcoId == conversation.CcoId && !u.Participants[0].GenericConnection.m_callAction.UnHold);
                    result.Add(new[] { conversation, newConversation });
                }

                return result;
            }
        }

        public ObservableCollection<IConversation> ConversationsAndConferencesHeld => AllConversations.Where(u => u.IsHeld || u.IsConferenceHeld).ToObservableCollection();

        public ObservableCollection<IDisplayConversation> DisplayConversations => _displayConversations ?? (_displayConversations = new ObservableCollection<IDisplayConversation>());

        /// <summary>
        /// Static, so the one slot is shared by every instance of this class. The handlers await it
        /// before touching AllConversations. proceedConversation and addConversationAsync do not
        /// take it, so they can be awaited while it is held without blocking.
        /// </summary>
        private static SemaphoreSlim _semaphoreSlim = new SemaphoreSlim(1, 1);

        public bool IsOnLine
        {
            // True while any conversation is listed, including incoming and held ones.
            get => AllConversations.Count > 0;
        }

        /// <summary>
        /// Reset to false by onReceiveCallAsync once a batch leaves no conversations.
        /// </summary>
        public bool HandsFree { get; set; }

        private RelayCommand _command_WebResetDeviceMonitor;

        public RelayCommand Command_WebResetDeviceMonitor
        {
            get
            {
                if (_command_WebResetDeviceMonitor == null)
                {
                    // Created on first read and reused after that, so bindings always get the same
                    // command instance.
                    _command_WebResetDeviceMonitor = new RelayCommand(onWebResetDeviceMonitor);
                }
                return _command_WebResetDeviceMonitor;
            }
        }

        private void onWebResetDeviceMonitor()
        {
            TaskMonitor.Create(onWebResetDeviceMonitorAsync);
        }

        /// <summary>
        /// Clears the local list before asking the web service to reset monitoring of the user's
        /// monitored device. The list therefore stays empty even if the call throws or returns a
        /// non-zero code. Conversations come back from later call notifications.
        /// </summary>
        private async Task onWebResetDeviceMonitorAsync()
        {
            try
            {
                AllConversations.Clear();

                int result = await CWebServicesManager.Instance.Toolkit.TWS_WebResetDeviceMonitorAsync(ViewModelLocator.Instance.Main.MyUser.Token.Guid, ViewModelLocator.Instance.Main.MyUser.MonitoredDevice.Number);

                // A result of 0 is logged as OK. Any other code is logged as a warning together
                // with its value, and nothing is retried.
                if (result == 0)
                {
                    CLogger.Info("TWS_WebResetDeviceMonitor -> OK");
                }
                else
                {
                    CLogger.Warn("TWS_WebResetDeviceMonitor -> not OK : " + result);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Must run after MyUser is set, since the call channel is registered with the current
        /// user's Guid. Until this runs, no notifications reach the handlers below.
        /// </summary>
        public void Init()
        {
            CMessengerManager.GENERICEVENT_CALL.Receive(this, ViewModelLocator.Instance.Main.MyUser.User.Guid, onReceiveCall);
            CMessengerManager.CONVSERSATION_OPEN_CHAT.Receive(this, onOpenChat);
            CMessengerManager.CONVERSATION_OPEN_CONVERSATION.Receive(this, onOpenConversation);
            CMessengerManager.CONVSERSATION_OPEN_DOCUMENT.Receive(this, onOpenDocument);
            CMessengerManager.CONVERSATION_MANUAL_CLOSE.Receive(this, onManualClose);
        }

        /// <summary>
        /// Only CContactExt payloads are handled. Call passes the message Value on as the
        /// parameter, CallVideo opens with video and no parameter, and any other action is ignored.
        /// </summary>
        private void onOpenConversation(Messaging.NotificationMessage<CContactAction> obj)
        {
            if (obj.Content.Data is CContactExt contactExt)
            {
                switch (obj.Content.ContactAction)
                {
                    case EContactAction.Call:
                        TaskMonitor.Create(() => onOpenConversationAsync(contactExt, false, obj.Content.Value));
                        break;

                    case EContactAction.CallVideo:
                        TaskMonitor.Create(() => onOpenConversationAsync(contactExt, true));
                        break;
                }
            }
        }

        /// <summary>
        /// A group contact is used as is. For a person, JoinDuoAsync returns the contact to open,
        /// and the display fields of the selected contact are copied onto it. The result is then
        /// turned into a collaboration group for the current user and sent to the conversation
        /// window.
        /// </summary>
        private async Task onOpenConversationAsync(CContactExt contactExt, bool openVideo, string parameter = null)
        {
            await _semaphoreSlim.WaitAsync();

            try
            {
                CContact contact = null;

                if (contactExt.Contact.IsGroup)
                {
                    contact = contactExt.Contact;
                }
                else
                {
                    // On retourne l'objet de recherche :
                    contact = await CTwsManager.SignalRManager.JoinDuoAsync(contactExt.Contact.PersonGuid);

                    if (contact == null)
                    {
                        // Returning inside the try still runs the finally block, so the semaphore
                        // is released when no contact is found.
                        return;
                    }
                    else
                    {
                        contact.Lastname = contactExt.Contact.Lastname;
                        contact.Firstname = contactExt.Contact.Firstname;
                        contact.Picture = contactExt.Contact.Picture;
                        contact.Presences = contactExt.Contact.Presences;
                        contact.Phones = contactExt.Contact.Phones;
                    }
                }

                var cgroup = contact.ToCollabGroup(ViewModelLocator.CurrentUser);

                // The receiver gets an object array of exactly three items in this order: group,
                // video flag, parameter. The parameter is null for video calls.
                CMessengerManager.CONVERSATIONWINDOW_OPEN.Send(new object[] { cgroup, openVideo, parameter });
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            finally
            {
                _semaphoreSlim.Release();
            }
        }

        /// <summary>
        /// Content is compared with ConversationId. The property notifications are raised even when
        /// no conversation matches, which is harmless.
        /// </summary>
        private void onManualClose(Messaging.NotificationMessage<string> obj)
        {
            TaskMonitor.Create(async () =>
            {
                await _semaphoreSlim.WaitAsync();
                try
                {
                    IConversation conversationToClose = AllConversations.FirstOrDefault(u => u.ConversationId == obj.Content);
                    if (conversationToClose != null)
                    {
                        // Removed from the list before OnClose runs, so any reaction to the close
                        // already sees the updated list.
                        await AllConversations.RemoveAsync(conversationToClose);
                        conversationToClose.OnClose();
                    }

                    RaisePropertyChanged("AllConversations");
                    RaisePropertyChanged("IsOnLine");
                    UpdateConversatoinsDisplay();
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                }
                finally
                {
                    _semaphoreSlim.Release();
                }
            });
        }

        private void onOpenChat(Messaging.NotificationMessage<CContactExt> obj)
        {
            TaskMonitor.Create(() => onOpenChatAsync(obj));
        }

        /// <summary>
        /// Saves IsVideoSelected first and writes it back after opening, so opening a duo chat or
        /// selecting a group does not leave the video selection changed. If an exception is thrown,
        /// the restore is skipped.
        /// </summary>
        private async Task onOpenChatAsync(Messaging.NotificationMessage<CContactExt> obj)
        {
            await _semaphoreSlim.WaitAsync();
            try
            {
                var isVideoSelected = ViewModelLocator.Instance.Main.Prattle.IsVideoSelected;
                var contactExt = obj.Content;
                if (contactExt != null)
                {
                    // A user contact opens the prattle window and then starts a duo by the
                    // contact's Guid. A group only runs the select command with its PersonGuid and
                    // does not send the open message.
                    if (contactExt.Contact.IsUser)
                    {
                        CMessengerManager.PRATTLEWINDOW_OPEN.Send();
                        await ViewModelLocator.Instance.Main.Prattle.DuoAsync(contactExt.Guid, true);
                    }
                    else if (contactExt.Contact.IsGroup)
                    {
                        ViewModelLocator.Instance.Main.Prattle.Command_SelectGroup.Execute(contactExt.Contact.PersonGuid);
                    }
                }

                ViewModelLocator.Instance.Main.Prattle.IsVideoSelected = isVideoSelected;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            finally
            {
                _semaphoreSlim.Release();
            }
        }

        private void onOpenDocument(Messaging.NotificationMessage<CContactExt> obj)
        {
            TaskMonitor.Create(() => onOpenDocumentAsync(obj));
        }

        private async Task onOpenDocumentAsync(Messaging.NotificationMessage<CContactExt> obj)
        {
            await _semaphoreSlim.WaitAsync();

            try
            {
                var contactExt = obj.Content;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            finally
            {
                _semaphoreSlim.Release();
            }
        }

        /// <summary>
        /// The derived views are computed on read, so raising their names makes bindings fetch
        /// fresh values. AllConversations and IsOnLine are not raised here; callers raise them
        /// separately.
        /// </summary>
        public void UpdateConversatoinsDisplay()
        {
            RaisePropertyChanged("ConversationEstablished");
            RaisePropertyChanged("ConversationHeldDoubleCall");
            RaisePropertyChanged("ConversationsIncoming");
            RaisePropertyChanged("ConversationsHeld");
            RaisePropertyChanged("ConversationsHeldDoubleCall");
            RaisePropertyChanged("ConversationConference");
            RaisePropertyChanged("ConferencesHeld");
            RaisePropertyChanged("ConversationsAndConferencesHeld");
        }

        private void onReceiveCall(Messaging.NotificationMessage<CGenericCCo[]> notificationGenericCCos)
        {
            TaskMonitor.Create(() => onReceiveCallAsync(notificationGenericCCos));
        }

        /// <summary>
        /// Handles one notification holding several CCos. For each CCo it logs it, fires the
        /// alerter, syncs the blacklist, and then maps it to conversations. Conference and
        /// principal CCos map to one conversation per CcoId; all other types map to one
        /// conversation per connection. After the whole batch, it resets hands-free if nothing is
        /// left and raises the notifications once.
        /// </summary>
        private async Task onReceiveCallAsync(Messaging.NotificationMessage<CGenericCCo[]> notificationGenericCCos)
        {
            await _semaphoreSlim.WaitAsync();

            // Started after the semaphore is acquired, so the logged time covers processing only
            // and not waiting behind other handlers.
            System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                var ccos = notificationGenericCCos.Content;

                for (int i = 0; i < ccos.Length; i++)
                {
                    var cco = ccos[i];

                    CLogger.Trace(ZenvoTec.Tools.CTools.GetLogOfCCo(cco));

                    // sendAlerter is async void. It runs until its first await and then returns,
                    // and the rest of it continues while this loop goes on.
                    sendAlerter(cco);

                    // Every connection that has not ended and has users is added with its first
                    // user's number. The number is "" when that user is null. Ended connections
                    // are removed again in the next loop. Connections without users are skipped by
                    // both loops.
                    foreach (var connection in cco.m_Connections.Where(u => u.m_currentState != EConnectionState.Connection_Ended))
                    {
                        if (connection.m_Users?.Length > 0)
                        {
                            // Add a call in Blacklist
                            CBlacklist.Add(connection.m_connectionId,
                            connection.m_Users[0]?.m_publicUserNumber ?? "",
                            connection.m_currentState.ToString(),
                            connection.m_connectionDirection.ToString());
                        }
                    }
                    foreach (var connection in cco.m_Connections.Where(u => u.m_currentState == EConnectionState.Connection_Ended))
                    {
                        if (connection.m_Users?.Length > 0)
                        {
                            // Remove an ended call from blacklist
                            CBlacklist.Remove(connection.m_connectionId,
                            connection.m_Users[0]?.m_publicUserNumber ?? "");
                        }
                    }

                    // Conference and User_Principal CCos are kept as a single conversation found
                    // by CcoId.
                    if (cco.m_ccoType == ECCoType.Type_Conference || cco.m_ccoType == ECCoType.User_Principal)
                    {
                        var conversation = AllConversations.FirstOrDefault(u => u.CcoId == cco.m_ccoId);

                        // For a live CCo, a missing conversation is created and listed. Every
                        // connection is then added as a participant before the conversation is
                        // refreshed.
                        if (cco.m_ccoState != ECCoState.State_Ended)
                        {
                            if (conversation == null)
                            {
                                conversation = new CConversation(cco.m_ccoId);
                                await AllConversations.AddAsync(conversation);
                            }

                            foreach (var connection in cco.m_Connections)
                            {
                                await conversation.AddParticipantAsync(connection);
                            }

                            // Only the first connection is passed on, so its state alone decides
                            // whether the conversation is updated or removed.
                            await proceedConversation(cco, cco.m_Connections[0], conversation);
                        }
                        else
                        {
                            // For an ended CCo, each ended connection is run through
                            // proceedConversation, which removes the conversation when one was
                            // found. A null conversation is skipped there, while the blacklist
                            // entry is still removed.
                            foreach (var connection in cco.m_Connections.Where(u => u.m_currentState == EConnectionState.Connection_Ended))
                            {
                                await proceedConversation(cco, connection, conversation);

                                CBlacklist.Remove(connection.m_connectionId,
                                    connection.m_Users[0]?.m_publicUserNumber ?? "");
                            }
                        }
                    }
                    else
                    {
                        // Other CCo types are matched per connection. A match is either a
                        // conversation whose ConversationId equals the first user's PersonGuid, or
                        // one with the same CcoId and ConnectionId.
                        foreach (var connection in cco.m_Connections.Where(u => u != null))
                        {
                            IConversation conversation = null;

                            if (AllConversations.Count > 0)
                            {
                                conversation = AllConversations.FirstOrDefault(u => (connection.m_Users != null && connection.m_Users.Length > 0 && connection.m_Users[0] != null && u.ConversationId == connection.m_Users[0].PersonGuid) || (u.CcoId == cco.m_ccoId && u.ConnectionId == connection.m_connectionId));
                            }

                            if (conversation == null)
                            {
                                //Try to find a conversation with a participant equals to connection but with other ccoId (case of forward from agent in agent incoming call)
                                conversation = AllConversations.FirstOrDefault(u => u.Participants != null && u.Participants.Count > 0 && u.Participants[0] != null && u.Participants[0].GenericConnection.m_callLogId == connection.m_callLogId && u.CcoId == cco.m_ccoId);
                            }

                            // A new conversation is built only when nothing matched, the
                            // connection has not ended and at least one user is non-null. It is
                            // not listed here; proceedConversation adds it through
                            // addConversationAsync. An ended connection with no match leaves
                            // conversation null, so nothing happens.
                            if (conversation == null && connection != null && connection.m_currentState != EConnectionState.Connection_Ended)
                            {
                                if (connection.m_Users != null && connection.m_Users.Count() > 0)
                                {
                                    if (connection.m_Users.Any(u => u != null))
                                    {
                                        conversation = new CConversation(connection.m_connectionId);
                                        await conversation.AddParticipantAsync(connection);
                                    }
                                }
                            }
                            else if (conversation != null)
                            {
                                // Replaces a matched conversation whose first participant has no
                                // Guid once a live connection carries a user Guid. The old
                                // conversation is unlisted, the new one is listed later by
                                // proceedConversation, and the number is removed from the
                                // blacklist with the single-argument overload.
                                if (conversation.FirstParticipant.Guid == null &&
                                    connection.m_currentState != EConnectionState.Connection_Ended &&
                                    connection.m_userGuid != null &&
                                    connection.m_Users.Count() > 0)
                                {
                                    if (connection.m_Users.Any(u => u != null))
                                    {
                                        await AllConversations.RemoveAsync(conversation);
                                        conversation = new CConversation(connection.m_connectionId);
                                        await conversation.AddParticipantAsync(connection);

                                        CBlacklist.Remove(connection.m_Users[0]?.m_publicUserNumber ?? "");
                                    }
                                }
                            }

                            await proceedConversation(cco, connection, conversation);
                        }
                    }
                }

                // Checked once after the whole batch, so a list that empties and refills within
                // one notification does not trigger the reset.
                if (AllConversations.Count == 0)
                {
                    /* Reinitialisation du mains free a la fin des appels*/
                    HandsFree = false;
                    CActionCall.HandsFree.Go(HandsFree);
                }

                // Raised once per batch rather than per CCo, so bindings refresh a single time.
                RaisePropertyChanged("AllConversations");
                RaisePropertyChanged("IsOnLine");
                UpdateConversatoinsDisplay();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            finally
            {
                // Released before the timing is logged, so the next queued handler is not held up
                // by logging.
                _semaphoreSlim.Release();

                watch.Stop();
                var elapsedMs = watch.ElapsedMilliseconds;
                CLogger.Debug($"Time to process Communication : {elapsedMs}ms");
            }
        }

        /// <summary>
        /// Does nothing for a null conversation. For an ended connection, ClearCall runs on the UI
        /// thread, the conversation is unlisted and close messages are sent. Otherwise the
        /// conversation is updated from the CCo and connection, listed if missing, and
        /// CONVSERSATION_OPEN is sent on every update, not only the first.
        /// </summary>
        private async Task proceedConversation(CGenericCCo cco, CGenericConnection connection, IConversation conversation)
        {
            if (conversation != null)
            {
                if (connection.m_currentState == EConnectionState.Connection_Ended)
                {
                    await SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUiAsync(
                        () =>
                        {
                            conversation.ClearCall();
                        });

                    await AllConversations.RemoveAsync(conversation);

                    CMessengerManager.SHOW_RELATIONSCALLS_LIST_INCOMING.Send(0);
                    CMessengerManager.CONVSERSATION_CLOSE.Send(conversation);
                }
                else
                {
                    conversation.Update(cco, connection);
                    await addConversationAsync(conversation);

                    CMessengerManager.CONVSERSATION_OPEN.Send(conversation);
                }
            }
        }

        /// <summary>
        /// The add runs through the UI dispatcher. The Contains check makes repeated updates of the
        /// same conversation add it only once.
        /// </summary>
        private async Task addConversationAsync(IConversation conversation)
        {
            await SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUiAsync(
                () =>
                {
                    if (!AllConversations.Contains(conversation))
                    {
                        AllConversations.Add(conversation);
                    }
                });
        }

        /// <summary>
        /// Runs only when DisplayAlerter is on. It handles each connection that has at least one
        /// non-null user, building its alerter data and then opening, refreshing or closing the
        /// pop-up through sendAlerterInformation.
        /// </summary>
        private async void sendAlerter(CGenericCCo cco)
        {
            try
            {
                // Si nouvel appel alors on affiche la pop-up
                if (ViewModelLocator.Parameters.DisplayAlerter.TypedValue)
                {
                    foreach (var connection in cco.m_Connections)
                    {
                        if (connection.m_Users.Count() > 0 && connection.m_Users.Any(u => u != null))
                        {
                            var alerterInformation = makeAlerterInformation(cco, connection);

                            if (connection.m_currentState == EConnectionState.Connection_Offered && connection.m_connectionDirection == EConnectionDirection.Incoming)
                            {
                                // Only an incoming offered call with multi-contact cards enabled
                                // searches people by its number. For example, "1234" is searched,
                                // while a ten-digit number is not.
                                if (ViewModelLocator.Parameters.AlerterMultiContactCard.TypedValue && connection.m_Users[0].m_publicUserNumber.Length <= 6) // 6 is the phone maximum length
                                {
                                    var searchTask = CWebServicesManager.Instance.User.TWS_SearchPeopleAsync(ViewModelLocator.Instance.Main.MyUser.Token.Guid, connection.m_Users[0].m_publicUserNumber, false);

                                    Task timeoutTask = Task.Delay(TimeSpan.FromMilliseconds(250));

                                    // WhenAny returns whichever task finishes first. If the search
                                    // wins within 250 ms, the contacts are merged before the
                                    // alerter is sent below. If the timeout wins, the alerter is
                                    // sent below with the single contact, and a background task
                                    // waits for the search and sends it again only when several
                                    // contacts were found.
                                    if (await Task.WhenAny(searchTask, timeoutTask) != timeoutTask)
                                    {
                                        await checkAndAddContactsForMultiDisplay(alerterInformation, searchTask);
                                    }
                                    else
                                    {
                                        await Task.Run(() =>
                                        {
                                            Task.Run(async () =>
                                            {
                                                if (await checkAndAddContactsForMultiDisplay(alerterInformation, searchTask))
                                                {
                                                    sendAlerterInformation(connection, alerterInformation);
                                                }
                                            });
                                        });
                                    }
                                }
                            }

                            // Reached for every qualifying connection, including after a timeout,
                            // so the pop-up never waits longer than the 250 ms race.
                            sendAlerterInformation(connection, alerterInformation);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// DisplayButtons is built as a comma-separated list. An offered call with a forward number
        /// set, on a softphone, gives "Answer,DivertCall,Release". A connected call on a softphone
        /// gives just "Release". Without a softphone, a non-offered call leaves it unset.
        /// LastSpeaker prefers the forwarded user over the last redirected user.
        /// </summary>
        private IAlerterInformation makeAlerterInformation(CGenericCCo cco, CGenericConnection connection)
        {
            IAlerterInformation alerterInformation = new CAlerterInformation(EAlerterCallType.Conversation)
            {
                CcoId = cco.m_ccoId,
                CcoState = cco.m_ccoState,
                CcoType = cco.m_ccoType,
                ConnectionId = connection.m_connectionId,
                Speaker = new CGenericUserExt { GenericUser = connection.m_Users[0] },
                LastSpeaker = new CGenericUserExt { GenericUser = (connection.genericForwardedUser ?? connection.genericLastRedirectedUser) },
                Connection = connection,
                Contact = getContact(connection)
            };

            if (connection.m_currentState == EConnectionState.Connection_Offered)
            {
                alerterInformation.DisplayButtons = "Answer";
                if (!string.IsNullOrWhiteSpace(ViewModelLocator.Parameters.AlerterForwardNumber.TypedValue))
                {
                    alerterInformation.DisplayButtons += ",DivertCall";
                }
            }

            if (ViewModelLocator.Instance.Main.MyUser.IsUsingSoftphone)
            {
                if (!string.IsNullOrWhiteSpace(alerterInformation.DisplayButtons))
                {
                    alerterInformation.DisplayButtons += ",";
                }
                alerterInformation.DisplayButtons += "Release";
            }

            return alerterInformation;
        }

        /// <summary>
        /// Returns true only when the search found more than one person and its results list is
        /// present. In that case the title becomes the caller's number and the contact list is
        /// filled. With zero or one result, the alerter is left as it was.
        /// </summary>
        private static async Task<bool> checkAndAddContactsForMultiDisplay(IAlerterInformation alerterInformation, Task<CSearchResult> task)
        {
            CSearchResult searchResult = await task;
            if (searchResult.Count > 1 && searchResult.Results != null)
            {
                System.Collections.Generic.List<CContactExt> people = new System.Collections.Generic.List<CContactExt>();

                foreach (var contact in searchResult.Results)
                {
                    people.Add(new CContactExt(contact, ViewModelLocator.Instance.Main.MyUser));
                }

                if (alerterInformation.Speaker is CGenericUserExt speakerExt)
                {
                    alerterInformation.Title = speakerExt.GenericUser.m_publicUserNumber;
                }
                alerterInformation.Contacts = people.ToArray();

                return true;
            }
            return false;
        }

        /// <summary>
        /// Chooses the pop-up action. An incoming offered call opens it. The pop-up closes when the
        /// call has ended, or when it is no longer offered and keep-open is off. Any other case
        /// refreshes it. For example, an outgoing offered call refreshes, and a connected call with
        /// keep-open on refreshes.
        /// </summary>
        private static void sendAlerterInformation(CGenericConnection connection, IAlerterInformation alerterInformation)
        {
            if (connection.m_currentState == EConnectionState.Connection_Offered && connection.m_connectionDirection == EConnectionDirection.Incoming)
            {
                CMessengerManager.ALERTER_OPEN.Send(alerterInformation);
            }
            else if (connection.m_currentState != EConnectionState.Connection_Offered && !ViewModelLocator.Parameters.AlerterKeepOpenDuringCall.TypedValue
                || connection.m_currentState == EConnectionState.Connection_Ended)
            {
                CMessengerManager.ALERTER_CLOSE.Send(alerterInformation);
            }
            else
            {
                CMessengerManager.ALERTER_REFRESH.Send(alerterInformation);
            }
        }

        /// <summary>
        /// Get a contact, using the cache system
        /// </summary>
        private CContactExt getContact(CGenericConnection genericConnection)
        {
            // Cached by PersonGuid. The factory runs only on a cache miss, so the same CContactExt
            // can be returned for repeated events about one person.
            CGenericUser contact = genericConnection.m_Users[0];
            var contactExt = Caching.GetObjectFromCache(contact.PersonGuid, 5, () =>
            {
                return new CContactExt(contact, ViewModelLocator.Instance.Main.MyUser);
            });

            // A number that equals the last name means no real name is known. The flag is set on
            // the cached object too, and nothing here sets it back to true.
            if (contactExt != null && contact.m_publicUserNumber == contact.Lastname)
            {
                contactExt.ItKnown = false;
            }

            return contactExt;
        }
    }
}
