using Telvirex.TWS.Server.SocketsEx;
using RaldaNo;
using TWS_Context;
using TWS_Interfaces;
using TWS_Logger;
using TWS_Sockets;
using ObbeLia;

namespace Telvirex.TWS.Server.TWS_EventServer.Helpers
{
    /// <summary>
    /// Methods for filtering events.
    /// </summary>
    public class EventFilteringAPI
    {
    }
}
