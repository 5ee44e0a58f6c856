// Written by gen/popc_gen.py: do not edit by hand. Stand-in for the generated POPC v3 message classes
// (module MODULEPOPC) that the VTI connector (049) calls; tags are the component order.
using System;
using Daltatia.Asn1RT.Type;

namespace PopcV3.MODULEPOPC
{
    [Serializable] public class ActionChoice : Asn1EnumeratedType { }
    [Serializable] public class EncodingSubLawData : Asn1EnumeratedType { }
    [Serializable] public class FrameRateData : Asn1IntegerType { }
    [Serializable] public class TempoSec : Asn1IntegerType { }
    [Serializable] public class RemoteUserStatus : Asn1EnumeratedType { }
    [Serializable] public class CallStatus : Asn1EnumeratedType { }

    [Serializable]
    public class ActionChoiceSeqOf2 : Asn1SequenceOfType<ActionChoice>
    {
        [Serializable] public class _element_ : ActionChoice { }
        protected override ActionChoice CreateElement() { return new _element_(); }
    }
    [Serializable]
    public class ActionChoiceSeqOf3 : Asn1SequenceOfType<ActionChoice>
    {
        [Serializable] public class _element_ : ActionChoice { }
        protected override ActionChoice CreateElement() { return new _element_(); }
    }
    [Serializable]
    public class ActionChoiceSeqOf32 : Asn1SequenceOfType<ActionChoice>
    {
        [Serializable] public class _element_ : ActionChoice { }
        protected override ActionChoice CreateElement() { return new _element_(); }
    }
    [Serializable] public class NewMediaIPDataSeqOf4 : Asn1SequenceOfType<NewMediaIPData> { protected override NewMediaIPData CreateElement() { return new NewMediaIPData(); } }
    [Serializable] public class MediaIPDataSeqOf4 : Asn1SequenceOfType<MediaIPData> { protected override MediaIPData CreateElement() { return new MediaIPData(); } }
    [Serializable] public class EncodingParamsDataSeqOf4 : Asn1SequenceOfType<EncodingParamsData> { protected override EncodingParamsData CreateElement() { return new EncodingParamsData(); } }
    [Serializable] public class EncodingSubLawDataSeqOf4 : Asn1SequenceOfType<EncodingSubLawData> { protected override EncodingSubLawData CreateElement() { return new EncodingSubLawData(); } }
    [Serializable] public class FrameRateDataSeqOf4 : Asn1SequenceOfType<FrameRateData> { protected override FrameRateData CreateElement() { return new FrameRateData(); } }
    [Serializable] public class ServerFacilityList : Asn1SequenceOfType<ServerFacility> { protected override ServerFacility CreateElement() { return new ServerFacility(); } }

    [Serializable]
    public class ExternalNumber : Asn1SequenceType
    {
        public Asn1OctetStringType digits() { return Get<Asn1OctetStringType>(0); }
        public bool HasDigits() { return Has(0); }
        public byte[] Digits { get { var v = Peek<Asn1OctetStringType>(0); return v == null ? null : v.ByteArrayValue; } set { if (value == null) Put(0, null); else Get<Asn1OctetStringType>(0).SetValue(value); } }
        private static readonly Asn1Component[] components = {
            new Asn1Component("digits", 0, () => new Asn1OctetStringType()),
        };
        protected override Asn1Component[] Components { get { return components; } }
    }

    [Serializable]
    public class DirectoryNumber : Asn1ChoiceType
    {
        public Asn1OctetStringType internalNumber() { return Get<Asn1OctetStringType>(0); }
        public bool IsInternalNumber() { return Is(0); }
        public byte[] InternalNumber { get { var v = Peek<Asn1OctetStringType>(0); return v == null ? null : v.ByteArrayValue; } set { if (value == null) Put(0, null); else Get<Asn1OctetStringType>(0).SetValue(value); } }
        public ExternalNumber externalNumber() { return Get<ExternalNumber>(1); }
        public bool IsExternalNumber() { return Is(1); }
        public ExternalNumber ExternalNumber { get { return Peek<ExternalNumber>(1); } set { Put(1, value); } }
        private static readonly Asn1Component[] components = {
            new Asn1Component("internalNumber", 0, () => new Asn1OctetStringType()),
            new Asn1Component("externalNumber", 1, () => new ExternalNumber()),
        };
        protected override Asn1Component[] Components { get { return components; } }
    }

    [Serializable]
    public class CSSite : Asn1SequenceType
    {
        public Asn1IntegerType site() { return Get<Asn1IntegerType>(0); }
        public bool HasSite() { return Has(0); }
        public int? Site { get { var v = Peek<Asn1IntegerType>(0); return v == null ? (int?)null : v.IntValue; } set { if (value == null) Put(0, null); else Get<Asn1IntegerType>(0).SetValue(value.Value); } }
        public Asn1IntegerType cluster() { return Get<Asn1IntegerType>(1); }
        public bool HasCluster() { return Has(1); }
        public int? Cluster { get { var v = Peek<Asn1IntegerType>(1); return v == null ? (int?)null : v.IntValue; } set { if (value == null) Put(1, null); else Get<Asn1IntegerType>(1).SetValue(value.Value); } }
        private static readonly Asn1Component[] components = {
            new Asn1Component("site", 0, () => new Asn1IntegerType()),
            new Asn1Component("cluster", 1, () => new Asn1IntegerType()),
        };
        protected override Asn1Component[] Components { get { return components; } }
    }

    [Serializable]
    public class SignallingAddress : Asn1SequenceType
    {
        public CSSite site() { return Get<CSSite>(0); }
        public bool HasSite() { return Has(0); }
        public CSSite Site { get { return Peek<CSSite>(0); } set { Put(0, value); } }
        private static readonly Asn1Component[] components = {
            new Asn1Component("site", 0, () => new CSSite()),
        };
        protected override Asn1Component[] Components { get { return components; } }
    }

    [Serializable]
    public class Identity : Asn1SequenceType
    {
        public DirectoryNumber directoryNumber() { return Get<DirectoryNumber>(0); }
        public bool HasDirectoryNumber() { return Has(0); }
        public DirectoryNumber DirectoryNumber { get { return Peek<DirectoryNumber>(0); } set { Put(0, value); } }
        public Asn1IntegerType unlisted() { return Get<Asn1IntegerType>(1); }
        public bool HasUnlisted() { return Has(1); }
        public int? Unlisted { get { var v = Peek<Asn1IntegerType>(1); return v == null ? (int?)null : v.IntValue; } set { if (value == null) Put(1, null); else Get<Asn1IntegerType>(1).SetValue(value.Value); } }
        public Asn1OctetStringType sNameAscii() { return Get<Asn1OctetStringType>(2); }
        public bool HasSNameAscii() { return Has(2); }
        public byte[] SNameAscii { get { var v = Peek<Asn1OctetStringType>(2); return v == null ? null : v.ByteArrayValue; } set { if (value == null) Put(2, null); else Get<Asn1OctetStringType>(2).SetValue(value); } }
        public Asn1OctetStringType gNameAscii() { return Get<Asn1OctetStringType>(3); }
        public bool HasGNameAscii() { return Has(3); }
        public byte[] GNameAscii { get { var v = Peek<Asn1OctetStringType>(3); return v == null ? null : v.ByteArrayValue; } set { if (value == null) Put(3, null); else Get<Asn1OctetStringType>(3).SetValue(value); } }
        private static readonly Asn1Component[] components = {
            new Asn1Component("directoryNumber", 0, () => new DirectoryNumber()),
            new Asn1Component("unlisted", 1, () => new Asn1IntegerType()),
            new Asn1Component("sNameAscii", 2, () => new Asn1OctetStringType()),
            new Asn1Component("gNameAscii", 3, () => new Asn1OctetStringType()),
        };
        protected override Asn1Component[] Components { get { return components; } }
    }

    [Serializable]
    public class RemoteUser : Asn1SequenceType
    {
        public Identity identity() { return Get<Identity>(0); }
        public bool HasIdentity() { return Has(0); }
        public Identity Identity { get { return Peek<Identity>(0); } set { Put(0, value); } }
        public RemoteUserStatus status() { return Get<RemoteUserStatus>(1); }
        public bool HasStatus() { return Has(1); }
        public int? Status { get { var v = Peek<RemoteUserStatus>(1); return v == null ? (int?)null : v.IntValue; } set { if (value == null) Put(1, null); else Get<RemoteUserStatus>(1).SetValue(value.Value); } }
        public Asn1IntegerType type() { return Get<Asn1IntegerType>(2); }
        public bool HasType() { return Has(2); }
        public int Type_ { get { var v = Peek<Asn1IntegerType>(2); return v == null ? 0 : v.IntValue; } set { Get<Asn1IntegerType>(2).SetValue(value); } }
        private static readonly Asn1Component[] components = {
            new Asn1Component("identity", 0, () => new Identity()),
            new Asn1Component("status", 1, () => new RemoteUserStatus()),
            new Asn1Component("type", 2, () => new Asn1IntegerType()),
        };
        protected override Asn1Component[] Components { get { return components; } }
    }

    [Serializable]
    public class NumToolbox : Asn1SequenceType
    {
        public Asn1OctetStringType returnValue() { return Get<Asn1OctetStringType>(0); }
        public bool HasReturnValue() { return Has(0); }
        public byte[] ReturnValue { get { var v = Peek<Asn1OctetStringType>(0); return v == null ? null : v.ByteArrayValue; } set { if (value == null) Put(0, null); else Get<Asn1OctetStringType>(0).SetValue(value); } }
        public Asn1IntegerType dialNormal() { return Get<Asn1IntegerType>(1); }
        public bool HasDialNormal() { return Has(1); }
        public int? DialNormal { get { var v = Peek<Asn1IntegerType>(1); return v == null ? (int?)null : v.IntValue; } set { if (value == null) Put(1, null); else Get<Asn1IntegerType>(1).SetValue(value.Value); } }
        private static readonly Asn1Component[] components = {
            new Asn1Component("returnValue", 0, () => new Asn1OctetStringType()),
            new Asn1Component("dialNormal", 1, () => new Asn1IntegerType()),
        };
        protected override Asn1Component[] Components { get { return components; } }
    }

    [Serializable]
    public class ForwardParams : Asn1SequenceType
    {
        public _delayedForward delayedForward() { return Get<_delayedForward>(0); }
        public bool HasDelayedForward() { return Has(0); }
        public int? DelayedForward { get { var v = Peek<_delayedForward>(0); return v == null ? (int?)null : v.IntValue; } set { if (value == null) Put(0, null); else Get<_delayedForward>(0).SetValue(value.Value); } }
        [Serializable] public class _delayedForward : TempoSec { }
        private static readonly Asn1Component[] components = {
            new Asn1Component("delayedForward", 0, () => new _delayedForward()),
        };
        protected override Asn1Component[] Components { get { return components; } }
    }

    [Serializable]
    public class ForwardInfo : Asn1SequenceType
    {
        public DirectoryNumber forwardNumber() { return Get<DirectoryNumber>(0); }
        public bool HasForwardNumber() { return Has(0); }
        public DirectoryNumber ForwardNumber { get { return Peek<DirectoryNumber>(0); } set { Put(0, value); } }
        public Asn1EnumeratedType forwardMode() { return Get<Asn1EnumeratedType>(1); }
        public bool HasForwardMode() { return Has(1); }
        public int? ForwardMode { get { var v = Peek<Asn1EnumeratedType>(1); return v == null ? (int?)null : v.IntValue; } set { if (value == null) Put(1, null); else Get<Asn1EnumeratedType>(1).SetValue(value.Value); } }
        public _forwardParams forwardParams() { return Get<_forwardParams>(2); }
        public bool HasForwardParams() { return Has(2); }
        public _forwardParams ForwardParams { get { return Peek<_forwardParams>(2); } set { Put(2, value); } }
        [Serializable] public class _forwardParams : ForwardParams { }
        private static readonly Asn1Component[] components = {
            new Asn1Component("forwardNumber", 0, () => new DirectoryNumber()),
            new Asn1Component("forwardMode", 1, () => new Asn1EnumeratedType()),
            new Asn1Component("forwardParams", 2, () => new _forwardParams()),
        };
        protected override Asn1Component[] Components { get { return components; } }
    }

    [Serializable]
    public class ActionCallList : Asn1SequenceType
    {
        public ActionChoiceSeqOf32 action_FacTel() { return Get<ActionChoiceSeqOf32>(0); }
        public bool HasAction_FacTel() { return Has(0); }
        public ActionChoiceSeqOf32 Action_FacTel { get { return Peek<ActionChoiceSeqOf32>(0); } set { Put(0, value); } }
        public ActionChoiceSeqOf3 action_SpecialKeys() { return Get<ActionChoiceSeqOf3>(1); }
        public bool HasAction_SpecialKeys() { return Has(1); }
        public ActionChoiceSeqOf3 Action_SpecialKeys { get { return Peek<ActionChoiceSeqOf3>(1); } set { Put(1, value); } }
        public Asn1OctetStringType action_SendDTMF() { return Get<Asn1OctetStringType>(2); }
        public bool HasAction_SendDTMF() { return Has(2); }
        public byte[] Action_SendDTMF { get { var v = Peek<Asn1OctetStringType>(2); return v == null ? null : v.ByteArrayValue; } set { if (value == null) Put(2, null); else Get<Asn1OctetStringType>(2).SetValue(value); } }
        private static readonly Asn1Component[] components = {
            new Asn1Component("action_FacTel", 0, () => new ActionChoiceSeqOf32()),
            new Asn1Component("action_SpecialKeys", 1, () => new ActionChoiceSeqOf3()),
            new Asn1Component("action_SendDTMF", 2, () => new Asn1OctetStringType()),
        };
        protected override Asn1Component[] Components { get { return components; } }
    }

    [Serializable]
    public class ActionNumList : Asn1SequenceType
    {
        public NumToolbox action_MakeCall() { return Get<NumToolbox>(0); }
        public bool HasAction_MakeCall() { return Has(0); }
        public NumToolbox Action_MakeCall { get { return Peek<NumToolbox>(0); } set { Put(0, value); } }
        public NumToolbox action_MakeConsultCall() { return Get<NumToolbox>(1); }
        public bool HasAction_MakeConsultCall() { return Has(1); }
        public NumToolbox Action_MakeConsultCall { get { return Peek<NumToolbox>(1); } set { Put(1, value); } }
        public NumToolbox action_Redirect() { return Get<NumToolbox>(2); }
        public bool HasAction_Redirect() { return Has(2); }
        public NumToolbox Action_Redirect { get { return Peek<NumToolbox>(2); } set { Put(2, value); } }
        public NumToolbox action_Pickup() { return Get<NumToolbox>(3); }
        public bool HasAction_Pickup() { return Has(3); }
        public NumToolbox Action_Pickup { get { return Peek<NumToolbox>(3); } set { Put(3, value); } }
        public NumToolbox action_BlindTransfer() { return Get<NumToolbox>(4); }
        public bool HasAction_BlindTransfer() { return Has(4); }
        public NumToolbox Action_BlindTransfer { get { return Peek<NumToolbox>(4); } set { Put(4, value); } }
        public _action_Forward action_Forward() { return Get<_action_Forward>(5); }
        public bool HasAction_Forward() { return Has(5); }
        public _action_Forward Action_Forward { get { return Peek<_action_Forward>(5); } set { Put(5, value); } }
        [Serializable] public class _action_Forward : ForwardInfo { }
        private static readonly Asn1Component[] components = {
            new Asn1Component("action_MakeCall", 0, () => new NumToolbox()),
            new Asn1Component("action_MakeConsultCall", 1, () => new NumToolbox()),
            new Asn1Component("action_Redirect", 2, () => new NumToolbox()),
            new Asn1Component("action_Pickup", 3, () => new NumToolbox()),
            new Asn1Component("action_BlindTransfer", 4, () => new NumToolbox()),
            new Asn1Component("action_Forward", 5, () => new _action_Forward()),
        };
        protected override Asn1Component[] Components { get { return components; } }
    }

    [Serializable]
    public class Call : Asn1SequenceType
    {
        public CallStatus status() { return Get<CallStatus>(0); }
        public bool HasStatus() { return Has(0); }
        public int? Status { get { var v = Peek<CallStatus>(0); return v == null ? (int?)null : v.IntValue; } set { if (value == null) Put(0, null); else Get<CallStatus>(0).SetValue(value.Value); } }
        public RemoteUser remoteUser() { return Get<RemoteUser>(1); }
        public bool HasRemoteUser() { return Has(1); }
        public RemoteUser RemoteUser { get { return Peek<RemoteUser>(1); } set { Put(1, value); } }
        public RemoteUser remoteUser2() { return Get<RemoteUser>(2); }
        public bool HasRemoteUser2() { return Has(2); }
        public RemoteUser RemoteUser2 { get { return Peek<RemoteUser>(2); } set { Put(2, value); } }
        public ActionCallList actionCallList() { return Get<ActionCallList>(3); }
        public bool HasActionCallList() { return Has(3); }
        public ActionCallList ActionCallList { get { return Peek<ActionCallList>(3); } set { Put(3, value); } }
        private static readonly Asn1Component[] components = {
            new Asn1Component("status", 0, () => new CallStatus()),
            new Asn1Component("remoteUser", 1, () => new RemoteUser()),
            new Asn1Component("remoteUser2", 2, () => new RemoteUser()),
            new Asn1Component("actionCallList", 3, () => new ActionCallList()),
        };
        protected override Asn1Component[] Components { get { return components; } }
    }

    [Serializable]
    public class Num : Asn1SequenceType
    {
        public ActionNumList actionNumList() { return Get<ActionNumList>(0); }
        public bool HasActionNumList() { return Has(0); }
        public ActionNumList ActionNumList { get { return Peek<ActionNumList>(0); } set { Put(0, value); } }
        private static readonly Asn1Component[] components = {
            new Asn1Component("actionNumList", 0, () => new ActionNumList()),
        };
        protected override Asn1Component[] Components { get { return components; } }
    }

    [Serializable]
    public class Com : Asn1ChoiceType
    {
        public Call comCall() { return Get<Call>(0); }
        public bool IsComCall() { return Is(0); }
        public Call ComCall { get { return Peek<Call>(0); } set { Put(0, value); } }
        public Num comNum() { return Get<Num>(1); }
        public bool IsComNum() { return Is(1); }
        public Num ComNum { get { return Peek<Num>(1); } set { Put(1, value); } }
        private static readonly Asn1Component[] components = {
            new Asn1Component("comCall", 0, () => new Call()),
            new Asn1Component("comNum", 1, () => new Num()),
        };
        protected override Asn1Component[] Components { get { return components; } }
    }

    [Serializable]
    public class PreTelComArgument : Asn1SequenceType
    {
        public DirectoryNumber directoryNumber() { return Get<DirectoryNumber>(0); }
        public bool HasDirectoryNumber() { return Has(0); }
        public DirectoryNumber DirectoryNumber { get { return Peek<DirectoryNumber>(0); } set { Put(0, value); } }
        public Asn1EnumeratedType telComType() { return Get<Asn1EnumeratedType>(1); }
        public bool HasTelComType() { return Has(1); }
        public int? TelComType { get { var v = Peek<Asn1EnumeratedType>(1); return v == null ? (int?)null : v.IntValue; } set { if (value == null) Put(1, null); else Get<Asn1EnumeratedType>(1).SetValue(value.Value); } }
        public Com com1() { return Get<Com>(2); }
        public bool HasCom1() { return Has(2); }
        public Com Com1 { get { return Peek<Com>(2); } set { Put(2, value); } }
        public ActionChoiceSeqOf2 actionCCO() { return Get<ActionChoiceSeqOf2>(3); }
        public bool HasActionCCO() { return Has(3); }
        public ActionChoiceSeqOf2 ActionCCO { get { return Peek<ActionChoiceSeqOf2>(3); } set { Put(3, value); } }
        private static readonly Asn1Component[] components = {
            new Asn1Component("directoryNumber", 0, () => new DirectoryNumber()),
            new Asn1Component("telComType", 1, () => new Asn1EnumeratedType()),
            new Asn1Component("com1", 2, () => new Com()),
            new Asn1Component("actionCCO", 3, () => new ActionChoiceSeqOf2()),
        };
        protected override Asn1Component[] Components { get { return components; } }
    }

    [Serializable]
    public class TelComArgument : Asn1SequenceType
    {
        public Asn1EnumeratedType telComType() { return Get<Asn1EnumeratedType>(0); }
        public bool HasTelComType() { return Has(0); }
        public int? TelComType { get { var v = Peek<Asn1EnumeratedType>(0); return v == null ? (int?)null : v.IntValue; } set { if (value == null) Put(0, null); else Get<Asn1EnumeratedType>(0).SetValue(value.Value); } }
        public Asn1EnumeratedType telComStatus() { return Get<Asn1EnumeratedType>(1); }
        public bool HasTelComStatus() { return Has(1); }
        public int? TelComStatus { get { var v = Peek<Asn1EnumeratedType>(1); return v == null ? (int?)null : v.IntValue; } set { if (value == null) Put(1, null); else Get<Asn1EnumeratedType>(1).SetValue(value.Value); } }
        public Asn1IntegerType refCCO() { return Get<Asn1IntegerType>(2); }
        public bool HasRefCCO() { return Has(2); }
        public int? RefCCO { get { var v = Peek<Asn1IntegerType>(2); return v == null ? (int?)null : v.IntValue; } set { if (value == null) Put(2, null); else Get<Asn1IntegerType>(2).SetValue(value.Value); } }
        public DirectoryNumber mainDirectoryNumber() { return Get<DirectoryNumber>(3); }
        public bool HasMainDirectoryNumber() { return Has(3); }
        public DirectoryNumber MainDirectoryNumber { get { return Peek<DirectoryNumber>(3); } set { Put(3, value); } }
        public DirectoryNumber directoryNumber() { return Get<DirectoryNumber>(4); }
        public bool HasDirectoryNumber() { return Has(4); }
        public DirectoryNumber DirectoryNumber { get { return Peek<DirectoryNumber>(4); } set { Put(4, value); } }
        public Com com1() { return Get<Com>(5); }
        public bool HasCom1() { return Has(5); }
        public Com Com1 { get { return Peek<Com>(5); } set { Put(5, value); } }
        public Com com2() { return Get<Com>(6); }
        public bool HasCom2() { return Has(6); }
        public Com Com2 { get { return Peek<Com>(6); } set { Put(6, value); } }
        private static readonly Asn1Component[] components = {
            new Asn1Component("telComType", 0, () => new Asn1EnumeratedType()),
            new Asn1Component("telComStatus", 1, () => new Asn1EnumeratedType()),
            new Asn1Component("refCCO", 2, () => new Asn1IntegerType()),
            new Asn1Component("mainDirectoryNumber", 3, () => new DirectoryNumber()),
            new Asn1Component("directoryNumber", 4, () => new DirectoryNumber()),
            new Asn1Component("com1", 5, () => new Com()),
            new Asn1Component("com2", 6, () => new Com()),
        };
        protected override Asn1Component[] Components { get { return components; } }
    }

    [Serializable]
    public class SupervisionParams : Asn1SequenceType
    {
        public Asn1EnumeratedType mode() { return Get<Asn1EnumeratedType>(0); }
        public bool HasMode() { return Has(0); }
        public int? Mode { get { var v = Peek<Asn1EnumeratedType>(0); return v == null ? (int?)null : v.IntValue; } set { if (value == null) Put(0, null); else Get<Asn1EnumeratedType>(0).SetValue(value.Value); } }
        private static readonly Asn1Component[] components = {
            new Asn1Component("mode", 0, () => new Asn1EnumeratedType()),
        };
        protected override Asn1Component[] Components { get { return components; } }
    }

    [Serializable]
    public class RtpPayload : Asn1SequenceType
    {
        public Asn1EnumeratedType rtpPayloadHandling() { return Get<Asn1EnumeratedType>(0); }
        public bool HasRtpPayloadHandling() { return Has(0); }
        public int? RtpPayloadHandling { get { var v = Peek<Asn1EnumeratedType>(0); return v == null ? (int?)null : v.IntValue; } set { if (value == null) Put(0, null); else Get<Asn1EnumeratedType>(0).SetValue(value.Value); } }
        private static readonly Asn1Component[] components = {
            new Asn1Component("rtpPayloadHandling", 0, () => new Asn1EnumeratedType()),
        };
        protected override Asn1Component[] Components { get { return components; } }
    }

    [Serializable]
    public class VariousParameters : Asn1SequenceType
    {
        public SupervisionParams supervisionParams() { return Get<SupervisionParams>(0); }
        public bool HasSupervisionParams() { return Has(0); }
        public SupervisionParams SupervisionParams { get { return Get<SupervisionParams>(0); } set { Put(0, value); } }
        public RtpPayload rtpPayloadDTMF() { return Get<RtpPayload>(1); }
        public bool HasRtpPayloadDTMF() { return Has(1); }
        public RtpPayload RtpPayloadDTMF { get { return Get<RtpPayload>(1); } set { Put(1, value); } }
        private static readonly Asn1Component[] components = {
            new Asn1Component("supervisionParams", 0, () => new SupervisionParams()),
            new Asn1Component("rtpPayloadDTMF", 1, () => new RtpPayload()),
        };
        protected override Asn1Component[] Components { get { return components; } }
    }

    [Serializable]
    public class EncodingParamsData : Asn1SequenceType
    {
        public Asn1EnumeratedType encodingLawType() { return Get<Asn1EnumeratedType>(0); }
        public bool HasEncodingLawType() { return Has(0); }
        public int? EncodingLawType { get { var v = Peek<Asn1EnumeratedType>(0); return v == null ? (int?)null : v.IntValue; } set { if (value == null) Put(0, null); else Get<Asn1EnumeratedType>(0).SetValue(value.Value); } }
        public Asn1EnumeratedType encodingLawMode() { return Get<Asn1EnumeratedType>(1); }
        public bool HasEncodingLawMode() { return Has(1); }
        public int? EncodingLawMode { get { var v = Peek<Asn1EnumeratedType>(1); return v == null ? (int?)null : v.IntValue; } set { if (value == null) Put(1, null); else Get<Asn1EnumeratedType>(1).SetValue(value.Value); } }
        public Asn1EnumeratedType encodingLaw() { return Get<Asn1EnumeratedType>(2); }
        public bool HasEncodingLaw() { return Has(2); }
        public int? EncodingLaw { get { var v = Peek<Asn1EnumeratedType>(2); return v == null ? (int?)null : v.IntValue; } set { if (value == null) Put(2, null); else Get<Asn1EnumeratedType>(2).SetValue(value.Value); } }
        public EncodingSubLawDataSeqOf4 encodingSubLaw() { return Get<EncodingSubLawDataSeqOf4>(3); }
        public bool HasEncodingSubLaw() { return Has(3); }
        public EncodingSubLawDataSeqOf4 EncodingSubLaw { get { return Peek<EncodingSubLawDataSeqOf4>(3); } set { Put(3, value); } }
        public Asn1BitStringType flags() { return Get<Asn1BitStringType>(4); }
        public bool HasFlags() { return Has(4); }
        public Asn1BitStringType Flags { get { return Peek<Asn1BitStringType>(4); } set { Put(4, value); } }
        public FrameRateDataSeqOf4 frameRate() { return Get<FrameRateDataSeqOf4>(5); }
        public bool HasFrameRate() { return Has(5); }
        public FrameRateDataSeqOf4 FrameRate { get { return Peek<FrameRateDataSeqOf4>(5); } set { Put(5, value); } }
        private static readonly Asn1Component[] components = {
            new Asn1Component("encodingLawType", 0, () => new Asn1EnumeratedType()),
            new Asn1Component("encodingLawMode", 1, () => new Asn1EnumeratedType()),
            new Asn1Component("encodingLaw", 2, () => new Asn1EnumeratedType()),
            new Asn1Component("encodingSubLaw", 3, () => new EncodingSubLawDataSeqOf4()),
            new Asn1Component("flags", 4, () => new Asn1BitStringType()),
            new Asn1Component("frameRate", 5, () => new FrameRateDataSeqOf4()),
        };
        protected override Asn1Component[] Components { get { return components; } }
    }

    [Serializable]
    public class NewMediaIPData : Asn1SequenceType
    {
        public Asn1OctetStringType distantNetwork() { return Get<Asn1OctetStringType>(0); }
        public bool HasDistantNetwork() { return Has(0); }
        public byte[] DistantNetwork { get { var v = Peek<Asn1OctetStringType>(0); return v == null ? null : v.ByteArrayValue; } set { if (value == null) Put(0, null); else Get<Asn1OctetStringType>(0).SetValue(value); } }
        public Asn1IntegerType distantRTPTsapId() { return Get<Asn1IntegerType>(1); }
        public bool HasDistantRTPTsapId() { return Has(1); }
        public int? DistantRTPTsapId { get { var v = Peek<Asn1IntegerType>(1); return v == null ? (int?)null : v.IntValue; } set { if (value == null) Put(1, null); else Get<Asn1IntegerType>(1).SetValue(value.Value); } }
        public Asn1IntegerType distantRTCPTsapId() { return Get<Asn1IntegerType>(2); }
        public bool HasDistantRTCPTsapId() { return Has(2); }
        public int? DistantRTCPTsapId { get { var v = Peek<Asn1IntegerType>(2); return v == null ? (int?)null : v.IntValue; } set { if (value == null) Put(2, null); else Get<Asn1IntegerType>(2).SetValue(value.Value); } }
        public EncodingParamsDataSeqOf4 encodingParams() { return Get<EncodingParamsDataSeqOf4>(3); }
        public bool HasEncodingParams() { return Has(3); }
        public EncodingParamsDataSeqOf4 EncodingParams { get { return Peek<EncodingParamsDataSeqOf4>(3); } set { Put(3, value); } }
        private static readonly Asn1Component[] components = {
            new Asn1Component("distantNetwork", 0, () => new Asn1OctetStringType()),
            new Asn1Component("distantRTPTsapId", 1, () => new Asn1IntegerType()),
            new Asn1Component("distantRTCPTsapId", 2, () => new Asn1IntegerType()),
            new Asn1Component("encodingParams", 3, () => new EncodingParamsDataSeqOf4()),
        };
        protected override Asn1Component[] Components { get { return components; } }
    }

    [Serializable]
    public class MediaIPData : Asn1SequenceType
    {
        public Asn1OctetStringType distantNetwork() { return Get<Asn1OctetStringType>(0); }
        public bool HasDistantNetwork() { return Has(0); }
        public byte[] DistantNetwork { get { var v = Peek<Asn1OctetStringType>(0); return v == null ? null : v.ByteArrayValue; } set { if (value == null) Put(0, null); else Get<Asn1OctetStringType>(0).SetValue(value); } }
        public Asn1IntegerType distantRTPTsapId() { return Get<Asn1IntegerType>(1); }
        public bool HasDistantRTPTsapId() { return Has(1); }
        public int? DistantRTPTsapId { get { var v = Peek<Asn1IntegerType>(1); return v == null ? (int?)null : v.IntValue; } set { if (value == null) Put(1, null); else Get<Asn1IntegerType>(1).SetValue(value.Value); } }
        public Asn1IntegerType distantRTCPTsapId() { return Get<Asn1IntegerType>(2); }
        public bool HasDistantRTCPTsapId() { return Has(2); }
        public int? DistantRTCPTsapId { get { var v = Peek<Asn1IntegerType>(2); return v == null ? (int?)null : v.IntValue; } set { if (value == null) Put(2, null); else Get<Asn1IntegerType>(2).SetValue(value.Value); } }
        public Asn1IntegerType codageType() { return Get<Asn1IntegerType>(3); }
        public bool HasCodageType() { return Has(3); }
        public int? CodageType { get { var v = Peek<Asn1IntegerType>(3); return v == null ? (int?)null : v.IntValue; } set { if (value == null) Put(3, null); else Get<Asn1IntegerType>(3).SetValue(value.Value); } }
        public Asn1IntegerType framesNumber() { return Get<Asn1IntegerType>(4); }
        public bool HasFramesNumber() { return Has(4); }
        public int? FramesNumber { get { var v = Peek<Asn1IntegerType>(4); return v == null ? (int?)null : v.IntValue; } set { if (value == null) Put(4, null); else Get<Asn1IntegerType>(4).SetValue(value.Value); } }
        private static readonly Asn1Component[] components = {
            new Asn1Component("distantNetwork", 0, () => new Asn1OctetStringType()),
            new Asn1Component("distantRTPTsapId", 1, () => new Asn1IntegerType()),
            new Asn1Component("distantRTCPTsapId", 2, () => new Asn1IntegerType()),
            new Asn1Component("codageType", 3, () => new Asn1IntegerType()),
            new Asn1Component("framesNumber", 4, () => new Asn1IntegerType()),
        };
        protected override Asn1Component[] Components { get { return components; } }
    }

    [Serializable]
    public class MonitoringData : Asn1SequenceType
    {
        public Asn1IntegerType monitoredSet() { return Get<Asn1IntegerType>(0); }
        public bool HasMonitoredSet() { return Has(0); }
        public int? MonitoredSet { get { var v = Peek<Asn1IntegerType>(0); return v == null ? (int?)null : v.IntValue; } set { if (value == null) Put(0, null); else Get<Asn1IntegerType>(0).SetValue(value.Value); } }
        private static readonly Asn1Component[] components = {
            new Asn1Component("monitoredSet", 0, () => new Asn1IntegerType()),
        };
        protected override Asn1Component[] Components { get { return components; } }
    }

    [Serializable]
    public class SupplementaryDatas : Asn1SequenceType
    {
        public DirectoryNumber vmNumber() { return Get<DirectoryNumber>(0); }
        public bool HasVmNumber() { return Has(0); }
        public DirectoryNumber VmNumber { get { return Peek<DirectoryNumber>(0); } set { Put(0, value); } }
        public MonitoringData monitoringData() { return Get<MonitoringData>(1); }
        public bool HasMonitoringData() { return Has(1); }
        public MonitoringData MonitoringData { get { return Peek<MonitoringData>(1); } set { Put(1, value); } }
        private static readonly Asn1Component[] components = {
            new Asn1Component("vmNumber", 0, () => new DirectoryNumber()),
            new Asn1Component("monitoringData", 1, () => new MonitoringData()),
        };
        protected override Asn1Component[] Components { get { return components; } }
    }

    [Serializable]
    public class ServiceCxArgument : Asn1SequenceType
    {
        public Asn1IntegerType versionNumber() { return Get<Asn1IntegerType>(0); }
        public bool HasVersionNumber() { return Has(0); }
        public int? VersionNumber { get { var v = Peek<Asn1IntegerType>(0); return v == null ? (int?)null : v.IntValue; } set { if (value == null) Put(0, null); else Get<Asn1IntegerType>(0).SetValue(value.Value); } }
        public DirectoryNumber directoryNumber() { return Get<DirectoryNumber>(1); }
        public bool HasDirectoryNumber() { return Has(1); }
        public DirectoryNumber DirectoryNumber { get { return Get<DirectoryNumber>(1); } set { Put(1, value); } }
        public Asn1OctetStringType password() { return Get<Asn1OctetStringType>(2); }
        public bool HasPassword() { return Has(2); }
        public byte[] Password { get { var v = Peek<Asn1OctetStringType>(2); return v == null ? null : v.ByteArrayValue; } set { if (value == null) Put(2, null); else Get<Asn1OctetStringType>(2).SetValue(value); } }
        public VariousParameters variousParameters() { return Get<VariousParameters>(3); }
        public bool HasVariousParameters() { return Has(3); }
        public VariousParameters VariousParameters { get { return Peek<VariousParameters>(3); } set { Put(3, value); } }
        public NewMediaIPDataSeqOf4 newMediaIP() { return Get<NewMediaIPDataSeqOf4>(4); }
        public bool HasNewMediaIP() { return Has(4); }
        public NewMediaIPDataSeqOf4 NewMediaIP { get { return Peek<NewMediaIPDataSeqOf4>(4); } set { Put(4, value); } }
        public MediaIPDataSeqOf4 mediaIP() { return Get<MediaIPDataSeqOf4>(5); }
        public bool HasMediaIP() { return Has(5); }
        public MediaIPDataSeqOf4 MediaIP { get { return Peek<MediaIPDataSeqOf4>(5); } set { Put(5, value); } }
        public SignallingAddress signallingAddress() { return Get<SignallingAddress>(6); }
        public bool HasSignallingAddress() { return Has(6); }
        public SignallingAddress SignallingAddress { get { return Peek<SignallingAddress>(6); } set { Put(6, value); } }
        public SupplementaryDatas supplementaryDatas() { return Get<SupplementaryDatas>(7); }
        public bool HasSupplementaryDatas() { return Has(7); }
        public SupplementaryDatas SupplementaryDatas { get { return Peek<SupplementaryDatas>(7); } set { Put(7, value); } }
        private static readonly Asn1Component[] components = {
            new Asn1Component("versionNumber", 0, () => new Asn1IntegerType()),
            new Asn1Component("directoryNumber", 1, () => new DirectoryNumber()),
            new Asn1Component("password", 2, () => new Asn1OctetStringType()),
            new Asn1Component("variousParameters", 3, () => new VariousParameters()),
            new Asn1Component("newMediaIP", 4, () => new NewMediaIPDataSeqOf4()),
            new Asn1Component("mediaIP", 5, () => new MediaIPDataSeqOf4()),
            new Asn1Component("signallingAddress", 6, () => new SignallingAddress()),
            new Asn1Component("supplementaryDatas", 7, () => new SupplementaryDatas()),
        };
        protected override Asn1Component[] Components { get { return components; } }
    }

    [Serializable]
    public class ServiceLibArgument : Asn1SequenceType
    {
        public DirectoryNumber mainDirectoryNumber() { return Get<DirectoryNumber>(0); }
        public bool HasMainDirectoryNumber() { return Has(0); }
        public DirectoryNumber MainDirectoryNumber { get { return Peek<DirectoryNumber>(0); } set { Put(0, value); } }
        public DirectoryNumber directoryNumber() { return Get<DirectoryNumber>(1); }
        public bool HasDirectoryNumber() { return Has(1); }
        public DirectoryNumber DirectoryNumber { get { return Peek<DirectoryNumber>(1); } set { Put(1, value); } }
        public Asn1EnumeratedType serviceLibStatus() { return Get<Asn1EnumeratedType>(2); }
        public bool HasServiceLibStatus() { return Has(2); }
        public int? ServiceLibStatus { get { var v = Peek<Asn1EnumeratedType>(2); return v == null ? (int?)null : v.IntValue; } set { if (value == null) Put(2, null); else Get<Asn1EnumeratedType>(2).SetValue(value.Value); } }
        private static readonly Asn1Component[] components = {
            new Asn1Component("mainDirectoryNumber", 0, () => new DirectoryNumber()),
            new Asn1Component("directoryNumber", 1, () => new DirectoryNumber()),
            new Asn1Component("serviceLibStatus", 2, () => new Asn1EnumeratedType()),
        };
        protected override Asn1Component[] Components { get { return components; } }
    }

    [Serializable]
    public class ServiceMsg : Asn1ChoiceType
    {
        public CSSite siteOutofService() { return Get<CSSite>(0); }
        public bool IsSiteOutofService() { return Is(0); }
        public CSSite SiteOutofService { get { return Peek<CSSite>(0); } set { Put(0, value); } }
        public CSSite siteInService() { return Get<CSSite>(1); }
        public bool IsSiteInService() { return Is(1); }
        public CSSite SiteInService { get { return Peek<CSSite>(1); } set { Put(1, value); } }
        private static readonly Asn1Component[] components = {
            new Asn1Component("siteOutofService", 0, () => new CSSite()),
            new Asn1Component("siteInService", 1, () => new CSSite()),
        };
        protected override Asn1Component[] Components { get { return components; } }
    }

    [Serializable]
    public class ServiceAuditArgument : Asn1SequenceType
    {
        public Asn1IntegerType auditValue() { return Get<Asn1IntegerType>(0); }
        public bool HasAuditValue() { return Has(0); }
        public int? AuditValue { get { var v = Peek<Asn1IntegerType>(0); return v == null ? (int?)null : v.IntValue; } set { if (value == null) Put(0, null); else Get<Asn1IntegerType>(0).SetValue(value.Value); } }
        public DirectoryNumber directoryNumber() { return Get<DirectoryNumber>(1); }
        public bool HasDirectoryNumber() { return Has(1); }
        public DirectoryNumber DirectoryNumber { get { return Peek<DirectoryNumber>(1); } set { Put(1, value); } }
        public ServiceMsg serviceMsg() { return Get<ServiceMsg>(2); }
        public bool HasServiceMsg() { return Has(2); }
        public ServiceMsg ServiceMsg { get { return Peek<ServiceMsg>(2); } set { Put(2, value); } }
        private static readonly Asn1Component[] components = {
            new Asn1Component("auditValue", 0, () => new Asn1IntegerType()),
            new Asn1Component("directoryNumber", 1, () => new DirectoryNumber()),
            new Asn1Component("serviceMsg", 2, () => new ServiceMsg()),
        };
        protected override Asn1Component[] Components { get { return components; } }
    }

    [Serializable]
    public class MWIInfo : Asn1SequenceType
    {
        public DirectoryNumber controllingUserNr() { return Get<DirectoryNumber>(0); }
        public bool HasControllingUserNr() { return Has(0); }
        public DirectoryNumber ControllingUserNr { get { return Peek<DirectoryNumber>(0); } set { Put(0, value); } }
        public Asn1IntegerType numberOfMessages() { return Get<Asn1IntegerType>(1); }
        public bool HasNumberOfMessages() { return Has(1); }
        public int? NumberOfMessages { get { var v = Peek<Asn1IntegerType>(1); return v == null ? (int?)null : v.IntValue; } set { if (value == null) Put(1, null); else Get<Asn1IntegerType>(1).SetValue(value.Value); } }
        private static readonly Asn1Component[] components = {
            new Asn1Component("controllingUserNr", 0, () => new DirectoryNumber()),
            new Asn1Component("numberOfMessages", 1, () => new Asn1IntegerType()),
        };
        protected override Asn1Component[] Components { get { return components; } }
    }

    [Serializable]
    public class GroupInfo : Asn1SequenceType
    {
        public Asn1EnumeratedType groupStatus() { return Get<Asn1EnumeratedType>(0); }
        public bool HasGroupStatus() { return Has(0); }
        public int? GroupStatus { get { var v = Peek<Asn1EnumeratedType>(0); return v == null ? (int?)null : v.IntValue; } set { if (value == null) Put(0, null); else Get<Asn1EnumeratedType>(0).SetValue(value.Value); } }
        private static readonly Asn1Component[] components = {
            new Asn1Component("groupStatus", 0, () => new Asn1EnumeratedType()),
        };
        protected override Asn1Component[] Components { get { return components; } }
    }

    [Serializable]
    public class Facility : Asn1SequenceType
    {
        public MWIInfo mWIInfo() { return Get<MWIInfo>(0); }
        public bool HasMWIInfo() { return Has(0); }
        public MWIInfo MWIInfo { get { return Peek<MWIInfo>(0); } set { Put(0, value); } }
        public ForwardInfo forwardInfo() { return Get<ForwardInfo>(1); }
        public bool HasForwardInfo() { return Has(1); }
        public ForwardInfo ForwardInfo { get { return Peek<ForwardInfo>(1); } set { Put(1, value); } }
        public GroupInfo groupInfo() { return Get<GroupInfo>(2); }
        public bool HasGroupInfo() { return Has(2); }
        public GroupInfo GroupInfo { get { return Peek<GroupInfo>(2); } set { Put(2, value); } }
        private static readonly Asn1Component[] components = {
            new Asn1Component("mWIInfo", 0, () => new MWIInfo()),
            new Asn1Component("forwardInfo", 1, () => new ForwardInfo()),
            new Asn1Component("groupInfo", 2, () => new GroupInfo()),
        };
        protected override Asn1Component[] Components { get { return components; } }
    }

    [Serializable]
    public class ServerFacility : Asn1SequenceType
    {
        public Facility facility() { return Get<Facility>(0); }
        public bool HasFacility() { return Has(0); }
        public Facility Facility { get { return Peek<Facility>(0); } set { Put(0, value); } }
        private static readonly Asn1Component[] components = {
            new Asn1Component("facility", 0, () => new Facility()),
        };
        protected override Asn1Component[] Components { get { return components; } }
    }

    [Serializable]
    public class ServerArgument : Asn1SequenceType
    {
        public DirectoryNumber directoryNumber() { return Get<DirectoryNumber>(0); }
        public bool HasDirectoryNumber() { return Has(0); }
        public DirectoryNumber DirectoryNumber { get { return Peek<DirectoryNumber>(0); } set { Put(0, value); } }
        public ServerFacilityList serverFacilityList() { return Get<ServerFacilityList>(1); }
        public bool HasServerFacilityList() { return Has(1); }
        public ServerFacilityList ServerFacilityList { get { return Peek<ServerFacilityList>(1); } set { Put(1, value); } }
        private static readonly Asn1Component[] components = {
            new Asn1Component("directoryNumber", 0, () => new DirectoryNumber()),
            new Asn1Component("serverFacilityList", 1, () => new ServerFacilityList()),
        };
        protected override Asn1Component[] Components { get { return components; } }
    }

    [Serializable]
    public class OperationType : Asn1ChoiceType
    {
        public Asn1EnumeratedType vOCommand() { return Get<Asn1EnumeratedType>(0); }
        public bool IsVOCommand() { return Is(0); }
        public int? VOCommand { get { var v = Peek<Asn1EnumeratedType>(0); return v == null ? (int?)null : v.IntValue; } set { if (value == null) Put(0, null); else Get<Asn1EnumeratedType>(0).SetValue(value.Value); } }
        public Asn1OctetStringType vODTMFtoPlay() { return Get<Asn1OctetStringType>(1); }
        public bool IsVODTMFtoPlay() { return Is(1); }
        public byte[] VODTMFtoPlay { get { var v = Peek<Asn1OctetStringType>(1); return v == null ? null : v.ByteArrayValue; } set { if (value == null) Put(1, null); else Get<Asn1OctetStringType>(1).SetValue(value); } }
        public Asn1OctetStringType vOEventDTMF() { return Get<Asn1OctetStringType>(2); }
        public bool IsVOEventDTMF() { return Is(2); }
        public byte[] VOEventDTMF { get { var v = Peek<Asn1OctetStringType>(2); return v == null ? null : v.ByteArrayValue; } set { if (value == null) Put(2, null); else Get<Asn1OctetStringType>(2).SetValue(value); } }
        private static readonly Asn1Component[] components = {
            new Asn1Component("vOCommand", 0, () => new Asn1EnumeratedType()),
            new Asn1Component("vODTMFtoPlay", 1, () => new Asn1OctetStringType()),
            new Asn1Component("vOEventDTMF", 2, () => new Asn1OctetStringType()),
        };
        protected override Asn1Component[] Components { get { return components; } }
    }

    [Serializable]
    public class MediaIP : Asn1SequenceType
    {
        public MediaIPData emissionMedia() { return Get<MediaIPData>(0); }
        public bool HasEmissionMedia() { return Has(0); }
        public MediaIPData EmissionMedia { get { return Peek<MediaIPData>(0); } set { Put(0, value); } }
        private static readonly Asn1Component[] components = {
            new Asn1Component("emissionMedia", 0, () => new MediaIPData()),
        };
        protected override Asn1Component[] Components { get { return components; } }
    }

    [Serializable]
    public class NewMediaIP : Asn1SequenceType
    {
        public NewMediaIPData emissionMedia() { return Get<NewMediaIPData>(0); }
        public bool HasEmissionMedia() { return Has(0); }
        public NewMediaIPData EmissionMedia { get { return Peek<NewMediaIPData>(0); } set { Put(0, value); } }
        private static readonly Asn1Component[] components = {
            new Asn1Component("emissionMedia", 0, () => new NewMediaIPData()),
        };
        protected override Asn1Component[] Components { get { return components; } }
    }

    [Serializable]
    public class MediaLinkType : Asn1ChoiceType
    {
        public MediaIP mediaIP() { return Get<MediaIP>(0); }
        public bool IsMediaIP() { return Is(0); }
        public MediaIP MediaIP { get { return Peek<MediaIP>(0); } set { Put(0, value); } }
        public NewMediaIP newMediaIP() { return Get<NewMediaIP>(1); }
        public bool IsNewMediaIP() { return Is(1); }
        public NewMediaIP NewMediaIP { get { return Peek<NewMediaIP>(1); } set { Put(1, value); } }
        private static readonly Asn1Component[] components = {
            new Asn1Component("mediaIP", 0, () => new MediaIP()),
            new Asn1Component("newMediaIP", 1, () => new NewMediaIP()),
        };
        protected override Asn1Component[] Components { get { return components; } }
    }

    [Serializable]
    public class RtpPayloadTypes : Asn1SequenceType
    {
        public Asn1IntegerType emiRtpPayloadType() { return Get<Asn1IntegerType>(0); }
        public bool HasEmiRtpPayloadType() { return Has(0); }
        public int? EmiRtpPayloadType { get { var v = Peek<Asn1IntegerType>(0); return v == null ? (int?)null : v.IntValue; } set { if (value == null) Put(0, null); else Get<Asn1IntegerType>(0).SetValue(value.Value); } }
        private static readonly Asn1Component[] components = {
            new Asn1Component("emiRtpPayloadType", 0, () => new Asn1IntegerType()),
        };
        protected override Asn1Component[] Components { get { return components; } }
    }

    [Serializable]
    public class VoiceOrdersArgument : Asn1SequenceType
    {
        public DirectoryNumber directoryNumber() { return Get<DirectoryNumber>(0); }
        public bool HasDirectoryNumber() { return Has(0); }
        public DirectoryNumber DirectoryNumber { get { return Peek<DirectoryNumber>(0); } set { Put(0, value); } }
        public OperationType operationType() { return Get<OperationType>(1); }
        public bool HasOperationType() { return Has(1); }
        public OperationType OperationType { get { return Peek<OperationType>(1); } set { Put(1, value); } }
        public MediaLinkType mediaLinkType() { return Get<MediaLinkType>(2); }
        public bool HasMediaLinkType() { return Has(2); }
        public MediaLinkType MediaLinkType { get { return Peek<MediaLinkType>(2); } set { Put(2, value); } }
        public RtpPayloadTypes rtpPayloadTypes() { return Get<RtpPayloadTypes>(3); }
        public bool HasRtpPayloadTypes() { return Has(3); }
        public RtpPayloadTypes RtpPayloadTypes { get { return Peek<RtpPayloadTypes>(3); } set { Put(3, value); } }
        private static readonly Asn1Component[] components = {
            new Asn1Component("directoryNumber", 0, () => new DirectoryNumber()),
            new Asn1Component("operationType", 1, () => new OperationType()),
            new Asn1Component("mediaLinkType", 2, () => new MediaLinkType()),
            new Asn1Component("rtpPayloadTypes", 3, () => new RtpPayloadTypes()),
        };
        protected override Asn1Component[] Components { get { return components; } }
    }

}
