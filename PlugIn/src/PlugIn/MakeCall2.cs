/*
 * Dial request like MakeCall, with an EnableMerge flag at Order 5 that moves EnabledVideo to Order
 * 6 and resa_id to Order 7; both flags default to false.
 */
using System.Runtime.Serialization;
using PlugIn;
namespace PlugIn
{
    [DataContract(Name = "ModuleCommand")]
    public class MakeCall2 : ModuleCommand
    {
        [DataMember(Order = 4)] public string Number;
        [DataMember(Order = 5)] public bool EnableMerge;
        [DataMember(Order = 6)] public bool EnabledVideo;
        [DataMember(Order = 7)] public string resa_id;
        public MakeCall2()
        {
            Module = "PHONE_MODULE";
            Command = "MAKECALL2";
        }
    }
}
