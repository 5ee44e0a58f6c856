namespace RaldaNo
{
    /// <summary>
    /// Product kinds; values follow declaration order starting at zero.
    /// </summary>
    public enum EProducts
    {
        PRO,
        PROPLUS,
        SOFTPHONE,
        SMARTATTENDANT,
        RUNTIME,
        SKYPEFORBUSINESS,
        APIKEY
    }
}
