/*
 * Sets the internal card's mute state with SET_INTERNAL_CARD_MUTE; it inherits the Mute flag from
 * SetAudioMute, which defaults to false.
 */
using System.Runtime.Serialization;
using PlugIn;
namespace PlugIn
{

    [DataContract(Name = "ModuleCommand")]
    public class SetInCardMute : SetAudioMute
    {
        public SetInCardMute()
        {
            Module = "PHONE_MODULE";
            Command = "SET_INTERNAL_CARD_MUTE";

        }
    }
}
