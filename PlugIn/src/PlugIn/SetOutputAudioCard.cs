/*
 * Request sent as SET_AUDIO_CARD_OUT, with its payload inherited from SetAVInterface;
 * GetOutputAudioCard is the matching query.
 */
using System.Runtime.Serialization;
using PlugIn;
namespace PlugIn
{

    [DataContract(Name = "ModuleCommand")]
    public class SetOutputAudioCard : SetAVInterface
    {
        public SetOutputAudioCard()
        {
            Module = "PHONE_MODULE";
            Command = "SET_AUDIO_CARD_OUT";
        }
    }
}
