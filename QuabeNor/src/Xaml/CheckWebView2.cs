/*
 * Makes sure a local webview2 folder exists, downloading and unpacking it from the current server
 * when it is missing. CheckAndUpdate only tests whether the folder exists, then starts a
 * DownloadManager whose progress drives the shared notification manager. On completion, the
 * archive is extracted on a worker thread, each extracted file's name and length is saved to the
 * lite database, the progress is reset, and UpdateCompleted is raised. The single instance is
 * created lazily under a lock.
 */
using GalaSoft.MvvmLight;
using System;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using TWS_Localizing;
using TWS_Localizing.Languages;
using TWS_Logger;
using TWS_Manager;
using ZenvoTec;
using ZenvoTec.Messenger;
using DaldaLia;

namespace QuabeNor.Xaml
{
    public class CWebViewFile : ZenvoTec.Interfaces.ILiteDatabase
    {
        public int Id { get; set; }

        public string Filename { get; set; }

        public long Length { get; set; }
    }

    public class CheckWebView2 : ObservableObject
    {
        #region Variables

        private static readonly object _locker = new object();
        private static CheckWebView2 _instance;

        private readonly string _folder = @".\webview2";
        private readonly string _uri = "http://localhost/tws/clients/v5/webview2.zip";
        /// <summary>
        /// Read once when the singleton is constructed, so later changes to the current user's
        /// server are not seen by this instance.
        /// </summary>
        private readonly string _servername = ViewModelLocator.CurrentUser.CurrentServerName;
        private readonly string _tempFolder = Path.GetTempPath();

        #endregion

        public static CheckWebView2 Instance
        {
            get
            {
                lock (_locker)
                {
                    if (_instance == null)
                        _instance = new CheckWebView2();

                    return _instance;
                }
            }
        }

        public event EventHandler UpdateCompleted;

        public void CheckAndUpdate()
        {
            if (!Check())
                Update();
        }

        #region Methods

        public bool Check()
        {
            CLogger.Debug("MyWebView2=> Check");
            CLogger.Debug("MyWebView2=> Check Folder Exist");

            if (Directory.Exists(_folder))
                return true;

            CLogger.Debug("MyWebView2=> Folder Dont Exist");
            return false;
        }

        public void Update()
        {
            try
            {
                // A zero progress value is treated as meaning no download is running. The value
                // goes back to 0 only after install finishes, so a second call during a download
                // does nothing.
                if (ViewModelLocator.Instance.Main.NotificationManager.PercentProgress == 0)
                {
                    // Old file records are removed before the download starts, so the database
                    // only ever lists files from the latest install.
                    CTwsManager.DbLiteManager.DeleteAll<CWebViewFile>();

                    DownloadManager client = new DownloadManager(_uri, _servername);
                    client.DownloadProgressChanged += onDownloadProgressChanged;
                    client.DownloadDataCompleted += onDownloadDataCompleted;

                    CLogger.Info($"Download on path : {_tempFolder}");
                    client.DownloadFile(_tempFolder);
                    openNotification();
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        #endregion

        private void onDownloadProgressChanged(object sender, DownloadManager.DownloadProgressEventArgs e)
        {
            ViewModelLocator.Instance.Main.NotificationManager.PercentProgress = e.ProgressPercentage;
            ViewModelLocator.Instance.Main.NotificationManager.InfoProgress = $"{e.ProgressPercentage} % / {e.ProgressSpeedInMegaBytesPerSecond} Mo/s";
        }

        private void onDownloadDataCompleted(object sender, EventArgs e)
        {
            var client = sender as DownloadManager;
            if (client != null)
            {
                // TaskMonitor runs the asynchronous completion from this synchronous event
                // handler.
                Sharpnado.Tasks.TaskMonitor.Create(async () => await onDownloadDataCompleted(client.DownloadFullPath));
            }
        }

        private async Task onDownloadDataCompleted(string source)
        {
            openNotification();
            CLogger.Info("Installing WebView2 Package");

            ViewModelLocator.Instance.Main.NotificationManager.InfoProgress = "Installing";
            await install(source);

            ViewModelLocator.Instance.Main.NotificationManager.InfoProgress = "Finished";
            ViewModelLocator.Instance.Main.NotificationManager.PercentProgress = 0;
            openNotification(true);

            UpdateCompleted?.Invoke(this, new EventArgs());
            CLogger.Info("WebView2 Package installed");
        }

        private async Task install(string source)
        {
            await Task.Run(() =>
            {
                CLogger.Debug($"WebView2 => Folder Create");
                // The old folder is removed first, so extraction does not collide with existing
                // files and no stale files remain.
                if (Directory.Exists(_folder))
                    Directory.Delete(_folder, true);

                CLogger.Debug($"WebView2 => Zip Extract");
                // The archive is extracted into the working directory, and files are then listed
                // under _folder, so only entries inside that folder are recorded.
                ZipFile.ExtractToDirectory(source, ".");

                string[] filenameFromFolder = Directory.GetFiles(_folder, "*.*", SearchOption.AllDirectories);

                CLogger.Debug($"WebView2 => Add to Database");
                foreach (string filepath in filenameFromFolder)
                {

                    FileInfo fifile = new FileInfo(filepath);
                    CTwsManager.DbLiteManager.Save(new CWebViewFile()
                    {
                        Filename = fifile.FullName,
                        Length = fifile.Length
                    });
                }

                CLogger.Debug($"WebView2 => Install finished");
            });
        }

        private void openNotification(bool canClose = false)
        {
            // Every call reuses the same Id. Only the final call passes canClose, which sets
            // OpeningTime to 2 and allows manual closing.
            var args = new CNotificationGeneric()
            {
                Id = "DownloadProgress",
                OpeningTime = canClose ? 2 : 0,
                Content = "NotificationDownload",
                Title = Language.Download,
                DisplayValidationButtons = false,
                DisplayCancelButton = false,
                CanManualClose = canClose
            };
            CMessengerManager.OPEN_POPUP.Send(args);
        }
    }
}
