// Stand-in for the CSTA phase III edition 3 types (namespace CSTAp3XMLEd3.Ed3) of the outside CSTA
// codec; not served. Identifiers and events with the members the SIP connector uses. Choices make
// their alternatives on first use, as the generated code's setters do.
using Daltatia.Asn1RT;

namespace CSTAp3XMLEd3.Ed3
{
    public class DeviceID : Asn1Type
    {
        public int TypeOfNumber;
        public string Number;
        public override string PrintableValue { get { return Number; } }
    }

    public class LocalDeviceID : DeviceID { }

    public class ConnectionIDSequence
    {
        public string CallID;
        public DeviceID DeviceID = new LocalDeviceID();
    }

    public class ConnectionIDChoice
    {
        public ConnectionIDSequence Sequence = new ConnectionIDSequence();
        public DeviceID DeviceID = new LocalDeviceID();
    }

    public class ConnectionID : Asn1Type
    {
        public ConnectionIDChoice Choice = new ConnectionIDChoice();
    }

    public class SubjectDeviceIDChoice { public DeviceID DeviceIdentifier = new DeviceID(); }
    public class SubjectDeviceID : Asn1Type { public SubjectDeviceIDChoice Choice = new SubjectDeviceIDChoice(); }

    public class CallingDeviceID : SubjectDeviceID { }
    public class CalledDeviceID : SubjectDeviceID { }

    public class NotKnown { public object Empty; }

    public class RedirectionDeviceIDChoice
    {
        private DeviceID _numberDialed;
        private NotKnown _notKnown;
        public DeviceID NumberDialed { get { return _numberDialed ?? (_numberDialed = new DeviceID()); } set { _numberDialed = value; } }
        public NotKnown NotKnown { get { return _notKnown ?? (_notKnown = new NotKnown()); } set { _notKnown = value; } }
        public bool IsNumberDialed() { return _numberDialed != null; }
        public bool IsNotKnown() { return _notKnown != null; }
    }

    public class RedirectionDeviceID : Asn1Type { public RedirectionDeviceIDChoice Choice = new RedirectionDeviceIDChoice(); }

    public class CSTAEvent : Asn1Type
    {
        public string MonitorCrossRefID;
        public int Cause;
        public int LocalConnectionInfo;
    }

    public class DeliveredEvent : CSTAEvent
    {
        public ConnectionID Connection = new ConnectionID();
        public SubjectDeviceID AlertingDevice = new SubjectDeviceID();
        public CallingDeviceID CallingDevice = new CallingDeviceID();
        public CalledDeviceID CalledDevice = new CalledDeviceID();
        public RedirectionDeviceID LastRedirectionDevice = new RedirectionDeviceID();
    }

    public class ConnectionClearedEvent : CSTAEvent
    {
        public ConnectionID DroppedConnection = new ConnectionID();
        public SubjectDeviceID ReleasingDevice = new SubjectDeviceID();
    }

    public class BackInServiceEvent : CSTAEvent { }
    public class ServiceInitiatedEvent : CSTAEvent { }
    public class OriginatedEvent : CSTAEvent { }
    public class EstablishedEvent : CSTAEvent { }
    public class CallClearedEvent : CSTAEvent { }
    public class HeldEvent : CSTAEvent { }
    public class ConferencedEvent : CSTAEvent { }
    public class DivertedEvent : CSTAEvent { }
    public class FailedEvent : CSTAEvent { }
    public class OfferedEvent : CSTAEvent { }
    public class OutOfServiceEvent : CSTAEvent { }
    public class QueuedEvent : CSTAEvent { }
    public class RetrievedEvent : CSTAEvent { }
    public class TransferedEvent : CSTAEvent { }
    public class ForwardingEvent : CSTAEvent { }

    public class ForwardListItem : Asn1Type
    {
        public bool ForwardStatus;
        public int ForwardingType;
        public DeviceID ForwardDN = new DeviceID();
    }

    public class ForwardListItemList : Asn1ConstructedOfType { }

    public class ForwardList : Asn1ConstructedType
    {
        public ForwardListItemList ForwardListItem_list = new ForwardListItemList();
        public override int Length { get { return ForwardListItem_list.Count; } }
    }

    public class GetForwardingResponse : Asn1Type
    {
        public ForwardList ForwardingList = new ForwardList();
    }

    public class MonitorStartResponse : Asn1Type
    {
        public string MonitorCrossRefID;
        public Asn1Type monitorCrossRefID() { return new Asn1PrintableValue(MonitorCrossRefID); }
    }
}
