/*
 * Holds one queued request against a device: an id, the device, an AutoResetEvent to signal, and
 * whether a response is awaited. It can also carry a device action and a slot for the response
 * object. The three constructors differ only in which of waitResponse and action they set.
 */
using System.Threading;
using TWS_Logger;
using RaldaNo;
using TWS_Interfaces;
using TWS_Context;
using Telvirex.TWS.GenericClass;
using Telvirex.TWS.Server.SocketsEx;
using Telvirex.TWS.GenericServices;

namespace Telvirex.TWS.Server
{
    public class CRequestQueue
    {
        public long id;
        public AutoResetEvent evt;
        public CGenericDevice device;
        public EDeviceAction action;
        /// <summary>
        /// This is false unless the second constructor sets it; the other two constructors set
        /// false explicitly.
        /// </summary>
        public bool waitResponse;
        /// <summary>
        /// No constructor sets this, so it stays null until something assigns it after
        /// construction.
        /// </summary>
        public object response;

        public CRequestQueue(long _id, CGenericDevice _device, AutoResetEvent _evt)
        {
            this.id = _id;
            this.evt = _evt;
            this.device = _device;
            this.waitResponse = false;
        }

        public CRequestQueue(long _id, CGenericDevice _device, AutoResetEvent _evt, bool _waitResponse)
        {
            this.id = _id;
            this.evt = _evt;
            this.device = _device;
            this.waitResponse = _waitResponse;
        }

        /// <summary>
        /// Only this constructor sets action; the other two leave it at the enum's zero value.
        /// </summary>
        public CRequestQueue(long _id, CGenericDevice _device, AutoResetEvent _evt, EDeviceAction _action)
        {
            this.id = _id;
            this.evt = _evt;
            this.device = _device;
            this.action = _action;
            this.waitResponse = false;
        }
    }
}
