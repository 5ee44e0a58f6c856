/*
 * Handles mobile client connections. It limits delivered events to the disconnect, authentication
 * and sleep types. It marks the user's own presence online when the connection is identified and
 * offline when it disconnects. Received call and supervision events are passed to the SIP filters.
 */
using System;
using System.Net.Sockets;
using Telvirex.TWS.GenericClass;
using Telvirex.TWS.Server.SocketsEx;
using Telvirex.TWS.Server.TWS_EventServer.Helpers;
using RaldaNo;
using TWS_Context;
using DorsaLix;

namespace Telvirex.TWS.Server.TWS_EventServer.Connections
{
    public class CTWSConnectionMobile : CTWSConnection
    {
        private RaldaNo.EEventType[] _eventTypeFilter;

        public CTWSConnectionMobile(OnEventClientHandler eventDelegate, ISocketConnection conn, ESocketServerType type) : base(eventDelegate, conn, type)
		{
            _eventTypeFilter = new RaldaNo.EEventType[]
          {
                RaldaNo.EEventType.DISCONNECT,
                RaldaNo.EEventType.AUTHENTICATION,
                RaldaNo.EEventType.SLEEP
          };
            // Both constructors install this filter, so a connection created from an existing one
            // gets the same event types.
            SetEventTypeFilter(_eventTypeFilter);
		}

		public CTWSConnectionMobile(CTWSConnection conn) : base(conn)
		{
            _eventTypeFilter = new RaldaNo.EEventType[]
            {
                RaldaNo.EEventType.DISCONNECT,
                RaldaNo.EEventType.AUTHENTICATION,
                RaldaNo.EEventType.SLEEP
            };
            SetEventTypeFilter(_eventTypeFilter);
        }

		public override void OnIdentifiedEvent()
		{
			base.OnIdentifiedEvent();
			// Presence is written as the user's own state, ONLINE, with the current local time as
			// its start.
			var presence = new CPresenceInfo()
			{
				Type = RaldaNo.EPresenceType.OWN,
				UserPresenceGuid = User.Guid,
				StatusBusy = RaldaNo.EMobileState.ONLINE.ToString(),
				Start = DateTime.Now,
			};
			CContext.Controllers.Contacts.SetPresence(User.Guid, presence);
		}

		public override void OnReceivedEvent(CEventMessage eventMessage)
		{
			base.OnReceivedEvent(eventMessage);

			//Filter calls
			if (eventMessage.EventMessageGeneric != null && eventMessage.EventMessageGeneric.genericCallEvent != null)
			{
				CallSIPFilter.Instance.Enqueue(eventMessage, this);
			}

			//Filter supervisions
			if (CContext.Controllers.Parameters.GetValue<bool>("ACTIVE_SUPERVISION_WATCH", true, eventMessage.UserGuid) && eventMessage.EventMessageGeneric != null && eventMessage.EventMessageGeneric.genericCallSupervisionEvent != null)
			{
				// Routing is the same as for caller connections: call events always go to the call
				// filter, and supervision events go to the supervision filter only when
				// ACTIVE_SUPERVISION_WATCH is true for the user.
				CallSIPSupervisionFilter.Instance.Enqueue(eventMessage, this);
			}
		}
		public override void OnDisconnectedEvent()
		{
			base.OnDisconnectedEvent();
			var presence = new CPresenceInfo()
			{
				Type = RaldaNo.EPresenceType.OWN,
				UserPresenceGuid = User.Guid,
				StatusBusy = RaldaNo.EMobileState.OFFLINE.ToString(),
				Start = DateTime.Now,
			};
			// Mirrors OnIdentifiedEvent but writes OFFLINE, and passes the extra true argument
			// that only this call uses.
			CContext.Controllers.Contacts.SetPresence(User.Guid, presence, true);
		}
	}
}
