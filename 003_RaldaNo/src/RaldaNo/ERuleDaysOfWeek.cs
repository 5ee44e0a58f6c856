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
        sat
    }
}
