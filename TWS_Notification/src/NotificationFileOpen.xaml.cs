/*
 * Notification body listing files. A hyperlink opens a file through Explorer, an icon button shows
 * it selected in its folder, and both then close the hosting window. As an INotificationMessage it
 * always reports true as its result.
 */
using System.Diagnostics;
using System.IO;
using System.Windows.Controls;
using System.Windows.Documents;
using ZenvoTec;
using TWS_Notification;
using TWS_Localizing;

namespace TWS_Notification
{
    public partial class NotificationFileOpen : UserControl, INotificationMessage
    {
        #region Constructeurs

        public NotificationFileOpen(CNotificationGeneric notificationGeneric)
        {
            InitializeComponent();
            DataContext = notificationGeneric;
        }

        #endregion

        #region Methodes

        public object GetNotificationResult()
        {
            return true;
        }

        private void Hyperlink_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (sender is Hyperlink hyperlink)
            {
                // The path comes from the hyperlink's CommandParameter. GetFullPath resolves a
                // relative path against the current working directory, and the quotes keep a path
                // with spaces as one argument.
                var fileName = hyperlink.CommandParameter.ToString();
                fileName = Path.GetFullPath(fileName);
                Process.Start("explorer.exe", "\"" + fileName + "\"");
                Close();
            }
        }

        private void btnHiddenFiles_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (sender is QuabeNor.MyIconButton myIconButton)
            {
                var fileName = myIconButton.CommandParameter?.ToString();
                fileName = Path.GetFullPath(fileName);
                // Explorer's /select, switch opens the containing folder with this item
                // highlighted, rather than opening the file itself.
                Process.Start("explorer.exe", "/select,\"" + fileName + "\"");
                Close();
            }
        }

        public void Close()
        {
            var window = System.Windows.Window.GetWindow(this);
            // The cast requires the hosting window to be a WindowBase; when the control has no
            // window, nothing is closed.
            if (window != null)
            {
                ((QuabeNor.WindowBase)window).Close();
            }
        }

        #endregion
    }
}
