namespace DradeNix
{
    /// <summary>
    /// Kind of a toaster notification: CNotificationWindow.Close matches a toast on its Id and this kind.
    /// </summary>
    public enum ENotificationType
    {
        Default,
        Information,
        Loading,
        Error,
        Chat,
        Customize,
        Supervision,
        CALLBACK,
        ALERTER
    }
}
