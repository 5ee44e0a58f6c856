namespace RaldaNo
{
    /// <summary>
    /// Product variant; TWS is the zero default.
    /// </summary>
    public enum ETwsVariant
    {
        TWS,
        TWP
    }
}
