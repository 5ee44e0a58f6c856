namespace ZenvoTec.Enums
{
    /// <summary>
    /// Action asked on a contact (CContactAction message).
    /// Each member has a value of its own, since names are compared and stored as text.
    /// </summary>
    public enum EContactAction
    {
        Call,
        CallVideo,
        ATTENDANT,
        QUEUE,
        DivertCall,
        StartCall,
        SingleStepTransfer,
        MakeCall,
        OpenChatConversation,
        CreateChatConversation,
        OpenContact,
        Chat,
        Video,
        Document,
        Immediat,
        DivertTo,
        TransferTo,
        Interception,
        OpenChat,
        OpenVideo,
        OpenDocument,
        TransferCall,
        InterceptCall,
    }
}
