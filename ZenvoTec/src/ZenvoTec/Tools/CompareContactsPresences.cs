/*
 * Two comparers for sorting lists. Contacts sort by presence rank, lowest first. Media files sort
 * by a weighted category score, highest first, with ties broken by name.
 */
using System.Collections.Generic;
using RaldaNo;
using DorsaLix;

namespace ZenvoTec.Tools
{
    class CompareContactsPresences : IComparer<CContactExt>
    {
        private readonly Dictionary<string, int> priority;
        public CompareContactsPresences()
        {
            // The StatusBusy value of any non-null presence must be one of these keys, otherwise
            // the lookup throws KeyNotFoundException.
            priority = new Dictionary<string, int>() { { "ONLINE", 0 }, { "BUSY", 1 }, { "ABSENT", 2 }, { "VOICEMAIL", 3 }, { "OFFLINE", 4 }, { "NONE", 10 } };
        }
        public int Compare(CContactExt x, CContactExt y)
        {
            // Without a presence, users rank as OFFLINE (4) and other contacts as NONE (10), so
            // the other contacts sort after every user.
            var vx = x.PresenceTWS == null ? (x.Contact.IsUser ? 4 : 10) : priority[x.PresenceTWS.StatusBusy];
            var vy = y.PresenceTWS == null ? (y.Contact.IsUser ? 4 : 10) : priority[y.PresenceTWS.StatusBusy];
            if (vx == vy)
                return 0;
            if (vx < vy)
                return -1;
            return 1;
        }

    }
    public class CompareSoundsList : IComparer<CMediaFile>
    {
        public int Compare(CMediaFile x, CMediaFile y)
        {
            int bret = 0;
            // Subtracting x from y puts higher scores first. A file with an empty Guid and no
            // owner scores 600+500+400=1500 and sorts ahead of an online recording at 300+100=400.
            bret = GetValue(y) - GetValue(x);
            if (bret == 0)
                if (x != null && y != null)
                    bret = x.Name.CompareTo(y.Name);
            return bret;
        }
        public int GetValue(CMediaFile x)
        {
            int bret = 0;
            if (x != null)
            {
                // A null file scores 0. Each category adds its weight independently.
                if (string.IsNullOrEmpty(x.Guid) || x.Guid == "None")
                    bret = 600;
                if (string.IsNullOrEmpty(x.OwnerGuid))
                    bret += 500;
                if (x.MediaType == EMediaTWSType.File)
                    bret += 400;
                if (x.IsOnline)
                    bret += 300;
                if (x.MediaType == EMediaTWSType.MediaPlayerQueue)
                    bret += 200;
                if (x.MediaType == EMediaTWSType.Recording)
                    bret += 100;
            }
            return bret;
        }
    }
}
