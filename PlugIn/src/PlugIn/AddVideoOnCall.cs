/*
 * Builds a phone-module request to add video to an existing call; the constructor fixes Module and
 * Command, and the caller fills Cid and isRequest.
 */
using System.Runtime.Serialization;
using PlugIn;

namespace PlugIn
{
    /// <summary>
    /// Each request type here uses the contract name ModuleCommand, so the serialized name is the
    /// same for all of them and the Command value tells them apart.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class AddVideoOnCall : ModuleCommand
    {
        [DataMember(Order = 4)] public string Cid;
        [DataMember(Order = 5)] public bool isRequest;
        public AddVideoOnCall()
        {
            Module = "PHONE_MODULE";
            Command = "ADD_VIDEO_ON_CALL";
        }
    }
}
