// Stand-in for the outside CSTA codec (namespaces CSTAp3XMLEd3, CSTAp3XMLEd3.Ed3): the decoder
// factory and the forwarding-type values the Asterisk connector (017) uses. No decoding.
using Daltatia.Asn1RT;

namespace CSTAp3XMLEd3
{
    public static class CSTAp3XMLEd3Factory
    {
        /// <summary>A new XER decoder of the CSTA phase III edition 3 types.</summary>
        public static object CreateDecoder()
        {
            return new ExtendedXerDecoder();
        }
    }
}

namespace CSTAp3XMLEd3.Ed3
{
    /// <summary>
    /// Values of ForwardListItem.ForwardingType, as the SIP connector (020) reads them: the
    /// generated index of each name, in name order.
    /// </summary>
    public static class TForwardingType
    {
        public const int forwardBusy = 0;
        public const int forwardBusyExt = 1;
        public const int forwardBusyInt = 2;
        public const int forwardImmExt = 6;
        public const int forwardImmInt = 7;
        public const int forwardImmediate = 8;
        public const int forwardNoAns = 9;
        public const int forwardNoAnsExt = 10;
        public const int forwardNoAnsInt = 11;
    }
}
