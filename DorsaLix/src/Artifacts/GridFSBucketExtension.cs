/*
 * Copies files between the local disk and a MongoDB GridFS bucket in fixed-size chunks, reporting
 * progress through an optional IProgress callback. Each report is a new BasicProgress snapshot
 * carrying the byte counts, the GridFS id, the local path and whether the step is an upload, a
 * download or completion. Upload returns the id the bucket assigns, which a caller passes back to
 * DownloadFile to fetch the same file later. Progress is optional: a null callback skips every
 * report.
 */
using System;
using MongoDB.Bson;
using MongoDB.Driver.GridFS;
using System.Threading.Tasks;
using System.IO;

namespace DorsaLix.Artifacts
{
    public static class GridFSBucketExtension
    {
        
        public enum ProgressType
        {
            Upload,
            Download,
            Complete
        }

        /// <summary>
        /// Immutable snapshot of one transfer step, except Id, which keeps a setter.
        /// </summary>
        public class BasicProgress
        {
            public ProgressType Type { get; }
            public FileInfo FileInfo { get; }
            public ObjectId Id { get; set; }
            public long TotalSize { get; }
            public long CurrentSize { get; }
            /// <summary>
            /// The division is done in double, so 127500 of 255000 bytes gives 50 rather than the 0
            /// that integer division would give.
            /// </summary>
            public double Percentage => (double)CurrentSize / TotalSize * 100;
            /// <summary>
            /// Rounds to two decimals, so a third of the bytes shows as "33.33%".
            /// </summary>
            public string Display => $"{RoundedPercentage(2)}%";
            public double RoundedPercentage(int decimalCount) => Math.Round(Percentage, decimalCount);
            public BasicProgress(long current, long total, ObjectId id, string path, ProgressType type)
            {
                CurrentSize = current;
                TotalSize = total;
                Id = id;
                // FileInfo only wraps the path; building it does not require the file to exist.
                FileInfo = new FileInfo(path);
                Type = type;
            }
        }

        /// <summary>
        /// The GridFS file name is the local file name without its directory, so uploads from
        /// different folders with the same name get the same name in the bucket, each under its own
        /// id.
        /// </summary>
        public static async Task<ObjectId> UploadFile(this GridFSBucket bucket,
            string localPath, IProgress<BasicProgress> progress, GridFSUploadOptions options = null)
        {
            // Each read takes up to 255000 bytes, so a 600000-byte file is sent in three chunks:
            // 255000, 255000 and 90000.
            byte[] buffer = new byte[255000];
            ObjectId id;

            using (var localStream = File.OpenRead(localPath))
                using (var uploadStream = await bucket.OpenUploadStreamAsync(Path.GetFileName(localPath), options))
            {
                // The id is read before any data is written, so every progress report, including
                // the first, already carries it.
                id = uploadStream.Id;
                int read = 0;
                while ((read = await localStream.ReadAsync(buffer, 0, buffer.Length)) > 0)
                {
                    // The read has already moved Position forward, so the reports before and after
                    // the write carry the same counts.
                    progress?.Report(new BasicProgress(localStream.Position, localStream.Length, id, localPath, ProgressType.Upload));
                    await uploadStream.WriteAsync(buffer, 0, read);
                    progress?.Report(new BasicProgress(localStream.Position, localStream.Length, id, localPath, ProgressType.Upload));
                }
                // Completion is reported inside the using block, before the upload stream is
                // disposed.
                progress?.Report(new BasicProgress(localStream.Position, localStream.Length, id, localPath, ProgressType.Complete));
            }
            return id;
        }

        /// <summary>
        /// Writes the GridFS file with the given id to localPath, creating any missing parent
        /// folders; File.Create replaces an existing file there.
        /// </summary>
        public static async Task DownloadFile(this GridFSBucket bucket, ObjectId id,
            string localPath, IProgress<BasicProgress> progress)
        {
            // Downloads use 1024-byte chunks, so a 10000-byte file gives ten progress reports:
            // nine full chunks and one of 784 bytes.
            byte[] buffer = new byte[1024];
            Directory.CreateDirectory(Path.GetDirectoryName(localPath));
            using (var localStream = File.Create(localPath))
                using (var downloadStream = await bucket.OpenDownloadStreamAsync(id))
                {
                    int read = 0;
                    while ((read = await downloadStream.ReadAsync(buffer, 0, buffer.Length)) > 0)
                    {
                        await localStream.WriteAsync(buffer, 0, read);
                        // The total comes from the GridFS stream's length, while the current count
                        // is what has been written locally so far.
                        progress?.Report(new BasicProgress(localStream.Position, downloadStream.Length, id, localPath, ProgressType.Download));
                    }
                    // Completion uses the local file's own length as its total, which matches the
                    // bytes written.
                    progress?.Report(new BasicProgress(localStream.Position, localStream.Length, id, localPath, ProgressType.Complete));
                }
        }
    }
}
