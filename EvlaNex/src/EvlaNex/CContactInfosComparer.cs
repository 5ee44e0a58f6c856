/*
 * Sorts contact infos by the token before '_' in Key, with work, mobile, home, assistant and
 * standard ranked in that order, and breaks ties by position in an optional preordered list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorsaLix;

namespace EvlaNex
{
    class CContactInfosComparer : IComparer<CContactInfo>
    {
        private List<CContactInfo> _preorderedList;

        public CContactInfosComparer(List<CContactInfo> preorderedList)
        {
            _preorderedList = preorderedList.ToList();
        }

        public CContactInfosComparer()
        {
        }

        public int Compare(CContactInfo x, CContactInfo y)
        {
            if (x == null || String.IsNullOrWhiteSpace(x.Key) || y == null || String.IsNullOrWhiteSpace(y.Key))
            {
                return 0;
            }

            // For example, 'mobile0_outlook' becomes 'b0_outlook' and then 'b0' after the split,
            // while 'work1_outlook' becomes 'a1', so work sorts before mobile.
            string xKeyCleaned = x.Key
                .Replace("work", "a")
                .Replace("mobile", "b")
                .Replace("home", "c")
                .Replace("assistant", "d")
                .Replace("standard", "e");

            string yKeyCleaned = y.Key
                .Replace("work", "a")
                .Replace("mobile", "b")
                .Replace("home", "c")
                .Replace("assistant", "d")
                .Replace("standard", "e");

            xKeyCleaned = xKeyCleaned.Split('_')[0];
            yKeyCleaned = yKeyCleaned.Split('_')[0];

            // Equal tokens fall back to position in the copied list, and a contact not found there
            // gets -1 and sorts first; without the list, the string compare below returns 0.
            if (xKeyCleaned == yKeyCleaned
                && _preorderedList != null)
            {
                int xIndex = _preorderedList.IndexOf(x);
                int yIndex = _preorderedList.IndexOf(y);

                return xIndex.CompareTo(yIndex);
            }

            return String.Compare(xKeyCleaned, yKeyCleaned);
        }
    }
}
