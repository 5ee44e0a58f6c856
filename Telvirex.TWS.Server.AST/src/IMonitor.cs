using Telvirex.TWS.GenericClass;

namespace Telvirex.TWS.ServerServices
{
    /// <summary>
    /// The Asterisk connector's monitor (CMonitor): the generic monitor interface under the
    /// connector's own name.
    /// </summary>
    public interface IMonitor : IGenericMonitor
    {
    }
}

namespace Telvirex.TWS.Server
{
    /// <summary>
    /// The Asterisk connector's device (Device): the generic device interface under the
    /// connector's own name.
    /// </summary>
    public interface IDevice : IGenericDevice
    {
    }
}
