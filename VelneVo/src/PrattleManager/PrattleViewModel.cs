/*
 * Loads pages of chat documents for a group, turns them into typed message objects with day
 * separators, and merges them into that group's message collection. onLoadMessageAsync runs one
 * load at a time through a static semaphore shared by every instance, takes its paging anchor from
 * the group's current messages, fetches and filters documents, and returns the sequence produced
 * by convertDocsToMessages. That sequence is an iterator, so its reads and its removal of a
 * separator on CurrentMessages happen only when it is enumerated, for example by addMessages.
 * addMessages skips documents already present, inserts at the top or bottom by direction and
 * clears the group's loading flag.
 */
namespace VelneVo.PrattleManager
{
	using GalaSoft.MvvmLight;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel.Composition;
	using System.Linq;
	using System.Threading;
	using System.Threading.Tasks;
	using RaldaNo;
	using DorsaLix;
	using TWS_Logger;
	using ZenvoTec;
	using ZenvoTec.Enums;
	using ZenvoTec.Extensions;
	using ZenvoTec.Interfaces;
	using ZenvoTec.Tools;
	using DaldaLia;
	using DaldaLia.ViewModels;
	using BrideNor;

	public class PrattleViewModel : ViewModelBase
	{
		/// <summary>
		/// Token and group pairs; created on first read by the CurrentGroups getter.
		/// </summary>
		private List<(string token, CPrattleCollabGroup group)> _currentGroups;

		private bool _currentMessagesLoading;

		/// <summary>
		/// Texts of Note documents that getDocMessage turns into information messages.
		/// </summary>
		private string[] notes = { "($invitation)", "($quitgroup)", "($exclusion)", "($changegroupname)" };

		/// <summary>
		/// Initializes a new instance of the <see cref="PrattleViewModel"/> class.
		/// </summary>
		public PrattleViewModel()
		{
		}

		/// <summary>
		/// Gets the current user.
		/// </summary>
		public CUser User => ViewModelLocator.CurrentUser;

		/// <summary>
		/// Set while onLoadMessageAsync fetches and reset to None in its finally block.
		/// </summary>
		public ELoadingAction LoadingStates { get; private set; }

		/// <summary>
		/// Gets or sets the scroll message.
		/// </summary>
		/// <value>
		/// The scroll message.
		/// </value>
		public IMessage ScrollMessage { get; private set; }

		public List<(string token, CPrattleCollabGroup group)> CurrentGroups
		{
			get
			{
				// The getter never returns null, so callers can add to the list directly.
				if (this._currentGroups == null)
				{
					this._currentGroups = new List<(string token, CPrattleCollabGroup group)>();
				}

				return this._currentGroups;
			}
			set
			{
				this._currentGroups = value;
				// The setter also raises notifications for TextWriteVisible and IsFilterVisible,
				// whose values depend on the groups.
				this.RaisePropertyChanged(nameof(CurrentGroups));
				this.RaisePropertyChanged("TextWriteVisible");
				this.RaisePropertyChanged("IsFilterVisible");
			}
		}

		/// <summary>
		/// Called when [load message asynchronous].
		/// </summary>
		/// <param name="count">The count.</param>
		/// <param name="direction">The direction.</param>
		/// <param name="cPrattleCollabGroup"></param>
		/// <returns></returns>
		public async Task<IEnumerable<IMessage>> onLoadMessageAsync(int count, ESortDateDirection direction, CPrattleCollabGroup cPrattleCollabGroup)
		{
			// Because the semaphore is static, two loads for different groups or instances still
			// wait for each other.
			await _semaphoreSlim.WaitAsync();
			try
			{
				if (cPrattleCollabGroup.CollabGroup != null)
				{
					// With no document-backed message yet, paging starts from the current time.
					DateTime from = DateTime.Now;

					if (cPrattleCollabGroup.CurrentMessages.Any(u => u.Document != null))
					{
						// Descending pages are appended at the bottom, so the anchor is the last
						// dated message; ascending pages go on top, so it is the first.
						if (direction == ESortDateDirection.Descending)
						{
							from = cPrattleCollabGroup.CurrentMessages.Last(mess => mess.Document != null).CreateOn;
						}
						else
						{
							from = cPrattleCollabGroup.CurrentMessages.First(mess => mess.Document != null).CreateOn;
						}
					}

					// NoData when the group is empty, otherwise Loading for descending and
					// Refreshing for ascending.
					LoadingStates = cPrattleCollabGroup.CurrentMessages.Count == 0 ? ELoadingAction.NoData : direction == ESortDateDirection.Descending ?
					ELoadingAction.Loading : ELoadingAction.Refreshing;

					string filter = cPrattleCollabGroup.FilterBuilder();
					List<CDocument> documents = await TWS_Manager.CTwsManager.SignalRManager.GetDocumentsByDateAsync(cPrattleCollabGroup.CollabGroup.Guid, from, direction, count, filter);

					// An empty descending page is not treated as a failure; it goes on and yields
					// an empty sequence.
					if (documents == null || (documents.Count == 0 && direction == ESortDateDirection.Ascending))
					{
						return null;
					}

					// When the group Guid is the user's own contact Guid, only documents owned by
					// or sent to that user are kept.
					if (cPrattleCollabGroup.CollabGroup != null && DaldaLia.ViewModelLocator.CurrentUser.Contact.Guid == cPrattleCollabGroup.CollabGroup.Guid && documents != null)
					{
						documents = (from d in documents where d.OwnerGuid == DaldaLia.ViewModelLocator.CurrentUser.Contact.Guid || d.ToGuid == DaldaLia.ViewModelLocator.CurrentUser.Contact.Guid select d).ToList();
					}

					// Documents whose text is exactly "REMOTE|CLOSE" are never shown.
					documents = (from d in documents where d.Text != "REMOTE|CLOSE" select d).ToList();

					return convertDocsToMessages(documents, direction, cPrattleCollabGroup);
				}
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
			}
			finally
			{
				_semaphoreSlim.Release();
				LoadingStates = ELoadingAction.None;
			}

			// Reached when the group has no CollabGroup or an exception was logged.
			return null;
		}

		private static readonly SemaphoreSlim _semaphoreSlim = new SemaphoreSlim(1, 1);

		/// <summary>
		/// Converts the docs to messages.
		/// </summary>
		/// <param name="documents">The documents.</param>
		/// <returns></returns>
		private IEnumerable<IMessage> convertDocsToMessages(IEnumerable<CDocument> documents, ESortDateDirection direction, CPrattleCollabGroup cPrattleCollabGroup)
		{
			bool lastIsMessage = false;
			///Last/First doc is Message reference for verify if a DocMessage is needed to be created

			IMessage lastDoc = direction == ESortDateDirection.Descending ?
			cPrattleCollabGroup.CurrentMessages.LastOrDefault(m => m.Document != null && !(m is CMessageDateSeparator)) : cPrattleCollabGroup.CurrentMessages.FirstOrDefault(m => m.Document != null && !(m is CMessageDateSeparator));
			// Dates compare by day only; with no anchor, today is used.
			DateTime lastDocCreateDate = lastDoc != null ? lastDoc.Document.CreateOn.Date : DateTime.Now.Date;
			// With no anchor, no separator is emitted before the first document.
			bool first = lastDoc == null;

			if (documents != null)
			{
				if (direction == ESortDateDirection.Descending)
				{
					// Reversed so documents are walked in the order they will be appended.
					documents = documents.Reverse();

					// A separator closing the previously loaded page is dropped; the loop below
					// puts it back only when this page starts on another day.
					if (documents.Any() && cPrattleCollabGroup.CurrentMessages.LastOrDefault() is CMessageDateSeparator separator)
					{
						cPrattleCollabGroup.CurrentMessages.Remove(separator);
					}
				}

				foreach (var document in documents)
				{
					// Picture paths are rewritten in place on the document objects, relative to
					// TWS_Url.
					document.OwnerPicture = ZenvoTec.Tools.CTools.BuildUri(TWS_Manager.CTwsManager.TWS_Url, document.OwnerPicture);
					document.ToPicture = ZenvoTec.Tools.CTools.BuildUri(TWS_Manager.CTwsManager.TWS_Url, document.ToPicture);
					///DateSeparator

					if (document.CreateOn.Date != lastDocCreateDate && !first)
					{
						lastIsMessage = false;
						yield return new CMessageDateSeparator(User) { Date = lastDocCreateDate };
					}

					///Message
					IMessage d = getDocMessage(document);
					lastIsMessage = true;
					yield return d;

					lastDocCreateDate = document.CreateOn.Date;
					first = false;
				}

				///Last doc is Message and not exists a date separator for actual date then it's added a separator.
				if (!(cPrattleCollabGroup.CurrentMessages.LastOrDefault() is CMessageDateSeparator) && lastIsMessage)
				{
					yield return new CMessageDateSeparator(User) { Date = lastDocCreateDate };
				}
			}
		}

		/// <summary>
		/// Branches are tried in order and the first match wins: call logs, voice mail and the help
		/// text come before the ChatV4 cases, and a ChatV4 document with sub-messages never reaches
		/// the owner or participant split.
		/// </summary>
		public IMessage getDocMessage(CDocument document)
		{
			IMessage d = null;
			CWebServicesManager ws = CWebServicesManager.Instance;
			if (document.ActionType == EActionType.CallLog)
			{
				d = new CMessageCallLogs(User, document, ws.FileApi.Protocol, ws.FileApi.Servername, ws.FileApi.Port);
			}
			else if (document.ActionType == EActionType.VoiceMail)
			{
				d = new CMessageVoiceMail(User, document, TWS_Manager.CTwsManager.TWS_Url);
			}
			else if (document.Text == "($NeedHelp$)")
			{
				d = new CMessageHelpNeeded(User, document);
			}
			else if (document.ActionType == EActionType.ChatV4 && document.Messages?.Count > 0)
			{
				d = new CMessageChatV4(User, document);
			}
			else if (document.OwnerGuid == User.Token.UserGuid && document.ActionType == EActionType.ChatV4)
			{
				d = new CMessageOwner(User, document);
			}
			else if (document.OwnerGuid != User.Token.UserGuid && document.ActionType == EActionType.ChatV4)
			{
				d = new CMessageParticipant(User, document);
			}
			else if (document.ActionType == EActionType.Note && this.notes.Contains(document.Text))
			{
				d = new CMessageInformation(User, document);
			}
			else if (document.ActionType == EActionType.FileSending)
			{
				d = new CMessageFile(User, document, ws.FileApi.Protocol, ws.FileApi.Servername, ws.FileApi.Port);
			}
			else if (document.ActionType == EActionType.ChatSending)
			{
				d = new CMessageChatSending(User, document);
			}
			else
			{
				d = new CMessageBase(User, document);
			}
			// Every message, whatever its type, gets the notification Guids linked to its
			// document.
			d.Notifications = ViewModelLocator.Instance.Main.NotificationManager.GetNotificationGuidsForDocument(document.Guid).ToArray();

			return d;
		}



		/// <summary>
		/// Adds the messages.
		/// </summary>
		/// <param name="messages">The messages.</param>
		/// <param name="direction">The direction.</param>
		/// <param name="cPrattleCollabGroup"></param>
		/// <param name="scroll">If true then scroll message is replaced.</param>
		public void addMessages(IEnumerable<IMessage> messages, ESortDateDirection direction, CPrattleCollabGroup cPrattleCollabGroup, bool scroll = false)
		{
			try
			{
				if (messages != null)
				{
					// Messages without a document, such as separators, are always kept; others are
					// dropped when their document Guid is already in the collection.
					IMessage[] messageToAdd = messages.Where(u => u.Document == null || (u.Document != null && !cPrattleCollabGroup.CurrentMessages.Where(m => m.Document != null).Select(m => m.Document.Guid).Contains(u.Document.Guid))).ToArray();

					if (messageToAdd.Length != 0)
					{
						if (direction == ESortDateDirection.Ascending)
						{
							cPrattleCollabGroup.CurrentMessages.AddRangeTop(messageToAdd);

							if (scroll)
							{
								// Only ascending inserts can set ScrollMessage, to the first
								// message added.
								cPrattleCollabGroup.ScrollMessage = messageToAdd[0];
							}
						}
						else
						{
							cPrattleCollabGroup.CurrentMessages.AddRange(messageToAdd);
						}
					}
				}
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
			}
			finally
			{
				// Cleared in finally so the flag resets even on null input or an error.
				cPrattleCollabGroup.CurrentMessagesLoading = false;
			}
		}
	}
}
