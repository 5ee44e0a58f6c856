namespace NativeCrypto
{
    /// <summary>
    /// The decoder of the rules controller's hidden texts (mutex names, trace texts) stands nowhere
    /// in the repository. Only its called member is here, and it decodes nothing: every text is
    /// empty.
    /// </summary>
    internal static class NativeBridge
    {
        internal static string DecodeResourceString(int index)
        {
            return string.Empty;
        }
    }
}
