/*
 * Declares an OnEventServerHandler delegate for SIPMonitor that is a separate type from the
 * same-named SIP delegate, so instances of one cannot be assigned to the other without wrapping.
 */
using DorsaLix;
using TWS_Interfaces;
using TWS_Logger;
using PJSIP_PJSUA2;
using System;
using System.Security.Cryptography.X509Certificates;


namespace Telvirex.TWS.Server.SIPMonitor
{
    public delegate void OnEventServerHandler(Telvirex.TWS.Server.SocketsEx.ISocketConnection conn, String eventMessage);
}
