/*
 * Feed item whose IsChat is true only for a CHAT_TEXTUAL document with a null or empty message
 * list; new hides the base member, so base-typed references read false.
 */
using System;
using DorsaLix;

namespace ZenvoTec
{
    public class CMessageParticipant : CMessageBase
    {
        public CMessageParticipant(CUser user, CDocument document)
            : base(user, document)
        {
        }

        public new Boolean IsChat
        {
            get
            {
                if (Document != null && Document.ActionType == RaldaNo.EActionType.CHAT_TEXTUAL)
                {
                    if (Document.Messages == null || (Document.Messages != null && Document.Messages.Count == 0))
                        return true;
                }
                return false;
            }
        }
    }
}
