using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading.Tasks;
using DorsaLix;
using TWS_Localizing;
using TWS_Logger;
using TWS_Manager;

namespace TWS_Caller_V5.Helpers
{
    /// <summary>
    /// Progress of an update: Value from 0 to 99 within the phase.
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        public int Value { get; set; }
    }

    /// <summary>
    /// Updates the client from the release feed of its server (http://SERVER/tws/clients/v5/): a
    /// RELEASES file ("SHA1 file size" per line) beside the "NAME-VERSION-full.nupkg" packages,
    /// each version installed in its own "app-VERSION" folder next to the running one.
    /// </summary>
    public static class UpdaterHelper
    {
        private const string DefaultFeed = "http://localhost/tws/clients/v5/";

        public static event EventHandler<ProgressEventArgs> ProgressBegin;
        public static event EventHandler<ProgressEventArgs> ProgressDownload;
        public static event EventHandler<ProgressEventArgs> ProgressUpdate;
        public static event EventHandler<ProgressEventArgs> ProgressCompleted;

        /// <summary>
        /// True from the start of a download until the new version is in place or the update failed.
        /// </summary>
        public static bool Updating { get; private set; }

        /// <summary>
        /// The server the client was installed from: appSettings key "ServerName", empty when unset
        /// so that Init.Load falls back to the last server used.
        /// </summary>
        public static string ServerName => ConfigurationManager.AppSettings["ServerName"] ?? string.Empty;

        /// <summary>
        /// Result true when a newer version was installed (the caller then shuts down); false when
        /// the running version is the newest or no feed answers. A failure gives the
        /// "UpdateMessageFailure" text.
        /// </summary>
        public static async Task<CResult<bool>> Update(string servername, string url = "")
        {
            CResult<bool> result = new CResult<bool>();
            try
            {
                string feed = string.IsNullOrWhiteSpace(url) ? CTwsManager.ChooseUriProtocol(DefaultFeed, servername) : url;
                if (feed == null)
                {
                    CLogger.Info($"UpdaterHelper - no feed on {servername}");
                    return result;
                }
                if (!feed.EndsWith("/")) feed += "/";

                string entryName = Assembly.GetEntryAssembly().GetName().Name;
                Version current = Assembly.GetEntryAssembly().GetName().Version;

                string releases;
                using (WebClient client = new WebClient())
                {
                    releases = await client.DownloadStringTaskAsync(feed + "RELEASES");
                }

                // Lines "SHA1 NAME-VERSION-full.nupkg SIZE": the newest full package of this program.
                var newest = releases.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(u => u.Trim().Split(' '))
                    .Where(u => u.Length >= 2 && u[1].StartsWith(entryName + "-") && u[1].EndsWith("-full.nupkg"))
                    .Select(u => new { Sha1 = u[0], File = u[1], Version = Version.Parse(u[1].Substring(entryName.Length + 1, u[1].Length - entryName.Length - 1 - "-full.nupkg".Length)) })
                    .OrderByDescending(u => u.Version)
                    .FirstOrDefault();

                if (newest == null || newest.Version <= current)
                {
                    CLogger.Info($"UpdaterHelper - no newer version than {current} on {feed}");
                    return result;
                }

                CLogger.Info($"UpdaterHelper - update {current} -> {newest.Version} from {feed}");
                Updating = true;
                ProgressBegin?.Invoke(null, new ProgressEventArgs());
                waiter(true);

                string package = Path.Combine(Path.GetTempPath(), newest.File);
                using (WebClient client = new WebClient())
                {
                    client.DownloadProgressChanged += (s, e) => ProgressDownload?.Invoke(null, new ProgressEventArgs { Value = Math.Min(e.ProgressPercentage, 99) });
                    await client.DownloadFileTaskAsync(feed + newest.File, package);
                }

                using (SHA1 sha1 = SHA1.Create())
                using (FileStream stream = File.OpenRead(package))
                {
                    string hash = BitConverter.ToString(sha1.ComputeHash(stream)).Replace("-", "");
                    if (!string.Equals(hash, newest.Sha1, StringComparison.OrdinalIgnoreCase))
                    {
                        throw new Exception($"{newest.File}: SHA1 mismatch");
                    }
                }

                // The program files are under lib/<framework>/ in the package; they go to the
                // app-VERSION folder beside the running one.
                string appFolder = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                string target = Path.Combine(Path.GetDirectoryName(appFolder), "app-" + newest.Version);
                await Task.Run(() =>
                {
                    using (ZipArchive zip = ZipFile.OpenRead(package))
                    {
                        var entries = zip.Entries.Where(u => u.FullName.StartsWith("lib/") && !string.IsNullOrEmpty(u.Name)).ToList();
                        for (int i = 0; i < entries.Count; i++)
                        {
                            string relative = string.Join(Path.DirectorySeparatorChar.ToString(), entries[i].FullName.Split('/').Skip(2));
                            string file = Path.Combine(target, relative);
                            Directory.CreateDirectory(Path.GetDirectoryName(file));
                            entries[i].ExtractToFile(file, true);
                            ProgressUpdate?.Invoke(null, new ProgressEventArgs { Value = i * 99 / Math.Max(entries.Count, 1) });
                        }
                    }
                });
                File.Delete(package);

                Process.Start(Path.Combine(target, Path.GetFileName(Assembly.GetEntryAssembly().Location)));
                waiter(false);
                result.Result = true;
                ProgressCompleted?.Invoke(null, new ProgressEventArgs { Value = 99 });
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                Updating = false;
                waiter(false);
                result.ErrorMessage = LangHelper.GetString("UpdateMessageFailure") + " " + e.Message;
            }
            return result;
        }

        /// <summary>
        /// Opens or closes the waiting window. Update reaches the window (WPF) only through here, so
        /// its check runs where WPF is not loaded.
        /// </summary>
        private static void waiter(bool open)
        {
            if (open) UpdateWaiter.Open(); else UpdateWaiter.Quit();
        }
    }
}
