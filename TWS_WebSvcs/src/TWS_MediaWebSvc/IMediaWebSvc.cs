using System.ServiceModel;
using Telvirex.TWS.GenericClass;

namespace TWS_MediaWebSvc
{
    /// <summary>
    /// Contract of the media web service (media channel sessions that a call script plays
    /// announcements on and passes calls on from), called by the call script of 043 (Telvirex.Script.CServicesExtensions.Media). Results are the
    /// EError codes (0 or more is success).
    /// </summary>
    [ServiceContract]
    public interface IMediaWebSvc
    {
        [OperationContract]
        string TWS_GetFreeChannelSessionId(string domainGuid, string applicationName);

        [OperationContract]
        string TWS_GetDeviceNumberToCall(string sessionId);

        [OperationContract]
        string[] TWS_GetMediaDeviceNumberListByDomain(string domainGuid);

        [OperationContract]
        int TWS_AcceptCallFrom(string sessionId, string callerNumber, string device);

        [OperationContract]
        int TWS_AnswerCallQueuedAndWaitForEstablished(string sessionId);

        [OperationContract]
        CGenericCCo TWS_QueryCCo(string sessionId);

        [OperationContract]
        RaldaNo.ECCoState TWS_GetDeviceState(string sessionId);

        [OperationContract]
        int TWS_StartPlay(string sessionId, string path);

        [OperationContract]
        CGenericMediaDeviceEvent[] TWS_WaitForACallEvent(string sessionId, RaldaNo.EConnectionState state, int timeout);

        [OperationContract]
        CGenericMediaDeviceEvent[] TWS_WaitForCallEvent(string sessionId, int timeout);

        [OperationContract]
        CGenericMediaDeviceEvent[] TWS_WaitForCallEventInternal(string sessionId, int timeout);

        [OperationContract]
        CGenericMediaDeviceEvent[] TWS_WaitForVoiceEvent(string sessionId, RaldaNo.EGenericVoiceEvent voiceEvent, int timeout);

        [OperationContract]
        CGenericMediaDeviceEvent[] TWS_WaitForVoiceEventInternal(string sessionId, RaldaNo.EGenericVoiceEvent voiceEvent, int timeout);

        [OperationContract]
        int TWS_ConsultationCallActiveAndWaitForDelivered(string sessionId, string number, int timeout);

        [OperationContract]
        int TWS_ConsultationCallActiveAndWaitForEstablished(string sessionId, string number, int timeout);

        [OperationContract]
        int TWS_ReconnectCallActiveAndWaitForEstablished(string sessionId, int timeout);

        [OperationContract]
        int TWS_TransferCallActive(string sessionId);

        [OperationContract]
        int TWS_ClearConnectionActive(string sessionId);
    }
}
