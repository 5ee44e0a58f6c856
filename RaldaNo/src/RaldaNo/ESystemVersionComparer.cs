/*
 * Maps version text to an ESystemVersion by its leading two digits and compares versions. Callers
 * strip the dots first, so "4.2.1" becomes "421" and maps to TWSv42. The major-version check
 * divides both enum values by 1000, treating values that fall in the same thousand as one major
 * version.
 */
using System;
using System.Reflection;

namespace RaldaNo
{
    public class ESystemVersionComparer
    {
        /// <summary>
        /// Null or whitespace text gives false. Otherwise the mapped value and version are each
        /// integer-divided by 1000 and the results compared.
        /// </summary>
        public static bool IsMajorVersionEqual(ESystemVersion version, string versionToCompare)
        {
            bool ret = false;
            if (!String.IsNullOrWhiteSpace(versionToCompare))
            {
                ret = ((int)GetTWSSystemVersion(versionToCompare.Trim().Replace(".", "")) / 1000) == ((int)version / 1000);
            }
            return ret;
        }

        /// <summary>
        /// Requires an exact enum match. An unrecognised prefix maps to TWSv4, so "3.0" counts as
        /// equal to TWSv4.
        /// </summary>
        public static bool IsMinorVersionEqual(ESystemVersion version, string versionToCompare)
        {
            bool ret = false;
            if (!String.IsNullOrWhiteSpace(versionToCompare))
            {
                ret = (GetTWSSystemVersion(versionToCompare.Trim().Replace(".", "")) == version);
            }
            return ret;
        }

        /// <summary>
        /// Checks only the start of the text, in the order shown. "50" and "51" both give TWSv5,
        /// and any other start, including text shorter than two characters, gives TWSv4. Null input
        /// throws.
        /// </summary>
        public static ESystemVersion GetTWSSystemVersion(string version)
        {
            ESystemVersion ret = ESystemVersion.TWSv4;
            if (version.IndexOf("40") == 0)
            {
                ret = ESystemVersion.TWSv4;
            }
            else if (version.IndexOf("41") == 0)
            {
                ret = ESystemVersion.TWSv41;
            }
            else if (version.IndexOf("42") == 0)
            {
                ret = ESystemVersion.TWSv42;
            }
            else if (version.IndexOf("43") == 0)
            {
                ret = ESystemVersion.TWSv43;
            }
            else if (version.IndexOf("50") == 0 || version.IndexOf("51") == 0)
            {
                ret = ESystemVersion.TWSv5;
            }
            else if (version.IndexOf("52") == 0)
            {
                ret = ESystemVersion.TWSv52;
            }
            return ret;
        }

        /// <summary>
        /// Compares the version of the running program (its assembly version, dots removed and read
        /// like GetTWSSystemVersion) with version. appVersion receives that program version.
        /// </summary>
        public static bool IsTWSSystemVersionEqualOrUpperThan(ESystemVersion version, out string appVersion)
        {
            // GetEntryAssembly can be null, for example when the process was started from
            // unmanaged code, so the assembly holding this code is used instead.
            Assembly assembly = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            appVersion = assembly.GetName().Version.ToString();

            return (int)GetTWSSystemVersion(appVersion.Replace(".", "")) >= (int)version;
        }
    }
}
