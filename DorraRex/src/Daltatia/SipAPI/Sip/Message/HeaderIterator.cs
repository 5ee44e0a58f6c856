/*
 * Presents one SIP header as a one-item enumeration. Reading Current, not calling MoveNext, sets
 * index to 1, so MoveNext stays true until Current is read, and Reset makes the item readable
 * again.
 */
using System;
using System.Collections;
using Daltatia.SipAPI.Sip.Header;

namespace Daltatia.SipAPI.Sip.Message
{
    public class HeaderIterator : IEnumerator
    {
        private int index;
        private SIPMessage sipMessage;
        private SIPHeader sipHeader;

        public virtual Object Current
        {
            get
            {
                // A null header, or a second read before Reset, throws instead of returning.
                if (sipHeader == null || index == 1)
                {
                    throw new ArgumentOutOfRangeException();
                }
                index = 1;
                return sipHeader;
            }
        }

        protected internal HeaderIterator(SIPMessage sipMessage, SIPHeader sipHeader)
        {
            this.sipMessage = sipMessage;
            this.sipHeader = sipHeader;
        }

        public virtual bool MoveNext()
        {
            return index == 0;
        }

        public virtual void Reset()
        {
            index = 0;
        }
    }
}
