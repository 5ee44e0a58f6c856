/*
 * Ties a caller connection's lifecycle to a forward setting for its user. Once the connection is
 * identified, the CFU forward is switched off. After the connection disconnects, it is switched on
 * toward a configured device number. Both steps run after the base handler, and only when the
 * user's FORWARDENABLE parameter is true and FORWARDMAIN holds a non-blank number. Received events
 * go straight to the base.
 */
using System;
using Telvirex.TWS.GenericClass;
using Telvirex.TWS.Server.TWS_EventServer.Helpers;
using RaldaNo;
using TWS_Context;
using TWS_Logger;
using Telvirex.TWS.Server.SocketsEx;

namespace Telvirex.TWS.Server.TWS_EventServer.Connections
{
    public class CTWSConnectionSMT : CTWSConnectionCaller
    {
        public CTWSConnectionSMT(OnEventClientHandler eventDelegate, ISocketConnection conn, ESocketServerType type)
            : base(eventDelegate, conn, type) { }


        public CTWSConnectionSMT(CTWSConnection conn)
            : base(conn) { }


        public override void OnIdentifiedEvent()
        {
            base.OnIdentifiedEvent();
                // Runs after the base identification handling; false clears the forward while this
                // client is connected.
                ModifyLoginForward(false);
            }

        public override void OnReceivedEvent(CEventMessage eventMessage)
        {
                 base.OnReceivedEvent(eventMessage);
        }

        public override void OnDisconnectedEvent()
        {
            base.OnDisconnectedEvent();
            // Runs after the base disconnect handling; true switches the forward on toward the
            // FORWARDMAIN number.
            ModifyLoginForward(true);
        }


        /// <summary>
        /// Both parameters are read per user guid, defaulting to false and empty, so a user without
        /// them is left untouched. Locking on this connection serialises the on and off calls made
        /// through it. The empty third argument is handed to the toolkit as is.
        /// </summary>
        private void ModifyLoginForward(bool disconnected)
        {
            bool enable = CContext.Controllers.Parameters.GetValue<bool>("FORWARDENABLE", false, User.Guid);
            if (enable == true)
            {
                string deviceNumber = CContext.Controllers.Parameters.GetValue<string>("FORWARDMAIN", "", User.Guid);
                if (!string.IsNullOrWhiteSpace(deviceNumber))
                {
                    lock (this)
                    {
                        if (disconnected)
                        {
                            CToolkitSetForward.Instance.SetPBXForwardON(User.DomainGuid, User.Guid, "", deviceNumber, EForwardType.CFU);
                        }
                        else
                        {
                            CToolkitSetForward.Instance.SetPBXForwardOFF(User.DomainGuid, User.Guid, "", EForwardType.CFU);
                        }
                    }
                }
            }
        }



    }
}
