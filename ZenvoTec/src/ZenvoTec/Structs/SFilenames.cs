/*
 * Holds the database file name that the settings store opens.
 */
namespace ZenvoTec.Structs
{
    public struct SFilenames
    {
        public static string FILENAME_SELDAREX_DATA = "SELDAREX_DATA.db";
    }
}
