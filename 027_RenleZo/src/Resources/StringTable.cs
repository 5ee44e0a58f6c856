namespace Resources
{
    /// <summary>
    /// The string table the admin controller and the installer read their texts from stands nowhere
    /// in the repository. Only its called member is here, and it decodes nothing: every text is empty.
    /// </summary>
    internal static class StringTable
    {
        internal static string dIUvisJocY(int index)
        {
            return string.Empty;
        }
    }
}
