namespace RaldaNo
{
    /// <summary>
    /// Values run from zero in order up to CallPark at 30.
    /// </summary>
    public enum EStateReason
    {
        Busy,
        Connected,
        Disconnected,
        DoNotDisturb,
        Error,
        Forwarded,
        Free,
        FwdGroup,
        Hold,
        Idle,
        NoAnswer,
        None,
        NotAccessible,
        NotAllowed,
        NotAssigned,
        Notified,
        OutOfService,
        Overload,
        Proceeding,
        Ringback,
        Consultation,
        Transfer,
        Conference,
        NewCall,
        NewVideoCall,
        CallSplit,
        ConfSplit,
        AddVideoOnCAll,
        NoChange,
        CloseVideoOnCAll,
        CallPark,
        /// <summary>
        /// MakeCall is pinned to 44, leaving a gap after CallPark.
        /// </summary>
        MakeCall = 44
    }
}
