/*
 * Request with no parameters, sent as GET_AUDIO_CARD_RING_OUT; SetOutputRingAudioCard sends
 * SET_AUDIO_CARD_RING_OUT with its payload from SetAVInterface.
 */
using System.Runtime.Serialization;
using PlugIn;
namespace PlugIn
{
    [DataContract(Name = "ModuleCommand")]
    public class GetOutputRingAudioCard : ModuleCommand
    {
        public GetOutputRingAudioCard()
        {
            Module = "PHONE_MODULE";
            Command = "GET_AUDIO_CARD_RING_OUT";
        }
    }
}
