/*
 * Orders contact records by a normalized key. Null or blank-key contacts come first. Every other
 * key goes through the same fixed substitutions, and only the text before its first underscore is
 * compared. Ties fall back to each contact's position in a list captured at construction, so
 * contacts with equal prefixes keep that list's order.
 */
using System.Collections.Generic;
using DorsaLix;
using Crypto.Resources;
using System.Linq;

namespace ContactSorting
{
    class ContactKeyComparer : IComparer<CContactInfo>
    {
        private List<CContactInfo> _originalOrder;

        public ContactKeyComparer(List<CContactInfo> contacts)
        {
            // The list is copied, so later changes to the caller's list don't shift tie order.
            _originalOrder = contacts.ToList();
        }

        /// <summary>
        /// Without a snapshot, equal prefixes reach string.Compare and return 0.
        /// </summary>
        public ContactKeyComparer()
        {

        }
        public int Compare(CContactInfo x, CContactInfo y)
        {
            bool blankX = x == null || string.IsNullOrWhiteSpace(x.Key);
            bool blankY = y == null || string.IsNullOrWhiteSpace(y.Key);
            if (blankX || blankY)
            {
                // If x is blank and y is not, false.CompareTo(true) gives -1, so blanks sort
                // first. Two blanks give 0.
                return blankY.CompareTo(blankX);
            }
            string keyX = x.Key
                            .Replace(NativeBridge.DecodeResourceString(72), NativeBridge.DecodeResourceString(84))
                            .Replace(NativeBridge.DecodeResourceString(90), NativeBridge.DecodeResourceString(106))
                            .Replace(NativeBridge.DecodeResourceString(112), NativeBridge.DecodeResourceString(124))
                            .Replace(NativeBridge.DecodeResourceString(130), NativeBridge.DecodeResourceString(152))
                            .Replace(NativeBridge.DecodeResourceString(158), NativeBridge.DecodeResourceString(178));
            string keyY = y.Key
                            .Replace(NativeBridge.DecodeResourceString(72), NativeBridge.DecodeResourceString(84))
                            .Replace(NativeBridge.DecodeResourceString(90), NativeBridge.DecodeResourceString(106))
                            .Replace(NativeBridge.DecodeResourceString(112), NativeBridge.DecodeResourceString(124))
                            .Replace(NativeBridge.DecodeResourceString(130), NativeBridge.DecodeResourceString(152))
                            .Replace(NativeBridge.DecodeResourceString(158), NativeBridge.DecodeResourceString(178));
            // For example, "smith_2" and "smith_1" both reduce to "smith".
            keyX = keyX.Split('_')[0];
            keyY = keyY.Split('_')[0];
            if (keyX == keyY && _originalOrder != null)
            {
                // IndexOf returns -1 for a contact missing from the snapshot, placing it before
                // listed ones.
                int indexX = _originalOrder.IndexOf(x);
                int indexY = _originalOrder.IndexOf(y);

                return indexX.CompareTo(indexY);
            }
            return string.Compare(keyX, keyY);
        }
    }
}
