namespace ZenvoTec.Enums
{
    /// <summary>
    /// Screen where alerts open, used as a 1-based monitor index (ScreenDisplay parameter); None is the first screen.
    /// Each member has a value of its own, since names are compared and stored as text.
    /// </summary>
    public enum EScreenDisplay
    {
        None,
    }
}
