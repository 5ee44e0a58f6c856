/*
 * Saves a server-held file to a path the user picks and shows the download's progress as a popup
 * notification. The notification built before the download is passed as user data to the file API,
 * and the static progress handler reads it back from each event and resends it through the
 * messenger, first as a progress update and then as an open-file notice.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Sharpnado.Tasks;
using TWS_Localizing.Languages;
using ZenvoTec;
using ZenvoTec.Messenger;
using DorsaLix;
using BrideNor;
using BrideNor.WebServices;

namespace VelneVo.PrattleManager
{
    public class CDownloadFile
    {

        public static void Download(CFile file)
        {
            // Runs the async download through the task monitor, so the caller returns at once
            // without awaiting it.
            TaskMonitor.Create(() => download(file));
        }

        private static async Task download(CFile file)
        {
            SaveFileDialog d = new SaveFileDialog
            {
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                FileName = file.Name
            };

            if (d.ShowDialog() == DialogResult.OK)
            {
                // Adding the ticks to the Id keeps it unique per attempt, so downloading the same
                // file twice gives two separate notifications.
                CNotificationGeneric n = new CNotificationGeneric
                {
                    Id = $"{file.Guid}-{DateTime.Now.Ticks}",
                    OpeningTime = 0,
                    Content = "NotificationFileDownload",
                    Title = Language.Download,
                    DisplayValidationButtons = false,
                    DisplayCancelButton = false,
                    CanManualClose = true
                };

                // Subscribed before the download starts so its progress events reach the handler,
                // which removes itself on completion.
                CWebServicesManager.Instance.FileApi.ProgressChanged += fileApi_ProgressChanged;
                await CWebServicesManager.Instance.FileApi.Download(file.Guid, d.FileName, file.Size, n);
            }
        }

        private static void fileApi_ProgressChanged(object sender, CFileApiManager.ProgressEventArgs e)
        {
            // Events whose user data is not a notification are ignored.
            CNotificationGeneric n = e.Userdata as CNotificationGeneric;
            if (n != null)
            {
                if (e.Type == CFileApiManager.ProgressType.Downloading)
                {
                    // Update download progress
                    n.PlaySound = false;
                    n.Userdata = e;
                    CMessengerManager.OPEN_POPUP.Send(n);

                }
                else if (e.Type == CFileApiManager.ProgressType.Download_Completed)
                {

                    // Without this, each later download would add another subscription and the
                    // handler would run more than once per event.
                    CWebServicesManager.Instance.FileApi.ProgressChanged -= fileApi_ProgressChanged;
                    n.CanManualClose = true;
                    n.OpeningTime = 20;
                    n.PlaySound = true;
                    n.Content = "NotificationFileOpen";
                    CMessengerManager.OPEN_POPUP.Send(n);

                }
            }
        }
    }
}
