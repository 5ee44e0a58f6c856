namespace ZenvoTec.Enums
{
    /// <summary>
    /// What changed on a computer device (ISoftphone device notices).
    /// Each member has a value of its own, since names are compared and stored as text.
    /// </summary>
    public enum EComputerDeviceActionType
    {
        update,
        volume,
        set,
        selection,
    }
}
