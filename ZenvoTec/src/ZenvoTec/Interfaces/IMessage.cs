using System.Collections.Generic;
using DorsaLix;

namespace ZenvoTec.Interfaces
{
    /// <summary>
    /// A message wraps one CDocument. Page and IsLoading drive paged loading in the list.
    /// </summary>
    public interface IMessage
    {
        /// <summary>
        /// Document of TWS Data Base.
        /// </summary>
        CDocument Document { get; }

        /// <summary>
        /// Page of current loading message in the list box.
        /// </summary>
        int Page { get; set; }

        /// <summary>
        /// Boolean is loading or not.
        /// </summary>
        bool IsLoading { get; set; }

        /// <summary>
        /// Is it a chat message?
        /// </summary>
        bool IsChat { get; }

        /// <summary>
        /// Instant or from database ?
        /// </summary>
        bool IsInstant { get; set; }

        /// <summary>
        /// Date of send.
        /// </summary>
        System.DateTime CreateOn { get; }

        /// <summary>
        /// Message sender.
        /// </summary>
        CUser User { get; set; }

        /// <summary>
        /// Receiver of my message
        /// </summary>
        string[] Notifications { get; set; }

        /// <summary>
        /// is it my message
        /// </summary>
        bool IsMine { get; }

        /// <summary>
        /// Update document.
        /// </summary>
        /// <param name="document"></param>
        void UpdateDocument(CDocument document);

        /// <summary>
        /// Get all edited(pending) document(s).
        /// </summary>
        IEnumerable<CDocument> EditedDocuments { get; }

        /// <summary>
        /// Are documents edited.
        /// </summary>
        /// <returns></returns>
        bool IsEditedDocuments { get; }

        /// <summary>
        /// Can edit one or more documents.
        /// </summary>
        bool CanEdit { get; }
    }
}
