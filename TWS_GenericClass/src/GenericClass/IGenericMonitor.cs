/*
 * Call-control service that addresses devices by number: each action takes its target device as an
 * argument, where IGenericDevice binds it to the object. Besides call actions it covers starting,
 * stopping and resetting CTI, VoIP and SIP monitors, tracking requests by a long id, conversation
 * queues, PDU tracing and state reports. IGenericMonitors registers one of these per domain
 * string. Only the five members marked OperationContract belong to the WCF contract; WCF clients
 * cannot reach the rest.
 */
using System;
using System.Data;
using System.ServiceModel;
using RaldaNo;
using TWS_Context;
using DorsaLix;

namespace Telvirex.TWS.GenericClass
{
  [ServiceKnownType(typeof(IGenericMonitor))]
  [ServiceContract]
  public interface IGenericMonitor
  {
    /// <summary>
    /// Both calls are named together with their own devices, so the active and held legs may sit on
    /// different devices.
    /// </summary>
    EError AlternateCall(string szActiveCall, string szActiveDev, string szHeldCall, string szHeldDev);
    EError AlternateCallActive(string szDevice);
    EError AcceptOfferingCall(string szCall, string szDevice);
    EError AcceptOfferingCallWithForwardInfo(string szCall, string szDevice, string szForwardNumber, int delay);
    EError AnswerCall(string szCall, string szDevice);
    EError AnswerCallQueued(string szDevice);
    EError AutoAnswerCallFrom(string szDevice, string szFrom);
    EError AutoAnswerCallFrom2(string szDevice, string szFrom, string szCaller);
    EError ClearConnectionActive(string szDevice);
    EError ClearConnection(string szCall, string szDevice);
    EError ConferenceClearConnection(string szCall, string szDevice, string szOtherDevice);
    EError ConferenceCall(string szActiveCall, string szActiveDev, string szHeldCall, string szHeldDev);
    EError ConferenceCallActive(string szDevice);
    /// <summary>
    /// Unlike IGenericDevice.ConsultationCall, this form has no isTransfer flag.
    /// </summary>
    EError ConsultationCall(string szCall, string szDevice, string szTo);
    EError ConsultationCallActive(string szDevice, string szTo);
    EError DivertCall(string szCall, string szDevice, string szTo);
    EError DivertCallActive(string szDevice, string szTo);
    EError DivertCallQueued(string szDevice, string szTo);
    EError IntrudeConnectionActive(string szDevice);
    EError IntrudeConnection(string szCall, string szDevice);
    EError HoldCall(string szCall, string szDevice);
    EError HoldCallActive(string szDevice);
    EError MakeCallTovmNumber(string szDevice);
    EError MakeCall(string szDevice, string szTo);
    /// <summary>
    /// Unlike the device-level versions, neither conference variant takes an enableMerge flag.
    /// </summary>
    EError MakeCall2ForConference(string szDevice, string szTo);
    /// <summary>
    /// The media type is an EMediaType here, whereas the device-level MakeCallVideo takes an int.
    /// </summary>
    EError MakeCallVideo(string szDevice, string szTo, EMediaType type,string ipAddress, string id);
    EError MakeCallWithID(string szDevice, string szTo,string id);
    EError MakeCall2WithIDForConference(string szDevice, string szTo, string id);
    EError Bis(string szDevice);
    string GetBisNumber(string szDevice);
    EError OpenMakeCall(string szDevice, string szTo);
    EError InterceptCall(string szDevice, string szTo);
    EError ReconnectCall(string szCall, string szDevice);
    EError ReconnectCallActive(string szDevice);
    EError RetrieveCall(string szCall, string szDevice);
    EError RetrieveCallHeld(string szDevice);
    EError RejectOfferingCall(string szCall, string szDevice);
    EError SingleStepTransfer(string szCall, string szDevice, string szTo);
    EError SingleStepTransferActive(string szDevice, string szTo);
    EError TransferCall(string szCall, string szDevice, string szHeldCall, string szHeldDevice);
    EError TransferCallActive(string szDevice);
    EError ParkCall(string szCall, string szDevice, string szTo); //parc depuis un p322
    EError ParkCallActive(string szDevice, string szTo); //parc depuis un p322

    EError SendFacility(string szDevice, string prefix, string szArg);
    EError SetAgentState(string szDevice, string agentID, int p);
    EError AgentLogin(string szDevice, string agentDevice, string agentID, string agentGroup, string password);
    EError AgentLogout(string szDevice, string agentID, string password);
    EError SnapshotDevice(string szDevice);
    EError DivertCallFromQueue(string szCall, string szDevice, string szTo);
    /// <summary>
    /// Id is out, so the implementation must assign it on every return path, and any value the
    /// caller put in it cannot be read before that assignment.
    /// </summary>
    EError QueryDevice(string szDevice, Int16 intFeature, out long Id);
    CForwardInfo QueryDeviceForwardInfo(string szDevice);

    /// <summary>
    /// Id is out, as in QueryDevice, so the implementation must always assign it.
    /// </summary>
    EError SetForward(string szDevice, Int16 intFeature, Int16 intForwardType, string szForwardNum, out long Id);
    CForwardInfo SetAllForwards(string szDevice, CForwardInfo fwdToDelete, CForwardInfo fwdToSet);

    /// <summary>
    /// Settable, but not an OperationContract, so WCF clients can neither read nor change it.
    /// </summary>
    EMonitorType MonitorType { get; set; }

    EError ForwardUpdate(string szDevice);
    EError SetMessageLight(string szDevice, bool bState);

    int QueryAgentState(string szDevice);
    string GetDevicevmNumber(string szDevice);

    void WebClientSendUdpMessage(string szDevice, string szSender, string szMessage, string App);

    EError ActionSendDTMFCallActive(string szDevice, string szDTMF);
    EError CallbackConnection(string szCall, string szDevice);
    EError CallbackConnectionActive(string szDevice);

    string GetMyProvider(IGenericDevice pDev, bool bInit);

    /// <summary>
    /// Start, stop and reset here take a device object; string-keyed forms such as
    /// StopMonitor(string) appear further down.
    /// </summary>
    EError StartMonitor(IGenericDevice device);
    EError StartMonitorOnly(IGenericDevice device);
    /// <summary>
    /// Callers going through this interface may omit pbxLinkGuid, and the default they get is the
    /// one declared here, not in the implementing class.
    /// </summary>
    EError StartAdminMonitor(IGenericDevice genericDevice, string pbxLinkGuid = "");
    EError StopMonitor(IGenericDevice device);
    EError ResetMonitor(IGenericDevice genericDevice);
    EError ResetSIPMonitor(string szDevice);

    /// <summary>
    /// WCF needs unique operation names, and the five-argument WebStartCTIMonitor overload below is
    /// not marked, so only this two-argument form is exposed.
    /// </summary>
    [OperationContract()]
    EError WebStartCTIMonitor(string szApp, string szDevice);
    /// <summary>
    /// The token variants identify the monitored device by tokenGuid where the other forms take
    /// szDevice.
    /// </summary>
    [OperationContract()]
    EError WebStartCTIMonitorByToken(string szApp,string tokenGuid);
    [OperationContract()]
    EError WebStopCTIMonitorByToken(string szApp, string tokenGuid);
    [OperationContract()]
    EError WebResetCTIMonitorByToken(string szApp,string tokenGuid);
    [OperationContract()]
    EError WebStopCTIMonitor(string szApp, string szDevice);

    EError WebRegisterVirtualSip(string szApp, string szDevice);
    EError WebUnRegisterVirtualSip(string szApp, string szDevice);
    void StartWatchDogCallThread();

    EError RestoreSoftphoneMonitor(string szDevice);

    EError WebStartVoipMonitor(string szApp, string szDevice, string szIpVoice, int iPortVoice, string szCodec,int frameRate);
    EError WebStopVoipMonitor(string szApp, string szDevice);

    void addConversationInCallLogQueue(CGenericConnection genericConnexion);
    /// <summary>
    /// Both parameters are ref, so these queueing methods may replace the caller's device and
    /// connection references.
    /// </summary>
    void addConversationInSpeakerUpdateQueue(ref CGenericDevice genericDevice, ref CGenericConnection genericConnexion);
    void addQueueConversationInSpeakerUpdateQueue(ref CGenericDevice genericDevice, ref CGenericConnection genericConnexion);

    void PrintPdu(string device, object pdu, string InOut, string providerNumber);

    CGenericCCo[] QueryGenericCCosByDevice(string szDevice);

    CGenericConnection GetActiveConnection(string szDevice);
    CGenericCCo GetActiveCCo(string szDevice);

    EError SetNextActionCall(string szCall, string szDevice, string szAction);
    EError SetNextActionCallActive(string szDevice, string szAction);
    string GetNextActionCall(string szCall, string szDevice);
    string GetNextActionCallActive(string szDevice);

    EError StartVoipMonitor(string szApp, string szDevice, string szIpVoice, int iPortVoice, string szCodec, int frameRate);
    EError WebStartCTIMonitor(string szApp, string szDevice, string szIpClient, int iPort, int iAlertType);
    /// <summary>
    /// Neither this method nor the overload above it is marked OperationContract, so both stay off
    /// the WCF contract.
    /// </summary>
    EError WebStopVTIMonitor(string szApp, string szDevice, string szIpClient, int iPort);

    EError StopMonitor(string genericDevice);
    EError WebResetDeviceMonitor(string szDevice);

    //Method applicable uniquement pour les CSTA admin.
    //Permet d'effectuer un transfert sans passer par un poste TAPI.
    int Make2CallTransfer(string device, string num1, string num2);

    /// <summary>
    /// IGenericMonitors also declares Shutdown, and there it is a WCF operation; here it is not.
    /// </summary>
    void Shutdown();

    void SaveMonitoredDevice();

    void StartSysLog(string Ip);

    void StopSysLog();

    void TWS_StartPduTrace(string device);
    void TWS_StartRawPduTrace();
    void TWS_StopRawPduTrace();
    void TWS_StopPduTrace();

    CProviderInfos[] GetProvidersState();
    /// <summary>
    /// The device range is passed as two number strings, not as integers.
    /// </summary>
    CDeviceInfos[] GetDevicesState(string firstNumber, string lastNumber);

    DataSet GetPbxUsers();

    /// <summary>
    /// addDeviceRequest comes in three forms: an id with a device, the same with a waitResponse
    /// flag, and a bare object. waitResponseEvent and removeDeviceRequest take the same long id,
    /// and findDeviceRequestObject looks a request up by it.
    /// </summary>
    void addDeviceRequest(long requestId, CGenericDevice device);

    void addDeviceRequest(long requestId, CGenericDevice device, bool waitResponse);
    void addDeviceRequest(object rq);
    void removeDeviceRequest(long requestId);
    EError waitResponseEvent(long requestId);

    object findDeviceRequestObject(long requestId);
    object getDeviceByNumber(string deviceNumber);

    void SendMessageEvent(string userGuid, string Class, string Application, string xmlEvent);

    CGenericDeviceSet[] getMyDeviceSetList(string szDevice);
    EError setMyActiveDeviceSet(string device, string szId);
    EError setMyActiveDeviceSetByName(string device, string szName);
    void AutoStartDevicesForIntercomGroup();
    void AutoStartDevicesForOneApplication(string appGuid);
  }
}
