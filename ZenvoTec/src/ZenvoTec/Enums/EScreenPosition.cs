namespace ZenvoTec.Enums
{
    /// <summary>
    /// Side of the screen where alerts open (ScreenPosition parameter, stored by name).
    /// Each member has a value of its own, since names are compared and stored as text.
    /// </summary>
    public enum EScreenPosition
    {
        Left,
    }
}
