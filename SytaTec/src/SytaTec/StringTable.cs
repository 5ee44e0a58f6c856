namespace SytaTec
{
    /// <summary>
    /// The string table the toolkit web service reads its fixed texts and number patterns from. It
    /// decodes nothing: every text is empty.
    /// </summary>
    internal static class StringTable
    {
        internal static class Strings
        {
            internal static string ImiAnnPyqJ(int index)
            {
                return string.Empty;
            }
        }
    }
}
