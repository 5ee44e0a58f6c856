/*
 * Feed item whose IsChat reads true only through a CMessageChatV4-typed reference, because new
 * hides the base member.
 */
using System;
using DorsaLix;

namespace ZenvoTec
{
    public class CMessageChatV4 : CMessageBase
    {
        public CMessageChatV4(CUser user, CDocument document)
            : base(user, document)
        {
        }

        public new Boolean IsChat => true;
    }
}
