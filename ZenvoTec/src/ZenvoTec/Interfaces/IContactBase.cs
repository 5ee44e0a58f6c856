using System.ComponentModel;
using DorsaLix;

namespace ZenvoTec.Interfaces
{
    /// <summary>
    /// Base of a displayed contact.
    /// </summary>
    public interface IContactBase
    {
        /// <summary>
        /// The contact data.
        /// </summary>
        CContact Contact { get; set; }

        /// <summary>
        /// Identify the contact.
        /// </summary>
        string Guid { get; }

        /// <summary>
        /// Return the user owner of the contact.
        /// </summary>
        CUser OwnerUser { get; }

        /// <summary>
        /// Is the card folded.
        /// </summary>
        bool IsFold { get; set; }

        /// <summary>
        /// Is the item selected.
        /// </summary>
        bool IsSelected { get; set; }

        /// <summary>
        /// The current server name.
        /// </summary>
        string CurrentServerName { get; set; }

        /// <summary>
        /// The display name.
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        /// The current picture.
        /// </summary>
        string CurrentPicture { get; set; }

        /// <summary>
        /// Is the contact known.
        /// </summary>
        bool ItKnown { get; }

        /// <summary>
        /// Is it a company.
        /// </summary>
        bool IsCompany { get; }

        /// <summary>
        /// Declared here so consumers can subscribe through this interface without a cast to
        /// INotifyPropertyChanged.
        /// </summary>
        event PropertyChangedEventHandler PropertyChanged;
    }
}
