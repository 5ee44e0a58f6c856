namespace RaldaNo
{
    /// <summary>
    /// Date sort direction; TOP is the zero default.
    /// </summary>
    public enum ESortDateDirection
    {
        TOP,
        BOTTOM,
        // Other spellings used by callers
        BEFORE_DATE = Descending,
        AFTER_DATE = Ascending,

        // Used by callers; values follow the existing ones
        Descending = 2,
        Ascending = 3,
    }
}
