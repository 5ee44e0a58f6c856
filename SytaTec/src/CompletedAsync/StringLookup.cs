namespace CompletedAsync
{
    /// <summary>
    /// The string lookup CompletedAsyncResult reads its error text from. It decodes nothing: every
    /// text is empty.
    /// </summary>
    internal static class StringLookup
    {
        internal static string e3pgKHq5Cx(int index)
        {
            return string.Empty;
        }
    }
}
