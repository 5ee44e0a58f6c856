/*
 * Request with no parameters, sent as GET_INTERNAL_CARD_MUTE; SetInCardMute is the matching
 * setter, and it carries a Mute flag.
 */
using System.Runtime.Serialization;
using PlugIn;
namespace PlugIn
{
    [DataContract(Name = "ModuleCommand")]
    public class GetInCardMute : ModuleCommand
    {
        public GetInCardMute()
        {
            Module = "PHONE_MODULE";
            Command = "GET_INTERNAL_CARD_MUTE";
        }
    }
}
