namespace RaldaNo
{
    /// <summary>
    /// Default groups. Callers only import it (using static) and read no member yet.
    /// </summary>
    public enum EDefaultGroups
    {
    }
}
