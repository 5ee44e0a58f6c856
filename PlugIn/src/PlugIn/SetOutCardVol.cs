/*
 * Request sent as SET_EXTERNAL_AUDIO_CARD_VOLUME; its payload members come from SetAudioVol, and
 * GetOutCardVol is the matching query.
 */
using System.Runtime.Serialization;
using PlugIn;
namespace PlugIn
{

    [DataContract(Name = "ModuleCommand")]
    public class SetOutCardVol : SetAudioVol
    {
        public SetOutCardVol()
        {
            Module = "PHONE_MODULE";
            Command = "SET_EXTERNAL_AUDIO_CARD_VOLUME";
        }
    }
}
