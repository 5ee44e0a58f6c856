/*
 * Places a call to one number and then transfers it to a second number in one step. The transfer
 * happens once the device reports that call as a single connection offering consultation.
 * Make2CallTransfer must be called first: it dials when the device has no calls and sets m_Script,
 * and Event checks m_Script before re-entering Make2CallTransfer on each later device event. A
 * background thread started at dial time waits up to 30 seconds for the transfer or an invalid
 * connection. It then calls ClearConnectionActive if one connection is left and detaches the
 * handler.
 */
using RaldaNo;
using TWS_Logger;
using static TWS_Context.CContext;

namespace Telvirex.TWS.Server.VTI
{
    public class CCallback
    {
        private GenericClass.CGenericDevice m_GenericDevice;
        private string m_Device;
        private string m_Number;
        private string m_x2;
        private string m_Script;
        private bool m_boolMakeCall;
        private System.Threading.AutoResetEvent m_oEvent;
        private System.Threading.Thread m_tWaitThread;
        /// <summary>
        /// Cached delay in milliseconds; -1 means the parameter has not been read yet.
        /// </summary>
        private static int s_MillWaitBeforeSingleStepTransfer = -1;

        public static int WaitBeforeSingleStepTransfer
        {
            get
            {
                // The value is read once from the parameter store, with 500 ms as the default, and
                // then served from the static cache to every instance.
                if (s_MillWaitBeforeSingleStepTransfer == -1)
                {
                    s_MillWaitBeforeSingleStepTransfer = Controllers.Parameters.GetValue<int>("VTIServiceDLL.WaitBeforeSingleStepTransfer", 500);
                }

                return s_MillWaitBeforeSingleStepTransfer;
            }
        }


        public CCallback(GenericClass.CGenericDevice genericDevice, string num1, string num2)
        {
            m_GenericDevice = genericDevice;
            m_Device = m_GenericDevice.m_Device;
            m_Number = num1;
            m_x2 = num2;
            m_Script = "";
            // Event is registered for device events now, but it ignores them until
            // Make2CallTransfer has dialled and set m_Script.
            m_GenericDevice.OnDeviceEvent = Event;
            m_oEvent = new System.Threading.AutoResetEvent(false);
        }

        public void Event(GenericClass.CGenericCCo[] e)
        {
            CLogger.Info("m_Script => {0}", m_Script);
            if (m_Script == "MakeCall")
            {
                Make2CallTransfer();
            }
        }

        public void Make2CallTransfer()
        {
            GenericClass.CGenericCCo[] ccos = m_GenericDevice.genericCCos;
            if (ccos != null)
            {
                if (ccos.Length == 0)
                {
                    // The flag stops this instance from dialling more than once, even if the
                    // device later reports no calls again.
                    if (!m_boolMakeCall)
                    {
                        m_GenericDevice.MakeCall(m_Number);
                        // m_Script is set after MakeCall, so an event delivered before this
                        // assignment is ignored by Event.
                        m_Script = "MakeCall";
                        m_tWaitThread = new System.Threading.Thread(WaitForTimeOut);
                        m_tWaitThread.IsBackground = true;
                        m_tWaitThread.Start();
                        m_boolMakeCall = true;
                    }
                }
                else
                {
                    if (ccos.Length == 1)
                    {
                        if (ccos[0].m_Connections.Length == 1)
                        {
                            CLogger.Debug("Devices => {0} => {1}", m_Device, ccos[0].m_Connections[0].m_currentState.ToString());
                            if (ccos[0].m_Connections[0].m_currentState == EConnectionState.eConnectionStateOfferingConsultation)
                            {
                                // The event thread pauses for WaitBeforeSingleStepTransfer (500 ms
                                // by default) before the offered connection is transferred to
                                // m_x2.
                                System.Threading.Thread.Sleep(WaitBeforeSingleStepTransfer);
                                m_GenericDevice.SingleStepTransfer(ccos[0].m_Connections[0].m_connectionId, m_x2);
                                // Clearing the script makes Event ignore later events, and the
                                // signal releases WaitForTimeOut before its 30-second limit.
                                m_Script = "";
                                m_oEvent.Set();
                            }
                            else if (ccos[0].m_Connections[0].m_currentState == EConnectionState.eConnectionStateInvalid)
                            {
                                // An invalid connection ends the wait without a transfer; m_Script
                                // stays "MakeCall", so later events still run this method.
                                m_oEvent.Set();

                            }
                        }
                        else
                        {
                            CLogger.Debug("Device => {0} => {1}", m_Device, ccos[0].m_Connections.Length);
                        }
                    }
                    else
                    {
                        CLogger.Debug("Device => {0} => {1}", m_Device, ccos.Length);
                    }
                }
            }
            else
            {
                CLogger.Debug("Device => {0}, ccos is null", m_Device);
            }
        }

        public void WaitForTimeOut()
        {
            try
            {
                // Blocks for up to 30 000 ms; the cleanup below runs whether the signal arrived or
                // the wait timed out.
                bool fired = m_oEvent.WaitOne(30 * 1000);
                GenericClass.CGenericCCo[] ccos = m_GenericDevice.genericCCos;
                if (ccos != null && ccos.Length != 0 && ccos[0].m_Connections != null)
                {
                    if (ccos[0].m_Connections.Length == 1)
                    {
                        // ClearConnectionActive is called only when the first call has exactly one
                        // connection; two or more connections leave it untouched.
                        m_GenericDevice.ClearConnectionActive();
                    }
                    CLogger.Info($"StateMachine is finish.");
                }
                // Detaching the handler stops this instance from receiving any further device
                // events.
                m_GenericDevice.OnDeviceEvent = null;
            }
            catch (System.Exception ex)
            {
                if (m_GenericDevice != null)
                {
                    m_GenericDevice.writeException(ex, "Operation");
                }
                else CLogger.Error(ex);
            }
        }
    }
}
