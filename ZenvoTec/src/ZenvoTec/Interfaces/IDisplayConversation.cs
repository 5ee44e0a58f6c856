namespace ZenvoTec.Interfaces
{
    /// <summary>
    /// Manage conversation.
    /// </summary>
    public interface IDisplayConversation
    {
        /// <summary>
        /// Current call conversation.
        /// </summary>
        IConversation Conversation { get; set; }
    }
}
