/*
 * Request with no parameters, sent as GET_AUDIO_CARD_IN; SetInputAudioCard sends SET_AUDIO_CARD_IN
 * with its payload from SetAVInterface.
 */
using System.Runtime.Serialization;
using PlugIn;
namespace PlugIn
{
    [DataContract(Name = "ModuleCommand")]
    public class GetInputAudioCard : ModuleCommand
    {
        public GetInputAudioCard()
        {
            Module = "PHONE_MODULE";
            Command = "GET_AUDIO_CARD_IN";
        }
    }
}
