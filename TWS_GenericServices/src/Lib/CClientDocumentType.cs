using RaldaNo;

namespace Telvirex.TWS.Server.TWS_GenericServices.Lib
{
    /// <summary>
    /// Kinds of the documents the clients store, as the chat cleaning selects them. A chat
    /// conversation is stored as a CDocument whose ActionType is EActionType.CHAT (the clients' chat
    /// documents, 011 and 010), so it has that value.
    /// </summary>
    public enum CClientDocumentType
    {
        Chat_Conversation = (int)EActionType.CHAT,
    }
}
