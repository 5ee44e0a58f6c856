/*
 * Pairs a long id with a response object. Both are fixed at construction and exposed as public
 * fields, and the response may be null.
 */
using TWS_Logger;
using RaldaNo;
using TWS_Interfaces;
using TWS_Context;
using Telvirex.TWS.GenericClass;
using Telvirex.TWS.Server.SocketsEx;
using Telvirex.TWS.GenericServices;

namespace Telvirex.TWS.Server
{
    public class CResponseQueue
    {
        public long id;
        public object response;

        public CResponseQueue(long _id, object _response)
        {
            this.id = _id;
            this.response = _response;
        }
    }
}
