/*
 * Request to answer the call named by Cid, with an optional video flag; Cti is set to false after
 * construction, and AnswercallClientConf reuses all three members.
 */
using System.Runtime.Serialization;
using PlugIn;
namespace PlugIn
{
    [DataContract(Name = "ModuleCommand")]
    public class AnswerCall : ModuleCommand
    {
        [DataMember(Order = 4)] public string Cid;
        [DataMember(Order = 5)] public bool EnabledVideo;
        [DataMember(Order = 6)] public bool Cti;
        public AnswerCall()
        {
            Module = "PHONE_MODULE";
            Command = "ANSWERCALL";
            Cti = false;
        }
    }
}
