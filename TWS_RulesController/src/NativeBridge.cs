namespace NativeCrypto
{
    /// <summary>
    /// The decoder of the rules controller's hidden texts (mutex names, trace texts). It decodes
    /// nothing: every text is empty.
    /// </summary>
    internal static class NativeBridge
    {
        internal static string DecodeResourceString(int index)
        {
            return string.Empty;
        }
    }
}
