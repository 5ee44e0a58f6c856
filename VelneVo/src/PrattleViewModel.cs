/*
 * Loads a collab group's documents page by page through the SignalR manager, turns them into typed
 * message objects with day separators, and merges them into the group's CurrentMessages.
 * onLoadMessage runs onLoadMessageAsync on a background task and passes its result to addMessages.
 * onLoadMessageAsync picks an anchor date from the messages already held, fetches a page, filters
 * it, and converts it lazily through convertDocsToMessages and getDocMessage. addMessages skips
 * documents already present, places the rest at the top or the end by direction, and marks their
 * notifications read.
 */
using GalaSoft.MvvmLight;
using Sharpnado.Tasks;
using System;
using System.Collections.Generic;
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
using ZenvoTec.Tools;
using DaldaLia;
using VelneVo.PrattleManager;
namespace VelneVo
{
    public class PrattleViewModel : ViewModelBase
    {
        /// <summary>
        /// Static with a single slot, so only one onLoadMessageAsync call in any PrattleViewModel
        /// instance fetches at a time; the finally block releases it on every exit path.
        /// </summary>
        private static readonly SemaphoreSlim _semaphoreSlim = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Backing list of title and group pairs; the getter creates it empty on first read, so
        /// CurrentGroups never returns null.
        /// </summary>
        private List<(string title, CPrattleCollabGroup cPrattleCollabGroup)> _currentGroups;
        /// <summary>
        /// Set back to false after each load attempt in onLoadMessageAsync.
        /// </summary>
        private bool _activatingCurrentGroup = false;

        #region Getters/Setters
        /// <summary>
        /// SYSTEM documents whose Text equals one of these strings exactly become
        /// CMessageInformation in getDocMessage.
        /// </summary>
        private readonly string[] notes = new string[]{
            "($invitation)",
            "($quitgroup)",
            "($exclusion)",
            "($changegroupname)"
        };

        public List<(string, CPrattleCollabGroup)> CurrentGroups
        {
            get
            {
                if (_currentGroups == null)
                {
                    _currentGroups = new List<(string, CPrattleCollabGroup)>();
                }
                return _currentGroups;
            }
            set
            {
                _currentGroups = value;
                // The two other properties are raised by string name so bindings that depend on
                // the group list are re-evaluated as well.
                RaisePropertyChanged(nameof(CurrentGroups));
                RaisePropertyChanged("TextWriteVisible");
                RaisePropertyChanged("IsFilterVisible");
            }
        }

        public CUser User => ViewModelLocator.CurrentUser;
        public PrattleViewModel()
        {
        }

        public ELoadingAction LoadingStates { get; private set; }
        public IMessage ScrollMessage { get; private set; }
        public bool CurrentMessagesLoading { get; private set; }

        #endregion
        #region Events
        #endregion
        #region Methods
        /// <summary>
        /// Fire-and-forget load of an older page; errors inside onLoadMessageAsync are logged
        /// there, and a null result is ignored by addMessages.
        /// </summary>
        private void onLoadMessage(int count, CPrattleCollabGroup cPrattleCollabGroup)
        {
            TaskMonitor.Create(async () =>
            {
                var messages = await onLoadMessageAsync(count, ESortDateDirection.BEFORE_DATE, cPrattleCollabGroup);
                addMessages(messages, ESortDateDirection.BEFORE_DATE, cPrattleCollabGroup);
            });
        }

        public async Task<IEnumerable<IMessage>> onLoadMessageAsync(int count, ESortDateDirection direction, CPrattleCollabGroup cPrattleCollabGroup)
        {
            await _semaphoreSlim.WaitAsync();
            try
            {
                if (cPrattleCollabGroup.CollabGroup != null)
                {
                    // With no document-bearing message yet, the fetch is anchored at the current
                    // time, which gives the first page.
                    var orderByDate = DateTime.Now;
                    if (cPrattleCollabGroup.CurrentMessages.Any(u => u.Document != null))
                    {
                        if (direction == ESortDateDirection.BEFORE_DATE)
                        {
                            // addMessages appends older pages at the end, so the last
                            // document-bearing message is the oldest held and anchors the next
                            // BEFORE_DATE fetch; AFTER_DATE anchors on the first one.
                            orderByDate = cPrattleCollabGroup.CurrentMessages.Last(mess => mess.Document != null).CreateOn;
                        }
                        else
                        {
                            orderByDate = cPrattleCollabGroup.CurrentMessages.First(mess => mess.Document != null).CreateOn;
                        }
                    }
                    // Example: an empty list gives ALL; otherwise BEFORE_DATE gives CONCAT and
                    // AFTER_DATE gives INSERT. The finally block resets it to NONE, so it only
                    // holds during the fetch.
                    LoadingStates = cPrattleCollabGroup.CurrentMessages.Count == 0 ? ELoadingAction.ALL : direction == ESortDateDirection.BEFORE_DATE ? ELoadingAction.CONCAT : ELoadingAction.INSERT;
                    var filter = cPrattleCollabGroup.FilterBuilder();
                    var documents = await CTwsManager.SignalRManager.GetDocumentsByDateAsync(cPrattleCollabGroup.CollabGroup.Guid, orderByDate, direction, count, filter);
                    // An empty older page is not returned here, so convertDocsToMessages can still
                    // emit a closing separator for it.
                    if (documents == null || (documents.Count == 0 && direction == ESortDateDirection.AFTER_DATE))
                    {
                        return null;
                    }

                    // When the group's Guid is the current user's own contact Guid, only documents
                    // the user owns or that are addressed to the user are kept.
                    if (cPrattleCollabGroup.CollabGroup != null && cPrattleCollabGroup.CollabGroup.Guid == ViewModelLocator.CurrentUser.Contact.Guid && documents != null)
                    {
                        //Check if it is not a chat for different Guid
                        documents = documents.Where(document => document.OwnerGuid == ViewModelLocator.CurrentUser.Contact.Guid || document.ToGuid == ViewModelLocator.CurrentUser.Contact.Guid).ToList();
                    }

                    // Fixed 175 ms pause taken while the semaphore is still held.
                    await Task.Delay(175);
                    // convertDocsToMessages is an iterator, so the conversion runs each time the
                    // result is enumerated rather than once here.
                    IEnumerable<IMessage> iMessagesTemp = convertDocsToMessages(documents, direction, cPrattleCollabGroup);

                    for (int i = 0; i < iMessagesTemp.Count(); i++)
                    { }

                    return iMessagesTemp;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown; the caller then receives null.
                CLogger.Error(ex);
            }
            finally
            {
                // Runs on every exit, including the early null returns, so the semaphore is always
                // released.
                _semaphoreSlim.Release();
                _activatingCurrentGroup = false;
                LoadingStates = ELoadingAction.NONE;
            }
            return null;
        }

        /// <summary>
        /// For BEFORE_DATE the documents are reversed before the walk. Whenever the day changes
        /// between consecutive documents, a separator carrying the day just left is emitted.
        /// Example: anchor day 10, documents on days 10, 10 and 9 give message, message, separator
        /// for day 10, message. With no anchor message the first document never gets a separator
        /// ahead of it.
        /// </summary>
        private IEnumerable<IMessage> convertDocsToMessages(IEnumerable<CDocument> documents, ESortDateDirection direction, CPrattleCollabGroup cPrattleCollabGroup)
        {
            IMessage lastDateSeperator = null;
            if (direction == ESortDateDirection.BEFORE_DATE)
            {
                documents = documents.Reverse();
                // The anchor skips separators and messages without a document, so its
                // Document.CreateOn can be read.
                lastDateSeperator = cPrattleCollabGroup.CurrentMessages.LastOrDefault(m => m.Document != null && !(m is CMessageDateSeparator));
            }
            else
            {
                lastDateSeperator = cPrattleCollabGroup.CurrentMessages.FirstOrDefault(m => m.Document != null && !(m is CMessageDateSeparator));
            }
            var currentDate = lastDateSeperator != null ? lastDateSeperator.Document.CreateOn.Date : DateTime.Now.Date;
            var first = lastDateSeperator == null;

            if (documents != null)
            {
                foreach (var document in documents)
                {
                    document.OwnerPicture = CTools.BuildUri(CTwsManager.TWS_Url, document.OwnerPicture);
                    document.ToPicture = CTools.BuildUri(CTwsManager.TWS_Url, document.ToPicture);
                    if (document.CreateOn.Date != currentDate && !first)
                    {
                        yield return new CMessageDateSeparator(User) { Date = currentDate };
                    }
                    var message = getDocMessage(document);
                    yield return message;

                    currentDate = document.CreateOn.Date;
                    first = false;
                }
                // An empty page while messages are held, and the list does not already end in a
                // separator, yields a single separator dated from the last held message.
                if (documents.Count() == 0 && cPrattleCollabGroup.CurrentMessages.Count > 0 && !(cPrattleCollabGroup.CurrentMessages.Last() is CMessageDateSeparator))
                {
                    yield return new CMessageDateSeparator(User) { Date = cPrattleCollabGroup.CurrentMessages.Last().Document.CreateOn.Date };
                }
            }
        }

        /// <summary>
        /// Checks run in order: CALL_LOG, VOICEMAIL, the help text, CHAT with at least one entry in
        /// Messages, CHAT owned by the current user, SYSTEM text found in notes. Anything else
        /// becomes CMessageParticipant. Example: a CHAT document from another user with no Messages
        /// falls through to CMessageParticipant.
        /// </summary>
        public IMessage getDocMessage(CDocument document)
        {
            if (document.ActionType == EActionType.CALL_LOG)
            {
                return new CMessageCallLogs(User)
                {
                    Document = document,
                    CreateOn = document.CreateOn
                };
            }
            else if (document.ActionType == EActionType.VOICEMAIL)
            {
                return new CMessageVoiceMail(User)
                {
                    Document = document,
                    CreateOn = document.CreateOn
                };
            }
            else if (document.Text == "($NeedHelp$)")
            {
                return new CMessageHelpNeeded(User)
                {
                    Document = document,
                    CreateOn = document.CreateOn
                };
            }
            else if (document.ActionType == EActionType.CHAT)
            {
                if (document.Messages?.Count > 0)
                {
                    return new CMessageChatV4(User)
                    {
                        Document = document,
                        CreateOn = document.CreateOn
                    };
                }
            }
            if (document.OwnerGuid == User.Token.UserGuid && document.ActionType == EActionType.CHAT)
            {
                return new CMessageOwner(User)
                {
                    Document = document,
                    CreateOn = document.CreateOn
                };
            }
            else if (document.ActionType == EActionType.SYSTEM && notes.Contains(document.Text))
            {
                return new CMessageInformation(User) { Document = document, CreateOn = document.CreateOn };
            }

            return new CMessageParticipant(User) { Document = document, CreateOn = document.CreateOn };
        }

        /// <summary>
        /// Messages are compared by Document.Guid against those already held; messages without a
        /// Document, such as separators, always pass the check. AFTER_DATE results go to the top
        /// and, when scroll is set, the first new one becomes the group's ScrollMessage;
        /// BEFORE_DATE results are appended. CurrentMessagesLoading is cleared even when an
        /// exception is logged.
        /// </summary>
        public void addMessages(IEnumerable<IMessage> messages, ESortDateDirection direction, CPrattleCollabGroup cPrattleCollabGroup, bool scroll = false)
        {
            try
            {
                if (messages != null)
                {
                    //Only get messages that were not already added
                    var allNewMessages = (from u in messages
                                          where u.Document == null || (u.Document != null && !(from m in cPrattleCollabGroup.CurrentMessages
                                                                                                where m.Document != null
                                                                                                select m.Document.Guid).Contains(u.Document.Guid))
                                          select u).ToArray();
                    if (allNewMessages.Length > 0)
                    {
                        if (direction == ESortDateDirection.AFTER_DATE)
                        {
                            cPrattleCollabGroup.CurrentMessages.AddRangeTop(allNewMessages);
                            if (scroll)
                            {
                                cPrattleCollabGroup.ScrollMessage = allNewMessages[0];
                            }
                        }
                        else
                        {
                            cPrattleCollabGroup.CurrentMessages.AddRange(allNewMessages);
                        }
                    }
                    // Only messages that were added here have their notifications marked read;
                    // duplicates that were skipped are left alone.
                    foreach (var message in allNewMessages.Where(u => u.Document != null))
                    {
                        removeNotification(message.Document.Guid);
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            finally
            {
                CurrentMessagesLoading = false;
            }
        }

        public void removeNotification(string documentGuid)
        {
            // Delegates to the main view model's notification manager with the document Guid.
            ViewModelLocator.Instance.Main.NotificationManager.ReadNotificationFromDocument(documentGuid, 3);
        }
        #endregion
    }
}
