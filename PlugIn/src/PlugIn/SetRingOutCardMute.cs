/*
 * Request sent as SET_EXTERNAL_AUDIO_RING_CARD_MUTE, using SetAudioMute's Mute flag;
 * GetRingOutCardMute is the matching query.
 */
using System.Runtime.Serialization;
using PlugIn;
namespace PlugIn
{

    [DataContract(Name = "ModuleCommand")]
    public class SetRingOutCardMute : SetAudioMute
    {
        public SetRingOutCardMute()
        {
            Module = "PHONE_MODULE";
            Command = "SET_EXTERNAL_AUDIO_RING_CARD_MUTE";
        }
    }
}
