namespace RaldaNo
{
    /// <summary>
    /// Dial event data of the toolkit event service. Callers only name the type.
    /// </summary>
    public struct stcDial
    {
    }
}
