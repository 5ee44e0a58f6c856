using System.Linq;
using Telvirex.TWS.Server.SocketsEx;
using TWS_Context;

namespace Telvirex.TWS.Server.TWS_EventServer.Helpers
{
    /// <summary>
    /// Class that holds all port numbers for EventServer
    /// </summary>
    public class CEventAppPorts
    {
        /// <summary>
        /// Get the JSONListenerPort value from the Database (Integration/Maintenance), 
        /// EventServer V4.0 JSON API.
        /// </summary>
        public static int TcpListenerPortJSON { get; private set; }

        /// <summary>
        /// Get the JSONListenerPort value from the Database (Integration/Maintenance), 
        /// EventServer V4.0 JSON API secured.
        /// </summary>
        public static int TcpListenerPortJSONSSL { get; private set; }

        /// <summary>
        /// Get the EventPort value from the Database (Integration/Maintenance), 
        /// EventServer V3.x Client.
        /// </summary>
        public static int TcpListenerPort { get; private set; }

        /// <summary>
        /// Get the EventAllPort value from the Database (Integration/Maintenance), 
        /// EventServer V1.x - All-in-One server which processes JSON commands
        /// for SW v3 and similar external applications.
        /// </summary>
        public static int TcpListenerAllPort { get; private set; }

        /// <summary>
        /// Get the EventAllRmtPort value from the Database (Integration/Maintenance),
        /// EventServer V1.x - Same server as the EventAllPort but is designed
        /// to work remotely with a cross-domain.
        /// </summary>
        public static int TcpListenerAllRmtPort { get; private set; }

        /// <summary>
        /// Get the EventSupPort value from the Database (Integration/Maintenance),
        /// EventServer V3.x Supervision Client
        /// </summary>
        public static int TcpSupListenerPort { get; private set; }

        /// <summary>
        /// Get the FlashSecurityPort value from the Database (Integration/Maintenance)
        /// </summary>
        public static int TcpFlashSecurityListenerPort { get; private set; }

        /// <summary>
        /// Get the JSONWebsock value from the Database (Integration/Maintenance),
        /// EventServer V4.0 JSON API
        /// </summary>
        public static int TcpWebSockectListenerPort { get; private set; }

        /// <summary>
        /// Get the JSONWebsockSSL value from the Database (Integration/Maintenance),
        /// EventServer V4.0 JSON API
        /// </summary>
        public static int TcpWebSockectListenerPortSSL { get; private set; }

        /// <summary>
        /// Static method that get the values of ports for different server and save them on the class property.
        /// </summary>
        public static void GetAllPorts( )
        {
            // The first assignment, the enum's own numeric value, is overwritten at once by the
            // configured value on the next line.
            TcpListenerPortJSON = (int)EPortsName.JSONListenerPort;
            // The indexer result is cast straight to int, so a missing key or a non-numeric entry
            // surfaces as an exception from this method.
            TcpListenerPortJSON = (int)TWS_Context.CContext.Ports[EPortsName.JSONListenerPort.ToString()];

            TcpListenerPortJSONSSL = (int)EPortsName.JSONListenerPortSSL;
            TcpListenerPortJSONSSL = (int)TWS_Context.CContext.Ports[EPortsName.JSONListenerPortSSL.ToString()];

            TcpListenerPort = (int)EPortsName.EventPort;
            TcpListenerPort = (int)TWS_Context.CContext.Ports[EPortsName.EventPort.ToString()];


            TcpListenerAllRmtPort = (int)EPortsName.EventAllRmtPort;
            TcpListenerAllRmtPort = (int)TWS_Context.CContext.Ports[EPortsName.EventAllRmtPort.ToString()];

            TcpListenerAllPort = (int)EPortsName.EventAllPort;
            TcpListenerAllPort = (int)TWS_Context.CContext.Ports[EPortsName.EventAllPort.ToString()];

            TcpSupListenerPort = (int)EPortsName.EventSupPort;
            TcpSupListenerPort = (int)TWS_Context.CContext.Ports[EPortsName.EventSupPort.ToString()];

            TcpWebSockectListenerPort = (int)EPortsName.JSONWebsock;
            TcpWebSockectListenerPort = (int)TWS_Context.CContext.Ports[EPortsName.JSONWebsock.ToString()];

            TcpWebSockectListenerPortSSL = (int)EPortsName.JSONWebsockSSL;
            TcpWebSockectListenerPortSSL = (int)TWS_Context.CContext.Ports[EPortsName.JSONWebsockSSL.ToString()];

            // 843 is only the default passed to GetValue; a FlashSecurityPort parameter overrides
            // it.
            TcpFlashSecurityListenerPort = 843;
            // Unlike the other ports, this one is read through the parameters controller with a
            // fallback instead of from CContext.Ports.
            TcpFlashSecurityListenerPort = CContext.Controllers.Parameters.GetValue<int>("FlashSecurityPort", TcpFlashSecurityListenerPort);
        }

        /// <summary>
        /// Determine the type of connection from request.<para></para>
        /// All requests coming from port 9004 and 9014 so are referred to EventServer v5.
        /// </summary>
        /// <param name="conn">Remote Endpoint</param>
        /// <returns>True if conn.Port == TcpListenerPortJSON || conn.Port == TcpListenerPortJSONSSL</returns>
        public static bool IsV5Connection(ISocketConnection conn)
        {
            // The local port is the one compared, that is the listener the client reached, not the
            // remote port.
            return conn != null && conn.LocalEndPoint != null && (conn.LocalEndPoint.Port == TcpListenerPortJSON || conn.LocalEndPoint.Port == TcpListenerPortJSONSSL);
        }
    }
}
