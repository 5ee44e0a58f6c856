/*
 * Runs a SignalR chat hub where each connection is tied to a contact from its "tokenguid" header
 * when it connects or reconnects, and that tie is kept in a static mapping shared by every hub
 * instance. Nearly every public method first resolves the caller through getCurrentUser, which
 * throws when the connection has no mapped contact. Group methods change membership through the
 * GroupCollab controller, push UpdateGroup to the members' connections, and then post a system
 * message after a short delay. Chat content becomes a CDocument that goes through sendMessage,
 * which sets its ACLs, saves and indexes it, broadcasts it, and stores a notification for the
 * other members. SignalR group names are group or contact Guids, so a connection receives
 * broadcasts only after JoinRooms, JoinRoom or JoinDuo has added it.
 */
using Microsoft.AspNet.SignalR;
using Microsoft.AspNet.SignalR.Hubs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Factory;
using TWS_Logger;
using TorroVia.Interfaces;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace TorroVia
{
    /// <summary>
    /// SignalR creates a new hub instance for each call, so anything that must outlive a call lives
    /// in the static mapping rather than in instance fields.
    /// </summary>
    public class MessagesHub : Hub<IMessageHub>
    {
        /// <summary>
        /// Maps connection ids to contacts for the whole process; one contact can own several
        /// connections (GetConnections returns a list), and GetBy("Guid", ...) looks a connected
        /// contact up by its Guid.
        /// </summary>
        private static readonly ConnectionMapping<CContact> _connections = new ConnectionMapping<CContact>();

        public MessagesHub()
        {
            // Runs on every hub construction, which means on every client call and every
            // connection event.
            CFactory.Init();
        }

        public override Task OnConnected()
        {
            // Registers the mapping before the base handler runs, so the contact can already be
            // resolved from this connection.
            connection();
            
            return base.OnConnected();
        }

        public override Task OnDisconnected(bool stopCalled)
        {
            // A connection whose token never resolved has no entry, so nothing is removed or
            // logged for it.
            CContact user = _connections.Get(Context.ConnectionId);
            if (user != null)
            {
                // Removes only this connection id; the contact's other connections stay mapped.
                _connections.Remove(user, Context.ConnectionId);
                Console.WriteLine("Disconnect Id=" + Context.ConnectionId + "/" + user.UserInfos.Username);
            }

            return base.OnDisconnected(stopCalled);
        }

        public override Task OnReconnected()
        {
            // A reconnect keeps its connection id, so the token is looked up again and the same id
            // is re-added to the mapping.
            connection();

            return base.OnReconnected();
        }

        private void connection()
        {
            // The token comes from the request header on every connect; if it is missing or
            // unknown, no mapping is added, and later calls from this connection fail in
            // getCurrentUser with "User not found".
            string token = Context.Headers["tokenguid"];
            CContact user = CContext.Controllers.Tokens.GetUserByToken(token, true);
            if (user != null)
            {
                _connections.Add(user, Context.ConnectionId);
                Console.WriteLine("connection Id=" + Context.ConnectionId + "/" + user.UserInfos.Username);
            }
        }

        /// <summary>
        /// Vérifie si la version cliente est valide
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        public bool CheckVersion(string version)
        {
            // Accepts every version string, null included.
            return true;
        }

        /// <summary>
        /// Enregistre la connexion courant dans les groupes dont il fait parti
        /// </summary>
        public async Task<CResult> JoinRooms()
        {
            CResult result = new CResult();
            try
            {
                // Throws for an unmapped connection; the catch then puts the message into the
                // result instead of letting it reach the client.
                CContact user = getCurrentUser();
                CResult<CContact[]> rGroups = CContext.Controllers.GroupCollab.GetAllGroupCollab(user.Guid);
                rGroups.ThrowIfError();
                if (rGroups.Ok)
                {
                    // Each group the user belongs to becomes a SignalR group named after its Guid,
                    // so later Clients.Group(guid) broadcasts reach this connection.
                    foreach (CContact group in rGroups.Result)
                    {
                        await Groups.Add(Context.ConnectionId, group.Guid);
                        Console.WriteLine("JoinRoom Id=" + Context.ConnectionId + "(" + user.UserInfos.Username + ")/" + group.Guid + "(" + group.Firstname + ")");
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike JoinRoom, failures here are reported in the result but not sent to
                // CLogger.
                result.ErrorMessage = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Enregistre la connexion courant dans le groupe groupGuid
        /// </summary>
        /// <param name="groupGuid"></param>
        /// <returns></returns>
        public async Task<CResult> JoinRoom(string groupGuid)
        {
            CResult result = new CResult();
            try
            {
                CContact user = getCurrentUser();
                // The caller's own Guid is accepted as a personal room without any group lookup;
                // any other Guid must name a group whose Userguids contain the caller.
                if (user.Guid != groupGuid && !isMember(user, groupGuid))
                    throw new Exception("Group not found");
                await Groups.Add(Context.ConnectionId, groupGuid);
                Console.WriteLine("JoinRoom Id=" + Context.ConnectionId + "/" + groupGuid);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }

            return result;
        }

        public async Task<CResult<CContact>> JoinDuo(string userGuid)
        {
            CResult<CContact> result = new CResult<CContact>();
            try
            {
                CContact user = getCurrentUser();
                // Looks the duo up by domain and the ordered pair (caller, other user); a failed
                // lookup and an empty result are both handled by creating the duo.
                result = CContext.Controllers.GroupCollab.GetDuo(user.DomainGuid, user.Guid, userGuid);
                if (!result.Ok || result.Result == null)
                {
                    result = CContext.Controllers.GroupCollab.CreateDuo(user.DomainGuid, user.Guid, userGuid);
                    // The new duo is given the other user's name and picture, so the caller sees
                    // it titled after the person they are talking to.
                    fillDuoGroup(user.Guid, result.Result);
                }
                // Only the caller's connection joins the duo room here; the other user's
                // connections are not added by this method.
                await Groups.Add(Context.ConnectionId, result.Result.Guid);
                Console.WriteLine("JoinDuo Id=" + Context.ConnectionId + "/" + result.Result.Guid);

                //ENVOI SIGNALR AU CLIENT ABOUT DUO
                CContact contact = _connections.GetBy("Guid", userGuid);
                if (contact != null)
                {
                    IEnumerable<string> clients = _connections.GetConnections(contact);
                    // The duo is fetched again with the pair in reverse order and filled from the
                    // other user's side, so they receive a copy titled with the caller's name.
                    CResult<CContact> group = CContext.Controllers.GroupCollab.GetDuo(user.DomainGuid, userGuid, user.Guid);
                    fillDuoGroup(userGuid, group.Result);
                    // Every open connection of the other user gets DuoJoined; if that user is not
                    // connected, no notice is sent.
                    await Clients.Clients(clients.ToArray()).DuoJoined(group.Result);
                }
                //FIN ENVOI SIGNALR AU CLIENT ABOUT DUO
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return result;
        }

        /// <summary>
        /// Enregistre la déconnexion courant au groupe groupGuid
        /// </summary>
        /// <param name="groupGuid"></param>
        /// <returns></returns>
        public void LeaveRoom(string groupGuid)
        {
            try
            {
                // Resolved only so that an unmapped connection throws before the removal and is
                // logged.
                CContact user = getCurrentUser();
                // The removal task is not awaited, so a failure inside it is not caught by this
                // try block.
                Groups.Remove(Context.ConnectionId, groupGuid);
                Console.WriteLine("QuitRoom Id=" + Context.ConnectionId + "/" + groupGuid);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Création d'un groupe
        /// </summary>
        /// <param name="name">Nom du groupe</param>
        /// <param name="contactGuidsAdded">Utilisateurs du groupe</param>
        /// <returns></returns>
        public CResult<CContact> CreateGroup(string name, string[] contactGuidsAdded)
        {
            CResult<CContact> result = new CResult<CContact>();
            try
            {
                CContact user = getCurrentUser();
                // The caller's Guid is passed in its own array, apart from the added contacts, and
                // the same contacts are then passed to AddParticipants on the next call.
                CResult<CContact> r = CContext.Controllers.GroupCollab.Create(user.DomainGuid, name, new[] { user.Guid }, contactGuidsAdded);

                CContact group = r.Result;

                // The group returned by AddParticipants replaces the one from Create and is the
                // one sent back to the caller.
                r = CContext.Controllers.GroupCollab.AddParticipants(group.Guid, contactGuidsAdded);
                group = r.Result;

                // With initActionDate set, members receive the group with LastAction equal to its
                // creation date; invitations are queued only after that broadcast finishes, and
                // the method returns without waiting for either.
                sendUpdateGroup(group.Guid, true).ContinueWith((t) =>
                {
                    // The creator is skipped, so only the other added contacts get an invitation
                    // message, each posted about 2.5 seconds later.
                    foreach (string guid in contactGuidsAdded.Where(u => u != user.Guid))
                    {
                        CContact contact = CContext.Database.Queryable<CContact>().FirstOrDefault(u => u.Guid == guid);
                        sendInvitationMessage(group.Guid, contact);
                    }
                });

                result.Result = group;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Mise à jour des utilisateurs d'un groupe
        /// </summary>
        /// <param name="groupGuid">Guid du groupe</param>
        /// <param name="contactGuidsAdded">Utilisateurs ajoutés</param>
        /// <param name="contactGuidsRemoved">Utilisateurs supprimés</param>
        /// <returns></returns>
        public CResult<CContact> UpdateGroup(string groupGuid, string[] contactGuidsAdded, string[] contactGuidsRemoved)
        {
            CResult<CContact> result = new CResult<CContact>();
            try
            {
                CContact connected = getCurrentUser();
                // Membership is checked before any change, so a non-member gets "Group not found"
                // and the group is left as it was.
                if (!isMember(connected, groupGuid))
                    throw new Exception("Group not found");
                if (contactGuidsAdded != null && contactGuidsAdded.Any())
                {
                    CContext.Controllers.GroupCollab.AddParticipants(groupGuid, contactGuidsAdded);
                }

                if (contactGuidsRemoved != null && contactGuidsRemoved.Any())
                {
                    CContext.Controllers.GroupCollab.RemoveParticipants(groupGuid, contactGuidsRemoved);
                }

                // sendUpdateGroup reads the group after both changes, so only the remaining
                // members (added ones included) get this UpdateGroup; invitations and exclusions
                // are posted after it.
                sendUpdateGroup(groupGuid).ContinueWith((t) =>
                {
                    if (contactGuidsAdded != null && contactGuidsAdded.Any())
                    {
                        foreach (string guid in contactGuidsAdded)
                        {
                            CContact contact = CContext.Database.Queryable<CContact>().FirstOrDefault(u => u.Guid == guid);
                            sendInvitationMessage(groupGuid, contact);
                        }
                    }

                    if (contactGuidsRemoved != null && contactGuidsRemoved.Any())
                    {
                        foreach (string guid in contactGuidsRemoved)
                        {
                            CContact contact = CContext.Database.Queryable<CContact>().FirstOrDefault(u => u.Guid == guid);
                            sendExclusionMessage(groupGuid, contact);
                        }
                    }
                });

                // Read after the changes so that the returned group and the copy sent to removed
                // users reflect the new member list.
                CContact group = getGroup(groupGuid);
                if (contactGuidsRemoved != null && contactGuidsRemoved.Any())
                {
                    // Removed users are no longer in Userguids and would miss the broadcast above;
                    // for example, removing C from [A, B, C] sends to A and B above and to C here.
                    sendUpdateGroupByUsers(contactGuidsRemoved, group);
                }
                result.Result = group;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Mise à jour du nom du groupe
        /// </summary>
        /// <param name="groupGuid">Guid du groupe</param>
        /// <param name="newName">Nouveau nom du groupe</param>
        /// <returns></returns>
        public CResult<CContact> UpdateGroupName(string groupGuid, string newName)
        {
            CResult<CContact> result = new CResult<CContact>();
            try
            {
                // Resolved only so that an unmapped connection fails before the name changes.
                CContact connected = getCurrentUser();

                CContact group = getGroup(groupGuid);
                // The old name is read before the update, because the system message shows both
                // names.
                string oldName = group.Firstname;
                // The controller's result replaces the empty one, so the caller gets whatever
                // UpdateName returns.
                result = CContext.Controllers.GroupCollab.UpdateName(groupGuid, newName);
                sendUpdateGroup(groupGuid).ContinueWith((t) =>
                {
                    sendChangeNameMessage(groupGuid, oldName, newName);
                });
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Supprime l'utilisateur courant du groupe.
        /// </summary>
        /// <param name="groupGuid"></param>
        /// <returns></returns>
        public int DeleteGroup(string groupGuid)
        {
            try
            {
                CContact connected = getCurrentUser();

                // Removes only the caller; the return value is 0 whenever no exception occurs,
                // even if this removal does not succeed, and -1 only after an exception.
                CResult<CContact> rGroup = CContext.Controllers.GroupCollab.RemoveParticipants(groupGuid, new[] { connected.Guid });
                if (rGroup.Ok)
                {
                    // Takes only the current connection out of the SignalR room; the user's other
                    // connections stay in it.
                    LeaveRoom(groupGuid);
                    // When the caller was the last member, the group is deleted and no update or
                    // quit message is sent.
                    if (rGroup.Result.GroupCollab.Userguids.Count() == 0)
                    {
                        CContext.Controllers.GroupCollab.Delete(groupGuid);
                    }
                    else
                    {
                        sendUpdateGroup(groupGuid).ContinueWith((t) =>
                       {
                           sendQuitGroupMessage(groupGuid);
                       });

                    }
                }

            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Charge la liste des groupes dont l'utilisateur connecté fait parti
        /// </summary>
        /// <returns></returns>
        public CResult<CContact[]> GetMyGroups()
        {
            CResult<CContact[]> result = new CResult<CContact[]>();
            try
            {
                CContact connected = getCurrentUser();
                // The controller's result replaces the empty one, so a failure there returns its
                // own error state; exceptions are only logged.
                result = CContext.Controllers.GroupCollab.GetAllGroupCollab(connected.Guid);
                if (result.Ok)
                {
                    if (result.Result != null)
                    {
                        foreach (CContact group in result.Result)
                        {
                            // The newest document whose Acls contain the group Guid sets the
                            // group's last activity; with no such document, the creation date is
                            // used.
                            CDocument doc = CContext.Database.Queryable<CDocument>()
                                           .Where(u => u.Acls.Contains(group.Guid))
                                           .OrderByDescending(u => u.CreateOn).FirstOrDefault();

                            group.GroupCollab.LastAction = (doc != null) ? doc.CreateOn : group.CreatedOn;

                            if (group.Type == EContactType.Duo)
                            {
                                // Duos are titled with the other member's name, as in JoinDuo.
                                fillDuoGroup(connected.Guid, group);
                            }
                        }

                        // Newest activity first, so a group with a message from today comes before
                        // one created last week with no messages.
                        result.Result = result.Result.OrderByDescending(u => (u.GroupCollab.LastAction)).ToArray();
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

            return result;
        }

        /// <summary>
        /// Envoi le statut "En cours de saisie" aux autres utilisateurs
        /// </summary>
        /// <param name="groupGuid">Guid du groupe</param>
        /// <param name="isWriting">True : en cours de saisie, False : saisi achevée</param>
        public void IsWriting(string groupGuid, bool isWriting)
        {
            // Reads the mapping directly instead of through getCurrentUser, so an unmapped
            // connection is not rejected and sends null as the writer.
            CContact connected = _connections.Get(Context.ConnectionId);
            // OthersInGroup leaves out the caller's own connection, so the typing indicator is not
            // echoed back to it.
            Clients.OthersInGroup(groupGuid).IsWriting(groupGuid, connected, isWriting);
        }

        /// <summary>
        /// Ajoute un message dans la discussion
        /// </summary>
        /// <param name="groupGuid"></param>
        /// <param name="message"></param>
        public void SendMessage(string groupGuid, string message, string parentDocumentGuid)
        {
            CContact connected = getCurrentUser();
            // The target may be a group or a single contact, and the branch below depends on which
            // it is.
            CContact group = CContext.Database.Queryable<CContact>().FirstOrDefault(c => c.Guid == groupGuid);

            // A contact that exists but is not a group is treated as a person: the duo with them
            // is found or created, its members are updated, and SendMessage is called again with
            // the duo's Guid.
            if (group != null && !group.IsGroup)
            {
                // Si message envoyé via WebApp et que la discussion est un duo, on crée le duo
                JoinDuo(groupGuid).ContinueWith((c) =>
                {
                    CResult<CContact> rJoin = c.Result;
                    // Only a null result is checked here, and JoinDuo always returns a result
                    // object because it catches its own exceptions.
                    if (rJoin != null)
                    {
                        CContact rGroupDuo = rJoin.Result;

                        sendUpdateGroup(rGroupDuo.Guid, true).ContinueWith((s) =>
                        {
                            SendMessage(rGroupDuo.Guid, message, parentDocumentGuid);
                        });
                    }
                });
            }
            else
            {
                // An unknown Guid also lands here and fails this check, so the message is dropped
                // without any error sent back.
                if (!isMember(connected, groupGuid))
                    return;
                CDocument document = new CDocument()
                {
                    CreateOn = DateTime.Now,
                    ActionType = EActionType.DOCUMENT,
                    Text = message,
                    OwnerGuid = connected.Guid,
                    OwnerFirstName = connected.Firstname,
                    OwnerLastName = connected.Lastname,
                    OwnerPicture = connected.Picture,
                    ToGuid = groupGuid,
                };

                sendMessage(groupGuid, document, parentDocumentGuid);
            }
        }

        /// <summary>
        /// Ajoute un message dans la discussion, décrit en JSON (Message, ParentDocumentGuid, SMS, RootGuid) ; copie par SMS si SMS est renseigné
        /// </summary>
        /// <param name="groupGuid"></param>
        /// <param name="message"></param>
        public void SendMessage2(string groupGuid, string message)
        {
            CContact connected = getCurrentUser();
            if (!isMember(connected, groupGuid))
                return;
            // The payload is a JSON object; invalid JSON throws out of the hub call, and a missing
            // key is cast to null.
            JObject data = JObject.Parse(message);
            CDocument document = new CDocument()
            {
                CreateOn = DateTime.Now,
                ActionType = EActionType.ChatV4,
                Text = (string)data["Message"],
                RootGuid = (string)data["RootGuid"],
                OwnerGuid = connected.Guid,
                OwnerFirstName = connected.Firstname,
                OwnerLastName = connected.Lastname,
                OwnerPicture = connected.Picture,
                ToGuid = groupGuid,
            };

            // ParentDocumentGuid, when present, links the new message under that document as in
            // SendMessage.
            sendMessage(groupGuid, document, (string)data["ParentDocumentGuid"]);
            // The SMS copy is sent only after sendMessage has saved and broadcast the document,
            // and it uses the caller's header token and PRIVATE status.
            if (!string.IsNullOrWhiteSpace((string)data["SMS"]))
            {
                CContext.Controllers.Actions.SendSms(Context.Headers["tokenguid"], groupGuid, document.Guid, (string)data["SMS"], null, document.Text, EActionPublicStatus.PRIVATE);
            }
        }

        /// <summary>
        /// Ajoute dans la discussion un message portant des fichiers déjà envoyés
        /// </summary>
        public void SendFile(string groupGuid, string message, List<CFile> files)
        {
            // Files are attached as given; this method only builds and posts the document that
            // refers to them.
            CContact connected = getCurrentUser();
            if (!isMember(connected, groupGuid))
                return;
            // Text defaults to an empty string, because sendMessage runs Regex.IsMatch on it, and
            // that throws on null.
            CDocument document = new CDocument()
            {
                CreateOn = DateTime.Now,
                ActionType = EActionType.FileSending,
                Text = message ?? "",
                Files = files,
                OwnerGuid = connected.Guid,
                OwnerFirstName = connected.Firstname,
                OwnerLastName = connected.Lastname,
                OwnerPicture = connected.Picture,
                ToGuid = groupGuid,
            };

            sendMessage(groupGuid, document);
        }

        /// <summary>
        /// Ajoute un message à un document de la discussion et le rafraîchit chez les membres
        /// </summary>
        public void AddMessage(string groupGuid, string documentGuid, string message)
        {
            CContact connected = getCurrentUser();
            // An unknown document Guid does nothing and reports nothing.
            CDocument document = CContext.Database.Queryable<CDocument>().FirstOrDefault(u => u.Guid == documentGuid);
            if (document != null)
            {
                // Documents that never had replies have no list yet, so one is created before the
                // first append.
                if (document.Messages == null)
                    document.Messages = new List<CMessage>();

                document.Messages.Add(new CMessage() { Guid = Guid.NewGuid().ToString(), UserGuid = connected.Guid, Firstname = connected.Firstname, Lastname = connected.Lastname, Picture = connected.Picture, DateTime = DateTime.Now, Message = message });
                document.UpdateOn = DateTime.Now;
                // The save result is indexed at once, so the new reply becomes searchable; an
                // indexing failure is only logged.
                indexed(CContext.Database.Save(document));
                // The whole updated document is sent back to the room so that clients replace
                // their copy.
                Clients.Group(groupGuid).RefreshMessage(document);
            }
        }

        /// <summary>
        /// Corrige le texte d'un message de l'utilisateur connecté et le rafraîchit chez les membres
        /// </summary>
        public void UpdateMessage(string groupGuid, string documentGuid, string message)
        {
            CContact connected = getCurrentUser();
            // The owner filter means only the author's own message matches; for anyone else the
            // edit is ignored without error.
            CDocument document = CContext.Database.Queryable<CDocument>().FirstOrDefault(u => u.Guid == documentGuid && u.OwnerGuid == connected.Guid);
            if (document != null)
            {
                document.Text = message;
                document.UpdateOn = DateTime.Now;
                indexed(CContext.Database.Save(document));
                Clients.Group(groupGuid).RefreshMessage(document);
            }
        }

        /// <summary>
        /// Envoie une notification aux membres du groupe (sans l'enregistrer)
        /// </summary>
        public void SendNotification(string groupGuid, CNotification notification, string parentDocumentGuid, bool sendToEveryone, string[] acls)
        {
            // The notification is broadcast but never saved, and the server overwrites its owner,
            // target, root and time with its own values.
            CContact connected = getCurrentUser();
            notification.OwnerGuid = connected.Guid;
            notification.ToGuid = groupGuid;
            notification.RootDoc = parentDocumentGuid;
            notification.CreatedAt = DateTime.Now;
            // The Acls sent by the client are kept unless acls is given, in which case they are
            // replaced by it.
            if (acls != null)
                notification.Acls = acls.ToList();

            // sendToEveryone decides whether the caller's own connection gets the notification as
            // well.
            if (sendToEveryone)
                Clients.Group(groupGuid).ProcessNotification(notification);
            else
                Clients.OthersInGroup(groupGuid).ProcessNotification(notification);
        }

        /// <summary>
        /// Acquitte des notifications pour l'utilisateur connecté et les retire de ses autres connexions
        /// </summary>
        public void AcknowledgeNotifications(string[] notificationsGuids)
        {
            CContact connected = getCurrentUser();
            // Acknowledgement is stored before anything is broadcast, so a storage error stops the
            // method before any connection is told.
            CContext.Controllers.Notifications.AcknowledgeNotifications(connected.Guid, notificationsGuids).ThrowIfError();
            // The caller's other connections; for example, a user on c1, c2 and c3 who
            // acknowledges from c1 causes removal on c2 and c3 only.
            List<string> others = _connections.GetConnectionsBy("Guid", connected.Guid).Where(c => c != Context.ConnectionId).ToList();
            foreach (string guid in notificationsGuids)
            {
                Clients.Clients(others).RemoveNotification(guid);
            }
        }

        /// <summary>
        /// Returns null when the Guid is unknown, when the caller has no access, or after a logged
        /// exception.
        /// </summary>
        public List<CDocument> GetDocumentsByDate(string groupGuid, DateTime referenceDate, ESortDateDirection direction, int count, string filter)
        {
            try
            {
                CContact user = getCurrentUser();
                CContact group = CContext.Database.Queryable<CContact>().FirstOrDefault(c => c.Guid == groupGuid);
                List<CDocument> ret = null;
                if (group != null)
                {
                    // Access is granted to members of an existing group, or to the caller's own
                    // contact Guid as a personal feed.
                    if ((group.IsGroup && isMember(user, groupGuid)) || user.Guid == groupGuid)
                    {
                        string[] acls; string[] guids;
                        // The duo check comes before the personal one, so a duo is always read
                        // through the two-person query.
                        if (group.Type == EContactType.Duo)
                        {
                            acls = new[] { "u|" + groupGuid, "u|" + user.Guid };
                            // For duo D with members [A, B] and caller A this gives ACLs ["u|D",
                            // "u|A"] and Guids [D, B]; with no other member, an empty string takes
                            // B's place.
                            guids = new[] { groupGuid, group.GroupCollab.Userguids.FirstOrDefault(guid => guid != user.Guid) ?? "" };
                            ret = CContext.Database.QueriesDocuments.GetPersonDocumentsByDateWithAcls(guids, acls, referenceDate, direction, count, filter);
                        }
                        else if (group.Guid == user.Guid)
                        {
                            acls = new[] { "u|" + user.Guid };
                            // The personal feed ignores the filter argument and asks for all
                            // action types.
                            ret = CContext.Database.QueriesDocuments.GetMyDocumentsByDateWithAcls(user.Guid, acls, referenceDate, direction, count, EActionType.NONE);
                        }
                        else
                        {
                            acls = new[] { "u|" + groupGuid };
                            guids = new[] { groupGuid };
                            ret = CContext.Database.QueriesDocuments.GetPersonDocumentsByDateWithAcls(guids, acls, referenceDate, direction, count, filter);
                        }
                    }
                }

                return ret;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return null;
        }

        /// <summary>
        /// Recherche des MESSAGES d'un groupe
        /// </summary>
        /// <param name="groupGuid"></param>
        /// <param name="search"></param>
        public CSearchIndexResult<CDocument> SearchDocuments(string groupGuid, string search, EActionType actionType)
        {
            CSearchIndexResult<CDocument> result = new CSearchIndexResult<CDocument>();

            try
            {
                CContact user = getCurrentUser();
                // Same access rule as JoinRoom: the caller's own Guid or a group they belong to.
                if (user.Guid != groupGuid && !isMember(user, groupGuid))
                    throw new Exception("Group not found");
                // The action type is passed to the search as its integer value.
                result = CContext.Controllers.IndexerController.GetIndexerOf<CDocument>().Search(search, groupGuid, (int)actionType);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Met à jour un document si il existe
        /// </summary>
        /// <param name="doc"></param>
        public void RefreshMessage(CDocument doc)
        {
            CContact user = getCurrentUser();
            // The document comes from the client and is relayed as it is without being saved; the
            // caller must belong to its ToGuid.
            if (doc == null || !isMember(user, doc.ToGuid))
                return;
            Clients.Group(doc.ToGuid).RefreshMessage(doc);
        }

        /// <summary>
        /// Notifie les clients en lançant une conference
        /// </summary>
        /// <param name="groupGuid"></param>
        /// <param name="start"></param>
        public void NotificationConference(string groupGuid, bool start)
        {
            CContact connected = getCurrentUser();
            // Non-members are ignored without error, so the presence change and the broadcast
            // happen only for members.
            if (!isMember(connected, groupGuid))
                return;
            CContact group = CContext.Database.Queryable<CContact>().FirstOrDefault(u => u.Guid == groupGuid);

            CPresenceInfo presence = new CPresenceInfo();
            presence.Type = EPresenceType.DEFAULT;
            presence.Status = start ? "ONLINE" : "OFFLINE";

            // The conference state is stored as the group's presence, ONLINE while it runs and
            // OFFLINE after it ends.
            CContext.Database.QueriesContacts.SetPresenceContact(groupGuid, presence, false);

            if (start)
                Clients.Group(groupGuid).ConferenceStarted(group);
            else
                Clients.Group(groupGuid).ConferenceEnded(group);
        }

        /// <summary>
        ///  Demande l'URL de la conférence au propriétaire à travers son navigateur web
        /// </summary>
        /// <param name="ownerGuid">Guid du propriétaire</param>
        /// <param name="group">Groupe de la conférence</param>
        /// <returns></returns>
        public string UrlRequest(string ownerGuid, CContact group)
        {
            // Logs before any check, so a null group makes this line throw.
            CLogger.Debug("RemoteURL => GetUrl - ownerGuid : " + ownerGuid + " - group.Guid " + group.Guid);

            CContact user = _connections.Get(Context.ConnectionId);
            CLogger.Debug("RemoteURL => user : " + user.Guid);

            string ret = "UserUnreacheable";
            // Returns "UserUnreacheable" when the owner has no mapped connection or when the
            // caller is the owner.
            if (_connections.GetBy("Guid", ownerGuid) != null && user.Guid != ownerGuid)
            {
                CLogger.Debug("RemoteURL => send ProcessRemoteUrl");

                // Only the owner's first connection is asked, and "OK" means only that the request
                // was sent, not that a URL came back.
                Clients.Client(_connections.GetConnections(_connections.GetBy("Guid", ownerGuid)).FirstOrDefault()).ProcessRemoteUrl(user, group);
                ret = "OK";
            }

            return ret;
        }

        /// <summary>
        /// Obtient les documents d'un groupe
        /// </summary>
        [Obsolete("Remplacer par GetDocumentsByDate")]
        public ObservableCollection<CDocument> GetDocuments(string groupGuid, int page, int count, string filter)
        {
            // Reads the mapping directly instead of using getCurrentUser.
            CContact user = _connections.Get(Context.ConnectionId);
            CContact group = CContext.Database.Queryable<CContact>().FirstOrDefault(c => c.Guid == groupGuid);
            List<CDocument> liDoc = null;
            // Same three cases as GetDocumentsByDate, chosen in the same order, but paged by page
            // and count.
            if (group.Type == EContactType.Duo)
            {
                string[] acls = new[] { "u|" + groupGuid, "u|" + user.Guid };
                string[] guids = new[] { groupGuid, group.GroupCollab.Userguids.FirstOrDefault(guid => guid != user.Guid) ?? "" };
                liDoc = CContext.Database.QueriesDocuments.GetPersonDocumentsWithAcls(guids, acls, page, count, filter, null);
            }
            else if (group.Guid == user.Guid)
            {
                liDoc = new List<CDocument>();
                string[] acls = new[] { "u|" + user.Guid };

                List<string> guids = new List<string>();

                // Gathers the distinct member Guids of every group the caller belongs to.
                foreach (var x in GetMyGroups().Result.SelectMany(Group => Group.GroupCollab.Userguids).Distinct().ToList())
                {

                    guids.Add(x);
                }
                string[] tab = guids.ToArray();

                // The personal feed is read by owner and ACL, with all action types.
                liDoc = CContext.Database.QueriesDocuments.GetMyDocumentsByTypeWithAcls(user.Guid, user.Guid, acls, page, count, EActionType.NONE, false);

            }
            else
            {
                string[] acls = new[] { "u|" + groupGuid };
                string[] guids = new[] { groupGuid };
                liDoc = CContext.Database.QueriesDocuments.GetPersonDocumentsWithAcls(guids, acls, page, count, filter, null);
            }

            //Test indexation message

            CContext.Controllers.IndexerController.GetIndexerOf<CDocument>().Search("bouchot");
            //Fin test

            return new ObservableCollection<CDocument>(liDoc.OrderByDescending(Res => Res.CreateOn).ToList());
        }
        #region "Private"

        /// <summary>
        /// Retourne l'utilisateur à partir de la connexion
        /// </summary>
        private CContact getCurrentUser()
        {
            // Each public method that needs the caller goes through here, so an unmapped
            // connection fails with "User not found".
            CContact user = _connections.Get(Context.ConnectionId);
            if (user == null)
            {
                throw new Exception("User not found");
            }
            return user;
        }

        /// <summary>
        /// Writes the other member's name, company and picture into the group object it is given;
        /// for a duo with Userguids [A, B], fillDuoGroup(A, g) copies B's details into g.
        /// </summary>
        private void fillDuoGroup(string userGuid, CContact group)
        {
            try
            {
                // The first member that is not userGuid is used; if there is none, the group is
                // left unchanged.
                string duoGuid = group.GroupCollab.Userguids.FirstOrDefault(u => u != userGuid);
                if (!string.IsNullOrWhiteSpace(duoGuid))
                {
                    CContact duo = CContext.Database.Queryable<CContact>().FirstOrDefault(u => u.Guid == duoGuid);
                    if (duo != null)
                    {
                        group.Lastname = duo.Lastname;
                        group.Firstname = duo.Firstname;
                        group.Company = duo.Company;
                        group.Picture = duo.Picture;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any error, a null group included, is logged and the group keeps the details it
                // had.
                CLogger.Error(ex);
            }
        }

        private async Task sendUpdateGroup(string groupGuid, bool initActionDate = false)
        {
            CContact group = CContext.Database.Queryable<CContact>().FirstOrDefault(u => u.Guid == groupGuid);
            if (group != null)
            {
                if (initActionDate)
                {
                    // Changes only the copy sent to clients; nothing here saves it.
                    group.GroupCollab.LastAction = group.CreatedOn;
                }
                // Goes out to every member in the group's stored list, whether or not their
                // connections have joined the SignalR room.
                await sendUpdateGroupByUsers(group.GroupCollab.Userguids, group);
            }
        }

        private async Task sendUpdateGroupByUsers(string[] usersGuids, CContact group)
        {
            List<string> connections = new List<string>();
            // Collects all open connections of every listed user; users without a mapped
            // connection are skipped.
            foreach (string guid in usersGuids)
            {
                CContact user = _connections.GetBy("Guid", guid);
                if (user != null)
                {
                    connections.AddRange(_connections.GetConnections(user));
                }
            }

            // Each member needs a duo titled after the other person, so one shared send cannot
            // serve both.
            if (group.Type == EContactType.Duo)
            {
                foreach (string guid in usersGuids)
                {
                    CContact member = _connections.GetBy("Guid", guid);
                    if (member != null)
                    {
                        // The same group object is rewritten for each member, and each send is
                        // awaited before the next rewrite; for duo [A, B], A gets B's name and B
                        // gets A's.
                        fillDuoGroup(guid, group);
                        await Clients.Clients(_connections.GetConnections(member).ToArray()).UpdateGroup(group);
                    }
                }
                return;
            }

            await Clients.Clients(connections).UpdateGroup(group);
        }

        private void sendInvitationMessage(string groupGuid, CContact contact)
        {
            // Reads the mapping directly; the invitation is written as coming from the caller.
            CContact connected = _connections.Get(Context.ConnectionId);
            // Inner document addressed to the invited contact; it is carried as a child of the
            // message posted to the group.
            CDocument subDocument = new CDocument()
            {
                OwnerGuid = connected.Guid,
                OwnerFirstName = connected.Firstname,
                OwnerLastName = connected.Lastname,
                OwnerPicture = connected.Picture,
                CreateOn = DateTime.Now,
                ActionType = EActionType.GROUP_INVITE,
                ToGuid = contact.Guid,
                ToFirstName = contact.Firstname,
                ToLastName = contact.Lastname,
                ToPicture = contact.Picture
            };
            CDocument document = new CDocument()
            {
                CreateOn = DateTime.Now,
                ActionType = EActionType.GROUP_INVITE,
                Text = "($invitation)",
                OwnerGuid = connected.Guid,
                OwnerFirstName = connected.Firstname,
                OwnerLastName = connected.Lastname,
                OwnerPicture = connected.Picture,
                ToGuid = groupGuid,
                ToFirstName = contact.Firstname,
                ToLastName = contact.Lastname,
                ToPicture = contact.Picture,
                ChildDocuments = new ObservableCollection<CDocument> { subDocument },
            };
            // Posted about 2.5 seconds later and not awaited, so the calling method returns before
            // the message is saved or sent.
            Task.Delay(2500).ContinueWith((d) =>
            {
                sendMessage(groupGuid, document);
            });
        }

        /// <summary>
        /// Like the invitation message but with no child document; the excluded contact appears
        /// only in the To fields.
        /// </summary>
        private void sendExclusionMessage(string groupGuid, CContact contact)
        {
            CContact connected = getCurrentUser();
            CDocument document = new CDocument()
            {
                CreateOn = DateTime.Now,
                ActionType = EActionType.GROUP_INVITE,
                Text = "($exclusion)",
                OwnerGuid = connected.Guid,
                OwnerFirstName = connected.Firstname,
                OwnerLastName = connected.Lastname,
                OwnerPicture = connected.Picture,
                ToGuid = groupGuid,
                ToFirstName = contact.Firstname,
                ToLastName = contact.Lastname,
                ToPicture = contact.Picture,
            };
            Task.Delay(2500).ContinueWith((d) =>
            {
                sendMessage(groupGuid, document);
            });
        }

        private void sendQuitGroupMessage(string groupGuid)
        {
            CContact connected = getCurrentUser();
            // Announces the caller's departure to the remaining members once the group update has
            // been sent.
            CDocument document = new CDocument()
            {
                CreateOn = DateTime.Now,
                ActionType = EActionType.GROUP_INVITE,
                Text = "($quitgroup)",
                OwnerGuid = connected.Guid,
                OwnerFirstName = connected.Firstname,
                OwnerLastName = connected.Lastname,
                OwnerPicture = connected.Picture,
                ToGuid = groupGuid,
            };
            Task.Delay(2500).ContinueWith((d) =>
            {
                sendMessage(groupGuid, document);
            });
        }

        private void sendChangeNameMessage(string groupGuid, string oldName, string newName)
        {
            CContact connected = getCurrentUser();
            CDocument document = new CDocument()
            {
                CreateOn = DateTime.Now,
                ActionType = EActionType.GROUP_INVITE,
                Text = "($changegroupname)",
                Subject = "'" + oldName + "' → '" + newName + "'",
                OwnerGuid = connected.Guid,
                OwnerFirstName = connected.Firstname,
                OwnerLastName = connected.Lastname,
                OwnerPicture = connected.Picture,
                ToGuid = groupGuid,
            };
            Task.Delay(2500).ContinueWith((d) =>
             {
                 sendMessage(groupGuid, document);
             });
        }

        /// <summary>
        /// Every caller in this class leaves sendToEveryone and acls at their defaults, so messages
        /// go to the whole room and the ACL is the group Guid.
        /// </summary>
        private void sendMessage(string groupGuid, CDocument document, string parentDocumentGuid = null, bool sendToEveryone = true, string[] acls = null)
        {
            CContact user = getCurrentUser();
            
            // Existing ACLs are kept and the new ones appended to them.
            if(document.Acls == null)
                document.Acls = new List<string>();

            if (acls == null)
                document.Acls.Add(groupGuid);
            else
                document.Acls.AddRange(acls);
                
            // With a parent, the message is given RootGuid and carries the parent document as a
            // child, so clients receive the thread context with it.
            if (!string.IsNullOrWhiteSpace(parentDocumentGuid))
            {
                document.RootGuid = parentDocumentGuid;

                CDocument parent = CContext.Database.Queryable<CDocument>().FirstOrDefault(u => u.Guid == parentDocumentGuid);
                if (document.ChildDocuments == null)
                    document.ChildDocuments = new ObservableCollection<CDocument>();
                
                document.ChildDocuments.Add(parent);
            }

            string pattern = @"(.+)\|https:\/\/(.+):9016\/RemoteControl\?sessionID=(.+)";
            // Messages that match the remote-control link pattern, or whose second "|" segment is
            // exactly "NO", are broadcast but not saved; "x|NO|y" gives segments ["x", "NO", "y"]
            // and is not saved, while "x|NOPE" is saved.
            bool preventSave = Regex.IsMatch(document.Text, pattern) ||
                (document.Text.Contains("|") && document.Text.Split('|')[1] == "NO");
            if (!preventSave)
            {
                CResult<CDocument> rSave = CContext.Database.Save(document);
                indexed(rSave);

                Console.WriteLine("SendMessage Id=" + Context.ConnectionId + "/" + document.Text);
            }

            // The broadcast happens whether or not the message was saved.
            if (sendToEveryone)
                Clients.Group(groupGuid).ProcessMessage(document);
            else
                Clients.OthersInGroup(groupGuid).ProcessMessage(document);

            if (!preventSave)
            {
                //Notifications
                CContact group = CContext.Database.Queryable<CContact>().FirstOrDefault(c => c.Guid == groupGuid && (c.Type == EContactType.Duo || c.Type == EContactType.GroupCollab));
                if (group != null)
                {
                    // Runs after the save and the broadcast, so the stored and broadcast copies
                    // keep the group ACL; the notification's ACL is the other members, with the
                    // sender left out.
                    document.Acls.Clear();
                    document.Acls.AddRange(group.GroupCollab.Userguids.Where(u => u != user.Guid));
                    CNotification notification = CContext.Controllers.Notifications.CreateNotificationFromDocument(document, null);
                    CResult<CNotification> result = CContext.Database.Save(notification);
                    // Sent to the room minus the sender, matching the sender being left out of the
                    // ACL above.
                    Clients.OthersInGroup(groupGuid).Notification(result.Result);
                }
            }
        }

        private void indexed(CResult<CDocument> resultSaveDocument)
        {
            try
            {
                // Indexing failures are logged only, so the saved document stays in place even
                // when it cannot be searched.
                CContext.Controllers.IndexerController.GetIndexerOf<CDocument>().Index(resultSaveDocument.Result);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private CContact getGroup(string groupGuid)
        {
            // Contacts without GroupCollab data are not treated as groups here, so this returns
            // null for person contacts.
            return CContext.Database.Queryable<CContact>().FirstOrDefault(u => u.Guid == groupGuid && u.GroupCollab != null);
        }

        private bool isMember(CContact user, string groupGuid)
        {
            CContact group = getGroup(groupGuid);
            // False for an unknown group or a group with no member list, so every method that uses
            // it rejects those cases without throwing.
            return group != null && group.GroupCollab.Userguids != null && group.GroupCollab.Userguids.Contains(user.Guid);
        }
        #endregion
    }
}
