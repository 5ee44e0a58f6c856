/*
 * Request to dial Number, with a video flag and a resa_id string; MakeCall2 and MakeCallDirect
 * each add one member to this layout.
 */
using System.Runtime.Serialization;
using PlugIn;
namespace PlugIn
{
    [DataContract(Name = "ModuleCommand")]
    public class MakeCall : ModuleCommand
    {
        [DataMember(Order = 4)] public string Number;
        [DataMember(Order = 5)] public bool EnabledVideo;
        [DataMember(Order = 6)] public string resa_id;
        public MakeCall()
        {
            Module = "PHONE_MODULE";
            Command = "MAKECALL";
        }
    }
}
