/*
 * Plain data holder for a contact in statistics: identity and name fields, plus the phone number,
 * its type and the directory it came from, all settable without checks.
 */
using RaldaNo;

namespace ObbeLia
{
    public class CStatsContact
    {
        #region Person
        public string ContactGuid { get; set; }

        public string ContactLastName { get; set; }

        public string ContactFirstName { get; set; }

        public string ContactCompanyName { get; set; }
        #endregion

        #region Phone Detail

        public string ContactPhoneNumber { get; set; }

        public EDirectoryPhoneType ContactPhoneType { get; set; }

        public string ContactDirectoryGuid { get; set; }

        public string ContactDirectoryName { get; set; }
        #endregion
    }
}
