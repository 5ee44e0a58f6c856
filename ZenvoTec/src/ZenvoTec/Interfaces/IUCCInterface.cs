/*
 * Collaboration room contract. Init takes a user and the web services, and rooms can then be
 * created. Participants can then be added or invited, and a private room id maps to an integer
 * room id. UnInit closes the sequence.
 */
using DorsaLix.DorsaLix.Models.Collaboration;
using ZenvoTec.Interfaces.WebServices;

namespace ZenvoTec.Interfaces
{
    public interface IUCCInterface
    {
        void Init(CUser user, IWebServicesManager webServicesManager);
        void CreateRoom(string Guid);
        void AddParticipant(string roodId, CConferenceUser conferenceUser);
        void InviteParticipant(string fromPersonGuid, string toPersonGuid);
        int GetMyJanusRoomId(string privateRoomId);
        void UnInit();
    }
}
