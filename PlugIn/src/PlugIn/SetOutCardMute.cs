/*
 * Request sent as SET_EXTERNAL_AUDIO_CARD_MUTE, using SetAudioMute's Mute flag; GetOutCardMute is
 * the matching query.
 */
using System.Runtime.Serialization;
using PlugIn;
namespace PlugIn
{

    [DataContract(Name = "ModuleCommand")]
    public class SetOutCardMute : SetAudioMute
    {
        public SetOutCardMute()
        {
            Module = "PHONE_MODULE";
            Command = "SET_EXTERNAL_AUDIO_CARD_MUTE";
        }
    }
}
