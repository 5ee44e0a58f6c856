using System.Threading.Tasks;
using DorsaLix;

namespace TorroVia.Interfaces
{
    /// <summary>
    /// The client methods MessagesHub calls; the clients (041 CSignalRManager) subscribe to them
    /// by these names.
    /// </summary>
    public interface IMessageHub
    {
        Task ProcessMessage(CDocument document);

        Task Notification(CNotification notification);

        Task ProcessNotification(CNotification notification);

        Task RemoveNotification(string notificationGuid);

        Task IsWriting(string groupGuid, CContact contact, bool isWriting);

        Task UpdateGroup(CContact group);

        Task DuoJoined(CContact group);

        Task RefreshMessage(CDocument document);

        Task ConferenceStarted(CContact group);

        Task ConferenceEnded(CContact group);

        Task ProcessRemoteUrl(CContact user, CContact group);
    }
}
