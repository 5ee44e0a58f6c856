/*
 * Request to switch between a held call and an established call, sent as ALTERNATE with both call
 * ids in Order 4 and 5.
 */
using System.Runtime.Serialization;
using PlugIn;
namespace PlugIn
{
    [DataContract(Name = "ModuleCommand")]
    public class AlternateCall : ModuleCommand
    {
        [DataMember(Order = 4)] public string CallIdHeld;
        [DataMember(Order = 5)] public string CallIdEstablished;
        public AlternateCall()
        {
            Module = "PHONE_MODULE";
            Command = "ALTERNATE";
        }
    }
}
