// Stand-in for the CSTA PDU types (namespace CSTAp3XMLEd3.PDUS) of the outside CSTA codec; not
// served. A PDU is a choice of one kind: IsX() tells whether X is the chosen kind; reading X of an
// empty PDU chooses it (as the generated setters do when a PDU is built).
using CSTAp3XMLEd3.Ed3;

namespace CSTAp3XMLEd3.PDUS
{
    public abstract class Choice
    {
        private object _chosen;
        protected T get<T>() where T : class, new()
        {
            if (_chosen == null)
                _chosen = new T();
            return _chosen as T;
        }
        protected void set(object value) { _chosen = value; }
        protected bool @is<T>() { return _chosen is T; }
        public object Chosen { get { return _chosen; } }
    }

    public class EventPDU : Choice
    {
        public DeliveredEvent DeliveredEvent { get { return get<DeliveredEvent>(); } set { set(value); } }
        public ConnectionClearedEvent ConnectionClearedEvent { get { return get<ConnectionClearedEvent>(); } set { set(value); } }
        public BackInServiceEvent BackInServiceEvent { get { return get<BackInServiceEvent>(); } set { set(value); } }
        public ServiceInitiatedEvent ServiceInitiatedEvent { get { return get<ServiceInitiatedEvent>(); } set { set(value); } }
        public OriginatedEvent OriginatedEvent { get { return get<OriginatedEvent>(); } set { set(value); } }
        public EstablishedEvent EstablishedEvent { get { return get<EstablishedEvent>(); } set { set(value); } }
        public CallClearedEvent CallClearedEvent { get { return get<CallClearedEvent>(); } set { set(value); } }
        public HeldEvent HeldEvent { get { return get<HeldEvent>(); } set { set(value); } }
        public ConferencedEvent ConferencedEvent { get { return get<ConferencedEvent>(); } set { set(value); } }
        public DivertedEvent DivertedEvent { get { return get<DivertedEvent>(); } set { set(value); } }
        public FailedEvent FailedEvent { get { return get<FailedEvent>(); } set { set(value); } }
        public OfferedEvent OfferedEvent { get { return get<OfferedEvent>(); } set { set(value); } }
        public OutOfServiceEvent OutOfServiceEvent { get { return get<OutOfServiceEvent>(); } set { set(value); } }
        public QueuedEvent QueuedEvent { get { return get<QueuedEvent>(); } set { set(value); } }
        public RetrievedEvent RetrievedEvent { get { return get<RetrievedEvent>(); } set { set(value); } }
        public TransferedEvent TransferedEvent { get { return get<TransferedEvent>(); } set { set(value); } }
        public ForwardingEvent ForwardingEvent { get { return get<ForwardingEvent>(); } set { set(value); } }

        public bool IsDeliveredEvent() { return @is<DeliveredEvent>(); }
        public bool IsConnectionClearedEvent() { return @is<ConnectionClearedEvent>(); }
        public bool IsBackInServiceEvent() { return @is<BackInServiceEvent>(); }
        public bool IsServiceInitiatedEvent() { return @is<ServiceInitiatedEvent>(); }
        public bool IsOriginatedEvent() { return @is<OriginatedEvent>(); }
        public bool IsEstablishedEvent() { return @is<EstablishedEvent>(); }
        public bool IsCallClearedEvent() { return @is<CallClearedEvent>(); }
        public bool IsHeldEvent() { return @is<HeldEvent>(); }
        public bool IsConferencedEvent() { return @is<ConferencedEvent>(); }
        public bool IsDivertedEvent() { return @is<DivertedEvent>(); }
        public bool IsFailedEvent() { return @is<FailedEvent>(); }
        public bool IsOfferedEvent() { return @is<OfferedEvent>(); }
        public bool IsOutOfServiceEvent() { return @is<OutOfServiceEvent>(); }
        public bool IsQueuedEvent() { return @is<QueuedEvent>(); }
        public bool IsRetrievedEvent() { return @is<RetrievedEvent>(); }
        public bool IsTransferedEvent() { return @is<TransferedEvent>(); }
        public bool IsForwardingEvent() { return @is<ForwardingEvent>(); }
    }

    /// <summary>Responses whose content the connector reads as text.</summary>
    public class TextResponse { public string Value; public static implicit operator string(TextResponse r) { return r?.Value; } }
    public class CSTAErrorCode : TextResponse { }
    public class MonitorStopResponse : TextResponse { }
    public class RequestSystemStatusResponse : TextResponse { }
    public class MakeCallResponse : TextResponse { }
    public class ConsultationCallResponse : TextResponse { }
    public class SetForwardingResponse : GetForwardingResponse { }

    public class ServiceResponsePDU : Choice
    {
        public CSTAErrorCode CSTAErrorCode { get { return get<CSTAErrorCode>(); } set { set(value); } }
        public MonitorStartResponse MonitorStartResponse { get { return get<MonitorStartResponse>(); } set { set(value); } }
        public MonitorStopResponse MonitorStopResponse { get { return get<MonitorStopResponse>(); } set { set(value); } }
        public RequestSystemStatusResponse RequestSystemStatusResponse { get { return get<RequestSystemStatusResponse>(); } set { set(value); } }
        public MakeCallResponse MakeCallResponse { get { return get<MakeCallResponse>(); } set { set(value); } }
        public ConsultationCallResponse ConsultationCallResponse { get { return get<ConsultationCallResponse>(); } set { set(value); } }
        public GetForwardingResponse GetForwardingResponse { get { return get<GetForwardingResponse>(); } set { set(value); } }
        public SetForwardingResponse SetForwardingResponse { get { return get<SetForwardingResponse>(); } set { set(value); } }

        public bool IsCSTAErrorCode() { return @is<CSTAErrorCode>(); }
        public bool IsMonitorStartResponse() { return @is<MonitorStartResponse>(); }
        public bool IsMonitorStopResponse() { return @is<MonitorStopResponse>(); }
        public bool IsRequestSystemStatusResponse() { return @is<RequestSystemStatusResponse>(); }
        public bool IsMakeCallResponse() { return @is<MakeCallResponse>(); }
        public bool IsConsultationCallResponse() { return @is<ConsultationCallResponse>(); }
        public bool IsGetForwardingResponse() { return @is<GetForwardingResponse>() && !@is<SetForwardingResponse>(); }
        public bool IsSetForwardingResponse() { return @is<SetForwardingResponse>(); }
    }

    public class PDU : Choice
    {
        public ServiceResponsePDU Response { get { return get<ServiceResponsePDU>(); } set { set(value); } }
        public EventPDU Event { get { return get<EventPDU>(); } set { set(value); } }
        public bool IsResponse() { return @is<ServiceResponsePDU>(); }
        public bool IsEvent() { return @is<EventPDU>(); }
    }
}
