/*
 * Application class that hands the monitor and event provider to its generic base and also keeps
 * the monitor in a public field.
 */
using Telvirex.TWS.GenericClass;
using TWS_Context;
using TWS_Interfaces;
using TWS_Logger;

namespace Telvirex.TWS.Server
{
    public class CApplication : CGenericApplication
    {
        public IMonitor m_Monitor;

        public CApplication(IMonitor monitor, IGenericEventProvider genericEventProvider)
            : base(monitor, genericEventProvider)
        {
            m_Monitor = monitor;
        }
    }
}
