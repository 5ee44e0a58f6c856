/*
 * Ranks contacts by their TWS presence status. Each status maps to a fixed priority, a lower
 * number sorts first, and the result is always -1, 0 or 1.
 */
using System.Collections.Generic;

namespace DaldaLia.ViewModels.Contacts
{
    using ZenvoTec;

    internal class CompareContactsPresences : IComparer<CContactExt>
    {
        #region attributs
        private Dictionary<string, int> priority;
        #endregion

        #region constructeur
        public CompareContactsPresences()
        {
            priority = new Dictionary<string, int> ();
            this.priority.Add("ONLINE", 1);
            this.priority.Add("BUSY", 10);
            this.priority.Add("ABSENT", 20);
            this.priority.Add("VOICEMAIL", 30);
            this.priority.Add("OFFLINE", 40);
            this.priority.Add("NONE", 100);

        }
        #endregion

        #region methods

        public int Compare(CContactExt x, CContactExt y)
        {
            // Without a TWS presence, a user ranks as OFFLINE (40) and any other contact as NONE
            // (100). A status missing from the table, including one in another letter case, throws
            // KeyNotFoundException.
            int px = x.PresenceTWS == null ? x.Contact.IsUser ? 40 : 100 : this.priority[x.PresenceTWS.StatusBusy];
            int py= y.PresenceTWS == null ? y.Contact.IsUser ? 40 : 100 : this.priority[y.PresenceTWS.StatusBusy];
            if (px == py)
            {
                return 0;
            }
            else
            {
                if (px > py)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
        }
        #endregion
    }
}
