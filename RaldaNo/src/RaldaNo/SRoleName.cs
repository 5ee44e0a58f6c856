/*
 * Bracketed role names. Three are literals and six copy SOfferName values at type initialisation,
 * so a later reassignment on either side does not reach the other.
 */
namespace RaldaNo
{
    public struct SRoleName
    {
        public static string ADMIN = "[Admin]";
        public static string VENDOR = SOfferName.VENDOR;
        public static string MANAGER = "[Manager]";
        public static string TECHNICIAN = "[Technician]";
        public static string FREE = SOfferName.FREE;
        public static string PRO = SOfferName.PRO;
        public static string PROPLUS = SOfferName.PROPLUS;
        public static string PROVOIP = SOfferName.PROVOIP;
        public static string NONE = SOfferName.NONE;
    }
}
