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
        NONE
    }
}
