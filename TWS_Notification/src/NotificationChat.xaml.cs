/*
 * Shows chat notifications in one toaster. Each instance adds its CNotification to a list shared
 * by every instance and binds to that list. Messages that arrive while the chat toaster is open
 * stack up in it, and one that arrives after it closed starts a fresh list.
 */
using System.Collections.Generic;
using System.Windows;
using DorsaLix;
using ZenvoTec.Enums;
using TWS_Notification;
using DradeNix;

namespace TWS_Notification
{
    public partial class NotificationChat : NotificationControl
    {
        #region Constants

        public const string chatId = "CHAT_NOTIFICATION";

        #endregion Constants

        #region Champs

        /// <summary>
        /// Static, so one list serves all chat toasters for the life of the process; only the
        /// constructor and onFinishActionEvent empty it.
        /// </summary>
        private static readonly List<CNotification> _notifications = new List<CNotification>();

        private CNotification _notification;

        #endregion Champs

        #region Propriétés

        /// <summary>
        /// Overrides the 30 passed to the base constructor: the base sets Timer from this getter,
        /// so a chat countdown starts at 20.
        /// </summary>
        public override int OpeningTime => 20;

        public override bool InactivityTime => true;

        public override ENotificationType NotificationType => ENotificationType.Chat;

        #endregion Propriétés

        #region Constructeurs

        public NotificationChat(CNotification notification) : base(chatId, 30)
        {
            InitializeComponent();
            if (!CNotificationWindow.IsOpen(chatId))
            {
                _notifications.Clear();
            }

            _notifications.Add(notification);
            DataContext = _notifications;
        }

        ~NotificationChat()
        {
            Dispose();
        }

        #endregion Constructeurs

        #region Méthodes

        private void onFinishActionEvent(object sender, System.EventArgs e)
        {
            _notifications.Clear();
            Close();
        }

        #endregion Méthodes
    }
}
