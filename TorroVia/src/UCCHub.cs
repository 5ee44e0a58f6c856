using Microsoft.AspNet.SignalR;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using DorsaLix.DorsaLix.Models.Collaboration;

namespace TorroVia
{
    /// <summary>
    /// Salles UCC (014 UCCClient) : chaque connexion se déclare par le Guid de sa personne ; une salle
    /// est un groupe SignalR, les invitations vont aux connexions de la personne invitée.
    /// </summary>
    public class UCCHub : Hub
    {
        private static readonly ConnectionMapping<string> _connections = new ConnectionMapping<string>();
        private static readonly ConcurrentDictionary<string, UCCRoomHub> _rooms = new ConcurrentDictionary<string, UCCRoomHub>();

        public override Task OnDisconnected(bool stopCalled)
        {
            string personGuid = _connections.Get(Context.ConnectionId);
            if (personGuid != null)
            {
                _connections.Remove(personGuid, Context.ConnectionId);
            }

            return base.OnDisconnected(stopCalled);
        }

        public void SetUserGuid(string personGuid)
        {
            _connections.Add(personGuid, Context.ConnectionId);
        }

        /// <summary>
        /// Crée la salle et y place la connexion courante
        /// </summary>
        public async Task CreateRoom(string roomId)
        {
            _rooms.TryAdd(roomId, new UCCRoomHub() { commonId = roomId, roomId = roomId });
            await Groups.Add(Context.ConnectionId, roomId);
        }

        /// <summary>
        /// Place les connexions du participant dans la salle et l'annonce aux membres
        /// </summary>
        public async Task AddParticipant(string roomId, CConferenceUser conferenceUser)
        {
            if (_rooms.ContainsKey(roomId))
            {
                foreach (string connectionId in _connections.GetConnections(conferenceUser.PersonGuid))
                {
                    await Groups.Add(connectionId, roomId);
                }
                Clients.Group(roomId).AddMessage(conferenceUser.PersonGuid, "($invitation)");
            }
        }

        public void InviteParticipant(string fromPersonGuid, string toPersonGuid)
        {
            Clients.Clients(_connections.GetConnections(toPersonGuid).ToList()).OnInvite(fromPersonGuid, toPersonGuid);
        }
    }
}
