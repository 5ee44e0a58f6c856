/*
 * A serializable set of boolean flags, one per call operation such as release, answer, hold,
 * transfer, conference handling and wrap-up, exchanged through data contract serialization. Most
 * flags use EmitDefaultValue = false, so a false flag is left out of the output and reads back as
 * false. The reset method returns an instance to all false so it can be reused.
 */
using System;
using System.Runtime.Serialization;

namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// Both attributes are applied. Data contract serialization writes only members marked
    /// DataMember, while serializers relying on Serializable work from the backing fields.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CCallAction
    {
        /// <summary>
        /// Because EmitDefaultValue is false, Release = false produces no element at all, so a
        /// receiver cannot tell an explicit false from an absent flag.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool Release { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public bool Answer { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public bool AnswerWithVideo { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public bool Hold { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public bool UnHold { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public bool Recover { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public bool Transfer { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public bool Swaphold { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public bool Conference { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public bool DropConference { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public bool HoldConference { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public bool UnholdConference { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public bool Callback { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public bool SingleStepTransfer { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public bool DivertCall { get; set; }
        /// <summary>
        /// Adding a call to the running conference is allowed (the client's copy of this class has it).
        /// </summary>
        [DataMember]
        public bool AddToConference { get; set; }
        /// <summary>
        /// Like AddToConference, MultiTransfer keeps the default EmitDefaultValue, so it is always
        /// written, even when false.
        /// </summary>
        [DataMember]
        public bool MultiTransfer { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public bool WrapUp { get; set; }
        /// <summary>
        /// Clears every flag.
        /// </summary>
        public void reset()
        {
            // The assignments do not follow declaration order, so a newly added flag needs its own
            // line here or it will keep its value across reset.
            Release = false;
            Answer = false;
            AnswerWithVideo = false;
            DropConference = false;
            SingleStepTransfer = false;
            DivertCall = false;
            Hold = false;
            UnHold = false;
            Recover = false;
            Transfer = false;
            Swaphold = false;
            Conference = false;
            Callback = false;
            HoldConference = false;
            UnholdConference = false;
            AddToConference = false;
            MultiTransfer = false;
            WrapUp = false;
        }
    }
}
