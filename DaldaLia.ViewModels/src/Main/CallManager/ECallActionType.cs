namespace DaldaLia.ViewModels.Main.CallManager
{
    /// <summary>
    /// The channel a call action goes through (CActionCall.GetCallActionType). 0 is no channel
    /// and matches no case. Other spellings used by the actions are aliases with the same value.
    /// </summary>
    public enum ECallActionType
    {
        // Toolkit web service (CTI)
        CTI = 1,
        WebService = CTI,
        WEBSERVICE = CTI,
        // Softphone (VoIP)
        SOFTPHONE = 2,
        Softphone = SOFTPHONE,
        VOIP = SOFTPHONE,
        // Unified (Akio) action
        ACTION = 3,
        Action = ACTION,
        Akio = ACTION,
        UNIFIED = ACTION,
        // The user's own phone
        GSM = 4,
        Phone = GSM,
        // Hook-type actions (mobile): change nothing
        Hook = 5
    }
}
