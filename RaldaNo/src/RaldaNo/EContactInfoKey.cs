/*
 * Five lowercase key strings held in static fields, which any code can reassign because they are
 * not const.
 */
namespace RaldaNo
{
    public struct EContactInfoKey
    {
        public static string work = "work";
        public static string home = "home";
        public static string mobile = "mobile";
        public static string assistant = "assistant";
        public static string standard = "standard";
    }
}
