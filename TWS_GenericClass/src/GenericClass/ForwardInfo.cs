/*
 * Serializable set of string forwarding targets for the immediate, no-answer and busy cases, each
 * with Ext and Int variants.
 */
using System;

namespace Telvirex.TWS.GenericClass
{
    [Serializable]
    public class ForwardInfo
    {
        public string Imm;
        public string ImmExt;
        public string ImmInt;
        public string NoAns;
        public string NoAnsExt;
        public string NoAnsInt;
        public string Busy;
        public string BusyExt;
        public string BusyInt;
    }
}
