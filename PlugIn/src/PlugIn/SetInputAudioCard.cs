/*
 * Request sent as SET_AUDIO_CARD_IN, with its payload inherited from SetAVInterface;
 * GetInputAudioCard is the matching query.
 */
using System.Runtime.Serialization;
using PlugIn;
namespace PlugIn
{

    [DataContract(Name = "ModuleCommand")]
    public class SetInputAudioCard : SetAVInterface
    {
        public SetInputAudioCard()
        {
            Module = "PHONE_MODULE";
            Command = "SET_AUDIO_CARD_IN";
        }
    }
}
