/*
 * Shared Mute payload with no constructor; SetInCardMute, SetOutCardMute and SetRingOutCardMute
 * set Module and Command.
 */
using System.Runtime.Serialization;
using PlugIn;
namespace PlugIn
{
    [DataContract(Name = "ModuleCommand")]
    public class SetAudioMute : ModuleCommand
    {
        [DataMember(Order = 4)] public bool Mute;
    }
}
