namespace RaldaNo
{
    /// <summary>
    /// Codec type; default value is G711 because it is zero.
    /// </summary>
    public enum ERTCPCodecType
    {
        G711,
        G729,
        G723,
        NONE,

        // Used by callers; values follow the existing ones
        AUDIO = 4,
        DATA = 5,
        VIDEO = 6,
    }
}
