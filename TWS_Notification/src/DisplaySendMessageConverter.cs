/*
 * Builds the header text for a batch of notifications shown through WPF binding. When every
 * notification in the list has the same owner, the text names that owner and uses singular or
 * count-formatted localized wording. It switches to group wording when the first item's contact is
 * a personal group. Any other input gets a generic label.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Data;
using RaldaNo;
using DorsaLix;
using TWS_Localizing.Languages;

namespace TWS_Notification
{
    public class DisplaySendMessageConverter : IValueConverter
    {
        #region Interface IValueConverter

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is List<CNotification> notifs)
            {
                // Distinct owner guids decide the case: two notes from the same owner give one
                // guid, so the owner-specific text is used.
                string[] ownersGuid = notifs.Select(u => u.OwnerGuid).Distinct().ToArray();
                if (ownersGuid.Length == 1)
                {
                    CNotification notif = notifs[0];
                    string owner = $"{notif.OwnerFirstName} {notif.OwnerLastName}".Trim();
                    // The property is looked up by reflection, so notification types without a
                    // UserData property skip the group branch.
                    PropertyInfo pi = notif.GetType().GetProperty("UserData");
                    if (pi != null)
                    {
                        CContact contact = (CContact)pi.GetValue(notif);
                        if (contact != null && contact.IsGroup && contact.Type == EContactType.PERSONAL)
                        {
                            string x1 = notifs.Count == 1 ? Language.Notification_NoteForGroup : string.Format(Language.Notification_NotesForGroup, notifs.Count);
                            return $"{owner} {x1} \"{contact.Firstname}\"";
                        }
                    }
                    string x2 = notifs.Count == 1 ? Language.Notification_NoteForYou : string.Format(Language.Notification_NotesForYou, notifs.Count);
                    return $"{owner.Trim()} {x2}";
                }
            }

            return Language.Notification_Notes;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => throw new NotSupportedException();

        #endregion Interface IValueConverter
    }
}
