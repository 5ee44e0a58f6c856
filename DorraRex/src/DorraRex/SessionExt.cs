/*
 * Extends a PortSIP session with call-control and supervision data: caller and callee identities,
 * connection states, a per-number map of resolved users, timestamps and a log id. The constructor
 * gives every new session an empty user map, a fresh GUID log id, Idle states and
 * DateTime.MinValue times, so unset times can be told apart from real ones. getCcoId returns the
 * stored ccoId only for merged calls, and the base session id otherwise.
 */
using GalaSoft.MvvmLight.Helpers;
using PortSIP;
using System;
using System.Collections.Generic;
using RaldaNo;
using ZenvoTec.Tools;
using Telvirex.TWS.GenericClass;

namespace DorraRex
{
    public class SessionExt : PortSIP.Session
    {
        #region members
        /************************************
		*	TELEPHONY CALL CONTROL
		*************************************/
        public int ccoId;
        public ECCoState eccoState;
        public ECCoType eccoType;
        //	SUPERVISION
        public EConnectionDirection connectionDirection;
        public EConnectionState connectionState;
        public EConnectionState connectionSubState;
        public string callerDisplayName;
        public string caller;
        public string calleeDisplayName;
        public string callee;
        public string diversion;
        public string identity;

        public Dictionary<string, CGenericUser> genericUsers;

        public string callLogId;
        public DateTime timeStart;
        public DateTime timeStart1;
        public DateTime timeEnd;
        public bool updateUI;
        #endregion

        #region constructors
        public SessionExt() : base()
        {
            this.genericUsers = new Dictionary<string, CGenericUser>();
            this.updateUI = true;
            this.timeStart = DateTime.MinValue;
            this.timeStart1 = DateTime.MinValue;
            this.timeEnd = DateTime.MinValue;
            this.callLogId = Guid.NewGuid().ToString();
            this.connectionState = EConnectionState.Idle;
            this.connectionSubState = EConnectionState.Idle;
        }
        #endregion
        #region extensions
        public long getCcoId()
        {
            // For example, a Merger with ccoId 5 returns 5, whatever its session id.
            if (this.eccoType == ECCoType.Merger)
            {
                return this.ccoId;
            }
            else 
            {
                return this.getSessionId();
            }
        }
        #endregion
    }
}
