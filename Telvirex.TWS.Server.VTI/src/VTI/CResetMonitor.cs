/*
 * Restarts device monitoring after a connection reset. StopMonitor resets the device's
 * connections, registers Event and starts a background thread that waits up to 5 seconds. Event
 * restarts monitoring and releases that thread when the device reports no error. If no such event
 * arrives in time, the thread restarts monitoring itself.
 */
using RaldaNo;
using TWS_Logger;

namespace Telvirex.TWS.Server.VTI
{
    public class CResetMonitor
    {
        private GenericClass.CGenericDevice m_GenericDevice;
        private System.Threading.AutoResetEvent m_oEvent;
        private System.Threading.Thread m_tWaitThread;

        public CResetMonitor(GenericClass.CGenericDevice genericDevice)
        {
            ClTrace.WriteLine($"Constructor");
            m_GenericDevice = genericDevice;
            m_GenericDevice.OnDeviceEvent = Event;
            m_oEvent = new System.Threading.AutoResetEvent(false);
        }

        public void Event(GenericClass.CGenericCCo[] e)
        {
            ClTrace.WriteLine($"Event");
            if (m_GenericDevice.m_LastError == EServerError.eServerErrorNone)
            {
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
            ClTrace.WriteLine($"StopMonitor");
            m_GenericDevice.m_currentAction = EDeviceAction.eActionResetMonitor;
            m_GenericDevice.ResetConnections();
            m_GenericDevice.OnDeviceEvent = Event;
            // The new wait event is created before the thread starts, so WaitForTimeOut waits on
            // this instance.
            m_oEvent = new System.Threading.AutoResetEvent(false);
            m_tWaitThread = new System.Threading.Thread(WaitForTimeOut);
            m_tWaitThread.IsBackground = true;
            m_tWaitThread.Start();
            if (m_GenericDevice.m_LastError == EServerError.eServerErrorConnectionReset)
            {
                m_GenericDevice.StopMonitor();
            }
        }

        public void WaitForTimeOut()
        {
            bool fired = m_oEvent.WaitOne(5 * 1000);
            // The handler is detached either way, and monitoring is restarted here only on
            // timeout, because Event has already restarted it otherwise.
            m_GenericDevice.OnDeviceEvent = null;
            ClTrace.WriteLine($"WaitForTimeOut finish.");
            if (fired == false)
            {
                StartMonitor();
            }
        }
    }
}
