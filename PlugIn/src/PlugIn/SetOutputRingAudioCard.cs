/*
 * Request sent as SET_AUDIO_CARD_RING_OUT, with its payload inherited from SetAVInterface;
 * GetOutputRingAudioCard is the matching query.
 */
using System.Runtime.Serialization;
using PlugIn;
namespace PlugIn
{

    [DataContract(Name = "ModuleCommand")]
    public class SetOutputRingAudioCard : SetAVInterface
    {
        public SetOutputRingAudioCard()
        {
            Module = "PHONE_MODULE";
            Command = "SET_AUDIO_CARD_RING_OUT";
        }
    }
}
