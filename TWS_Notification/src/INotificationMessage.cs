namespace TWS_Notification
{
    /// <summary>
    /// Content embedded in a NotificationMessage toaster that hands back a result when the
    /// toaster closes (NotificationMessage passes it to the notification's Action).
    /// </summary>
    public interface INotificationMessage
    {
        object GetNotificationResult();
    }
}
