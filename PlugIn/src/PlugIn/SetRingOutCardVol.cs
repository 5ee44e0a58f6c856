/*
 * Request sent as SET_EXTERNAL_AUDIO_RING_CARD_VOLUME; its payload members come from SetAudioVol,
 * and GetRingOutCardVol is the matching query.
 */
using System.Runtime.Serialization;
using PlugIn;
namespace PlugIn
{

    [DataContract(Name = "ModuleCommand")]
    public class SetRingOutCardVol : SetAudioVol
    {
        public SetRingOutCardVol()
        {
            Module = "PHONE_MODULE";
            Command = "SET_EXTERNAL_AUDIO_RING_CARD_VOLUME";
        }
    }
}
