/*
 * Represents a hub room for one conversation id and keeps a local map of its participants keyed by
 * person guid. The constructor creates the room on the hub at once, so UCCClient.Init should
 * already have run.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using DorsaLix;
using DorsaLix.DorsaLix.Models.Collaboration;
using TWS_Logger;
using ZenvoTec;
using BrideNor;

namespace DaldaLia.ViewModels.Ucc
{
    public class UCCRoom
    {
        public string Id { get; }

        private ConcurrentDictionary<string, CConferenceUser> _conferenceUsers;

        public UCCRoom(string conversationId)
        {
            Id = conversationId;
            _conferenceUsers = new ConcurrentDictionary<string, CConferenceUser>();

            UCCClient.Instance.CreateRoom(conversationId);
        }

        public void AddParticipant(CContact contact)
        {
            try
            {
                var _conferenceUser = new CConferenceUser();
                _conferenceUser.SetContact(contact);
                // If the person guid is already present, TryAdd keeps the earlier entry, but the
                // new object is still sent to the hub.
                _conferenceUsers.TryAdd(contact.PersonGuid, _conferenceUser);
                UCCClient.Instance.AddParticipant(Id,_conferenceUser);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }

        /// <summary>
        /// Does not use this room's Id; the call goes straight to the shared client.
        /// </summary>
        public void InviteParticipant(string fromPersonGuid,string toPersonGuid)
        {
            UCCClient.Instance.InviteParticipant(fromPersonGuid, toPersonGuid);
        }
    }
}
