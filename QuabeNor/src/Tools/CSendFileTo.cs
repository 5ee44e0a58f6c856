using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace QuabeNor.Tools
{
    /// <summary>
    /// Opens the user's mail program (Simple MAPI) with a new message: recipients, subject, body
    /// and attached files, for the user to send.
    /// </summary>
    public class CSendFileTo
    {
        private const int MAPI_LOGON_UI = 0x00000001;
        private const int MAPI_DIALOG = 0x00000008;
        private const int MAPI_TO = 1;

        private readonly List<MapiRecipDesc> _recipients = new List<MapiRecipDesc>();
        private readonly List<string> _attachments = new List<string>();

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiMessage
        {
            public int reserved;
            public string subject;
            public string noteText;
            public string messageType;
            public string dateReceived;
            public string conversationID;
            public int flags;
            public IntPtr originator;
            public int recipCount;
            public IntPtr recips;
            public int fileCount;
            public IntPtr files;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiFileDesc
        {
            public int reserved;
            public int flags;
            public int position;
            public string path;
            public string name;
            public IntPtr type;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiRecipDesc
        {
            public int reserved;
            public int recipClass;
            public string name;
            public string address;
            public int eIDSize;
            public IntPtr entryID;
        }

        [DllImport("MAPI32.DLL")]
        private static extern int MAPISendMail(IntPtr sess, IntPtr hwnd, MapiMessage message, int flg, int rsv);

        public void AddRecipientTo(string email)
        {
            _recipients.Add(new MapiRecipDesc { recipClass = MAPI_TO, name = email, address = "SMTP:" + email });
        }

        public void AddAttachment(string path)
        {
            _attachments.Add(path);
        }

        /// <summary>Shows the new message; returns the MAPI result (0 when it went well).</summary>
        public int SendMailPopup(string subject, string body)
        {
            MapiMessage msg = new MapiMessage { subject = subject, noteText = body };
            List<IntPtr> allocated = new List<IntPtr>();
            try
            {
                msg.recips = toArray(_recipients, allocated);
                msg.recipCount = _recipients.Count;
                List<MapiFileDesc> files = new List<MapiFileDesc>();
                foreach (string path in _attachments)
                {
                    files.Add(new MapiFileDesc { position = -1, path = path, name = Path.GetFileName(path) });
                }
                msg.files = toArray(files, allocated);
                msg.fileCount = files.Count;
                return MAPISendMail(IntPtr.Zero, IntPtr.Zero, msg, MAPI_LOGON_UI | MAPI_DIALOG, 0);
            }
            finally
            {
                foreach (IntPtr ptr in allocated)
                {
                    Marshal.FreeHGlobal(ptr);
                }
            }
        }

        private static IntPtr toArray<T>(List<T> items, List<IntPtr> allocated)
        {
            if (items.Count == 0)
                return IntPtr.Zero;
            int size = Marshal.SizeOf(typeof(T));
            IntPtr block = Marshal.AllocHGlobal(size * items.Count);
            allocated.Add(block);
            for (int i = 0; i < items.Count; i++)
            {
                Marshal.StructureToPtr(items[i], IntPtr.Add(block, i * size), false);
            }
            return block;
        }
    }
}
