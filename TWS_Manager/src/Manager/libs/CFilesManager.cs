/*
 * Wraps the shared DbLiteManager file storage, where files are addressed by a string id, and adds
 * one helper that writes a stream to a disk folder. Loading copies the stored content into a
 * MemoryStream, so the returned CFile can still be read after the storage read stream has been
 * disposed.
 */
using LiteDB;
using System;
using System.Collections.Generic;
using System.IO;
using DorsaLix;
using TWS_Logger;

namespace TWS_Manager.Manager.libs
{
    public class CFilesManager
    {
        public void Save(string id, string fileName, Stream stream)
        {
            CTwsManager.DbLiteManager.SaveFile(id, fileName, stream);
        }

        /// <summary>
        /// Returns null when no file is stored under this id.
        /// </summary>
        public CFile Load(string id)
        {
            LiteFileInfo<string> fileInfo = CTwsManager.DbLiteManager.GetFile(id);
            if (fileInfo != null)
            {
                return getFile(fileInfo);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// The whole file is buffered in memory, and the buffer is rewound to 0 so that callers
        /// read it from the start.
        /// </summary>
        private static CFile getFile(LiteFileInfo<string> fileInfo)
        {
            using (var st = fileInfo.OpenRead())
            {
                MemoryStream memStream = new MemoryStream();
                st.CopyTo(memStream);
                memStream.Seek(0, SeekOrigin.Begin);
                return new CFile()
                {
                    Guid = fileInfo.Id,
                    Name = fileInfo.Filename,
                    Size = fileInfo.Length,
                    Stream = memStream
                };
            }
        }

        /// <summary>
        /// The iterator is lazy: each file is read and buffered only when the caller reaches it in
        /// the enumeration.
        /// </summary>
        public IEnumerable<CFile> LoadAll(string idStartWith)
        {
            foreach (var iFile in CTwsManager.DbLiteManager.GetFiles(idStartWith))
            {
                yield return getFile(iFile);
            }
        }

        /// <summary>
        /// Creates the folder if it is missing. FileMode.Create overwrites an existing file of the
        /// same name, and copying starts at inputStream's current position.
        /// </summary>
        public static void SaveStreamAsFile(string filePath, Stream inputStream, string fileName)
        {
            DirectoryInfo info = new DirectoryInfo(filePath);
            if (!info.Exists)
            {
                info.Create();
            }

            string path = Path.Combine(filePath, fileName);
            using (Stream outputFileStream = new FileStream(path, FileMode.Create))
            {
                inputStream.CopyTo(outputFileStream);
            }
        }

        public bool Remove(string id)
        {
            return CTwsManager.DbLiteManager.DeleteFile(id);
        }

        public bool Exists(string id)
        {
            return CTwsManager.DbLiteManager.ExistsFile(id);
        }
    }
}
