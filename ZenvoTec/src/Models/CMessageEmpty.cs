/*
 * Feed item built from the user alone, with no document.
 */
using DorsaLix;

namespace ZenvoTec
{
    public class CMessageEmpty : CMessageBase
    {
        public CMessageEmpty(CUser user)
            : base(user, null)
        {
        }
    }
}
