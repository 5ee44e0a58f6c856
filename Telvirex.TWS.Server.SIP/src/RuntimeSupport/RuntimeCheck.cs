/*
 * Declares an internal class with a static Run method and a private static detected flag.
 */
namespace RuntimeSupport
{
    internal class RuntimeCheck
    {
        private static bool detected;
        internal static void Run()
        {
        }
    }
}
