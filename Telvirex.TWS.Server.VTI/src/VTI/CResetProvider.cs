/*
 * Restarts device monitoring after a provider reset, gated on the device's current action.
 * StopMonitor marks the action eActionResetProvider, resets connections, registers Event, reports
 * no server error to the web client and starts a 5-second watchdog thread. Event or the watchdog
 * then restarts monitoring.
 */
using RaldaNo;
using TWS_Logger;

namespace Telvirex.TWS.Server.VTI
{
    public class CResetProvider
    {
        private GenericClass.CGenericDevice m_GenericDevice;
        private System.Threading.AutoResetEvent m_oEvent;
        private System.Threading.Thread m_tWaitThread;

        public CResetProvider(GenericClass.CGenericDevice genericDevice)
        {
            ClTrace.WriteLine($"Constructor");
            m_GenericDevice = genericDevice;
            m_GenericDevice.OnDeviceEvent = Event;
            m_oEvent = new System.Threading.AutoResetEvent(false);
        }

        public void Event(GenericClass.CGenericCCo[] e)
        {
            ClTrace.WriteLine($"Event");
            // Both checks are needed: Event acts only while the reset is in progress and then
            // clears the action, so a repeated event does not restart monitoring twice.
            if (m_GenericDevice.m_LastError == EServerError.eServerErrorNone &&
                m_GenericDevice.m_currentAction == EDeviceAction.eActionResetProvider)
            {
                m_GenericDevice.m_currentAction = EDeviceAction.eRMEventNone;
                m_oEvent.Set();
                StartMonitor();
            }
        }

        public void StartMonitor()
        {
            ClTrace.WriteLine($"StartMonitor.");
            m_GenericDevice.StartMonitor(true);
        }

        public void StopMonitor()
        {
            ClTrace.WriteLine($"StopMonitor.");
            m_GenericDevice.m_currentAction = EDeviceAction.eActionResetProvider;
            m_GenericDevice.ResetConnections();
            m_GenericDevice.OnDeviceEvent = Event;
            m_oEvent = new System.Threading.AutoResetEvent(false);
            m_GenericDevice.WebClientSendServerErrorEvent(EServerError.eServerErrorNone);

            m_tWaitThread = new System.Threading.Thread(WaitForTimeOut);
            m_tWaitThread.IsBackground = true;
            m_tWaitThread.Start();
        }

        public void WaitForTimeOut()
        {
            // The monitor is stopped on the watchdog thread before the wait starts, and only when
            // the last error is a provider reset; a timeout then restarts monitoring below.
            if (m_GenericDevice.m_LastError == EServerError.eServerErrorProviderReset)
            {
                m_GenericDevice.StopMonitor();
            }
            bool fired = m_oEvent.WaitOne(5 * 1000);
            m_GenericDevice.OnDeviceEvent = null;
            ClTrace.WriteLine($"WaitForTimeOut finish.");           
            if (fired == false)
            {
                StartMonitor();
            }
        }
    }
}
