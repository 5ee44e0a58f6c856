namespace RaldaNo
{
    /// <summary>
    /// Short names of the TWS applications, as CTwsApplicationsGuids.Get takes them.
    /// </summary>
    public static class CTwsApplicationsShortNames
    {
        public const string CAS = "CAS";
        public const string RUL = "RUL";
        // Option of the Office 365 presence (use the headset while on).
        public const string O365USEHEADSETWHENON = "O365USEHEADSETWHENON";
    }
}
