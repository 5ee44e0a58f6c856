/*
 * Wraps a CDocument and the viewing CUser as a bindable feed item, deriving reply, email and
 * edited entries by filtering the document's children on action type. The document can be replaced
 * only through UpdateDocument, whose setter re-raises the child-derived properties so bindings
 * refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorsaLix;
using RaldaNo;
using GalaSoft.MvvmLight;
using ZenvoTec.Interfaces;

namespace ZenvoTec
{
    public class CMessageBase : ViewModelBase, IMessage
    {
        private bool _isLoading;
        private CDocument _document;
        private CDocument _replyDocument;
        private String[] _notifications;
        private DateTime _date;

        public CMessageBase(CUser user, CDocument document)
        {
            User = user;
            Document = document;
        }

        public CDocument Document
        {
            get => _document;
            // Private, so UpdateDocument is the only way to swap the document after construction.
            private set
            {
                _document = value;
                RaisePropertyChanged(nameof(Document));
                RaisePropertyChanged(nameof(ReplyDocument));
                RaisePropertyChanged(nameof(SmsDocument));
                RaisePropertyChanged(nameof(EditedDocuments));
                RaisePropertyChanged(nameof(IsEditedDocuments));
            }
        }

        public Int32 Page { get; set; }

        public Boolean IsLoading
        {
            get => _isLoading;
            set
            {
                _isLoading = value;
                RaisePropertyChanged("IsLoading");
            }
        }

        public Boolean IsChat => false;

        public Boolean IsInstant { get; set; }

        /// <summary>
        /// Null and empty arrays both count as read.
        /// </summary>
        public Boolean IsRead => Notifications == null || Notifications.Length == 0;

        /// <summary>
        /// No document falls back to Date; otherwise UpdateOn wins unless it is DateTime.MinValue.
        /// Example: UpdateOn MinValue and CreateOn 10:00 gives 10:00.
        /// </summary>
        public DateTime CreateOn => Document == null ? Date : (Document.UpdateOn == DateTime.MinValue ? Document.CreateOn : Document.UpdateOn);

        public CUser User { get; set; }

        /// <summary>
        /// Dereferences Document and User.Token directly, so both must be non-null.
        /// </summary>
        public Boolean IsMine => Document.OwnerGuid == User.Token.UserGuid;

        public String[] Notifications
        {
            get => _notifications;
            set
            {
                _notifications = value;
                RaisePropertyChanged("Notifications");
                RaisePropertyChanged("IsRead");
            }
        }

        public DateTime Date
        {
            get => _date;
            set
            {
                _date = value;
                RaisePropertyChanged("Date");
            }
        }

        /// <summary>
        /// Null when the document, its child list or a matching child is missing.
        /// </summary>
        public CDocument ReplyDocument => Document?.ChildDocuments?.FirstOrDefault(u => u.ActionType == EActionType.CHAT_TEXTUAL);

        public CDocument SmsDocument => Document?.ChildDocuments?.FirstOrDefault(u => u.ActionType == EActionType.TEXT_EMAIL);

        /// <summary>
        /// Null without a document or child list; otherwise a deferred filter that re-runs on each
        /// enumeration.
        /// </summary>
        public IEnumerable<CDocument> EditedDocuments => Document?.ChildDocuments?.Where(u => u.ActionType == EActionType.DOCUMENT_EDITED);

        /// <summary>
        /// True only when at least one DOCUMENT_EDITED child exists.
        /// </summary>
        public Boolean IsEditedDocuments => EditedDocuments == null || EditedDocuments.Count() == 0 ? false : true;

        /// <summary>
        /// Needs the AuthorizeEditChat parameter true and no TEXT_EMAIL child.
        /// </summary>
        public Boolean CanEdit => User.Parameters.AuthorizeEditChat.TypedValue && SmsDocument == null;

        public void UpdateDocument(CDocument document)
        {
            Document = document;
        }
    }
}
