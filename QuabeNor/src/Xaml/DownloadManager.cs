using System;
using System.IO;
using System.Net;

namespace QuabeNor.Xaml
{
    /// <summary>
    /// Downloads one file over HTTP into a folder, reporting progress. The host of the address
    /// ("localhost" in the callers' addresses) is replaced by the server name when one is given.
    /// </summary>
    public class DownloadManager
    {
        public class DownloadProgressEventArgs : EventArgs
        {
            public int ProgressPercentage { get; set; }
            public double ProgressSpeedInMegaBytesPerSecond { get; set; }
        }

        private readonly Uri _uri;
        private DateTime _start;

        public event EventHandler<DownloadProgressEventArgs> DownloadProgressChanged;
        public event EventHandler DownloadDataCompleted;

        /// <summary>Full path of the downloaded file, set by DownloadFile.</summary>
        public string DownloadFullPath { get; private set; }

        public DownloadManager(string uri, string servername)
        {
            UriBuilder builder = new UriBuilder(uri);
            if (!string.IsNullOrEmpty(servername))
                builder.Host = servername;
            _uri = builder.Uri;
        }

        /// <summary>Starts the download into the folder; the events tell the progress and the end.</summary>
        public void DownloadFile(string folder)
        {
            DownloadFullPath = Path.Combine(folder, Path.GetFileName(_uri.LocalPath));
            WebClient client = new WebClient();
            client.DownloadProgressChanged += (s, e) =>
            {
                double seconds = (DateTime.Now - _start).TotalSeconds;
                DownloadProgressChanged?.Invoke(this, new DownloadProgressEventArgs
                {
                    ProgressPercentage = e.ProgressPercentage,
                    ProgressSpeedInMegaBytesPerSecond = seconds > 0 ? Math.Round(e.BytesReceived / seconds / 1024 / 1024, 2) : 0
                });
            };
            client.DownloadFileCompleted += (s, e) =>
            {
                client.Dispose();
                DownloadDataCompleted?.Invoke(this, EventArgs.Empty);
            };
            _start = DateTime.Now;
            client.DownloadFileAsync(_uri, DownloadFullPath);
        }
    }
}
