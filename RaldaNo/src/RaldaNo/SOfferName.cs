/*
 * Bracketed offer names held in reassignable static fields; SRoleName copies all six of them when
 * it is initialised.
 */
namespace RaldaNo
{
    public struct SOfferName
    {
        public static string NONE = "[None]";
        public static string FREE = "[Free]";
        public static string PRO = "[Pro]";
        public static string PROPLUS = "[ProPlus]";
        public static string PROVOIP = "[ProVoIP]";
        public static string VENDOR = "[Vendor]";
    }
}
