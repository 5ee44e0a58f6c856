/*
 * Document-less feed item whose own IsLoading starts true, hiding the base property and raising no
 * change event.
 */
using System;
using DorsaLix;

namespace ZenvoTec
{
    public class CMessageDateSeparator : CMessageBase
    {
        public new Boolean IsLoading { get; set; } = true;

        public CMessageDateSeparator(CUser user)
            : base(user, null)
        {
        }
    }
}
