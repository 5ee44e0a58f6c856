using System.Windows;
using System.Windows.Controls;
using Telvirex.TWS.GenericClass;
using ZenvoTec;
using DradeNix;

namespace TWS_Notification
{
    /// <summary>
    /// Toast for a contact's network presence change (opened by NotificationLoader): the contact's
    /// name over the new status, built in code.
    /// </summary>
    public class NotificationPresence : NotificationControl
    {
        public override DradeNix.ENotificationType NotificationType => DradeNix.ENotificationType.Information;

        /// <summary>
        /// The id is the contact guid, so a newer change of the same contact closes with it.
        /// </summary>
        public NotificationPresence(CContactExt contact, CGenericPresence presence) : base(presence.ContactGuid, 30)
        {
            Title = contact?.DisplayName;
            DataContext = presence;

            StackPanel panel = new StackPanel { Margin = new Thickness(5) };
            panel.Children.Add(new TextBlock { Text = contact?.DisplayName, FontWeight = FontWeights.Bold, TextTrimming = TextTrimming.CharacterEllipsis });
            panel.Children.Add(new TextBlock { Text = presence.StatusBusy, TextWrapping = TextWrapping.Wrap });
            Content = panel;
        }
    }
}
