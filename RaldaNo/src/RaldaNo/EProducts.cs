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
        APIKEY,
        // Other spellings used by callers
        ADDON_API_KEY = APIKEY,
        ADDON_SMART_ATTENDANT = SMARTATTENDANT,
        DORRAREX = SOFTPHONE,
        TWS_FOR_S4B = SKYPEFORBUSINESS,
        TWS_PRO = PRO,
        TWS_PRO_PLUS = PROPLUS,

        // Used by callers; values follow the existing ones
        ADDON_USER_ACITON_MONITORING = 7,
    }
}
