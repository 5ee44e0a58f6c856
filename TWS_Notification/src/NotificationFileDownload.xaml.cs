/*
 * Shows a file download notification bound to the given notification data; its result is always
 * true.
 */
using ZenvoTec;
using ZenvoTec.Interfaces;
using DradeNix;

namespace TWS_Notification
{
    public partial class NotificationFileDownload : INotificationMessage
    {
        public NotificationFileDownload(CNotificationGeneric notificationGeneric)
        {
            InitializeComponent();
            DataContext = notificationGeneric;
        }

        public object GetNotificationResult()
        {
            return true;
        }


    }
}
