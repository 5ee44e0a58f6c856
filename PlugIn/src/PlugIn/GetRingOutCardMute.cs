/*
 * Request with no parameters, sent as GET_EXTERNAL_AUDIO_RING_CARD_MUTE; SetRingOutCardMute is the
 * matching setter, and it carries a Mute flag.
 */
using System.Runtime.Serialization;
using PlugIn;
namespace PlugIn
{
    [DataContract(Name = "ModuleCommand")]
    public class GetRingOutCardMute : ModuleCommand
    {
        public GetRingOutCardMute()
        {
            Module = "PHONE_MODULE";
            Command = "GET_EXTERNAL_AUDIO_RING_CARD_MUTE";
        }
    }
}
