/*
 * Request sent as RECONNECT, with the same held and established call id members, in the same
 * Order, as AlternateCall.
 */
using System.Runtime.Serialization;
using PlugIn;
namespace PlugIn
{
    [DataContract(Name = "ModuleCommand")]
    public class ReconnectCall : ModuleCommand
    {
        [DataMember(Order = 4)] public string CallIdHeld;
        [DataMember(Order = 5)] public string CallIdEstablished;
        public ReconnectCall()
        {
            Module = "PHONE_MODULE";
            Command = "RECONNECT";
        }
    }
}
