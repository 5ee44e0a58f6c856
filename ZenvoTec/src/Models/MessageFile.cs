/*
 * Wraps each file of a document in a typed file object for a message, choosing a picture, audio or
 * plain data wrapper by MIME type. The picture and audio wrappers store protocol, server and port,
 * so their Url and Thumbnail point at the server's file endpoint. The plain data wrappers leave
 * those values unset. Files is created on first access and filled in the constructor.
 */
using System;
using System.Collections.ObjectModel;
using DorsaLix;
using TWS_Logger;
using ZenvoTec.Interfaces;
using ZenvoTec.Tools;

namespace ZenvoTec
{
    public class CMessageFile : CMessageBase
    {
        private ObservableCollection<IFile> _files;

        public CMessageFile(CUser user, CDocument document, String protocol, String servername, Int32 port)
            : base(user, document)
        {
            foreach (var file in document.Files)
            {
                // A missing MIME type is worked out from the file name and written back onto the
                // document's file before it is sorted.
                if (String.IsNullOrWhiteSpace(file.MimeType))
                {
                    file.MimeType = MimeTypes.GetContentType(file.Name);
                }

                // The test ignores case and matches any substring, so "image/png" gives a picture.
                // Image is checked before audio.
                if (file.MimeType.ToLower().Contains("image"))
                {
                    Files.Add(new CFilePicture(file, protocol, servername, port));
                }
                else if (file.MimeType.ToLower().Contains("audio"))
                {
                    Files.Add(new CFileAudio(file, protocol, servername, port));
                }
                else
                    Files.Add(new CFileData(file));
            }
        }

        public ObservableCollection<IFile> Files => _files ?? (_files = new ObservableCollection<IFile>());
    }

    public class CFileExt : IFile
    {
        public CFileExt(CFile file) => File = @file;

        public String Protocol { get; protected set; }

        public String Servername { get; protected set; }

        public Int32 Port { get; protected set; }

        public Int32 Id { get; set; }

        public CFile File { get; set; }

        public String Url => $"{Protocol}://{Servername}:{Port}/api/files/file/{File.Guid}";

        public String Thumbnail => $"{Protocol}://{Servername}:{Port}/api/files/file/{File.ThumbnailId}";
    }

    public class CFileData : CFileExt
    {
        public CFileData(CFile file)
            : base(file)
        {
        }
    }

    public class CFilePicture : CFileExt
    {
        public CFilePicture(CFile file, String protocol, String servername, Int32 port)
            : base(file)
        {
            Protocol = protocol;
            Servername = servername;
            Port = port;
        }
    }

    public class CFileAudio : CFileExt
    {
        public CFileAudio(CFile file, String protocol, String servername, Int32 port)
            : base(file)
        {
            Protocol = protocol;
            Servername = servername;
            Port = port;
        }
    }
}
