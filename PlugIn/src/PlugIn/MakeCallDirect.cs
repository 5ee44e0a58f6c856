/*
 * Dial request like MakeCall, with a Domain string at Order 5 that moves EnabledVideo to Order 6
 * and resa_id to Order 7; Domain and resa_id stay null unless they are set.
 */
using System.Runtime.Serialization;
using PlugIn;
namespace PlugIn
{
    [DataContract(Name = "ModuleCommand")]
    public class MakeCallDirect : ModuleCommand
    {
        [DataMember(Order = 4)] public string Number;
        [DataMember(Order = 5)] public string Domain;
        [DataMember(Order = 6)] public bool EnabledVideo;
        [DataMember(Order = 7)] public string resa_id;
        public MakeCallDirect()
        {
            Module = "PHONE_MODULE";
            Command = "MAKECALL_DIRECT";
        }
    }
}
