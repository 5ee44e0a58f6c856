// Stand-in for the outside POPC v3 codec: the remote-operations envelope (ROS, X.880 style), the
// operation objects whose codes the VTI connector (049) sends, and the encoder/decoder factory.
// The operation code values are chosen here (the POPC v3 module is not in the repository).
using System;
using System.Collections.Generic;
using Daltatia.Asn1RT;
using Daltatia.Asn1RT.Type;
using PopcV3.MODULEPOPC;
using PopcV3.Remote_Operations_Information_Objects;

namespace PopcV3.Remote_Operations_Information_Objects
{
    /// <summary>Operation code: CHOICE { local INTEGER, global OBJECT IDENTIFIER (as octets) }.</summary>
    [Serializable]
    public class Code : Asn1ChoiceType
    {
        public Code() { }
        public Code(long local) { this.local().SetValue(local); }
        public Asn1IntegerType local() { return Get<Asn1IntegerType>(0); }
        public bool IsLocal() { return Is(0); }
        public Asn1OctetStringType global() { return Get<Asn1OctetStringType>(1); }
        public bool IsGlobal() { return Is(1); }
        private static readonly Asn1Component[] components = {
            new Asn1Component("local", 0, () => new Asn1IntegerType()),
            new Asn1Component("global", 1, () => new Asn1OctetStringType()),
        };
        protected override Asn1Component[] Components { get { return components; } }
    }

    /// <summary>The module class, for "using static".</summary>
    public static class Remote_Operations_Information_Objects
    {
    }
}

namespace PopcV3.Remote_Operations_Generic_ROS_PDUs
{
    /// <summary>InvokeId ::= CHOICE { present INTEGER, absent NULL }.</summary>
    [Serializable]
    public class InvokeId : Asn1ChoiceType
    {
        public Asn1IntegerType present() { return Get<Asn1IntegerType>(0); }
        public bool IsPresent() { return Is(0); }
        public Asn1NullType absent() { return Get<Asn1NullType>(1); }
        public bool IsAbsent() { return Is(1); }
        private static readonly Asn1Component[] components = {
            new Asn1Component("present", 0, () => new Asn1IntegerType()),
            new Asn1Component("absent", 1, () => new Asn1NullType()),
        };
        protected override Asn1Component[] Components { get { return components; } }
    }

    /// <summary>Invoke ::= SEQUENCE { invokeId, opcode, argument ANY DEFINED BY opcode OPTIONAL }.</summary>
    [Serializable]
    public class Invoke : Asn1SequenceType
    {
        public InvokeId invokeId() { return Get<InvokeId>(0); }
        public Code opcode() { return Get<Code>(1); }
        public Asn1OpenType argument() { return Get<Asn1OpenType>(2); }
        public bool HasArgument() { return Has(2); }
        private static readonly Asn1Component[] components = {
            new Asn1Component("invokeId", 0, () => new InvokeId()),
            new Asn1Component("opcode", 1, () => new Code()),
            new Asn1Component("argument", 2, () => new Asn1OpenType()),
        };
        protected override Asn1Component[] Components { get { return components; } }

        /// <summary>The argument is decoded as the type its operation code names.</summary>
        protected override void AfterDecode()
        {
            if (Has(1) && Has(2) && opcode().IsLocal())
                argument().Resolve(PopcOperations.ArgumentOf(opcode().local().LongValue));
        }
    }

    /// <summary>ROS ::= CHOICE { invoke [1] Invoke, ... }: only the invoke the connector sends and reads.</summary>
    [Serializable]
    public class ROS : Asn1ChoiceType
    {
        public Invoke invoke() { return Get<Invoke>(0); }
        public bool IsInvoke() { return Is(0); }

        /// <summary>The invoke; a ROS with nothing chosen becomes an invoke.</summary>
        public Invoke Invoke { get { return ChoiceID < 0 ? invoke() : Peek<Invoke>(0); } set { Put(0, value); } }

        private static readonly Asn1Component[] components = {
            new Asn1Component("invoke", 1, () => new Invoke()),
        };
        protected override Asn1Component[] Components { get { return components; } }
    }

    /// <summary>The module class, for "using static".</summary>
    public static class Remote_Operations_Generic_ROS_PDUs
    {
    }
}

namespace PopcV3.MODULEPOPC
{
    /// <summary>Values of the telComType enumeration that the connector names (chosen here).</summary>
    public enum TelCom
    {
        established = 4,
        disconnected = 5,
    }

    [Serializable] public class pretelComValue_object { public static readonly Code operationCode = new Code(PopcOperations.PreTelCom); }
    [Serializable] public class telComValue_object { public static readonly Code operationCode = new Code(PopcOperations.TelCom); }
    [Serializable] public class serviceCxValue_object { public static readonly Code operationCode = new Code(PopcOperations.ServiceCx); }
    [Serializable] public class serviceLibValue_object { public static readonly Code operationCode = new Code(PopcOperations.ServiceLib); }
    [Serializable] public class serviceAuditValue_object { public static readonly Code operationCode = new Code(PopcOperations.ServiceAudit); }
    [Serializable] public class voiceOrdersValue_object { public static readonly Code operationCode = new Code(PopcOperations.VoiceOrders); }
    [Serializable] public class serverValue_object { public static readonly Code operationCode = new Code(PopcOperations.Server); }

    /// <summary>The module class, for "using static".</summary>
    public static class MODULEPOPC
    {
    }
}

namespace PopcV3
{
    /// <summary>Operation codes (local values, chosen here) and the argument type of each.</summary>
    public static class PopcOperations
    {
        public const long PreTelCom = 1;
        public const long TelCom = 2;
        public const long ServiceCx = 3;
        public const long ServiceLib = 4;
        public const long ServiceAudit = 5;
        public const long VoiceOrders = 6;
        public const long Server = 7;

        private static readonly Dictionary<long, Func<Asn1Type>> arguments = new Dictionary<long, Func<Asn1Type>>
        {
            { PreTelCom, () => new PreTelComArgument() },
            { TelCom, () => new TelComArgument() },
            { ServiceCx, () => new ServiceCxArgument() },
            { ServiceLib, () => new ServiceLibArgument() },
            { ServiceAudit, () => new ServiceAuditArgument() },
            { VoiceOrders, () => new VoiceOrdersArgument() },
            { Server, () => new ServerArgument() },
        };

        /// <summary>Maker of the argument of an operation, or null for an unknown code.</summary>
        public static Func<Asn1Type> ArgumentOf(long operationCode)
        {
            Func<Asn1Type> f;
            return arguments.TryGetValue(operationCode, out f) ? f : null;
        }
    }

    /// <summary>Makes the BER encoder and decoder of POPC PDUs.</summary>
    public static class PopcFactory
    {
        public static IEncoder CreateEncoder() { return new BerEncoder(); }
        public static IDecoder CreateDecoder() { return new BerDecoder(); }
    }
}
