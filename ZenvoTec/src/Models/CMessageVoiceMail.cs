/*
 * Voice-mail feed item that, at construction, rewrites the passed document's media URL through
 * CTools.BuildUri with the default URI and swaps a wav extension for mp3.
 */
using System;
using System.IO;
using DorsaLix;
using TWS_Logger;
using ZenvoTec.Tools;

namespace ZenvoTec
{
    public class CMessageVoiceMail : CMessageBase
    {
        public CMessageVoiceMail(CUser user, CDocument document, String defaultUri)
            : base(user, document)
        {
            document.MediaFile.URL = CTools.BuildUri(defaultUri, document.MediaFile.URL);

            String extension = Path.GetExtension(document.MediaFile.URL);

            if (!String.IsNullOrWhiteSpace(extension))
            {
                // Case-insensitive substring match, so "a.WAV" becomes "a.mp3"; a URL without an
                // extension is left unchanged.
                if (extension.ToLower().Contains("wav"))
                {
                    document.MediaFile.URL = Path.ChangeExtension(document.MediaFile.URL, "mp3");
                }
            }

        }
    }
}
