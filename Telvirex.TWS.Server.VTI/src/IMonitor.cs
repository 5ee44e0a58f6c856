using Telvirex.TWS.GenericClass;

namespace Telvirex.TWS.Server
{
    /// <summary>
    /// A PBX connector's monitor (CMonitor): the generic monitor interface under the connector's
    /// own name (as in the SIP connector, 020).
    /// </summary>
    public interface IMonitor : IGenericMonitor
    {
    }

    /// <summary>
    /// A PBX connector's device (Device): the generic device interface under the connector's own
    /// name.
    /// </summary>
    public interface IDevice : IGenericDevice
    {
    }
}
