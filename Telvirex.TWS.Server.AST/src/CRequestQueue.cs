/*
 * Holds plain data records: a request pairs an id with a device, a wait handle, an optional action
 * and a wait flag, and a response pairs an id with an arbitrary result object.
 */
using System.Threading;
using Telvirex.TWS.GenericClass;
using RaldaNo;

namespace Telvirex.TWS.Server
{
    public class CRequestQueue
    {
        public long id;
        public AutoResetEvent evt;
        public CGenericDevice device;
        public EDeviceAction action;
        public bool waitResponse;
        /// <summary>
        /// No constructor sets this, so it stays null until assigned from outside.
        /// </summary>
        public object response;

        /// <summary>
        /// Leaves action at the enum's default value, as does the next constructor.
        /// </summary>
        public CRequestQueue(long _id, CGenericDevice _device, AutoResetEvent _evt)
        {
            id = _id;
            evt = _evt;
            device = _device;
            waitResponse = false;
        }

        public CRequestQueue(long _id, CGenericDevice _device, AutoResetEvent _evt, bool _waitResponse)
        {
            id = _id;
            evt = _evt;
            device = _device;
            waitResponse = _waitResponse;
        }

        public CRequestQueue(long _id, CGenericDevice _device, AutoResetEvent _evt, EDeviceAction _action)
        {
            id = _id;
            evt = _evt;
            device = _device;
            action = _action;
            waitResponse = false;
        }
    }

    public class CResponseQueue
    {
        public long id;
        public object response;

        public CResponseQueue(long _id, object _response)
        {
            id = _id;
            response = _response;
        }
    }
}
