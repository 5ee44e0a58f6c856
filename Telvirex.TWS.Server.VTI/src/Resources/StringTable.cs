namespace oq6VNPKDoOIfToNr6d
{
    /// <summary>
    /// The decoder of the hidden texts (trace formats and the site-list separators of CProvider). It
    /// decodes nothing: every text is empty.
    /// </summary>
    internal static class d2XUK31iyeSIxYMXgk
    {
        internal static string Xp9X0qJCFS(int index)
        {
            return string.Empty;
        }
    }
}
