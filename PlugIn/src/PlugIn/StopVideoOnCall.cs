/*
 * Request sent as STOP_VIDEO_ON_CALL for the call in Cid; it is the counterpart of AddVideoOnCall,
 * which uses Cid at the same Order 4.
 */
using System.Runtime.Serialization;
using PlugIn;

namespace PlugIn
{
    [DataContract(Name = "ModuleCommand")]
    public class StopVideoOnCall : ModuleCommand
    {
        [DataMember(Order = 4)] public string Cid;
        public StopVideoOnCall()
        {
            Module = "PHONE_MODULE";
            Command = "STOP_VIDEO_ON_CALL";
        }
    }
}
