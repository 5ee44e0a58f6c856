/*
 * Request with no parameters, sent as GET_AUDIO_CARD_OUT; SetOutputAudioCard sends
 * SET_AUDIO_CARD_OUT with its payload from SetAVInterface.
 */
using System.Runtime.Serialization;
using PlugIn;
namespace PlugIn
{
    [DataContract(Name = "ModuleCommand")]
    public class GetOutputAudioCard : ModuleCommand
    {
        public GetOutputAudioCard()
        {
            Module = "PHONE_MODULE";
            Command = "GET_AUDIO_CARD_OUT";
        }
    }
}
