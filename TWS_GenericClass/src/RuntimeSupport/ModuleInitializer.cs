/*
 * Declares an internal static Initialize method whose empty body has no effect when called.
 */
namespace RuntimeSupport
{
    internal class ModuleInitializer
    {
        private static bool initialized;
        internal static void Initialize()
        {
        }
    }
}
