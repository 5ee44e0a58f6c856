/*
 * Request with no parameters, sent as GET_EXTERNAL_AUDIO_CARD_MUTE; SetOutCardMute is the matching
 * setter, and it carries a Mute flag.
 */
using System.Runtime.Serialization;
using PlugIn;
namespace PlugIn
{
    [DataContract(Name = "ModuleCommand")]
    public class GetOutCardMute : ModuleCommand
    {
        public GetOutCardMute()
        {
            Module = "PHONE_MODULE";
            Command = "GET_EXTERNAL_AUDIO_CARD_MUTE";
        }
    }
}
