/*
 * Group names without brackets, unlike SOfferName; for example, PROPLUS is "Pro+" here but
 * "[ProPlus]" there, so the two sets do not match.
 */
namespace RaldaNo
{
    public struct SSystemGroupName
    {
        public static string FREE = "Free";
        public static string PRO = "Pro";
        public static string PROPLUS = "Pro+";
        public static string SOFTPHONE = "Softphone";
        public static string CALLER = "Caller";
        public static string SMART_ATTENDANT = "Smart Attendant";
        public static string TOOLKIT_RUNTIME = "Toolkit Runtime";
    }
}
