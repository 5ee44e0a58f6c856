namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// The string table the call-log code reads its trace texts and phone defaults from. It decodes
    /// nothing: every text is empty.
    /// </summary>
    internal static class StringTable
    {
        internal static string Get(int index)
        {
            return string.Empty;
        }
    }
}
