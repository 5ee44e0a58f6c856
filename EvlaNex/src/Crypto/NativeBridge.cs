namespace Crypto.Resources
{
    /// <summary>
    /// The decoder of the hidden texts (the key substitutions of ContactKeyComparer). It decodes
    /// nothing: each text is a placeholder that no key holds (a NUL and the index), so the substitutions change no key.
    /// </summary>
    internal static class NativeBridge
    {
        internal static string DecodeResourceString(int index)
        {
            return "\0" + index;
        }
    }
}
