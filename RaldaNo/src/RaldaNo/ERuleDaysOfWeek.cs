namespace RaldaNo
{
    /// <summary>
    /// Zero-based day index starting on Sunday, unlike the bit flags.
    /// </summary>
    public enum ERuleDaysOfWeek
    {
        sun,
        mon,
        tue,
        wed,
        thur,
        fri,
        sat,
        // Other spellings used by callers
        Friday = fri,
        Monday = mon,
        Saturday = sat,
        Sunday = sun,
        Thursday = thur,
        Tuesday = tue,
        Wednesday = wed,
        None = NONE,

        // Used by callers; values follow the existing ones
        NONE = 7,
    }
}
