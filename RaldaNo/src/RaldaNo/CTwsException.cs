/*
 * Program-wide exception type derived from Exception, with message-only and
 * message-plus-inner-exception constructors; CAdminAuthenticationException derives from it.
 */
using System;

namespace RaldaNo
{
    public class CTwsException : Exception
    {
        public CTwsException(string message)
            : base(message)
        {
        }

        public CTwsException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
