/*
 * Declares the delegate type for handlers that receive a module command response.
 */
using PJSIP_PJSUA2;


namespace Telvirex.TWS.Server.SIP
{
    public delegate void OnCommandEventDelegate(PlugIn.ModuleCommandResp cmd);
}
