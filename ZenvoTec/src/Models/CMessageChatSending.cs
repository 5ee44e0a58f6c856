/*
 * Feed item type that adds no members to CMessageBase.
 */
using DorsaLix;

namespace ZenvoTec
{
    public class CMessageChatSending : CMessageBase
    {
        public CMessageChatSending(CUser user, CDocument document)
            : base(user, document)
        {
        }
    }
}
