using System;
using RaldaNo;
using Telvirex.TWS.GenericClass;
using TWS_Factory;

namespace TWS_MediaWebSvc
{
    /// <summary>
    /// Media web service: media channel sessions of a media server (free channel, call on it,
    /// play, wait for call and voice events, consultation and transfer). The media channel engine
    /// behind it is not in this build and no controller gives it, so its operations
    /// are not implemented here; the service is hosted so that its address answers.
    /// </summary>
    public class TWS_MediaWebSvc : IMediaWebSvc
    {
        public TWS_MediaWebSvc()
        {
            CFactory.Init();
        }

        public string TWS_GetFreeChannelSessionId(string domainGuid, string applicationName) { throw new NotImplementedException(); }

        public string TWS_GetDeviceNumberToCall(string sessionId) { throw new NotImplementedException(); }

        public string[] TWS_GetMediaDeviceNumberListByDomain(string domainGuid) { throw new NotImplementedException(); }

        public int TWS_AcceptCallFrom(string sessionId, string callerNumber, string device) { throw new NotImplementedException(); }

        public int TWS_AnswerCallQueuedAndWaitForEstablished(string sessionId) { throw new NotImplementedException(); }

        public CGenericCCo TWS_QueryCCo(string sessionId) { throw new NotImplementedException(); }

        public ECCoState TWS_GetDeviceState(string sessionId) { throw new NotImplementedException(); }

        public int TWS_StartPlay(string sessionId, string path) { throw new NotImplementedException(); }

        public CGenericMediaDeviceEvent[] TWS_WaitForACallEvent(string sessionId, EConnectionState state, int timeout) { throw new NotImplementedException(); }

        public CGenericMediaDeviceEvent[] TWS_WaitForCallEvent(string sessionId, int timeout) { throw new NotImplementedException(); }

        public CGenericMediaDeviceEvent[] TWS_WaitForCallEventInternal(string sessionId, int timeout) { throw new NotImplementedException(); }

        public CGenericMediaDeviceEvent[] TWS_WaitForVoiceEvent(string sessionId, EGenericVoiceEvent voiceEvent, int timeout) { throw new NotImplementedException(); }

        public CGenericMediaDeviceEvent[] TWS_WaitForVoiceEventInternal(string sessionId, EGenericVoiceEvent voiceEvent, int timeout) { throw new NotImplementedException(); }

        public int TWS_ConsultationCallActiveAndWaitForDelivered(string sessionId, string number, int timeout) { throw new NotImplementedException(); }

        public int TWS_ConsultationCallActiveAndWaitForEstablished(string sessionId, string number, int timeout) { throw new NotImplementedException(); }

        public int TWS_ReconnectCallActiveAndWaitForEstablished(string sessionId, int timeout) { throw new NotImplementedException(); }

        public int TWS_TransferCallActive(string sessionId) { throw new NotImplementedException(); }

        public int TWS_ClearConnectionActive(string sessionId) { throw new NotImplementedException(); }
    }
}
