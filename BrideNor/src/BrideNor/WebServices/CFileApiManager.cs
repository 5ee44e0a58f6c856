/*
 * Uploads and downloads files through an HTTP file API, reporting progress by raising
 * ProgressChanged with one ProgressEventArgs object per transfer. Upload lets the generated client
 * read the file stream while a background loop samples the stream position every 500 ms. Download
 * copies the response stream to disk in 64 KiB chunks and reports each time the whole percentage
 * changes. Both end with a Completed event. Upload returns errors in its CResult, while Download
 * returns null on any failure.
 */
using FileUpload;
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using DorsaLix;
using ZenvoTec;
using ZenvoTec.Tools;
using Newtonsoft.Json.Linq;

namespace BrideNor.WebServices
{
    /// <summary>
    /// Upload/download manager webapi service
    /// protocole : ip[:port/file]
    /// </summary>
    public class CFileApiManager
    {
        public enum ProgressType
        {
            Uploading,
            Upload_Finishing,
            Upload_Completed,
            Downloading,
            Download_Finishing,
            Download_Completed
        }

        public class ProgressEventArgs : EventArgs
        {
            public ProgressType Type { get; private set; }
            public long BytesReceived { get; set; }
            public long TotalBytesToReceive { get; private set; }
            public TimeSpan TotalTime { get; private set; }
            public object Userdata { get; set; }

            /// <summary>
            /// Ceiling rounds partial percentages up. For example, 1 of 200 bytes is 0.5%, which
            /// gives 1.
            /// </summary>
            public int ProgressPercentage
            {
                get
                {
                    return (int)Math.Ceiling((double)BytesReceived / (double)TotalBytesToReceive * 100);
                }
            }

            private long _lastBytes = 0;
            private DateTime _lastUpdate;
            private DateTime _ft;

            /// <summary>
            /// Reading this property moves the stored baseline, so each read measures the rate
            /// since the previous read.
            /// </summary>
            public double ProgressSpeed
            {
                get
                {
                    return getSpeed(BytesReceived);
                }
            }

            public double ProgressSpeedInMegaBytesPerSecond
            {
                get
                {
                    return Math.Round((ProgressSpeed / 1024) / 1024, 2);
                }
            }

            public string Filename { get; private set; }
            public string ShortFilename => Path.GetFileName(Filename);          

            public ProgressEventArgs(ProgressType type ,string filename, long length = 0)
            {
                Filename = filename;
                TotalBytesToReceive = length;
                Type = type;
                _ft = DateTime.Now;
            }

            /// <summary>
            /// The first call with nonzero bytes only records a baseline and returns -1. For
            /// example, a baseline of 1,000,000 bytes followed two seconds later by 3,000,000 bytes
            /// gives 1,000,000 bytes/s, which ProgressSpeedInMegaBytesPerSecond shows as 0.95.
            /// </summary>
            private double getSpeed(long bytes)
            {
                double speed = 0;

                if (_lastBytes == 0)
                {
                    _lastUpdate = DateTime.Now;
                    _lastBytes = bytes;
                    return -1;
                }

                var now = DateTime.Now;
                var span = now - _lastUpdate;
                var speedbytes = bytes - _lastBytes;

                // If no time has passed, this returns 0 but still moves the baseline.
                if (span.TotalSeconds > 0)
                {
                    speed = speedbytes / span.TotalSeconds;
                }

                _lastBytes = bytes;
                _lastUpdate = now;

                return speed;
            }

            /// <summary>
            /// Picks the matching finishing state from the enum name and returns the same instance,
            /// so the result can be passed straight into an event.
            /// </summary>
            public ProgressEventArgs Finishing()
            {
                if (Type.ToString().Contains("Upload"))
                    Type = ProgressType.Upload_Finishing;

                if (Type.ToString().Contains("Download"))
                    Type = ProgressType.Download_Finishing;

                return this;
            }

            /// <summary>
            /// TotalTime runs from construction of these args to this call.
            /// </summary>
            public ProgressEventArgs Completed()
            {
                if (Type.ToString().Contains("Upload"))
                    Type = ProgressType.Upload_Completed;

                if (Type.ToString().Contains("Download"))
                    Type = ProgressType.Download_Completed;

                TotalTime = DateTime.Now - _ft;
                return this;
            }
        }

        private readonly FilesClient _fileUploadClient;

        public event EventHandler<ProgressEventArgs> ProgressChanged;

        public string Protocol { get; private set; }
        public string Servername { get; private set; }
        public int Port { get; private set; }

        public CFileApiManager(RaldaNo.WEBSERVICES_CONNECTION_TYPE connectionType, string servername, int port)
        {
            Protocol = connectionType.ToString();
            Servername = servername;
            Port = port;

            // This ten-minute timeout covers each request, so a long upload or download that runs
            // past it fails.
            HttpClient client = new HttpClient()
            {
                Timeout = TimeSpan.FromMinutes(10)
            };

            _fileUploadClient = new FilesClient(client)
            {
                BaseUrl = $"{Protocol}://{Servername}:{Port}"
            };
        }

        /// <summary>
        /// Upload a file 
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="userdata"></param>
        /// <returns></returns>
        public async Task<CResult<string>> Upload(string filename, object userdata = null)
        {
            CancellationTokenSource cancellationToken = new CancellationTokenSource();
            CResult<string> result = new CResult<string>();
            
            try
            {
                using (var stream = File.OpenRead(filename))
                {
                    // Resets the position so the first progress sample reads 0.
                    stream.Position = 0;

                    var file = new FileUpload.FileParameter(stream, Path.GetFileName(filename), MimeTypes.GetContentType(filename));
                    var progress = new ProgressEventArgs(ProgressType.Uploading, filename, stream.Length) { Userdata = userdata };

                    bool loop = true;

                    // StartNew with an async lambda returns a nested task. Awaiting it waits only
                    // until the loop's first delay, so the upload below starts while sampling goes
                    // on in the background.
                    await Task.Factory.StartNew(async () =>
                    {
                        while (loop)
                        {
                            if (loop)
                            {
                                // The position advances as UploadAsync consumes the stream. The
                                // same args object is later passed to Completed.
                                progress.BytesReceived = stream.Position;

                                ProgressChanged?.Invoke(this, progress);

                                // Leaves the loop once the file has been fully read. The Finishing
                                // event then follows if the upload has not yet returned.
                                if (stream.Position >= stream.Length)
                                    break;
                            }
                            await Task.Delay(500);
                        }
                        // If UploadAsync has already returned, loop is false and no Finishing
                        // event is raised.
                        if (loop)
                            ProgressChanged?.Invoke(this, progress.Finishing());
                    }, cancellationToken.Token);

                    string response = await _fileUploadClient.UploadAsync(file);

                    ProgressChanged?.Invoke(this, progress.Completed());

                    // Stops the sampling loop at its next check after the delay.
                    loop = false;

                    result.Result = response;
                }
            }
            catch (ApiException ex)
            {
                // A server error body is read as JSON with a detail field; if the body is not such
                // JSON the exception message is used instead.
                try
                {
                    result.ErrorMessage = (string)JObject.Parse(ex.Response)["detail"];
                }
                catch (Exception)
                {
                    result.ErrorMessage = ex.Message;
                }
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
            }
            finally
            {
                // Cancelled after the work is done. StartNew checks the token only before the task
                // begins.
                cancellationToken.Cancel();
            }

            return result;
        }

        /// <summary>
        /// Download a file
        /// </summary>
        /// <param name="id"></param>
        /// <param name="filename"></param>
        /// <param name="userdata"></param>
        /// <returns></returns>
        public async Task<FileResponse> Download(string id, string filename, long fileSize, object userdata = null)
        {
            try
            {
                int bufferSize = 65536;
                var buffer = new byte[bufferSize];
                long totalRead = 0;
                int lastProgress = -1;

                // The download is requested before the local file is created, so a request failure
                // leaves no file behind.
                var result = await _fileUploadClient.DownloadAsync(id);

                // FileMode.Create replaces any existing file at this path.
                using (var fs = new FileStream(filename, FileMode.Create))
                {
                    IProgress<ProgressEventArgs> progress = new SynchronousProgress<ProgressEventArgs>((args) =>
                    {
                        ProgressChanged?.Invoke(this, args);
                    });

                    var progressArgs = new ProgressEventArgs(ProgressType.Downloading, filename, fileSize) { Userdata = userdata };

                    // A default token is never cancelled, so the checks below never throw.
                    CancellationToken cancellationToken = default;

                    while (true)
                    {
                        int bytesRead = await result.Stream.ReadAsync(buffer, 0, buffer.Length, cancellationToken);

                        if (bytesRead == 0)
                            break;

                        await fs.WriteAsync(buffer, 0, bytesRead, cancellationToken);
                        cancellationToken.ThrowIfCancellationRequested();

                        totalRead += bytesRead;
                        progressArgs.BytesReceived = totalRead;

                        // Reports only when the rounded percentage changes. With fileSize
                        // 1,000,000, the first 65,536 bytes give 6.55%, which rounds up to 7 and
                        // is reported.
                        if (progressArgs.ProgressPercentage != lastProgress)
                            progress.Report(progressArgs);

                        lastProgress = progressArgs.ProgressPercentage;
                    }

                    // Raised once after the stream is exhausted. It goes directly to the event
                    // rather than through the progress reporter.
                    ProgressChanged?.Invoke(this, progressArgs.Completed());
                }

                // The returned response's stream has already been read to the end.
                return result;
            }
            catch (Exception)
            {
                // Any failure, including a write error part-way through, gives null, and a partly
                // written file may remain on disk.
                return null;
            }
        }
    }
}
