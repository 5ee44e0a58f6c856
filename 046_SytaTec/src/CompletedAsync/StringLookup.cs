namespace CompletedAsync
{
    /// <summary>
    /// The string lookup CompletedAsyncResult reads its error text from stands nowhere in the
    /// repository. Only its called member is here, and it decodes nothing: every text is empty.
    /// </summary>
    internal static class StringLookup
    {
        internal static string e3pgKHq5Cx(int index)
        {
            return string.Empty;
        }
    }
}
