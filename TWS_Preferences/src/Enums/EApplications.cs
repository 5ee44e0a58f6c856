namespace TWS_Preferences.Components
{
    /// <summary>
    /// The application (licence module) a preference item needs (Pref_WrapPanelItem.NeedApplication).
    /// Pref_WrapPanel matches the name as text to a bool property of the user's CAuthorizations and hides
    /// the item when that property is false; None, and a name with no such property (PSI), keep it shown.
    /// </summary>
    public enum EApplications
    {
        None,
        PSI,
        TWS_CAL,
        TWS_ALT,
        TWS_PHP,
        TWS_VIP,
        TWS_MAL,
        TWS_RUL,
        TWS_REC,
        TWS_VIS,
        TWS_STA,
        TWS_STE,
        TWS_CNV,
        TWS_CNF,
        TWS_TLK,
        TWS_POR,
        TWS_OMK,
        TWS_NVW,
        TWS_RCC,
        TWS_MSR,
        TWS_SMT,
        TWS_SAL
    }
}
