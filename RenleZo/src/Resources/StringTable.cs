namespace Resources
{
    /// <summary>
    /// The string table the admin controller and the installer read their texts from. It decodes
    /// nothing: every text is empty.
    /// </summary>
    internal static class StringTable
    {
        internal static string dIUvisJocY(int index)
        {
            return string.Empty;
        }
    }
}
