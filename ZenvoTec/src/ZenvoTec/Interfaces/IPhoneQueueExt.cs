using System.Collections.ObjectModel;
using DorsaLix;

namespace ZenvoTec.Interfaces
{
    /// <summary>
    /// Wraps a CPhoneQueue with the display flags and the live list of waiting contacts.
    /// </summary>
    public interface IPhoneQueueExt
    {
        /// <summary>
        /// Is it an external phone number.
        /// </summary>
        bool IsExternal { get; set; }

        /// <summary>
        /// Is the custom info displayed.
        /// </summary>
        bool IsDisplayCustomInfo { get; set; }

        /// <summary>
        /// Is it a display.
        /// </summary>
        bool IsDisplay { get; set; }

        CPhoneQueue PhoneQueue { get; set; }

        ObservableCollection<CQueueWaitingContacts> WaitingContacts { get; }
    }
}
