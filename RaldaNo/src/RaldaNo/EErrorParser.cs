/*
 * Parses text into EError ignoring case. Null or unparsable text gives serverException, while
 * numeric text is accepted as that number.
 */
using System;

namespace RaldaNo
{
    public class EErrorParser
    {
        public static EError Parse(string error)
        {
            EError err = EError.serverException;
            if (!Enum.TryParse<EError>(error, true, out err))
            {
                err = EError.serverException;
            }

            return err;
        }
    }
}
