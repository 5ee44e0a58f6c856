/*
 * Feed item built from the user alone, with no document.
 */
using DorsaLix;

namespace ZenvoTec
{
    public class CMessageSearch : CMessageBase
    {
        public CMessageSearch(CUser user)
            : base(user, null)
        {
        }
    }
}
