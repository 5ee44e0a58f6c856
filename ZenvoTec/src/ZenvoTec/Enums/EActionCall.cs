namespace ZenvoTec.Enums
{
    /// <summary>
    /// Call action of a call button or menu item; parsed from the action name the menu carries.
    /// Each member has a value of its own, since names are compared and stored as text.
    /// </summary>
    public enum EActionCall
    {
        None,
        MakeCall,
        PickUp,
        PickUpWithVideo,
        Release,
        RELEASE_CALL,
        Hold,
        HoldCall,
        UnHold,
        Recover,
        Transfer,
        TransferOnlyScenario,
        SingleStepTransfer,
        Divert,
        DivertCallFromQueue,
        IVRDivertPassiveMenu,
        InterceptCall,
        Callback,
        ConferenceCallControl,
        DropConference,
        UnholdConferenceCall,
    }
}
