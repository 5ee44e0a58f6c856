/*
 * Answers a queued call without naming it; unlike AnswerCall, it has no Cid, only the EnabledVideo
 * and Cti flags, and Cti starts as false.
 */
using System.Runtime.Serialization;
using PlugIn;
namespace PlugIn
{
    [DataContract(Name = "ModuleCommand")]
    public class AnswerCallQueued : ModuleCommand
    {
        [DataMember(Order = 4)] public bool EnabledVideo;
        [DataMember(Order = 5)] public bool Cti;
        public AnswerCallQueued()
        {
            Module = "PHONE_MODULE";
            Command = "ANSWERCALL_QUEUED";
            Cti = false;
        }
    }
}
