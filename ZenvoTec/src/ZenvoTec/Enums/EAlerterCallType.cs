namespace ZenvoTec.Enums
{
    /// <summary>
    /// What an alerter pop-up is about.
    /// Each member has a value of its own, since names are compared and stored as text.
    /// </summary>
    public enum EAlerterCallType
    {
        Conversation,
        CallQueue,
        Alerter,
        NOT_ANSWERED,
    }
}
