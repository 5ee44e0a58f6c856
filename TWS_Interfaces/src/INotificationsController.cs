/*
 * Declares notification operations: sending with an owner-inclusion flag, per-user reads of
 * notifications, new documents and views, building a notification from a document, and
 * acknowledging notifications by guid.
 */
using System.Collections.Concurrent;
using RaldaNo;
using DorsaLix;

namespace TWS_Interfaces
{
    public interface INotificationsController
    {
        CResult SendNotification(CNotification notification, bool includeOwner);
        CNotification[] GetNotifications(string guidUser);
        CDocument[] GetNewDocuments(string guidUser);
        CNotification[] GetNotificationViews(string guidUser);
        CNotification CreateNotificationFromDocument(CDocument doc, string rootGuid);
        CResult AcknowledgeNotifications(string guidUser, string[] guidsNotifications);
    }
}
