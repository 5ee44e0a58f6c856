/*
 * Describes one monitored telephone device: its identity, owning user and domain, voicemail and
 * agent data, PBX and protocol settings, and the call-control actions it can perform. Call actions
 * mostly come in pairs. One form names a call id, while the Active, Held or Queued form omits it,
 * so the implementation has to choose the call itself. Nearly every action returns an EError,
 * while the monitoring and event methods return nothing. IGenericMonitor declares the same actions
 * with an extra device argument, because there the device is not bound to the object.
 */
using System;
using RaldaNo;
using TWS_Context;
using DorsaLix;

namespace Telvirex.TWS.GenericClass
{
    public interface IGenericDevice
  {
    #region Properties

    string m_Device { get; set; }
    string m_DeviceGuid { get; set; }
    EServiceDeviceType m_DeviceType { get; set; }
    CGenericApplication m_genericApplication { get; set; }
    
    string m_UserName { get; set; }
    string m_UserGuid { get; set; }
    
    string m_domainGuid { get; set; }    
    string m_domainName { get; set; }
    
    string m_cpNumber { get; set; }
    
    int m_vmNumberOfMessage { get; set; }
    string m_vmNumber { get; set; }
    
    int m_agentState { get; set; }

    string m_lastCalledNumber { get; set; }

    bool m_VMTWSFIRST { get; set; }
    bool m_isSIPDeviceInitiated { get; set; }

    EServerError m_LastError { get; set; }

    /// <summary>
    /// Get-only, so callers cannot assign a different web client list through this interface.
    /// </summary>
    CGenericWebClientList m_WebClients { get; }

    EDeviceAction m_currentAction { get; set; }

    EPbxType m_pbxType { get; set; }
    int m_PbxVersion { get; set; }
    EProcoleSubType m_ProtocolSubType { get; set; }
    EProtocol m_ProtocolType { get; set; }

    string queueGuid { set; get; }

    string supervisorGuid { set; get; }

    /// <summary>
    /// Get-only, so no caller can assign a new CForwardInfo here; SetAllForwards hands back a
    /// CForwardInfo instead.
    /// </summary>
    CForwardInfo m_ForwardInfo { get; }

    string m_autoAnswerFrom { set; get; }
    #endregion
    #region Methods
    /// <summary>
    /// In one overload the caller names the device guid to load; the parameterless overload must
    /// rely on state the object already holds.
    /// </summary>
    void    getMyProperties(string deviceGuid);
    void    getMyProperties();    
    
    void WebClientSendServerErrorEvent(EServerError Error);

    EError AlternateCall(string szActiveCall, string szHeldCall);
    EError AlternateCallActive();
    
    EError RejectOfferingCall(string szCall);
    EError AcceptOfferingCall(string szCall);
    EError AcceptOfferingCallWithForwardInfo(string szCall, string szForwardNumber, int delay);
    EError AnswerCall(string szCall);
    EError AnswerCall(string szCall, bool enablevideo);
    EError AnswerCallQueued();
    EError AutoAnswerCallFrom(string szFrom);
    EError AutoAnswerCallFrom2(string szFrom, string szCaller);
    
    EError ClearConnectionActive();
    EError ClearConnection(string szCall);
    EError ConferenceClearConnection(string szCall, string szOtherDevice);
    
    EError ConferenceCall(string szActiveCall, string szHeldCall);
    EError ConferenceCallActive(); 
    
    /// <summary>
    /// Optional-parameter defaults are bound at compile time from the type the caller uses. Calls
    /// made through this interface that omit isTransfer therefore pass false, even if an
    /// implementing class declares a different default.
    /// </summary>
    EError ConsultationCall(string szCall, string szTo, bool isTransfer = false);
    EError ConsultationCallActive(string szTo);
    
    EError ConferenceAnswerCall(string conferenceId, string szCall);
    
    EError DivertCall(string szCall, string szTo);
    EError DivertCallFromQueue(string szCall, string szTo);
    EError DivertCallActive(string szTo);
    EError DivertCallQueued(string szTo);

    EError IntrudeConnectionActive();
    EError IntrudeConnection(string szCall);
    EError HoldCall(string szCall);
    EError HoldCallActive();
    EError MakeCallTovmNumber();
    EError MakeCallVideo(string szTo, int type,string ipAddress, string id);
    EError MakeCall(string szTo);
    EError MakeCall2ForConference(string szTo, bool enableMerge);
    EError MakeCallWithID(string szTo,string id);
    EError MakeCall2WithIDForConference(string szTo,string id, bool enableMerge);
    EError OpenMakeCall(string szTo);
    EError Bis();
    EError InterceptCall(string szTo);
    EError ReconnectCall(string szCall);
    EError ReconnectCallActive();
    EError RetrieveCall(string szCall);
    EError RetrieveCallHeld();
    EError SingleStepTransfer(string szCall, string szTo);
    EError SingleStepTransferActive(string szTo);
    EError TransferCall(string szCall, string szHeldCall);
    EError TransferCallActive();
    EError ParkCall(string szCall, string szTo);	//parc depuis un p322
    EError ParkCallActive(string szTo);	//parc depuis un p322

    EError SendFacility(string prefix, string szArg);
    EError SetAgentState(string agentID, int p);
    EError AgentLogin(string agentDevice, string agentID, string agentGroup, string password);
    EError AgentLogout(string agentID, string password);
    EError SnapshotDevice();
    /// <summary>
    /// Gives the agent state as a plain int, the same type as m_agentState, rather than as an
    /// EError.
    /// </summary>
    int QueryAgentState();
    /// <summary>
    /// Id is ref, so the caller must initialise it before the call and may read the updated value
    /// afterwards; the monitor-level QueryDevice uses out instead.
    /// </summary>
    EError QueryDevice(Int16 intFeature, ref long Id);

    /// <summary>
    /// Id is ref here for the same reason as in QueryDevice, so the caller must give it a value
    /// before calling.
    /// </summary>
    EError SetForward(Int16 intFeature, Int16 intForwardType, string szForwardNum, ref long Id);

    /// <summary>
    /// Takes the forwards to remove and the forwards to set in a single call, and returns a
    /// CForwardInfo rather than an EError.
    /// </summary>
    CForwardInfo SetAllForwards(CForwardInfo fwdToDelete, CForwardInfo fwdToSet);
    EError SetMessageLight(bool bState);
    EError ForwardUpdate();

    void WebClientSendUdpMessage(string szSender, string szMessage, string App);

    EError ActionSendDTMFCallActive(string szDTMF);
    EError CallbackConnection(string szCall);
    EError CallbackConnectionActive();

    void WebClientSendAgentEvent();
    EError SetNextActionCall(string szCall, string szAction);
    EError SetNextActionCallActive(string szAction);
    string GetNextActionCall(string szCall);
    string GetNextActionCallActive();

    CGenericConnection getConnnectionById(string connexionId);

    void ResetConnections();

    /// <summary>
    /// These start variants return void, unlike IGenericMonitor.StartMonitor, which returns an
    /// EError.
    /// </summary>
    void StartMonitor(bool allwaysSend);
    void StartMonitorOnly(bool allwaysSend);
    void StartVoipMonitor(bool allwaysSend);
    void StopMonitor();
    void ResetMonitor();

    void sendGenericEvent(object objectEvent);
    string getMyVoiceMail();

    CGenericDeviceSet[] getMyDeviceSetList();
    EError setMyActiveDeviceSet(string szId);
    EError setMyActiveDeviceSetByName(string szName);

    void writeException(Exception ex, string source);

    void WatchDogCall();

    void createFakeCall(string callingDevice);
    #endregion
  }
}
