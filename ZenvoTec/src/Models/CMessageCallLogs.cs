/*
 * Builds a call-log feed item that turns each AUDIOCALL_CONTENT child document into a CFileAudio,
 * using the given protocol, server name and port.
 */
using System;
using System.Collections.ObjectModel;
using DorsaLix;
using ZenvoTec.Interfaces;

namespace ZenvoTec
{
    public class CMessageCallLogs : CMessageBase
    {
        private ObservableCollection<IFile> _files;

        public CMessageCallLogs(CUser user, CDocument document, String protocol, String servername, Int32 port)
            : base(user, document)
        {
            // The document must not be null; a document without children leaves Files empty.
            if (document.ChildDocuments != null)
            {
                foreach (var group in document.ChildDocuments)
                {
                    if (group.ActionType == RaldaNo.EActionType.AUDIOCALL_CONTENT)
                    {
                        // Each audio child must carry at least one file, and only the first is
                        // used.
                        var file = group.Files[0];
                        Files.Add(new CFileAudio(file, protocol, servername, port));
                    }
                }
            }
        }

        public ObservableCollection<IFile> Files => _files ?? (_files = new ObservableCollection<IFile>());
    }
}
