namespace RaldaNo
{
    /// <summary>
    /// Date sort direction; TOP is the zero default.
    /// </summary>
    public enum ESortDateDirection
    {
        TOP,
        BOTTOM
    }
}
