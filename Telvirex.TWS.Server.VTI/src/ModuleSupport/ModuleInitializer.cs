/*
 * Holds a static flag and an empty static Initialize method for the module.
 */
namespace ModuleSupport
{
    internal class ModuleInitializer
    {
        private static bool initialized;
        internal static void Initialize()
        {
        }
    }
}
