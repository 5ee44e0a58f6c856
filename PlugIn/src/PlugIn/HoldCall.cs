/*
 * Request to put the call named by Cid on hold; HoldCallActive sends HOLDCALL_ACTIVE and names no
 * call.
 */
using System.Runtime.Serialization;
using PlugIn;

namespace PlugIn
{
    [DataContract(Name = "ModuleCommand")]
    public class HoldCall : ModuleCommand
    {
        [DataMember(Order = 4)] public string Cid;
        public HoldCall()
        {
            Module = "PHONE_MODULE";
            Command = "HOLDCALL";
        }
    }
}
