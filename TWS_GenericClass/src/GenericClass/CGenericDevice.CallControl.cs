using System;
using System.Linq;
using System.Threading;
using System.Collections;
using System.ComponentModel;
using System.Runtime.Remoting;
using System.Collections.Generic;
using System.Runtime.Remoting.Lifetime;

using Independentsoft.Sip;

using RaldaNo;
using TWS_Interfaces;
using TWS_Sockets;
using TWS_Context;
using DorsaLix;
using TWS_Logger;

namespace Telvirex.TWS.GenericClass
{
    public partial class CGenericDevice : IGenericDevice
    {
        #region IGenericDevice Members

        /// <summary>
        /// Clear Connection for a call
        /// </summary>
        public virtual EError ClearConnection(String szCall)
        {
            // Every call-control action in this partial class returns E_FAIL until a
            // switch-specific device overrides it, so callers must treat E_FAIL as "not supported
            // here" as well as "failed".
            return EError.E_FAIL;
        }

        /// <summary>
        /// Clear call on other device for conference
        /// </summary>
        public virtual EError ConferenceClearConnection(String szCall, String szOtherDevice)
        {
            return EError.E_FAIL;
        }

        /// <summary>
        /// Conference call
        /// </summary>
        public virtual EError ConferenceCall(String szActiveCall, String szHeldCall)
        {
            return EError.E_FAIL;
        }

        /// <summary>
        /// Conference call with active call
        /// </summary>
        public virtual EError ConferenceCallActive()
        {
            return EError.E_FAIL;
        }

        /// <summary>
        /// Consultation call
        /// </summary>
        public virtual EError ConsultationCall(String szCall, String szTo, bool isTransfer = false)
        {
            return EError.E_FAIL;
        }

        /// <summary>
        /// Consultation call with active call
        /// </summary>
        public virtual EError ConsultationCallActive(String szTo)
        {
            return EError.E_FAIL;
        }

        /// <summary>
        /// Divert Call
        /// </summary>
        public virtual EError DivertCall(String szCall, String szTo)
        {
            return EError.E_FAIL;
        }


        /// <summary>
        /// DivertCallFromQueue Call
        /// </summary>
        public virtual EError DivertCallFromQueue(String szCall, String szTo)
        {
            return EError.E_FAIL;
        }

        /// <summary>
        /// Divert Call from call active
        /// </summary>
        public virtual EError DivertCallActive(String szTo)
        {
            return EError.E_FAIL;
        }

        /// <summary>
        /// Divert Call from call active
        /// </summary>
        public virtual EError DivertCallQueued(String szTo)
        {
            return EError.E_FAIL;
        }

        /// <summary>
        /// IntrudeConnection with active call
        /// </summary>
        public virtual EError IntrudeConnectionActive()
        {
            return EError.E_FAIL;
        }

        /// <summary>
        /// IntrudeConnection 
        /// </summary>
        public virtual EError IntrudeConnection(String szCall)
        {
            return EError.E_FAIL;
        }

        /// <summary>
        /// Hold Call
        /// </summary>
        public virtual EError HoldCall(String szCall)
        {
            return EError.E_FAIL;
        }

        /// <summary>
        /// Hold active Call
        /// </summary>
        public virtual EError HoldCallActive()
        {
            return EError.E_FAIL;
        }

        /// <summary>
        /// Make call to voice mail number
        /// </summary>
        public virtual EError MakeCallTovmNumber()
        {
            return EError.E_FAIL;
        }

        /// <summary>
        /// Make call
        /// </summary>
        public virtual EError MakeCall(String szTo)
        {
            return EError.E_FAIL;
        }

        /// <summary>
        /// Make 2nd call for a conference.
        /// The 2 merged call (this one and the one to the device calling this API)
        /// leave in the conference room once one of the 2 parties request
        /// wants to leave the conference.
        /// The other party is thus encourage to also leave when the first leave.
        /// </summary>
        public virtual EError MakeCall2ForConference(String szTo, bool enableMerge)
        {
            return EError.E_FAIL;
        }

        /// <summary>
        /// Make call with video enable
        /// </summary>
        public virtual EError MakeCallVideo(String szTo, int type, string ipAddress, string id)
        {
            return EError.E_FAIL;
        }

        /// <summary>
        /// Make call with a specific ID allow to pass it in transfer request
        /// </summary>
        public virtual EError MakeCallWithID(String szTo, string id)
        {
            return EError.E_FAIL;
        }

        /// <summary>
        /// Make 2nd call for a conference.
        /// </summary>
        public virtual EError MakeCall2WithIDForConference(String szTo, string id, bool enableMerge)
        {
            return EError.E_FAIL;
        }

        /// <summary>
        /// Open Make call
        /// </summary>
        public virtual EError OpenMakeCall(String szTo)
        {
            return EError.E_FAIL;
        }

        /// <summary>
        /// Bis
        /// </summary>
        public virtual EError Bis()
        {
            return EError.E_FAIL;
        }

        /// <summary>
        /// Intercall call
        /// </summary>
        public virtual EError InterceptCall(String szTo)
        {
            return EError.E_FAIL;
        }

        /// <summary>
        /// Reconnect call
        /// </summary>
        public virtual EError ReconnectCall(String szCall)
        {
            return EError.E_FAIL;
        }

        /// <summary>
        /// Reconnect active call
        /// </summary>
        public virtual EError ReconnectCallActive()
        {
            return EError.E_FAIL;
        }

        /// <summary>
        /// Retreive call held
        /// </summary>
        public virtual EError RetrieveCall(String szCall)
        {
            return EError.E_FAIL;
        }

        /// <summary>
        /// Retreive held call to current
        /// </summary>
        public virtual EError RetrieveCallHeld()
        {
            return EError.E_FAIL;
        }

        /// <summary>
        /// Single step transfer
        /// </summary>
        public virtual EError SingleStepTransfer(String szCall, String szTo)
        {
            return EError.E_FAIL;
        }

        /// <summary>
        /// Single step transfer from active call
        /// </summary>
        public virtual EError SingleStepTransferActive(String szTo)
        {
            return EError.E_FAIL;
        }

        /// <summary>
        /// Transfer current call
        /// </summary>
        public virtual EError TransferCall(String szCall, String szHeldCall)
        {
            return EError.E_FAIL;
        }

        /// <summary>
        /// Transfer active call
        /// </summary>
        public virtual EError TransferCallActive()
        {
            return EError.E_FAIL;
        }

        /// <summary>
        /// Park Call to park zone
        /// </summary>
        public virtual EError ParkCall(String szCall, String szTo)
        {
            return EError.E_FAIL;
        }

        /// <summary>
        /// Park active Call to  park zone
        /// </summary>
        public virtual EError ParkCallActive(String szTo)
        {
            return EError.E_FAIL;
        }

        /// <summary>
        /// Send a free facility
        /// </summary>
        public virtual EError SendFacility(String prefix, String szArg)
        {
            return EError.E_FAIL;
        }

        /// <summary>
        /// Agent State
        /// </summary>
        /// <returns></returns>
        public virtual EError SetAgentState(String agetnID, int p)
        {
            return EError.E_FAIL;
        }

        /// <summary>
        /// Agent Login
        /// </summary>
        /// <returns></returns>
        public virtual EError AgentLogin(String agentDevice, String agentID, String agentGroup, String password)
        {
            return EError.E_FAIL;
        }

        /// <summary>
        /// Agent Logout
        /// </summary>
        /// <returns></returns>
        public virtual EError AgentLogout(String agentID, String password)
        {
            return EError.E_FAIL;
        }

        /// <summary>
        /// Get the list of connection on a device
        /// </summary>
        /// <returns></returns>
        public virtual EError SnapshotDevice()
        {
            return EError.E_FAIL;
        }

        #region Forward
        /// <summary>
        /// Query a device
        /// </summary>
        /// <returns></returns>
        public virtual EError QueryDevice(short    intFeature, ref long Id)
        {
            // Id is passed by ref but is left unchanged here, so callers keep whatever value they
            // passed in.
            return EError.E_FAIL;
        }

        /// <summary>
        /// Set a specific forward
        /// </summary>
        /// <returns></returns>
        public virtual EError SetForward(short    intFeature, 
                                    short    intForwardType,
                                    String   szForwardNum,
                                    ref long Id
                                   )
        {
            return EError.E_FAIL;
        }
        #endregion

        #region Set all forwards
        /// <summary>
        /// Description used even for failed attempt. We must always return non null value. if not hasError it contains at least one error line
        /// </summary>
        public virtual CForwardInfo SetAllForwards(CForwardInfo fwdToDelete, CForwardInfo fwdToSet)
        {
            // Base version always returns null, although the summary above asks for a non-null
            // result; callers must null-check unless a switch-specific type overrides this.
            return null;
        }
        #endregion

        /// <summary>
        /// Set message Light to On/Off of the Device  
        /// </summary>
        /// <returns></returns>
        public virtual EError SetMessageLight(bool bState)
        {
            return EError.E_FAIL;
        }

        /// <summary>
        /// Query agent state
        /// </summary>
        /// <returns></returns>
        public virtual int QueryAgentState()
        {
            // Minus one is the base "unknown state" value, returned when no switch-specific type
            // reports a real agent state.
            return -1;
        }

        /// <summary>
        /// Send DTMF
        /// </summary>
        /// <returns></returns>
        public virtual EError ActionSendDTMFCallActive(string szDTMF)
        {
            return EError.E_FAIL;
        }

        /// <summary>
        /// Recall extention
        /// </summary>
        /// <returns></returns>
        public virtual EError CallbackConnection(String szCall)
        {
            return EError.E_FAIL;
        }

        /// <summary>
        /// Recall matchin extension on active Call
        /// </summary>
        /// <returns></returns>
        public virtual EError CallbackConnectionActive()
        {
            return EError.E_FAIL;
        }

        public virtual EError JoinConferenceCall(string conferenceId, string szCall)
        {
            return EError.E_FAIL;
        }

        public virtual EError ConferenceAnswerCall(string conferenceId, string szCall)
        {
            return EError.E_FAIL;
        }

        #region Set my Device Set as current one
        /// <summary>
        /// Return my own list of device set (ie. real ones I am registered for), always returning my own device (i.e. m_Device).
        /// </summary>
        /// <returns></returns>
        public virtual CGenericDeviceSet[] getMyDeviceSetList()
        {
            // Always one fixed entry, "Dev0", typed SIP with no protocol; a caller that only needs
            // a non-empty list gets one even before any override.
            return new CGenericDeviceSet [] {
               new CGenericDeviceSet("Dev0", "device 0", EPbxType.SIP, EProtocol.NONE, string.Empty, true, "")
            };
        }

        /// <summary>
        /// Set my own current device set to use. Returns error if this device set is not allowed for current user or if unknown device set.
        /// </summary>
        /// <param name="szId"></param>
        /// <returns></returns>
        public virtual EError setMyActiveDeviceSet(String szId)
        {
            return EError.E_FAIL;
        }

        /// <summary>
        /// Same as setMyActiveDeviceSet, but one parameter is device set ID and other is device set name (but one parameter is NULL, it is forbidden)
        /// </summary>
        /// <param name="szName"></param>
        /// <returns></returns>
        public virtual EError setMyActiveDeviceSetByName(String szName)
        {
            return EError.E_FAIL;
        }
        #endregion Set my Device Set as current one

        /// <summary>
        /// Check Watchdog traffic on device, override in connection device / must findout the tcpserver 
        /// </summary>
        /// <returns></returns>
        public virtual void WatchDogCall()
        {

        }


        public virtual void createFakeCall(String calling)
        {
         
        }

        #endregion

        /// <summary>
        /// Thread pool callback storing the presence of a contact
        /// </summary>
        private void SetPresenceCallback(object objState)
        {
            // The state object must be a CPresenceInfo; with any other type the cast yields null
            // and the next line throws a NullReferenceException on the pool thread.
            CPresenceInfo presence = objState as CPresenceInfo;
            CContext.Controllers.Contacts.SetPresence(presence.UserPresenceGuid, presence, false, (CPresenceInfo)null);
            CLogger.Info("Device[" + m_countId.ToString() + "] SetPresence <{0}> busy <{1}> summary <{2}>", presence.UserPresenceGuid, presence.StatusBusy, presence.Summary);
        }
    }

    #region AsyncCallback for Get Presence for SIP connected devices
    /// <summary>
    /// A sorted list of devices keyed by their m_Device value, with a count of local devices kept
    /// beside it.
    /// </summary>
    [Serializable]
    public class CGenericDeviceList : System.Collections.SortedList
    {
        public int m_LocalDevice;

        public CGenericDeviceList()
        {
            // Only the constructor and Remove touch this counter here; Add leaves it unchanged.
            this.m_LocalDevice = 0;
        }

        /// <summary>
        /// Deserialization constructor: it reads nothing from info, so m_LocalDevice stays at its
        /// default of zero after a restore.
        /// </summary>
        public CGenericDeviceList(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            ;
        }

        /// <summary>
        /// Adding a second device with the same m_Device key is silently ignored; the first one
        /// stays in the list.
        /// </summary>
        public void Add(object newDev)
        {
            CGenericDevice genDev = (CGenericDevice)newDev;
            lock (this)
            {
                // The SortedList indexer returns null for a missing key, so this tests for absence
                // without throwing; a null m_Device key would throw here.
                if ((CGenericDevice)this[genDev.m_Device] == null)
                {
                    Add(genDev.m_Device, newDev);
                }
            }
        }

        // RemoveDevice
        public override void Remove(object Key)
        {
            // The lookup and the counter change run before the lock is taken, so they are not
            // guarded against a concurrent Add or Remove.
            CGenericDevice genDevice = (CGenericDevice)this[Key];
            // XMPP devices are not counted as local, so they are left out of the decrement.
            if ((genDevice != null) && (genDevice.m_DeviceType != EServiceDeviceType.XMPP))
            {
                this.m_LocalDevice--;
            }
            lock (this)
            {
                base.Remove(Key);
            }
        }

        #region AddSupervisor
        /// <summary>
        /// A single supervisor client object is created and shared by every device now in the list;
        /// devices added later do not get it.
        /// </summary>
        public bool AddSupervisor(String szApp, String szDevice, String szIpClient, int iPort, int iAlertType)
        {
            CGenericDevice genDevice = null;
            CGenericWebClient genDev = null;
            // With a null IP, no client is created and the loop below adds nothing, yet the method
            // still returns true.
            if (szIpClient != null)
            {
                genDev = new CGenericWebClient(szApp, szDevice, szIpClient, iPort, iAlertType);
                CLogger.Info("Create Supervisor <{0}> connected <{1}:{2}>", szApp, szIpClient, iPort);
            }
            lock (this)
            {
                foreach (DictionaryEntry entry in this)
                {
                    genDevice = (CGenericDevice)entry.Value;
                    if (genDev != null)
                        genDevice.m_WebClients.Add(genDev);
                }
            }
            // Always true; failures surface only as exceptions.
            return true;

        }
        #endregion

        #region GetByCrossId, GetByInvId and GetByInvIdProviderId
        /// <summary>
        /// The base list cannot look devices up by these ids; these return null unless a derived
        /// list overrides them.
        /// </summary>
        public virtual IGenericDevice GetByCrossId(String providerId, String szCrossId)
        {
            return null;
        }

        public virtual IGenericDevice GetByInvId(long invId)
        {
            return null;
        }

        public virtual IGenericDevice GetByInvIdProviderId(long invId, String providerId)
        {
            return null;
        }
        #endregion
    }
    #endregion

}

namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// Per-switch monitor registries add nothing yet; they all share the static table held by
    /// CGenericMonitors.
    /// </summary>
    public class CASTMonitors : CGenericMonitors
    {
        public CASTMonitors()
        {
            ;
        }
    }

    public class CASTARIMonitors : CGenericMonitors
    {
        public CASTARIMonitors()
        {
            ;
        }
    }


    public class CPJSIPMonitors : CGenericMonitors
    {
        public CPJSIPMonitors()
        {
            ;
        }
    }

    public class CSIPMonitors : CGenericMonitors
    {
        public CSIPMonitors()
        {
            ;
        }
    }

    public class CCSTAMonitors : CGenericMonitors
    {

        public CCSTAMonitors()
        {
            ;
        }
    }

    public class CVTIXMLMonitors : CGenericMonitors
    {

        public CVTIXMLMonitors()
        {
            ;
        }
    }

    public class CATPC3Monitors : CGenericMonitors
    {
        public CATPC3Monitors()
        {
            ;
        }
    }

    public class CMITAIMonitors : CGenericMonitors
    {
        public CMITAIMonitors()
        {
            ;
        }
    }
}
