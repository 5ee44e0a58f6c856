/*
 * Shows a download notification whose constructor ignores its argument and whose result is always
 * true.
 */
using ZenvoTec;
using ZenvoTec.Interfaces;
using DradeNix;

namespace TWS_Notification
{
    public partial class NotificationDownload : INotificationMessage
    {
        public NotificationDownload(CNotificationGeneric notificationGeneric)
        {
            InitializeComponent();
        }

        public object GetNotificationResult()
        {
            return true;
        }
    }
}
