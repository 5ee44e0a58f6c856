/*
 * Drives a device through a sequence of transfers and retrieves between an active call and a held
 * call, one step per device event. Start registers Event as the device's handler and calls it once
 * with null, so the first step runs at once on the device's current calls. Each Event call is
 * serialized by a lock on the device object. It reads the call list, matches connection ids
 * against m_active and m_held, issues at most one device command per step and advances m_cecstep.
 * The handler detaches itself when the sequence for the current m_cec mode completes or when any
 * exception occurs.
 */
using System;
using RaldaNo;
using TWS_Logger;

namespace Telvirex.TWS.Server.VTI
{
    public class CConferenceCall
    {
        /// <summary>
        /// Selects which sequence Event runs; with eNone, Event issues no command.
        /// </summary>
        private enum ECecMode
        {
            eNone,
            eTransferBothAndCall,
            eTransferHeld,
            eTransferActive
        }

        /// <summary>
        /// Steps are compared only for equality, so their explicit numeric values impose no order
        /// in this code.
        /// </summary>
        private enum ECecStep
        {
            eStepNone = 0,
            eStepStart = 1,
            eStepWaitHeldActive = 9,
            eStepWaitActiveFree = 10,
            eStepWaitHeldFree = 11,
            eStepTransfer = 12,
            eStepRetrieveHeld = 13
        }

        private GenericClass.CGenericDevice m_GenericDevice;
        private string m_Device;
        private string m_active;
        private string m_held;

        private string m_CallIdAct2NewTransfer;        
        private string m_CallIdAct2NewHeld;

        /// <summary>
        /// These are the transfer destinations passed to SingleStepTransfer: NewHeld receives the
        /// active call and NewTransfer receives the held call.
        /// </summary>
        private string m_MatchCode_NewTransfer;        
        private string m_MatchCode_NewHeld;

        /// <summary>
        /// m_Number2cec is dialled once the held call has been transferred in the
        /// eTransferBothAndCall sequence.
        /// </summary>
        private string m_Number1cec;
        private string m_Number2cec;

        private System.Threading.AutoResetEvent m_oEvent;
        private System.Threading.Thread m_tWaitThread;        

        private ECecMode m_cec;
        private ECecStep m_cecstep;

        private int m_Counter;

        public CConferenceCall(GenericClass.CGenericDevice genericDevice, string activeCall, string heldCall)
        {
            ClTrace.WriteLine("Constructor DEVICE => {0}, activeCall => {1}, heldCall => {2}", genericDevice.m_Device, activeCall, heldCall);
            m_GenericDevice = genericDevice;
            m_Device = m_GenericDevice.m_Device;
            m_active = activeCall;
            m_held = heldCall;

            m_MatchCode_NewTransfer = null;            
            m_MatchCode_NewHeld = null;

            m_CallIdAct2NewTransfer = null;
            m_CallIdAct2NewHeld = null;

            m_Number1cec = null;
            m_Number2cec = null;
        }

        public void Release()
        {
            ClTrace.WriteLine($"Release.");
        }

        public EError Init()
        {
            EError error = EError.eOK;
            return error;
        }

        public EError Start()
        {
            EError error = EError.eOK;
            try
            {
                error = Init();
                if (error == EError.eOK)
                {                   
                    ClTrace.WriteLine("Start [0.0] DEVICE => {0}, m_active => {1}, m_held => {2}, m_cec => {3}", m_GenericDevice.m_Device, m_active, m_held, m_cec);
                    m_GenericDevice.OnDeviceEvent = Event;
                    m_oEvent = new System.Threading.AutoResetEvent(false);
                    // Passing null makes Event read the device's current calls, so the first step
                    // runs without waiting for a device event.
                    Event(null);
                }
            }
            catch (System.Exception ex)
            {
                m_GenericDevice.writeException(ex, "Operation");
            }
            return error;
        }

        /// <summary>
        /// Only the first connection of each call is compared, and the first hit or null is
        /// returned. ccos must not be null, and every call checked must have at least one
        /// connection.
        /// </summary>
        public GenericClass.CGenericCCo getCCoByConnectionId(GenericClass.CGenericCCo[] ccos, string connectionId)
        {
            for (int i = 0; i < ccos.Length; i++)
            {
                if (ccos[i].m_Connections[0].m_connectionId == connectionId)
                {
                    return ccos[i];
                }
            }
            return null;
        }

		/// <summary>
		/// Returns the first connection id of the first active call, or an empty string when no
		/// call is active.
		/// </summary>
		public string getActiveConnection(GenericClass.CGenericCCo[] ccos)
		{
			for (int i = 0; i < ccos.Length; i++)
			{
				if (ccos[i].m_ccoState == ECCoState.eCCoStateActive)
				{
					return ccos[i].m_Connections[0].m_connectionId;
				}
			}
			return String.Empty;
		}

		/// <summary>
		/// Returns the first call in the active state, or null; the wait steps use it to see that a
		/// retrieved connection has become active.
		/// </summary>
		public GenericClass.CGenericCCo getActiveCco(GenericClass.CGenericCCo[] ccos)
        {
            for (int i = 0; i < ccos.Length; i++)
            {
                if (ccos[i].m_ccoState == ECCoState.eCCoStateActive)
                {
                    return ccos[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first call in the free state, or null; the wait steps use it to see that a
        /// transferred connection has been released.
        /// </summary>
        public GenericClass.CGenericCCo getFreeCco(GenericClass.CGenericCCo[] ccos)
        {
            for (int i = 0; i < ccos.Length; i++)
            {
                if (ccos[i].m_ccoState == ECCoState.eCCoStateFree)
                {
                    return ccos[i];
                }
            }
            return null;
        }

        public void Event(GenericClass.CGenericCCo[] ccos)
        {
            string activeConection = string.Empty;
            GenericClass.CGenericCCo cco;
            try
            {
                // Locking the device object makes concurrent Event calls for the same device run
                // one at a time, so m_cecstep advances by one step per event.
                lock (m_GenericDevice)
                {
                    // Together with the 200 ms pause at the end, each event holds the lock for at
                    // least 350 ms.
                    System.Threading.Thread.Sleep(150);
                    if (ccos == null)
                    {
                        ccos = m_GenericDevice.genericCCos;
                    }
                    ClTrace.WriteLine("Event [1.0], lista de ccos => {0}, m_cecstep => {1}", ccos.Length, m_cecstep);
                    activeConection = getActiveConnection(ccos);

                    if (m_cec == ECecMode.eTransferBothAndCall)
                    {
                        // 1: caso de realizar transferencia
                        cco = getActiveCco(ccos);
                        if (cco != null) activeConection = cco.m_Connections[0].m_connectionId;                        
                        // The full sequence transfers active to NewHeld and waits until the active
                        // connection is free. It then retrieves held, waits until it is active and
                        // transfers it to NewTransfer. Once held is free, it detaches and dials
                        // m_Number2cec.
                        if (m_cecstep == ECecStep.eStepStart)
                        {
                            m_GenericDevice.SingleStepTransfer(m_active, m_MatchCode_NewHeld);
                            m_cecstep = ECecStep.eStepWaitActiveFree;                           
                        }
                        else if (m_cecstep == ECecStep.eStepWaitActiveFree)
                        {
                            cco = getFreeCco(ccos);
                            if (cco != null)
                            {
                                if (cco.m_Connections[0].m_connectionId == m_active)
                                {
                                    m_cecstep = ECecStep.eStepWaitHeldActive;
                                    m_GenericDevice.RetrieveCall(m_held);
                                }
                            }
                        }
                        else if (m_cecstep == ECecStep.eStepWaitHeldActive)
                        {
                            cco = getActiveCco(ccos);
                            if (cco != null)
                            {
                                if (cco.m_Connections[0].m_connectionId == m_held)
                                {                                 
                                    m_cecstep = ECecStep.eStepWaitHeldFree;                                    
                                    m_GenericDevice.SingleStepTransfer(m_held, m_MatchCode_NewTransfer);
                                }
                            }
                        }
                        else if (m_cecstep == ECecStep.eStepWaitHeldFree)
                        {
                            cco = getFreeCco(ccos);
                            if (cco != null)
                            {
                                if (cco.m_Connections[0].m_connectionId == m_held)
                                {                                      
                                    // eStepTransfer has no branch in this mode, so the sequence
                                    // ends here; the handler is removed before dialling, so the
                                    // new call's events do not re-enter Event.
                                    m_cecstep = ECecStep.eStepTransfer;
                                    m_GenericDevice.OnDeviceEvent = null;
                                    m_GenericDevice.MakeCall(m_Number2cec);
                                }
                            }
                        }
                        else if (ccos == null)
                        {   
                            m_GenericDevice.OnDeviceEvent = null;
                        }

                        // An empty call list in this mode detaches the handler, whatever the
                        // current step.
                        if (ccos.Length == 0)
                        {
                            m_GenericDevice.OnDeviceEvent = null;
                        }
                    }
                    else if (m_cec == ECecMode.eTransferActive)
                    {
                        cco = getActiveCco(ccos);
                        if (cco != null) activeConection = cco.m_Connections[0].m_connectionId;
                        // Example with m_active "A" and m_held "H": the first event sees
                        // eStepTransfer, transfers "A" to m_MatchCode_NewHeld and moves to
                        // eStepWaitActiveFree. A later event that finds a free call whose first
                        // connection is "A" retrieves "H", sets eStepNone and detaches.
                        if (m_cecstep == ECecStep.eStepTransfer)
                        {
                            m_GenericDevice.SingleStepTransfer(m_active, m_MatchCode_NewHeld);
                            m_cecstep = ECecStep.eStepWaitActiveFree;
                        }
                        else if (m_cecstep == ECecStep.eStepWaitActiveFree)
                        {
                            cco = getFreeCco(ccos);
                            if (cco != null)
                            {
                                if (cco.m_Connections[0].m_connectionId == m_active)
                                {
                                    m_cecstep = ECecStep.eStepNone;                                    
                                    m_GenericDevice.RetrieveCall(m_held);
                                    m_GenericDevice.OnDeviceEvent = null;
                                }
                            }
                        }
                    }
                    else if (m_cec == ECecMode.eTransferHeld)
                    {
                        cco = getActiveCco(ccos);
                        if (cco != null) activeConection = cco.m_Connections[0].m_connectionId;
                        // This mode retrieves the held call first, then waits for it to become the
                        // active call.
                        if (m_cecstep == ECecStep.eStepRetrieveHeld)
                        {
                            m_GenericDevice.RetrieveCall(m_held);
                            m_cecstep = ECecStep.eStepWaitHeldActive;
                        }
                        else if (m_cecstep == ECecStep.eStepWaitHeldActive)
                        {
                            cco = getActiveCco(ccos);
                            if (cco != null)
                            {
                                if (cco.m_Connections[0].m_connectionId == m_held)
                                {
                                    m_cecstep = ECecStep.eStepTransfer;                                  
                                }
                            }
                        }                       
                        // This is a separate if, not an else-if, so the transfer is issued in the
                        // same event that sees the held call become active.
                        if (m_cecstep == ECecStep.eStepTransfer)
                        {
                            m_GenericDevice.SingleStepTransfer(m_held, m_MatchCode_NewTransfer);
                            m_cecstep = ECecStep.eStepWaitHeldFree;
                        }
                        else if (m_cecstep == ECecStep.eStepWaitHeldFree)
                        {
                            cco = getFreeCco(ccos);
                            if (cco != null)
                            {
                                if (cco.m_Connections[0].m_connectionId == m_held)
                                {                                    
                                    m_cecstep = ECecStep.eStepNone;                                    
                                    // Once the held call is free, the originally active call is
                                    // retrieved and the handler detached.
                                    m_GenericDevice.RetrieveCall(m_active);
                                    m_GenericDevice.OnDeviceEvent = null;
                                }
                            }
                        }
                    }                                        
                    System.Threading.Thread.Sleep(200);
                }
            }
            catch (Exception)
            {
                // Any exception, such as a call with an empty connection list, resets the mode to
                // eNone and detaches the handler, so later events do nothing.
                m_cec = ECecMode.eNone;
                m_GenericDevice.OnDeviceEvent = null;
            }
        }
    }
}
