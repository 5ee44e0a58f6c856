/*
 * Hold request with no call id, sent as HOLDCALL_ACTIVE; HoldCall is the variant that names a call
 * through Cid.
 */
using System.Runtime.Serialization;
using PlugIn;
namespace PlugIn
{
    [DataContract(Name = "ModuleCommand")]
    public class HoldCallActive : ModuleCommand
    {
        public HoldCallActive()
        {
            Module = "PHONE_MODULE";
            Command = "HOLDCALL_ACTIVE";
        }
    }
}
