namespace RaldaNo
{
    /// <summary>
    /// Which side of a transfer a search matches; default WHOISTRANSFERRED.
    /// </summary>
    public enum ERuleSearchType
    {
        WHOISTRANSFERRED,
        WHOTRANSFER,
        BOTH
    }
}
