/*
 * Declares two delegate types with the same signature, taking a sender object and
 * VTIMonitorEventArgs.
 */
using Telvirex.TWS.GenericClass;


namespace Telvirex.TWS.Server.VTI
{
    public delegate void VTIMonitorEventCallBack(object sender, VTIMonitorEventArgs e);

    public delegate void VTIMonitorEventHandler(object sender, VTIMonitorEventArgs e);
}
