/*
 * Transfers an offered call to the number m_x2 through a consultation call followed by a transfer.
 * MakeSingleStepTransfer must be called first; Event re-enters it only once m_Script is set, which
 * happens when the consultation call is placed. Each run inspects the device's only call. An
 * offered single connection gets a consultation to m_x2, and a pair of one held and one in-action
 * connection is transferred. An invalid connection ends the sequence, and any other shape waits
 * for the next event.
 */
using RaldaNo;
using TWS_Logger;

namespace Telvirex.TWS.Server.VTI
{
    public class CSingleStepTransfer
    {
        private GenericClass.CGenericDevice m_GenericDevice;
        private string m_Device;
        private string m_x1;
        private string m_x2;
        private string m_Script;
        private bool m_boolMakeCall;
        private System.Threading.AutoResetEvent m_oEvent;
        private System.Threading.Thread m_tWaitThread;

        public CSingleStepTransfer(GenericClass.CGenericDevice genericDevice, string num2)
        {
            m_GenericDevice = genericDevice;
            m_Device = m_GenericDevice.m_Device;
            m_x2 = num2;
            m_Script = "";
            // Registering the handler alone starts nothing, because m_Script stays empty until the
            // consultation call is placed.
            m_GenericDevice.OnDeviceEvent = Event;
            m_oEvent = new System.Threading.AutoResetEvent(false);
        }

        public void Event(GenericClass.CGenericCCo[] e)
        {
            ClTrace.WriteLine("Event, m_Script => {0}", m_Script);
            if (m_Script == "MakeSingleStepTransfer")
            {
                MakeSingleStepTransfer();
            }
        }

        public void MakeSingleStepTransfer()
        {
            GenericClass.CGenericCCo[] ccos = m_GenericDevice.genericCCos;
            if (ccos != null)
            {
                // With more or fewer than one call on the device, nothing changes until a later
                // event.
                if (ccos.Length == 1)
                {
                    if (ccos[0].m_Connections.Length == 1)
                    {
                        ClTrace.WriteLine("MakeSingleStepTransfer [Connections 1] m_currentState => {0}", ccos[0].m_Connections[0].m_currentState);
                        if (ccos[0].m_Connections[0].m_currentState == EConnectionState.eConnectionStateOfferingConsultation)
                        {
                            m_GenericDevice.ConsultationCall(ccos[0].m_Connections[0].m_connectionId, m_x2, false);
                            // Setting the script after ConsultationCall makes later device events
                            // re-enter this method to watch for the two connections.
                            m_Script = "MakeSingleStepTransfer";
                        }
                        else if (ccos[0].m_Connections[0].m_currentState == EConnectionState.eConnectionStateInvalid)
                        {
                            m_Script = string.Empty;
                            m_GenericDevice.OnDeviceEvent = null;
                        }
                    }
                    else if (ccos[0].m_Connections.Length == 2)
                    {
                        ClTrace.WriteLine("MakeSingleStepTransfer [Connections 2] m_currentState => {0}, {1}", ccos[0].m_Connections[0].m_currentState, ccos[0].m_Connections[1].m_currentState);
                        // The two transfer branches differ only in which index holds each state;
                        // TransferCall always receives the in-action connection id first and the
                        // held one second.
                        if (ccos[0].m_Connections[0].m_currentState == EConnectionState.eConnectionStateWaitingPlaceOnHold &&
                            ccos[0].m_Connections[1].m_currentState == EConnectionState.eConnectionStateInAction)
                        {
                            m_GenericDevice.TransferCall(
                                ccos[0].m_Connections[1].m_connectionId,
                                ccos[0].m_Connections[0].m_connectionId);
                            m_Script = string.Empty;
                            m_GenericDevice.OnDeviceEvent = null;
                        }
                        else if (ccos[0].m_Connections[1].m_currentState == EConnectionState.eConnectionStateWaitingPlaceOnHold &&
                            ccos[0].m_Connections[0].m_currentState == EConnectionState.eConnectionStateInAction)
                        {
                            m_GenericDevice.TransferCall(
                                ccos[0].m_Connections[0].m_connectionId,
                                ccos[0].m_Connections[1].m_connectionId);
                            m_Script = string.Empty;
                            m_GenericDevice.OnDeviceEvent = null;
                        }
                        else if (ccos[0].m_Connections[0].m_currentState == EConnectionState.eConnectionStateWaitingPlaceOnHold &&
                            ccos[0].m_Connections[1].m_currentState == EConnectionState.eConnectionStateInvalid)
                        {
                            // A held connection whose partner has become invalid ends the sequence
                            // without a transfer; the script is cleared and the handler detached,
                            // as in every terminal branch.
                            m_Script = string.Empty;
                            m_GenericDevice.OnDeviceEvent = null;
                        }
                        else if (ccos[0].m_Connections[1].m_currentState == EConnectionState.eConnectionStateWaitingPlaceOnHold &&
                            ccos[0].m_Connections[0].m_currentState == EConnectionState.eConnectionStateInvalid)
                        {
                            m_Script = string.Empty;
                            m_GenericDevice.OnDeviceEvent = null;
                        }
                    }
                }
            }
        }
    }
}
