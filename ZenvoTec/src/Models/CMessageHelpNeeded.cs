/*
 * Feed item type that adds no members to CMessageBase.
 */
using DorsaLix;

namespace ZenvoTec
{
    public class CMessageHelpNeeded : CMessageBase
    {
        public CMessageHelpNeeded(CUser user, CDocument document)
            : base(user, document)
        {
        }
    }
}
