namespace ZenvoTec.Enums
{
    /// <summary>
    /// What an alerter pop-up is about.
    /// Not in the repository: the members are the ones its callers name; each has a value of its
    /// own, since names are compared and stored as text.
    /// </summary>
    public enum EAlerterCallType
    {
        Conversation,
        CallQueue,
        Alerter,
        NOT_ANSWERED,
    }
}
