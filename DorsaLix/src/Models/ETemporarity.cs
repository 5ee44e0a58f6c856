namespace DorsaLix
{
    /// <summary>
    /// How long an absence rule lasts. An absence rule covers a user rule of the same temporarity, and a FULL or
    /// TEMPORARYABSENCE one covers every user rule. Zero (no temporarity set) is neither.
    /// </summary>
    public enum ETemporarity
    {
        None = 0,
        FULL = 1,
        TEMPORARYABSENCE = 2
    }
}
